/*
 * Checks the runner's movement: a tap moves the player from Ready to Running and hides the start
 * tip and shop button, a drag steers sideways, swipes jump and slide, and the camera trails at a
 * fixed offset. A second test checks that a swipe up while airborne does not start a new jump.
 */
using UnityEngine;
using Xunit;

public class RunningTests : GameTest
{
    [Fact]
    public void ATouchStartsTheRunADragSteersSwipesJumpAndSlideAndTheCameraFollows()
    {
        StartLevel();
        Assert.Equal(PlayerControler.GameState.Ready, Player.m_gameState);
        Play.Tap();
        Assert.Equal(PlayerControler.GameState.Running, Player.m_gameState);
        Assert.False(Ui.TipsToStartObj.activeSelf);
        Assert.False(Scenes.Buttons["Shop"].gameObject.activeSelf);
        Host.Frames(10);
        Assert.True(Z > 1f);
        Transform camera = CameraControler.Instance.transform;
        // After ten frames of running, the camera sits 20.94 units behind the player and 12.26
        // units up.
        Assert.Equal(Z - 20.94f, camera.position.z, 2);
        Assert.Equal(12.26f, camera.position.y, 2);

        Assert.True(Play.SteerTo(3));
        Assert.InRange(Player.transform.position.x, 3f, 3.5f);
        // Camera x follows at 1 plus 0.3 times player x, so at x = 3.2 it is 1.96.
        Assert.Equal(1f + Player.transform.position.x * 0.3f, camera.position.x, 2);
        Host.Frames(2);
        // Two frames after steering, sideways speed is back to zero.
        Assert.Equal(0f, Player.m_speed_x);

        Play.SwipeUp();
        Host.Frames(5);
        Assert.Equal(PlayerControler.PlayerAniState.MainChar_Jump, Player.m_playerAniState);
        Assert.True(Player.transform.position.y > 1f);
        Assert.True(Host.RunUntil(() => Player.m_nextPlayerAniState == PlayerControler.PlayerAniState.MainChar_Running, 100));
        Assert.Equal(0f, Player.transform.position.y, 3);
        Assert.True(Player.GetComponent<CharacterController>().isGrounded);

        Play.SwipeDown();
        Host.Frames(2);
        Assert.Equal(PlayerControler.PlayerAniState.MainChar_Slide, Player.m_playerAniState);
        // Sliding cuts the controller height to 1 and holds it past 30 more frames. By 47 frames
        // it is back to 2 and running resumes.
        Assert.Equal(1f, Player.GetComponent<CharacterController>().height);
        Host.Frames(30);
        Assert.Equal(1f, Player.GetComponent<CharacterController>().height);
        Host.Frames(15);
        Assert.Equal(2f, Player.GetComponent<CharacterController>().height);
        Assert.Equal(PlayerControler.PlayerAniState.MainChar_Running, Player.m_playerAniState);
    }

    [Fact]
    public void ASwipeUpInTheAirDoesNotJumpAgain()
    {
        StartLevel();
        Play.Tap();
        Play.SwipeUp();
        float top = 0;
        for (int i = 0; i < 40; i++)
        {
            if (i == 8)
            {
                Play.SwipeUp();
            }
            Host.Frames(1);
            // Clamping with the current top as the floor keeps a running maximum of the height.
            top = Mathf.Clamp(Player.transform.position.y, top, 100f);
        }
        // A peak of 3 to 3.5 is the height of a single jump, and the player must be back on the
        // ground by frame 40.
        Assert.InRange(top, 3f, 3.5f);
        Assert.Equal(0f, Player.transform.position.y, 3);
    }
}
