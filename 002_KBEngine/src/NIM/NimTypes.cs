/*
 * Declares enums and callback signatures for an instant-messaging SDK wrapper: cache file kinds,
 * client platforms, event subscription, broadcast and sync settings, kick reasons, login states
 * and steps, and logout types. The public delegates hand results to managed callers. The two
 * internal delegates are shaped for native code to call with the Cdecl convention, receiving
 * strings through a custom marshaler plus an opaque userData pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace NIM
{
    public enum CacheFileType
    {
        Misc = 0,
        Image = 1,
        Audio = 2,
        Video = 3,
    }

    public delegate void ConfigMultiportPushDelegate(ResponseCode response, ConfigMultiportPushParam param);
    public delegate void DeleteCacheFileDelegate(ResponseCode code);
    public delegate void GetCacheFileInfoDelegate(CacheFileInfo info);

    /// <summary>
    /// Native code calls through a function pointer made from a delegate of this type, so the
    /// delegate instance must stay referenced from managed code while the native side may still
    /// call it; otherwise the garbage collector can reclaim it.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void IMMessageArcCallback(
        [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NimUtility.Utf8StringMarshaler")] string jsonArcResult,
        IntPtr userData);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void IMReceiveMessageCallback(
        [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NimUtility.Utf8StringMarshaler")] string content,
        [MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "NimUtility.Utf8StringMarshaler")] string jsonArcResult,
        IntPtr userData);

    public enum NIMAppDataType
    {
        kNIMAppDataTypeUnknownOtherRes = 0,
        kNIMAppDataTypeImage = 1,
        kNIMAppDataTypeAudio = 2,
        kNIMAppDataTypeVideo = 3,
    }

    /// <summary>
    /// Each value is a single bit (1, 2, 4, 16, 32, 64), so several client types can be combined
    /// into one mask without overlapping.
    /// </summary>
    public enum NIMClientType
    {
        kNIMClientTypeAndroid = 1,
        kNIMClientTypeiOS = 2,
        kNIMClientTypePCWindows = 4,
        kNIMClientTypeWeb = 16,
        kNIMClientTypeRestAPI = 32,
        kNIMClientTypeMacOS = 64,
    }

    public enum NIMEventBroadcastType
    {
        kNIMEventBroadcastTypeOnline = 1,
        kNIMEventBroadcastTypeAll = 2,
    }

    public enum NIMEventOnlineStateValue
    {
        kNIMEventOnlineStateValueLogin = 1,
        kNIMEventOnlineStateValueLogout = 2,
        kNIMEventOnlineStateValueDisconnect = 3,
        kNIMEventOnlineStateValueCustom = 10000,
        kNIMEventOnlineStateValueUpdateConfig = 10001,
    }

    public enum NIMEventSubscribeSyncEventType
    {
        kNIMEventSubscribeSyncTypeUnSync = 0,
        kNIMEventSubscribeSyncTypeSync = 1,
    }

    public enum NIMEventSyncType
    {
        kNIMEventSyncTypeNoSelf = 0,
        kNIMEventSyncTypeSelf = 1,
    }

    public enum NIMEventType
    {
        kNIMEventTypeOnlineState = 1,
        kNIMEventTypeSyncEvent = 2,
        kNIMEventTypeCustom = 100000,
    }

    public enum NIMKickReason
    {
        kNIMKickReasonSameGeneric = 1,
        kNIMKickReasonServerKick = 2,
        kNIMKickReasonKickBySelfOtherClient = 3,
    }

    public enum NIMLoginState
    {
        kNIMLoginStateLogin = 1,
        kNIMLoginStateUnLogin = 2,
    }

    public enum NIMLoginStep
    {
        kNIMLoginStepLinking = 0,
        kNIMLoginStepLink = 1,
        kNIMLoginStepLogining = 2,
        kNIMLoginStepLogin = 3,
    }

    public enum NIMLogoutType
    {
        kNIMLogoutChangeAccout = 1,
        kNIMLogoutKickout = 2,
        kNIMLogoutAppExit = 3,
        kNIMLogoutRelogin = 4,
    }
}
