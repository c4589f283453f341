// Stand-in for the KBEngine client plugin's app and its network link. The link reaches the game
// server stand-in (GameServer) in process. Login and account creation travel on the next process(),
// which the ClientApp component runs each frame, as a network round trip would; their results come
// back to the app as out events: onLoginFailed(code), onCreateAccountResult(code, datas),
// onScriptVersionNotMatch(client, server), onKicked(code). A successful login creates the player's
// entity, whose __init__ tells the app.
namespace KBEngine
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class KBEngineApp
    {
        public static KBEngineApp app;

        // The error codes that the game server answers with.
        private static Dictionary<UInt16, string> serverErrs = new Dictionary<UInt16, string>
        {
            { 0, "success" },
            { 6, "wrong password" },
            { 7, "account already exists" },
            { 9, "logged in on another device" },
            { 11, "closed by the server" },
            { 23, "no such account" }
        };

        public string ip;
        public int port;
        public string clientScriptVersion = "0.1.0";
        public UInt64 entity_uuid;
        public Int32 entity_id;
        public Dictionary<Int32, Entity> entities = new Dictionary<Int32, Entity>();

        private NetworkInterface _networkInterface;
        private List<Action> requests = new List<Action>();

        public KBEngineApp(string ip, int port)
        {
            this.ip = ip;
            this.port = port;
            _networkInterface = new NetworkInterface(this);
            app = this;
        }

        public NetworkInterface networkInterface()
        {
            return _networkInterface;
        }

        public string serverErr(UInt16 id)
        {
            string name;
            return serverErrs.TryGetValue(id, out name) ? name : "unknown error " + id;
        }

        public void login(string username, string password, byte[] datas)
        {
            requests.Add(() =>
            {
                reset();
                GameServer server = _networkInterface.connectTo(ip, port);
                if (server == null)
                    return;     // no server at that address: no answer, as on a phone without network
                if (server.scriptVersion != clientScriptVersion)
                {
                    _networkInterface.close();
                    onScriptVersionNotMatch(server.scriptVersion);
                    return;
                }

                UInt16 code = server.Login(this, username, password);
                if (code != 0)
                {
                    _networkInterface.close();
                    Event.fireOut("onLoginFailed", code);
                }
            });
        }

        public void createAccount(string username, string password, byte[] datas)
        {
            requests.Add(() =>
            {
                if (GameServer.instance == null)
                    return;     // no server: no answer
                UInt16 code = GameServer.instance.CreateAccount(username, password);
                Event.fireOut("onCreateAccountResult", code, new byte[0]);
            });
        }

        // Runs the requests made since the last call (once a frame).
        public void process()
        {
            Action[] pending = requests.ToArray();
            requests.Clear();
            foreach (Action request in pending)
                request();
        }

        // Drops the connection and destroys the entities, so their onDestroy deregisters them.
        public void reset()
        {
            _networkInterface.close();
            foreach (Entity entity in new List<Entity>(entities.Values))
                entity.onDestroy();
            entities.Clear();
            entity_id = 0;
        }

        public void destroy()
        {
            reset();
            requests.Clear();
            if (app == this)
                app = null;
        }

        // The server hands this client its proxy entity (the player) after a login.
        public void onCreatedProxies(UInt64 rndUUID, Int32 eid, string entityType)
        {
            Entity entity = (Entity)Activator.CreateInstance(EntityDef.moduledefs[entityType].script);
            entity.id = eid;
            entity.className = entityType;
            entities[eid] = entity;
            entity_uuid = rndUUID;
            entity_id = eid;
            entity.onGetBase();
            entity.__init__();
            entity.inited = true;
        }

        // A client method call from the server: entity id, method id, then the arguments.
        public void onRemoteMethodCall(byte[] datas)
        {
            MemoryStream stream = new MemoryStream(datas);
            Int32 eid = stream.readInt32();
            Entity entity;
            if (!entities.TryGetValue(eid, out entity))
            {
                Debug.LogError("KBEngineApp::onRemoteMethodCall: entity " + eid + " not found");
                return;
            }
            Method method = EntityDef.moduledefs[entity.className].idmethods[stream.readUint16()];
            entity.onRemoteMethodCall(method, stream);
        }

        public void onScriptVersionNotMatch(string serverScriptVersion)
        {
            Event.fireOut("onScriptVersionNotMatch", clientScriptVersion, serverScriptVersion);
        }

        public void onKicked(UInt16 failedcode)
        {
            _networkInterface.close();
            Event.fireOut("onKicked", failedcode);
        }
    }

    public class NetworkInterface
    {
        private KBEngineApp app;
        private GameServer server;

        public NetworkInterface(KBEngineApp app)
        {
            this.app = app;
        }

        public GameServer connectTo(string ip, int port)
        {
            close();
            Debug.Log("KBEngine: connect to " + ip + ":" + port);
            server = GameServer.instance;
            return server;
        }

        public void send(byte[] datas)
        {
            if (server == null)
            {
                Debug.LogError("NetworkInterface::send: not connected");
                return;
            }
            server.onBaseCall(datas);
        }

        public void close()
        {
            if (server == null)
                return;
            GameServer closed = server;
            server = null;
            closed.onClientClosed(app);
        }
    }
}
