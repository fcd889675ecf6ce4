/*
 * Runs the first level through its pickups and checks the kettlebell count, attack value,
 * diamonds, keys and colour as the player and the UI texts show them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PickupTests : GameTest
{
    /// <summary>
    /// Parses the shown count, so a text that is not a number throws.
    /// </summary>
    static int Count => int.Parse(UIManegerMent.Instance.Text_Count_Hp.text);

    [Fact]
    public void KettlebellsDiamondsKeysAndTheColourGateChangeWhatTheRunShows()
    {
        StartLevel();
        Play.Tap();
        // A red kettlebell by 11 gives count 1 and attack 21 with its pooled effects; then 25
        // brings count 2 and two diamonds, 29 a key, 34 a wrong kettlebell (count 1, attack kept),
        // 39 the green gate and 44 count 2 with attack 22, while the saved diamond total still
        // reads 0.
        Play.RunTo(11);
        Assert.Equal(1, Count);
        Assert.Equal(21, Player.PlayerAttackValue);
        Assert.Contains(PoolController.Instance.AllPoolList[(int)Const.ObjType.PickNum_ADD], p => p.activeSelf);
        Assert.Contains(PoolController.Instance.AllPoolList[(int)Const.ObjType.Particle_kettlebell_red], p => p.activeSelf);
        Assert.False(Scenes.Track["Kettlebell1"]);
        Play.RunTo(25);
        Assert.Equal(2, Count);
        Assert.Equal("2", Ui.Text_Count_Diamonds_Current.text);
        Play.RunTo(29);
        Assert.Equal("1", Ui.Text_KeyNum.text);
        Play.RunTo(34);
        Assert.Equal(1, Count);
        Assert.Equal(21, Player.PlayerAttackValue);
        Play.RunTo(39);
        Assert.Equal(Const.ColorType.green, Player.m_Color);
        Assert.Same(Ui.HeartColorSprites[1], Ui.HeartColorIma.sprite);
        Play.RunTo(44);
        Assert.Equal(2, Count);
        Assert.Equal(22, Player.PlayerAttackValue);
        Assert.Equal("0", Ui.Text_Count_Diamonds.text);
    }

    [Fact]
    public void AWrongKettlebellTakesNeitherTheCountNorTheAttackBelowTheStart()
    {
        StartLevel();
        Play.Tap();
        // Steering right to 4 misses the first kettlebell and takes the wrong one, which leaves
        // the count and attack at their start values 0 and 20.
        Play.SteerTo(4);
        Play.RunTo(18);
        Play.SteerTo(0);
        Play.RunTo(34);
        Assert.Equal(0, Count);
        Assert.Equal(20, Player.PlayerAttackValue);
        Assert.False(Scenes.Track["WrongKettlebell"]);
        Assert.True(Scenes.Track["Kettlebell1"]);
    }
}
