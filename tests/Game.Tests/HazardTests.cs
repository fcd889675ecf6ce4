/*
 * Runs the first level into each hazard on the track and checks what it does to the player, the
 * track objects, the UI and the sounds. Play's RunTo and SteerTo, with GameTest's run helpers, put
 * the player at a given distance or lane, so each test's numbers place it at one hazard.
 */
using UnityEngine;
using Xunit;

public class HazardTests : GameTest
{
    [Fact]
    public void ARoadblockKills()
    {
        StartLevel();
        // Tapping without the jump leaves the player running at 64 and dead within 20 frames
        // between Z 64.5 and 66; the touch button hides, and 5 frames later the death animation
        // plays and the die sound has played once.
        Play.Tap();
        Play.RunTo(64);
        Assert.Equal(PlayerControler.GameState.Running, Player.m_gameState);
        Assert.True(Host.RunUntil(() => Player.m_gameState == PlayerControler.GameState.Dead, 20));
        Assert.InRange(Z, 64.5f, 66f);
        Assert.False(Ui.GetGameingBtn(Const.BtnType.TouchControlBtn).activeSelf);
        Assert.Equal(PlayerControler.GameState.Dead, CameraControler.Instance.GameState_Camera);
        Host.Frames(5);
        Assert.Equal(PlayerControler.PlayerAniState.MainChar_Death, Player.m_playerAniState);
        Assert.Equal(1, Played(EnumResources.Auido_Effect.char_die_01));
    }

    [Fact]
    public void MagmaHurtsOnEntryAndEverySevenTenthsOfASecondInside()
    {
        StartLevel();
        Play.Tap();
        Play.RunTo(17);
        Assert.Equal("2", Ui.Text_Count_Hp.text);
        // Steering to x -4 from 17 leads onto the magma: entering takes the count from 2 to 1, it
        // holds for 30 more frames, drops to 0 within 8 more, and the player leaves the magma near
        // Z 75.
        Play.SteerTo(-4);
        Assert.True(Host.RunUntil(() => Player.isOnWater, 400));
        Assert.Equal("1", Ui.Text_Count_Hp.text);
        Host.Frames(30);
        Assert.Equal("1", Ui.Text_Count_Hp.text);
        Host.Frames(8);
        Assert.Equal("0", Ui.Text_Count_Hp.text);
        Host.Frames(1);
        Assert.True(Played(EnumResources.Auido_Effect.char_run_onwater_01) > 0);
        Assert.True(Host.RunUntil(() => !Player.isOnWater, 100));
        Assert.InRange(Z, 74f, 76f);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void TheClownKillsInItsAttackWindowUnlessThePlayerSlidesAndASlideKnocksItOut(bool slide)
    {
        StartLevel();
        JumpTheRoadblock();
        Play.RunTo(73);
        // A slide sets ClownState 2 and disables the clown's collider, so the run goes on with no
        // hit sound; without it the state is 1 and the player dies, with exactly one of the two
        // hit clips played.
        if (slide)
        {
            Play.SwipeDown();
        }
        Play.RunTo(80);
        Host.Frames(20);
        GameObject clown = Scenes.Track["Clown"];
        Assert.Equal(slide ? 2 : 1, clown.GetComponent<Animator>().GetInteger("ClownState"));
        Assert.Equal(slide, !clown.GetComponent<BoxCollider>().enabled);
        Assert.Equal(slide ? PlayerControler.GameState.Running : PlayerControler.GameState.Dead, Player.m_gameState);
        Assert.Equal(slide ? 0 : 1, Played(EnumResources.Auido_Effect.HitSound_01) + Played(EnumResources.Auido_Effect.HitSound_02));
    }

    [Fact]
    public void NailsAndSpinningBlocksTurnSolidAndTheTrapSprings()
    {
        StartLevel();
        RunPastClown();
        // By 112 the nails and spinning block colliders are no longer triggers, the trap is armed
        // and its trigger collider is off, while the player still runs.
        Play.RunTo(112);
        Assert.False(Scenes.Track["Nails"].GetComponent<MeshCollider>().isTrigger);
        Assert.False(Scenes.Track["SpinningBlock"].GetComponent<BoxCollider>().isTrigger);
        Assert.True(Scenes.Track["Trap"].GetComponent<Animator>().GetBool("realtrap"));
        Assert.False(Scenes.Track["TrapTrigger"].GetComponent<BoxCollider>().enabled);
        Assert.Equal(PlayerControler.GameState.Running, Player.m_gameState);
    }

    [Fact]
    public void TheTurningRoadblockKillsAndTheMaceMovesOnlyWhileThePlayerRuns()
    {
        StartLevel();
        Animator mace = Scenes.Track["Mace"].GetComponent<Animator>();
        Transform turning = Scenes.Track["TurningRoadblock"].transform;
        // The mace's animator speed is 0 before the run, 1 while running and 0 again one frame
        // after the death; the turning roadblock has already turned away from the identity
        // rotation (w not 1).
        Host.Frames(1);
        Assert.Equal(0f, mace.speed);
        RunPastClown();
        Assert.Equal(1f, mace.speed);
        Assert.NotEqual(1f, turning.localRotation.w);
        Play.RunTo(91);
        // Steering left at 91 meets the turning roadblock, which kills between Z 98 and 100.
        Play.SteerTo(-4);
        Assert.True(Host.RunUntil(() => Player.m_gameState == PlayerControler.GameState.Dead, 100));
        Assert.InRange(Z, 98f, 100f);
        Host.Frames(1);
        Assert.Equal(0f, mace.speed);
    }

    [Fact]
    public void TheTrapsButtonDisarmsTheTrap()
    {
        StartLevel();
        RunPastClown();
        Play.RunTo(96);
        // Steering right at 96 presses the trap's button: its animator flag is set, it moves under
        // the UI transform, the trap is destroyed and the button sound plays once.
        Play.SteerTo(4);
        Play.RunTo(106);
        GameObject button = Scenes.Track["TrapButton"];
        Assert.True(button.GetComponent<Animator>().GetBool("TrapState"));
        Assert.Same(Ui.transform, button.transform.parent);
        Assert.False(Scenes.Track["Trap"]);
        Assert.Equal(1, Played(EnumResources.Auido_Effect.BG_Props_JG04_button));
    }
}
