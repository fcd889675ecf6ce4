/*
 * Covers what follows a death: the lose panel's countdown that restarts the level, and reviving
 * during a run, after the clown and in a boss fight. DieAtTheRoadblock taps to run without
 * jumping, so the first roadblock kills the player.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LosingTests : GameTest
{
    static void DieAtTheRoadblock()
    {
        StartLevel();
        Play.Tap();
        Assert.True(Host.RunUntil(() => Player.m_gameState == PlayerControler.GameState.Dead, 400));
    }

    [Fact]
    public void DeathShowsTheLosePanelWhoseClockCountsDownAndRestartsTheSameLevel()
    {
        DieAtTheRoadblock();
        // The first UI instance is kept so the restart shows as a new UIManegerMent instance once
        // the scene reloads.
        UIManegerMent first = Ui;
        GameObject lose = Panel(Const.PanelType.GameLosePanel);
        Assert.False(lose.activeSelf);
        // The panel shows only 51 frames after the death, its clock at 8; when it reads 7 the
        // pointer's z is 0.4, and at 0 the pointer is back at identity (w 1).
        Host.Frames(51);
        Assert.True(lose.activeSelf);
        Assert.Equal("8", Ui.Text_Count_Time_Lose.text);
        Assert.True(Host.RunUntil(() => Ui.Text_Count_Time_Lose.text == "7", 40));
        Assert.Equal(new Quaternion(0, 0, 0.4f, -0.9f).z, Ui.ClockPointer.localRotation.z);
        Assert.True(Host.RunUntil(() => Ui.Text_Count_Time_Lose.text == "0", 400));
        Assert.Equal(1f, Ui.ClockPointer.localRotation.w);
        // The scene then reloads as scene 1, still at level 1, and Restart is logged.
        Assert.True(Host.RunUntil(() => Ui != first, 60));
        Assert.Equal(1, Play.Scene);
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Contains("Restart", Host.Log);
    }

    [Fact]
    public void ReviveDuringARunBringsBackTheTouchAreaWithASecondOfGod()
    {
        DieAtTheRoadblock();
        Host.Frames(60);
        // Revive hides the lose panel and returns to Ready with the start tip; the touch area is
        // back within 60 frames, god mode lasts at least 45 more frames and ends within 10 after,
        // and the next tap runs on in scene 1 with no reload.
        Assert.True(Click("Revive"));
        Assert.False(Panel(Const.PanelType.GameLosePanel).activeSelf);
        Assert.True(Ui.TipsToStartObj.activeSelf);
        Assert.Equal(PlayerControler.GameState.Ready, Player.m_gameState);
        GameObject touch = Ui.GetGameingBtn(Const.BtnType.TouchControlBtn);
        Assert.True(Host.RunUntil(() => touch.activeSelf, 60));
        Assert.Equal(PlayerControler.PlayerIsGod.God, Player.m_God);
        Host.Frames(45);
        Assert.Equal(PlayerControler.PlayerIsGod.God, Player.m_God);
        Host.Frames(10);
        Assert.Equal(PlayerControler.PlayerIsGod.Normal, Player.m_God);
        Play.Tap();
        Assert.Equal(PlayerControler.GameState.Running, Player.m_gameState);
        Host.Frames(60);
        Assert.Equal("LV:1", Ui.Text_CurrentLv.text);
        Assert.Equal(1, Play.Scene);
    }

    [Fact]
    public void ReviveInABossFightStartsANewFightWithFifteenMoreAttack()
    {
        BossClickBtn fight = ReachBoss(1);
        // The attack logged at the fight's start is 24; after Revive the 39 line, fifteen more,
        // appears only once the quick-click button is back, with the timer restarted near 0 and
        // every bar full.
        Assert.Contains("玩家攻击力为：24", Host.Log);
        Assert.True(Host.RunUntil(() => Panel(Const.PanelType.GameLosePanel).activeSelf, 800));
        Assert.True(Click("Revive"));
        Assert.DoesNotContain("玩家攻击力为：39", Host.Log);
        // The boss panel, and with it the new fight, comes back at the end of the revive clip.
        Assert.True(Host.RunUntil(() => Scenes.Buttons["QuickClick"].gameObject.activeInHierarchy, 60));
        Assert.Contains("玩家攻击力为：39", Host.Log);
        Assert.False(fight.Lose);
        Assert.InRange(fight._timer0, 0f, 0.1f);
        Assert.All(fight.BossbloodImg, b => Assert.Equal(1f, b.fillAmount));
    }

    [Fact]
    public void ReviveAfterTheClownsHitKeepsThePlayerAliveAndRunsOnPastTheClown()
    {
        StartLevel();
        // Without the slide the clown kills between Z 76 and 82; after Revive the player waits in
        // Ready, and the run to 88 passes the clown alive.
        JumpTheRoadblock();
        Assert.True(Host.RunUntil(() => Player.m_gameState == PlayerControler.GameState.Dead, 400));
        Assert.InRange(Z, 76f, 82f);
        GameObject lose = Panel(Const.PanelType.GameLosePanel);
        Assert.True(Host.RunUntil(() => lose.activeSelf, 60));
        Assert.True(Click("Revive"));
        Host.Frames(90);
        Assert.Equal(PlayerControler.GameState.Ready, Player.m_gameState);
        Assert.False(lose.activeSelf);
        Play.Tap();
        Play.RunTo(88);
        Assert.Equal(PlayerControler.GameState.Running, Player.m_gameState);
        Assert.False(lose.activeSelf);
    }
}
