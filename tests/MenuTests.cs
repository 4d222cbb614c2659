/*
 * Each test calls Begin for a fresh save file and random seed, then drives the title, stage select
 * and stats screens with timed waits and clicks through Run. It checks the scene lines printed,
 * the live objects, the sounds and the GUI texts. Waits add up within a test, so each check's time
 * counts from Begin. Where a test sets _PlayerStats fields and calls Save before opening a screen,
 * what the screen shows comes from that save.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

// The title, the stage select, the stats screen, the save, the fades and the music.
public class MenuTests
{
    [Fact]
    public void TitleArrowsFlyInAndOpenTheirScreens()
    {
        Begin();
        // A tenth of a second in, the play arrow is still at x = -6, to three decimals. By 3.1 s
        // it lies within 0.2 of (0, 2.5, 0), after playing Shoot and then Impact.
        Run("wait 0.1");
        Assert.Equal(-6, Obj("PlayArrow").transform.position.x, 3);
        Run("wait 3");
        Assert.InRange(Vector3.Distance(Obj("PlayArrow").transform.position, new Vector3(0, 2.5f, 0)), 0, 0.2f);
        Assert.Equal(new[] { "Shoot", "Impact" }, Sounds("PlayArrow"));

        // The second click comes while the first one's load is under way.
        Run("click PlayArrow\nclick StatsArrow");
        // Only the first click takes. The stats arrow plays no Menu sound, and Run, which returns
        // all text printed during its commands, shows the single LevelSelect load.
        Assert.Equal("Menu", Sounds("PlayArrow").Last());
        Assert.DoesNotContain("Menu", Sounds("StatsArrow"));
        Assert.Equal("scene LevelSelect\n", Run("wait 2.5"));
    }

    [Fact]
    public void ScenesFadeInAndOutAroundALoad()
    {
        Begin();
        Run("wait 0.1");
        // At 0.1 s the text alpha is near 0 and the fader near opaque. By 2.2 s the text alpha and
        // the volume are both about 1.
        Assert.InRange(LoadNextScene.textAlpha, 0, 0.1f);
        Assert.InRange(Obj("Fader").renderer.material.color.a, 0.9f, 1);
        Run("wait 2.1");
        Assert.InRange(LoadNextScene.textAlpha, 1, 1.05f);
        Assert.InRange(AudioListener.volume, 0.98f, 1.05f);

        Run("click StatsArrow\nwait 1");
        // One second after the click, the text alpha and the volume sit near 0.5. Stats loads
        // within 1.2 s more, and its first drawn element starts almost transparent.
        Assert.InRange(LoadNextScene.textAlpha, 0.45f, 0.55f);
        Assert.InRange(AudioListener.volume, 0.45f, 0.55f);
        Assert.Equal("scene Stats\n", Run("wait 1.2"));
        Assert.InRange(GUI.drawn[0].color.a, 0, 0.2f);
    }

    [Fact]
    public void StageSelectShowsScoresMedalsAndLocks()
    {
        Begin();
        // At a mark a score takes the lower medal.
        int[] scores = { 5000, 5001, 2500 };
        for (int i = 0; i < 3; i++)
        {
            _PlayerStats.highScore[i] = scores[i];
            _PlayerStats.hasPlayed[i] = 1;
        }
        Run("wait 3\nclick PlayArrow\nwait 4.5");
        // Scores print as six digits, and the never-played fourth stage shows dashes.
        Assert.Equal(new[] { "STAGE SELECT", "BACK TO TITLE", "005000", "005001", "002500", "------" }, Texts().Take(6));
        Assert.Equal(6, Texts().Count(t => t == "Locked"));
        // 5000 is grey, 5001 yellow and 2500 brown, and the medal children of Stage01 to Stage03
        // carry Silver, Gold and Bronze to match.
        AssertColor(0.4f, 0.4f, 0.4f, ColorOf("005000"));
        AssertColor(1, 1, 0, ColorOf("005001"));
        AssertColor(0.6f, 0.4f, 0.2f, ColorOf("002500"));
        Assert.Equal(new[] { "Silver", "Gold", "Bronze" }, new[] { "Stage01", "Stage02", "Stage03" }.Select(s => Obj(s).transform.GetChild(0).renderer.material.name));
        Assert.False(Obj("Stage04").transform.GetChild(0).gameObject.activeInHierarchy);
        Assert.Equal("Locked", Obj("Stage05").renderer.material.name);

        // The locked Stage05 prints nothing. Stage04 opens and sets levelPlaying to 3, one below
        // its number.
        Assert.Equal("", Run("click Stage05\nwait 2.5"));
        Assert.Equal("scene Stage04\n", Run("click Stage04\nwait 2.5"));
        Assert.Equal(3, _PlayerStats.levelPlaying);
    }

    [Fact]
    public void StatsScreenShowsTheSavedFiguresAndLeads()
    {
        Begin();
        _PlayerStats.gamesPlayed = 7;
        _PlayerStats.targetsDestroyed = 12;
        _PlayerStats.bullsHit = 3;
        _PlayerStats.longestChain = 4;
        _PlayerStats.shotsFired = 20;
        _PlayerStats.shotsHit = 15;
        _PlayerStats.accuracy = 73.9f;
        _PlayerStats.timePlayed = 125.6f;
        // gamesPlayed is cleared in memory after the save, yet the screen shows 7, so it reads the
        // saved figures.
        _PlayerStats.Save();
        _PlayerStats.gamesPlayed = 0;

        Run("wait 3.5\nclick StatsArrow\nwait 4.5");
        // 73.9 shows as 73% and 125.6 s as 125s: decimals are cut, not rounded.
        Assert.Equal(new[] { "7", "12", "3", "4", "20", "15", "73%", "125s" }, new[] { 5, 6, 7, 8, 13, 14, 15, 16 }.Select(i => Texts()[i]));
        Assert.Equal("scene LevelSelect\n", Run("click OK\nwait 2.5"));
        Assert.Equal("scene Title\n", Run("wait 2\nclick BackToTitle\nwait 2.5"));
    }

    [Fact]
    public void SaveIsReadBackInALaterRun()
    {
        Begin();
        _PlayerStats.highScore[3] = 1234;
        _PlayerStats.hasPlayed[3] = 1;
        _PlayerStats.gamesPlayed = 9;
        _PlayerStats.shotsFired = 10.5f;
        _PlayerStats.bowPower = 3;
        _PlayerStats.Save();
        string save = File.ReadAllText(PlayerPrefs.file);
        // High3 holds highScore[3]. Upgrade is written as 0 even though bowPower was set to 3.
        Assert.Contains("High3=1234", save);
        Assert.Contains("Upgrade=0", save);

        // A later run reads the file anew, and the title loads it.
        string later = PlayerPrefs.file + ".later";
        // The figures are cleared before Play.Start, so the values checked next can only come from
        // the copied file.
        File.Copy(PlayerPrefs.file, later);
        _PlayerStats.highScore = new int[15];
        _PlayerStats.hasPlayed = new int[15];
        _PlayerStats.gamesPlayed = 0;
        _PlayerStats.shotsFired = 0;
        PlayerPrefs.file = later;
        Play.Start();
        Assert.Equal(new[] { 1234, 1, 9 }, new[] { _PlayerStats.highScore[3], _PlayerStats.hasPlayed[3], _PlayerStats.gamesPlayed });
        Assert.Equal(10.5f, _PlayerStats.shotsFired);
        // The bow follows the upgrade flag, which nothing sets.
        Assert.Equal(new[] { 1f, 1f, 0f }, new[] { _PlayerStats.bowPower, _PlayerStats.bowSpeed, _PlayerStats.arrowLevel });
    }

    [Fact]
    public void LoadWithNoSaveKeepsTheFigures()
    {
        Begin();
        _PlayerStats.gamesPlayed = 42;
        _PlayerStats.highScore[0] = 300;
        // Begin's file is new and unwritten, so Load finds nothing and the figures set before it
        // stay.
        _PlayerStats.Load();
        Assert.Equal(new[] { 42, 300 }, new[] { _PlayerStats.gamesPlayed, _PlayerStats.highScore[0] });
    }

    [Fact]
    public void TitleMusicIsKeptUntilAStageRemovesIt()
    {
        Begin();
        GameObject music = Obj("Music");
        Run("wait 3\nclick PlayArrow\nwait 4.5");
        // The object survives the load into the stage select and is the only one tagged Music.
        // Entering a stage destroys it, which the implicit bool reads as false.
        Assert.True(music);
        Assert.Equal(new[] { music }, GameObject.FindGameObjectsWithTag("Music"));
        Run("click Stage01\nwait 2.2");
        Assert.False(music);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Music"));

        // Back at the stage select, its own music is the one kept, and it goes with the next load.
        SpawnTargets.lives = 0;
        Run("wait 9\nbutton OK\nwait 4.5");
        music = Obj("Music");
        Assert.Same(music.GetComponent<MyUnitySingleton>(), MyUnitySingleton.Instance);
        Run("click Stage02\nwait 1.9");
        Assert.False(music);
    }
}
