/*
 * Checks rage, reached by collecting the level's number of right kettlebells or bought with the
 * Rage button, and ended by magma or a wrong kettlebell.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RageTests : GameTest
{
    [Fact]
    public void TheLevelsNumberOfRightKettlebellsTurnsRageOnAndMagmaEndsIt()
    {
        StartLevel();
        Assert.Equal(3, Player.KettlebellNumToCrazy);
        Play.Tap();
        // With 2 of the 3 kettlebells taken the rage bar is 2/3 full; the third by 47.6 turns rage
        // on with its particles, and within 3 frames the light is brighter and Kettlebell5 has
        // risen.
        Play.RunTo(44);
        Assert.Equal(PlayerControler.PlayerIsGod.Normal, Player.m_God);
        Assert.Equal(2f / 3f, Ui.CrazyFillImg.fillAmount, 3);
        Play.RunTo(47.6f);
        Assert.Equal(PlayerControler.PlayerIsGod.Crazy, Player.m_God);
        Assert.All(Player.CrazyParticles, p => Assert.True(p.activeSelf));
        Light light = Scenes.Light;
        float y = Scenes.Track["Kettlebell5"].transform.position.y;
        Host.Frames(3);
        Assert.True(light.intensity > 1f);
        Assert.True(Scenes.Track["Kettlebell5"].transform.position.y > y);
        Play.RunTo(53);
        Assert.Equal("4", Ui.Text_Count_Hp.text);
        // By 56 the magma has ended rage and turned its particles off.
        Play.RunTo(56);
        Assert.Equal(PlayerControler.PlayerIsGod.Normal, Player.m_God);
        Assert.All(Player.CrazyParticles, p => Assert.False(p.activeSelf));
        // The count is back on the threshold, but rage turns on only once a level.
        Assert.Equal("3", Ui.Text_Count_Hp.text);
        Host.Frames(5);
        Assert.Equal(PlayerControler.PlayerIsGod.Normal, Player.m_God);
    }

    [Fact]
    public void TheRageButtonStartsARunInRageAndAWrongKettlebellEndsIt()
    {
        StartLevel();
        Host.Frames(60);
        // After 60 frames the Rage button starts the run in rage with a CrazyTime of 9999, which
        // still holds at 12 with a count of 2 and ends at the wrong kettlebell by 34.
        Assert.True(Click("Rage"));
        Assert.Equal(PlayerControler.GameState.Running, Player.m_gameState);
        Assert.Equal(PlayerControler.PlayerIsGod.Crazy, Player.m_God);
        Assert.Equal(9999f, Player.CrazyTime);
        Play.RunTo(12);
        Assert.Equal(PlayerControler.PlayerIsGod.Crazy, Player.m_God);
        // While raging, every kettlebell in reach flies to the player: both red ones have come.
        Assert.Equal("2", Ui.Text_Count_Hp.text);
        // The wrong one flies too.
        Play.RunTo(34);
        Assert.Equal(PlayerControler.PlayerIsGod.Normal, Player.m_God);
        Assert.All(Player.CrazyParticles, p => Assert.False(p.activeSelf));
    }
}
