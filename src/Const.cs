/// <summary>
/// 游戏里共用的枚举。
/// </summary>
public class Const
{
    public enum ColorType
    {
        red,
        green,
        yellow
    }

    public enum LanguageType
    {
        English,
        Chinese
    }

    public enum ClothesType
    {
        Hat,
        Gloves,
        Shoe
    }

    /// <summary>
    /// 数值 0 到 4 与关卡配置的 BossType 一一对应，也是 AllBossPrefab 和 AllBossPanel 的下标。
    /// </summary>
    public enum BossType
    {
        Car,
        Enemy,
        BigEnemy,
        CoundPower,
        Box
    }

    /// <summary>
    /// 对象池种类，顺序与 PoolController.PoolObjs 一致。
    /// </summary>
    public enum ObjType
    {
        Particle_kettlebell_red,
        Particle_kettlebell_green,
        Particle_kettlebell_yellow,
        Particle_diamond,
        Particle_changeColor_red,
        Particle_changeColor_green,
        Particle_changeColor_yellow,
        PickNum_ADD,
        PickNum_SUB
    }

    /// <summary>
    /// 面板，顺序与 UIManegerMent.AllPanel 一致。
    /// </summary>
    public enum PanelType
    {
        GameingPanel,
        BossPanel,
        GameLosePanel,
        GameWinPanel,
        GameWinPanel_Box,
        ShopPanel,
        SettingPanel
    }

    /// <summary>
    /// 游戏中的按钮，顺序与 UIManegerMent.AllGameingPanelBtn 一致。
    /// </summary>
    public enum BtnType
    {
        TouchControlBtn = 0,
        QuickClickAttackBtn
    }
}
