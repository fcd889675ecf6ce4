/*
 * Opens the shop from a started level and drives its tabs, pages, item clicks, random hat draw and
 * reset through button clicks and drags. The shop shows nine item slots per page, so hat index 17
 * appears in slot 8 of the second page. Gloves and outfits unlock after a set number of clicks
 * counted as videos. Hats are won through a draw whose price rises after each win. Worn items are
 * kept in the shared PlayerInfo, so the next scene dresses the player again.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    static ShopUI Shop => ShopUI.Instance;
    static ConfigDataObj Config => Scenes.Config;

    static void OpenShop()
    {
        StartLevel();
        Assert.True(Click("Shop"));
    }

    /// <summary>
    /// Child 0 of a slot marks the worn item. Child 2 on hat pages and child 1 on glove and outfit
    /// pages show while an item is locked.
    /// </summary>
    static bool Shown(int item, int child) => Shop.AllNineItems[item].transform.GetChild(child).gameObject.activeSelf;

    static Transform HatParent => PlayerClothesManagerment.Instance.m_HatParent.transform;

    [Fact]
    public void TabsAndPagesTurnByButtonsAndSwipes()
    {
        OpenShop();
        Assert.False(Shop.ShopTypeBtns[0].interactable);
        Assert.True(Shop.Random.activeSelf);
        // The first draw costs 900.
        Assert.Equal("900", Shop.Text_RandomDiamonds.text);
        Assert.Same(Config.HatDatas[8].UISprite, Shop.AllNineItems[8].GetComponent<Image>().sprite);
        Assert.False(Shown(0, 2));
        Assert.True(Shown(1, 2));
        Click("NextPage");
        Assert.Same(Config.HatDatas[17].UISprite, Shop.AllNineItems[8].GetComponent<Image>().sprite);
        Click("NextPage");
        Assert.Equal(1, Shop.CurrentPage);
        GameObject items = Shop.AllNineItems[0].transform.parent.gameObject;
        Host.BeginDrag(items, new Vector2(500, 900));
        // A 150-pixel drag to the right turns back a page, while 50 pixels is too short to turn.
        Host.EndDrag(items, new Vector2(650, 900));
        Assert.Equal(0, Shop.CurrentPage);
        Host.BeginDrag(items, new Vector2(500, 900));
        Host.EndDrag(items, new Vector2(450, 900));
        Assert.Equal(0, Shop.CurrentPage);
        // There is no new BeginDrag, so the end is measured from the start at 500, and 150 pixels
        // to the left turns forward.
        Host.EndDrag(items, new Vector2(350, 900));
        Assert.Equal(1, Shop.CurrentPage);

        Click("Gloves");
        // Switching tab resets to page 0, and all gloves fit on one page.
        Assert.Equal(0, Shop.CurrentPage);
        Assert.Equal(0, Shop.CurrentAllPages);
        Assert.False(Shop.Random.activeSelf);
        Assert.False(Shop.ShopTypeBtns[1].interactable);
        Assert.True(Shop.ShopTypeBtns[0].interactable);
        Assert.True(Shown(6, 1));
        Assert.Equal("0/2", Shop.AllNineItems[6].GetComponent<ShopItemObj>().Text_VideoCount.text);
        Assert.False(Shown(7, 1));
        Click("Outfits");
        Assert.False(Shown(0, 1));
        Assert.Equal("0/3", Shop.AllNineItems[2].GetComponent<ShopItemObj>().Text_VideoCount.text);
        Assert.False(Shown(3, 1));
    }

    [Fact]
    public void AnUnlockedItemIsPutOnAndALockedHatIsNot()
    {
        OpenShop();
        // Hat 1 is locked, so clicking it neither puts it on nor marks it as worn.
        Click("Item1");
        Assert.Equal(-1, Config.PlayerInfo.HatOnIndex);
        Assert.False(Shown(1, 0));
        Click("Item0");
        Assert.Equal(0, Config.PlayerInfo.HatOnIndex);
        Assert.True(Shown(0, 0));
        Host.Frames(1);
        // The hat model appears one frame later as the second child of the hat parent.
        Assert.Equal("Hat0(Clone)", HatParent.GetChild(1).name);
        Click("Outfits");
        Assert.False(Shown(0, 0));
        Click("Item0");
        // Choosing an outfit makes that outfit object the player model.
        Assert.Same(PlayerClothesManagerment.Instance.m_ShoesParent.transform.GetChild(0).gameObject, Player.PlayerModel);
    }

    [Fact]
    public void AGloveAndAnOutfitUnlockAfterTheirVideoCountAndArePutOn()
    {
        OpenShop();
        Click("Gloves");
        Click("Item0");
        // The first click counts one of two videos, the second unlocks the glove without putting
        // it on, and a third puts it on.
        Assert.Equal("1 / 2", Shop.AllNineItems[0].GetComponent<ShopItemObj>().Text_VideoCount.text);
        Assert.True(Config.GlovesDatas[0].Locked);
        Click("Item0");
        Assert.False(Config.GlovesDatas[0].Locked);
        Assert.False(Shown(0, 1));
        Assert.Equal(-1, Config.PlayerInfo.GlovesOnIndex);
        Click("Item0");
        Assert.Equal(0, Config.PlayerInfo.GlovesOnIndex);
        Assert.Equal(new[] { "GloveR0(Clone)", "GloveL0(Clone)" }, PlayerClothesManagerment.Instance.m_GlovesParent.Select(p => p.transform.GetChild(1).name));

        Click("Outfits");
        // Outfit 2 needs three videos, so three clicks unlock it and the fourth puts it on.
        for (int i = 0; i < 4; i++)
        {
            Click("Item2");
        }
        Assert.False(Config.ShoeDatas[2].Locked);
        Assert.Equal(2, Config.PlayerInfo.ShoesOnIndex);
        GameObject outfit = PlayerClothesManagerment.Instance.m_ShoesParent.transform.GetChild(2).gameObject;
        Assert.True(outfit.activeSelf);
        Assert.False(PlayerClothesManagerment.Instance.m_ShoesParent.transform.GetChild(0).gameObject.activeSelf);
        Assert.Same(outfit, Player.PlayerModel);
    }

    [Fact]
    public void TheRandomHatDrawCostsNineHundredThenAThousandAndWinsOneLockedHat()
    {
        OpenShop();
        for (int i = 0; i < 3; i++)
        {
            Click("GetGems");
        }
        // Three GetGems clicks leave 2664 gems. That is enough for draws at 900 and 1000 but not
        // for a third at 1100.
        Assert.Equal("2664", Shop.Diamonds.text);
        Assert.Equal(2664, PlayerPrefs.GetInt("Count_Diamonds"));
        Click("RandomHatDraw");
        Assert.Equal(1764, PlayerPrefs.GetInt("Count_Diamonds"));
        Assert.Equal("1000", Shop.Text_RandomDiamonds.text);
        Assert.False(Scenes.Buttons["Item0"].interactable);
        // Item buttons stay disabled while the draw animates, for up to 200 frames.
        Assert.True(Host.RunUntil(() => Scenes.Buttons["Item0"].interactable, 200));
        int[] won = Enumerable.Range(1, 17).Where(i => !Config.HatDatas[i].Locked).ToArray();
        Assert.Single(won);
        // The first draw, made from page 0, wins a hat with an index from 1 to 8.
        Assert.InRange(won[0], 1, 8);
        Assert.Equal(won[0], Config.PlayerInfo.HatOnIndex);
        Assert.False(Shown(won[0], 2));
        Host.Frames(1);
        Assert.Equal("Hat" + won[0] + "(Clone)", HatParent.GetChild(1).name);

        Click("RandomHatDraw");
        Assert.Equal(764, PlayerPrefs.GetInt("Count_Diamonds"));
        Assert.True(Host.RunUntil(() => Scenes.Buttons["Item0"].interactable, 200));
        Assert.Equal(2, Enumerable.Range(1, 17).Count(i => !Config.HatDatas[i].Locked));
        Click("RandomHatDraw");
        Assert.Equal(764, PlayerPrefs.GetInt("Count_Diamonds"));
        Assert.True(Ui.NotEnoughDiamondsObj.activeSelf);
        Assert.True(Host.RunUntil(() => !Ui.NotEnoughDiamondsObj.activeSelf, 60));
    }

    [Fact]
    public void AShortLastPageHidesItsEmptySlotsAndADrawThereStopsWhenNoHatIsLeftToWin()
    {
        // Removing hat 17 leaves 17 hats, so page 1 holds only eight and slot 8 is hidden.
        Config.HatDatas.RemoveAt(17);
        OpenShop();
        for (int i = 0; i < 4; i++)
        {
            Click("GetGems");
        }
        Click("NextPage");
        Assert.False(Shop.AllNineItems[8].activeSelf);
        Assert.Same(Config.HatDatas[16].UISprite, Shop.AllNineItems[7].GetComponent<Image>().sprite);
        for (int i = 0; i < 2; i++)
        {
            Click("RandomHatDraw");
            Assert.True(Host.RunUntil(() => Scenes.Buttons["Item0"].interactable, 200));
        }
        Assert.False(Config.HatDatas[9].Locked || Config.HatDatas[10].Locked);
        // Four GetGems give 3552 gems. Two draws at 900 and 1000 leave 1652, and the third draw is
        // refused without charge while the price shows 1100.
        Assert.Equal(1652, PlayerPrefs.GetInt("Count_Diamonds"));
        Click("RandomHatDraw");
        Assert.Equal(1652, PlayerPrefs.GetInt("Count_Diamonds"));
        Assert.Equal("1100", Shop.Text_RandomDiamonds.text);
        Click("PreviousPage");
        Assert.True(Shop.AllNineItems[8].activeSelf);
    }

    [Fact]
    public void ResetLocksEverythingClearsTheSavesAndReloadsTheFirstLevel()
    {
        PlayerPrefs.SetInt("CurrentLevel", 5);
        OpenShop();
        Click("GetGems");
        Click("Item0");
        Click("Gloves");
        Click("Item3");
        Click("Item3");
        Click("Reset");
        // Reset restores no hat or gloves worn, outfit 0 and a 900 draw price, and hat 0 stays
        // unlocked.
        Assert.Equal(new[] { -1, -1, 0, 900 }, new[] { Config.PlayerInfo.HatOnIndex, Config.PlayerInfo.GlovesOnIndex, Config.PlayerInfo.ShoesOnIndex, Config.PlayerInfo.RandomHatDiamondNeed });
        Assert.True(Config.GlovesDatas[3].Locked);
        Assert.Equal(0, Config.GlovesDatas[3].CurrentVideoCount);
        Assert.False(Config.HatDatas[0].Locked);
        Assert.Equal(0, PlayerPrefs.GetInt("Count_Diamonds"));
        // The first level reloads within two frames, even though level 5 was saved.
        Host.Frames(2);
        Assert.Equal(1, Play.Scene);
        Assert.Equal("LV:1", Ui.Text_CurrentLv.text);
    }

    [Fact]
    public void TheItemsWornArePutOnAgainInTheNextScene()
    {
        OpenShop();
        Click("Item0");
        Click("Gloves");
        Click("Item1");
        Click("Item1");
        Click("Item1");
        Click("CloseShop");
        UIManegerMent first = Ui;
        Play.Tap();
        // A fresh UI manager marks that the next scene has loaded after the tap.
        Assert.True(Host.RunUntil(() => Ui != first, 1000));
        Host.Frames(1);
        Assert.Equal("Hat0(Clone)", HatParent.GetChild(1).name);
        Assert.Equal("GloveL1(Clone)", PlayerClothesManagerment.Instance.m_GlovesParent[1].transform.GetChild(1).name);
    }
}
