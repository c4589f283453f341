// Stand-in for the NIM IM SDK and its cloud: start-up, login and logout of one account. Any
// non-empty app key, account and token log in. The enums of NIM/NimTypes.cs are the SDK's own.
using System.IO;

namespace NIM
{
    public enum ResponseCode
    {
        kNIMResSuccess = 200,
        kNIMResUidPassError = 302,
    }

    // Named by the delegates of NIM/NimTypes.cs.
    public class ConfigMultiportPushParam
    {
    }

    public class CacheFileInfo
    {
    }

    public class NIMLoginResult
    {
        public NIMLoginStep LoginStep { get; set; }
        public ResponseCode Code { get; set; }
    }

    public class NIMLogoutResult
    {
    }

    public delegate void LoginResultDelegate(NIMLoginResult result);
    public delegate void LogoutResultDelegate(NIMLogoutResult result);
    public delegate void DisconnectedDelegate();

    public static class ClientAPI
    {
        private static bool bInit;
        private static string sDataDir;

        // The logged-in account, or null.
        public static string Account { get; private set; }

        // Where the SDK keeps its files (downloads, records): the folder given to Init.
        internal static string DataDir
        {
            get { return string.IsNullOrEmpty(sDataDir) ? Path.Combine(Path.GetTempPath(), "nim-data") : sDataDir; }
        }

        public static bool Init(string appDataDir, string appInstallDir, object config)
        {
            sDataDir = appDataDir;
            bInit = true;
            return true;
        }

        public static void Cleanup()
        {
            bInit = false;
        }

        public static void RegisterSdkCallbacks()
        {
            // The real SDK hooks its native callbacks here; in process there is nothing to hook.
        }

        // The in-process link never drops, so these two callbacks are never due.
        public static void RegDisconnectedCb(DisconnectedDelegate cb)
        {
        }

        public static void RegAutoReloginCb(LoginResultDelegate cb, string jsonExtension)
        {
        }

        public static NIMLoginState GetLoginState(string jsonExtension)
        {
            return Account != null ? NIMLoginState.kNIMLoginStateLogin : NIMLoginState.kNIMLoginStateUnLogin;
        }

        public static void Login(string appKey, string account, string password, LoginResultDelegate cb)
        {
            NIMLoginStep[] steps = { NIMLoginStep.kNIMLoginStepLinking, NIMLoginStep.kNIMLoginStepLink, NIMLoginStep.kNIMLoginStepLogining };
            foreach (NIMLoginStep step in steps)
            {
                cb(new NIMLoginResult { LoginStep = step, Code = ResponseCode.kNIMResSuccess });
            }
            bool bOk = bInit && !string.IsNullOrEmpty(appKey) && !string.IsNullOrEmpty(account) && !string.IsNullOrEmpty(password);
            if (bOk)
            {
                Account = account;
            }
            cb(new NIMLoginResult { LoginStep = NIMLoginStep.kNIMLoginStepLogin, Code = bOk ? ResponseCode.kNIMResSuccess : ResponseCode.kNIMResUidPassError });
            if (bOk)
            {
                TalkAPI.DeliverOffline();
            }
        }

        public static void Logout(NIMLogoutType type, LogoutResultDelegate cb)
        {
            Account = null;
            if (cb != null)
            {
                cb(new NIMLogoutResult());
            }
        }
    }
}

// Namespaces the files import without using a type of them.
namespace NIM.Team
{
}

namespace NIM.Chatroom
{
}

namespace NIM.Contact
{
}

namespace NIM.DTSync
{
}

namespace NIM.Extension
{
}
