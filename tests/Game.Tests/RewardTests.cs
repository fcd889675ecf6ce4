/*
 * Drives a level to a boss win and checks the reward flow: the win panel's base gem count, the
 * swinging pointer that picks a multiplier, the two claim buttons that save gems and advance the
 * level, the box-level claim, and the strip of boss icons. Win seeds the saved gem total through
 * PlayerPrefs before reaching the boss. Each claim test can then compare the saved total against
 * that seed plus the base of 3 times the multiplier.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RewardTests : GameTest
{
    /// <summary>
    /// Seeds the saved gem total, taps the boss until it reports a win, then waits up to 400 frames
    /// for the given panel. The panel argument lets box levels wait for their own win panel instead
    /// of the normal one.
    /// </summary>
    static void Win(int savedGems, int level = 1, Const.PanelType panel = Const.PanelType.GameWinPanel)
    {
        PlayerPrefs.SetInt("Count_Diamonds", savedGems);
        BossClickBtn fight = ReachBoss(level);
        Assert.True(TapBossUntil(() => fight.Win));
        Assert.True(Host.RunUntil(() => Panel(panel).activeSelf, 400));
    }

    [Fact]
    public void ThePointerSwingsTheMultiplierThroughFourFiveAndSeven()
    {
        Win(0);
        Assert.Equal("3", Ui.Text_Count_WinDiamond.text);
        var seen = new HashSet<string>();
        for (int i = 0; i < 200; i++)
        {
            Host.Frames(1);
            float x = Ui.RandomDiamonds.localPosition.x;
            string times = Ui.Text_GETIT_2.text.Split(' ').Last();
            // The pointer's x picks the multiplier: beyond ±250 it is 5, inside ±50 it is 7, and
            // anything between is 4. For example, x = 100 gives 4, and the doubled label then
            // reads 12.
            Assert.Equal(x < -250 || x > 250 ? "5" : x > -50 && x < 50 ? "7" : "4", times);
            Assert.Equal((3 * int.Parse(times)).ToString(), Ui.Text_Count_WinDiamond2.text);
            seen.Add(times);
        }
        // 200 frames must sweep the pointer through all three zones, so the sorted set is exactly
        // 4, 5 and 7.
        Assert.Equal(new[] { "4", "5", "7" }, seen.OrderBy(s => s));
    }

    [Theory]
    [InlineData("GetIt")]
    [InlineData("GetItDouble")]
    public void AClaimSavesTheGemsTimesItsMultiplierFliesThemAndLoadsTheNextLevel(string button)
    {
        Win(100);
        Host.Frames(30);
        // GetIt always pays the base 3. GetItDouble pays 3 times whatever multiplier the pointer
        // shows after 30 frames, read before the click.
        int times = button == "GetIt" ? 1 : int.Parse(Ui.Text_GETIT_2.text.Split(' ').Last());
        UIManegerMent won = Ui;
        Assert.True(Click(button));
        // A second click must be refused, so one win cannot be claimed twice.
        Assert.False(Click(button));
        Host.Frames(6);
        Assert.Equal(100 + 3 * times, PlayerPrefs.GetInt("Count_Diamonds"));
        Assert.Equal((100 + 3 * times).ToString(), Ui.Text_WinGameDiamond.text);
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
        Transform panel = Panel(Const.PanelType.GameWinPanel).transform;
        // The claim spawns twenty flying gem objects under the win panel.
        Assert.Equal(20, panel.Cast<Transform>().Count(t => t.GetComponent<MoveDiamondsUI>() != null));
        // The first gems reach the sixth child, where they are gone, before the next level loads.
        Assert.True(Host.RunUntil(() => panel.Cast<Transform>().Count(t => t.GetComponent<MoveDiamondsUI>() != null) < 20, 90));
        Assert.Equal(1, Play.Scene);
        Assert.True(Host.RunUntil(() => Play.Scene == 2, 60));
        Host.Frames(1);
        // The next level brings its own UI manager, so the reference saved before the click must
        // differ, while the new one still shows the saved total.
        Assert.NotSame(won, Ui);
        Assert.Equal((100 + 3 * times).ToString(), Ui.Text_Count_Diamonds.text);
        Assert.Equal(Const.BossType.Enemy, Ui.UI_BossType);
    }

    [Fact]
    public void TheBoxWinClaimSavesTheGemsOnceAndLoadsTheNextLevel()
    {
        Win(100, 4, Const.PanelType.GameWinPanel_Box);
        Assert.True(Click("GetItBox"));
        Assert.False(Click("GetItBox"));
        // 103 is the seed of 100 plus the base 3 with no multiplier, and level 4 advances to 5.
        Assert.Equal(103, PlayerPrefs.GetInt("Count_Diamonds"));
        Assert.Equal(5, PlayerPrefs.GetInt("CurrentLevel"));
        // After 95 frames the scene is still 4, and it switches within the next 10 frames, which
        // pins the load delay.
        Host.Frames(95);
        Assert.Equal(4, Play.Scene);
        Assert.True(Host.RunUntil(() => Play.Scene == 5, 10));
    }

    [Theory]
    [InlineData(1, new[] { -1, -1, 0, 1, 3 }, 0)]
    [InlineData(2, new[] { -1, 0, 1, 3, 4 }, 2)]
    [InlineData(12, new[] { 1, 0, 1, 3, 4 }, 4)]
    public void TheLevelStripShowsThePastAndComingBosses(int level, int[] bosses, int linksShown)
    {
        // Each row lists sprite indices for the five strip slots, with -1 meaning no sprite. The
        // first three slots use light sprites and the last two dark ones. At level 1 the two past
        // slots are empty and no link images show, while at level 12 all four links show.
        StartLevel(level);
        Assert.Equal("LV:" + level, Ui.Text_CurrentLv.text);
        for (int i = 0; i < 5; i++)
        {
            Sprite[] sprites = i < 3 ? Ui.Sprtie_Count_LVs_Light : Ui.Sprtie_Count_LVs_Dark;
            Assert.Same(bosses[i] < 0 ? null : sprites[bosses[i]], Ui.Image_Count_LVs[i].sprite);
        }
        Assert.Equal(linksShown, Ui.HideForLevelImg.Count(l => l.activeSelf));
    }
}
