/*
 * Switches a panel between nine child page objects with a dropdown, and hides the panel through
 * the back button or the Escape key. Listeners are added in OnEnable and removed in OnDisable.
 * Hiding the panel by the back path therefore detaches them, and showing it again attaches exactly
 * one set. After each dropdown change, at most one page object stays active.
 */
using UnityEngine;
using UnityEngine.UI;

public class CIllegalMgr : MonoBehaviour
{
    public Button btnBack;
    public Dropdown dropDownSelPage;
    public GameObject goEmptyWatchDog;
    public GameObject goEmptyOrder;
    public GameObject goEmptyMonitor;
    public GameObject goEmptyCashOut;
    public GameObject goEmptyAvatarPool;
    public GameObject goEmptyNotice;
    public GameObject goEmptySpriteList;
    public GameObject goEmptyComment;
    public GameObject goEmptyApplyFee;

    private void OnEnable()
    {
        // Pairing these with the removals in OnDisable keeps repeated show and hide cycles from
        // stacking duplicate listeners.
        btnBack.onClick.AddListener(OnClickBackBtn);
        dropDownSelPage.onValueChanged.AddListener(OnValueChangedDropDownSelPage);
    }

    private void OnDisable()
    {
        btnBack.onClick.RemoveListener(OnClickBackBtn);
        dropDownSelPage.onValueChanged.RemoveListener(OnValueChangedDropDownSelPage);
    }

    void Update()
    {
        // Escape does the same as the back button, and hiding the object stops further Update
        // calls until it is shown again.
        if (gameObject.activeSelf && Input.GetKeyDown(KeyCode.Escape))
        {
            OnClickBackBtn();
        }
    }

    private void OnClickBackBtn()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// idx is the dropdown option index, so the option order in the dropdown must match the case
    /// numbers below. An index outside 0 to 8 leaves every page hidden, because all nine are
    /// cleared first.
    /// </summary>
    private void OnValueChangedDropDownSelPage(int idx)
    {
        // Clearing every page before enabling one ensures that switching never leaves two pages
        // visible at once.
        goEmptyWatchDog.SetActive(false);
        goEmptyOrder.SetActive(false);
        goEmptyMonitor.SetActive(false);
        goEmptyCashOut.SetActive(false);
        goEmptyAvatarPool.SetActive(false);
        goEmptyNotice.SetActive(false);
        goEmptySpriteList.SetActive(false);
        goEmptyComment.SetActive(false);
        goEmptyApplyFee.SetActive(false);
        switch (idx)
        {
            case 0:
                {
                    goEmptyWatchDog.SetActive(true);
                    break;
                }
            case 1:
                {
                    goEmptyOrder.SetActive(true);
                    break;
                }
            case 2:
                {
                    goEmptyMonitor.SetActive(true);
                    break;
                }
            case 3:
                {
                    goEmptyCashOut.SetActive(true);
                    break;
                }
            case 4:
                {
                    goEmptyAvatarPool.SetActive(true);
                    break;
                }
            case 5:
                {
                    goEmptyNotice.SetActive(true);
                    break;
                }
            case 6:
                {
                    goEmptySpriteList.SetActive(true);
                    break;
                }
            case 7:
                {
                    goEmptyComment.SetActive(true);
                    break;
                }
            case 8:
                {
                    goEmptyApplyFee.SetActive(true);
                    break;
                }
            default:
                {
                    break;
                }
        }
    }
}
