/*
 * Final screen of the apply flow. Its next-step button logs out of the server through the scene's
 * AppMgr(Clone) object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIApplySuccess : MonoBehaviour
{
    public Button btnNextStep = null;

    void OnEnable()
    {
        btnNextStep.onClick.AddListener(OnClickNextStepBtn);
    }

    private void OnDisable()
    {
        btnNextStep.onClick.RemoveListener(OnClickNextStepBtn);
    }

    private void OnClickNextStepBtn()
    {
        GameObject.Find("AppMgr(Clone)").GetComponent<CAppMgr>().LoginOutServer();
    }
}
