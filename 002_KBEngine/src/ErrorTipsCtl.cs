/*
 * Shows a short tip that fades in, stays, fades out and then destroys its own object. Show is
 * called once after instantiation: it caches the Image and child Text and starts the chain
 * ShowSlowly → HideSlowly. Each fade changes alpha by 1/15 per tick, with the tick length chosen
 * so that 15 ticks span the given time.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ErrorTipsCtl : MonoBehaviour 
{
    Image img;
    Text txt;

    float fShowTime, fStayTime, fHideTime;

    public void Show(string sTips, float fShowTime = 0.125f, float fStayTime = 1f, float fHideTime = 0.25f)
    {
        this.fShowTime = fShowTime; this.fStayTime = fStayTime; this.fHideTime = fHideTime;

        img = transform.GetComponent<Image>();
        txt = transform.GetComponentInChildren<Text>();

        txt.GetComponent<Text>().text = sTips; 
        InvokeRepeating("ShowSlowly", 0, this.fShowTime / 15f);
    }

    void ShowSlowly()
    {
        img.color = new Color(img.color.r, img.color.g, img.color.b, img.color.a + (1f / 15f));
        txt.color = new Color(txt.color.r, txt.color.g, txt.color.b, txt.color.a + (1f / 15f));

        // Both alphas must reach 1 before the hold starts; HideSlowly begins after fStayTime,
        // which is 1 s by default.
        if (img.color.a >= 1)
        {
            if (txt.color.a >= 1)
            {
                CancelInvoke();
                InvokeRepeating("HideSlowly", fStayTime, fHideTime / 15f);
            }
        }
    }

    void HideSlowly()
    {
        img.color = new Color(img.color.r, img.color.g, img.color.b, img.color.a - (1f / 15f));
        txt.color = new Color(txt.color.r, txt.color.g, txt.color.b, txt.color.a - (1f / 15f));

        if (img.color.a <= 0)
        {
            if (txt.color.a <= 0)
            {
                CancelInvoke();
                Destroy(gameObject);
            }
        }
    }
}
