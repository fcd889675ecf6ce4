// The start: plays the game from the loader scene through level 1 as a player would, and prints
// what the game did (its own log lines, and the counts and texts it shows) until level 2 loads.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// Plays one level as a chain of steps: each step waits on a condition or a player position,
    /// then prints what the screen and the saved values show, so each line reflects the state after
    /// its wait.
    /// </summary>
    public static void Main()
    {
        Scenes.Register();
        // Build index 0 is the loader scene that Scenes.Register has just added with BuildLoader,
        // so Register has to run before this call.
        Host.Start(0);
        Say("loader scene: the logo fades in and out, then the loading bar fills");
        // Buttons is filled only by Btn, and BuildLoader never calls Btn, so a non-empty Buttons
        // means a level scene has been built.
        Host.RunUntil(() => Scenes.Buttons.Count > 0);
        // Read only now, since the UIManegerMent component is added by BuildUi while a level scene
        // is built.
        UIManegerMent ui = UIManegerMent.Instance;
        Say($"scene {Play.Scene} loaded ({SceneManager.GetActiveScene().name}), saved CurrentLevel {PlayerPrefs.GetInt("CurrentLevel")}");
        Host.Frames(2);
        Say($"screen shows {ui.Text_CurrentLv.text}, gems {ui.Text_Count_Diamonds.text}, buttons {ui.Text_SHOP.text} / {ui.Text_RAGE.text} / {ui.Text_RandomHat.text}");

        Say("touch to start, then run");
        Play.Tap();
        PlayerControler player = PlayerControler.Instance;
        // The track puts kettlebells at z 10 and 15, diamonds at 20 and 24 and the key at 28, so z
        // 30 is past all five.
        Play.RunTo(30);
        Say($"after two kettlebells, two diamonds and a key: count {ui.Text_Count_Hp.text}, attack {player.PlayerAttackValue}, level gems {ui.Text_Count_Diamonds_Current.text}, keys {ui.Text_KeyNum.text}");
        // Past the green kettlebell at 33, the colour gate at 38 and the green kettlebells at 43
        // and 47, but short of the one at 51.
        Play.RunTo(48);
        Say($"after a wrong kettlebell, the green gate and two green ones: colour {player.m_Color}, count {ui.Text_Count_Hp.text}, attack {player.PlayerAttackValue}, rage {player.m_God}");
        // z 53 is just past Kettlebell5 at 51 and short of the magma box, which covers z 54 to 56.
        Play.RunTo(53);
        Say($"the next kettlebell flies to the raging player: count {ui.Text_Count_Hp.text}, attack {player.PlayerAttackValue}");
        Play.RunTo(60);
        Say($"through the magma: count {ui.Text_Count_Hp.text}, rage {player.m_God}");
        // The roadblock stands at z 66, so the swipe comes six units before it.
        Play.SwipeUp();
        Say($"swipe up at z {player.transform.position.z:F1}: jumping over the roadblock");
        Play.RunTo(72);
        Say($"landed at z {player.transform.position.z:F1}, state {player.m_gameState}");
        Play.RunTo(73);
        // The clown's box is at z 82 and its attack trigger at z 76, so at z 73 the slide starts
        // before that trigger.
        Play.SwipeDown();
        Say($"swipe down at z {player.transform.position.z:F1}: sliding under the clown's box");
        Play.RunTo(88);
        Say($"past the clown: state {player.m_gameState}, clown knocked out {!Scenes.Track["Clown"].GetComponent<BoxCollider>().enabled}");
        // Nails at 90, spinning block at 96, mace at 102, trap at 108 and the last diamond at 116
        // all lie before z 125; BossRoad is at 130.
        Play.RunTo(125);
        Say($"past nails (solid now: {!Scenes.Track["Nails"].GetComponent<MeshCollider>().isTrigger}), spinning block, mace, trap (sprung: {Scenes.Track["Trap"].GetComponent<Animator>().GetBool("realtrap")})");

        // BuildUi creates the quick-click button inactive inside the inactive boss panel, so it
        // counts as active in the hierarchy only once both are shown.
        Host.RunUntil(() => ui.GetGameingBtn(Const.BtnType.QuickClickAttackBtn).activeInHierarchy);
        Say($"at the boss ({ui.UI_BossType}): 3-2-1, then tap to fight");
        BossClickBtn fight = BossClickBtn.Instance;
        // With the defaults this taps every 5 frames for at most 3000 frames, which is 600 taps at
        // most.
        Play.TapUntil(Scenes.Buttons["QuickClick"], () => fight.Win);
        Say($"the car fell to {fight.ClickCountNum} taps (broken below half: {fight.broken}), health bar {fight.BossbloodImg[0].fillAmount:F2}; the final blow follows");
        Host.RunUntil(() => ui.GetPanel(Const.PanelType.GameWinPanel).activeSelf);
        Say($"win panel: level gems {ui.Text_Count_WinDiamond.text}, saved gems {ui.Text_WinGameDiamond.text}");
        Host.Frames(40);
        Say($"the pointer swings: {ui.Text_GETIT_2.text}, {ui.Text_Count_WinDiamond2.text} gems");
        // GetItDouble's OnClick list calls ui.NextLevelDouble, as BuildUi wires it.
        Host.Click(Scenes.Buttons["GetItDouble"]);
        Host.Frames(10);
        Say($"claimed: saved gems {PlayerPrefs.GetInt("Count_Diamonds")} (shown {ui.Text_WinGameDiamond.text}), CurrentLevel {PlayerPrefs.GetInt("CurrentLevel")}");
        // The build index changes once another scene loads; only index 1 counts as staying on
        // level 1.
        Host.RunUntil(() => Play.Scene != 1);
        Say($"scene {Play.Scene} loaded ({SceneManager.GetActiveScene().name}); errors thrown by the scripts: {Host.Exceptions.Count}");
    }

    static void Say(string line) => Console.WriteLine("> " + line);
}

/// <summary>A player's hands on the level scene's touch area and buttons.</summary>
public static class Play
{
    /// <summary>
    /// Every press starts from this screen point, and Swipe and SteerTo move their release or drag
    /// from it.
    /// </summary>
    static readonly Vector2 Middle = new Vector2(540, 960);

    public static int Scene => SceneManager.GetActiveScene().buildIndex;

    /// <summary>
    /// Looked up on each use, so it always refers to the touch area of the level UI that is loaded
    /// now.
    /// </summary>
    static GameObject TouchArea => UIManegerMent.Instance.GetGameingBtn(Const.BtnType.TouchControlBtn);

    public static void Tap() => Swipe(0);

    /// <summary>
    /// The release is 300 units above the press point; SwipeDown uses the same distance below it.
    /// </summary>
    public static void SwipeUp() => Swipe(300);

    public static void SwipeDown() => Swipe(-300);

    /// <summary>Presses, holds two frames, and lets go that far above or below.</summary>
    public static void Swipe(float dy)
    {
        // The press and the release both go to the touch area, so a Tap is a swipe with no
        // vertical distance.
        Host.PointerDown(TouchArea, Middle);
        Host.Frames(2);
        Host.PointerUp(TouchArea, new Vector2(Middle.x, Middle.y + dy));
    }

    /// <summary>Holds a drag to the right (dx above 0) or left until the player reaches x, then lets go.</summary>
    public static bool SteerTo(float x)
    {
        // A target equal to the current x still picks -100, so the condition below holds at once
        // and only one frame runs.
        float dx = x > PlayerControler.Instance.transform.position.x ? 100 : -100;
        Host.PointerDown(TouchArea, Middle);
        Host.BeginDrag(TouchArea, Middle);
        Host.Drag(TouchArea, new Vector2(Middle.x + dx, Middle.y));
        // Multiplying by dx flips the test for a leftward drag. For example, to reach x 4 from 0
        // with dx 100: at x 3 the product is -100 and frames go on; at x 4.2 it is 20 and the run
        // stops. The limit is 200 frames.
        bool reached = Host.RunUntil(() => (PlayerControler.Instance.transform.position.x - x) * dx >= 0, 200);
        // The events are released in the reverse order of PointerDown and BeginDrag, so the drag
        // ends before the pointer is lifted.
        Host.EndDrag(TouchArea, Middle);
        Host.PointerUp(TouchArea, Middle);
        return reached;
    }

    /// <summary>Runs frames until the player is at or past z.</summary>
    public static bool RunTo(float z) => Host.RunUntil(() => PlayerControler.Instance.transform.position.z >= z, 1000);

    /// <summary>Taps a button every few frames until the condition holds.</summary>
    public static bool TapUntil(UnityEngine.UI.Button button, Func<bool> condition, int everyFrames = 5, int maxFrames = 3000)
    {
        // The tap count is maxFrames divided by everyFrames, using whole numbers, so everyFrames
        // must be above zero. The loop stops early once the condition holds before a tap.
        for (int i = 0; i < maxFrames / everyFrames && !condition(); i++)
        {
            Host.Click(button);
            Host.Frames(everyFrames);
        }
        // The condition is checked once more after the last tap's frames, so the result reflects
        // the state after that final wait.
        return condition();
    }
}
