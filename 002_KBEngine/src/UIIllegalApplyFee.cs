using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reads and edits eight fees: four register levels and four level-up levels. Get fires GetApplyFee
/// and keeps its button disabled until the OnGetApplyFee reply fills the fields. Set checks every
/// field, sends a 14-entry list and keeps its button disabled until OnSetApplyFee arrives. Both
/// replies reach this object through KBEngine out events that are registered in OnEnable and
/// removed in OnDisable. If no reply comes, its button stays disabled.
/// </summary>
public class UIIllegalApplyFee : MonoBehaviour {

    public InputField inputFieldRegisterLV1;
    public InputField inputFieldRegisterLV2;
    public InputField inputFieldRegisterLV3;
    public InputField inputFieldRegisterLV4;
    public InputField inputFieldLevelUpLV1;
    public InputField inputFieldLevelUpLV2;
    public InputField inputFieldLevelUpLV3;
    public InputField inputFieldLevelUpLV4;
    public Button btnGetApplyFee;
    public Button btnSetApplyFee;

    /////////////////// Events ///////////////////

    void OnEnable() {
        btnGetApplyFee.onClick.AddListener(OnClickGetApplyFeeBtn);
        btnSetApplyFee.onClick.AddListener(OnClickSetApplyFeeBtn);
        // Links each server event name to the method of the same name on this object. The single
        // deregisterOut(this) in OnDisable removes both.
        KBEngine.Event.registerOut("OnGetApplyFee", this, "OnGetApplyFee");
        KBEngine.Event.registerOut("OnSetApplyFee", this, "OnSetApplyFee");
    }

    void OnDisable() {
        btnGetApplyFee.onClick.RemoveListener(OnClickGetApplyFeeBtn);
        btnSetApplyFee.onClick.RemoveListener(OnClickSetApplyFeeBtn);
        KBEngine.Event.deregisterOut(this);
    }

    public void OnClickGetApplyFeeBtn() {
        // Turning off the Button component makes it ignore clicks, so requests cannot overlap.
        // Only OnGetApplyFee turns it back on.
        btnGetApplyFee.enabled = false;
        KBEngine.Event.fireIn("GetApplyFee", (byte)2);
    }

    public void OnClickSetApplyFeeBtn() {
        // Checking first keeps float.Parse below from throwing on empty or non-numeric text.
        if (!IsAllFeeOk()) {
            GameObject prefabTips = Resources.Load("Dialogs/Img_ErrorTips") as GameObject;
            GameObject instance = Instantiate(prefabTips, this.transform);
            instance.GetComponent<ErrorTipsCtl>().Show("数据有误，请检查！", 0.125f, 1.0f, 0.25f);
            return;
        }

        btnSetApplyFee.enabled = false;
        // Layout: entries 0–3 are the register fees, 4–6 are zeros, 7–10 are the level-up fees and
        // 11–13 are zeros. OnGetApplyFee reads the same positions back.
        KBEngine.APPLY_FEE_LIST newFee = new KBEngine.APPLY_FEE_LIST {
                float.Parse(inputFieldRegisterLV1.text),
                float.Parse(inputFieldRegisterLV2.text),
                float.Parse(inputFieldRegisterLV3.text),
                float.Parse(inputFieldRegisterLV4.text),
                0,0,0,
                float.Parse(inputFieldLevelUpLV1.text),
                float.Parse(inputFieldLevelUpLV2.text),
                float.Parse(inputFieldLevelUpLV3.text),
                float.Parse(inputFieldLevelUpLV4.text),
                0,0,0
        };
        KBEngine.Event.fireIn("SetApplyFee", newFee);
    }

    public void OnGetApplyFee(KBEngine.APPLY_FEE_LIST lFee) {
        GameObject prefabTips = Resources.Load("Dialogs/Img_ErrorTips") as GameObject;
        GameObject instance = Instantiate(prefabTips, this.transform);
        instance.GetComponent<ErrorTipsCtl>().Show("读取成功", 0.125f, 1.0f, 0.25f);
        // Reads only entries 0–3 and 7–10, matching what Set writes. The zero-filled slots are
        // ignored.
        inputFieldRegisterLV1.text = lFee[0].ToString();
        inputFieldRegisterLV2.text = lFee[1].ToString();
        inputFieldRegisterLV3.text = lFee[2].ToString();
        inputFieldRegisterLV4.text = lFee[3].ToString();
        inputFieldLevelUpLV1.text = lFee[7].ToString();
        inputFieldLevelUpLV2.text = lFee[8].ToString();
        inputFieldLevelUpLV3.text = lFee[9].ToString();
        inputFieldLevelUpLV4.text = lFee[10].ToString();

        btnGetApplyFee.enabled = true;
    }

    public void OnSetApplyFee() {
        GameObject prefabTips = Resources.Load("Dialogs/Img_ErrorTips") as GameObject;
        GameObject instance = Instantiate(prefabTips, this.transform);
        instance.GetComponent<ErrorTipsCtl>().Show("修改成功", 0.125f, 1.0f, 0.25f);

        btnSetApplyFee.enabled = true;
    }

    /// <summary>
    /// Register fees must parse and be at least 0. Level-up fees must be at least 0.01. For
    /// example, "0" passes for a register field but fails for a level-up field. Empty or
    /// non-numeric text fails TryParse. It stops at the first bad field.
    /// </summary>
    private bool IsAllFeeOk() {
        float fFee;
        if (!float.TryParse(inputFieldRegisterLV1.text, out fFee) || fFee < 0) {
            return false;
        }
        if (!float.TryParse(inputFieldRegisterLV2.text, out fFee) || fFee < 0) {
            return false;
        }
        if (!float.TryParse(inputFieldRegisterLV3.text, out fFee) || fFee < 0) {
            return false;
        }
        if (!float.TryParse(inputFieldRegisterLV4.text, out fFee) || fFee < 0) {
            return false;
        }

        if (!float.TryParse(inputFieldLevelUpLV1.text, out fFee) || fFee < 0.01f) {
            return false;
        }
        if (!float.TryParse(inputFieldLevelUpLV2.text, out fFee) || fFee < 0.01f) {
            return false;
        }
        if (!float.TryParse(inputFieldLevelUpLV3.text, out fFee) || fFee < 0.01f) {
            return false;
        }
        if (!float.TryParse(inputFieldLevelUpLV4.text, out fFee) || fFee < 0.01f) {
            return false;
        }        
        return true;
    }
}
