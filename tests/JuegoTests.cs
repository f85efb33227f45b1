/*
 * Runs the free-for-all game started by Play.Juego with a rider count and an AI switch. It checks
 * riding, walls, turning, sparks, crashes, winning, replay, cameras and pause by stepping frames
 * between moves, key presses and asserts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class JuegoTests
{
    static Vector3 Position(string name) => Play.Find(name).transform.position;

    static GameObject[] Walls(int jugador) =>
        GameObject.FindGameObjectsWithTag("Luz").Where(w => w.GetComponent<Luz>().jugador == jugador).ToArray();

    [Fact]
    public void RidersRideLayWallsAndTurnByKeysAndTouches()
    {
        Play.Juego(4, false);
        Play.Frames(20);
        for (int i = 1; i <= 4; i++)
        {
            // Moto1 and Moto2 start at z -200 and Moto3 and Moto4 at z 200; before any turn each
            // rider has a single wall whose z scale equals the distance ridden, to one decimal.
            float ridden = System.Math.Abs(Position("Moto" + i).z - (i < 3 ? -200 : 200));
            Assert.True(ridden > 1, "Moto" + i + " rides");
            Assert.Equal(ridden, System.Math.Abs(Walls(i).Single().transform.localScale.z), 1);
        }

        // Each of these keys turns one rider right: pos goes up by one, aDer plays once per rider,
        // and Moto1 faces 90 degrees with a second wall; the left keys below undo the turn.
        foreach (KeyCode key in new[] { KeyCode.S, KeyCode.H, KeyCode.L, KeyCode.RightArrow }) Host.PressKey(key);
        Play.Frames(1);
        Assert.Equal(new[] { 1, 1, 3, 3 }, Enumerable.Range(1, 4).Select(i => Play.Get<Nave>("Moto" + i).pos));
        Assert.Equal(4, Play.Log.Count(l => l == "play aDer"));
        Assert.Equal(90, Play.Find("Moto1").transform.eulerAngles.y, 1);
        Assert.Equal(2, Walls(1).Length);

        foreach (KeyCode key in new[] { KeyCode.A, KeyCode.G, KeyCode.K, KeyCode.LeftArrow }) Host.PressKey(key);
        Play.Frames(1);
        Assert.Equal(new[] { 0, 0, 2, 2 }, Enumerable.Range(1, 4).Select(i => Play.Get<Nave>("Moto" + i).pos));

        // Two touches low on the screen are expected to turn Moto1 from pos 0 to 1 and Moto4 from
        // pos 2 to 1.
        Play.Touch(0.85f, 0.15f);
        Play.Touch(0.15f, 0.15f);
        Assert.Equal(1, Play.Get<Nave>("Moto1").pos);
        Assert.Equal(1, Play.Get<Nave>("Moto4").pos);
    }

    [Fact]
    public void RidersThatTouchMakeSparks()
    {
        Play.Juego(4, false);
        // Moto2 placed three units behind Moto4 overlaps it; sparks appear within 2 frames and are
        // gone 30 frames later.
        Play.Find("Moto2").transform.position = Position("Moto4") + new Vector3(0, 0, -3);
        Play.Frames(2);
        Assert.NotNull(GameObject.Find("Chispas(Clone)"));
        Play.Frames(30);
        Assert.Null(GameObject.Find("Chispas(Clone)"));
    }

    /// <summary>With 2 riders and no AI, Moto1 turns left into the border while Moto4 rides on.</summary>
    static void Moto1RidesIntoTheBorder()
    {
        Play.Key(KeyCode.A);
        // The 400-frame cap ends the loop even if Moto1 never goes out.
        for (int i = 0; i < 400 && Play.Find("Moto1").activeSelf; i++) Play.Frames(1);
    }

    [Fact]
    public void ARiderThatHitsAWallIsOut()
    {
        Play.Juego(2, false);
        Moto1RidesIntoTheBorder();
        Assert.False(Play.Find("Moto1").activeSelf);
        // The left turn sends Moto1 toward -x until it stops at x -299, with its walls removed and
        // its explosion gone within 55 frames.
        Assert.Equal(-299, Position("Moto1").x, 0);
        Assert.Empty(Walls(1));
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        Play.Frames(55);
        Assert.Null(GameObject.Find("Explosion(Clone)"));
    }

    [Fact]
    public void TheLastRiderStandingWinsAndPlaysAgainOrGoesBack()
    {
        Play.Juego(2, false);
        Moto1RidesIntoTheBorder();
        // One frame after Moto1 is out, Moto4 is inactive too and ganador4 is drawn; Return
        // replays with 2 players, and 252 frames (50 + 200 + 2) reach the Menu button, which
        // resets the player count to 0.
        Play.Frames(1);
        Assert.False(Play.Find("Moto4").activeSelf);
        Assert.True(Play.Drew("texture ganador4 "));
        Assert.False(Play.Drew("texture final "));
        Play.Frames(50);
        Assert.False(Play.Drew("texture final "), "this roll waits up to 5 s for an ad");
        Play.Frames(200);
        Assert.True(Play.Drew("texture final "));

        Play.Key(KeyCode.Return);
        Assert.Equal("Juego", Host.Scene);
        Assert.Equal(2, GameObject.Find("Pasar").GetComponent<Pasar>().jugadores);
        Assert.True(Play.Find("Moto4").activeSelf);

        Moto1RidesIntoTheBorder();
        Play.Frames(252);
        Play.Click(0.7f, 0.8f);
        Assert.Equal("Menu", Host.Scene);
        Assert.Equal(0, GameObject.Find("Pasar").GetComponent<Pasar>().jugadores);
    }

    [Fact]
    public void OnePlayerAgainstAisThatTurnAwayFromWalls()
    {
        Play.Juego(1, true);
        Assert.Equal(new Rect(0, 0, 1, 1), Play.Get<Camera>("Cam1").rect);
        Assert.False(Play.Find("Cam2").activeSelf);
        for (int i = 2; i <= 4; i++)
        {
            Assert.True(Play.Find("ia" + i).activeSelf);
            Assert.True(Play.Get<Nave>("Moto" + i).ia);
        }

        // Moto2 is put close to the far border; to pass, it must still be riding 210 frames later
        // with pos changed, and Moto3 and Moto4 must have left pos 2.
        Play.Find("Moto2").transform.position = new Vector3(100, 0, 285);
        Play.Frames(210);
        Assert.True(Play.Find("Moto2").activeSelf);
        Assert.NotEqual(0, Play.Get<Nave>("Moto2").pos);
        Assert.NotEqual(2, Play.Get<Nave>("Moto3").pos);
        Assert.NotEqual(2, Play.Get<Nave>("Moto4").pos);

        // When Moto1, the only human rider, goes out, all four riders are expected to be inactive
        // and a winner drawn.
        Play.Find("Moto1").transform.position = new Vector3(-100, 0, 298);
        Play.Frames(5);
        Assert.All(Enumerable.Range(1, 4), i => Assert.False(Play.Find("Moto" + i).activeSelf));
        Assert.True(Play.Drew("texture ganador"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TwoPlayersWithOrWithoutAi(bool ia)
    {
        Play.Juego(2, ia);
        // Two players use Cam1 and Cam4; Moto2, Moto3 and their ia objects run only with AI on,
        // and Moto4 is never AI.
        Assert.True(Play.Find("Cam1").activeSelf && Play.Find("Cam4").activeSelf);
        Assert.False(Play.Find("Cam2").activeSelf || Play.Find("Cam3").activeSelf);
        Assert.Equal(ia, Play.Find("Moto2").activeSelf && Play.Find("Moto3").activeSelf);
        Assert.Equal(ia, Play.Find("ia2").activeSelf && Play.Find("ia3").activeSelf);
        Assert.False(Play.Find("ia4").activeSelf);
        Assert.False(Play.Get<Nave>("Moto4").ia);
    }

    [Theory]
    [InlineData(0.2f)]
    [InlineData(0.8f)]
    public void PauseFreezesRidersResumesAndGoesBackToMenu(float mode)
    {
        Play.Menu();
        Play.Mode(mode);
        // The click at (0.52, 0.05) pauses and freezes Moto1 for 10 frames; (0.3, 0.8) resumes;
        // pausing again and clicking (0.7, 0.8) returns to Menu with timeScale back at 1.
        Play.Click(0.52f, 0.05f);
        Vector3 before = Position("Moto1");
        Play.Frames(10);
        Assert.Equal(before.z, Position("Moto1").z);
        Assert.True(Play.Drew("texture enPausa "));

        Play.Click(0.3f, 0.8f);
        Play.Frames(2);
        Assert.True(Position("Moto1").z > before.z);

        Play.Click(0.52f, 0.05f);
        Play.Click(0.7f, 0.8f);
        Assert.Equal("Menu", Host.Scene);
        Assert.Equal(1, Time.timeScale);
    }
}
