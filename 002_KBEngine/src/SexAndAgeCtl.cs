/*
 * Shows the girl icon only for SexType.Girl and the boy icon for every other value, then writes
 * the age text.
 */
using UnityEngine;
using UnityEngine.UI;

public class SexAndAgeCtl : MonoBehaviour
{
    public GameObject imgSexBoy;
    public GameObject imgSexGirl;
    public Text txtAge;

    public void InitData(byte sex, string sAge)
    {
        imgSexBoy.SetActive(sex != (byte)SexType.Girl);
        imgSexGirl.SetActive(sex == (byte)SexType.Girl);
        txtAge.text = sAge;
    }
}
