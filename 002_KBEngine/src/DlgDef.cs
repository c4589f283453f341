/*
 * Defines the numbers that identify each dialog, plus the static events that the dialog
 * controllers raise when a button is clicked. A controller stores the number given to its Show or
 * MoveIn call and passes it back through one of the DlgEvents methods. This lets a subscriber tell
 * which dialog a click came from. Each event is raised only if something is subscribed to it.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 对话框编号定义
/// </summary>
public class DlgDef {
    public static ushort DLG0 = 0;
    public static ushort DLG1 = 1;
    public static ushort DLG2 = 2;
    public static ushort DLG3 = 3;
    public static ushort DLG4 = 4;
    public static ushort DLG5 = 5;
    public static ushort DLG6 = 6;
    public static ushort DLG7 = 7;
    public static ushort DLG8 = 8;
    public static ushort DLG9 = 9;
    public static ushort DLG10 = 10;
    public static ushort DLG11 = 11;
    public static ushort DLG12 = 12;
    public static ushort DLG13 = 13;
    public static ushort DLG14 = 14;
    public static ushort DLG15 = 15;
    public static ushort DLG16 = 16;
    public static ushort DLG17 = 17;
    public static ushort DLG18 = 18;
    public static ushort DLG19 = 19;
    public static ushort DLG20 = 20;
    public static ushort DLG21 = 21;
    public static ushort DLG22 = 22;
    public static ushort DLG23 = 23;
    public static ushort DLG24 = 24;
    public static ushort DLG25 = 25;
    public static ushort DLG26 = 26;
    public static ushort DLG27 = 27;
    public static ushort DLG28 = 28;
    public static ushort DLG29 = 29;
    public static ushort DLG30 = 30;
    public static ushort DLG31 = 31;
    public static ushort DLG32 = 32;
    public static ushort DLG33 = 33;
    public static ushort DLG34 = 34;
    public static ushort DLG35 = 35;
    public static ushort DLG36 = 36;
    public static ushort DLG37 = 37;
    public static ushort DLG38 = 38;
    public static ushort DLG39 = 39;
    public static ushort DLG40 = 40;
    public static ushort DLG41 = 41;
    public static ushort DLG42 = 42;
    public static ushort DLG43 = 43;
    public static ushort DLG44 = 44;
    public static ushort DLG45 = 45;
    public static ushort DLG46 = 46;
    public static ushort DLG47 = 47;
    public static ushort DLG48 = 48;
    public static ushort DLG49 = 49;
    public static ushort DLG50 = 50;
    public static ushort DLG51 = 51;
    public static ushort DLG52 = 52;
    public static ushort DLG53 = 53;
    public static ushort DLG54 = 54;
    public static ushort DLG55 = 55;
    public static ushort DLG56 = 56;
    public static ushort DLG57 = 57;
    public static ushort DLG58 = 58;
    public static ushort DLG59 = 59;
    public static ushort DLG60 = 60;
    public static ushort DLG61 = 61;
    public static ushort DLG62 = 62;
    public static ushort DLG63 = 63;
    public static ushort DLG64 = 64;
    public static ushort DLG65 = 65;
    public static ushort DLG66 = 66;
    public static ushort DLG67 = 67;
    public static ushort DLG68 = 68;
}

/// <summary>
/// These events are static, so each subscriber stays referenced until it removes its own handler. A
/// MonoBehaviour that subscribes needs to unsubscribe when it is disabled or destroyed.
/// </summary>
public class DlgEvents
{
    #region 底部弹出窗口
    /// <summary>
    /// 底部弹出窗口回调
    /// </summary>
    public static event OnClickBtmDlgBtnsHandler OnClickBtmDlgBtns;
    /// <summary>
    /// BtmDlgCtl raises this with idx 1–4 for the clicked button, before the dialog slides out or
    /// is destroyed.
    /// </summary>
    public static void ClickBtmDlgBtnsCB(ushort dlgNo, byte idx)
    {
        if (OnClickBtmDlgBtns != null)
            OnClickBtmDlgBtns(dlgNo, idx);
    }
    #endregion

    #region 模式窗口1
    /// <summary>
    /// 模式窗口1回调
    /// </summary>
    public static event OnClickMdlDlg1BtnHandler OnClickMdlDlg1Btn;
    /// <summary>
    /// MdlDlg1Ctl raises this when its single button is clicked.
    /// </summary>
    public static void ClickMdlDlg1BtnCB(ushort dlgNo)
    {
        if (OnClickMdlDlg1Btn != null)
            OnClickMdlDlg1Btn(dlgNo);
    }
    #endregion

    #region 模式窗口2
    /// <summary>
    /// 模式窗口2左按钮回调
    /// </summary>
    public static event OnClickMdlDlg2BtnLeftHandler OnClickMdlDlg2BtnLeft;
    /// <summary>
    /// MdlDlg2Ctl raises this for its left button; the right button goes through
    /// ClickMdlDlg2BtnRightCB with the same dialog number.
    /// </summary>
    public static void ClickMdlDlg2BtnLeftCB(ushort dlgNo)
    {
        if (OnClickMdlDlg2BtnLeft != null)
            OnClickMdlDlg2BtnLeft(dlgNo);
    }

    /// <summary>
    /// 模式窗口2右按钮回调
    /// </summary>
    public static event OnClickMdlDlg2BtnRightHandler OnClickMdlDlg2BtnRight;
    public static void ClickMdlDlg2BtnRightCB(ushort dlgNo)
    {
        if (OnClickMdlDlg2BtnRight != null)
            OnClickMdlDlg2BtnRight(dlgNo);
    }
    #endregion
}
