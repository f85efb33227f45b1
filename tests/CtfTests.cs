/*
 * Plays capture-the-flag rounds entered from the menu and checks flag pickup, carrying, scoring,
 * dropping, returning and rider respawn. Each test sets a rider's transform right beside a flag, a
 * base or the border, then steps frames so that trigger and game code run before it asserts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CtfTests
{
    static void CaptureTheFlag()
    {
        Play.Menu();
        Play.Mode(0.8f);
    }

    static Transform Moto(int i) => Play.Find("Moto" + i).transform;
    static Bandera Flag(string name) => Play.Get<Bandera>(name);

    [Fact]
    public void RedFlagCarriedToTheBlueBaseWins()
    {
        CaptureTheFlag();
        // The red flag rests at z 200, so Moto1 placed 3 units short of it takes it (pos 1), and a
        // frame after each move the flag sits at its carrier's place.
        Moto(1).position = new Vector3(0, 0, 197);
        Play.Frames(2);
        Assert.Equal(1, Flag("BanderaRoja").pos);
        Moto(1).position = new Vector3(0, 0, -150);
        Play.Frames(1);
        Assert.Equal(Moto(1).position, Play.Find("BanderaRoja").transform.position);

        // Delivering the red flag past the blue side at z -203 sets fin to 2 and takes Moto1 out;
        // the final screen is still absent after 50 frames but shows within 250.
        Moto(1).position = new Vector3(0, 0, -203);
        Play.Frames(8);
        Assert.Equal(2, Play.Get<CTF>("General").fin);
        Assert.False(Play.Find("Moto1").activeSelf);
        Assert.True(Play.Drew("texture ganador1 "));
        Play.Frames(50);
        Assert.False(Play.Drew("texture final "), "this roll waits up to 5 s for an ad");
        Play.Frames(200);
        Assert.True(Play.Drew("texture final "));

        Play.Key(KeyCode.Return);
        Assert.Equal("CTF", Host.Scene);
        // Ganar(1) is expected to draw ganador0; 252 frames cover the same wait before the click
        // at (0.7, 0.8) returns to Menu.
        Play.Get<CTF>("General").Ganar(1);
        Play.Frames(252);
        Assert.True(Play.Drew("texture ganador0 "));
        Play.Click(0.7f, 0.8f);
        Assert.Equal("Menu", Host.Scene);
    }

    [Fact]
    public void BlueFlagCarriedToTheRedBaseWinsForTheOtherSide()
    {
        CaptureTheFlag();
        Moto(3).position = new Vector3(0, 0, -197);
        Play.Frames(2);
        Assert.Equal(3, Flag("BanderaAzul").pos);
        Moto(3).position = new Vector3(0, 0, 203);
        Play.Frames(8);
        Assert.Equal(1, Play.Get<CTF>("General").fin);
    }

    [Fact]
    public void ACarrierThatIsOutDropsTheFlagAndAnEnemyReturnsIt()
    {
        CaptureTheFlag();
        Moto(1).position = new Vector3(0, 0, 197);
        Play.Frames(2);
        Moto(1).position = new Vector3(0, 0, 250);
        Play.Frames(1);
        // At the border the carrier goes out, and the flag stays at z 250, its last carried place;
        // a rider of the other side touching it sends it home.
        Moto(1).position = new Vector3(0, 0, 298.5f);
        Play.Frames(5);
        Assert.False(Play.Find("Moto1").activeSelf);
        Bandera roja = Flag("BanderaRoja");
        Assert.False(roja.pegar);
        Vector3 dropped = roja.transform.position;
        Play.Frames(5);
        Assert.Equal(dropped, roja.transform.position);
        Assert.Equal(250, dropped.z, 0);

        Moto(3).position = dropped + new Vector3(0, 0, 3);
        Play.Frames(2);
        Assert.Equal(new Vector3(0, 0, 200), roja.transform.position);
        Assert.False(roja.movido);
    }

    [Fact]
    public void ARiderThatIsOutComesBackAtItsBaseAfterThreeSeconds()
    {
        CaptureTheFlag();
        Moto(3).position = new Vector3(200, 0, -298.5f);
        // The loop stops once Moto3 is out, after at most 10 frames; 147 frames later it is still
        // out, and 4 more bring it back at x -100 facing 180 degrees.
        for (int i = 0; i < 10 && Play.Find("Moto3").activeSelf; i++) Play.Frames(1);
        Play.Frames(1);
        Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("Luz"), w => w.GetComponent<Luz>().jugador == 3);

        Play.Frames(147);
        Assert.False(Play.Find("Moto3").activeSelf);
        Play.Frames(4);
        Assert.True(Play.Find("Moto3").activeSelf);
        Assert.Equal(180, Moto(3).eulerAngles.y, 1);
        Assert.Equal(-100, Moto(3).position.x, 1);
        Assert.True(Moto(3).position.z < 200 && Moto(3).position.z > 190);
        Assert.Single(GameObject.FindGameObjectsWithTag("Luz"), w => w.GetComponent<Luz>().jugador == 3);
    }
}
