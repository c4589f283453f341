/*
 * Shows one of two one-time tips chosen by SetType. Type 1 hides the confirm button behind a
 * countdown, and type 2 shows it at once. If the don't-show toggle is on when the user confirms,
 * GlobalPrefs records that tip's type for the current user. Disabling the panel clears the toggle.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIShowOnce : MonoBehaviour
{
    public GameObject goPromise;
    public GameObject goPromiseContent;
    public GameObject goCloseCamera;
    public GameObject goCloseCameraContent;
    public Toggle tgDontShow;
    public Button btnIKnow;
    public Text txtCountDown;

    private int iType;                      //类型，1保密条约，2摄像头
    private int iTime = 4;

    void OnEnable()
    {
        btnIKnow.onClick.AddListener(OnClickIKnowBtn);
    }

    void OnDisable()
    {
        btnIKnow.onClick.RemoveListener(OnClickIKnowBtn);
        ResetPanel();
    }

    void OnClickIKnowBtn()
    {
        // The choice is saved per user ID, with the tip's eDeleayTipsType value.
        if(tgDontShow.isOn)
        {
            if(iType == 1)
                GlobalPrefs.DisableShowOnceTips((byte)GlobalConst.eDeleayTipsType.RepeatOrder, GlobalData.nameCard.userID);
            else if(iType == 2)
                GlobalPrefs.DisableShowOnceTips((byte)GlobalConst.eDeleayTipsType.CloseCamera, GlobalData.nameCard.userID);
        }
        this.gameObject.SetActive(false);
    }

    public void SetType(byte iType)
    {
        this.iType = iType;

        if(iType == 1)      //保密条约
        {
            // Resetting iTime lets the countdown restart each time type 1 is shown again.
            iTime = 4;
            goPromise.SetActive(true);
            goPromiseContent.SetActive(true);
            goCloseCamera.SetActive(false);
            goCloseCameraContent.SetActive(false);
            btnIKnow.gameObject.SetActive(false);
            txtCountDown.gameObject.SetActive(true);
            // The first call runs at once and takes 4 down to 3, then 2, then 1; the call that
            // reaches 0 shows the button, so it appears about three seconds after SetType.
            InvokeRepeating("DoCountDown", 0, 1);
        }
        else if(iType == 2) //摄像头
        {
            goPromise.SetActive(false);
            goPromiseContent.SetActive(false);
            goCloseCamera.SetActive(true);
            goCloseCameraContent.SetActive(true);
            btnIKnow.gameObject.SetActive(true);
            txtCountDown.gameObject.SetActive(false);
        }
    }

    void ResetPanel()
    {
        tgDontShow.isOn = false;
    }

    private void DoCountDown()
    {
        iTime--;
        // CancelInvoke stops the repeating DoCountDown once the button is shown.
        if(iTime == 0)
        {
            txtCountDown.gameObject.SetActive(false);
            btnIKnow.gameObject.SetActive(true);
            CancelInvoke();
        }
        else
        {
            txtCountDown.text = iTime.ToString() + "秒后可关闭此页面";
        }
    }
}
