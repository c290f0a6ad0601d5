/*
 * Xunit tests that play the game through the host. Each test loads a fresh scene with Host.Load,
 * then sends commands through Host.Run or runs frames directly, and reads component fields back
 * through properties that look up the manager by name on each access. Times are counted in frames
 * of 1/60 s, so "wait 4" is 240 frames. Taps are screen pixels that the camera maps to world
 * units, 48 pixels a unit around pixel (400, 240). Circles spawn at random, so the loops that wait
 * for a death or a spawn have frame caps and fail the test when a cap runs out.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The stand-in keeps one scene for the process: each test loads it afresh, one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    static GameObject Manager
    {
        // Looked up on every access because Host.Load replaces every object; a kept reference
        // would point into the previous scene.
        get { return GameObject.Find("Game Manager"); }
    }

    static GameStart Game
    {
        get { return Manager.GetComponent<GameStart>(); }
    }

    static ScoreManager Score
    {
        get { return Manager.GetComponent<ScoreManager>(); }
    }

    static bool Died
    {
        get { return Manager.GetComponent<DeathManager>().died; }
    }

    static ClickSetPosition Click
    {
        get { return Game.environBackground.GetComponent<ClickSetPosition>(); }
    }

    static GameObject[] Circles()
    {
        return GameObject.FindGameObjectsWithTag("CircleNorth").Concat(GameObject.FindGameObjectsWithTag("CircleEast")).ToArray();
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            // The same 1/60 s step as Host.Run, without building a state reply.
            SceneManager.Frame(1f / 60);
        }
    }

    /// <summary>Loads the scene and plays the intro: the run has just gone live, no circle yet.</summary>
    static void Live()
    {
        Host.Load();
        Host.Run("jump");
        // Later timings in the tests count from this point, 240 frames after the jump.
        Host.Run("wait 4");
    }

    /// <summary>Frames until a circle kills the ninja; two of the twelve lanes cross the dash point.</summary>
    static void RunUntilDied()
    {
        // The cap is 6000 frames, 100 seconds of play.
        for (int i = 0; i < 6000 && !Died; i++)
        {
            Frames(1);
        }
        Assert.True(Died);
    }

    /// <summary>Dashes to the top right corner (7, 5.5), which no lane of circles crosses.</summary>
    static void DashToSafety()
    {
        // Pixel (736, 480) lies 336 and 240 pixels from the centre, which is 7 and 5 units. The
        // tap test shows that the half unit above that is added on the way to newTarget.
        Host.Run("tap 736 480");
        Host.Run("wait 1");
        Assert.False(Died);
    }

    static float X(GameObject thing)
    {
        return thing.transform.position.x;
    }

    [Fact]
    public void TitlePromptBlinksUntilTheCountdown()
    {
        Host.Load();
        TitleScreen title = Manager.GetComponent<TitleScreen>();
        // The prompt shows at 0.3 s, is off at 0.7 s and is back at 1.2 s after load.
        Host.Run("wait 0.3");
        Assert.True(title.title.activeSelf);
        Assert.True(title.pressSpace.activeSelf);
        Host.Run("wait 0.4");
        Assert.False(title.pressSpace.activeSelf);
        Host.Run("wait 0.5");
        Assert.True(title.pressSpace.activeSelf);

        // One frame after the countdown begins, the title and the prompt are both gone.
        Host.Run("start");
        Assert.False(title.title.activeSelf);
        Assert.False(title.pressSpace.activeSelf);
    }

    [Fact]
    public void JumpPlaysTheIntroAndStartsTheRun()
    {
        Host.Load();
        Host.Run("jump");
        Host.Run("wait 4.1");

        Assert.True(Game.isStart);
        Assert.True(Game.music.GetComponent<AudioSource>().isPlaying);
        Assert.False(Manager.GetComponent<TitleScreen>().title.activeSelf);
        // After 4.1 s the ninja has come in from x 29.34 to within half a unit of x 0.2.
        Assert.True(Vector3.Distance(Game.ninja.transform.position, new Vector3(0.2f, 1.33f, -4.86f)) <= 0.5f);
    }

    [Fact]
    public void CirclesSpawnAtTheSpawnPointsAndMoveAcross()
    {
        Live();
        BoxMovement boxes = GameObject.Find("Environment").GetComponent<BoxMovement>();
        // The first circle appears between 0.4 s and 0.6 s after the run goes live.
        Host.Run("wait 0.4");
        Assert.Empty(Circles());
        Host.Run("wait 0.2");
        GameObject circle = Assert.Single(Circles());
        bool north = circle.tag == "CircleNorth";
        Vector3 start = circle.transform.position;
        // A north circle shares its spawn point's x, and an east circle shares its spawn point's
        // y.
        Assert.Contains(boxes.spawnLocations.Skip(north ? 0 : 6).Take(6), point => north ? X(point) == start.x : point.transform.position.y == start.y);

        Frames(1);
        Vector3 step = circle.transform.position - start;
        // One frame moves a circle 0.2 units toward its side: down for north, left for east. That
        // is 12 units a second at 60 frames.
        Assert.Equal(north ? 0 : -0.2f, step.x, 0.001f);
        Assert.Equal(north ? -0.2f : 0, step.y, 0.001f);
        Host.Run("wait 0.1");
        // Six frames later a second circle is out.
        Assert.Equal(2, Circles().Length);
    }

    [Fact]
    public void TapOnTheBackgroundDashesTheNinjaThere()
    {
        Live();
        Host.Run("tap 600 120");
        // Pixel (600, 120) hits the wall at (4.17, -2.5); newTarget sits half a unit above, at y
        // -2.0.
        Vector3 target = new Vector3(200 / 48f, -120 / 48f + 0.5f, -4.86f);
        Assert.True(Vector3.Distance(Click.newTarget, target) < 0.001f);
        Assert.True(Game.ninja.GetComponent<Animator>().GetBool("isMoving"));
        Host.Run("wait 0.7");
        // The dash covers the distance in 0.7 s, to within half a unit.
        Assert.True(Vector3.Distance(Game.ninja.transform.position, target) <= 0.5f);
    }

    [Fact]
    public void TapFacesTheNinjaTowardTheNewTarget()
    {
        Live();
        Host.Run("tap 600 120");
        // A target to the right gives x scale -1. Pixel (200, 300) maps to (-4.17, 1.25), a target
        // to the left, which gives 1.
        Assert.Equal(-1, Game.ninja.transform.localScale.x);
        Host.Run("tap 200 300");
        Assert.Equal(1, Game.ninja.transform.localScale.x);
    }

    [Fact]
    public void ScoreCountsTheSecondsSurvived()
    {
        Live();
        Host.Run("wait 0.4");
        Assert.True(Score.scoreObject.activeSelf && Score.hiscoreObject.activeSelf && Score.prevscoreObject.activeSelf);
        string shown = Score.scoreObject.GetComponent<Text>().text;
        // After 0.4 s of play the score shows as "0." and one or two digits, within 0.03 of 0.4.
        Assert.Matches(@"^0\.\d\d?$", shown);
        Assert.InRange(float.Parse(shown), 0.37f, 0.43f);
    }

    [Fact]
    public void CircleTouchingTheNinjaEndsTheRun()
    {
        Live();
        RunUntilDied();
        float last = Score.prevscoreFloat;
        Assert.True(last > 0.5f);
        // At death the best and previous scores both take the run's final score, and the live
        // score drops to 0.
        Assert.Equal(last, Score.hiscoreFloat);
        Assert.Equal("Hi Score: " + last, Score.hiscoreObject.GetComponent<Text>().text);
        Assert.Equal("Prev Score: " + last, Score.prevscoreObject.GetComponent<Text>().text);
        Assert.Equal(0, Score.scoreFloat);

        // One second after the death the circles are gone and the score text reads "0".
        Host.Run("wait 1");
        Assert.Empty(Circles());
        Assert.Equal("0", Score.scoreObject.GetComponent<Text>().text);
    }

    [Fact]
    public void DespawnZoneRemovesACircleThatLeavesThePlayArea()
    {
        Live();
        DashToSafety();
        GameObject circle = Circles().First();
        // Circles move 12 units a second, so the first one crosses the view and reaches a despawn
        // zone within 2 s. Spawning goes on, so at least one circle is still out.
        Host.Run("wait 2");
        Assert.False(Died);
        Assert.DoesNotContain(circle, Circles());
        Assert.InRange(Circles().Length, 1, 12);
    }

    [Fact]
    public void CancelReturnsToTheTitleAndANewRunCanStart()
    {
        Live();
        Host.Run("tap 600 120");
        Host.Run("wait 0.6");
        Assert.NotEmpty(Circles());
        Host.Run("cancel");

        Assert.False(Game.isStart);
        Assert.True(Game.environWhite.activeSelf && Game.lightSwitch.activeSelf && Game.speakerIcon_01.activeSelf && Game.creditsButton.activeSelf);
        Assert.False(Score.scoreObject.activeSelf || Score.prevscoreObject.activeSelf);
        // Cancel puts the ninja back exactly on its load position and scale.
        Assert.Equal(new Vector3(29.34f, 1.33f, -4.86f), Game.ninja.transform.position);
        Assert.Equal(1, Game.ninja.transform.localScale.x);
        Assert.Empty(Circles());
        Assert.False(Game.music.GetComponent<AudioSource>().isPlaying);
        Assert.True(Manager.GetComponent<TitleScreen>().title.activeSelf);

        Host.Run("jump");
        Host.Run("wait 4");
        Assert.True(Game.isStart);
        Assert.True(Game.music.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void RespawnPicksEachSideAndFacesInward()
    {
        Host.Load();
        CharRespawn respawn = GameObject.Find("Char Respawn").GetComponent<CharRespawn>();
        var sides = new System.Collections.Generic.HashSet<int>();
        for (int i = 0; i < 1000 && sides.Count < 4; i++)
        {
            Frames(1);
            Host.Run("respawn");
            int side = System.Array.IndexOf(respawn.spawnLocation, respawn.charSpawn);
            Assert.InRange(side, 0, 3);
            // Only side 1 turns the ninja to scale -1.
            Assert.Equal(side == 1 ? -1 : 1, Game.ninja.transform.localScale.x);
            sides.Add(side);
        }
        Assert.Equal(4, sides.Count);
    }

    [Fact]
    public void TouchBeforeTheRunAfterDeathOrOnNothingMovesNothing()
    {
        Host.Load();
        // This tap comes before the jump, and the one below comes 1.5 s into the intro; neither
        // sets a target.
        Host.Run("tap 600 120");
        Host.Run("jump");
        Host.Run("wait 1.5");
        Host.Run("tap 600 120");
        Assert.Equal(default(Vector3), Click.newTarget);

        // At 4 s after the jump the run is live, so this tap sets a target.
        Host.Run("wait 2.5");
        Host.Run("tap 200 300");
        Vector3 target = Click.newTarget;
        Host.Run("wait 0.5");
        Vector3 place = Game.ninja.transform.position;
        // Pixel (-300, -300) maps to (-14.6, -11.25), outside the wall's face. The ray hits
        // nothing, and both the target and the position stay as they were.
        Host.Run("tap -300 -300");
        Assert.Equal(target, Click.newTarget);
        Assert.Equal(place, Game.ninja.transform.position);

        RunUntilDied();
        Host.Run("wait 0.5");
        // After a death a tap on the wall no longer sets a target.
        Host.Run("tap 600 120");
        Assert.Equal(target, Click.newTarget);
    }

    [Fact]
    public void CancelOnTheTitleOrJumpDuringARunChangesNothing()
    {
        Host.Load();
        Host.Run("cancel");
        Assert.False(Game.beginCountDown);
        Host.Run("jump");
        Host.Run("wait 1.5");
        Host.Run("cancel");
        // About 1.5 s into the intro the timer reads near 2.5, so the cancel did not reset the
        // countdown.
        Assert.InRange(Game.timer, 2.4f, 2.6f);

        Host.Run("wait 3");
        float score = Score.scoreFloat;
        // 4.5 s after the jump the run is live; a jump now leaves it running, and the score still
        // grows within this one frame.
        Host.Run("jump");
        Assert.True(Game.isStart);
        Assert.True(Score.scoreFloat > score);
    }

    [Fact]
    public void BestScoreIsKeptWhenALaterRunScoresLess()
    {
        Live();
        float best = 0;
        // Spawns are random, so within 50 runs one should die sooner than the best so far.
        for (int run = 0; run < 50; run++)
        {
            RunUntilDied();
            float last = Score.prevscoreFloat;
            if (last < best)
            {
                Assert.Equal(best, Score.hiscoreFloat);
                Assert.Equal("Hi Score: " + best, Score.hiscoreObject.GetComponent<Text>().text);
                return;
            }
            best = last;
            // Cancel, jump and a 4 s intro start the next run.
            Host.Run("cancel");
            Host.Run("jump");
            Host.Run("wait 4");
        }
        Assert.Fail("no run scored less than the best");
    }

    [Fact]
    public void SpawnListsHoldOnlyTheirOwnSidesCircles()
    {
        Live();
        DashToSafety();
        BoxMovement boxes = GameObject.Find("Environment").GetComponent<BoxMovement>();
        for (int i = 0; i < 6000; i++)
        {
            Frames(1);
            GameObject newest = GameObject.FindGameObjectsWithTag("CircleNorth").LastOrDefault();
            // Point 5 is the last north point, at x -5 + 2 * 5 = 5. Circles spawn at y 6 and drop
            // 0.2 a frame, so y above 5.7 means the circle has moved at most once.
            if (newest != null && X(newest) == 5 && newest.transform.position.y > 5.7f)
            {
                Assert.Contains(newest, boxes.spawnNorth);
                Assert.All(boxes.spawnNorth, c => Assert.Equal("CircleNorth", c.tag));
                // spawnEast may still be null here, so an empty list stands in for it.
                Assert.All(boxes.spawnEast ?? new GameObject[0], c => Assert.Equal("CircleEast", c.tag));
                return;
            }
        }
        Assert.Fail("no circle spawned at point 5");
    }

    [Fact]
    public void SouthAndWestBoxesMoveUpAndRight()
    {
        Live();
        // These objects carry no component, so whatever moves them within one frame finds them by
        // their tags.
        GameObject south = new GameObject("Box South") { tag = "BoxSouth" };
        GameObject west = new GameObject("Box West") { tag = "BoxWest" };
        Frames(1);
        Assert.Equal(new Vector3(0, 0.2f, 0), south.transform.position);
        Assert.Equal(new Vector3(0.2f, 0, 0), west.transform.position);
    }
}
