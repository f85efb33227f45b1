using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Builds each scene's objects in code, as the Unity scene files would, with blank placeholder art
/// named after the fields that hold it. Build order: Config, Menu, Juego, CTF, Linea.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Host.Reset();
        Host.AddScene("Config", Config);
        Host.AddScene("Menu", Menu);
        Host.AddScene("Juego", Juego);
        Host.AddScene("CTF", CaptureTheFlag);
        Host.AddScene("Linea", Linea);
    }

    /// <summary>Sets the named fields, public or [SerializeField]; a name alone gets placeholder art named after it.</summary>
    static T Set<T>(T target, params object[] fields) where T : Component
    {
        for (int i = 0; i < fields.Length; i++)
        {
            var name = (string)fields[i];
            FieldInfo f = typeof(T).GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            bool art = i + 1 == fields.Length || fields[i + 1] is string;
            f.SetValue(target, art ? Art(f.FieldType, name) : fields[++i]);
        }
        return target;
    }

    static object Art(Type type, string name)
    {
        var art = (UnityEngine.Object)Activator.CreateInstance(type);
        art.name = name;
        return art;
    }

    static Texture2D[] Pictures(string name, int count)
    {
        var pictures = new Texture2D[count];
        for (int i = 0; i < count; i++) pictures[i] = new Texture2D { name = name + i };
        return pictures;
    }

    static GameObject Make(string name, Vector3 position, string tag = "Untagged", Transform parent = null)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.SetParent(parent);
        go.transform.localPosition = position;
        return go;
    }

    static BoxCollider Box(GameObject go, Vector3 center, Vector3 size)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.center = center;
        box.size = size;
        return box;
    }

    /// <summary>A prefab that removes itself after tiempo seconds.</summary>
    static GameObject Effect(string name, float tiempo)
    {
        GameObject go = Make(name, new Vector3());
        go.AddComponent<Borrar>().tiempo = tiempo;
        return Host.Prefab(go);
    }

    static void Config()
    {
        Set(Make("Config", new Vector3()).AddComponent<Config>(), "fondo", "piel", "botones");
    }

    static void Menu()
    {
        GameObject menu = Make("Menu", new Vector3());
        Set(menu.AddComponent<Menu>(), "inicial", "menu", "creditos", "cargando", "barra", "selec", "vol", "novol", "piel", "nada");
        menu.AddComponent<AudioSource>().clip = new AudioClip { name = "inicio" };
        Make("Pasar", new Vector3()).AddComponent<Pasar>();
    }

    static readonly Vector3[] starts = { new Vector3(-100, 0, -200), new Vector3(100, 0, -200), new Vector3(-100, 0, 200), new Vector3(100, 0, 200) };

    /// <summary>Motos 1 to 4 with their wall prefab, the arena's border and the cameras.</summary>
    static GameObject[] Arena(bool ctf, out GameObject[] cams)
    {
        GameObject explo = Effect("Explosion", 1);
        GameObject luz = Make("Luz", new Vector3(), "Luz");
        Set(luz.AddComponent<Luz>(), "explo", explo, "esCtf", ctf);
        luz.AddComponent<BoxCollider>();
        Host.Prefab(luz);
        GameObject chispas = Effect("Chispas", 0.5f);

        var motos = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            motos[i] = Make("Moto" + (i + 1), starts[i], "Player");
            motos[i].transform.eulerAngles = new Vector3(0, i < 2 ? 0 : 180, 0);
            Set(motos[i].AddComponent<Nave>(), "control", i + 1, "pos", i < 2 ? 0 : 2, "luz", luz, "chispas", chispas, "esCTF", ctf, "aIzq", "aDer");
            motos[i].AddComponent<AudioSource>();
            Box(motos[i], new Vector3(0, 0, 1), new Vector3(1, 1, 1));
        }
        for (int side = -1; side <= 1; side += 2)
        {
            Border(new Vector3(0, 0, 300 * side), new Vector3(602, 4, 1), explo, ctf);
            Border(new Vector3(300 * side, 0, 0), new Vector3(1, 4, 602), explo, ctf);
        }
        cams = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            cams[i] = Make(i < 4 ? "Cam" + (i + 1) : "CamAux", new Vector3(0, 300, 0));
            cams[i].AddComponent<Camera>();
        }
        cams[4].SetActive(false);
        return motos;
    }

    static void Border(Vector3 position, Vector3 scale, GameObject explo, bool ctf)
    {
        GameObject wall = Make("Borde", position, "Luz");
        wall.transform.localScale = scale;
        Set(wall.AddComponent<Luz>(), "explo", explo, "esCtf", ctf);
        wall.AddComponent<BoxCollider>();
    }

    static void Juego()
    {
        GameObject[] motos = Arena(false, out GameObject[] cams);
        var rigs = new GameObject[5];
        for (int i = 2; i <= 4; i++)
        {
            rigs[i] = Make("ia" + i, starts[i - 1]);
            Seguir seguir = rigs[i].AddComponent<Seguir>();
            seguir.moto = motos[i - 1];
            seguir.lejos = Sensor("lejos", new Vector3(0, 0, 12), new Vector3(1, 1, 14), rigs[i]);
            seguir.cerca = Sensor("cerca", new Vector3(0, 0, 3), new Vector3(1, 1, 3), rigs[i]);
            seguir.der = Sensor("der", new Vector3(4, 0, 2), new Vector3(3, 1, 2), rigs[i]);
            seguir.izq = Sensor("izq", new Vector3(-4, 0, 2), new Vector3(3, 1, 2), rigs[i]);
            Set(motos[i - 1].GetComponent<Nave>(), "lejos", seguir.lejos, "cerca", seguir.cerca, "der", seguir.der, "izq", seguir.izq);
            rigs[i].SetActive(false);
        }
        Set(Make("General", new Vector3()).AddComponent<General>(),
            "cam1", cams[0], "cam2", cams[1], "cam3", cams[2], "cam4", cams[3], "camaux", cams[4],
            "moto1", motos[0], "moto2", motos[1], "moto3", motos[2], "moto4", motos[3],
            "ia2", rigs[2], "ia3", rigs[3], "ia4", rigs[4],
            "ganador", Pictures("ganador", 5), "controles", Pictures("controles", 4), "final", "piel");
        Pause();
    }

    /// <summary>Pausa, built last so that its button is drawn over the match.</summary>
    static void Pause() => Set(Make("Pausa", new Vector3()).AddComponent<Pausa>(), "sinPausa", "enPausa", "piel");

    static GameObject Sensor(string name, Vector3 position, Vector3 size, GameObject rig)
    {
        GameObject sensor = Make(name, position, "Untagged", rig.transform);
        Box(sensor, new Vector3(), size);
        sensor.AddComponent<Sensor>();
        return sensor;
    }

    static void CaptureTheFlag()
    {
        GameObject[] motos = Arena(true, out GameObject[] cams);
        GameObject roja = Flag("BanderaRoja", new Vector3(0, 0, 200), false);
        GameObject azul = Flag("BanderaAzul", new Vector3(0, 0, -200), true);
        Set(Make("General", new Vector3()).AddComponent<CTF>(),
            "cam1", cams[0], "cam2", cams[1], "cam3", cams[2], "cam4", cams[3], "camaux", cams[4],
            "moto1", motos[0], "moto2", motos[1], "moto3", motos[2], "moto4", motos[3],
            "banderaRoja", roja, "banderaAzul", azul, "ganador", Pictures("ganador", 2), "final", "controles", "piel");
        Pause();
    }

    static GameObject Flag(string name, Vector3 position, bool azul)
    {
        GameObject flag = Make(name, position, "Bandera");
        flag.AddComponent<Bandera>().azul = azul;
        Box(flag, new Vector3(), new Vector3(4, 4, 4));
        flag.AddComponent<Girar>().rotar = new Vector3(0, 2, 0);
        return flag;
    }

    /// <summary>A prefab with a NetworkIdentity, so that the server can spawn it.</summary>
    static GameObject Networked(string name, string tag)
    {
        GameObject go = Make(name, new Vector3(), tag);
        go.AddComponent<NetworkIdentity>();
        return go;
    }

    static void Linea()
    {
        GameObject explo = Effect("Explosion", 1);
        GameObject block = Networked("Bloque", "Luz");
        Set(block.AddComponent<LuzNet>(), "explo", explo);
        block.AddComponent<LuzSync>();
        block.AddComponent<BoxCollider>();
        GameObject trail = Networked("Estela", "Luz");
        trail.AddComponent<MovLuzNet>();
        Set(trail.AddComponent<LuzNet>(), "explo", explo);
        trail.AddComponent<BoxCollider>();

        GameObject player = Networked("Jugador", "Player");
        player.transform.localPosition = new Vector3(0, 0, 420);
        player.transform.eulerAngles = new Vector3(0, 180, 0);
        Set(player.AddComponent<NeoMove>(), "pos", 2, "luz", Host.Prefab(trail), "controles", "victoria", "derrota", "aIzq", "aDer");
        player.AddComponent<PJSync>().pj = player.transform;
        Set(player.AddComponent<PJRespawn>(), "piel", "fondo").enabled = false;
        GameObject camara = Make("Camara", new Vector3(0, 5, -10), "Untagged", player.transform);
        camara.AddComponent<Camera>();
        GameObject objeto = Make("Modelo", new Vector3(), "Untagged", player.transform);
        objeto.AddComponent<Renderer>();
        Set(player.AddComponent<Activador>(), "camara", camara, "objeto", objeto, "color");
        player.AddComponent<AudioSource>();
        Box(player, new Vector3(0, 0, 1), new Vector3(1, 1, 1));

        GameObject manager = Make("NetworkManager", new Vector3());
        manager.AddComponent<NetworkManager>().playerPrefab = Host.Prefab(player);
        Set(manager.AddComponent<NetworkManagerHUD>(), "piel", "normal", "regresar");

        GameObject control = Networked("NetControl", "Untagged");
        Set(control.AddComponent<NetControl>(), "luz", Host.Prefab(block), "iniciar", Host.Prefab(Networked("Iniciar", "Finish")),
            "jugadores", Pictures("jugadores", 4), "piel", "fondo");
        GameObject meta = Networked("Meta", "Untagged");
        meta.transform.localPosition = new Vector3(0, 0, -520);
        Set(meta.AddComponent<Meta>(), "final", Host.Prefab(Networked("Final", "Finish")));
        Box(meta, new Vector3(), new Vector3(1000, 10, 4));
        for (int i = -1; i <= 1; i++) Make("Respawn", new Vector3(20 * i, 0, 410), "Respawn");
        Networked("NetGeneral", "Untagged").AddComponent<NetGeneral>();
    }
}
