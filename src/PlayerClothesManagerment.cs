/*
 * Builds lookup arrays of hats and gloves from ConfigDataObj and of shoes from the shoe parent's
 * children, then equips what PlayerInfo records as worn, where -1 means none. InstantiateClothes
 * swaps one item. Hats and gloves are new instances under their parent, replacing child 1. Shoes
 * are existing children switched on one at a time, and the shown one becomes the player's model.
 */
using UnityEngine;

public class PlayerClothesManagerment : MonoSingleton<PlayerClothesManagerment>
{
    //加载玩家的SaveData，实质化穿戴的装饰

    #region Hat
    [Header("佩戴几号帽子")]
    public int m_HatIndex;

    [Header("所有的帽子")]
    public GameObject[] AllHats;

    [Header("帽子的父节点")]
    public GameObject m_HatParent;
    #endregion Hat

    #region gloves
    [Header("佩戴几号拳套")]
    public int m_GlovesIndex;

    [Header("所有的拳套")]
    public GameObject[] AllGloves_R_L;

    [Header("拳套的父节点")]
    public GameObject[] m_GlovesParent;
    #endregion Gloves

    #region Shoes
    [Header("佩戴几号套装")]
    public int m_ShoesIndex;

    [Header("所有的套装")]
    public GameObject[] AllShoes;

    [Header("套装的父节点")]
    public GameObject m_ShoesParent;
    #endregion Shoes
    public ConfigDataObj configDataObj;
    void Start()
    {

        AllHats = new GameObject[configDataObj.HatDatas.Count];
        for (int i = 0; i < configDataObj.HatDatas.Count; i++)
        {
            AllHats[i] = configDataObj.HatDatas[i].Model;
        }

        // Glove item i takes slots i*2 and i*2+1: item 3 uses 6 and 7, whose models go under glove
        // parents 0 and 1.
        AllGloves_R_L = new GameObject[configDataObj.GlovesDatas.Count * 2];
        for (int i = 0; i < configDataObj.GlovesDatas.Count; i++)
        {
            AllGloves_R_L[i * 2] = configDataObj.GlovesDatas[i].Model[0];
            AllGloves_R_L[i * 2 + 1] = configDataObj.GlovesDatas[i].Model[1];
        }


        // Sized from ShoeDatas but filled from the parent's children, so there must not be more
        // children than ShoeDatas entries.
        AllShoes = new GameObject[configDataObj.ShoeDatas.Count];
        for (int i = 0; i < m_ShoesParent.transform.childCount; i++)
        {
            AllShoes[i] = m_ShoesParent.transform.GetChild(i).gameObject;
        }

        if (configDataObj.PlayerInfo.HatOnIndex != -1)
        {
            InstantiateClothes(Const.ClothesType.Hat, configDataObj.PlayerInfo.HatOnIndex);
        }

        if (configDataObj.PlayerInfo.GlovesOnIndex != -1)
        {
            InstantiateClothes(Const.ClothesType.Gloves, configDataObj.PlayerInfo.GlovesOnIndex);
        }

        if (configDataObj.PlayerInfo.ShoesOnIndex != -1)
        {
            InstantiateClothes(Const.ClothesType.Shoe, configDataObj.PlayerInfo.ShoesOnIndex);
        }
    }

    /// <summary>
    /// 如果hat已经生成，先判断是否是当前穿戴的，再新生成
    /// </summary>
    /// <param name="_clothesType"></param>
    /// <param name="_ItemIndex"></param>
    public void InstantiateClothes(Const.ClothesType _clothesType, int _ItemIndex)
    {
        switch (_clothesType)
        {
            case Const.ClothesType.Hat:
                // Child 0 is kept and only child 1 is replaced; Destroy takes effect at frame end,
                // so the new hat briefly sits at index 2.
                if (m_HatParent.transform.childCount > 1)
                {
                    Destroy(m_HatParent.transform.GetChild(1).gameObject);
                }
                Instantiate(AllHats[_ItemIndex], m_HatParent.transform);
                break;
            case Const.ClothesType.Gloves:
                if (m_GlovesParent[0].transform.childCount > 1)
                {
                    Destroy(m_GlovesParent[0].transform.GetChild(1).gameObject);
                }
                Instantiate(AllGloves_R_L[_ItemIndex * 2], m_GlovesParent[0].transform);
                if (m_GlovesParent[1].transform.childCount > 1)
                {
                    Destroy(m_GlovesParent[1].transform.GetChild(1).gameObject);
                }
                Instantiate(AllGloves_R_L[_ItemIndex * 2 + 1], m_GlovesParent[1].transform);

                break;
            case Const.ClothesType.Shoe:
                // Every shoe child is hidden first, so only the chosen one ends up active.
                for (int i = 0; i < m_ShoesParent.transform.childCount; i++)
                {
                    AllShoes[i].SetActive(false);
                }
                AllShoes[_ItemIndex].SetActive(true);
                MonoSingleton<PlayerControler>.Instance.PlayerModel = AllShoes[_ItemIndex];
                break;
            default:
                break;
        }
    }
}
