/*
 * Plays each boss fight from the run to its end through GameTest's helpers. ReachBoss runs a level
 * past the clown and waits for the quick-click button, and TapBossUntil clicks that button at a
 * frame interval until a condition holds. Levels 1 to 4 bring the car, the enemy, the power
 * machine and the box, each checked for a win by taps and a loss when the player does too little.
 * The fight is read from BossClickBtn.Instance fields (Win, Lose, broken, the BossbloodImg bars)
 * and from the panels, log lines and sounds that follow.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BossTests : GameTest
{
    /// <summary>
    /// These panels are looked up through Ui on each access, so they follow the UI instance of the
    /// current scene.
    /// </summary>
    static GameObject LosePanel => Panel(Const.PanelType.GameLosePanel);
    static GameObject WinPanel => Panel(Const.PanelType.GameWinPanel);

    [Fact]
    public void ReachingBossRoadAndTheBossStartsTheFightAfterThe321()
    {
        StartLevel();
        RunPastClown();
        // Running on to 131 after the clown reaches the boss road: the state turns to Boss and the
        // boss panel replaces the in-run panel before the fight starts.
        Play.RunTo(131);
        Assert.Equal(PlayerControler.GameState.Boss, Player.m_gameState);
        Assert.True(Panel(Const.PanelType.BossPanel).activeSelf);
        Assert.False(Panel(Const.PanelType.GameingPanel).activeSelf);
        // Within 200 frames the fight state begins, with the player placed near Z 150 and centred
        // at x 0 (to one decimal place).
        Assert.True(Host.RunUntil(() => Player.m_gameState == PlayerControler.GameState.FightBoss, 200));
        Assert.InRange(Z, 149f, 151f);
        Assert.Equal(0f, Player.transform.position.x, 1);
        // The count-in image must show and then hide before the car's countdown object appears;
        // the quick-click button is already reachable during the count-in.
        Assert.True(Host.RunUntil(() => Ui.CoutStartBossImg.activeSelf, 60));
        Assert.True(Scenes.Buttons["QuickClick"].gameObject.activeInHierarchy);
        Assert.True(Host.RunUntil(() => !Ui.CoutStartBossImg.activeSelf, 60));
        Assert.True(BossClickBtn.Instance.CarCountTimeObj.activeSelf);
        Assert.True(BossClickBtn.Instance.AllBossPanel[0].activeSelf);
        // Sixty frames after the count-in the car's clock reads 9, while the camera stays in the
        // Boss state with its animator at CameraState 0.
        Host.Frames(60);
        Assert.Equal("9", BossClickBtn.Instance.CarCountTimeText.text);
        Assert.Equal(PlayerControler.GameState.Boss, CameraControler.Instance.GameState_Camera);
        Assert.Equal(0, CameraControler.Instance.GetComponent<Animator>().GetInteger("CameraState"));
    }

    [Fact]
    public void TheCarBreaksBelowHalfThenBlowsUpAtSixtyAndTheWinPanelShows()
    {
        BossClickBtn fight = ReachBoss(1);
        CarBossObj car = CarBossObj.Instance;
        Mesh broken = car._BrokenMesh;
        SkinnedMeshRenderer body = car.transform.GetChild(1).GetComponent<SkinnedMeshRenderer>();
        // Tapping at the default 5-frame interval sets broken first, with the car's bar between
        // 0.2 and 0.5 and its body mesh still null; the broken mesh is read before the fight so it
        // can be compared afterwards.
        Assert.True(TapBossUntil(() => fight.broken));
        Assert.InRange(fight.BossbloodImg[0].fillAmount, 0.2f, 0.5f);
        Assert.Null(body.sharedMesh);
        Assert.True(TapBossUntil(() => fight.Win));
        // The car reference tests false once the object is destroyed; by then the body holds the
        // broken mesh, the bar is 0 and the boom effect is active.
        Assert.True(Host.RunUntil(() => !car, 100));
        Assert.Same(broken, body.sharedMesh);
        Assert.Equal(0f, fight.BossbloodImg[0].fillAmount);
        Assert.True(car.BoomEffect.activeInHierarchy);
        // The win lights every firework effect on the camera, sets the Win state and clears the
        // clock text.
        Assert.True(Host.RunUntil(() => WinPanel.activeSelf, 400));
        Assert.All(CameraControler.Instance.EffectFireWorks, f => Assert.True(f.activeSelf));
        Assert.Equal(PlayerControler.GameState.Win, Player.m_gameState);
        Assert.Equal("", fight.CarCountTimeText.text);
    }

    [Fact]
    public void TheCarWinsWhenTheTimeRunsOut()
    {
        BossClickBtn fight = ReachBoss(1);
        // A single tap is not enough: the fight is lost when _timer0 reaches 10 (within 0.1), and
        // the bar is below full from that one tap.
        Host.Click(Scenes.Buttons["QuickClick"]);
        Assert.True(Host.RunUntil(() => fight.Lose, 600));
        Assert.InRange(fight._timer0, 10f, 10.1f);
        Assert.True(fight.BossbloodImg[0].fillAmount < 1f);
        // After the loss the quick-click button is hidden and the player plays the first lose
        // animation.
        Assert.True(Host.RunUntil(() => LosePanel.activeSelf, 100));
        Assert.False(Scenes.Buttons["QuickClick"].gameObject.activeSelf);
        Assert.Equal(PlayerControler.PlayerAniState.MainChar_Lose_01, Player.m_playerAniState);
    }

    [Fact]
    public void TheEnemyFallsToTapsInItsRoundsAndStrikesBackTwiceSometimes()
    {
        // Reseeds over GameTest's seed 1; the enemy's random choices in this run, which the
        // double-strike log line below relies on, come from this seed.
        Random.InitState(3);
        BossClickBtn fight = ReachBoss(2);
        Assert.Equal(Const.BossType.Enemy, fight._BossType);
        // An interval of 1 taps through the enemy's rounds: by round 2 its bar (index 1) has taken
        // damage, and after round 4 the enemy strikes back, draining bar index 2 within 100
        // frames.
        Assert.True(TapBossUntil(() => fight.RoundForEasyMan == 2, 1));
        Assert.True(fight.BossbloodImg[1].fillAmount < 1f);
        Assert.True(TapBossUntil(() => fight.RoundForEasyMan == 4, 1));
        Assert.True(Host.RunUntil(() => fight.BossbloodImg[2].fillAmount < 1f, 100));
        // Tapping at an interval of 2 then ends the fight in a win; after the win panel the
        // enemy's bar is empty, its animator is at EasyManState 3 and the time scale is back at 1.
        Assert.True(TapBossUntil(() => fight.Win || fight.Lose, 2));
        Assert.True(fight.Win);
        Assert.Contains("二次攻击", Host.Log);
        Assert.True(Host.RunUntil(() => WinPanel.activeSelf, 600));
        Assert.Equal(0f, fight.BossbloodImg[1].fillAmount);
        Assert.Equal(3, EasyManController.Instance.GetComponent<Animator>().GetInteger("EasyManState"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TheEnemyWinsByItsStrikesWhenThePlayerDoesNotTap()
    {
        // With no taps the enemy's strikes empty bar index 2 and the fight is lost; the
        // idle-player line is logged, the enemy's bar stays full, the button is no longer
        // interactable and the player plays the death animation.
        BossClickBtn fight = ReachBoss(2);
        Assert.True(Host.RunUntil(() => LosePanel.activeSelf, 1500));
        Assert.True(fight.Lose);
        Assert.Contains("玩家挂机", Host.Log);
        Assert.Equal(0f, fight.BossbloodImg[2].fillAmount);
        Assert.Equal(1f, fight.BossbloodImg[1].fillAmount);
        Assert.False(fight.BtnQuickClick.interactable);
        Assert.Equal(PlayerControler.PlayerAniState.MainChar_Death, Player.m_playerAniState);
    }

    [Fact]
    public void TheMachineCountsTheStoredTapsUpItsLadderAndWinsAtTheLevelsMark()
    {
        BossClickBtn fight = ReachBoss(3);
        Assert.Equal(Const.BossType.CoundPower, fight._BossType);
        Assert.True(TapBossUntil(() => !fight.BtnQuickClick.gameObject.activeSelf, 5));
        // The rung count is derived as the machine does: a score of 150 gives 150 / 10 × 0.8 = 12,
        // clamped to 0..48; tapping every 5 frames until the button hides must reach at least 10
        // rungs.
        int rungs = Mathf.Clamp((int)(fight.GetScore() / 10 * 0.8f), 0, 48);
        Assert.True(rungs >= 10);
        // After the win the rung at the count takes LightOnSglow[1], the one below it
        // LightOnSglow[0] and the one above has no material, the count is logged and the victory
        // sound plays once.
        Assert.True(Host.RunUntil(() => WinPanel.activeSelf, 1000));
        Assert.Contains(rungs.ToString(), Host.Log);
        CountPowerObj power = CountPowerObj.Instance;
        Assert.Same(power.LightOnSglow[1], power.LightTrans[rungs].GetComponent<MeshRenderer>().material);
        Assert.Same(power.LightOnSglow[0], power.LightTrans[rungs - 1].GetComponent<MeshRenderer>().material);
        Assert.Null(power.LightTrans[rungs + 1].GetComponent<MeshRenderer>().material);
        Assert.Equal(1, Played(EnumResources.Auido_Effect.Challenge_victory));
    }

    [Fact]
    public void TheLadderStopsAtItsTopRungAndLightsTheCrowns()
    {
        BossClickBtn fight = ReachBoss(3);
        // Tapping at an interval of 1 pushes the score past the top, for example 610 gives 61 ×
        // 0.8 = 48.8, so the climb stops at rung 48, which takes LightOnSglow[0], and the first
        // crown gets its glow material.
        Assert.True(TapBossUntil(() => !fight.BtnQuickClick.gameObject.activeSelf, 1));
        Assert.True(fight.GetScore() / 10 * 0.8f > 48);
        Assert.True(Host.RunUntil(() => WinPanel.activeSelf, 1000));
        CountPowerObj power = CountPowerObj.Instance;
        Assert.Same(power.CrownSglows[0], power.CrownTranforms[0].GetComponent<MeshRenderer>().material);
        Assert.Same(power.LightOnSglow[0], power.LightTrans[48].GetComponent<MeshRenderer>().material);
    }

    [Fact]
    public void TooFewTapsOnTheMachineLose()
    {
        BossClickBtn fight = ReachBoss(3);
        // One tap only: the fight is lost with ClickCountNum 1, the failure sound plays once, and
        // rung 1 is the one lit with LightOnSglow[1].
        Host.Click(Scenes.Buttons["QuickClick"]);
        Assert.True(Host.RunUntil(() => LosePanel.activeSelf, 600));
        Assert.Equal(1, fight.ClickCountNum);
        Assert.Equal(1, Played(EnumResources.Auido_Effect.Challenge_failed));
        Assert.Equal(PlayerControler.PlayerAniState.MainChar_Lose_01, Player.m_playerAniState);
        Assert.Same(CountPowerObj.Instance.LightOnSglow[1], CountPowerObj.Instance.LightTrans[1].GetComponent<MeshRenderer>().material);
    }

    [Fact]
    public void TheBoxOpensToTapsAndShowsItsOwnWinPanel()
    {
        BossClickBtn fight = ReachBoss(4);
        Assert.Equal(Const.BossType.Box, fight._BossType);
        // The box's countdown object shows 45 frames after the button appears; a win by taps also
        // sets broken and shows the box's own win panel instead of the usual one, with bar index 3
        // empty.
        Host.Frames(45);
        Assert.True(fight.BoxCountTimeObj.activeSelf);
        Assert.True(TapBossUntil(() => fight.Win));
        Assert.True(fight.broken);
        Assert.True(Host.RunUntil(() => Panel(Const.PanelType.GameWinPanel_Box).activeSelf, 400));
        Assert.False(WinPanel.activeSelf);
        Assert.Equal(0f, fight.BossbloodImg[3].fillAmount);
    }

    [Fact]
    public void TheBoxWinsWhenTheTimeRunsOut()
    {
        BossClickBtn fight = ReachBoss(4);
        // Untouched, the box wins within 700 frames: its clock text ends at 0 and its bar stays
        // full.
        Assert.True(Host.RunUntil(() => LosePanel.activeSelf, 700));
        Assert.True(fight.Lose);
        Assert.Equal("0", fight.BoxCountTimeText.text);
        Assert.Equal(1f, fight.BossbloodImg[3].fillAmount);
    }
}
