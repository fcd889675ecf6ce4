/*
 * Runs the in-level UI of the game: on Start it resets the run counters, fills every label from
 * LanguageManagerment and the level strip from _ConfigDataObj, then spawns the boss prefab picked
 * by the active scene's build index. During play, other code feeds AddOrSubtractHP,
 * AddOrSubtractDiamonds, AddKeys and PickNum; the HP count fills the rage bar and switches
 * PlayerControler to its crazy state. On a loss, LoseGame fades in the lose panel and runs an
 * eight-second clock that ends in NoThanks reloading the level unless ReviveGame stops it first.
 * On a win, RandomGift swings a pointer that sets the reward multiplier, NextLevel or
 * NextLevelDouble bank the reward and advance the level, and LoadNextSecen loads the next scene.
 * Progress and settings are shared through the PlayerPrefs keys Count_Diamonds, CurrentLevel,
 * SoundOnOff, ShakeOnOff and PlayerSetLangu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SceneManagement = UnityEngine.SceneManagement;


/// <summary>
/// UIManegerMent
/// </summary>
public partial class UIManegerMent : MonoSingleton<UIManegerMent>
{
    /// <summary>
    /// 配置文件
    /// </summary>
    public ConfigDataObj _ConfigDataObj;
    /// <summary>
    /// Boss类型
    /// </summary>
    public Const.BossType UI_BossType;
    /// <summary>
    /// Boss
    /// </summary>
    public GameObject[] AllBossPrefab;
    /// <summary>
    /// 全部面板
    /// </summary>
    public GameObject[] AllPanel;
    /// <summary>
    /// 游戏中的按钮
    /// </summary>
    public GameObject[] AllGameingPanelBtn;
    /// <summary>
    /// 游戏中的图片
    /// </summary>
    public GameObject[] AllGameingPanelImg;    
    /// <summary>
    /// 提示开始的物体
    /// </summary>
    public GameObject TipsToStartObj;
    /// <summary>
    /// 开始BossCout
    /// </summary>
    public GameObject CoutStartBossImg;
    /// <summary>
    /// 钻石不足
    /// </summary>
    public GameObject NotEnoughDiamondsObj;
    /// <summary>
    /// 时钟指针
    /// </summary>
    public RectTransform ClockPointer;
    /// <summary>
    /// 摇尾钻石
    /// </summary>
    public RectTransform RandomDiamonds;
    /// <summary>
    /// 领取按钮
    /// </summary>
    public Button[] GetItBtns;
    /// <summary>
    /// 声音开关图片
    /// </summary>
    public Image SoundsOnOffImg;
    /// <summary>
    /// 震动开关图片
    /// </summary>
    public Image ShakeOnOffImg;
    /// <summary>
    /// 血条颜色图片
    /// </summary>
    public Image HeartColorIma;
    /// <summary>
    /// 声音震动的图片
    /// </summary>
    public Sprite[] SoundeAndShakeOnOffSprite;
    /// <summary>
    /// 血条颜色的图片
    /// </summary>
    public Sprite[] HeartColorSprites;
    /// <summary>
    /// 钻石数量文字
    /// </summary>
    public Text Text_Count_Diamonds;
    /// <summary>
    /// 血量数量文字
    /// </summary>
    public Text Text_Count_Hp;
    /// <summary>
    /// 当前获取钻石数量
    /// </summary>
    public Text Text_Count_Diamonds_Current;
    /// <summary>
    /// 失败界面时间文字
    /// </summary>
    public Text Text_Count_Time_Lose;
    /// <summary>
    /// 重复获取钻石的数量
    /// </summary>
    public Text Text_Count_WinDiamond;
    /// <summary>
    /// 获得双倍钻石数量文字
    /// </summary>
    public Text Text_Count_WinDiamond2;
    /// <summary>
    /// 当前关卡水平文字
    /// </summary>
    public Text Text_CurrentLv;
    /// <summary>
    /// 获得的总钻石
    /// </summary>
    public Text Text_WinGameDiamond;
    /// <summary>
    /// 钥匙数量
    /// </summary>
    public Text Text_KeyNum;
    /// <summary>
    /// 第一关到最后一关的图片
    /// </summary>
    public Image[] Image_Count_LVs;
    /// <summary>
    /// 亮图片
    /// </summary>
    public Sprite[] Sprtie_Count_LVs_Light;
    /// <summary>
    /// 暗图片
    /// </summary>
    public Sprite[] Sprtie_Count_LVs_Dark;
   
    /// <summary>
    /// 前俩关卡必须隐藏的UI
    /// </summary>
    public GameObject[] HideForLevelImg;

    /// <summary>
    /// The texts below are rewritten from LanguageManagerment each time IniUI runs, which is how
    /// ChangeLanguage relabels the open screen.
    /// </summary>
    [Header("全部需要多语言的文本")]
    /// <summary>
    /// 怒气文本
    /// </summary>
    public Text Text_RAGE;
    /// <summary>
    /// 获取文本
    /// </summary>
    public Text Text_SHOP;
    /// <summary>
    /// 挑战失败
    /// </summary>
    public Text Text_LOSE;
    /// <summary>
    /// 复活Button文本
    /// </summary>
    public Text Text_REVIVAL;
    /// <summary>
    /// 多谢按钮文本
    /// </summary>
    public Text Text_NOTHANKS;
    /// <summary>
    /// 获胜！文本
    /// </summary>
    public Text Text_VICTORY;
    /// <summary>
    /// 领取GETIT文本1
    /// </summary>
    public Text Text_GETIT_2;
    /// <summary>
    /// 领取GETIT文本2
    /// </summary>
    public Text Text_GETIT_1;
    /// <summary>
    /// 快速点击
    /// </summary>
    public Text Text_QUICKCLICK;
    /// <summary>
    /// 帽子
    /// </summary>
    public Text Text_HAT;
    /// <summary>
    /// 手套
    /// </summary>
    public Text Text_GlOVE;
    /// <summary>
    /// 鞋子
    /// </summary>
    public Text Text_SHOE;
    /// <summary>
    /// 领取钻石文本
    /// </summary>
    public Text Text_GETGEMS;
    /// <summary>
    /// 设置文本
    /// </summary>
    public Text Text_Settings;
    /// <summary>
    /// 商店面板文本
    /// </summary>
    public Text Text_SHOPPanel;
    /// <summary>
    /// 随机
    /// </summary>
    public Text Text_RANDOMHAT;
    /// <summary>
    /// 钻石不足文本
    /// </summary>
    public Text Text_NotEnoughDiamonds;
    /// <summary>
    /// 随机1
    /// </summary>
    public Text Text_RandomHat;

    /// <summary>
    /// 怒气的图片
    /// </summary>
    [Header("——————————")]
    public Image CrazyFillImg;
    /// <summary>
    /// 角色数量
    /// </summary>
    [HideInInspector]
    public int m_Count_Hp = 0;

    /// <summary>
    /// 随机拳套需要钻石数
    /// </summary>
    [Header("随机拳套需要钻石数")]
    public int m_ConsumeDiamonds;

   

    /// <summary>
    /// 随机钻石指针移动速度
    /// </summary>
    [Header("随机钻石指针移动速度")]
    public float PointMoveSpeed;

    /// <summary>
    /// 钻石预制体
    /// </summary>
    [Header("钻石预制体")]
    public GameObject DiamondsPreObj;

    /// <summary>
    /// 生成钻石移动速度
    /// </summary>
    [Header("生成钻石移动速度")]
    public float DiamondsPreMoveSpeed;

    /// <summary>
    /// 第一个领取按钮
    /// </summary>
    public GameObject GetItBtn2;
    /// <summary>
    /// 第二个领取按钮
    /// </summary>
    public GameObject GetItBtn1;
   
    /// <summary>
    /// 怒气的比
    /// </summary>
    float CrazyFillPercent;
    /// <summary>
    /// 钻石数量
    /// </summary>
    int NumForCountDiamons;
    /// <summary>
    /// 时间
    /// </summary>
    [HideInInspector]
    public float m_CrazyTime_UI;
    /// <summary>
    /// 铁球数量
    /// </summary>
    [HideInInspector]
    public int m_KettlebellNumToCrazy_UI;
    /// <summary>
    /// 速度
    /// </summary>
    [HideInInspector]
    public float m_Speed_z;


    /// <summary>
    /// 钻石数量
    /// </summary>
    [HideInInspector]
    public int CurrentDiamonsNum;

    /// <summary>
    /// 钥匙数量
    /// </summary>
    [HideInInspector]
    public int KeysNumValue;

    /// <summary>
    /// Multiplier applied to CurrentDiamonsNum when the win reward is banked: IniUI sets it to 1,
    /// RandomGift sets 4, 5 or 7 from the pointer position, and NextLevel puts it back to 1.
    /// </summary>
    int DimondsTimes;

    /// <summary>
    /// Loop flag for RandomGift: NextLevelDouble sets it to stop the swinging pointer, and
    /// NextLevelCallBack clears it after banking.
    /// </summary>
    bool GetGems;

    /// <summary>
    /// Incremented by ReviveGame once for each revive taken during a boss fight.
    /// </summary>
    [HideInInspector]
    public int BossReviveAttackAdded;


    /// <summary>
    /// 震动
    /// </summary>
    [HideInInspector]
    public bool Shake = true;

    /// <summary>
    /// Latch so CheckKettlebellNumForCrazy calls ChangeToCrazy only on the first time the count
    /// reaches the threshold; nothing in this class clears it.
    /// </summary>
    bool CrazyIsChanged;

    /// <summary>
    /// 语言选择
    /// </summary>
    public Dropdown LanguageDropdown;
    /// <summary>
    /// Keeps the MonoSingleton base Awake so its own setup still runs before Start.
    /// </summary>
    protected override void Awake()
    {
        // Must stay the first call here, before any other Awake logic is added.
        base.Awake();
         
    }

    // Start is called before the first frame update
    void Start()
    {
        // IniUI runs before CreateBoss; both read the level from _ConfigDataObj, IniUI through
        // PlayerPrefs and CreateBoss through the scene index.
        IniUI();
        CreateBoss();
    }

    /// <summary>
    /// 创建Boss
    /// </summary>
    public void CreateBoss()
    {
        // Build index 0 is not a level, so scene n plays LevelDatas[n - 1]; for example scene 3
        // reads LevelDatas[2]. Running this in the scene at index 0 gives -1 and the lookup
        // throws.
        int CurrentLevel = SceneManagement.SceneManager.GetActiveScene().buildIndex - 1;

        // The config stores the boss as a plain int, converted here to the enum.
        UI_BossType = GetBossTypeByConfigData(_ConfigDataObj.LevelDatas[CurrentLevel].BossType);

        // The enum value doubles as the index into AllBossPrefab, so the prefab array must follow
        // the order of Const.BossType.
        Instantiate(AllBossPrefab[(int)UI_BossType]);
    }   
    /// <summary>
    /// 配置里的Boss类型数值转成枚举
    /// </summary>
    public Const.BossType GetBossTypeByConfigData(int bossType)
    {
        // Plain cast with no range check; an unlisted number passes through unchanged and then
        // indexes AllBossPrefab directly in CreateBoss.
        return (Const.BossType)bossType;
    }
    /// <summary>
    /// 初始化UI
    /// </summary>
    public void IniUI()
    {
        // Keys, HP and this run's diamonds start from zero on every call, including calls made by
        // ChangeLanguage in the middle of a run.
        KeysNumValue = 0;
        Text_KeyNum.text = "0";

        m_Count_Hp = 0;
        Text_Count_Hp.text = "0";

        // The reward stays x1 until RandomGift moves the pointer into a zone.
        DimondsTimes = 1;

        // Unlike the run counters, this is the persisted total, read back from PlayerPrefs.
        Text_Count_Diamonds.text = GetAllDiamonds().ToString();//持有钻石数量

        Text_Count_Diamonds_Current.text = "0";

        // Enables the in-play panel; the other panels keep whatever state they already have.
        AllPanel[(int)Const.PanelType.GameingPanel].SetActive(true);


        Text_RAGE.text = LanguageManagerment.Rage;

        Text_SHOP.text = LanguageManagerment.Shop;

        Text_LOSE.text = LanguageManagerment.ChallengeLose;

        Text_REVIVAL.text = LanguageManagerment.Revival;

        Text_NOTHANKS.text = LanguageManagerment.NOThanks;

        Text_VICTORY.text = LanguageManagerment.Victory;

        // The doubling button shows "?" until RandomGift writes the multiplier the pointer
        // currently sits on.
        Text_GETIT_2.text = LanguageManagerment.GetIt + " X " + "?";

        Text_GETIT_1.text = LanguageManagerment.GetIt + " X " + "1";

        Text_HAT.text = LanguageManagerment.Hat;

        Text_GlOVE.text = LanguageManagerment.Glove;

        Text_SHOE.text = LanguageManagerment.Shoes;

        Text_GETGEMS.text = LanguageManagerment.GetGems;

        Text_Settings.text = LanguageManagerment.Settings;

        Text_SHOPPanel.text = LanguageManagerment.Shop;

        Text_RANDOMHAT.text = LanguageManagerment.RanDom;

        Text_NotEnoughDiamonds.text = LanguageManagerment.NotEnough;

        Text_RandomHat.text = LanguageManagerment.RanDom;

        // The win panel starts from the persisted total; ShowWin and GetDiamonds overwrite it
        // later.
        Text_WinGameDiamond.text = GetAllDiamonds().ToString();
        SetTextValue();
        // Copies the rage settings from PlayerControler, so that singleton must already be set up
        // when Start runs.
        m_CrazyTime_UI = MonoSingleton<PlayerControler>.Instance.CrazyTime;
        m_KettlebellNumToCrazy_UI = MonoSingleton<PlayerControler>.Instance.KettlebellNumToCrazy;
        CurrentDiamonsNum = 0;
        // The bar starts empty; CheckKettlebellNumForCrazy fills it as the HP count rises.
        CrazyFillImg.fillAmount = 0;

        // Restores the saved language choice, defaulting to index 0 when none was saved.
        LanguageDropdown.value = PlayerPrefs.GetInt("PlayerSetLangu", 0);
    }
    /// <summary>
    /// 增加钥匙
    /// </summary>
    /// <param name="value"></param>
    public void AddKeys(int value)
    {
        // No bound is applied, so a negative value lowers the count below zero.
        KeysNumValue += value;

        Text_KeyNum.text = KeysNumValue.ToString();
    }
    /// <summary>
    /// 设置文本数值
    /// </summary>
    public void SetTextValue()
    {

        // The persisted level starts at 1 and grows without limit; NextLevel and NextLevelCallBack
        // add one per win.
        int CurrentLevel = PlayerPrefs.GetInt("CurrentLevel", 1);


        int LevelIndex = 0;

        // Level 1 hides every HideForLevelImg entry and level 2 hides all but the last two. From
        // level 3 on, nothing here hides or re-enables them.
        if (CurrentLevel == 1)
        {
            for (int ii = 0; ii < HideForLevelImg.Length; ii++)
            {
                HideForLevelImg[ii].SetActive(false);
            }
        }
        else if(CurrentLevel == 2)
        {
            for (int ii = 0; ii < HideForLevelImg.Length - 2; ii++)
            {
                HideForLevelImg[ii].SetActive(false);
            }
        }

        // Slot i shows level CurrentLevel - 3 + i, wrapped onto the ten config entries. Example at
        // level 12: slot 0 gives 9 % 10 = 9, and slot 2 gives 11 % 10 = 1, which is LevelDatas[1],
        // the same entry scene 2 plays. Slot 2 is therefore the current level.
        for (int i = 0; i < Image_Count_LVs.Length; i++)
        {
            LevelIndex = CurrentLevel - 3 + i;
            // C# % keeps the sign, so at levels 1 and 2 the first slots stay negative (1 - 3 + 0 =
            // -2) and are skipped by the check below, keeping their previous sprite.
            LevelIndex %= 10;
            if (LevelIndex >= 0)
            {
                // Slots 0 to 2, the two past levels and the current one, get light sprites; later
                // slots get dark ones.
                if (i < 3)
                {
                    // Boss types 0 to 4 pick the sprite with the same index, so each sprite array
                    // needs five entries. Other values leave the slot unchanged.
                    switch (_ConfigDataObj.LevelDatas[LevelIndex].BossType)
                    {

                        case 0:
                            Image_Count_LVs[i].sprite = Sprtie_Count_LVs_Light[0];
                            break;
                        case 1:
                            Image_Count_LVs[i].sprite = Sprtie_Count_LVs_Light[1];
                            break;
                        case 2:
                            Image_Count_LVs[i].sprite = Sprtie_Count_LVs_Light[2];
                            break;
                        case 3:
                            Image_Count_LVs[i].sprite = Sprtie_Count_LVs_Light[3];
                            break;
                        case 4:
                            Image_Count_LVs[i].sprite = Sprtie_Count_LVs_Light[4];
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // Same mapping as above, but into the dark sprite set for upcoming levels.
                    switch (_ConfigDataObj.LevelDatas[LevelIndex].BossType)
                    {
                        
                        case 0:
                            Image_Count_LVs[i].sprite = Sprtie_Count_LVs_Dark[0];
                            break;
                        case 1:
                            Image_Count_LVs[i].sprite = Sprtie_Count_LVs_Dark[1];
                            break;
                        case 2:
                            Image_Count_LVs[i].sprite = Sprtie_Count_LVs_Dark[2];
                            break;
                        case 3:
                            Image_Count_LVs[i].sprite = Sprtie_Count_LVs_Dark[3];
                            break;
                        case 4:
                            Image_Count_LVs[i].sprite = Sprtie_Count_LVs_Dark[4];
                            break;
                        default:
                            break;
                    }
                }
            }
        }


        Text_CurrentLv.text = "LV:" + CurrentLevel;
    }

    /// <summary>
    /// 获取钻石的数量
    /// </summary>
    public int GetAllDiamonds()
    {
        // Persisted diamond total, which is 0 when nothing has been saved yet.
        return PlayerPrefs.GetInt("Count_Diamonds", 0);
    }

    /// <summary>
    /// 增加或者减去钻石
    /// </summary>
    public void AddOrSubtractDiamonds(int Count, bool shop = false)
    {
        // The shop path writes the persisted total at once and updates the shop label if a ShopUI
        // exists. The other path only adds to this run's count, which is banked later by
        // NextLevel. Neither path checks for going below zero; RandomGlove checks before it
        // spends.
        if (shop)
        {
            int i = GetAllDiamonds() + Count;

            PlayerPrefs.SetInt("Count_Diamonds", i);

            if (ShopUI.Instance != null)
            {
                ShopUI.Instance.Diamonds.text = i.ToString();
            }
            Text_Count_Diamonds.text = i.ToString();
        }
        else
        {
            // Example: picking up 3 diamonds twice leaves CurrentDiamonsNum at 6, shown on the
            // in-play label only.
            CurrentDiamonsNum += Count;
            Text_Count_Diamonds_Current.text = CurrentDiamonsNum.ToString();
        }
    }

    /// <summary>
    /// 检查怒气
    /// </summary>
    public void CheckKettlebellNumForCrazy()
    {
        // Fill is count / threshold, for example 3 / 10 = 0.3. The float cast keeps it from
        // truncating to 0.
        CrazyFillPercent = (float)m_Count_Hp / MonoSingleton<PlayerControler>.Instance.KettlebellNumToCrazy;

        // The fill value is not clamped, so a count above the threshold gives a value above 1.
        CrazyFillImg.fillAmount = CrazyFillPercent;

        // The trigger compares against the copy taken in IniUI, while the fill above uses the live
        // PlayerControler value. The test is equality, so only a count that lands exactly on the
        // threshold switches to crazy.
        if (m_Count_Hp == m_KettlebellNumToCrazy_UI)
        {
            if (!CrazyIsChanged)
            {
                MonoSingleton<PlayerControler>.Instance.ChangeToCrazy();
                CrazyIsChanged = true;
            }
        }
    }

    /// <summary>
    /// 增加或者减去生命
    /// </summary>
    public void AddOrSubtractHP(int Count)
    {
        // Floors the count at 0. For example 2 + (-5) gives 0, not -3.
        m_Count_Hp = Mathf.Clamp(m_Count_Hp + Count, 0, 9999999);
        Text_Count_Hp.text = m_Count_Hp.ToString();

        // Every change to the HP count goes through here, so the rage bar stays in step with the
        // count.
        CheckKettlebellNumForCrazy();
    }

    /// <summary>
    /// 拾取数字
    /// </summary>
    /// <param name="picknum"></param>
    public void PickNum(bool picknum = true)
    {
        // A pickup always spawns the plus effect. A loss spawns the minus effect only in the God
        // or Crazy states, and in Crazy it also ends the crazy state. Any other state spawns
        // nothing.
        if (picknum)
        {
            MonoSingleton<PoolController>.Instance.InstantiateObj(Const.ObjType.PickNum_ADD, Vector3.up);

        }
        else
        {
            if (MonoSingleton<PlayerControler>.Instance.m_God == PlayerControler.PlayerIsGod.God)
            {
                MonoSingleton<PoolController>.Instance.InstantiateObj(Const.ObjType.PickNum_SUB, Vector3.up);
            }
            else if (MonoSingleton<PlayerControler>.Instance.m_God == PlayerControler.PlayerIsGod.Crazy)
            {
                MonoSingleton<PoolController>.Instance.InstantiateObj(Const.ObjType.PickNum_SUB, Vector3.up);

                MonoSingleton<PlayerControler>.Instance.StopCrazyState();
            }
        }
    }

    /// <summary>
    /// 关闭触屏控制
    /// </summary>
    public void StopTouchController()
    {
        // Turns off only the touch-control button; the rest of the in-play panel stays as it is.
        GetGameingBtn(Const.BtnType.TouchControlBtn).SetActive(false);
    }

    /// <summary>
    /// 获取面板
    /// </summary>
    public GameObject GetPanel(Const.PanelType panelType)
    {
        // The enum value is the index, so AllPanel must follow the order of Const.PanelType.
        return AllPanel[(int)panelType];
    }

    /// <summary>
    /// 获取游戏中的按钮
    /// </summary>
    /// <param name="btnType"></param>
    /// <returns></returns>
    public GameObject GetGameingBtn(Const.BtnType btnType)
    {
        // Same rule as for panels: AllGameingPanelBtn must follow the order of Const.BtnType.
        return AllGameingPanelBtn[(int)btnType];
    }
   
    /// <summary>
    /// 开始Boss 321
    /// </summary>
    public void StartCountTimeForBoss()
    {
        // Started by name, so the coroutine can also be stopped by name.
        StartCoroutine("Count321ForBoss");
    }

    /// <summary>
    /// 开始Boss 321
    /// </summary>
    public IEnumerator Count321ForBoss()
    {
        // Timeline: after 1 s, show the attack button and the count image and ring the bell; after
        // 0.8 s more, hide the image and hand off to the boss's own countdown.
        yield return new WaitForSeconds(1);

        GetGameingBtn(Const.BtnType.QuickClickAttackBtn).SetActive(true);

        CoutStartBossImg.SetActive(true);

        MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.Countdown_bell_02);

        yield return new WaitForSeconds(0.8f);

        CoutStartBossImg.SetActive(false);

        // Only the Car and Box bosses get a stage countdown here; other boss types go on with
        // none.
        if(UI_BossType == Const.BossType.Car)
        {
            //根据Boss来选择该舞台的 321倒计时
            BossClickBtn.Instance.CarCountTimeObj.SetActive(true);
        }
        else if(UI_BossType == Const.BossType.Box)
        {
            BossClickBtn.Instance.BoxCountTimeObj.SetActive(true);
        }




        yield return 0;
    }

    /// <summary>
    /// 关闭商店面板
    /// </summary>
    public void CloseShopPanel(bool open)
    {
        // The flag means open: true shows the shop panel and false hides it, despite the method
        // name.
        if (open)
        {
            GetPanel(Const.PanelType.ShopPanel).SetActive(true);
        }
        else
        {
            GetPanel(Const.PanelType.ShopPanel).SetActive(false);
        }
    }

    /// <summary>
    /// 打开设置面板
    /// </summary>
    public void OpenSettingsClick(bool Open)
    {
        // The flag is inverted here: true hides the settings panel and false shows it.
        if (Open)
        {
            GetPanel(Const.PanelType.SettingPanel).SetActive(false);
        }
        else
        {
            GetPanel(Const.PanelType.SettingPanel).SetActive(true);
        }
    }


    /// <summary>
    /// 设置音效
    /// </summary>
    public void SetSound()
    {
        // SoundOnOff 0, also the value when unset, means sound on, with sprite 0. A stored 1 means
        // off, with sprite 1. Any other stored value changes nothing.
        if (PlayerPrefs.GetInt("SoundOnOff", 0) == 0)
        {
            MonoSingleton<AudioController>.Instance.PlaySound();

            SoundsOnOffImg.sprite = SoundeAndShakeOnOffSprite[0];
        }
        else if (PlayerPrefs.GetInt("SoundOnOff", 1) == 1)
        {
            MonoSingleton<AudioController>.Instance.StopSound();

            SoundsOnOffImg.sprite = SoundeAndShakeOnOffSprite[1];
        }
    }
    /// <summary>
    /// 设置音效点击
    /// </summary>
    public void SetSoundClick()
    {
        // Flips the stored flag, then SetSound applies it to the audio and the icon.
        if (PlayerPrefs.GetInt("SoundOnOff", 0) == 0)
        {
            PlayerPrefs.SetInt("SoundOnOff", 1);
        }
        else
        {
            PlayerPrefs.SetInt("SoundOnOff", 0);
        }
        SetSound();
    }

    /// <summary>
    /// 设置震动
    /// </summary>
    public void SetShake()
    {
        // ShakeOnOff 0, also the value when unset, means shake on with sprite 2; any other value
        // means off with sprite 3. The result is kept in the public Shake field.
        if (PlayerPrefs.GetInt("ShakeOnOff", 0) == 0)
        {
            Shake = true;
            ShakeOnOffImg.sprite = SoundeAndShakeOnOffSprite[2];
        }
        else
        {
            Shake = false;
            ShakeOnOffImg.sprite = SoundeAndShakeOnOffSprite[3];
        }

    }

    /// <summary>
    /// 设置震动点击
    /// </summary>
    public void SetShakeClick()
    {
        // Flips the stored flag, then SetShake applies it.
        if (PlayerPrefs.GetInt("ShakeOnOff", 0) == 0)
        {
            PlayerPrefs.SetInt("ShakeOnOff", 1);
        }
        else
        {
            PlayerPrefs.SetInt("ShakeOnOff", 0);
        }
        SetShake();
    }
    /// <summary>
    /// 显示失败界面
    /// </summary>
    internal void ShowLosePanel()
    {
        // Started by name so ReviveGame can stop it by name.
        StartCoroutine("LoseGame");

        GetGameingBtn(Const.BtnType.QuickClickAttackBtn).SetActive(false);

        // The lose panel is made transparent at once, so the coroutine's fade starts from clear.
        AllPanel[(int)Const.PanelType.GameLosePanel].GetComponent<Image>().color = new Color(0, 0, 0, 0);
    }
    /// <summary>
    /// 失败
    /// </summary>
    /// <returns></returns>
    IEnumerator LoseGame()
    {
        // Label sequence: "8" at the start, then "7" down to "1", one per second inside the loop,
        // then "0".
        Text_Count_Time_Lose.text = "8";

        // x and y are written as the z and w parts of the clock hand's rotation. Each second the
        // pair steps to the next preset, and the hand finally resets to (0, 0, 0, 1).
        float x = 0.4f;
        float y = -0.9f;
        int i = 7;
        // The boss panel is hidden only after this one-second pause.
        yield return new WaitForSeconds(1);
        float fade = 0;
        GetPanel(Const.PanelType.BossPanel).SetActive(false);
        AllPanel[(int)Const.PanelType.GameLosePanel].SetActive(true);

        Image image = AllPanel[(int)Const.PanelType.GameLosePanel].GetComponent<Image>();
        image.color = new Color(0, 0, 0, 0);
        // Alpha rises by 2 per second, so the fade takes about half a second. The loop ends once
        // alpha reaches 1.
        while (image.color.a < 1)
        {
            fade += Time.deltaTime * 2;
            image.color = new Color(0, 0, 0, fade);
            yield return 0;
        }

        Debug.LogError("开始倒计时");

        // Trace: with i = 7 the hand gets (0.4, -0.9), i becomes 6 and the label shows "7". With i
        // = 1 the hand gets (0.4, 0.9), i becomes 0 and the label shows "1". That makes seven
        // one-second ticks.
        while (i != 0)
        {
            ClockPointer.localRotation = new Quaternion(0, 0, x, y);


            if (--i == 6)
            {
                x = 0.7f; y = -0.7f;

            }

            if (i == 5)
            {
                x = 0.9f; y = -0.4f;
            }

            if (i == 4)
            {
                x = 1; y = 0;
            }

            if (i == 3)
            {
                x = 0.9f; y = 0.4f;
            }

            if (i == 2)
            {
                x = 0.7f; y = 0.7f;

            }
            if (i == 1)
            {
                x = 0.4f; y = 0.9f;

            }

            // The (0, 1) pair set here is never applied by the loop, which exits next; the reset
            // below gives the same rotation.
            if (i == 0)
            {
                x = 0.0f; y = 1f;
            }


            Text_Count_Time_Lose.text = (i + 1).ToString();
            yield return new WaitForSeconds(1);
        }

        Text_Count_Time_Lose.text = "0";


        ClockPointer.localRotation = new Quaternion(0, 0, 0, 1);

        yield return new WaitForSeconds(1);
        // Running out the clock counts as declining the revive: NoThanks reloads the level.
        NoThanks();
        yield return 0;
    }
    /// <summary>
    /// 胜利界面
    /// </summary>
    public void ShowWin()
    {
        GetPanel(Const.PanelType.BossPanel).SetActive(false);

        // The Box boss uses its own win panel and skips the gift pointer. This method neither sets
        // the Win state nor starts RandomGift for that boss.
        if(UI_BossType == Const.BossType.Box)
        {
            GetPanel(Const.PanelType.GameWinPanel_Box).SetActive(true);
        }
        else
        {
            GetPanel(Const.PanelType.GameWinPanel).SetActive(true);
            Text_Count_WinDiamond.text = CurrentDiamonsNum.ToString();
            Text_Count_WinDiamond2.text = "???";
            Text_WinGameDiamond.text = GetAllDiamonds().ToString();

            MonoSingleton<PlayerControler>.Instance.m_gameState = PlayerControler.GameState.Win;

            // Snapshot of the total before this win; GetDiamonds adds the reward to it for
            // display.
            NumForCountDiamons = GetAllDiamonds();
            StartCoroutine("RandomGift");
        }   
    }
    /// <summary>
    /// 摇尾领取
    /// </summary>
    /// <returns></returns>
    public IEnumerator RandomGift()
    {
        // The pointer sweeps between -320 and 320 at PointMoveSpeed units per second, reversing at
        // each end. It runs every frame until GetGems is set.
        bool Left = true;
        float _xGift = 0;
        while (!GetGems)
        {
            if (Left)
            {
                if (_xGift > -320)
                {
                    _xGift -= Time.deltaTime * PointMoveSpeed;
                    RandomDiamonds.localPosition = new Vector3(_xGift, 0, 0);
                }
                else
                {
                    Left = false;
                }
            }
            else
            {
                if (_xGift < 320)
                {
                    _xGift += Time.deltaTime * PointMoveSpeed;
                    RandomDiamonds.localPosition = new Vector3(_xGift, 0, 0);
                }
                else
                {
                    Left = true;
                }
            }

            //判断翻倍的数字
            if (_xGift < -250)
            {
                Text_GETIT_2.text = LanguageManagerment.GetIt + " X " + "5";

                Text_Count_WinDiamond2.text = (CurrentDiamonsNum * 5).ToString();
                DimondsTimes = 5;
            }
            else if (_xGift >= -250 && _xGift <= -50)
            {
                Text_GETIT_2.text = LanguageManagerment.GetIt + " X " + "4";

                Text_Count_WinDiamond2.text = (CurrentDiamonsNum * 4).ToString();

                DimondsTimes = 4;
            }
            else if (_xGift > -50 && _xGift < 50)
            {
                Text_GETIT_2.text = LanguageManagerment.GetIt + " X " + "7";

                Text_Count_WinDiamond2.text = (CurrentDiamonsNum * 7).ToString();
                DimondsTimes = 7;
            }
            else if (_xGift >= 50 && _xGift <= 250)
            {
                Text_GETIT_2.text = LanguageManagerment.GetIt + " X " + "4";

                Text_Count_WinDiamond2.text = (CurrentDiamonsNum * 4).ToString();

                DimondsTimes = 4;
            }
            else if (_xGift > 250)
            {
                Text_GETIT_2.text = LanguageManagerment.GetIt + " X " + "5";

                Text_Count_WinDiamond2.text = (CurrentDiamonsNum * 5).ToString();

                DimondsTimes = 5;
            }
            yield return 0;
        }
        yield return 0;
    }


    /// <summary>
    /// 复活
    /// </summary>
    public void ReviveGame()
    {
        // Resets the label for the next loss.
        Text_Count_Time_Lose.text = "8";
        // Stops the countdown so it does not reach NoThanks.
        StopCoroutine("LoseGame");
        Debug.LogError(MonoSingleton<PlayerControler>.Instance.m_gameState);
        //boss战
        if(MonoSingleton<PlayerControler>.Instance.m_gameState == PlayerControler.GameState.FightBoss)
        {
            GetGameingBtn(Const.BtnType.QuickClickAttackBtn).SetActive(true);
            GetPanel(Const.PanelType.GameLosePanel).SetActive(false);
            MonoSingleton<PlayerControler>.Instance.SetNextAni(PlayerControler.PlayerAniState.MainChar_Revive);
            BossReviveAttackAdded++;
            //特殊Boss复活点设置
            if(UI_BossType == Const.BossType.CoundPower)
            {
                MonoSingleton<CameraControler>.Instance.GameState_Camera = PlayerControler.GameState.Boss;
                MonoSingleton<CameraControler>.Instance.CountPowerLastCameraAni = false;
                MonoSingleton<CameraControler>.Instance.CountNumLightStart = false;
                CountPowerObj.Instance.IniCountPowerObj();
            }
        }
        else
        {
            // A revive outside a boss fight returns to Ready in the God state with the game
            // stopped; the start tip is shown so the player starts again.
            MonoSingleton<PlayerControler>.Instance.m_God = PlayerControler.PlayerIsGod.God;

            MonoSingleton<CameraControler>.Instance.GameState_Camera = PlayerControler.GameState.Ready;

            MonoSingleton<PlayerControler>.Instance.m_gameState = PlayerControler.GameState.Ready;

            MonoSingleton<PlayerControler>.Instance.m_gameRun = false;

            TipsToStartObj.SetActive(true);

            GetPanel(Const.PanelType.GameLosePanel).SetActive(false);

            GetPanel(Const.PanelType.GameingPanel).SetActive(true);

            MonoSingleton<CameraControler>.Instance.ShakeOnDisable();

            MonoSingleton<PlayerControler>.Instance.SetNextAni(PlayerControler.PlayerAniState.MainChar_Revive);
        }     
    }
    /// <summary>
    /// 多谢
    /// </summary>
    public void NoThanks()
    {
        Debug.LogError("Restart");

        GetPanel(Const.PanelType.GameLosePanel).SetActive(false);

        // NoThanks leaves CurrentLevel unchanged, so the same level reloads.
        int CurrentLevel = PlayerPrefs.GetInt("CurrentLevel", 1);

        // Levels map onto scenes 1 to 10: level 7 loads scene 7, level 11 loads scene 1, and level
        // 20 gives 0, which becomes scene 10.
        CurrentLevel %= 10;

        if (CurrentLevel == 0)
        {
            CurrentLevel = 10;
        }    

        SceneManagement.SceneManager.LoadScene(CurrentLevel);
    }

    /// <summary>
    /// 随机帽子
    /// </summary>
    public void RandomHat()
    {
        // The int Range excludes its upper bound, so the index runs from 0 to Count - 1. A hat
        // costs no diamonds.
        int RandomNum = UnityEngine.Random.Range(0, MonoSingleton<PlayerClothesManagerment>.Instance.configDataObj.HatDatas.Count);

        MonoSingleton<PlayerClothesManagerment>.Instance.InstantiateClothes(Const.ClothesType.Hat, RandomNum);

        // The run speed comes from m_Speed_z, which must be set before any of the start buttons is
        // used.
        MonoSingleton<PlayerControler>.Instance.m_speed_z = m_Speed_z;

        MonoSingleton<PlayerControler>.Instance.StartGame();
    }
    /// <summary>
    /// 随机拳套
    /// </summary>
    public void RandomGlove()
    {
        // A glove costs m_ConsumeDiamonds from the persisted total, spent through the shop path.
        // Without enough diamonds, the notice is shown and the game does not start.
        if (GetAllDiamonds() >= m_ConsumeDiamonds)
        {
            AddOrSubtractDiamonds(-m_ConsumeDiamonds, true);

            int RandomNum = UnityEngine.Random.Range(0, MonoSingleton<PlayerClothesManagerment>.Instance.configDataObj.GlovesDatas.Count);

            MonoSingleton<PlayerClothesManagerment>.Instance.InstantiateClothes(Const.ClothesType.Gloves, RandomNum);

            MonoSingleton<PlayerControler>.Instance.m_speed_z = m_Speed_z;

            MonoSingleton<PlayerControler>.Instance.StartGame();
        }
        else
        {
            ShowNotEnough();
        }
    }
    /// <summary>
    /// 怒气点击
    /// </summary>
    public void RageClick()
    {
        // Enters the crazy state and sets CrazyTime to 9999 before the run starts.
        MonoSingleton<PlayerControler>.Instance.ChangeToCrazy();

        MonoSingleton<PlayerControler>.Instance.CrazyTime = 9999;

        MonoSingleton<PlayerControler>.Instance.m_speed_z = m_Speed_z;

        MonoSingleton<PlayerControler>.Instance.StartGame();
    }
    /// <summary>
    /// 下一个关卡
    /// </summary>
    public void NextLevel()
    {
        // The plain claim pays x1, so the swinging pointer is stopped and its multiplier dropped.
        StopCoroutine("RandomGift");
        DimondsTimes = 1;

        // GetDiamonds reads DimondsTimes before its first yield, so the reset above must come
        // before this call.
        StartCoroutine("GetDiamonds");

        // Disables every claim button so a second tap cannot bank the reward again.
        for (int i = 0; i < GetItBtns.Length; i++)
        {
            GetItBtns[i].interactable = false;
        }

        //获得持有的钻石数量
        int DiamondNum = GetAllDiamonds();

        //摇尾系数
        DiamondNum = CurrentDiamonsNum * DimondsTimes + DiamondNum;
        // Example: a saved 100 plus 12 run diamonds at x1 stores 112.
        PlayerPrefs.SetInt("Count_Diamonds", DiamondNum);

        //获得当前关卡
        int CurrentLevel = PlayerPrefs.GetInt("CurrentLevel", 1);

        CurrentLevel++;

        // The level is advanced before the scene loads, so LoadNextSecen reads the new value.
        PlayerPrefs.SetInt("CurrentLevel", CurrentLevel);

        // The two-second delay leaves time for the flying diamonds below before the scene changes.
        Invoke("LoadNextSecen", 2);


        //创建带弹力的钻石
        for (int i = 0; i < 20; i++)
        {
            // Spawns 20 diamonds on the win panel, flying from the x1 button to the panel's sixth
            // child (GetChild(5)), which must exist. Each diamond gets its loop index as ID.
            GameObject NewDiamondObj = Instantiate(DiamondsPreObj, GetPanel(Const.PanelType.GameWinPanel).transform);
            NewDiamondObj.GetComponent<MoveDiamondsUI>().IniPos = GetItBtn1.transform.localPosition;

            NewDiamondObj.GetComponent<MoveDiamondsUI>().Destination = GetPanel(Const.PanelType.GameWinPanel).transform.GetChild(5).localPosition;

            NewDiamondObj.GetComponent<MoveDiamondsUI>().ID = i;
        }
    }

    /// <summary>
    /// 下一个关卡 领取双倍
    /// </summary>
    public void NextLevelDouble()
    {
        // RandomGift checks this flag on its next frame and exits, so DimondsTimes keeps the zone
        // it was last in.
        GetGems = true;

        for (int i = 0; i < GetItBtns.Length; i++)
        {
            GetItBtns[i].interactable = false;
        }
        // The 0.1 s delay lets RandomGift stop before the reward is banked.
        Invoke("NextLevelCallBack", 0.1f);
    }

    /// <summary>
    /// 下一个关卡的回调
    /// </summary>
    public void NextLevelCallBack()
    {
        StartCoroutine("GetDiamonds");
        //获得持有的钻石数量
        int DiamondNum = GetAllDiamonds();

        //摇尾系数
        DiamondNum = CurrentDiamonsNum * DimondsTimes + DiamondNum;
        // Banks at the pointer's multiplier. Example: 12 run diamonds at x7 plus a saved 100
        // stores 184.
        PlayerPrefs.SetInt("Count_Diamonds", DiamondNum);

        //获得当前关卡
        int CurrentLevel = PlayerPrefs.GetInt("CurrentLevel", 1);

        CurrentLevel++;

        PlayerPrefs.SetInt("CurrentLevel", CurrentLevel);


        // Clears the flag after banking so the loop condition starts false again.
        GetGems = false;
        //创建带弹力的钻石
        for (int i = 0; i < 20; i++)
        {
            GameObject NewDiamondObj = Instantiate(DiamondsPreObj, GetPanel(Const.PanelType.GameWinPanel).transform);
            // Same burst as in NextLevel, but it starts at the doubling button.
            NewDiamondObj.GetComponent<MoveDiamondsUI>().IniPos = GetItBtn2.transform.localPosition;

            NewDiamondObj.GetComponent<MoveDiamondsUI>().Destination = GetPanel(Const.PanelType.GameWinPanel).transform.GetChild(5).localPosition;

            NewDiamondObj.GetComponent<MoveDiamondsUI>().ID = i;
        }
        Invoke("LoadNextSecen", 2);
    }

    /// <summary>
    /// 进入下一关
    /// </summary>
    public void LoadNextSecen()
    {
        // Same level-to-scene wrap as in NoThanks: levels 11 to 20 map back onto scenes 1 to 10.
        int CurrentLevel = PlayerPrefs.GetInt("CurrentLevel", 1);

        CurrentLevel %= 10;

        if (CurrentLevel == 0)
        {
            CurrentLevel = 10;
        }

        SceneManagement.SceneManager.LoadScene(CurrentLevel );
    }
    /// <summary>
    /// 添加钻石的文本
    /// </summary>
    /// <returns></returns>
    IEnumerator GetDiamonds()
    {
        // Display only; NextLevel and NextLevelCallBack write the persisted total themselves.
        int toNum = CurrentDiamonsNum * DimondsTimes;

        Text_WinGameDiamond.text = (NumForCountDiamons + toNum).ToString();

        yield return 0;
    }



    /// <summary>
    /// 改变头顶UI颜色
    /// </summary>
    /// <param name="colorType"></param>
    public void ChangeHeartUIColor(Const.ColorType colorType)
    {
        // red, green and yellow pick sprites 0, 1 and 2; any other color leaves the icon as it is.
        switch (colorType)
        {
            case Const.ColorType.red:
                HeartColorIma.sprite = HeartColorSprites[0];
                break;
            case Const.ColorType.green:
                HeartColorIma.sprite = HeartColorSprites[1];
                break;
            case Const.ColorType.yellow:
                HeartColorIma.sprite = HeartColorSprites[2];
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 钻石不足显示
    /// </summary>
    public void ShowNotEnough()
    {
        // The error sound plays on every attempt, even when the notice is already showing.
        MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.Pick_KettlebellWrong_01);

        // If the notice is already visible, its DisApperText timer is set back to 1 instead of
        // reactivating the object.
        if (NotEnoughDiamondsObj.activeSelf)
        {
            NotEnoughDiamondsObj.transform.GetComponent<DisApperText>().timer = 1;
        }
        else
        {
            NotEnoughDiamondsObj.SetActive(true);
        }
    }
    /// <summary>
    /// 修改语言
    /// </summary>
    public void ChangeLanguage()
    {
        // Saves the chosen index first, then IniUI relabels every text. IniUI also zeroes keys, HP
        // and this run's diamonds.
        LanguageManagerment.SaveLanguage(LanguageDropdown.value);

        IniUI();
    }
}
