/*
 * Declares callback signatures for network changes, login, logout, and received text or audio
 * messages, passing only plain values such as sender ID, text, file path and duration.
 */
namespace NIMSDK {
    /// <summary>
    /// 网络状态变化通知
    /// </summary>
    /// <param name="bEnable">网络是否可用</param>
    public delegate void OnNetworkChangedHandler(bool bEnable);
    public delegate void OnNIMLoginSuccessHandler();
    public delegate void OnNIMLoginOutSuccessHandler();
    public delegate void OnNIMReceiveTextMsgHandler(string senderID, string txt);
    public delegate void OnNIMReceiveAudioMsgHandler(string senderID, string filePath, int duration);
}
