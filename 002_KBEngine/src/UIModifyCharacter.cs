/*
 * Shows a character picker built from prefabSelCharacter each time the panel opens. On finish it
 * sends GlobalData.nameCard.character as ModifyCharacter, and on the server's reply it fades
 * txtOver in and then out before hiding itself. Both buttons stay disabled from the request until
 * the fade ends, and disabling the panel destroys any remaining picker instance.
 */
using UnityEngine;
using UnityEngine.UI;
using KBEngine;

public class UIModifyCharacter : MonoBehaviour {
    public GameObject prefabSelCharacter;
    public Button btnBack;
    public Button btnFinish;
    public Text txtOver;

    private GameObject goPrefab;

	void OnEnable () 
    {
        btnBack.onClick.AddListener(OnClickBackBtn);
        btnFinish.onClick.AddListener(OnClickFinishBtn);

        KBEngine.Event.registerOut("OnModifyCharacter", this, "OnModifyCharacter");

        PreparePanel();
    }

    void OnDisable()
    {
        btnBack.onClick.RemoveListener(OnClickBackBtn);
        btnFinish.onClick.RemoveListener(OnClickFinishBtn);

        KBEngine.Event.deregisterOut(this);

        ResetPanel();
    }

	void Update () 
    {
        if (gameObject.activeSelf && Input.GetKeyDown(KeyCode.Escape))
        {
            OnClickBackBtn();
        }		
	}

    // 点击返回按钮事件
    void OnClickBackBtn()
    {
        gameObject.SetActive(false);
    }

    // 点击确定事件
    void OnClickFinishBtn() 
    {
        // 锁定按钮
        btnBack.enabled = false;
        btnFinish.enabled = false;

        // 修改角色
        KBEngine.Event.fireIn("ModifyCharacter", GlobalData.nameCard.character);
    }

    // 显示角色
    public void OnModifyCharacter(string sCharacter)
    {
        // The reply value is not used; it only removes the picker and starts the fade sequence.
        Destroy(goPrefab);
        txtOver.gameObject.SetActive(true);
        InvokeRepeating("SlowlyShow", 0, 0.018f);
    }

    // 准备界面
    void PreparePanel()
    {
        btnBack.enabled = true;
        btnFinish.enabled = true;
        goPrefab = Instantiate(prefabSelCharacter, this.transform);
    }

    void ResetPanel()
    {
        if (goPrefab != null)
        {
            Destroy(goPrefab);
        }
    }

    // 渐现
    void SlowlyShow()
    {
        // Alpha rises 0.02 every 0.018 s, so starting from 0 it takes 50 steps, about 0.9 s.
        // CancelInvoke stops every invoke on this component before the fade-out starts.
        txtOver.color = new Color(1, 1, 1, txtOver.color.a + 0.02f);
        if (txtOver.color.a >= 1)
        {
            CancelInvoke();

            InvokeRepeating("SlowlyHide", 0, 0.018f);
        }
    }

    // 渐隐
    void SlowlyHide()
    {
        // Mirrors SlowlyShow. Once alpha reaches 0, the buttons are re-enabled and the panel
        // hides, which runs OnDisable.
        txtOver.color = new Color(1, 1, 1, txtOver.color.a - 0.02f);

        if (txtOver.color.a <= 0)
        {
            CancelInvoke();

            txtOver.gameObject.SetActive(false);

            // 解锁按钮
            btnBack.enabled = true;
            btnFinish.enabled = true;

            gameObject.SetActive(false);
        }
    }
}
