/*
 * Tests the title, menu and configuration scenes by clicking at screen fractions through Play,
 * running frames, and checking drawn lines, engine settings and the menu's fields. Each test
 * begins with Play.Start or Play.Menu, so scene state is rebuilt every time.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void ConfigShowsAndSetsResolutionFullScreenAndQuality()
    {
        Play.Start("Config");
        Assert.True(Play.Drew("box 1280 x 720 "));
        Assert.True(Play.Drew("box False "));
        Assert.True(Play.Drew("box Good "));

        // Play.Click scales fractions by the current Screen size, so clicks after this resolution
        // change still land on the same relative spots.
        Play.Click(0.2f, 0.40f);
        Assert.Equal((1024, 768), (Screen.width, Screen.height));
        Play.Click(0.5f, 0.37f);
        Assert.True(Screen.fullScreen);
        Play.Click(0.8f, 0.43f);
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        // The settings change at once, but the labels show the new text only after another frame
        // draws them.
        Play.Frames(1);
        Assert.True(Play.Drew("box 1024 x 768 "));
        Assert.True(Play.Drew("box True "));
        Assert.True(Play.Drew("box Simple "));

        Play.Click(0.5f, 0.9f);
        Assert.Equal("Menu", Host.Scene);
    }

    [Fact]
    public void TitleOpensTheMenuWithItsSound()
    {
        Play.Start("Menu");
        Assert.True(Play.Drew("texture inicial "));
        Play.Click(0.5f, 0.5f);
        Assert.Contains("play inicio", Play.Log);
        Play.Frames(1);
        Assert.True(Play.Drew("texture menu "));
    }

    [Fact]
    public void PlayerCountAndAiFollowTheMenuRules()
    {
        Play.Menu();
        var menu = Play.Get<Menu>("Menu");

        // Before a player count is chosen the AI click leaves ia false, and once one player is
        // chosen ia is true and this click keeps it true.
        Play.Click(0.23f, 0.75f);
        Assert.False(menu.ia);
        Play.Click(0.13f, 0.63f);
        Assert.Equal(1, menu.jugadores);
        Assert.True(menu.ia);
        Play.Click(0.23f, 0.75f);
        Assert.True(menu.ia);
        Assert.True(Play.Drew("texture selec 141 425 64 58"));

        // With two players the AI click ends with ia false, and the selection marker moves from x
        // 141 to 211.
        Play.Click(0.19f, 0.63f);
        Play.Click(0.23f, 0.75f);
        Assert.Equal(2, menu.jugadores);
        Assert.False(menu.ia);
        Assert.True(Play.Drew("texture selec 211 425 64 58"));
        Assert.False(Play.Drew("texture selec 237 490"));
    }

    [Fact]
    public void SoundTogglesTheListener()
    {
        Play.Menu();
        Play.Click(0.94f, 0.9f);
        Assert.Equal(0, AudioListener.volume);
        Play.Frames(1);
        Assert.True(Play.Drew("texture novol "));
        Play.Click(0.94f, 0.9f);
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void CreditsAndBack()
    {
        Play.Menu();
        Play.Click(0.5f, 0.9f);
        Play.Frames(1);
        Assert.True(Play.Drew("texture creditos "));
        Play.Click(0.5f, 0.5f);
        Play.Frames(1);
        Assert.True(Play.Drew("texture menu "));
    }

    [Fact]
    public void LineShowsTheLoadingBarThenJuegoWithTheChoices()
    {
        Play.Menu();
        Play.Click(0.13f, 0.63f);
        Play.Click(0.2f, 0.4f);
        // Two frames in, the loading bar is drawn 320 wide; four more frames reach Juego.
        Play.Frames(2);
        Assert.True(Play.Drew("texture barra 0 0 320 720"));
        Play.Frames(4);
        Assert.Equal("Juego", Host.Scene);
        // The menu's choices reach the match on the Pasar object.
        var pasar = GameObject.Find("Pasar").GetComponent<Pasar>();
        Assert.Equal(1, pasar.jugadores);
        Assert.True(pasar.ia);
    }

    /// <summary>
    /// Each x is a mode button on the row at y 0.4.
    /// </summary>
    [Theory]
    [InlineData(0.5f, "Linea")]
    [InlineData(0.8f, "CTF")]
    public void ModesLoadTheirScenes(float x, string scene)
    {
        Play.Menu();
        Play.Mode(x);
        Assert.Equal(scene, Host.Scene);
    }
}
