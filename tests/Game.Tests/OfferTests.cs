/*
 * Checks the two clothing offers on the start screen: the free random hat and the random glove
 * that costs gems, each of which starts the run when taken.
 */
using UnityEngine;
using Xunit;

public class OfferTests : GameTest
{
    [Fact]
    public void TheFreeRandomHatIsPutOnAndStartsTheRun()
    {
        StartLevel();
        // The hat starts the run at speed 8, hides its button and leaves the gems at 0; a frame
        // later the hat parent's second child is a hat.
        Assert.True(Click("RandomHat"));
        Assert.Equal(PlayerControler.GameState.Running, Player.m_gameState);
        Assert.Equal(8f, Player.m_speed_z);
        Assert.False(Scenes.Buttons["RandomHat"].gameObject.activeSelf);
        Host.Frames(1);
        Assert.StartsWith("Hat", PlayerClothesManagerment.Instance.m_HatParent.transform.GetChild(1).name);
        Assert.Equal(0, PlayerPrefs.GetInt("Count_Diamonds"));
    }

    [Fact]
    public void TheRandomGloveCostsGemsAndWithoutThemShowsTheNotEnoughMessage()
    {
        // 299 gems are not enough: the message shows and the run does not start; after a second
        // click at 40 frames it is still up 40 frames later and gone 15 after that. Exactly 300
        // buys the glove, leaving 0.
        PlayerPrefs.SetInt("Count_Diamonds", 299);
        StartLevel();
        Assert.True(Click("RandomGlove"));
        Assert.True(Ui.NotEnoughDiamondsObj.activeSelf);
        Assert.Equal(PlayerControler.GameState.Ready, Player.m_gameState);
        Host.Frames(40);
        Click("RandomGlove");
        Host.Frames(40);
        Assert.True(Ui.NotEnoughDiamondsObj.activeSelf);
        Host.Frames(15);
        Assert.False(Ui.NotEnoughDiamondsObj.activeSelf);

        PlayerPrefs.SetInt("Count_Diamonds", 300);
        Click("RandomGlove");
        Assert.Equal(0, PlayerPrefs.GetInt("Count_Diamonds"));
        Assert.Equal("0", Ui.Text_Count_Diamonds.text);
        Assert.Equal(PlayerControler.GameState.Running, Player.m_gameState);
        Host.Frames(1);
        Assert.StartsWith("GloveR", PlayerClothesManagerment.Instance.m_GlovesParent[0].transform.GetChild(1).name);
    }
}
