/*
 * Unity panel that instantiates the user-agreement or privacy prefab as a child on request and
 * closes itself on the back button or Escape. Disabling the object removes the button listener and
 * destroys the tracked child, so each opening starts empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserProtocolCtl : MonoBehaviour
{
    public enum ProtocolType
    {
        User,///用户服务协议
        Privacy, ///隐私政策
    }
    public GameObject prefabUserProtocol;
    public GameObject prefabPrivacyProtocol;
    public Button btnBack;
    private GameObject goPrefab;

    void OnEnable()
    {
        btnBack.onClick.AddListener(OnClickBackBtn);
        PreparePanel();
    }

    void OnDisable()
    {
        btnBack.onClick.RemoveListener(OnClickBackBtn);
        ResetPanel();
    }

    void Update()
    {
        if (gameObject.activeSelf && Input.GetKeyDown(KeyCode.Escape))
        {
            OnClickBackBtn();
        }
    }
    void OnClickBackBtn()
    {
        // Deactivation triggers OnDisable, which unhooks this handler and destroys goPrefab.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// An eType outside the two cases instantiates nothing and leaves goPrefab unchanged.
    /// </summary>
    public void ShowProtocol(ProtocolType eType)
    {
        if (eType == ProtocolType.User)///用户服务协议
        {
            goPrefab = Instantiate(prefabUserProtocol, transform);
        }
        else if (eType == ProtocolType.Privacy)///隐私政策
        {
            goPrefab = Instantiate(prefabPrivacyProtocol, transform);
        }
    }

    void PreparePanel()
    {
    }

    void ResetPanel()
    {
        if (goPrefab != null)
        {
            Destroy(goPrefab);
        }
    }
}
