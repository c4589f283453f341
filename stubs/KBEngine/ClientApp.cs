// Stand-in for the KBEngine client plugin's start component, the script that the ClientApp prefab
// carries. It creates the app (the server address is a setting pointing at this machine), loads the
// entity definitions, runs the app's network work each frame, and on destroy logs out and destroys
// the player's entity.
namespace KBEngine
{
    using UnityEngine;

    public class ClientApp : MonoBehaviour
    {
        public string ip = "127.0.0.1";
        public int port = 20013;

        private KBEngineApp gameapp;

        void Awake()
        {
            DontDestroyOnLoad(gameObject);
            gameapp = new KBEngineApp(ip, port);
            EntityDef.init();
        }

        void Update()
        {
            gameapp.process();
        }

        void OnDestroy()
        {
            gameapp.destroy();
        }
    }
}
