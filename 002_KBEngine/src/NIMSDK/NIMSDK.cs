namespace NIMSDK {
    /// <summary>
    /// 网络状态变化通知
    /// </summary>
    /// <param name="bEnable">网络是否可用</param>
    public delegate void OnNetworkChangedHandler(bool bEnable);
}
