/*
 * Keyboard shortcuts for the NetworkManager on the same object: with nothing running and no
 * matchmaker, S starts a server, H a host and C a client; while acting as host, X stops it.
 * Setting showGUI false turns all shortcuts off.
 */
using System.ComponentModel;

namespace UnityEngine.Networking
{
    [RequireComponent(typeof(NetworkManager))]
    [AddComponentMenu("Network/NetworkManagerHUD")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class NetworkManagerHUD : MonoBehaviour
    {
        public NetworkManager manager;
        public GUISkin piel;
		public GUISkin normal;
		[SerializeField] Texture2D regresar;
		[SerializeField] public bool showGUI = true;
		private bool showServer;

        void Awake()
        {
            // RequireComponent guarantees a NetworkManager on this object, so this lookup finds
            // one.
            manager = GetComponent<NetworkManager>();
        }

        void Update()
        {
            if (!showGUI)
                return;

            if (!NetworkClient.active && !NetworkServer.active && manager.matchMaker == null)
            {
                if (UnityEngine.Input.GetKeyDown(KeyCode.S))
                {
                    manager.StartServer();
                }

                if (UnityEngine.Input.GetKeyDown(KeyCode.H))
                {
                    manager.StartHost();
                }

                if (UnityEngine.Input.GetKeyDown(KeyCode.C))
                {
                    manager.StartClient();
                }
            }

            // Both server and client being active means host mode, the only mode X stops.
            if (NetworkServer.active && NetworkClient.active)
            {
                if (UnityEngine.Input.GetKeyDown(KeyCode.X))
                {
                    manager.StopHost();
                }
            }
        }
    }
};
