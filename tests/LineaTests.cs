using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

public class LineaTests
{
    static GameObject[] Players() => GameObject.FindGameObjectsWithTag("Player");
    /// <summary>
    /// Single throws unless exactly one player matches, so these helpers also check the player
    /// count.
    /// </summary>
    static GameObject Local() => Players().Single(p => p.GetComponent<NetworkIdentity>().isLocalPlayer);
    static GameObject Remote() => Players().Single(p => !p.GetComponent<NetworkIdentity>().isLocalPlayer);
    static int Lights() => GameObject.FindGameObjectsWithTag("Luz").Length;

    /// <summary>Through the menu into Linea, where a key starts the network.</summary>
    static void Lobby(KeyCode key)
    {
        Play.Menu();
        Play.Mode(0.5f);
        Play.Key(key);
    }

    /// <summary>A host, a remote player that joins, and Start to begin the race.</summary>
    static void Race()
    {
        Lobby(KeyCode.H);
        Play.Get<NetworkManager>("NetworkManager").AddRemotePlayer();
        Play.Frames(1);
        // The click at (0.9, 0.95) hits the Start button, which is drawn at 1024 648 256 72 only
        // once a second player has joined.
        Play.Click(0.9f, 0.95f);
        Play.Frames(2);
    }

    [Fact]
    public void HostShowsTheLobbyWithItsBlocks()
    {
        Lobby(KeyCode.H);
        Play.Frames(1);
        Assert.Single(Players());
        // The host lobby has 500 blocks within x ±400 and of many widths; jugadores0 shows with
        // the host alone, the box prints the Luz count, and no Start button is drawn.
        Assert.Equal(500, Lights());
        GameObject[] blocks = GameObject.FindGameObjectsWithTag("Luz");
        Assert.All(blocks, b => Assert.InRange(b.transform.position.x, -400, 400));
        Assert.True(blocks.Select(b => b.transform.localScale.x).Distinct().Count() > 100);
        Assert.True(Play.Drew("texture fondo "));
        Assert.True(Play.Drew("texture jugadores0 "));
        Assert.True(Play.Drew("box 500 "));
        Assert.False(Play.Drew("button 1024 648"));

        // X shuts the network down, removing the players and the blocks.
        Play.Key(KeyCode.X);
        Play.Frames(1);
        Assert.False(NetworkServer.active || NetworkClient.active);
        Assert.Empty(Players());
        Assert.Equal(0, Lights());
    }

    [Fact]
    public void ServerAloneOrAWaitingClient()
    {
        Lobby(KeyCode.S);
        Play.Frames(5);
        Assert.True(NetworkServer.active);
        Assert.False(NetworkClient.active);
        Assert.Empty(Players());
        Assert.Equal(500, Lights());
        Assert.All(GameObject.FindGameObjectsWithTag("Luz"), b => Assert.True(b.transform.position.y == 1 && b.transform.localScale.y == 2));
        Assert.DoesNotContain(Play.Log, l => l.Contains("Exception"));

        // C then H leaves only a client running; the stub's StartClient sets just the flag and
        // reaches no server, so no player or block appears.
        Play.Start("Linea");
        Play.Key(KeyCode.C);
        Play.Key(KeyCode.H);
        Assert.True(NetworkClient.active);
        Assert.False(NetworkServer.active);
        Assert.Empty(Players());
        Assert.Equal(0, Lights());
    }

    [Fact]
    public void ARemotePlayerJoinsAndStartBeginsTheRace()
    {
        Lobby(KeyCode.H);
        Play.Get<NetworkManager>("NetworkManager").AddRemotePlayer();
        Play.Frames(1);
        Assert.True(Play.Drew("texture jugadores1 "));
        Assert.True(Play.Drew("button 1024 648 256 72"));

        Play.Click(0.9f, 0.95f);
        Play.Frames(10);
        Assert.Single(GameObject.FindGameObjectsWithTag("Finish"));
        // The count is 500 blocks plus the local rider's first trail; the rider leaves z 420
        // toward -z, and the remote copy's NeoMove stays off.
        Assert.Equal(501, Lights());
        Assert.False(Play.Drew("texture jugadores"));
        GameObject local = Local();
        Assert.True(local.transform.position.z < 419.5f);
        Assert.False(Remote().GetComponent<NeoMove>().enabled);

        Play.Key(KeyCode.RightArrow);
        Assert.Equal(3, local.GetComponent<NeoMove>().pos);
        Assert.Contains("play aDer", Play.Log);
        Play.Frames(5);
        Assert.Equal(270, local.transform.eulerAngles.y, 1);
        // The private syncPos must lie within 0.5 of the true position after 5 frames.
        var synced = (Vector3)typeof(PJSync).GetField("syncPos", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(local.GetComponent<PJSync>());
        Assert.True(Vector3.Distance(synced, local.transform.position) <= 0.5f);
    }

    [Fact]
    public void TheRiderLeavesATrailThatFreezesAtEachTurn()
    {
        Race();
        GameObject local = Local();
        string trail = "Luz " + local.name;
        // A rider's GameObject is named by its netId, and its trails by Luz plus that name.
        Assert.Equal(local.GetComponent<NetworkIdentity>().netId.ToString(), local.name);
        Play.Frames(20);
        GameObject first = GameObject.Find(trail);
        Assert.InRange(Vector3.Distance(new Vector3(0, 0, 420), local.transform.position) - System.Math.Abs(first.transform.localScale.z), 0, 0.1f);
        int lights = Lights();

        // A turn adds one trail and freezes the first one's length, while the new trail grows
        // along x and the box shows the new count.
        Play.Key(KeyCode.LeftArrow);
        Play.Frames(10);
        Assert.Equal(lights + 1, Lights());
        float frozen = first.transform.localScale.z;
        Play.Frames(10);
        Assert.Equal(frozen, first.transform.localScale.z);
        GameObject second = GameObject.FindGameObjectsWithTag("Luz").Last(g => g.name == trail);
        Assert.True(second.transform.localScale.x > 2);
        Assert.True(Play.Drew("box " + (lights + 1) + " "));
    }

    [Fact]
    public void HittingABlockShowsTheRespawnScreen()
    {
        Race();
        GameObject local = Local();
        Transform block = GameObject.FindGameObjectsWithTag("Luz").First(b => b.GetComponent<LuzSync>() != null).transform;
        // The rider is put 1.2 units beyond the block's +z end and one unit lower, so it rides
        // into the block.
        local.transform.position = block.position + new Vector3(0, -1, block.localScale.z / 2 + 1.2f);
        Play.Frames(2);
        Assert.False(local.GetComponent<NeoMove>().enabled);
        Assert.True(Play.Drew("texture fondo "));
        Vector3 stopped = local.transform.position;
        Play.Frames(5);
        Assert.Equal(stopped, local.transform.position);

        // With pos set to 1, Return puts the rider on a Respawn point, moves pos to 2, turns
        // NeoMove on and turns PJRespawn off.
        local.GetComponent<NeoMove>().pos = 1;
        Play.Key(KeyCode.Return);
        Assert.Contains(GameObject.FindGameObjectsWithTag("Respawn"), r => Vector3.Distance(r.transform.position, local.transform.position) < 0.01f);
        Assert.Equal(2, local.GetComponent<NeoMove>().pos);
        Assert.True(local.GetComponent<NeoMove>().enabled);
        Assert.False(local.GetComponent<PJRespawn>().enabled);
        Play.Frames(5);
        Assert.True(local.transform.position.z < 410);
    }

    [Fact]
    public void CrossingTheFinishWinsAndStopsTheRace()
    {
        Race();
        GameObject local = Local();
        // At z -516.6 the rider crosses the finish: gano is set, a second Finish appears, and
        // victoria shows, then hides beyond 60 frames for an ad wait and returns within 260.
        local.transform.position = new Vector3(0, 0, -516.6f);
        Play.Frames(2);
        Assert.True(local.GetComponent<NeoMove>().gano);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Finish").Length);
        Assert.True(Play.Drew("texture victoria "));
        Vector3 stopped = local.transform.position;
        Play.Frames(60);
        Assert.Equal(stopped, local.transform.position);
        Assert.False(Play.Drew("texture victoria "), "an ad is waited for up to 5 s");
        Play.Frames(200);
        Assert.True(Play.Drew("texture victoria "));
    }

    [Fact]
    public void AnotherRiderCrossingTheFinishIsADefeat()
    {
        Race();
        // The private command is called directly, which works because the stub makes commands
        // plain calls; it moves the remote rider past the finish, so the local side draws derrota.
        typeof(PJSync).GetMethod("CmdPosToServer", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(Remote().GetComponent<PJSync>(), new object[] { new Vector3(0, 0, -520) });
        Play.Frames(30);
        Assert.True(Remote().GetComponent<NeoMove>().gano);
        Assert.True(Play.Drew("texture derrota "));
    }

    [Fact]
    public void OnlyTheLocalPlayerKeepsItsCameraAndTakesItsColour()
    {
        Race();
        Activador local = Local().GetComponent<Activador>(), remote = Remote().GetComponent<Activador>();
        // Cameras carry the Untagged tag, so this lists every camera left; only the local player's
        // camera remains, unparented, and only the local model takes the color material.
        GameObject[] cameras = GameObject.FindGameObjectsWithTag("Untagged").Where(g => g.GetComponent<Camera>() != null).ToArray();
        Assert.Equal(new[] { local.camara }, cameras);
        Assert.Null(local.camara.transform.parent);
        Assert.Equal("color", local.objeto.GetComponent<Renderer>().material.name);
        Assert.Null(remote.objeto.GetComponent<Renderer>().material);
    }
}
