using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh start of the game for each test, played through the example's scenes.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Host.Reset();
        Host.Quiet = true;
        Random.InitState(1);
        Scenes.Register();
    }

    protected static UIManegerMent Ui => UIManegerMent.Instance;
    protected static PlayerControler Player => PlayerControler.Instance;
    protected static float Z => Player.transform.position.z;

    /// <summary>Starts at the loader scene, then loads the scene of the saved level.</summary>
    protected static void StartLevel(int level = 1)
    {
        PlayerPrefs.SetInt("CurrentLevel", level);
        Host.Start(0);
        Host.Start((level - 1) % 10 + 1);
        Host.Frames(2);
    }

    protected static bool Click(string button) => Host.Click(Scenes.Buttons[button]);

    protected static GameObject Panel(Const.PanelType panel) => Ui.GetPanel(panel);

    /// <summary>Touches to start and jumps the roadblock as the example does.</summary>
    protected static void JumpTheRoadblock()
    {
        Play.Tap();
        Play.RunTo(60.5f);
        Play.SwipeUp();
    }

    /// <summary>Runs the track as the example does: jumps the roadblock and slides under the clown.</summary>
    protected static void RunPastClown()
    {
        JumpTheRoadblock();
        Play.RunTo(73);
        Play.SwipeDown();
        Play.RunTo(88);
    }

    /// <summary>Runs the level to its boss and waits for the quick-click button after the 3-2-1.</summary>
    protected static BossClickBtn ReachBoss(int level)
    {
        StartLevel(level);
        RunPastClown();
        Assert.True(Host.RunUntil(() => Scenes.Buttons["QuickClick"].gameObject.activeInHierarchy, 2000));
        return BossClickBtn.Instance;
    }

    protected static bool TapBossUntil(System.Func<bool> condition, int everyFrames = 5) =>
        Play.TapUntil(Scenes.Buttons["QuickClick"], condition, everyFrames);

    protected static int Played(EnumResources.Auido_Effect effect) =>
        AudioController.Instance.GetComponent<AudioSource>().Played.Count(c => c.name == effect.ToString());
}
