/*
 * Bridges four KBEngine out events to static C# events that screens can subscribe to. The static
 * constructor registers one private Listener under each out event name. When the engine fires an
 * event, the matching Listener method forwards its arguments to the public event, and it does
 * nothing if no screen has subscribed.
 */
using System;

namespace KBEngine
{
    // Hands the KBEngine layer's reports (its out events onLoginFailed, onKicked,
    // onScriptVersionNotMatch and onCreateAccountResult) to the screens as static events.
    public static class EngineEvents
    {
        public static event OnEngineErrorHanlder OnLoginFailed;
        public static event OnKickedHandler OnKicked;
        public static event OnVersionNotMatchHandler OnScriptVersionNotMatch;
        public static event OnCreateAccountResultHandler OnCreateAccountResult;

        /// <summary>
        /// C# runs this before the first use of any static member, such as the first subscription.
        /// Registration therefore happens at that point, and out events fired before it are not
        /// forwarded.
        /// </summary>
        static EngineEvents()
        {
            Listener listener = new Listener();
            // The third argument matches the name of a Listener method, pairing each out event
            // with the method that forwards it.
            Event.registerOut("onLoginFailed", listener, "LoginFailed");
            Event.registerOut("onKicked", listener, "Kicked");
            Event.registerOut("onScriptVersionNotMatch", listener, "ScriptVersionNotMatch");
            Event.registerOut("onCreateAccountResult", listener, "CreateAccountResult");
        }

        private class Listener
        {
            public void LoginFailed(UInt16 errorCode)
            {
                // The null check matters because raising an event with no subscribers would throw.
                if (OnLoginFailed != null) OnLoginFailed(errorCode);
            }

            public void Kicked(UInt16 failedCode)
            {
                if (OnKicked != null) OnKicked(failedCode);
            }

            public void ScriptVersionNotMatch(string verInfo, string serverVerInfo)
            {
                if (OnScriptVersionNotMatch != null) OnScriptVersionNotMatch(verInfo, serverVerInfo);
            }

            public void CreateAccountResult(UInt16 retCode, byte[] datas)
            {
                if (OnCreateAccountResult != null) OnCreateAccountResult(retCode, datas);
            }
        }
    }
}
