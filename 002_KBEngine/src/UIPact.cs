/*
 * Agreement step of the apply flow. Back or Escape logs out of the server. Next moves on to the
 * test panel only when a phone number is bound. Otherwise it shows a dialog whose right button
 * opens the bind-phone panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIPact : MonoBehaviour
{
    public GameObject panelTest = null;
    public GameObject panelBindTel = null;
    public Button btnLastStep = null;
    public Button btnNextStep = null;
    
    void OnEnable()
    {
        btnLastStep.onClick.AddListener(OnClickLastStepBtn);
        btnNextStep.onClick.AddListener(OnClickNextStepBtn);
        DlgEvents.OnClickMdlDlg2BtnRight += OnClickMdlDlg2BtnRight;
    }

    void OnDisable()
    {
        btnLastStep.onClick.RemoveListener(OnClickLastStepBtn);
        btnNextStep.onClick.RemoveListener(OnClickNextStepBtn);
        DlgEvents.OnClickMdlDlg2BtnRight -= OnClickMdlDlg2BtnRight;
    }

    private void Update()
    {
        // Escape is ignored while the bind-phone panel is open.
        if (this.gameObject.activeSelf && Input.GetKeyDown(KeyCode.Escape) && !panelBindTel.activeSelf)
        {
            OnClickLastStepBtn();
        }
    }

    private void OnClickLastStepBtn()
    {
        GameObject.Find("AppMgr(Clone)").GetComponent<CAppMgr>().LoginOutServer();
    }

    private void OnClickNextStepBtn()
    {
        if (!GlobalTools.IsBindTel())
        {
            GameObject prefab = (Resources.Load("Dialogs/Prefab_MdlDlg2", typeof(GameObject)) as GameObject);
            GameObject mdl = GameObject.Instantiate(prefab, this.transform);
            mdl.GetComponent<MdlDlg2Ctl>().Show("提示", "当前为临时帐号登录，绑定手机号码后可继续申请！", "取消", "<color=#ff0027ff>去绑定</color>", DlgDef.DLG64, true);
            // Returning here keeps this panel open. The bind panel appears only if the dialog's
            // right button is pressed.
            return;
        }

        panelTest.SetActive(true);
        this.gameObject.SetActive(false);
    }

    private void OnClickMdlDlg2BtnRight(UInt16 dlgNo)
    {
        // DlgEvents is shared by every dialog, so only DLG64, the dialog shown above, is acted on.
        if (dlgNo == DlgDef.DLG64)
        {
            panelBindTel.SetActive(true);
        }
    }
}
