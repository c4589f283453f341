// Stand-in for the pre-login (SMS verification code) server, a small working one on loopback.
// One request per connection, one line each way: "SendVerifyCode TEL", "CheckVerifyCode TEL CODE",
// "ResetPassword TEL PWD"; the answer is "1" or "0". Sending prints the code, as the SMS gateway
// would text it; a reset sets the password in the game-server stand-in's account table.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace PRELOGIN
{
    public class PreLoginServer
    {
        private readonly TcpListener listener;
        private readonly Dictionary<string, string> dictCodes = new Dictionary<string, string>();

        // port 0: a free port, read from Port after Start
        public PreLoginServer(int iPort)
        {
            listener = new TcpListener(IPAddress.Loopback, iPort);
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public void Start()
        {
            listener.Start();
            Task.Run(Accept);
        }

        public void Stop()
        {
            listener.Stop();
        }

        // the last code texted to that phone, or null
        public string LastCode(string sTel)
        {
            lock (dictCodes)
            {
                string sCode;
                return dictCodes.TryGetValue(sTel, out sCode) ? sCode : null;
            }
        }

        private async Task Accept()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await listener.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return;     // stopped
                }
                _ = Task.Run(() => Serve(client));
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                string sLine = new StreamReader(stream, Encoding.UTF8).ReadLine();
                byte[] bytes = Encoding.UTF8.GetBytes(sLine != null && Handle(sLine.Split(' ', 3)) ? "1\n" : "0\n");
                stream.Write(bytes, 0, bytes.Length);
            }
        }

        private bool Handle(string[] args)
        {
            if (args[0] == "SendVerifyCode" && args.Length == 2)
            {
                string sCode = Random.Shared.Next(1000000).ToString("D6");
                lock (dictCodes)
                {
                    dictCodes[args[1]] = sCode;
                }
                Console.WriteLine("SMS to " + args[1] + ": verification code " + sCode);
                return true;
            }
            if (args[0] == "CheckVerifyCode" && args.Length == 3)
            {
                return args[2] == LastCode(args[1]);
            }
            if (args[0] == "ResetPassword" && args.Length == 3)
            {
                Dictionary<string, string> accounts = KBEngine.GameServer.instance.accounts;
                lock (accounts)
                {
                    if (!accounts.ContainsKey(args[1]))
                    {
                        return false;
                    }
                    accounts[args[1]] = args[2];
                    return true;
                }
            }
            return false;
        }
    }
}
