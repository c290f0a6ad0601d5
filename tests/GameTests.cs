using UnityEngine;
using Xunit;

// The stand-in keeps one scene for the process: each test loads it afresh, one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    static GameObject Manager
    {
        get { return GameObject.Find("Game Manager"); }
    }

    [Fact]
    public void JumpPlaysTheIntroAndStartsTheRun()
    {
        Host.Load();
        Host.Run("jump");
        Host.Run("wait 4.1");

        GameStart game = Manager.GetComponent<GameStart>();
        Assert.True(game.isStart);
        Assert.True(game.music.GetComponent<AudioSource>().isPlaying);
        Assert.False(Manager.GetComponent<TitleScreen>().title.activeSelf);
        Assert.True(Vector3.Distance(game.ninja.transform.position, new Vector3(0.2f, 1.33f, -4.86f)) <= 0.5f);
    }
}
