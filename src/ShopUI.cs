/*
 * Runs a three-tab clothes shop that shows hats, gloves or shoes from a shared config object nine
 * at a time, and lets the player equip items, unlock them, or win hats in paid draws. Paging and
 * tab changes set CurrentPage, CurrentAllPages and CurrentShopType first, then SetAllItems redraws
 * the nine slots from those fields. Slot clicks go through ItemBtnOnClick, which turns a slot and
 * page into a data index and either equips the item, counts one more video toward unlocking it, or
 * only moves the highlight. A hat draw runs as a coroutine that calls ItemBtnOnClick many times
 * while the Randoming flag blocks paging, tab switching and new draws.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ShopUI : MonoBehaviour
{
    public Const.ClothesType CurrentShopType;
    public int CurrentPage;
    /// <summary>
    /// Zero-based index of the last page, not a page count: 20 hats give (20 - 1) / 9 = 2, so pages
    /// 0, 1 and 2.
    /// </summary>
    public int CurrentAllPages;
    public static ShopUI Instance;
    public Text Diamonds;
    public Button[] ShopTypeBtns;
    public GameObject[] AllNineItems;
    public ConfigDataObj _ConfigDataObj;
    /// <summary>
    /// Slot clicked last; its first child is the highlight, hidden before another slot is
    /// highlighted, on paging and on a tab change.
    /// </summary>
    private Transform LastBtnTrans;

    /// <summary>
    /// Draw control, shown only on the hat tab, as set by OnEnable and ShopTypeClick.
    /// </summary>
    public GameObject Random;
    public Text Text_RandomDiamonds;

    private void Awake()
    {
        Instance = this;
        // Fills the draw price label at startup; BuyOrWatchVideo refreshes it after each price
        // rise.
        SetRandomHatD_Value();
    }

    public void SetRandomHatD_Value()
    {
        Text_RandomDiamonds.text = _ConfigDataObj.PlayerInfo.RandomHatDiamondNeed.ToString();
    }

    public void ResetShop()
    {
        // Starting at 1 leaves hat 0 unlocked, and the shoe loop below keeps shoe 0 the same way;
        // every glove is relocked. Hat video counts are left untouched.
        for (int i = 1; i < _ConfigDataObj.HatDatas.Count; i++)
        {
            _ConfigDataObj.HatDatas[i].Locked = true;
        }

        for (int i = 0; i < _ConfigDataObj.GlovesDatas.Count; i++)
        {
            _ConfigDataObj.GlovesDatas[i].Locked = true;
            _ConfigDataObj.GlovesDatas[i].CurrentVideoCount = 0;
        }

        for (int i = 1; i < _ConfigDataObj.ShoeDatas.Count; i++)
        {
            _ConfigDataObj.ShoeDatas[i].Locked = true;
            _ConfigDataObj.ShoeDatas[i].CurrentVideoCount = 0;
        }

        // Shoe index 0 stays worn, which is valid because shoe 0 was left unlocked above.
        _ConfigDataObj.PlayerInfo.HatOnIndex = -1;
        _ConfigDataObj.PlayerInfo.GlovesOnIndex = -1;
        _ConfigDataObj.PlayerInfo.ShoesOnIndex = 0;
        _ConfigDataObj.PlayerInfo.RandomHatDiamondNeed = 900;

        // DeleteAll removes every stored key, including the "Count_Diamonds" value that
        // GetDiamonds writes. The scene is then reloaded so the UI is rebuilt from the reset data.
        PlayerPrefs.DeleteAll();
        SceneManager.LoadScene("LevelSence_001");
    }

    private void OnEnable()
    {
        CurrentShopType = Const.ClothesType.Hat;
        CurrentAllPages = (_ConfigDataObj.HatDatas.Count - 1) / 9;
        CurrentPage = 0;
        CloseInteract((int)CurrentShopType);
        // The diamond label is refreshed on each opening, since the count can change while the
        // shop is closed.
        Diamonds.text = UIManegerMent.Instance.GetAllDiamonds().ToString();

        Random.SetActive(true);
        SetAllItems();

        // Closing the shop stops a running draw, so its flag and the item buttons are reset.
        Randoming = false;
        SetItemsInteractable(true);
    }

    public void NextOrPreviousPage(bool Dir)
    {
        // A running draw stays on its page.
        if (Randoming)
        {
            return;
        }

        // Dir true moves forward. The bounds checks clamp the page to 0..CurrentAllPages, so a
        // press at either end only redraws the same page.
        if (Dir)
        {
            if (CurrentPage < CurrentAllPages)
            {
                CurrentPage++;
            }
        }
        else
        {
            if (CurrentPage > 0)
            {
                CurrentPage--;
            }
        }

        SetAllItems();
        // The highlighted slot now shows a different item, so its highlight is hidden.
        // LastBtnTrans is kept, so hiding it again later does no harm.
        if (LastBtnTrans != null)
        {
            LastBtnTrans.GetChild(0).gameObject.SetActive(false);
        }
    }

    public void SetAllItems()
    {
        // The last page can hold fewer than nine items; its empty slots are hidden.
        int ItemCount = CurrentShopType == Const.ClothesType.Hat ? _ConfigDataObj.HatDatas.Count : CurrentShopType == Const.ClothesType.Gloves ? _ConfigDataObj.GlovesDatas.Count : _ConfigDataObj.ShoeDatas.Count;
        for (int i = 0; i < AllNineItems.Length; i++)
        {
            // This maps a slot to a data index, e.g. slot 4 on page 2 is item 22.
            int DataIndex = i + CurrentPage * 9;
            AllNineItems[i].SetActive(DataIndex < ItemCount);
            if (DataIndex >= ItemCount)
            {
                continue;
            }

            switch (CurrentShopType)
            {
                case Const.ClothesType.Hat:
                    // Hats use child 2 as their locked marker and never the video counter in child
                    // 1, because in this class a hat is unlocked only by RandomHat.
                    AllNineItems[i].GetComponent<Image>().sprite = _ConfigDataObj.HatDatas[DataIndex].UISprite;
                    if (_ConfigDataObj.HatDatas[DataIndex].Locked)
                    {
                        AllNineItems[i].transform.GetChild(2).gameObject.SetActive(true);
                        AllNineItems[i].transform.GetChild(1).gameObject.SetActive(false);
                    }
                    else
                    {
                        AllNineItems[i].transform.GetChild(2).gameObject.SetActive(false);
                        AllNineItems[i].transform.GetChild(1).gameObject.SetActive(false);
                    }
                    break;
                case Const.ClothesType.Gloves:
                    AllNineItems[i].GetComponent<Image>().sprite = _ConfigDataObj.GlovesDatas[DataIndex].UISprite;
                    // Gloves at or past RealGlovesNum show no marker even when locked. The counter
                    // reads watched over needed, e.g. "2/5".
                    if (_ConfigDataObj.GlovesDatas[DataIndex].Locked && DataIndex < RealGlovesNum)
                    {
                        AllNineItems[i].transform.GetChild(2).gameObject.SetActive(false);
                        AllNineItems[i].transform.GetChild(1).gameObject.SetActive(true);
                        AllNineItems[i].GetComponent<ShopItemObj>().Text_VideoCount.text = _ConfigDataObj.GlovesDatas[DataIndex].CurrentVideoCount + "/" + _ConfigDataObj.GlovesDatas[DataIndex].VideoCount;
                    }
                    else
                    {
                        AllNineItems[i].transform.GetChild(2).gameObject.SetActive(false);
                        AllNineItems[i].transform.GetChild(1).gameObject.SetActive(false);
                    }
                    break;
                case Const.ClothesType.Shoe:
                    AllNineItems[i].GetComponent<Image>().sprite = _ConfigDataObj.ShoeDatas[DataIndex].UISprite;
                    if (_ConfigDataObj.ShoeDatas[DataIndex].Locked && DataIndex < RealShoesNum)
                    {
                        AllNineItems[i].transform.GetChild(2).gameObject.SetActive(false);
                        AllNineItems[i].transform.GetChild(1).gameObject.SetActive(true);
                        AllNineItems[i].GetComponent<ShopItemObj>().Text_VideoCount.text = _ConfigDataObj.ShoeDatas[DataIndex].CurrentVideoCount + "/" + _ConfigDataObj.ShoeDatas[DataIndex].VideoCount;
                    }
                    else
                    {
                        AllNineItems[i].transform.GetChild(2).gameObject.SetActive(false);
                        AllNineItems[i].transform.GetChild(1).gameObject.SetActive(false);
                    }
                    break;
            }
        }
    }

    public void ShopTypeClick(int Index)
    {
        if (Randoming)
        {
            return;
        }

        CurrentPage = 0;
        // 0 opens hats, 1 gloves, 2 shoes. Any other value only resets the page, leaving the type
        // and the slots as they were.
        switch (Index)
        {
            case 0:
                CurrentAllPages = (_ConfigDataObj.HatDatas.Count - 1) / 9;
                CurrentShopType = Const.ClothesType.Hat;
                SetAllItems();
                Random.SetActive(true);
                break;
            case 1:
                CurrentAllPages = (_ConfigDataObj.GlovesDatas.Count - 1) / 9;
                CurrentShopType = Const.ClothesType.Gloves;
                SetAllItems();
                Random.SetActive(false);
                break;
            case 2:
                CurrentAllPages = (_ConfigDataObj.ShoeDatas.Count - 1) / 9;
                CurrentShopType = Const.ClothesType.Shoe;
                SetAllItems();
                Random.SetActive(false);
                break;
        }
        CloseInteract((int)CurrentShopType);
        if (LastBtnTrans != null)
        {
            LastBtnTrans.GetChild(0).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Disables the tab button at position index and enables the others, so the open tab can't be
    /// clicked again. ShopTypeBtns needs at least three entries, ordered like the enum values cast
    /// here.
    /// </summary>
    private void CloseInteract(int index)
    {
        for (int i = 0; i < 3; i++)
        {
            if (i == index)
            {
                ShopTypeBtns[i].interactable = false;
            }
            else
            {
                ShopTypeBtns[i].interactable = true;
            }
        }
    }

    public void ItemBtnOnClick(int _Index)
    {
        if (LastBtnTrans != null)
        {
            LastBtnTrans.GetChild(0).gameObject.SetActive(false);
        }

        LastBtnTrans = AllNineItems[_Index].transform;
        // Slot plus nine per page gives the data index, e.g. slot 3 on page 1 is item 12.
        Index = _Index + CurrentPage * 9;
        LastBtnTrans.GetChild(0).gameObject.SetActive(true);

        go = AllNineItems[_Index];

        switch (CurrentShopType)
        {
            case Const.ClothesType.Hat:
                // Only an unlocked hat below RealHatNum is worn: HatOnIndex is stored and
                // PlayerClothesManagerment spawns it.
                if (!_ConfigDataObj.HatDatas[Index].Locked && (Index < RealHatNum))
                {
                    _ConfigDataObj.PlayerInfo.HatOnIndex = Index;
                    PlayerClothesManagerment.Instance.InstantiateClothes(CurrentShopType, Index);
                }
                else
                {
                    // During a draw the highlight stays on locked hats, which is how the draw
                    // shows its current slot. Otherwise it is hidden at once.
                    if (!Randoming)
                    {
                        LastBtnTrans.GetChild(0).gameObject.SetActive(false);
                    }
                }
                break;
            case Const.ClothesType.Gloves:
                if (_ConfigDataObj.GlovesDatas[Index].Locked || (Index >= RealGlovesNum))
                {
                    if (!Randoming)
                    {
                        LastBtnTrans.GetChild(0).gameObject.SetActive(false);
                    }
                }


                // Each click on a locked glove counts one more video. With VideoCount 3 and a
                // count of 2, this click makes 3, the counts match, the glove unlocks and its
                // counter is hidden. That click does not equip it; the next click does.
                if (_ConfigDataObj.GlovesDatas[Index].Locked && (Index < RealGlovesNum))
                {
                    _ConfigDataObj.GlovesDatas[Index].CurrentVideoCount += 1;
                    AllNineItems[_Index].GetComponent<ShopItemObj>().Text_VideoCount.text = _ConfigDataObj.GlovesDatas[Index].CurrentVideoCount + " / " + _ConfigDataObj.GlovesDatas[Index].VideoCount;
                    if (_ConfigDataObj.GlovesDatas[Index].CurrentVideoCount == _ConfigDataObj.GlovesDatas[Index].VideoCount)
                    {
                        go.transform.GetChild(1).gameObject.SetActive(false);
                        _ConfigDataObj.GlovesDatas[Index].Locked = false;
                    }
                }
                else
                {
                    // Gloves at or past RealGlovesNum are neither counted nor worn.
                    if((Index < RealGlovesNum))
                    {
                        _ConfigDataObj.PlayerInfo.GlovesOnIndex = Index;
                        PlayerClothesManagerment.Instance.InstantiateClothes(CurrentShopType, Index);
                    }
                }
                break;
            case Const.ClothesType.Shoe:
                if (_ConfigDataObj.ShoeDatas[Index].Locked || (Index >= RealShoesNum))
                {
                    if(!Randoming)
                    {
                        LastBtnTrans.GetChild(0).gameObject.SetActive(false);
                    }
                }
                    

                // Same video counting and equip rules as gloves, applied to shoes.
                if (_ConfigDataObj.ShoeDatas[Index].Locked && (Index < RealShoesNum))
                {
                    _ConfigDataObj.ShoeDatas[Index].CurrentVideoCount += 1;
                    AllNineItems[_Index].GetComponent<ShopItemObj>().Text_VideoCount.text = _ConfigDataObj.ShoeDatas[Index].CurrentVideoCount + " / " + _ConfigDataObj.ShoeDatas[Index].VideoCount;
                    if (_ConfigDataObj.ShoeDatas[Index].CurrentVideoCount == _ConfigDataObj.ShoeDatas[Index].VideoCount)
                    {
                        go.transform.GetChild(1).gameObject.SetActive(false);
                        _ConfigDataObj.ShoeDatas[Index].Locked = false;
                    }
                }
                else
                {
                    if (Index < RealShoesNum)
                    {
                        _ConfigDataObj.PlayerInfo.ShoesOnIndex = Index;
                        PlayerClothesManagerment.Instance.InstantiateClothes(CurrentShopType, Index);
                    }
                }
                break;
        }

        
    }
    /// <summary>
    /// Data indices at or past these limits are never worn. For gloves and shoes they also get no
    /// video counter, and hats past RealHatNum are never drawn.
    /// </summary>
    private int RealHatNum = 11;
    private int RealGlovesNum = 7;
    private int RealShoesNum = 3;

    /// <summary>
    /// Data index and slot object of the last click, set by ItemBtnOnClick and used only inside it.
    /// </summary>
    int Index;
    GameObject go;
    public void BuyOrWatchVideo()
    {
        int NeedDiamonds = _ConfigDataObj.PlayerInfo.RandomHatDiamondNeed;

        // With no slot on this page left to win, or with a draw still running, nothing is drawn or
        // charged.
        bool CanWin = false;
        for (int i = 0; i < AllNineItems.Length; i++)
        {
            CanWin |= CanDrawSlot(i);
        }
        if (!CanWin || Randoming)
        {
            return;
        }

        if (UIManegerMent.Instance.GetAllDiamonds() >= NeedDiamonds)
        {
            switch (CurrentShopType)
            {
                case Const.ClothesType.Hat:
                    SetItemsInteractable(false);

                    // The coroutine is started by name. It runs up to its first wait before the
                    // price change below.
                    StartCoroutine("RandomHat");

                    break;
                default:
                    break;
            }

            // NeedDiamonds was read before this rise, so the old price is charged: a 900 draw
            // costs 900, and the next one costs 1000.
            _ConfigDataObj.PlayerInfo.RandomHatDiamondNeed += 100;
            SetRandomHatD_Value();
            UIManegerMent.Instance.AddOrSubtractDiamonds(-NeedDiamonds, true);
        }
        else
        {
            UIManegerMent.Instance.ShowNotEnough();
        }
    }

    /// <summary>
    /// True while RandomHat runs. It blocks paging, tab changes and new draws, and keeps
    /// ItemBtnOnClick from hiding the highlight on locked hats.
    /// </summary>
    bool Randoming;

    /// <summary>
    /// Only shown slots on the current page whose hat is still locked and below RealHatNum take
    /// part in a draw.
    /// </summary>
    private bool CanDrawSlot(int Slot)
    {
        // Because && short-circuits, a hidden slot, whose data index can lie past the end of
        // HatDatas, is rejected before the list is indexed.
        return AllNineItems[Slot].activeSelf && _ConfigDataObj.HatDatas[Slot + CurrentPage * 9].Locked && Slot + CurrentPage * 9 < RealHatNum;
    }

    /// <summary>
    /// Each slot needs a Button. Turning them off during a draw stops player clicks from moving the
    /// highlight or overwriting Index.
    /// </summary>
    private void SetItemsInteractable(bool interactable)
    {
        for (int i = 0; i < AllNineItems.Length; i++)
        {
            AllNineItems[i].GetComponent<Button>().interactable = interactable;
        }
    }

    public IEnumerator RandomHat()
    {
        
        Randoming = true;
        int Record = 0;
        // The int overload of Range excludes its upper bound, so Value is 53 to 61 and the loop
        // runs 54 to 62 steps.
        int Value = UnityEngine.Random.Range(53, 62);
        // Example: Value 55 with only slots 2 and 5 drawable. The last hit is i = 50 (50 % 9 = 5),
        // so slot 5 wins. Steps on non-drawable slots don't wait, so a draw's length depends on
        // how many hits it makes.
        for (int i = 0; i <= Value; i++)
        {
            // Only slots that CanDrawSlot allows take part; each hit moves the highlight there. The
            // slot of the last hit, kept in Record, is the one that gets unlocked.
            if (CanDrawSlot(i % 9))
            {
                ItemBtnOnClick(i % 9);
                Record = i % 9;
                yield return new WaitForSeconds(0.01f);
            }
        }
        // The page can't change during the draw, because paging and tab clicks return while
        // Randoming is set. So Record plus the page still points at the hat that was highlighted
        // last.
        _ConfigDataObj.HatDatas[Record + CurrentPage * 9].Locked = false;
        AllNineItems[Record].transform.GetChild(2).gameObject.SetActive(false);
        AllNineItems[Record].transform.GetChild(1).gameObject.SetActive(false);
        // This click finds the hat unlocked and below RealHatNum, so it is equipped at once.
        ItemBtnOnClick(Record);
        SetItemsInteractable(true);

        Randoming = false;
        yield return 0;
    }

    public void GetDiamonds()
    {
        int AllDiamonds = UIManegerMent.Instance.GetAllDiamonds();
        // The sum is written straight to the "Count_Diamonds" key. The label is then read back
        // through GetAllDiamonds, and IniUI refreshes the rest of the UI.
        AllDiamonds += 888;
        PlayerPrefs.SetInt("Count_Diamonds", AllDiamonds);
        Diamonds.text = UIManegerMent.Instance.GetAllDiamonds().ToString();
        UIManegerMent.Instance.IniUI();
    }
}
