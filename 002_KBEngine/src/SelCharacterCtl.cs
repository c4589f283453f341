/*
 * On start, clears GlobalData.nameCard.character and fades the cover text in and then out. After
 * that it hides the cover and shows the character buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelCharacterCtl : MonoBehaviour
{
    public Text txtCover;
    public GameObject emptyCharacterBtns;

	// Use this for initialization
	void Start ()
    {
        GlobalData.nameCard.character = string.Empty;

        // After 0.2 s, alpha rises by 0.02 every 0.02 s, so a fade from 0 takes about 1 s.
        // CancelInvoke then switches the repeat to the fade-out.
        InvokeRepeating("SlowlyShow", 0.2f, 0.02f);
	}

    private void SlowlyShow()
    {
        txtCover.color = new Color(1.0f, 1.0f, 1.0f, txtCover.color.a + 0.02f);
        if (txtCover.color.a >= 1.0f)
        {
            CancelInvoke();

            InvokeRepeating("SlowlyHide", 0.0f, 0.02f);
        }
    }

    private void SlowlyHide()
    {
        txtCover.color = new Color(1.0f, 1.0f, 1.0f, txtCover.color.a - 0.02f);
        if (txtCover.color.a <= 0)
        {
            CancelInvoke();

            txtCover.gameObject.SetActive(false);
            emptyCharacterBtns.SetActive(true);
        }
    }
}
