/*
 * Checks the settings and shop panels and the sound and vibration toggles. Both toggles are saved
 * in PlayerPrefs, with 1 meaning off and 0 meaning on.
 */
using UnityEngine;
using Xunit;

public class SettingsTests : GameTest
{
    [Fact]
    public void SettingsAndShopOpenAndClose()
    {
        StartLevel();
        Click("Settings");
        Assert.True(Panel(Const.PanelType.SettingPanel).activeSelf);
        Click("Close");
        Assert.False(Panel(Const.PanelType.SettingPanel).activeSelf);
        Click("Shop");
        Assert.True(Panel(Const.PanelType.ShopPanel).activeSelf);
        Click("CloseShop");
        Assert.False(Panel(Const.PanelType.ShopPanel).activeSelf);
        Assert.Equal(PlayerControler.GameState.Ready, Player.m_gameState);
    }

    [Fact]
    public void SoundTurnsOffAndOnIsSavedAndSilencesTheGame()
    {
        StartLevel();
        Click("Settings");
        Click("Sound");
        Assert.Equal(1, PlayerPrefs.GetInt("SoundOnOff"));
        Assert.Same(Ui.SoundeAndShakeOnOffSprite[1], Ui.SoundsOnOffImg.sprite);
        Click("Close");
        // RandomGlove with no gems shows the not-enough-gems notice, which triggers a known sound
        // effect whose playing can be counted.
        Click("RandomGlove");
        Assert.True(Ui.NotEnoughDiamondsObj.activeSelf);
        Assert.Equal(0, Played(EnumResources.Auido_Effect.Pick_KettlebellWrong_01));
        Click("Settings");
        Click("Sound");
        Assert.Equal(0, PlayerPrefs.GetInt("SoundOnOff"));
        Assert.Same(Ui.SoundeAndShakeOnOffSprite[0], Ui.SoundsOnOffImg.sprite);
        Click("Close");
        Click("RandomGlove");
        // Once sound is back on, the same click plays that effect exactly once.
        Assert.Equal(1, Played(EnumResources.Auido_Effect.Pick_KettlebellWrong_01));
    }

    [Fact]
    public void SoundSavedOffIsOffFromTheStart()
    {
        // A saved off state must keep play silent from the start, with no settings click.
        PlayerPrefs.SetInt("SoundOnOff", 1);
        StartLevel();
        Play.Tap();
        Play.RunTo(26);
        Assert.Empty(AudioController.Instance.GetComponent<AudioSource>().Played);
    }

    [Fact]
    public void VibrationTurnsOffAndOnAndIsSaved()
    {
        StartLevel();
        Click("Settings");
        Click("Vibration");
        Assert.Equal(1, PlayerPrefs.GetInt("ShakeOnOff"));
        Assert.False(Ui.Shake);
        // Sprite indices 0 and 1 are the sound images and 2 and 3 the vibration images.
        Assert.Same(Ui.SoundeAndShakeOnOffSprite[3], Ui.ShakeOnOffImg.sprite);
        Click("Vibration");
        Assert.Equal(0, PlayerPrefs.GetInt("ShakeOnOff"));
        Assert.True(Ui.Shake);
        Assert.Same(Ui.SoundeAndShakeOnOffSprite[2], Ui.ShakeOnOffImg.sprite);
    }
}
