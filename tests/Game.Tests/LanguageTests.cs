/*
 * Switches the language through the settings dropdown, where option 1 is Chinese and 0 English,
 * and checks every label, the saved PlayerPrefs choice and the language that a later start reads
 * back.
 */
using UnityEngine;
using Xunit;

public class LanguageTests : GameTest
{
    [Fact]
    public void ChoosingChineseThenEnglishRelabelsEveryTextAndSavesTheChoice()
    {
        StartLevel();
        Click("Settings");
        Assert.True(Host.Choose(Scenes.LanguageDropdown, 1));
        // The default passed to GetInt is the other language's value, so the assertion fails if
        // the choice was not saved.
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerSetLangu", 0));
        Assert.Equal(new[] { "暴走", "商店", "挑战失败", "复活", "不，谢谢", "胜利", "拿下它 X ?", "拿下它 X 1", "帽子", "手套", "鞋子", "获取宝石", "设置", "商店", "随机", "钻石不足", "随机" }, Texts());
        Assert.True(Host.Choose(Scenes.LanguageDropdown, 0));
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerSetLangu", 1));
        Assert.Equal(new[] { "RAGE", "SHOP", "CHALLENGE LOSE", "REVIVAL", "NO,THANKS", "VICTORY", "GET IT X ?", "GET IT X 1", "HAT", "GLOVE", "SHOE", "GET GEMS", "SETTINGS", "SHOP", "RANDOM", "Not Enough Diamonds", "RANDOM" }, Texts());
    }

    [Fact]
    public void ALanguageChosenBeforeIsTheOneANewStartWakesWith()
    {
        StartLevel();
        Click("Settings");
        Host.Choose(Scenes.LanguageDropdown, 1);
        // The next start of the game begins with the static language at its default, English.
        LanguageManagerment._LanguageType = Const.LanguageType.English;
        // Starting at the loader scene again restores the saved Chinese choice before scene 1
        // loads; a frame after it loads, the RAGE label and the dropdown follow it.
        Host.Start(0);
        Assert.Equal(Const.LanguageType.Chinese, LanguageManagerment._LanguageType);
        Assert.True(Host.RunUntil(() => Play.Scene == 1, 300));
        Host.Frames(1);
        Assert.Equal("暴走", UIManegerMent.Instance.Text_RAGE.text);
        Assert.Equal(1, UIManegerMent.Instance.LanguageDropdown.value);
    }

    /// <summary>
    /// Reads the labels in the same order as the two expected arrays.
    /// </summary>
    static string[] Texts()
    {
        UIManegerMent ui = UIManegerMent.Instance;
        return new[]
        {
            ui.Text_RAGE.text, ui.Text_SHOP.text, ui.Text_LOSE.text, ui.Text_REVIVAL.text, ui.Text_NOTHANKS.text, ui.Text_VICTORY.text,
            ui.Text_GETIT_2.text, ui.Text_GETIT_1.text, ui.Text_HAT.text, ui.Text_GlOVE.text, ui.Text_SHOE.text, ui.Text_GETGEMS.text,
            ui.Text_Settings.text, ui.Text_SHOPPanel.text, ui.Text_RANDOMHAT.text, ui.Text_NotEnoughDiamonds.text, ui.Text_RandomHat.text,
        };
    }
}
