/*
 * Holds game configuration as a ScriptableObject asset: unlockable hats, gloves and shoes, the
 * player's worn items and stats, and per-level boss settings. Nested serializable classes describe
 * each entry; hats and shoes share ClothesData with a single model, while gloves carry an array of
 * models.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 配置数据：装饰、玩家信息和关卡。数据在 ConfigDataObj.json 里。
/// </summary>
public class ConfigDataObj : ScriptableObject
{
    /// <summary>
    /// Field initializers keep every list and PlayerInfo non-null for a freshly created instance.
    /// </summary>
    public List<ClothesData> HatDatas = new List<ClothesData>();
    public List<GlovesData> GlovesDatas = new List<GlovesData>();
    public List<ClothesData> ShoeDatas = new List<ClothesData>();
    public PlayerInfoData PlayerInfo = new PlayerInfoData();
    public List<LevelData> LevelDatas = new List<LevelData>();

    [Serializable]
    public class ItemData
    {
        public Sprite UISprite;
        public bool Locked;
        public int VideoCount;
        public int CurrentVideoCount;
    }

    [Serializable]
    public class ClothesData : ItemData
    {
        public GameObject Model;
    }

    /// <summary>
    /// 拳套成对：Model[0] 右手，Model[1] 左手。
    /// </summary>
    [Serializable]
    public class GlovesData : ItemData
    {
        public GameObject[] Model;
    }

    [Serializable]
    public class PlayerInfoData
    {
        /// <summary>
        /// -1 表示没有穿戴。
        /// </summary>
        public int HatOnIndex;
        public int GlovesOnIndex;
        public int ShoesOnIndex;
        public int RandomHatDiamondNeed;
        public int PlayerAttackValue;
    }

    [Serializable]
    public class LevelData
    {
        public int BossHp;
        /// <summary>
        /// Const.BossType 的数值。
        /// </summary>
        public int BossType;
        public int NumToCrazy;
    }
}
