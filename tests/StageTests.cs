/*
 * Each test plays stages through Game's command runner: Begin, EnterStage, then timed waits,
 * clicks at screen points and hit commands naming what is struck. The checks read SpawnTargets'
 * static figures, TargetMove components, sounds, GUI texts and object transforms. Waits add up, so
 * a time given in a comment counts from the stage's load. Timed values are checked against ranges
 * rather than exact numbers.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

// Playing a stage: spawning, shooting, hits and misses, targets, lives, the stage's end and its
// scenery.
public class StageTests
{
    /// <summary>
    /// Returns the TargetMove of the last active object that has one. GameObject adds itself to
    /// Host.objects when constructed, so this is the newest target.
    /// </summary>
    static TargetMove Target() { return Host.objects.Last(o => o.activeInHierarchy && o.GetComponent<TargetMove>()).GetComponent<TargetMove>(); }

    [Fact]
    public void StageSpawnsTargetsAtFreePoints()
    {
        Begin();
        EnterStage(1);
        // Obj gives null when no active object matches, and the implicit bool reads null as false.
        Assert.True(Obj("Ambience1").activeInHierarchy);
        Assert.False(Obj("Ambience2"));
        // No target exists at 1.8 s and one exists by 2.0 s. It stands at x -3, 0 or 3, with its
        // board, button and base as children in that order.
        Run("wait 1.8");
        Assert.Equal(0, Count("Target"));
        Run("wait 0.2");
        TargetMove first = Target();
        Assert.Contains(first.transform.position.x, new[] { -3f, 0f, 3f });
        Assert.Equal(new[] { "Board", "Button(Clone)", "Base(Clone)" }, Enumerable.Range(0, 3).Select(i => first.transform.GetChild(i).name));
        Assert.True(Obj("Opener"));
        Assert.True(SpawnTargets.occupied[first.thisPoint]);
        Assert.Equal("000000", Texts()[0]);
        // This click shoots, and the second text drawn then reads the reload notice.
        Run("click 240 160");
        Assert.Equal(": Reloading :", Texts()[1]);

        // At 3.5 s the target has risen to about y = 1. At 6.9 s it is still alone, and by 7.1 s a
        // second target stands at another point.
        Run("wait 1.5");
        Assert.InRange(first.transform.position.y, 0.98f, 1.02f);
        Run("wait 3.4");
        Assert.Equal(1, Count("Target"));
        Run("wait 0.2");
        Assert.Equal(2, Count("Target"));
        Assert.NotEqual(first.thisPoint, Target().thisPoint);
    }

    [Fact]
    public void TakenPointIsNotUsedUntilItsTargetFreesIt()
    {
        Begin();
        EnterStage(5);
        Run("wait 17");
        Assert.Equal(3, Count("Target"));
        Assert.Equal(3, Host.objects.Where(o => o.GetComponent<TargetMove>() && o.activeInHierarchy).Select(o => o.GetComponent<TargetMove>().thisPoint).Distinct().Count());
        // A floating target frees its point when killed and drifts on.
        TargetMove killed = Target();
        // The killed target still exists, and the fourth target to spawn takes the point it freed.
        Run("click 240 160\nhit Bull\nwait 0.5");
        Assert.True(killed);
        Assert.Equal(4, Count("Target"));
        Assert.Equal(killed.thisPoint, Target().thisPoint);
    }

    [Fact]
    public void ShotFliesFromTheBowTowardTheGrid()
    {
        Begin();
        EnterStage(1);
        // x 300 lies right of the 240 used for straight shots. The arrow therefore starts at (0,
        // 1, -10) with a force of about 500 pointing right and forward.
        Run("wait 2\nclick 300 160");
        Assert.Equal(1, SpawnTargets.shots);
        Assert.Equal(new Vector3(0, 1, -10), Obj("Arrow").transform.position);
        Vector3 force = Obj("Arrow").rigidbody.force;
        Assert.True(force.x > 0 && force.z > 0, "aimed right of the bow and forward");
        Assert.InRange(Vector3.Distance(force, Vector3.zero), 499, 501);
        Assert.Equal(new[] { "Shoot" }, Sounds("Grid"));

        // No shot while the bow reloads; then a new touch shoots as a click does, a held one not.
        Run("click 240 160");
        Assert.Equal(1, SpawnTargets.shots);
        Run("wait 1");
        // After the reload, a Stationary touch fires nothing and a Began touch fires a second
        // arrow.
        Input.touches.Add(new Touch { position = new Vector2(240, 160), phase = TouchPhase.Stationary });
        Run("wait 0.03");
        Assert.Equal(1, SpawnTargets.shots);
        Input.touches.Add(new Touch { position = new Vector2(240, 160), phase = TouchPhase.Began });
        Run("wait 0.03");
        Assert.Equal(2, SpawnTargets.shots);
        Assert.Equal(2, Count("Arrow"));
    }

    [Fact]
    public void BullsEyeScoresSticksAndShowsItsMessage()
    {
        Begin();
        EnterStage(1);
        Run("wait 2\nclick 240 160\nhit Bull");
        // A bull's eye scores 50 and counts one bull, one kill, a chain and hits of 1, and a game
        // speed of 1.2.
        Assert.Equal(new[] { 50, 1, 1 }, new[] { SpawnTargets.score, SpawnTargets.bull, SpawnTargets.kills });
        Assert.Equal(new[] { 1f, 1f, 1.2f }, new[] { SpawnTargets.chain, SpawnTargets.hits, SpawnTargets.gameSpeed });
        // The arrow is parented to Board. The message drawn last rises and fades over 0.3 s and is
        // gone by 0.8 s.
        Assert.Equal("Board", Obj("Arrow").transform.parent.name);
        Assert.Contains("Bull's Eye!", Texts());
        float y = GUI.drawn.Last().rect.y, alpha = GUI.drawn.Last().color.a;
        Run("wait 0.3");
        Assert.True(GUI.drawn.Last().rect.y < y && GUI.drawn.Last().color.a < alpha, "the message rises and fades");
        Run("wait 0.5");
        Assert.False(Obj("Message"));
    }

    [Fact]
    public void HitsScoreByTheChainAndKillOnce()
    {
        Begin();
        EnterStage(1);
        Run("wait 2");
        TargetMove first = Target();
        // At life 2, the first bull only takes one life and scores nothing. The second bull kills
        // and scores 50.
        first.life = 2;
        Run("click 240 160\nhit Bull");
        Assert.Equal(new[] { 1, 0, 0 }, new[] { first.life, SpawnTargets.kills, SpawnTargets.score });
        Run("wait 1\nclick 240 160\nhit Bull");
        Assert.Equal(new[] { 1, 50 }, new[] { SpawnTargets.kills, SpawnTargets.score });
        // A target already at no life gives no second kill, and the hit scores by the chain.
        Run("wait 1\nclick 240 160\nhit Ring");
        // A ring on the dead target adds 10 and leaves the speed at 1.2. On the next target a ring
        // adds 20, ending at four hits and a chain of 2.
        Assert.Equal(new[] { 1, 60 }, new[] { SpawnTargets.kills, SpawnTargets.score });
        Assert.Equal(1.2f, SpawnTargets.gameSpeed);
        Run("wait 3\nclick 240 160\nhit Ring");
        Assert.NotSame(first, Target());
        Assert.Equal(new[] { 2, 80 }, new[] { SpawnTargets.kills, SpawnTargets.score });
        Assert.Equal(new[] { 4f, 2f }, new[] { SpawnTargets.hits, SpawnTargets.chain });
    }

    [Fact]
    public void MissesCostLivesAndFoliageLetsThrough()
    {
        Begin();
        EnterStage(1);
        Run("wait 2\nclick 240 160\nhit Bush");
        // The bush costs none of the three lives and counts no hit. The arrow stays unparented and
        // rustles.
        Assert.Equal(new[] { 3f, 0f }, new[] { SpawnTargets.lives, SpawnTargets.hits });
        Assert.Null(Obj("Arrow").transform.parent);
        Assert.Equal(new[] { "Rustle" }, Sounds("Arrow"));

        // Two rock hits cost a single life between them and bounce twice.
        Run("wait 1\nclick 240 160\nhit Rock\nhit Rock");
        Assert.Equal(2, SpawnTargets.lives);
        Assert.Null(Obj("Arrow").transform.parent);
        Assert.Equal(new[] { "Bounce", "Bounce" }, Sounds("Arrow"));
        Assert.Contains("Missed!", Texts());

        Run("wait 1\nclick 240 160\nhit Water");
        // Water costs the next life. The ripple has grown to a scale of 1.2 to 1.4 half a second
        // later and is gone by 1.1 s.
        Assert.Equal(1, SpawnTargets.lives);
        Assert.Equal(new[] { "Splash" }, Sounds("Arrow"));
        Assert.Equal(new Vector3(0, 0.1f, -10), Obj("Ripple").transform.position);
        Run("wait 0.5");
        Assert.InRange(Obj("Ripple").transform.localScale.x, 1.2f, 1.4f);
        // A spent arrow's collider is off: the water took it.
        Assert.Contains("no contact", Run("hit Bounds"));
        Run("wait 0.6");
        Assert.False(Obj("Ripple"));
    }

    [Fact]
    public void BalloonsPopApplesAreCarriedAndSpentArrowsAreRemoved()
    {
        Begin();
        EnterStage(9);
        Run("wait 7");
        // By 7 s, stage 9 has two balloons under SpawnPoint, and one hit pops one for 10 points.
        Assert.Equal(2, Count("Balloon"));
        Assert.Equal("SpawnPoint", Obj("Balloon").transform.parent.name);
        Run("click 240 160\nhit Balloon");
        Assert.Equal(1, Count("Balloon"));
        Assert.Equal(new[] { 10, 1 }, new[] { SpawnTargets.score, SpawnTargets.kills });
        Assert.Equal(new[] { "Pop" }, Sounds("Arrow"));
        // After one balloon the arrow scores no more, and the bounds volume removes it.
        Run("hit Balloon");
        Assert.Equal(new[] { 10, 1 }, new[] { SpawnTargets.score, SpawnTargets.kills });
        Run("hit Bounds");
        Assert.False(Obj("Arrow"));

        // A second Begin starts a new run with its own save file.
        Begin();
        EnterStage(3);
        Run("wait 2.5");
        TargetMove apple = Target();
        // The apple scores 10 and rides on the arrow. Its TargetMove is destroyed and its collider
        // removed, yet the object stays active and its point is freed.
        Run("click 240 160\nhit Apple");
        Assert.Equal(10, SpawnTargets.score);
        Assert.Equal("Arrow(Clone)", apple.transform.parent.name);
        Assert.False(apple);
        Assert.Null(apple.gameObject.collider);
        Assert.True(apple.gameObject.activeInHierarchy);
        Assert.False(SpawnTargets.occupied[apple.thisPoint]);
    }

    [Fact]
    public void FishArcsWithSplashesAndLeaves()
    {
        Begin();
        EnterStage(2);
        Assert.True(Obj("Ambience2").activeInHierarchy);
        Run("wait 2");
        TargetMove fish = Target();
        // Tilted 45 degrees one way or the other, as an angle of 0 to 360.
        Assert.InRange(System.Math.Abs(180 - fish.transform.eulerAngles.z), 130, 136);
        // The fish is silent at 2 s, splashes by 4 s, and splashes again by 18 s. By then it is
        // destroyed, and the occupied points match the live targets.
        Assert.Empty(fish.audio.played);
        Run("wait 2");
        Assert.Equal(new[] { "Splash" }, fish.audio.played.Select(c => c.name));
        // About a full turn at 20 degrees a second.
        Run("wait 14");
        Assert.Equal(new[] { "Splash", "Splash" }, fish.audio.played.Select(c => c.name));
        Assert.False(fish);
        Assert.Equal(Count("Target"), SpawnTargets.occupied.Count(taken => taken));
    }

    [Fact]
    public void FrogKeepsATenthOfItsPatienceWhenKilled()
    {
        Begin();
        EnterStage(4);
        Run("wait 2.5");
        TargetMove frog = Target();
        Assert.Equal("Jump", frog.transform.Find("Frog").animation.playing);
        float patience = frog.patience;
        Run("click 240 160\nhit Bull");
        // Patience falls to a tenth, less up to 0.04, and Croak is the last sound half a second
        // later.
        Assert.InRange(frog.patience, patience * 0.1f - 0.04f, patience * 0.1f);
        Run("wait 0.5");
        Assert.Equal("Croak", frog.audio.played.Last().name);
    }

    [Fact]
    public void MissBreaksTheChainAndEmptiesAHeart()
    {
        Begin();
        EnterStage(1);
        Run("wait 2\nclick 240 160\nhit Bull\nwait 1\nclick 240 160\nhit Ground");
        // After a bull and a ground miss, lives drop to 2, the chain resets, the arrow sticks in
        // Ground and the third heart empties.
        Assert.Equal(new[] { 2f, 0f }, new[] { SpawnTargets.lives, SpawnTargets.chain });
        Assert.Equal("Ground", Obj("Arrow").transform.parent.name);
        Assert.Equal(new[] { "FullHeart", "FullHeart", "EmptyHeart" }, new[] { "Heart1", "Heart2", "Heart3" }.Select(h => Obj(h).renderer.material.name));
        Assert.Equal(2, Count("Effect"));
    }

    [Fact]
    public void StageOverCountsUpSavesAndOpensTheNextStage()
    {
        Begin();
        EnterStage(1);
        Run("wait 2\nclick 240 160\nhit Bull");
        // Each arrow lands a second after its shot, when the bow has reloaded.
        foreach (string miss in new[] { "Ground", "Water", "Rock" }) Run("wait 1\nclick 240 160\nwait 1\nhit " + miss);
        // One bull and three misses spend all three lives. The hearts hide, and a later click
        // fires no fifth shot.
        Assert.True(SpawnTargets.gameOver);
        Assert.False(Obj("Hearts"));
        Run("click 240 160");
        Assert.Equal(4, SpawnTargets.shots);
        // At 1.8 s only the first row is drawn, over a dark layer at alpha about 0.71.
        Run("wait 1.8");
        Assert.Equal(new[] { "STAGE OVER", "Targets Hit", "1" }, Texts());
        Assert.InRange(Obj("Dark").renderer.material.color.a, 0.7f, 0.72f);
        Run("wait 5.2");
        // Accuracy is 1 hit in 4 shots, 25%. Fifty beats the 0 Begin set, so a new high score
        // shows, and the camera plays GameOver, five Ticks and Cheer. Stage 1 saves under index 0.
        Assert.Equal(new[] { "STAGE OVER", "Targets Hit", "Bull's Eyes", "Longest Chain", "Accuracy", "Final Score", "1", "1", "1", "25%", "000050", "New High Score!", "OK", "RETRY" }, Texts());
        Assert.Equal(new[] { "GameOver", "Tick", "Tick", "Tick", "Tick", "Tick", "Cheer" }, Sounds("Main Camera"));
        Assert.Contains("High0=50", System.IO.File.ReadAllLines(PlayerPrefs.file));
        Assert.Contains("Played0=1", System.IO.File.ReadAllLines(PlayerPrefs.file));

        Assert.Equal("scene LevelSelect\n", Run("button OK\nwait 4.5"));
        // Stage02's score, the fourth text, is still dashes, yet the stage now opens.
        Assert.Equal("------", Texts()[3]);
        Assert.Contains("scene Stage02", Run("click Stage02\nwait 2.5"));
    }

    [Fact]
    public void StagePanelFollowsTheMarksAndRetries()
    {
        Begin();
        _PlayerStats.highScore[0] = 5001;
        EnterStage(1);
        // Score, hits and shots at the end; the accuracy, colour and message the panel shows.
        var cases = new[]
        {
            (5001, 0f, 0f, "0%", new Color(1, 1, 0, 1), "Play again to beat your highscore!"),
            (5002, 2f, 2f, "100%", new Color(1, 1, 0, 1), "New High Score!"),
            (5000, 2f, 3f, "66%", new Color(0.4f, 0.4f, 0.4f, 1), "Play again to beat your highscore!"),
            (2500, 1f, 3f, "33%", new Color(0.6f, 0.4f, 0.2f, 1), "Play again to beat your highscore!"),
        };
        // Each round waits 2 s into the fresh load, forces the figures and zero lives, waits 7 s
        // for the panel, then RETRY reloads. A score equal to the 5001 best is no new high. No
        // shots shows 0%, and 2 hits in 3 shots shows 66%, cut.
        foreach (var (score, hits, shots, accuracy, color, message) in cases)
        {
            Run("wait 2");
            SpawnTargets.score = score;
            SpawnTargets.hits = hits;
            SpawnTargets.shots = shots;
            SpawnTargets.lives = 0;
            Run("wait 7");
            string shown = score.ToString("000000");
            Assert.Equal(new[] { accuracy, shown, message }, new[] { Texts()[9], Texts()[10], Texts()[11] });
            AssertColor(color.r, color.g, color.b, ColorOf(shown));
            Assert.Equal("scene Stage01\n", Run("button RETRY\nwait 4.5"));
        }
    }

    [Fact]
    public void SceneryMovesAndTrapDoorsKnockOnce()
    {
        Begin();
        EnterStage(1);
        // These values are read straight after the load, and the checks on them come after the two
        // 2 s waits.
        float offset = Obj("Water").renderer.material.mainTextureOffset.x;
        float windmill = Obj("Windmill").transform.eulerAngles.z, beam = Obj("Beam").transform.eulerAngles.z, effect = Obj("Effect").transform.eulerAngles.z;
        float debris = Obj("Log").transform.position.x;
        Assert.Equal(1, Count("Leaf"));
        Run("wait 2");
        GameObject opener = Obj("Opener");
        // The opener is pushed up with a force of 700 to 1100. Two ground hits give one Knock, and
        // it is gone 2 s later.
        Assert.InRange(opener.rigidbody.force.y, 700, 1100);
        Run("hit Ground Opener\nhit Ground Opener");
        Assert.Equal(new[] { "Knock" }, Sounds("Opener"));
        Run("wait 2");
        Assert.False(opener);
        Assert.True(Obj("Water").renderer.material.mainTextureOffset.x < offset);
        Assert.NotEqual(windmill, Obj("Windmill").transform.eulerAngles.z);
        // Adding 360 before the modulo keeps each difference positive when an angle wraps past
        // 0/360. Over the 4 s, the beam gains about 1 degree, the effect 100 to 110, and the log
        // moves about 2 in x.
        Assert.InRange((Obj("Beam").transform.eulerAngles.z - beam + 360) % 360, 0.9f, 1.1f);
        Assert.InRange((Obj("Effect").transform.eulerAngles.z - effect + 360) % 360, 100, 110);
        Assert.InRange(Obj("Log").transform.position.x - debris, 1.9f, 2.1f);
        Assert.False(Obj("SpawnPoint").renderer.enabled);
        int leaves = Count("Leaf");
        Run("hit Bounds Leaf");
        Assert.Equal(leaves - 1, Count("Leaf"));
    }

    [Fact]
    public void SceneryMeshesAreCombinedByMaterial()
    {
        Begin();
        EnterStage(1);
        // Stage 1 scenery is merged into one Combined mesh per material, and Tree1's own renderer
        // is switched off.
        GameObject[] combined = Host.objects.Where(o => o.name == "Combined mesh").ToArray();
        Assert.Equal(new[] { "Bark", "Grass" }, combined.Select(o => o.renderer.material.name).OrderBy(n => n));
        Mesh bark = combined.Single(o => o.renderer.material.name == "Bark").GetComponent<MeshFilter>().mesh;
        // These are two quads of four vertices each. The second quad's indices are the first's
        // plus 4, the vertex count before it.
        Assert.Equal(new[] { 0, 2, 1, 2, 3, 1, 4, 6, 5, 6, 7, 5 }, bark.GetTriangles(0));
        Assert.Equal(new Vector3(-4.5f, 1.5f, 0), bark.vertices[0]);
        Assert.Equal(new Vector3(4.5f, 2.5f, 0), bark.vertices[7]);
        Assert.False(Obj("Tree1").renderer.enabled);
    }

    [Fact]
    public void OneMaterialIsCombinedOntoTheObjectItself()
    {
        Begin();
        // Root sits at z 5, with two Stone parts at local x 0 and 1 sharing the triangle (0,0,0),
        // (0,1,0), (1,1,1).
        GameObject root = new GameObject("Root");
        root.transform.position = new Vector3(0, 0, 5);
        Material stone = new Material("Stone");
        Mesh quad = new Mesh { vertices = new[] { Vector3.zero, Vector3.up, Vector3.one } };
        quad.SetTriangles(new[] { 0, 1, 2 }, 0);
        for (int i = 0; i < 2; i++)
        {
            GameObject part = new GameObject("Part");
            part.transform.parent = root.transform;
            part.transform.localPosition = new Vector3(i, 0, 0);
            part.AddComponent<MeshRenderer>().sharedMaterials[0] = stone;
            part.AddComponent<MeshFilter>().sharedMesh = quad;
        }
        root.AddComponent<CombineChildren>();
        Run("wait 0.03");
        // With a single material the mesh goes onto Root itself. The second triangle is offset by
        // 3. Vertex 5, the second part's (1,1,1) moved by its local x of 1, becomes (2,1,1)
        // relative to Root, without Root's z of 5.
        Assert.Equal(0, Count("Combined mesh"));
        Assert.Equal("Stone", root.renderer.material.name);
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, root.GetComponent<MeshFilter>().mesh.GetTriangles(0));
        Assert.Equal(new Vector3(2, 1, 1), root.GetComponent<MeshFilter>().mesh.vertices[5]);
    }
}
