/*
 * Talks to the pre-login SMS server. Each call opens its own TCP connection on a background task,
 * sends one UTF-8 line "command args" and reads one reply line. The outcome goes back through Loom
 * to the main thread. There SocketEvents.Raise chooses the event by command name and passes true
 * only when the reply line was exactly "1".
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace PRELOGIN
{
    public delegate void SocketResultHandler(bool bSuccess);

    // 预登录服务器(短信验证码)的结果, 在主线程发出
    public static class SocketEvents
    {
        public static event SocketResultHandler OnReqVerifyCode;
        public static event SocketResultHandler OnCheckVerifyCode;
        public static event SocketResultHandler OnResetPassword;

        internal static void Raise(string sCmd, bool bSuccess)
        {
            // Matches only the two names checked here; any other command, ResetPassword included,
            // raises OnResetPassword.
            SocketResultHandler handler = sCmd == "SendVerifyCode" ? OnReqVerifyCode : sCmd == "CheckVerifyCode" ? OnCheckVerifyCode : OnResetPassword;
            if (handler != null)
            {
                handler(bSuccess);
            }
        }
    }
}

// 预登录服务器的客户端: 每个请求一个TCP连接, 发一行, 收一行("1"成功), 在后台线程收发
public static class PreLogin
{
    public static string sHost = "127.0.0.1";
    public static int iPort = 20015;

    public static void SendVerifyCode(string sTel)
    {
        Request("SendVerifyCode", sTel);
    }

    public static void CheckVerifyCode(string sTel, string sCode)
    {
        Request("CheckVerifyCode", sTel + " " + sCode);
    }

    public static void ResetPassword(string sTel, string sPwd)
    {
        Request("ResetPassword", sTel + " " + sPwd);
    }

    private static void Request(string sCmd, string sArgs)
    {
        // Copies host and port before the task starts, so a later change to sHost or iPort does
        // not affect a request already under way.
        string sHostNow = sHost;
        int iPortNow = iPort;
        Loom.Initialize();      // 在主线程建好Loom, 后台线程的结果才能回到主线程
        Task.Run(() =>
        {
            bool bSuccess = false;
            try
            {
                using (TcpClient client = new TcpClient(sHostNow, iPortNow))
                {
                    NetworkStream stream = client.GetStream();
                    // For example, ResetPassword("123", "abc") sends the bytes of "ResetPassword
                    // 123 abc" followed by a newline.
                    byte[] bytes = Encoding.UTF8.GetBytes(sCmd + " " + sArgs + "\n");
                    stream.Write(bytes, 0, bytes.Length);
                    // ReadLine returns null if the server closes without replying, which compares
                    // unequal to "1" and leaves bSuccess false.
                    bSuccess = new StreamReader(stream, Encoding.UTF8).ReadLine() == "1";
                }
            }
            catch (Exception e)
            {
                // Connection and read errors are only logged; bSuccess stays false, so the failure
                // still reaches the listener.
                UnityEngine.Debug.Log("PreLogin " + sCmd + ": " + e.Message);
            }
            // Runs whether the exchange succeeded or threw, so each request raises exactly one
            // event, on the main thread.
            Loom.QueueOnMainThread(() => PRELOGIN.SocketEvents.Raise(sCmd, bSuccess));
        });
    }
}
