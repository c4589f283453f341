// Stand-in for the KBEngine game server, in process. It keeps the account table, logs a client in
// by handing it an Account entity, records every base call it receives (decoded by the argument
// types in EntityDef), and calls client methods of the logged-in Account with the arguments encoded
// by those types. It holds no game rules: replies come from whoever drives it (a test, or the
// example's commands); a bind it answers as done (OnBindTel 1) moves the account to the bound phone.
namespace KBEngine
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using Newtonsoft.Json.Linq;
    using UnityEngine;

    public class GameServer
    {
        // The one server of the process; a test may put a fresh one in its place.
        public static GameServer instance = new GameServer();

        private const string ENTITY_TYPE = "Account";

        public Dictionary<string, string> accounts = new Dictionary<string, string>();
        public List<KeyValuePair<string, object[]>> calls = new List<KeyValuePair<string, object[]>>();
        public string scriptVersion = "0.1.0";

        private KBEngineApp client;
        private string tel;
        private Int32 playerId;
        private Int32 lastEntityId;

        public UInt16 CreateAccount(string tel, string pwd)
        {
            lock (accounts)
            {
                if (accounts.ContainsKey(tel))
                    return 7;
                accounts[tel] = pwd;
                return 0;
            }
        }

        public UInt16 Login(KBEngineApp app, string tel, string pwd)
        {
            lock (accounts)
            {
                string sPwd;
                if (!accounts.TryGetValue(tel, out sPwd))
                    return 23;
                if (sPwd != pwd)
                    return 6;
            }

            client = app;
            this.tel = tel;
            playerId = ++lastEntityId;
            app.onCreatedProxies((UInt64)System.Random.Shared.NextInt64(), playerId, ENTITY_TYPE);
            return 0;
        }

        // The client's connection ended: the server forgets its player.
        public void onClientClosed(KBEngineApp app)
        {
            if (client == app)
                client = null;
        }

        public void onBaseCall(byte[] datas)
        {
            MemoryStream stream = new MemoryStream(datas);
            Int32 eid = stream.readInt32();
            Method method = EntityDef.moduledefs[ENTITY_TYPE].idbase_methods[stream.readUint16()];
            if (client == null || eid != playerId)
            {
                Debug.LogError("GameServer: " + method.name + " from entity " + eid + ", who is not logged in");
                return;
            }

            object[] args = new object[method.args.Count];
            for (int i = 0; i < args.Length; i++)
                args[i] = method.args[i].createFromStream(stream);
            if (stream.length() != 0)
                Debug.LogError("GameServer: " + method.name + " has " + stream.length() + " bytes beyond its arguments");
            calls.Add(new KeyValuePair<string, object[]>(method.name, args));
        }

        // The arguments of the last call of that base method, or null.
        public object[] LastCall(string method)
        {
            return calls.FindLast(c => c.Key == method).Value;
        }

        public void CallClient(string method, params object[] args)
        {
            Method m = clientMethod(method);
            if (client == null)
                throw new InvalidOperationException("GameServer: no client is logged in");
            if (args.Length != m.args.Count)
                throw new ArgumentException(method + " takes " + m.args.Count + " arguments");

            object[] bind = method == "OnBindTel" ? LastCall("BindTel") : null;
            if (bind != null && Convert.ToInt32(args[0]) == 1)
            {
                lock (accounts)
                {
                    accounts.Remove(tel);
                    tel = (string)bind[0];
                    accounts[tel] = (string)bind[1];
                }
            }

            Bundle bundle = new Bundle();
            bundle.writeInt32(playerId);
            bundle.writeUint16((UInt16)m.aliasID);
            for (int i = 0; i < args.Length; i++)
                m.args[i].addToStream(bundle, args[i]);
            client.onRemoteMethodCall(bundle.getBuffer());
        }

        // Converts a JSON array to the method's argument types (records by their public fields).
        public void CallClientJson(string method, string jsonArray)
        {
            List<DATATYPE_BASE> types = clientMethod(method).args;
            JArray items = JArray.Parse(jsonArray);
            object[] args = new object[items.Count];
            for (int i = 0; i < args.Length; i++)
            {
                MethodInfo record = i < types.Count ? types[i].GetType().GetMethod("createFromStreamEx") : null;
                args[i] = record != null ? items[i].ToObject(record.ReturnType) : items[i].ToObject<object>();
            }
            CallClient(method, args);
        }

        public void Kick(UInt16 code)
        {
            if (client != null)
                client.onKicked(code);
        }

        // The server's scripts are updated: the logged-in client is told, and later logins are refused.
        public void ScriptVersionMismatch()
        {
            scriptVersion += ".1";
            if (client != null)
                client.onScriptVersionNotMatch(scriptVersion);
        }

        private Method clientMethod(string name)
        {
            ScriptModule module = EntityDef.moduledefs[ENTITY_TYPE];
            Method method;
            if (!module.methods.TryGetValue(name, out method) || module.base_methods.ContainsKey(name))
                throw new ArgumentException("GameServer: " + ENTITY_TYPE + " has no client method " + name);
            return method;
        }
    }
}
