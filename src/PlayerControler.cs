/*
 * Drives the player character of a runner game: each frame it moves a CharacterController
 * according to the current GameState, forwards the requested animation to the Animator, tilts the
 * model toward its sideways motion and ends short time-scale pauses. Trigger contacts with tagged
 * objects change the attack value, material tint and diamonds, and can cause death or the switch
 * to the boss approach, with a separate branch for each PlayerIsGod mode. During the boss fight,
 * public methods pick random attack, flurry, final and victory animations and play hit sounds and
 * effects for each BossClickBtn boss type, while freezing and restoring Time.timeScale. Animation
 * requests only write m_nextPlayerAniState, and CheckNextAni in Update is what forwards them, so
 * the last request made before that point in a frame wins.
 */
using UnityEngine;

/// <summary>
/// Single scene instance, reached through MonoSingleton&lt;PlayerControler&gt;.Instance. Its speeds
/// and jump value are public fields that this class only reads, apart from m_speed_x being zeroed
/// at the boss road.
/// </summary>
public class PlayerControler : MonoSingleton<PlayerControler> {
    /// <summary>
    /// Shared with the camera, since CameraControler.GameState_Camera receives Boss, Dead and Win
    /// from here. PlayerRun only moves the character in Running, Boss and Dead; in every other
    /// state the controller is left where it is.
    /// </summary>
    public enum GameState
    {
        Ready,
        Running,
        Dead,
        Boss,
        FightBoss,
        End,
        Win,
    }

    /// <summary>
    /// The integer value of each member is what CheckNextAni writes to the Animator's PlayerState
    /// parameter, so inserting or reordering members changes which Animator state each request
    /// reaches; for example MainChar_Jump is sent as 2 and MainChar_Slide as 3.
    /// </summary>
    public enum PlayerAniState
    {
        MainChar_Idle,
        MainChar_Running,
        MainChar_Jump,
        MainChar_Slide,
        MainChar_Death,
        MainChar_Revive,
        MainChar_Victory_01,
        MainChar_Victory_02,
        MainChar_Victory_03,
        MainChar_Lose_01,
        MainChar_Hit_01,
        MainChar_Atack_01,
        MainChar_Atack_02,
        MainChar_Atack_03,
        MainChar_Atack_04,
        MainChar_Atack_05,
        MainChar_Atack_06,
        MainChar_Atack_07,
        MainChar_Attack_LW_01,
        MainChar_Attack_LW_02,
        MainChar_Attack_LW_03,
        MainChar_Attack_LW_04,
        MainChar_Attack_LW_05,
        MainChar_Final_Atack_01,
        MainChar_Final_Atack_02,
        Main_StoringPower_01,
        Main_EasyManStoringpower,
    }


    /// <summary>
    /// Selects which branch of OnTriggerEnter handles a contact. ChangeToCrazy and StopCrazyState
    /// switch between Normal and Crazy; nothing in this class sets God.
    /// </summary>
    public enum PlayerIsGod{
        Normal,
        Crazy,
        God,
    }



    /// <summary>
    /// Fetched in IniGame. PlayerRun moves it and shrinks its capsule while sliding, and
    /// BackToRunningAni restores the capsule.
    /// </summary>
    private CharacterController _characterController;
    /// <summary>
    /// Driven through its PlayerState integer, in IniGame and CheckNextAni.
    /// </summary>
    private Animator ani;

    /// <summary>
    /// Supplies the base attack value, which is also the lower clamp in AttackValueChange, and the
    /// per-level data indexed by build index minus one.
    /// </summary>
    public ConfigDataObj _ConfigDataObj;

    /// <summary>
    /// Its SkinnedMeshRenderer receives the materials chosen by ChangeColorByMaterial.
    /// </summary>
    public GameObject PlayerModel;

    /// <summary>
    /// IniGame stops elements 0 to 2, so the array must hold at least three.
    /// </summary>
    public ParticleSystem[] PlayerUnderAttackEffect;
    /// <summary>
    /// Indexed by ChangeColorByMaterial: 0 to 2 are the resting looks for red, green and yellow, 3
    /// to 5 the damage looks and 6 to 8 the pickup looks, so nine entries are needed.
    /// </summary>
    public Material[] AllPlayerMaterial;

    /// <summary>
    /// ChangeToCrazy and StopCrazyState toggle elements 0 to 3, so at least four are needed.
    /// </summary>
    public GameObject[] CrazyParticles;
    

    /// <summary>
    /// Last index chosen by SetRandomAttackAni (2 to 5), read by SetRandomTwiceAttackAni so it can
    /// pick a different attack.
    /// </summary>
    private int LastNormalAttackValue;

    /// <summary>
    /// Alternates between 1 and 2 on each Enemy hit in SetRandomAttackSound and chooses which
    /// EasyManController animation plays.
    /// </summary>
    private int EasyManUnderAttack = 1;


    /// <summary>
    /// While true, Count leaves Time.timeScale alone, so the slow motion set by CountClickStart
    /// lasts until CountClickEnd.
    /// </summary>
    [HideInInspector] public bool isCountingForPower;//敲击累计力量
    /// <summary>
    /// Guards StartGame against running twice; OnLoadNextScene clears it.
    /// </summary>
    [HideInInspector] public bool m_gameRun;
    /// <summary>
    /// Selects the movement branch in PlayerRun and which panel ShowTouchControllerUI shows.
    /// </summary>
    [HideInInspector] public GameState m_gameState = GameState.Ready;
    /// <summary>
    /// Last state sent to the Animator. It is compared with m_nextPlayerAniState each frame, and
    /// SetRandomAttackSound reads it to pick the car hit effect.
    /// </summary>
    [HideInInspector] public PlayerAniState m_playerAniState = PlayerAniState.MainChar_Idle;
    /// <summary>
    /// Requested state. Every animation method writes here, CheckNextAni forwards it, and PlayerRun
    /// reads it for slide and jump handling.
    /// </summary>
    [HideInInspector] public PlayerAniState m_nextPlayerAniState = PlayerAniState.MainChar_Idle;
    /// <summary>
    /// Sideways speed. Its sign also chooses the tilt in RotationControl.
    /// </summary>
    [HideInInspector] public float m_speed_x;
    [HideInInspector] public float m_speed_z;
    /// <summary>
    /// Set by JumpOnce. It is both the launch speed and an extra per-second drop on moveDirection.y
    /// in PlayerRun, so a higher jump also falls faster.
    /// </summary>
    [HideInInspector] public float m_jumpSpeed;
    /// <summary>
    /// Chooses the water step sound in PlayRunningSound.
    /// </summary>
    public bool isOnWater; //是否在水面上
    /// <summary>
    /// Slide duration counter. It grows while sliding and is zeroed by BackToRunningAni.
    /// </summary>
    private float timer;

    public PlayerIsGod m_God = PlayerIsGod.Normal;

    /// <summary>
    /// Velocity kept across frames. x and z are overwritten each frame, while y carries jump and
    /// gravity and is only reset by StartGame and JumpOnce.
    /// </summary>
    private Vector3 moveDirection = Vector3.zero;


    /// <summary>
    /// Unscaled seconds spent in the current hit-stop. Count zeroes it only when a pause completes.
    /// </summary>
    private float StopTimer;
    
    /// <summary>
    /// Seconds of real time for which Count holds a time scale of 0.2 or less before restoring 1.
    /// </summary>
    [Header("打击帧停顿时间")]
    public float StopTime;
    [Header("玩家颜色")]
    public Const.ColorType m_Color;
    [Header("蓄力特效")]
    public GameObject StoringParticle;
    /// <summary>
    /// Decremented every frame in the Boss movement branch; nothing in this class reads it.
    /// </summary>
    [Header("到达bos预留时间")]
    public float timer2;
    /// <summary>
    /// Slide length in seconds, compared with timer in PlayerRun.
    /// </summary>
    [Header("翻滚时间")]
    public float Roll_Timer;
    [Header("伤害特效时间")]
    public float DamageParticleTime;
    [Header("暴走时间")]
    public float CrazyTime;
    /// <summary>
    /// Overwritten from the current level's NumToCrazy in OnLoadNextScene, so the Inspector value
    /// does not survive Awake.
    /// </summary>
    [Header("暴走需要的壶铃数")]
    public int KettlebellNumToCrazy;
    /// <summary>
    /// Applied by CountClickStart. Even if it is 0.2 or less, Count leaves it alone, because
    /// isCountingForPower is set at the same time.
    /// </summary>
    [Header("子弹时间速率")]
    public float TimeScaleForStoring;
    //基本攻击力
    [Header("猪脚攻击力")]
    public int PlayerAttackValue;
    [Header("Boss距离")]
    public float BossDistance;
    /// <summary>
    /// Scale passed to the pool for the diamond pickup particle.
    /// </summary>
    [Header("拾取宝石特效大小")]
    public float DiamonsParticleScale;
    /// <summary>
    /// Passed as the scale of the kettlebell pickup particles in OnTriggerEnter.
    /// </summary>
    [Header("拾取爱心特效大小")]
    public float HeartParticleScale;
    /// <summary>
    /// Scale for the color-change particles spawned on ChangePlayerColor contacts.
    /// </summary>
    [Header("角色变色特效大小")]
    public float CHangeColorParticleScale;

    protected override void Awake()
    {
        base.Awake();
        // IniGame caches the components and resets the visuals, then OnLoadNextScene loads the
        // level values and resets the run state; both finish before the first Update.
        IniGame();
        OnLoadNextScene();
    }

    private void Update()
    {
        // Order matters here. PlayerRun can end a slide or jump by requesting Running, and
        // CheckNextAni forwards that to the Animator in the same frame.
        PlayerRun();
        CheckNextAni();
        RotationControl();
        Count();
    }



    private void IniGame()
    {
        // Both components must be on this object; the rest of the class uses them without checks.
        ani = this.GetComponent<Animator>();
        _characterController = gameObject.GetComponent<CharacterController>();
        m_gameState = GameState.Ready;
        // Material 0 is the resting red look, which matches the red color that OnLoadNextScene
        // sets.
        ChangeColorByMaterial(0);
        StopCrazyState();
        // Sets the Animator straight to 0 (MainChar_Idle) without going through CheckNextAni.
        ani.SetInteger("PlayerState", 0);
        for (int i = 0; i < 3; i++)
        {
            PlayerUnderAttackEffect[i].Stop();
        }
    }


    //跑步方向改变轴向
    private void RotationControl()
    {
        // Writes a fixed yaw every frame: one direction for positive sideways speed, the mirror
        // for negative speed and none for zero, so any other rotation set on this transform is
        // overwritten.
        if (m_speed_x > 0)
        {
            transform.localRotation = new Quaternion(0, 0.2f, 0, 1f);
        }
        else if (m_speed_x < 0)
        {
            transform.localRotation = new Quaternion(0, -0.2f, 0, 1f);
        }
        else
        {
            transform.localRotation = new Quaternion(0, 0, 0, 1f);
        }
    }



    //奔跑逻辑 跳跃下落三个动画状态
    private void PlayerRun() {
        // Only Running, Boss and Dead move the character; in Ready, FightBoss, End and Win the
        // controller is not moved at all.
        if (m_gameState == GameState.Running)
        {
            // Sideways and forward speeds are taken fresh each frame, while y carries over.
            moveDirection.x = m_speed_x;
            moveDirection.z = m_speed_z;
            // The first gravity step scales with m_jumpSpeed and is followed by a Move. A fixed 20
            // units per second squared drop and a second Move come later, so the controller moves
            // twice per frame. With m_jumpSpeed 10 and a 0.02 s frame, y drops by 0.2 and then by
            // 0.4.
            moveDirection.y -= Time.deltaTime * m_jumpSpeed;
            _characterController.Move(moveDirection * Time.deltaTime);
            // Halves the capsule (center 0.5, height 1) while sliding and keeps it that way until
            // timer passes Roll_Timer; BackToRunningAni then restores the full size.
            if (m_nextPlayerAniState == PlayerAniState.MainChar_Slide)
            {
                _characterController.center = new Vector3(0, 0.5f, 0);//原先是1
                _characterController.height = 1f;//原先是2

                timer += Time.deltaTime;
                if (timer > Roll_Timer)
                {
                    BackToRunningAni();
                }
            }
            // Checked after the frame's first Move, so once a launch has lifted the controller,
            // isGrounded stays false until it lands again.
            if (m_nextPlayerAniState == PlayerAniState.MainChar_Jump)
            {
                if (_characterController.isGrounded)
                {
                    BackToRunningAni();
                }
            }
            // Fixed extra gravity, applied regardless of m_jumpSpeed, followed by the second Move.
            moveDirection.y -= 20 * Time.deltaTime;
            _characterController.Move(moveDirection * Time.deltaTime);
        }
        else if (m_gameState == GameState.Boss) {
            //保持在薄板中间
            if (transform.position.x > 0.05f)
            {
                // Steers back toward x = 0 at 3 units per second, with a dead zone of 0.05 either
                // side; for example at x = 0.5 it moves left until x is within 0.05.
                moveDirection.x = -3;
            }
            else if (transform.position.x < -0.05f)
            {
                moveDirection.x = 3;
            }
            else
            {
                moveDirection.x = 0;
            }
            // Forward motion, gravity, slide and jump handling work the same as in Running.
            moveDirection.z = m_speed_z;
            moveDirection.y -= Time.deltaTime * m_jumpSpeed;
            _characterController.Move(moveDirection * Time.deltaTime);
            if (m_nextPlayerAniState == PlayerAniState.MainChar_Slide)
            {
                _characterController.center = new Vector3(0, 0.5f, 0);//原先是1
                _characterController.height = 1f;//原先是2

                timer += Time.deltaTime;
                if (timer > Roll_Timer)
                {
                    BackToRunningAni();
                }
            }
            if (m_nextPlayerAniState == PlayerAniState.MainChar_Jump)
            {
                if (_characterController.isGrounded)
                {
                    BackToRunningAni();
                }
            }
            moveDirection.y -= 20 * Time.deltaTime;
            _characterController.Move(moveDirection * Time.deltaTime);

            // Counts timer2 down from its Inspector value during the boss approach.
            timer2 -= Time.deltaTime;
        }
        else if (m_gameState == GameState.Dead) {
            // Dead stops horizontal motion but keeps gravity, so the body still falls.
            moveDirection.x = 0;
            moveDirection.z = 0;
            moveDirection.y -= Time.deltaTime * m_jumpSpeed;


            _characterController.Move(moveDirection * Time.deltaTime);
            if (m_nextPlayerAniState == PlayerAniState.MainChar_Slide)
            {
                _characterController.center = new Vector3(0, 0.5f, 0);//原先是1
                _characterController.height = 1f;//原先是2

                timer += Time.deltaTime;
                if (timer > Roll_Timer)
                {
                    BackToRunningAni();
                }
            }
            if (m_nextPlayerAniState == PlayerAniState.MainChar_Jump)
            {
                if (_characterController.isGrounded)
                {
                    BackToRunningAni();
                }
            }
            moveDirection.y -= 20 * Time.deltaTime;
            _characterController.Move(moveDirection * Time.deltaTime);

        }
    }



    //回到正常状态碰撞体
    public void BackToRunningAni() {
        // Called when a slide times out or a jump lands. It restores the full capsule (center 1,
        // height 2), clears the slide timer and requests Running.
        timer = 0;
        _characterController.center = new Vector3(0, 1f, 0);
        _characterController.height = 2f;
        m_nextPlayerAniState = PlayerAniState.MainChar_Running;
    }


    //开始游戏逻辑
    public void StartGame() {
        // Runs once per level, because m_gameRun stays true until OnLoadNextScene resets it.
        if (!m_gameRun)
        {
            // Seeds the velocity with y = 0, so gravity starts from rest.
            moveDirection = new Vector3(m_speed_x, 0f, m_speed_z);

            m_gameRun = true;
            m_gameState = GameState.Running;
            m_nextPlayerAniState = PlayerAniState.MainChar_Running;
            // A missing TipsToStartObj is logged and skipped, and the start goes ahead anyway.
            if (MonoSingleton<UIManegerMent>.Instance.TipsToStartObj == null) {
                Debug.LogError("没有选择开始提示物体");
            }
            else
            {
                MonoSingleton<UIManegerMent>.Instance.TipsToStartObj.SetActive(false);
            }
            Debug.LogError("Running");

            
            //非暂停按钮 非touch按钮的debug按钮其他游戏内按钮不显示或者禁用
            for (int i = 1; i < MonoSingleton<UIManegerMent>.Instance.AllGameingPanelBtn.Length; i++)
            {
                // Index 0 of AllGameingPanelBtn is left as it was; every other button is hidden.
                MonoSingleton<UIManegerMent>.Instance.AllGameingPanelBtn[i].SetActive(false);
            }
            for (int i = 0; i < MonoSingleton<UIManegerMent>.Instance.AllGameingPanelImg.Length; i++)
            {
                // Images 0 and 1 are hidden and all later images are shown.
                if (i < 2)
                {
                    MonoSingleton<UIManegerMent>.Instance.AllGameingPanelImg[i].SetActive(false);
                }else
                {
                    MonoSingleton<UIManegerMent>.Instance.AllGameingPanelImg[i].SetActive(true);
                }
            }
        }
    }


    //切换到下个动作
    public void CheckNextAni() {
        // The Animator is only written when the request differs from the last state sent, so
        // repeating a request does nothing. A request made after this call in a frame is sent on
        // the next frame.
        if (m_playerAniState != m_nextPlayerAniState)
        {
            m_playerAniState = m_nextPlayerAniState;
            ani.SetInteger("PlayerState", (int)m_nextPlayerAniState);
        }
    }

    //跳跃一次
    public void JumpOnce(float m_Speed_jump)
    {
        // The Jump animation is requested even in the air, but the upward speed is only applied
        // when grounded. A mid-air call therefore changes the animation and the fall rate without
        // launching.
        m_nextPlayerAniState = PlayerAniState.MainChar_Jump;

        // Stored before the grounded check because PlayerRun also uses it as gravity.
        m_jumpSpeed = m_Speed_jump;

        if (_characterController.isGrounded)
        {
            moveDirection.y = m_jumpSpeed;
        }

    }


    //伤害引起的变色
    internal void Damage_changeColor()
    {
        // Materials 3, 4 and 5 are the damage looks for red, green and yellow; any other color
        // keeps the current material. StopDamageColor restores the resting look after
        // DamageParticleTime seconds of scaled time.
        switch (m_Color)
        {
            case Const.ColorType.red:
                ChangeColorByMaterial(3);
                break;
            case Const.ColorType.green:
                ChangeColorByMaterial(4);
                break;
            case Const.ColorType.yellow:
                ChangeColorByMaterial(5);
                break;
            default:
                break;
        }
        // Each call schedules its own restore, so overlapping calls each end with a restore to the
        // resting look of whatever color is current when it runs.
        Invoke("StopDamageColor", DamageParticleTime);
    }


    //拾取色彩引起的变色
    internal void NoDamage_changeColor()
    {
        // Works like Damage_changeColor but uses the pickup materials 6, 7 and 8.
        switch (m_Color)
        {
            case Const.ColorType.red:
                ChangeColorByMaterial(6);
                break;
            case Const.ColorType.green:
                ChangeColorByMaterial(7);
                break;
            case Const.ColorType.yellow:
                ChangeColorByMaterial(8);
                break;
            default:
                break;
        }
        Invoke("StopDamageColor", DamageParticleTime);
    }

    /// <summary>
    /// Invoked by name, so renaming it breaks the scheduled restore without any compile error.
    /// </summary>
    private void StopDamageColor()
    {
        // Resting materials are 0 for red, 1 for green and 2 for yellow, chosen from m_Color at
        // the moment the restore runs.
        switch (m_Color)
        {
            case Const.ColorType.red:
                ChangeColorByMaterial(0);
                break;
            case Const.ColorType.green:
                ChangeColorByMaterial(1);
                break;
            case Const.ColorType.yellow:
                ChangeColorByMaterial(2);
                break;
            default:
                break;
        }
    }


    public void ChangeToCrazy()
    {
        // Switches OnTriggerEnter to the Crazy branch, where a wrong kettlebell, MagmaRoad or a
        // roadblock ends the mode again. It does not check the current mode, so calling it while
        // in God replaces God with Crazy.
        m_God = PlayerIsGod.Crazy;
        MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.Countdown_bell_01);
        for (int i = 0; i < 4; i++)
        {
            CrazyParticles[i].SetActive(true);
        }
    }


    public void StopCrazyState()
    {
        // Called from IniGame, so CrazyParticles must be assigned before Awake.
        for (int i = 0; i < 4; i++)
        {
            CrazyParticles[i].SetActive(false);
        }
        m_God = PlayerIsGod.Normal;
    }




    //触发事件
   private void OnTriggerEnter(Collider other)
    {
        // Checked before and apart from the mode switch below, so a Boss contact acts in every
        // mode. It moves the player to FightBoss, where PlayerRun no longer moves the character.
        if (other.tag == "Boss") {
            MonoSingleton<CameraControler>.Instance.GameState_Camera = GameState.Boss;

            //通知UI开始倒计时
            m_gameState = GameState.FightBoss;
            MonoSingleton<UIManegerMent>.Instance.StartCountTimeForBoss();
            SetNextAni(PlayerAniState.MainChar_Idle);

        }


        // The three mode branches handle the same tags. Crazy differs by ending the mode on a
        // wrong kettlebell, on MagmaRoad and after a roadblock death; Normal and God run the same
        // actions.
        if (m_God == PlayerIsGod.Normal) {
            switch (other.tag)
            {
                case "Rewards_Kettlebell":
                    // A matching color gives the pickup sound, a color particle, the pickup tint
                    // and attack +1. A mismatch gives attack -1, the damage tint and the wrong
                    // sound. The kettlebell is destroyed either way, and the object must carry a
                    // KettlebellObj.
                    if (other.transform.GetComponent<KettlebellObj>().KettlebellColor == m_Color)
                    {
                        MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.Pick_Kettlebell_01);
                        //Particle Play 粒子特效播放
                        switch (m_Color)
                        {
                            case Const.ColorType.red:
                                MonoSingleton<PoolController>.Instance.InstantiateObj(Const.ObjType.Particle_kettlebell_red, new Vector3(0, 1, -0.2f), HeartParticleScale);

                                break;
                            case Const.ColorType.green:
                                MonoSingleton<PoolController>.Instance.InstantiateObj(Const.ObjType.Particle_kettlebell_green, new Vector3(0, 1, -0.2f), HeartParticleScale);

                                break;
                            case Const.ColorType.yellow:
                                MonoSingleton<PoolController>.Instance.InstantiateObj(Const.ObjType.Particle_kettlebell_yellow, new Vector3(0, 1, -0.2f), HeartParticleScale);

                                break;
                            default:
                                break;
                        }
                        //改变玩家颜色
                        NoDamage_changeColor();
                        //玩家攻击力加一
                        AttackValueChange(1);
                    }
                    else
                    {
                        //播放不同颜色音效
                        //玩家攻击力减一
                        AttackValueChange(-1);
                        //改变玩家颜色
                        Damage_changeColor();
                        MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.Pick_KettlebellWrong_01);
                    }
                    Destroy(other.gameObject);
                    break;
                case "Rewards_Diamond":
                    // Spawns the particle, plays the sound, destroys the pickup and then adds one
                    // diamond through the UI manager.
                    MonoSingleton<PoolController>.Instance.InstantiateObj(Const.ObjType.Particle_diamond, new Vector3(0, 1, 0), DiamonsParticleScale);
                    MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.Pick_diamond_01);
                    Destroy(other.gameObject);
                    MonoSingleton<UIManegerMent>.Instance.AddOrSubtractDiamonds(1, false);
                    break;
                case "ChangePlayerColor":
                    // Only spawns the particle for the object's color; m_Color itself is not
                    // changed in this method.
                    switch (other.GetComponent<ChangeColorObj>().ChangeColor)
                    {
                        case Const.ColorType.red:
                            MonoSingleton<PoolController>.Instance.InstantiateObj(Const.ObjType.Particle_changeColor_red, new Vector3(0, 0.2f, 0), CHangeColorParticleScale);

                            break;
                        case Const.ColorType.green:
                            MonoSingleton<PoolController>.Instance.InstantiateObj(Const.ObjType.Particle_changeColor_green, new Vector3(0, 0.2f, 0), CHangeColorParticleScale);
                            break;
                        case Const.ColorType.yellow:
                            MonoSingleton<PoolController>.Instance.InstantiateObj(Const.ObjType.Particle_changeColor_yellow, new Vector3(0, 0.2f, 0), CHangeColorParticleScale);
                            break;
                        default:
                            break;
                    }

                    break;
                // No action outside Crazy mode.
                case "MagmaRoad":
                    break;
                case "Roadblocks":
                    // Hitting a roadblock ends the run in both Normal and God modes.
                    PlayerDead();
                    break;
                case "BossRoad":
                    // BossArriving switches PlayerRun to its centering Boss branch. Touch input
                    // stops, the sideways speed is cleared and the running panel is replaced by
                    // the boss panel.
                    BossArriving();

                    MonoSingleton<UIManegerMent>.Instance.StopTouchController();
                    m_speed_x = 0;
                    MonoSingleton<UIManegerMent>.Instance.GetPanel(Const.PanelType.GameingPanel).SetActive(false);
                    //显示打Boss的面板
                    MonoSingleton<UIManegerMent>.Instance.GetPanel(Const.PanelType.BossPanel).SetActive(true);
                    break;
                default:
                    break;
            }
        }
        else
        {
            if (m_God == PlayerIsGod.Crazy)
            {
                switch (other.tag)
                {
                    case "Rewards_Kettlebell":
                        if (other.transform.GetComponent<KettlebellObj>().KettlebellColor == m_Color)
                        {
                            MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.Pick_Kettlebell_01);
                            //Particle Play 粒子特效播放
                            switch (m_Color)
                            {
                                case Const.ColorType.red:
                                    MonoSingleton<PoolController>.Instance.InstantiateObj(Const.ObjType.Particle_kettlebell_red, new Vector3(0, 1, -0.2f), HeartParticleScale);

                                    break;
                                case Const.ColorType.green:
                                    MonoSingleton<PoolController>.Instance.InstantiateObj(Const.ObjType.Particle_kettlebell_green, new Vector3(0, 1, -0.2f), HeartParticleScale);

                                    break;
                                case Const.ColorType.yellow:
                                    MonoSingleton<PoolController>.Instance.InstantiateObj(Const.ObjType.Particle_kettlebell_yellow, new Vector3(0, 1, -0.2f), HeartParticleScale);

                                    break;
                                default:
                                    break;
                            }
                            //改变玩家颜色
                            NoDamage_changeColor();
                            //玩家攻击力加一
                            AttackValueChange(1);
                        }
                        else
                        {
                            //播放不同颜色音效
                            //玩家攻击力减一
                            AttackValueChange(-1);
                            //改变玩家颜色
                            Damage_changeColor();
                            // In Crazy, a wrong kettlebell also ends the mode, after the damage
                            // tint has been scheduled.
                            StopCrazyState();
                            MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.Pick_KettlebellWrong_01);
                        }
                        Destroy(other.gameObject);
                        break;
                    case "Rewards_Diamond":
                        MonoSingleton<PoolController>.Instance.InstantiateObj(Const.ObjType.Particle_diamond, new Vector3(0, 1, 0), DiamonsParticleScale);
                        MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.Pick_diamond_01);
                        Destroy(other.gameObject);
                        MonoSingleton<UIManegerMent>.Instance.AddOrSubtractDiamonds(1, false);
                        break;
                    case "ChangePlayerColor":
                        switch (other.GetComponent<ChangeColorObj>().ChangeColor)
                        {
                            case Const.ColorType.red:
                                MonoSingleton<PoolController>.Instance.InstantiateObj(Const.ObjType.Particle_changeColor_red, new Vector3(0, 0.2f, 0), CHangeColorParticleScale);
                                break;
                            case Const.ColorType.green:
                                MonoSingleton<PoolController>.Instance.InstantiateObj(Const.ObjType.Particle_changeColor_green, new Vector3(0, 0.2f, 0), CHangeColorParticleScale);

                                break;
                            case Const.ColorType.yellow:
                                MonoSingleton<PoolController>.Instance.InstantiateObj(Const.ObjType.Particle_changeColor_yellow, new Vector3(0, 0.2f, 0), CHangeColorParticleScale);

                                break;
                            default:
                                break;
                        }

                        break;
                    case "MagmaRoad":
                        // MagmaRoad only matters in Crazy, where it ends the mode.
                        StopCrazyState();
                        break;
                    case "Roadblocks":
                        // PlayerDead runs first, and then the crazy particles are turned off.
                        PlayerDead();
                        StopCrazyState();
                        break;
                    case "BossRoad":
                        BossArriving();

                        MonoSingleton<UIManegerMent>.Instance.StopTouchController();
                        m_speed_x = 0;
                        MonoSingleton<UIManegerMent>.Instance.GetPanel(Const.PanelType.GameingPanel).SetActive(false);
                        //显示打Boss的面板
                        MonoSingleton<UIManegerMent>.Instance.GetPanel(Const.PanelType.BossPanel).SetActive(true);
                        break;
                    default:
                        break;
                }
            }
            else if (m_God == PlayerIsGod.God)
            {
                switch (other.tag)
                {
                    case "Rewards_Kettlebell":
                        if (other.transform.GetComponent<KettlebellObj>().KettlebellColor == m_Color)
                        {
                            MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.Pick_Kettlebell_01);
                            //Particle Play 粒子特效播放
                            switch (m_Color)
                            {
                                case Const.ColorType.red:
                                    MonoSingleton<PoolController>.Instance.InstantiateObj(Const.ObjType.Particle_kettlebell_red, new Vector3(0, 1, -0.2f), HeartParticleScale);
                                    break;
                                case Const.ColorType.green:
                                    MonoSingleton<PoolController>.Instance.InstantiateObj(Const.ObjType.Particle_kettlebell_green, new Vector3(0, 1, -0.2f), HeartParticleScale);
                                    break;
                                case Const.ColorType.yellow:
                                    MonoSingleton<PoolController>.Instance.InstantiateObj(Const.ObjType.Particle_kettlebell_yellow, new Vector3(0, 1, -0.2f), HeartParticleScale);
                                    break;
                                default:
                                    break;
                            }
                            //改变玩家颜色
                            NoDamage_changeColor();
                            //玩家攻击力加一
                            AttackValueChange(1);
                        }
                        else
                        {
                            //播放不同颜色音效
                            //玩家攻击力减一
                            AttackValueChange(-1);
                            //改变玩家颜色
                            Damage_changeColor();
                            MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.Pick_KettlebellWrong_01);
                        }
                        Destroy(other.gameObject);
                        break;
                    case "Rewards_Diamond":
                        MonoSingleton<PoolController>.Instance.InstantiateObj(Const.ObjType.Particle_diamond, new Vector3(0, 1, 0), DiamonsParticleScale);
                        MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.Pick_diamond_01);
                        Destroy(other.gameObject);
                        MonoSingleton<UIManegerMent>.Instance.AddOrSubtractDiamonds(1, false);
                        break;
                    case "ChangePlayerColor":
                        switch (other.GetComponent<ChangeColorObj>().ChangeColor)
                        {
                            case Const.ColorType.red:
                                MonoSingleton<PoolController>.Instance.InstantiateObj(Const.ObjType.Particle_changeColor_red, new Vector3(0, 0.2f, 0), CHangeColorParticleScale);
                                break;
                            case Const.ColorType.green:
                                MonoSingleton<PoolController>.Instance.InstantiateObj(Const.ObjType.Particle_changeColor_green, new Vector3(0, 0.2f, 0), CHangeColorParticleScale);
                                break;
                            case Const.ColorType.yellow:
                                MonoSingleton<PoolController>.Instance.InstantiateObj(Const.ObjType.Particle_changeColor_yellow, new Vector3(0, 0.2f, 0), CHangeColorParticleScale);
                                break;
                            default:
                                break;
                        }

                        break;
                    case "MagmaRoad":
                        break;
                    case "Roadblocks":
                        PlayerDead();
                        break;
                    case "BossRoad":
                        BossArriving();

                        MonoSingleton<UIManegerMent>.Instance.StopTouchController();
                        m_speed_x = 0;
                        MonoSingleton<UIManegerMent>.Instance.GetPanel(Const.PanelType.GameingPanel).SetActive(false);
                        //显示打Boss的面板
                        MonoSingleton<UIManegerMent>.Instance.GetPanel(Const.PanelType.BossPanel).SetActive(true);
                        break;
                    default:
                        break;
                }
            }
        }
    }

    #region Attack

    public void AttackValueChange(int index)
    {
        // Clamps the value between the configured base and 55. With a base of 10, 10 - 1 stays 10,
        // 54 + 1 gives 55 and 55 + 1 stays 55; larger steps are clamped the same way.
        PlayerAttackValue = Mathf.Clamp(PlayerAttackValue + index, _ConfigDataObj.PlayerInfo.PlayerAttackValue, 55);
    }



    public void PlayerDead()
    {
        // Dead keeps gravity in PlayerRun. The camera is switched to Dead, touch input stops and
        // the lose panel is shown. This method does not end Crazy mode; PlayeDeadSound and the
        // Crazy roadblock branch do that.
        m_gameState = GameState.Dead;
        m_nextPlayerAniState = PlayerAniState.MainChar_Death;
        //关闭相机跟随
        MonoSingleton<CameraControler>.Instance.GameState_Camera = GameState.Dead;
        MonoSingleton<UIManegerMent>.Instance.StopTouchController();
        MonoSingleton<UIManegerMent>.Instance.ShowLosePanel();

    }

    private void BossArriving()
    {
        // Only changes the state; the callers in OnTriggerEnter handle the UI and the speed.
        m_gameState = GameState.Boss;
        Debug.LogError("Boss");
    }


    public void ChangeColorByMaterial(int i) {
        // Replaces the renderer's material with AllPlayerMaterial[i]; an index outside the array
        // throws.
        PlayerModel.GetComponent<SkinnedMeshRenderer>().material = AllPlayerMaterial[i];
    }

    #endregion

    #region 音频添加
    public void OnLoadNextScene()
    {
        // The color is reset to red, but the material is not changed here; only IniGame sets
        // material 0 to match it.
        m_Color = Const.ColorType.red;
        transform.position = new Vector3(0f, 0, 0);
        // The level index is the build index minus one, so build index 1 reads LevelDatas[0]. The
        // active scene must therefore be at build index 1 or above and have a matching entry.
        int Index = UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex - 1;
        KettlebellNumToCrazy = _ConfigDataObj.LevelDatas[Index].NumToCrazy;
        // Resets attack to the configured base, which is also the lower bound used by
        // AttackValueChange.
        PlayerAttackValue = _ConfigDataObj.PlayerInfo.PlayerAttackValue;
        // Clearing m_gameRun lets StartGame run again for this level.
        m_gameRun = false;
        m_gameState = GameState.Ready;
        m_nextPlayerAniState = PlayerAniState.MainChar_Idle;
        m_God = PlayerIsGod.Normal;
    }

    public void SetNextAni(PlayerControler.PlayerAniState playerAniState)
    {
        // Only the listed basic states are accepted. The victory states and any other value, such
        // as an attack state, leave the current request unchanged; the attack, flurry, final and
        // victory methods write m_nextPlayerAniState directly.
        switch (playerAniState)
        {
            case PlayerAniState.MainChar_Idle:
                m_nextPlayerAniState = PlayerAniState.MainChar_Idle;
                break;
            case PlayerAniState.MainChar_Running:
                m_nextPlayerAniState = PlayerAniState.MainChar_Running;
                break;
            case PlayerAniState.MainChar_Jump:
                m_nextPlayerAniState = PlayerAniState.MainChar_Jump;
                break;
            case PlayerAniState.MainChar_Slide:
                m_nextPlayerAniState = PlayerAniState.MainChar_Slide;
                break;
            case PlayerAniState.MainChar_Death:
                m_nextPlayerAniState = PlayerAniState.MainChar_Death;
                break;
            case PlayerAniState.MainChar_Revive:
                m_nextPlayerAniState = PlayerAniState.MainChar_Revive;
                break;
            case PlayerAniState.MainChar_Lose_01:
                m_nextPlayerAniState = PlayerAniState.MainChar_Lose_01;
                break;
            case PlayerAniState.MainChar_Hit_01:
                m_nextPlayerAniState = PlayerAniState.MainChar_Hit_01;
                break;
            case PlayerAniState.Main_StoringPower_01:
                m_nextPlayerAniState = PlayerAniState.Main_StoringPower_01;
                break;
            case PlayerAniState.Main_EasyManStoringpower:
                m_nextPlayerAniState = PlayerAniState.Main_EasyManStoringpower;
                break;
            case PlayerAniState.MainChar_Victory_01:
                break;
            case PlayerAniState.MainChar_Victory_02:
                break;
            case PlayerAniState.MainChar_Victory_03:
                break;
            default:
                break;
        }
    }

    //随机播放攻击动画
    public void SetRandomAttackAni()
    {
        // Random.Range with int bounds excludes the maximum, so this yields 2 to 5 and picks one
        // of MainChar_Atack_02 to 05.
        int LastIndex = UnityEngine.Random.Range(2, 6);
        // Kept so SetRandomTwiceAttackAni can choose a different attack.
        LastNormalAttackValue = LastIndex;
        switch (LastIndex)
        {
            case 1:
                m_nextPlayerAniState = PlayerAniState.MainChar_Atack_01;
                break;
            case 2:
                m_nextPlayerAniState = PlayerAniState.MainChar_Atack_02;
                break;
            case 3:
                m_nextPlayerAniState = PlayerAniState.MainChar_Atack_03;
                break;
            case 4:
                m_nextPlayerAniState = PlayerAniState.MainChar_Atack_04;
                break;
            case 5:
                m_nextPlayerAniState = PlayerAniState.MainChar_Atack_05;
                break;
        }
    }

    //随机播放攻击动画
    public void SetRandomTwiceAttackAni()
    {
        // Draws 2 to 5 and, if that repeats the last attack, steps up by one, or down from 5. Last
        // 3 with a roll of 3 gives 4, and last 5 with a roll of 5 gives 4. LastNormalAttackValue
        // is not updated here, so the comparison is always with SetRandomAttackAni's choice.
        int CurrentIndex = UnityEngine.Random.Range(2, 6);
        if(LastNormalAttackValue == CurrentIndex){
            if(CurrentIndex == 5){
                CurrentIndex--;
            }
            else
            {
                CurrentIndex++;
            }
        }
        switch (CurrentIndex)
        {
            case 1:
                m_nextPlayerAniState = PlayerAniState.MainChar_Atack_01;
                break;
            case 2:
                m_nextPlayerAniState = PlayerAniState.MainChar_Atack_02;
                break;
            case 3:
                m_nextPlayerAniState = PlayerAniState.MainChar_Atack_03;
                break;
            case 4:
                m_nextPlayerAniState = PlayerAniState.MainChar_Atack_04;
                break;
            case 5:
                m_nextPlayerAniState = PlayerAniState.MainChar_Atack_05;
                break;
        }
    }

    //随机播放攻击动画音效
    public void SetRandomAttackSound(int EffectIndex)
    {
        // The camera shakes on every hit, whatever the boss type.
        MonoSingleton<CameraControler>.Instance.ShakeCameraForAttack();
        // Freezes time for a hit-stop. With isCountingForPower false, Count restores 1 after
        // StopTime unscaled seconds; NormolAttackSetNextAni and FinaAniDone also restore it.
        // Invoke delays scheduled during the freeze do not advance until then.
        Time.timeScale = 0;
        // Each boss type has its own reaction. EffectIndex is only used for Enemy, and BigEnemy
        // gets nothing beyond the shake and the freeze.
        switch (BossClickBtn.Instance._BossType)
        {
            case Const.BossType.Car://小车 
                #region Car
                if (BossClickBtn.Instance.broken)
                {
                    CarBossObj.Instance.Broken();//车破裂
                }
                // Range(1, 7) yields 1 to 6, which picks one of the six car hit sounds; Box uses
                // the same draw.
                switch (UnityEngine.Random.Range(1, 7))
                {
                    case 1:
                        MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.Hit_car_01);
                        break;
                    case 2:
                        MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.Hit_car_02);
                        break;
                    case 3:
                        MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.Hit_car_03);
                        break;
                    case 4:
                        MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.Hit_car_04);
                        break;
                    case 5:
                        MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.Hit_car_05);
                        break;
                    case 6:
                        MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.Hit_car_06);
                        break;
                }
                // The car hit effect follows the animation last sent to the Animator: Atack_02 and
                // Atack_05 use effect 1, the other attacks and both final attacks use 0, and any
                // other state shows none.
                switch (m_playerAniState)
                {
                    case PlayerAniState.MainChar_Final_Atack_01:
                        CarBossObj.Instance.CarUnderHitEffect(0);
                        break;
                    case PlayerAniState.MainChar_Final_Atack_02:
                        CarBossObj.Instance.CarUnderHitEffect(0);
                        break;
                    case PlayerAniState.MainChar_Atack_01:
                        CarBossObj.Instance.CarUnderHitEffect(0);
                        break;
                    case PlayerAniState.MainChar_Atack_02:
                        CarBossObj.Instance.CarUnderHitEffect(1);
                        break;
                    case PlayerAniState.MainChar_Atack_03:
                        CarBossObj.Instance.CarUnderHitEffect(0);
                        break;
                    case PlayerAniState.MainChar_Atack_04:
                        CarBossObj.Instance.CarUnderHitEffect(0);
                        break;
                    case PlayerAniState.MainChar_Atack_05:
                        CarBossObj.Instance.CarUnderHitEffect(1);
                        break;
                    default:
                        break;
                }
                CarBossObj.Instance.UnderHitAni();
                BossClickBtn.Instance.DamageForCar();

                #endregion
                break;
            case Const.BossType.Enemy:
                //击打儿童
                #region EasyMan
                BossClickBtn.Instance.DamageForEasyMan();
                // Flips between 1 and 2 and plays the new value, so successive hits alternate
                // EasyManController animations 2, 1, 2 and so on, starting with 2.
                switch (EasyManUnderAttack)
                {
                    case 1:
                        EasyManUnderAttack = 2;
                        EasyManController.Instance.PlayAni(2);
                        break;
                    case 2:
                        EasyManUnderAttack = 1;
                        EasyManController.Instance.PlayAni(1);
                        break;
                    default:
                        break;
                }
                // Range(1, 3) yields 1 or 2.
                switch (UnityEngine.Random.Range(1, 3))
                {
                    case 1:
                        MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.HitSound_01);

                        break;
                    case 2:
                        MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.HitSound_02);
                        break;
                    default:
                        break;
                }
                EasyManController.Instance.PlayUnderAttackEffect(EffectIndex);
                #endregion
                break;
            case Const.BossType.CoundPower: //梯子
                #region Laider
                switch (UnityEngine.Random.Range(1, 3))
                {
                    case 1:
                        MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.HitSound_01);
                        break;
                    case 2:
                        MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.HitSound_02);
                        break;
                    default:
                        break;
                }
                // HammerHit's reset is an Invoke on scaled time, so its three seconds only start
                // passing once the time scale has been restored.
                HammerHit();
                MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.char_jump_01);
                #endregion
                break;
            case Const.BossType.BigEnemy://Dog
                break;
            case Const.BossType.Box://宝箱
                switch (UnityEngine.Random.Range(1, 7))
                {
                    case 1:
                        MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.Hit_car_01);
                        break;
                    case 2:
                        MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.Hit_car_02);
                        break;
                    case 3:
                        MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.Hit_car_03);
                        break;
                    case 4:
                        MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.Hit_car_04);
                        break;
                    case 5:
                        MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.Hit_car_05);
                        break;
                    case 6:
                        MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.Hit_car_06);
                        break;
                }
                BossClickBtn.Instance.DamageForBox();
                break;
        }

    }


    //乱舞动画
    public void SetRandomLwAni()
    {
        // Range(1, 6) yields 1 to 5, which picks one of the five MainChar_Attack_LW states.
        switch (UnityEngine.Random.Range(1, 6))
        {
            case 1:
                m_nextPlayerAniState = PlayerAniState.MainChar_Attack_LW_01;
                break;
            case 2:
                m_nextPlayerAniState = PlayerAniState.MainChar_Attack_LW_02;
                break;
            case 3:
                m_nextPlayerAniState = PlayerAniState.MainChar_Attack_LW_03;
                break;
            case 4:
                m_nextPlayerAniState = PlayerAniState.MainChar_Attack_LW_04;
                break;
            case 5:
                m_nextPlayerAniState = PlayerAniState.MainChar_Attack_LW_05;
                break;
        }
    }


    /// <summary>
    /// An argument of 1 starts the charged version: the camera animation plays and the state is
    /// always Final_Atack_02. Any other value picks Final_Atack_01 or 02 at random and leaves the
    /// camera alone.
    /// </summary>
    public void SetFinalAttack(int CountingPower)
    {
        //进行储力
        if (CountingPower == 1)
        {
            //开始储力撸杆动画
            MonoSingleton<CameraControler>.Instance.SetCountingPowerCameraAni2();
            m_nextPlayerAniState = PlayerAniState.MainChar_Final_Atack_02;
            return;
        }
        switch (UnityEngine.Random.Range(1, 3))
        {
            case 1:
                m_nextPlayerAniState = PlayerAniState.MainChar_Final_Atack_01;
                break;
            case 2:
                m_nextPlayerAniState = PlayerAniState.MainChar_Final_Atack_02;
                break;
        }
    }




    public void SetVictoryAni()
    {
        // Range(1, 4) yields 1 to 3, which picks one of the three victory states; RealVictory
        // calls this after a win.
        switch (UnityEngine.Random.Range(1, 4))
        {
            case 1:
                m_nextPlayerAniState = PlayerAniState.MainChar_Victory_01;
                break;
            case 2:
                m_nextPlayerAniState = PlayerAniState.MainChar_Victory_02;
                break;
            case 3:
                m_nextPlayerAniState = PlayerAniState.MainChar_Victory_03;
                break;

        }
    }
    //----------------Sounds-----------------------


    public void PlayRunningSound()
    {
        // Draws 10 to 15 and casts it straight to Auido_Effect, so the result depends on the
        // declaration order of that enum. On water, one fixed sound plays instead.
        int Index = UnityEngine.Random.Range(10, 16);
        if (!isOnWater)
        {
            MonoSingleton<AudioController>.Instance.PlayEffect((EnumResources.Auido_Effect)(Index));
        }
        else
        {
            MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.char_run_onwater_01);
        }
    }



    public void PlayeDeadSound()
    {
        MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.Challenge_failed);
        MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.char_die_01);
        // Also ends Crazy mode, since PlayerDead does not.
        if (m_God == PlayerIsGod.Crazy)
        {
            StopCrazyState();
        }
    }


    public void PlayJumpSound()
    {
        // Draws 5 to 9 and casts it to Auido_Effect, relying on that enum's order just as
        // PlayRunningSound does.
        int Index = UnityEngine.Random.Range(5, 10);
        MonoSingleton<AudioController>.Instance.PlayEffect((EnumResources.Auido_Effect)(Index));
    }

    public void PlaySliderSound()
    {
        MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.char_slide_01);
    }



    public void NormolAttackSetNextAni()
    {
        // Ends the hit-stop from SetRandomAttackSound immediately, whatever Count has timed so
        // far.
        Time.timeScale = 1;
        switch (BossClickBtn.Instance._BossType)
        {
            case Const.BossType.Car:
                // After a winning hit, the final attack follows and the quick-click button is
                // hidden; otherwise IsAttacking is cleared and the player returns to idle. Box
                // below follows the same pattern.
                if (BossClickBtn.Instance.Win)
                {
                    Debug.Log("赢"); 
                    //切换到上一步状态 击打结束接下来的动画
                    SetFinalAttack(0);
                    BossClickBtn.Instance.BtnQuickClick.gameObject.SetActive(false);
                }
                else
                {
                    BossClickBtn.Instance.IsAttacking = false;
                    SetNextAni(PlayerAniState.MainChar_Idle);
                }
                break;
            case Const.BossType.Enemy://击打儿童
                // A win leads into the EasyMan power-storing animation. Without a win, round 1
                // moves to 2 with IsAttacking false and round 2 moves to 3 with IsAttacking true,
                // both resetting _timer0; any other round changes nothing here.
                if (BossClickBtn.Instance.Win)
                {
                    Debug.LogError("赢");
                    SetNextAni(PlayerAniState.Main_EasyManStoringpower);
                    BossClickBtn.Instance.BtnQuickClick.gameObject.SetActive(false);
                }
                else
                {
                    //第二轮点击
                    if (BossClickBtn.Instance.RoundForEasyMan == 1)
                    {
                        SetNextAni(PlayerAniState.MainChar_Idle);
                        BossClickBtn.Instance.IsAttacking = false;
                        BossClickBtn.Instance._timer0 = 0;
                        BossClickBtn.Instance.RoundForEasyMan = 2;
                    }
                    else if (BossClickBtn.Instance.RoundForEasyMan == 2)
                    {
                        SetNextAni(PlayerAniState.MainChar_Idle);
                        BossClickBtn.Instance.IsAttacking = true;
                        BossClickBtn.Instance._timer0 = 0;
                        BossClickBtn.Instance.RoundForEasyMan = 3;
                    }
                }
                break;
            case Const.BossType.BigEnemy:
            case Const.BossType.CoundPower:
                break;
            case Const.BossType.Box:
                if (BossClickBtn.Instance.Win)
                {
                    Debug.Log("赢");
                    //切换到上一步状态 击打结束接下来的动画
                    SetFinalAttack(0);
                    BossClickBtn.Instance.BtnQuickClick.gameObject.SetActive(false);
                }
                else
                {
                    BossClickBtn.Instance.IsAttacking = false;
                    SetNextAni(PlayerAniState.MainChar_Idle);
                }
                break;
            default:
                break;
        }
    }


    public void LWAniDone()
    {
        // The idle request is overwritten by SetFinalAttack(0) before CheckNextAni runs, so only
        // the final attack reaches the Animator; the time scale is restored and IsAttacking is set
        // in between.
        SetNextAni(PlayerAniState.MainChar_Idle);
        Time.timeScale = 1;
        BossClickBtn.Instance.IsAttacking = true;
        Debug.LogError("乱舞结束");
        SetFinalAttack(0);
    }

    //设置Boss红血
    public void SetFinalBossBlood()
    {
        // WinBlood is called for Car, Enemy and Box; BigEnemy and CoundPower do nothing.
        switch (BossClickBtn.Instance._BossType)
        {
            case Const.BossType.Car:
                BossClickBtn.Instance.WinBlood();
                break;
            case Const.BossType.Enemy:
                BossClickBtn.Instance.WinBlood();
                break;
            case Const.BossType.BigEnemy:
            case Const.BossType.CoundPower:
                break;
            case Const.BossType.Box:
                BossClickBtn.Instance.WinBlood();
                break;
            default:
                break;
        }
    }

    public void FinaAniDone()
    {
        // For Car, Enemy and Box this plays the victory sound, restores normal time, sets the
        // camera to Win, starts the victory animation after 1 s and shows the win panel after 5 s.
        // The time scale is set to 1 before the Invoke calls, so those delays run in real seconds
        // unless something changes it afterward. CoundPower only switches the camera.
        switch (BossClickBtn.Instance._BossType)
        {
            case Const.BossType.Car:
                //最后一击结束
                MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.Challenge_victory);
                Time.timeScale = 1;
                MonoSingleton<CameraControler>.Instance.GameState_Camera = GameState.Win;
                Invoke("RealVictory", 1f);
                Invoke("WinGame", 5f);

                break;
            case Const.BossType.Enemy:
                //最后一击结束
                MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.Challenge_victory);
                Time.timeScale = 1;
                MonoSingleton<CameraControler>.Instance.GameState_Camera = GameState.Win;
                Invoke("RealVictory", 1f);
                Invoke("WinGame", 5f);
                break;
            case Const.BossType.BigEnemy:
                break;
            case Const.BossType.CoundPower:
                MonoSingleton<CameraControler>.Instance.GameState_Camera = GameState.Win;
                break;
            case Const.BossType.Box:
                MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.Challenge_victory);
                Time.timeScale = 1;
                MonoSingleton<CameraControler>.Instance.GameState_Camera = GameState.Win;
                Invoke("RealVictory", 1f);
                Invoke("WinGame", 5f);
                break;
            default:
                break;        }
    }

    public void RealVictory()
    {
        // Invoked by name from FinaAniDone, so renaming it breaks that call without any compile
        // error.
        SetVictoryAni();
    }



    public void CountPowerStopTime()
    {
    }
    
    //显示获胜面板
    public void WinGame()
    {
        // Invoked by name from FinaAniDone, just like RealVictory.
        MonoSingleton<UIManegerMent>.Instance.ShowWin();
    }

    //显示触摸面板
    public void ShowTouchControllerUI()
    {
        SetIdleAfterHit();
        // FightBoss brings back the boss panel; any other state shows the touch control button
        // instead.
        if(MonoSingleton<PlayerControler>.Instance.m_gameState == GameState.FightBoss )
        {
            MonoSingleton<UIManegerMent>.Instance.GetPanel(Const.PanelType.BossPanel).SetActive(true);
        }
        else
        {
            MonoSingleton<UIManegerMent>.Instance.GetGameingBtn(Const.BtnType.TouchControlBtn).SetActive(true);
        }
    }


    public void EasyManStoringPower()
    {
        // 0.02 is below Count's 0.2 threshold, so unless isCountingForPower is set, Count restores
        // 1 after StopTime unscaled seconds.
        Time.timeScale = 0.02f;
        SetRandomLwAni();
    }


    //开始点击进行蓄力
    public void CountClickStart()
    {
        // Enables the quick-click button, shows the charging particle and sets isCountingForPower,
        // so Count leaves TimeScaleForStoring in place until CountClickEnd.
        BossClickBtn.Instance.BtnQuickClick.interactable = true;
        StoringParticle.SetActive(true);
        isCountingForPower = true;
        Time.timeScale = TimeScaleForStoring;
        MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.Main_StoringPower_01);
    }

    //结束累计伤害
    public void CountClickEnd()
    {
        // Restores normal time, hides the particle and the quick-click button, and hands
        // time-scale control back to Count.
        Time.timeScale = 1;
        StoringParticle.SetActive(false);
        BossClickBtn.Instance.BtnQuickClick.gameObject.SetActive(false);
        isCountingForPower = false;
    }


    private void Count()
    {
        // Any time scale at or below 0.2, such as 0 from SetRandomAttackSound or 0.02 from
        // EasyManStoringPower, is held for StopTime seconds of unscaled time and then set to 1.
        // With StopTime 0.1 and 0.016 s frames, the seventh frame reaches 0.112 and the next frame
        // restores. StopTimer is only cleared on completion, so if another method restores time
        // first, the leftover count carries into the next pause.
        if (!isCountingForPower)
        {
            if (Time.timeScale <= 0.2f)
            {
                if (StopTimer < StopTime)
                {
                    StopTimer += Time.unscaledDeltaTime;
                }
                else
                {
                    StopTimer = 0;
                    Time.timeScale = 1;
                }
            }
        }
    }




    public void SetIdleAfterHit()
    {
        // Requests idle; the change reaches the Animator on the next CheckNextAni.
        MonoSingleton<PlayerControler>.Instance.SetNextAni(PlayerControler.PlayerAniState.MainChar_Idle);
    }


    public void HammerHit()
    {
        // Sets the Hammer bool on CountPowerObj's animator and clears it three scaled seconds
        // later through ResetHammer; a second call within that time schedules another reset.
        CountPowerObj.Instance.Anim.SetBool("Hammer", true);
        Invoke("ResetHammer", 3f);
    }

    public void ResetHammer()
    {
        // Invoked by name from HammerHit, so renaming it breaks the reset without any compile
        // error.
        CountPowerObj.Instance.Anim.SetBool("Hammer", false);
    }
    #endregion
}
