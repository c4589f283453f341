/*
 * Makes a button label pulse by sweeping its color back and forth between magenta (green 0) and
 * yellow (blue 1). When bFontSizeShine is set, it also flips the font size between 30 and 31 five
 * times. Both effects run on InvokeRepeating and stop when the component is disabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 右上角设置按钮特效
/// </summary>
public class CSettingBtnShine : MonoBehaviour {

    public Text txtBtnText;

    int iGreenVal = 0, iBlueVal = 255;
    bool bDir = true;
    int iShineCnt = 0;
    public bool bFontSizeShine = true;

	void OnEnable ()
    {
        // Green moves 2 per tick, so a one-way sweep of 127 ticks at 2.5/255 s per tick takes
        // about 1.25 s.
        InvokeRepeating("ColorShine", 0f, 2.5f / 255f);
        if (bFontSizeShine) InvokeRepeating("SizeShine", 0.25f, 0.25f);
    }
    void OnDisable() { CancelInvoke(); }

    void SizeShine()
    {
        // iShineCnt is never reset, so re-enabling the component does not repeat the size flips.
        if (iShineCnt < 5)
        {
            if (txtBtnText.fontSize == 30) txtBtnText.fontSize = 31; else txtBtnText.fontSize = 30;
            iShineCnt++;
        }
    }

    void ColorShine()
    {
        if (bDir)
        {
            iGreenVal += 2;
            iBlueVal -= 2;
            if (iGreenVal >= 254)
            {
                iGreenVal = 254; iBlueVal = 1; bDir = false;
            }
        }
        else
        {
            iGreenVal -= 2;
            iBlueVal += 2;
            if (iGreenVal <= 1)
            {
                iGreenVal = 1; iBlueVal = 254; bDir = true;
            }
        }
        txtBtnText.color = new Color(1f, (float)iGreenVal / 255f, (float)iBlueVal / 255f);
    }
}
