// What the game's scene and prefab files would hold, built in code for the Unity stand-in: the
// loader scene (build index 0) and the level scenes (1 to 10). Art is a blank placeholder, and the
// inspector numbers are chosen so that each job can be played.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds in code the objects the loader and level scenes hold. Static fields keep references that
/// Program reads, and each BuildLevel call replaces the level fields.
/// </summary>
public static class Scenes
{
    /// <summary>The game's data asset, shared by every scene as Unity shares an asset.</summary>
    public static ConfigDataObj Config;

    /// <summary>The buttons of the level scene built last, by name, as a player finds them on screen.</summary>
    public static readonly Dictionary<string, Button> Buttons = new Dictionary<string, Button>();

    /// <summary>The track pieces of the level scene built last, by name.</summary>
    public static readonly Dictionary<string, GameObject> Track = new Dictionary<string, GameObject>();

    /// <summary>
    /// Set by BuildUi; its listener calls ui.ChangeLanguage and ignores the value that was chosen.
    /// </summary>
    public static Dropdown LanguageDropdown;

    /// <summary>The level scene's sky.</summary>
    public static SkyController Sky;

    /// <summary>The level scene's light.</summary>
    public static Light Light;

    /// <summary>The loader scene's logo and loading screen.</summary>
    public static MenuUI Menu;

    /// <summary>Registers every scene, with the data loaded afresh from ConfigDataObj.json.</summary>
    public static void Register()
    {
        LayerMask.layers[0] = "Default";
        // Layer 8 is named here so that the Ground box and the BossStage prefab, which both set
        // layer 8, sit on "Ground".
        LayerMask.layers[8] = "Ground";
        // The config is loaded once, before any scene is added, so every builder that runs later
        // reads the same object.
        Config = LoadConfig();
        Host.AddScene(0, "Loading", BuildLoader);
        for (int i = 1; i <= 10; i++)
        {
            // The "000" format gives names LevelSence_001 to LevelSence_010; all ten use
            // BuildLevel, so every level is built alike.
            Host.AddScene(i, "LevelSence_" + i.ToString("000"), BuildLevel);
        }
    }

    /// <summary>
    /// Reads the JSON file next to the executable; IncludeFields is needed because System.Text.Json
    /// skips public fields by default. The loops then give each hat, glove and shoe entry a named
    /// blank sprite, give each hat a prefab, and give each glove a right and then a left prefab.
    /// </summary>
    static ConfigDataObj LoadConfig()
    {
        string json = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "ConfigDataObj.json"));
        ConfigDataObj config = JsonSerializer.Deserialize<ConfigDataObj>(json, new JsonSerializerOptions { IncludeFields = true });
        for (int i = 0; i < config.HatDatas.Count; i++)
        {
            config.HatDatas[i].UISprite = new Sprite { name = "Hat" + i };
            config.HatDatas[i].Model = Host.Prefab(new GameObject("Hat" + i));
        }
        for (int i = 0; i < config.GlovesDatas.Count; i++)
        {
            config.GlovesDatas[i].UISprite = new Sprite { name = "Gloves" + i };
            config.GlovesDatas[i].Model = new[] { Host.Prefab(new GameObject("GloveR" + i)), Host.Prefab(new GameObject("GloveL" + i)) };
        }
        for (int i = 0; i < config.ShoeDatas.Count; i++)
        {
            config.ShoeDatas[i].UISprite = new Sprite { name = "Outfit" + i };
        }
        return config;
    }

    static void BuildLoader()
    {
        // One object carries the loader's controller, audio and language components together.
        new GameObject("GameController", typeof(LoadGameController), typeof(AudioSource), typeof(AudioController), typeof(LanguageManagerment));
        GameObject canvas = Ui("Canvas", null);
        MenuUI menu = Menu = canvas.AddComponent<MenuUI>();
        canvas.AddComponent<CheckLanguage>();
        // The logo and the loading screen both start inactive.
        menu.Obj_Talvodex_logo = Ui("Logo", canvas, false);
        menu.LOGO = menu.Obj_Talvodex_logo.AddComponent<Image>();
        menu.Obj_FightRush_Loading = Ui("Loading", canvas, false);
        Image bar = Ui("Bar", menu.Obj_FightRush_Loading).AddComponent<Image>();
        // The loading bar starts empty and is handed to LoadingGame as its Up image.
        bar.fillAmount = 0;
        menu.Obj_FightRush_Loading.AddComponent<LoadingGame>().Up = bar;
    }

    /// <summary>
    /// Buttons and Track are cleared first, so they hold only this scene's objects. The camera is
    /// built before the sky, which takes its Skybox, and the UI is built before the pool and the
    /// track.
    /// </summary>
    static void BuildLevel()
    {
        Buttons.Clear();
        Track.Clear();
        BuildPlayer();
        Camera camera = BuildCamera();
        Light = new GameObject("Light", typeof(Light), typeof(LightController)).GetComponent<Light>();
        SkyController sky = Sky = new GameObject("Sky").AddComponent<SkyController>();
        // The sky gets five materials, five background prefabs and five colours.
        sky.SkyBoxes = Art<Material>(5, "Sky");
        sky.BGGObjs = Many(5, i => Host.Prefab(new GameObject("Background" + i)));
        sky.SkyColors = new[] { new Color(0.5f, 0.7f, 1f), new Color(1f, 0.6f, 0.4f), new Color(0.2f, 0.2f, 0.4f), new Color(0.6f, 0.9f, 0.6f), new Color(0.9f, 0.9f, 0.9f) };
        sky.Chance_1 = 20;
        sky.Chance_2 = 40;
        sky.Chance_3 = 60;
        sky.Chance_4 = 80;
        // This Skybox comes from the camera built just above, which is why BuildCamera runs first.
        sky._Skybox = camera.GetComponent<Skybox>();
        BuildUi();
        BuildPool();
        BuildTrack();
    }

    static void BuildPlayer()
    {
        GameObject player = new GameObject("Player") { tag = "Player" };
        new GameObject("CameraTarget").transform.SetParent(player.transform, false);
        // The head sits two units up and holds HeadBase; the clothes manager uses the head as its
        // hat parent.
        GameObject hat = Child("Head", player, new Vector3(0, 2, 0));
        Child("HeadBase", hat);
        // Right hand first, then left, the same order as each glove's Model array in LoadConfig.
        GameObject[] hands = { Child("HandR", player, new Vector3(0.5f, 1, 0)), Child("HandL", player, new Vector3(-0.5f, 1, 0)) };
        foreach (GameObject hand in hands)
        {
            Child(hand.name + "Base", hand);
        }
        GameObject outfits = Child("Outfits", player);
        // There are three outfits and only the first starts active; that one also becomes
        // PlayerModel.
        GameObject[] outfit = Many(3, i => Child("Outfit" + i, outfits));
        foreach (GameObject o in outfit)
        {
            o.AddComponent<SkinnedMeshRenderer>();
            o.SetActive(o == outfit[0]);
        }

        Animator ani = player.AddComponent<Animator>();
        // E packs each event as a time, a method name and an optional int argument.
        ani.AddClip("PlayerState", 1, 0.4f, true, E(0.2f, "PlayRunningSound"));
        ani.AddClip("PlayerState", 2, 0.6f, false, E(0, "PlayJumpSound"));
        ani.AddClip("PlayerState", 3, 0.8f, false, E(0, "PlaySliderSound"));
        ani.AddClip("PlayerState", 4, 1f, false, E(0, "PlayeDeadSound"));
        ani.AddClip("PlayerState", 5, 0.5f, false, E(0.5f, "ShowTouchControllerUI"));
        ani.AddClip("PlayerState", 10, 0.3f, false, E(0.3f, "ShowTouchControllerUI"));
        for (int i = 11; i <= 15; i++)
        {
            // The argument i % 2 gives states 11, 13 and 15 the sound argument 1, and states 12
            // and 14 the argument 0.
            ani.AddClip("PlayerState", i, 0.4f, false, E(0.2f, "SetRandomAttackSound", i % 2), E(0.4f, "NormolAttackSetNextAni"));
        }
        for (int i = 18; i <= 22; i++)
        {
            ani.AddClip("PlayerState", i, 0.6f, false, E(0.1f, "SetRandomAttackSound", 0), E(0.3f, "SetRandomAttackSound", 1), E(0.6f, "LWAniDone"));
        }
        for (int i = 23; i <= 24; i++)
        {
            // SetFinalBossBlood and FinaAniDone share the 0.6 time and are listed in that order.
            ani.AddClip("PlayerState", i, 0.6f, false, E(0.2f, "SetRandomAttackSound", 1), E(0.6f, "SetFinalBossBlood"), E(0.6f, "FinaAniDone"));
        }
        // In state 25, CountClickStart fires at the start, and CountClickEnd and then
        // SetFinalAttack with argument 1 fire at 1.
        ani.AddClip("PlayerState", 25, 1f, false, E(0, "CountClickStart"), E(1f, "CountClickEnd"), E(1f, "SetFinalAttack", 1));
        ani.AddClip("PlayerState", 26, 0.3f, false, E(0.1f, "EasyManStoringPower"));

        // The CharacterController is added before PlayerControler, so it already exists when that
        // component is added.
        player.AddComponent<CharacterController>();
        PlayerControler pc = player.AddComponent<PlayerControler>();
        pc._ConfigDataObj = Config;
        pc.PlayerModel = outfit[0];
        pc.PlayerUnderAttackEffect = Many(3, i => Child("UnderAttack" + i, player).AddComponent<ParticleSystem>());
        pc.AllPlayerMaterial = Art<Material>(9, "Player");
        pc.CrazyParticles = Many(4, i => Child("Rage" + i, player));
        pc.StoringParticle = Child("Storing", player, default, false);
        pc.StopTime = 0.1f;
        pc.Roll_Timer = 0.8f;
        pc.DamageParticleTime = 0.3f;
        pc.CrazyTime = 5f;
        pc.TimeScaleForStoring = 0.5f;
        pc.DiamonsParticleScale = pc.HeartParticleScale = pc.CHangeColorParticleScale = 1f;

        PlayerClothesManagerment clothes = player.AddComponent<PlayerClothesManagerment>();
        clothes.configDataObj = Config;
        clothes.m_HatParent = hat;
        // The hands array is passed as it stands, right hand at index 0.
        clothes.m_GlovesParent = hands;
        clothes.m_ShoesParent = outfits;
    }

    /// <summary>
    /// Camera states 0, 1 and 3 get clips with no events. State 31 calls StartCountPower at 1, and
    /// states 10 and 11 call EndCameraPlayEffect at 1.
    /// </summary>
    static Camera BuildCamera()
    {
        GameObject cam = new GameObject("Main Camera", typeof(Camera), typeof(Skybox));
        Animator ani = cam.AddComponent<Animator>();
        foreach (int state in new[] { 0, 1, 3 })
        {
            ani.AddClip("CameraState", state, 1f);
        }
        ani.AddClip("CameraState", 31, 1f, false, E(1f, "StartCountPower"));
        ani.AddClip("CameraState", 10, 1f, false, E(1f, "EndCameraPlayEffect"));
        ani.AddClip("CameraState", 11, 1f, false, E(1f, "EndCameraPlayEffect"));
        CameraControler controler = cam.AddComponent<CameraControler>();
        controler._ConfigDataObj = Config;
        // The three fireworks children start inactive, and each gets a FireworksObj.
        controler.EffectFireWorks = Many(3, i => Child("Fireworks" + i, cam, default, false));
        foreach (GameObject f in controler.EffectFireWorks)
        {
            f.AddComponent<FireworksObj>();
        }
        return cam.GetComponent<Camera>();
    }

    static void BuildUi()
    {
        GameObject canvas = Ui("Canvas", null);
        UIManegerMent ui = canvas.AddComponent<UIManegerMent>();
        ui._ConfigDataObj = Config;
        ui.AllBossPrefab = BuildBosses();
        ui.SoundeAndShakeOnOffSprite = Art<Sprite>(4, "OnOff");
        ui.HeartColorSprites = Art<Sprite>(3, "Heart");
        ui.Sprtie_Count_LVs_Light = Art<Sprite>(5, "BossLight");
        ui.Sprtie_Count_LVs_Dark = Art<Sprite>(5, "BossDark");
        ui.m_ConsumeDiamonds = 300;
        ui.PointMoveSpeed = 400;

        GameObject gaming = Ui("GameingPanel", canvas);
        GameObject boss = Ui("BossPanel", canvas, false);
        GameObject lose = Ui("GameLosePanel", canvas, false);
        GameObject win = Ui("GameWinPanel", canvas, false);
        GameObject winBox = Ui("GameWinPanel_Box", canvas, false);
        GameObject shop = Ui("ShopPanel", canvas, false);
        GameObject settings = Ui("SettingPanel", canvas, false);
        // The panel order is gaming 0, boss 1, lose 2, win 3, box win 4, shop 5, settings 6.
        ui.AllPanel = new[] { gaming, boss, lose, win, winBox, shop, settings };

        // The gaming panel: the touch area, the pre-run buttons and the run's counters.
        GameObject touch = Ui("TouchArea", gaming);
        TouchControler touchControler = touch.AddComponent<TouchControler>();
        touchControler.m_Speed_x = 5f;
        touchControler.m_Speed_z = 8f;
        touchControler.m_Speed_jump = 10f;
        // The quick-click button is a child of the boss panel but is also listed among the gaming
        // panel buttons.
        GameObject quick = Ui("QuickClickAttackBtn", boss, false);
        // The indices are touch 0, quick 1, Shop 2, Settings 3, RandomHat 4, RandomGlove 5, Rage
        // 6. The label lines below read indices 4, 6 and 2, so a new button must not shift them.
        ui.AllGameingPanelBtn = new[]
        {
            touch, quick,
            Btn("Shop", gaming, () => ui.CloseShopPanel(true)).gameObject,
            Btn("Settings", gaming, () => ui.OpenSettingsClick(false)).gameObject,
            Btn("RandomHat", gaming, ui.RandomHat).gameObject,
            Btn("RandomGlove", gaming, ui.RandomGlove).gameObject,
            Btn("Rage", gaming, ui.RageClick).gameObject,
        };
        ui.Text_RandomHat = Label("Text", ui.AllGameingPanelBtn[4]);
        ui.Text_RAGE = Label("Text", ui.AllGameingPanelBtn[6]);
        ui.Text_SHOP = Label("Text", ui.AllGameingPanelBtn[2]);
        ui.TipsToStartObj = Ui("TipsToStart", gaming);
        GameObject strip = Ui("LevelStrip", gaming);
        // The strip holds five level images and four link objects between them.
        ui.Image_Count_LVs = Many(5, i => Ui("Level" + i, strip).AddComponent<Image>());
        ui.HideForLevelImg = Many(4, i => Ui("Link" + i, strip));
        ui.Text_CurrentLv = Label("CurrentLv", strip);
        GameObject gems = Ui("Gems", gaming);
        ui.Text_Count_Diamonds = Label("Count", gems);
        // The run counters sit under Hp, which starts hidden: the count, heart, rage fill, level
        // gems and keys.
        GameObject hp = Ui("Hp", gaming, false);
        ui.Text_Count_Hp = Label("Count", hp);
        ui.HeartColorIma = Ui("Heart", hp).AddComponent<Image>();
        ui.CrazyFillImg = Ui("RageFill", hp).AddComponent<Image>();
        ui.Text_Count_Diamonds_Current = Label("LevelGems", hp);
        ui.Text_KeyNum = Label("Keys", hp);
        ui.AllGameingPanelImg = new[] { strip, gems, hp };

        // The boss panel: one panel a boss type, the blood bars, the stage countdowns and the quick-click button.
        ui.CoutStartBossImg = Ui("Count321", boss, false);
        BossClickBtn fight = quick.AddComponent<BossClickBtn>();
        // Because on is given, the Button is added to the existing quick object and no new child
        // is made; it is still registered as "QuickClick", the name Program taps.
        fight.BtnQuickClick = Btn("QuickClick", null, fight.ClickToAttackBoos, quick);
        fight.ImageQuickClick = Ui("Image", quick).AddComponent<Image>();
        fight._configDataObj = Config;
        fight.CarbossTime = 10;
        fight.AllBossPanel = Many(5, i => Ui("BossPanel" + i, boss, false));
        // The pairs put blood 0 on boss panel 0, bloods 1 and 2 on panel 1, and blood 3 on panel
        // 4; panels 2 and 3 get no bar.
        fight.BossbloodImg = new[] { 0, 1, 1, 4 }.Select((p, i) => Ui("Blood" + i, fight.AllBossPanel[p]).AddComponent<Image>()).ToArray();
        fight.CarCountTimeObj = Ui("CarCountTime", boss, false);
        fight.CarCountTimeText = Label("Text", fight.CarCountTimeObj);
        fight.BoxCountTimeObj = Ui("BoxCountTime", boss, false);
        fight.BoxCountTimeText = Label("Text", fight.BoxCountTimeObj);

        // The lose panel.
        lose.AddComponent<Image>();
        ui.Text_LOSE = Label("Title", lose);
        // The cast holds because Ui always creates its objects with a RectTransform.
        ui.ClockPointer = (RectTransform)Ui("ClockPointer", lose).transform;
        ui.Text_Count_Time_Lose = Label("Countdown", lose);
        ui.Text_REVIVAL = Label("Text", Btn("Revive", lose, ui.ReviveGame).gameObject);
        ui.Text_NOTHANKS = Label("Text", Btn("NoThanks", lose, ui.NoThanks).gameObject);

        // The win panel: its sixth child (index 5) is where the flying gems go.
        ui.Text_VICTORY = Label("Title", win);
        Button getIt1 = Btn("GetIt", win, ui.NextLevel);
        Button getIt2 = Btn("GetItDouble", win, ui.NextLevelDouble);
        getIt1.transform.localPosition = new Vector3(0, -300, 0);
        getIt2.transform.localPosition = new Vector3(0, -150, 0);
        // The box win panel has only the plain claim.
        ui.GetItBtns = new[] { getIt1, getIt2, Btn("GetItBox", winBox, ui.NextLevel) };
        ui.GetItBtn1 = getIt1.gameObject;
        ui.GetItBtn2 = getIt2.gameObject;
        ui.Text_GETIT_1 = Label("Text", getIt1.gameObject);
        ui.Text_GETIT_2 = Label("Text", getIt2.gameObject);
        ui.RandomDiamonds = (RectTransform)Ui("Pointer", win).transform;
        GameObject reward = Ui("Reward", win);
        ui.Text_Count_WinDiamond = Label("LevelGems", reward);
        ui.Text_Count_WinDiamond2 = Label("Multiplied", reward);
        // Total is the win panel's sixth child, after Title, GetIt, GetItDouble, Pointer and
        // Reward, so adding a child earlier would change which child index 5 names.
        GameObject total = Ui("Total", win);
        total.transform.localPosition = new Vector3(0, 600, 0);
        ui.Text_WinGameDiamond = Label("Text", total);
        // The flying gem is made with no parent and kept as a prefab for the UI manager.
        GameObject gem = Host.Prefab(Ui("FlyingGem", null));
        gem.AddComponent<Image>();
        MoveDiamondsUI move = gem.AddComponent<MoveDiamondsUI>();
        move.Speed1 = 300;
        move.Speed2 = 2;
        ui.DiamondsPreObj = gem;

        BuildShop(ui, shop);

        // The settings panel.
        ui.Text_Settings = Label("Title", settings);
        // Close passes true and the gaming panel's Settings button passes false to the same
        // method.
        Btn("Close", settings, () => ui.OpenSettingsClick(true));
        ui.SoundsOnOffImg = Btn("Sound", settings, ui.SetSoundClick).gameObject.AddComponent<Image>();
        ui.ShakeOnOffImg = Btn("Vibration", settings, ui.SetShakeClick).gameObject.AddComponent<Image>();
        LanguageDropdown = Ui("Language", settings).AddComponent<Dropdown>();
        LanguageDropdown.onValueChanged.AddListener(value => ui.ChangeLanguage());
        ui.LanguageDropdown = LanguageDropdown;

        // The not-enough-gems notice is a hidden canvas child with DisApperText and its own text.
        ui.NotEnoughDiamondsObj = Ui("NotEnoughDiamonds", canvas, false);
        ui.NotEnoughDiamondsObj.AddComponent<DisApperText>();
        ui.Text_NotEnoughDiamonds = Label("Text", ui.NotEnoughDiamondsObj);
    }

    static void BuildShop(UIManegerMent ui, GameObject shop)
    {
        ShopUI shopUI = shop.AddComponent<ShopUI>();
        shopUI._ConfigDataObj = Config;
        ui.Text_SHOPPanel = Label("Title", shop);
        shopUI.Diamonds = Label("Diamonds", shop);
        // Each call of the lambda gets its own i, so button 0 calls ShopTypeClick(0), button 1
        // calls it with 1, and so on.
        shopUI.ShopTypeBtns = Many(3, i => Btn(new[] { "Hats", "Gloves", "Outfits" }[i], shop, () => shopUI.ShopTypeClick(i)));
        ui.Text_HAT = Label("Text", shopUI.ShopTypeBtns[0].gameObject);
        ui.Text_GlOVE = Label("Text", shopUI.ShopTypeBtns[1].gameObject);
        ui.Text_SHOE = Label("Text", shopUI.ShopTypeBtns[2].gameObject);
        GameObject items = Ui("Items", shop);
        items.AddComponent<DragItems>();
        // Each of the nine items gets the children Selected, VideoCount and Locked in that order,
        // all hidden; VideoCount's label goes to ShopItemObj.
        shopUI.AllNineItems = Many(9, i =>
        {
            GameObject item = Btn("Item" + i, items, () => shopUI.ItemBtnOnClick(i)).gameObject;
            item.AddComponent<Image>();
            Ui("Selected", item, false);
            GameObject video = Ui("VideoCount", item, false);
            Ui("Locked", item, false);
            item.AddComponent<ShopItemObj>().Text_VideoCount = Label("Text", video);
            return item;
        });
        // The draw button is registered as "RandomHatDraw", and its Price label comes before the
        // label that UIManegerMent translates.
        shopUI.Random = Btn("RandomHatDraw", shop, shopUI.BuyOrWatchVideo).gameObject;
        shopUI.Text_RandomDiamonds = Label("Price", shopUI.Random);
        ui.Text_RANDOMHAT = Label("Text", shopUI.Random);
        ui.Text_GETGEMS = Label("Text", Btn("GetGems", shop, shopUI.GetDiamonds).gameObject);
        Btn("NextPage", shop, () => shopUI.NextOrPreviousPage(true));
        Btn("PreviousPage", shop, () => shopUI.NextOrPreviousPage(false));
        Btn("Reset", shop, shopUI.ResetShop);
        Btn("CloseShop", shop, () => ui.CloseShopPanel(false));
    }

    /// <summary>
    /// All five boss prefabs sit at z 160, the centre of the BossStage prefab. The array order is
    /// car, enemy, big enemy, power machine, box.
    /// </summary>
    static GameObject[] BuildBosses()
    {
        Vector3 at = new Vector3(0, 0, 160);

        GameObject car = Prefab("Car", at);
        CarBossObj carBoss = car.AddComponent<CarBossObj>();
        carBoss.ani = car.AddComponent<Animator>();
        Child("Wheels", car);
        Child("Body", car).AddComponent<SkinnedMeshRenderer>();
        carBoss._BrokenMesh = new Mesh { name = "Broken" };
        carBoss.BoomEffect = Child("Boom", car, default, false);
        carBoss.UnderHitEffect = Many(2, i => Child("UnderHit" + i, car, default, false));

        GameObject enemy = Prefab("Enemy", at);
        Animator enemyAni = enemy.AddComponent<Animator>();
        for (int i = 11; i <= 14; i++)
        {
            // Enemy states 11 to 14 call PlayerUnderHit halfway through and SetIdle at the end.
            enemyAni.AddClip("EasyManState", i, 0.6f, false, E(0.3f, "PlayerUnderHit"), E(0.6f, "SetIdle"));
        }
        enemyAni.AddClip("EasyManState", 20, 0.5f, false, E(0.3f, "BossFinalAttack"));
        for (int i = 21; i <= 22; i++)
        {
            // States 21 and 22 fire four events in time order, with FinaAniDone at the end.
            enemyAni.AddClip("EasyManState", i, 0.8f, false, E(0.2f, "SetPlayerBlood"), E(0.3f, "PlayerDeadSound"), E(0.4f, "StopPlayerControl"), E(0.8f, "FinaAniDone"));
        }
        EasyManController easyMan = enemy.AddComponent<EasyManController>();
        easyMan.EasyManUnderAttackEffect = Many(2, i => Child("UnderAttack" + i, enemy).AddComponent<ParticleSystem>());

        GameObject bigEnemy = Prefab("BigEnemy", at);

        GameObject machine = Prefab("CountPowerMachine", at);
        CountPowerObj power = machine.AddComponent<CountPowerObj>();
        power.configDataObj = Config;
        // There are 49 rungs named from 1, each 2.1 above the last: Rung1 at y 0 and Rung49 at y
        // 100.8. Each holds Light, Tens and Units renderers.
        power.AllNums = Many(49, i =>
        {
            GameObject rung = Child("Rung" + (i + 1), machine, new Vector3(0, 2.1f * i, 2));
            foreach (string part in new[] { "Light", "Tens", "Units" })
            {
                Child(part, rung).AddComponent<MeshRenderer>();
            }
            return rung.transform;
        });
        power.PointTrans = Child("Pointer", machine).transform;
        power.LevelAchievementTrans = Child("LevelAchievement", machine).transform;
        power.CrownTranforms = Many(2, i => Child("Crown" + i, machine).AddComponent<MeshRenderer>().transform);
        power.LightOnSglow = Art<Material>(2, "LightOn");
        power.NumLightOnSglow = Art<Material>(2, "NumOn");
        power.CrownSglows = Art<Material>(2, "Crown");
        power.OffMater = Art<Material>(2, "Off");
        power.FirstStepTime = 0.05f;
        power.SecondStepTime = 0.1f;
        power.ThirdStepTime = 0.2f;
        power.Anim = Child("Hammer", machine).AddComponent<Animator>();

        GameObject box = Prefab("Box", at);
        return new[] { car, enemy, bigEnemy, machine, box };
    }

    static void BuildPool()
    {
        PoolController pool = new GameObject("Pool").AddComponent<PoolController>();
        // Enum.GetNames returns the names ordered by their values, and PoolObjs follows that
        // order.
        string[] names = Enum.GetNames(typeof(Const.ObjType));
        pool.PoolObjs = Many(names.Length, i =>
        {
            // Names that start with PickNum become UI popups with PickNumObj; every other name
            // becomes a particle object that has ParticleObj.
            if (names[i].StartsWith("PickNum"))
            {
                GameObject popup = Host.Prefab(Ui(names[i], null));
                popup.AddComponent<Image>();
                PickNumObj pick = popup.AddComponent<PickNumObj>();
                pick.m_IniHeight = 100;
                return popup;
            }
            GameObject particle = Host.Prefab(new GameObject(names[i], typeof(ParticleSystem)));
            particle.AddComponent<ParticleObj>().ActiveTime = 0.5f;
            return particle;
        });
    }

    /// <summary>The run: Ground boxes with each pickup and hazard in order, then BossRoad and the boss trigger.</summary>
    static void BuildTrack()
    {
        // The ground is solid, not a trigger. Its 144 length centred at z 62 covers z -10 to 134,
        // and its top lies at y 0.
        Box("Ground", null, new Vector3(0, -0.5f, 62), new Vector3(12, 1, 144), false).layer = 8;
        Kettlebell("Kettlebell1", 10, Const.ColorType.red);
        Kettlebell("Kettlebell2", 15, Const.ColorType.red);
        Box("Diamond1", "Rewards_Diamond", new Vector3(0, 0.5f, 20), Vector3.one);
        Box("Diamond2", "Rewards_Diamond", new Vector3(0, 0.5f, 24), Vector3.one);
        Box("Key", null, new Vector3(0, 0.5f, 28), Vector3.one).AddComponent<KeyObj>();
        Kettlebell("WrongKettlebell", 33, Const.ColorType.green);
        Box("ColorGate", "ChangePlayerColor", new Vector3(0, 1, 38), new Vector3(12, 2, 0.5f)).AddComponent<ChangeColorObj>().ChangeColor = Const.ColorType.green;
        Kettlebell("Kettlebell3", 43, Const.ColorType.green);
        Kettlebell("Kettlebell4", 47, Const.ColorType.green);
        Kettlebell("Kettlebell5", 51, Const.ColorType.green);
        Box("Magma", "MagmaRoad", new Vector3(0, 0.1f, 55), new Vector3(4, 0.2f, 2)).AddComponent<MagmaObj>();
        // The water magma runs beside the roadblock at x -4, from z 58 to 74.
        Box("WaterMagma", "MagmaRoad", new Vector3(-4, 0.1f, 66), new Vector3(3, 0.2f, 16)).AddComponent<MagmaObj>()._roadType = MagmaObj.RoadType.WaterMagma;
        Box("Roadblock", "Roadblocks", new Vector3(0, 0.5f, 66), new Vector3(4, 1, 0.5f));

        GameObject clown = Box("Clown", null, new Vector3(0, 1, 82), new Vector3(4, 2, 1));
        Animator clownAni = clown.AddComponent<Animator>();
        // The attack window is shorter than the half second after a kill that ends the clip, so CloseBox always comes first.
        clownAni.AddClip("ClownState", 1, 1.5f, false, E(0.2f, "OpenBox"), E(0.6f, "CloseBox"));
        ClownController clownControler = clown.AddComponent<ClownController>();
        clownControler.ClownUnderHit = Child("UnderHit", clown).AddComponent<ParticleSystem>();
        // This trigger spans the road's full 12 width, six units before the clown at 82.
        GameObject open = Box("ClownAttackTrigger", null, new Vector3(0, 1, 76), new Vector3(12, 2, 0.5f));
        ClownAttackAniOpen opener = open.AddComponent<ClownAttackAniOpen>();
        opener.box = open.GetComponent<BoxCollider>();
        opener.ani = clownAni;

        // Nails uses a MeshCollider rather than Box, so it is entered into Track by hand.
        GameObject nails = new GameObject("Nails", typeof(MeshCollider), typeof(NailsObj));
        nails.transform.position = new Vector3(0, 0.25f, 90);
        nails.transform.localScale = new Vector3(3, 0.5f, 1);
        nails.GetComponent<MeshCollider>().isTrigger = true;
        Track["Nails"] = nails;
        Box("SpinningBlock", null, new Vector3(0, 0.5f, 96), new Vector3(2, 1, 1)).AddComponent<RotateAndMoveObj>().Rotate_Speed = 90;
        Box("TurningRoadblock", "Roadblocks", new Vector3(-4, 0.5f, 100), new Vector3(2, 1, 0.5f)).AddComponent<RotateRoadblocksObj>().RotateSpeed = 90;
        // Kettlebell places it at x 0; it is then moved to x 4, across from the turning roadblock
        // at x -4.
        Kettlebell("YellowKettlebell", 100, Const.ColorType.yellow).transform.position = new Vector3(4, 0.5f, 100);
        GameObject mace = Box("Mace", null, new Vector3(0, 1, 102), new Vector3(1, 2, 1));
        mace.AddComponent<Animator>();
        mace.AddComponent<L_R_MoveMaceObj>();

        GameObject trapGroup = new GameObject("TrapGroup");
        GameObject trap = Child("Trap", trapGroup, new Vector3(0, 0, 108));
        trap.AddComponent<Animator>();
        GameObject spring = Box("TrapTrigger", null, new Vector3(0, 0.5f, 108), new Vector3(4, 1, 1));
        // Passing true keeps the trigger's world position at z 108 while it becomes the trap's
        // child.
        spring.transform.SetParent(trap.transform, true);
        spring.AddComponent<TrapObj>().isParent = true;
        // The button lies at x 4, z 104, off the middle line, and holds the spring's collider and
        // the whole trap group.
        GameObject trapButton = Box("TrapButton", null, new Vector3(4, 0.1f, 104), new Vector3(2, 0.2f, 2));
        trapButton.AddComponent<Animator>();
        TrapObj disarm = trapButton.AddComponent<TrapObj>();
        disarm.TrapBox = spring.GetComponent<BoxCollider>();
        disarm.TrapObjParent = trapGroup;
        Track["Trap"] = trap;

        Box("Diamond3", "Rewards_Diamond", new Vector3(0, 0.5f, 116), Vector3.one);
        GameObject bossRoad = Box("BossRoad", "BossRoad", new Vector3(0, 1, 130), new Vector3(12, 2, 0.5f));
        // The stage is a prefab handed to BossRoadObj. Its 56 depth centred at 160 covers z 132 to
        // 188, on the Ground layer.
        GameObject stage = Host.Prefab(new GameObject("BossStage", typeof(BoxCollider)));
        stage.layer = 8;
        stage.transform.position = new Vector3(0, -0.5f, 160);
        stage.GetComponent<BoxCollider>().size = new Vector3(12, 1, 56);
        bossRoad.AddComponent<BossRoadObj>().obj = stage;
        // The boss trigger at z 150 lies between BossRoad at 130 and the bosses at 160.
        Box("BossTrigger", "Boss", new Vector3(0, 1, 150), new Vector3(12, 2, 0.5f));
    }

    static GameObject Kettlebell(string name, float z, Const.ColorType color)
    {
        GameObject bell = Box(name, "Rewards_Kettlebell", new Vector3(0, 0.5f, z), Vector3.one);
        bell.AddComponent<KettlebellObj>().KettlebellColor = color;
        // Every kettlebell also carries a HeartObj with the same rise and move speeds.
        HeartObj heart = bell.AddComponent<HeartObj>();
        heart.RaiseSpeed = 5;
        heart.MoveSpeed = 30;
        return bell;
    }

    /// <summary>A box collider at a place on the track, a trigger unless said otherwise.</summary>
    static GameObject Box(string name, string tag, Vector3 position, Vector3 size, bool trigger = true)
    {
        // A null tag becomes "Untagged". Track is keyed by name, so a repeated name keeps only the
        // last object.
        GameObject go = new GameObject(name) { tag = tag ?? "Untagged" };
        go.transform.position = position;
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        Track[name] = go;
        return go;
    }

    static GameObject Prefab(string name, Vector3 position)
    {
        GameObject go = Host.Prefab(new GameObject(name));
        go.transform.position = position;
        return go;
    }

    static GameObject Child(string name, GameObject parent, Vector3 localPosition = default, bool active = true)
    {
        GameObject go = new GameObject(name);
        // Passing false keeps the local values, and localPosition is then set outright; the active
        // flag is applied last.
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = localPosition;
        go.SetActive(active);
        return go;
    }

    static GameObject Ui(string name, GameObject parent, bool active = true)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        // With no parent the object stays at the scene root, as the canvases and prefabs do.
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
        }
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, GameObject parent) => Ui(name, parent).AddComponent<Text>();

    /// <summary>A button whose OnClick list calls the given method, as the scene file wires it.</summary>
    static Button Btn(string name, GameObject parent, UnityAction onClick, GameObject on = null)
    {
        Button button = (on ?? Ui(name, parent)).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        // A repeated button name replaces the earlier entry in Buttons.
        Buttons[name] = button;
        return button;
    }

    static (float, string, int?) E(float time, string function, int? arg = null) => (time, function, arg);

    /// <summary>Blank placeholders for art: sprites, materials.</summary>
    static T[] Art<T>(int count, string name) where T : UnityEngine.Object, new() => Many(count, i => new T { name = name + i });

    /// <summary>
    /// ToArray runs make at once, once for each index from 0 to count - 1 in order, so every object
    /// exists as soon as Many returns.
    /// </summary>
    static T[] Many<T>(int count, Func<int, T> make) => Enumerable.Range(0, count).Select(make).ToArray();
}
