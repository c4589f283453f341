/*
 * Lets the user pick a time, a scene and a role for a story chat, pre-filled with random values
 * from GlobalStory. On activation Update shuffles the fields several times at a slowing pace, and
 * the random button reshuffles on demand. The next button checks that all three fields are filled
 * and shows an error tip if one is empty. Otherwise it joins them with '&' into UIGenOrder.argv,
 * sets mode 3 and opens the order panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIChatStory : MonoBehaviour
{
    public GameObject panelFree;
    public GameObject panelGenOrder;

    public InputField inputFieldTime;
    public InputField inputFieldScene;
    public InputField inputFieldRole;

    public Button btnRandom;
    public Button btnLast;
    public Button btnNext;

    /// <summary>
    /// Frames counted since the last shuffle; Update compares this with iRefreshFrame.
    /// </summary>
    private int iCurFrame;

    /// <summary>
    /// Current wait between shuffles, raised by one after each shuffle; shuffling stops once it
    /// reaches 15.
    /// </summary>
    private int iRefreshFrame = 1;

    private void OnEnable()
    {
        btnRandom.onClick.AddListener(OnClickRandomBtn);
        btnLast.onClick.AddListener(OnClickLastBtn);
        btnNext.onClick.AddListener(OnClickNextBtn);
        PreparePanel();
    }

    private void OnDisable()
    {
        btnRandom.onClick.RemoveListener(OnClickRandomBtn);
        btnLast.onClick.RemoveListener(OnClickLastBtn);
        btnNext.onClick.RemoveListener(OnClickNextBtn);
    }

    private void Update()
    {
        // A shuffle fires on the frame after iCurFrame has counted up to iRefreshFrame, so the
        // gaps grow 2, 3, … 15 frames. That gives 14 shuffles over about 119 frames, and the
        // values settle like a slowing reel.
        if (iRefreshFrame < 15)
        {
            if (iCurFrame == iRefreshFrame)
            {
                RefreshTheWorld();

                iCurFrame = 0;
                ++iRefreshFrame;
            }
            else
            {
                ++iCurFrame;
            }
        }
    }

    private void OnClickRandomBtn()
    {
        RefreshTheWorld();
    }

    private void OnClickLastBtn()
    {
        gameObject.SetActive(false);
        panelFree.SetActive(true);
    }

    private void OnClickNextBtn()
    {
        string sErrorTips = string.Empty;

        // Fields are checked in the order time, scene, role, and only the first empty one is
        // reported.
        if (inputFieldTime.text == string.Empty)
        {
            sErrorTips = "还未指定时间";
        }
        else if (inputFieldScene.text == string.Empty)
        {
            sErrorTips = "还未指定场景";
        }
        else if (inputFieldRole.text == string.Empty)
        {
            sErrorTips = "还未指定角色";
        }

        if (sErrorTips != string.Empty)
        {
            // The error tip is a prefab created under this panel; ErrorTipsCtl.Show gets the
            // message and three timing values.
            GameObject goPrefab = Resources.Load("Dialogs/Img_ErrorTips", typeof(GameObject)) as GameObject;

            GameObject goErrTips = GameObject.Instantiate(goPrefab, transform);

            goErrTips.GetComponent<ErrorTipsCtl>().Show(sErrorTips, 0.125f, 1.0f, 0.25f);
        }
        else
        {
            UIGenOrder.iChatMode = 3;

            // '&' separates the parts of argv, so any typed '&' becomes a space to keep exactly
            // three parts. For example "night", "a&b", "cat" becomes "night&a b&cat".
            string sTime = inputFieldTime.text.Replace('&', ' ');
            string sScene = inputFieldScene.text.Replace('&', ' ');
            string sRole = inputFieldRole.text.Replace('&', ' ');

            UIGenOrder.argv = sTime + "&" + sScene + "&" + sRole;
            panelGenOrder.SetActive(true);
        }
    }

    private void PreparePanel()
    {
        // Resetting both counters restarts the slowing shuffle every time the panel is shown.
        iRefreshFrame = 1;
        iCurFrame = 0;
        RefreshTheWorld();
    }

    private void RefreshTheWorld()
    {
        inputFieldTime.text = GlobalStory.GetRandomTime();
        inputFieldScene.text = GlobalStory.GetRandomScene();
        inputFieldRole.text = GlobalStory.GetRandomRole();
    }
}
