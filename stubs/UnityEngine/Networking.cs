// Stand-in for Unity's UNet networking, in one process: not Unity itself. Every copy of an object
// lives here, so a [Command] is a plain call and a [SyncVar] a plain field.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Networking
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SyncVarAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public class CommandAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public class ClientCallbackAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public class ServerCallbackAttribute : Attribute { }

    public class NetworkMatch : MonoBehaviour { }

    public class NetworkIdentity : MonoBehaviour
    {
        public uint netId { get; internal set; }
        public bool isLocalPlayer { get; internal set; }
    }

    public class NetworkBehaviour : MonoBehaviour
    {
        public bool isLocalPlayer => GetComponent<NetworkIdentity>().isLocalPlayer;
        public bool isServer => NetworkServer.active && GetComponent<NetworkIdentity>().netId != 0;
    }

    public class NetworkClient
    {
        public static bool active { get; internal set; }
    }

    public static class NetworkServer
    {
        static uint lastId;
        internal static readonly List<GameObject> spawned = new List<GameObject>();
        public static bool active { get; internal set; }

        internal static void Reset()
        {
            active = NetworkClient.active = false;
            lastId = 0;
            spawned.Clear();
        }

        /// <summary>Gives the object a netId on the network.</summary>
        public static void Spawn(GameObject go)
        {
            Identify(go);
            spawned.Add(go);
        }

        internal static void Identify(GameObject go) => go.GetComponent<NetworkIdentity>().netId = ++lastId;
    }

    public class NetworkManager : MonoBehaviour
    {
        public GameObject playerPrefab;
        public NetworkMatch matchMaker;

        /// <summary>The scene's network objects, asleep since the scene loaded until a server starts.</summary>
        static IEnumerable<GameObject> SceneObjects() =>
            Host.objects.Where(g => g.GetComponent<NetworkIdentity>() != null && !NetworkServer.spawned.Contains(g)).ToList();

        public void StartServer()
        {
            NetworkServer.active = true;
            foreach (GameObject go in SceneObjects())
            {
                NetworkServer.Identify(go);
                go.SetActive(true);
            }
        }

        public void StartHost()
        {
            StartServer();
            NetworkClient.active = true;
            AddPlayer(true);
        }

        /// <summary>This process holds no server to reach, so the client stays waiting.</summary>
        public void StartClient() => NetworkClient.active = true;

        public void StopHost()
        {
            foreach (GameObject go in NetworkServer.spawned) Destroy(go);
            foreach (GameObject go in SceneObjects()) go.SetActive(false);
            NetworkServer.Reset();
        }

        /// <summary>On a running server: a player of another machine joins.</summary>
        public void AddRemotePlayer()
        {
            if (NetworkServer.active) AddPlayer(false);
        }

        void AddPlayer(bool local)
        {
            GameObject player = Instantiate(playerPrefab, playerPrefab.transform.position, playerPrefab.transform.rotation);
            player.GetComponent<NetworkIdentity>().isLocalPlayer = local;
            NetworkServer.Spawn(player);
        }
    }
}
