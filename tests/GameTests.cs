/*
 * Drives the game through Program.Play as a player would, then checks the screens it returns, the
 * sound lines written to the console, the saved PlayerPrefs and Time.timeScale. xUnit makes a
 * fresh instance for each test, and its constructor resets the three saved values and reloads the
 * menu. Time.timeScale and the engine's clock are not reset by it. The helpers Fly and Score chain
 * taps, waits and contacts into longer runs of play.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so that the tests run one after another on the engine's shared state.
public class GameTests
{
    readonly System.IO.StringWriter printed = new();

    public GameTests()
    {
        // The console is captured so that the "sound: name" lines printed by AudioSource can be
        // searched and counted.
        System.Console.SetOut(printed);
        PlayerPrefs.SetInt("Record", 0);
        PlayerPrefs.SetInt("UnlokedSkins", 0);
        PlayerPrefs.SetInt("SkinNo", 0);
        Program.Start();
    }

    /// <summary>
    /// Runs every line in order and keeps only the last screen.
    /// </summary>
    static string Play(params string[] lines) => lines.Select(Program.Play).ToList().Last();

    /// <summary>
    /// Takes the last object made with that prefix, so for "Obstacle" it finds the newest copy
    /// rather than a prefab, since the prefabs are made first.
    /// </summary>
    static Transform Get(string name) => Engine.Objects.Last(o => o.name.StartsWith(name)).transform;

    static void Fly(int taps)
    {
        for (var i = 0; i < taps; i++)
        {
            // A tap and then 23 frames of waiting, 24 frames in all, which is 0.48 s at full
            // speed.
            Play("tap", "wait 0.46");
        }
    }

    static string Score(int points)
    {
        Play("Play", "tap", "wait 0.6");
        // Each loop pass and the final line touch one gap, so Score(2) passes two gaps: one in the
        // loop and one at the end.
        for (var i = 1; i < points; i++)
        {
            Play("tap", "gap");
        }
        return Play("gap", "tap");
    }

    [Fact]
    public void Record()
    {
        Assert.Contains("RecordPanel Record=0", Play("Record"));
        Assert.DoesNotContain("RecordPanel", Play("wait 1.5"));
        Score(2);
        Assert.Contains("Record=2", Play("GoToMenu", "wait 0.1"));
    }

    [Fact]
    public void Scenes()
    {
        Assert.StartsWith("scene 1: System TouchHint Score=0", Play("Play"));
        Assert.StartsWith("scene 1: System TouchHint Score=0", Play("tap", "wait 1", "Restart"));
        Assert.Equal(1, Time.timeScale);
        Assert.StartsWith("scene 0", Play("GoToMenu"));
    }

    [Fact]
    public void Flight()
    {
        Play("wait 5");
        Assert.InRange(Get("Bird").position.y, -0.2f, 0.5f);
        Play("Play", "wait 5");
        Assert.InRange(Get("Bird").position.y, -0.2f, 0.5f);
        Assert.DoesNotContain("TouchHint", Play("tap"));
        Assert.Contains("DeathPanel", Play("wait 0.9"));
    }

    [Fact]
    public void Obstacles()
    {
        Assert.DoesNotContain("Obstacle", Play("Play", "wait 3"));
        Play("tap", "wait 0.54");
        var first = Get("Obstacle");
        Assert.InRange(first.position.y, -0.75f, 1);
        // 32 flights of 0.48 s each take about 15 s of game time.
        Fly(32);
        Assert.DoesNotContain(first.gameObject, Engine.Objects);
        Assert.True(first.position.x < -11);
        // The prefabs are hidden, so all seven objects counted are live copies.
        Assert.Equal(7, Engine.Objects.Count(o => o.name.StartsWith("Obstacle") && o.activeSelf));
    }

    [Fact]
    public void GapsScore()
    {
        Assert.Contains(" Score=2 ", Score(2));
        Assert.Contains("FinalScore=3 BestScore=3", Play("gap", "pipe"));
    }

    [Fact]
    public void CoinsAndShield()
    {
        Play("Play", "tap", "wait 0.6", "coin", "coin");
        Assert.Contains("sound: coin", printed.ToString());
        Assert.Equal(1, Get("Bird").GetComponent<PlayerController>().coin);
        Assert.DoesNotContain(" coin ", Play("tap", "wait 0.5"));
        var screen = "";
        // Collects coins for at most 60 rounds and stops as soon as the shield shows.
        for (var i = 0; i < 60 && !screen.Contains("Shield"); i++)
        {
            screen = Play("tap", "wait 0.44", "coin");
        }
        Assert.DoesNotContain("DeathPanel", Play("pipe"));
        Fly(7);
        Assert.Contains("DeathPanel", Play("pipe"));
    }

    [Fact]
    public void Death()
    {
        Assert.Contains("DeathPanel FinalScore=0 BestScore=0 Bird", Play("Play", "tap", "wait 0.6", "pipe"));
        Assert.Equal(0, Time.timeScale);
        // Split yields one more piece than there are matches, hence the minus one.
        Assert.Equal(2, printed.ToString().Split("sound: Bird").Length - 1);
    }

    [Fact]
    public void Pause()
    {
        Assert.Contains("PausePanel", Play("Play", "tap", "Pause"));
        Assert.Equal(0, Time.timeScale);
        Assert.DoesNotContain("PausePanel", Play("Resume"));
        Assert.Equal(1, Time.timeScale);
        Play("wait 1", "Pause", "Resume");
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void TwentyPointsUnlockASecondSkin()
    {
        Assert.Contains("NewSkinMessage", Score(20));
        Fly(4);
        Assert.DoesNotContain("NewSkinMessage", Play("tap"));
        Assert.Contains("Bird Skin2", Play("GoToMenu", "NextSkin"));
        Assert.Contains("Bird Skin2", Play("Play"));
        Assert.Contains("Bird Skin1", Play("GoToMenu", "NextSkin"));
    }

    [Fact]
    public void FortyPointsUnlockNoFourthSkin()
    {
        Score(40);
        Assert.Equal(3, PlayerPrefs.GetInt("UnlokedSkins"));
        Assert.Contains("Bird Skin1", Play("GoToMenu", "NextSkin", "NextSkin", "NextSkin"));
    }
}
