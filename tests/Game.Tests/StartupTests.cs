/*
 * Starts from scene 0 and follows the splash: a logo that is first hidden, then fades in, then
 * gives way to a loading bar, after which the saved level's scene loads. With no saved level,
 * level 1 is saved and scene 1 loads. Saved levels above ten wrap onto scenes one to ten.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StartupTests : GameTest
{
    [Fact]
    public void LogoFadesInAndOutThenTheBarFillsAndTheFirstLevelLoads()
    {
        Host.Start(0);
        MenuUI menu = Scenes.Menu;
        Host.Frames(10);
        Assert.False(menu.Obj_Talvodex_logo.activeSelf);
        Assert.True(Host.RunUntil(() => menu.Obj_Talvodex_logo.activeSelf, 10));
        Assert.True(menu.LOGO.color.a < 0.1f);
        Assert.True(Host.RunUntil(() => menu.LOGO.color.a >= 1f, 60));
        Assert.False(menu.Obj_FightRush_Loading.activeSelf);
        Assert.True(Host.RunUntil(() => menu.Obj_FightRush_Loading.activeSelf, 100));
        Assert.False(menu.Obj_Talvodex_logo.activeSelf);
        Image bar = menu.Obj_FightRush_Loading.GetComponent<LoadingGame>().Up;
        Host.Frames(25);
        // Twenty-five frames after the bar appears, it is about half full.
        Assert.InRange(bar.fillAmount, 0.4f, 0.6f);
        Assert.True(Host.RunUntil(() => Play.Scene == 1, 100));
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel", 0));
        Assert.Equal("LevelSence_001", SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData(13, 3)]
    [InlineData(20, 10)]
    public void SavedLevelsWrapOverScenesOneToTen(int level, int scene)
    {
        PlayerPrefs.SetInt("CurrentLevel", level);
        Host.Start(0);
        Assert.True(Host.RunUntil(() => Play.Scene != 0, 300));
        Assert.Equal(scene, Play.Scene);
        Host.Frames(1);
        Assert.Equal("LV:" + level, UIManegerMent.Instance.Text_CurrentLv.text);
    }
}
