/*
 * Runs the camera as a small state machine on GameState_Camera, checked each LateUpdate. In Ready
 * it follows the player, using a downward ray from the player's first child for height and the
 * player's x and z for position. In Dead it jitters the viewport rect until shakeTime runs out. In
 * Boss and Win it sets an Animator CameraState chosen by the level's boss type, and in End it
 * lights three fireworks in turn. StartCountPower, EndCameraPlayEffect and OnLoadNextScene switch
 * the state, and ShakeCameraForAttack runs the same jitter as a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CameraControler : MonoSingleton<CameraControler>
{
    /// <summary>
    /// Current camera mode; LateUpdate branches on it every frame, and Start and OnLoadNextScene
    /// reset it to Ready.
    /// </summary>
    public PlayerControler.GameState GameState_Camera;

    [HideInInspector]
    public Camera AniCamera;

    [Header("震动幅度")]
    public float shakeLevel = 3f;
    [Header("震动时间")]
    public float setShakeTime = 2f;
    [Header("震动频率")]
    public float shakeFps = 45f;
    //震动幅度
    private float shakeDelta = 0.005f;

    public ConfigDataObj _ConfigDataObj;

    private Camera Camera_;
    public Transform _transform;
    private Ray ray;
    private RaycastHit hitInfo;

    private float _y;

    private float _z;

    private float _x;

    Animator ani;

    public GameObject[] EffectFireWorks;
    float TimerForFireworks;

    public bool CountNumLightStart;
    public bool CountPowerLastCameraAni;

    bool fire1;
    bool fire2;
    bool fire3;

    float m_InitialDistance_z;//摄像机和玩家初始Z距离差

    private float fps;
    private float shakeTime;
    private float frameTime;
    private Camera selfCamera;

    protected override void Awake()
    {
        base.Awake();
    }
    void Start()
    {
        // LateUpdate subtracts this from the player's z, keeping the camera 20.94 units behind.
        m_InitialDistance_z = 20.94f;

        GameState_Camera = PlayerControler.GameState.Ready;

        // shakeTime starts at setShakeTime, so a full shake is pending for when Dead is entered,
        // unless ShakeCameraForAttack has already used it up.
        IniShakeCamera();
        // Caches the player's first child as _transform, which the Ready branch casts its ray
        // from; it must run before the first LateUpdate.
        OnLoadNextScene();

        ani = GetComponent<Animator>();
        // The Animator stays off during Ready; only the Boss branch enables it, and
        // StartCountPower turns it off again.
        ani.enabled = false;
    }
    /// <summary>
    /// 相应 玩家走动
    /// </summary>
    void LateUpdate()
    {
        if (GameState_Camera == PlayerControler.GameState.Ready)
        {
            ray = new Ray(_transform.position, -1 * Vector3.up);

            // The ray reaches 222 units down and hits only the Ground layer; on a miss _y keeps
            // its last value, so the camera holds its height.
            if (Physics.Raycast(ray, out hitInfo, 222, LayerMask.GetMask("Ground")))
            {
                // Ground hit at y 3 puts the camera at 15.26.
                _y = 12.26f + hitInfo.point.y;
            }
            _z = PlayerControler.Instance.transform.position.z - m_InitialDistance_z;
            // x follows 30% of the player's x plus 1: player at x 5 gives camera x 2.5.
            _x = 1f + PlayerControler.Instance.transform.position.x * 0.3f;
            transform.position = new Vector3(_x, _y, _z);
        }
        else if (GameState_Camera == PlayerControler.GameState.Dead)
        {
            // Each time 1/fps seconds pass (45 fps, about 0.022 s), the rect moves; once shakeTime
            // reaches zero the rect is reset to full screen every frame.
            if (shakeTime > 0)
            {
                shakeTime -= Time.deltaTime;
                if (shakeTime > 0)
                {
                    frameTime += Time.deltaTime;
                    if (frameTime > 1.0 / fps)
                    {
                        frameTime = 0;
                        // Each offset is 0.005 * (-1 + 3r) for r in 0..1, so it ranges from -0.005
                        // to 0.01 of the screen.
                        selfCamera.rect = new Rect(shakeDelta * (-1 + shakeLevel * Random.value), shakeDelta * (-1 + shakeLevel * Random.value), 1, 1);
                    }
                }
            }
            else
            {
                selfCamera.rect = new Rect(0, 0, 1, 1);
            }
        }
        else if (GameState_Camera == PlayerControler.GameState.Boss)
        {
            ani.enabled = true;
            // Build index 1 reads LevelDatas[0].
            int levelIndex = SceneManager.GetActiveScene().buildIndex - 1;

            // This runs every frame while in Boss, so the parameter is set again each frame.
            switch ((Const.BossType)_ConfigDataObj.LevelDatas[levelIndex].BossType)
            {
                case Const.BossType.Car:
                    ani.SetInteger("CameraState", 0);
                    break;
                case Const.BossType.Enemy:
                    ani.SetInteger("CameraState", 1);
                    break;
                case Const.BossType.BigEnemy:
                    // BigEnemy sets no CameraState, so the animator keeps whatever value it
                    // already had.
                    break;
                case Const.BossType.CoundPower:
                    ani.SetInteger("CameraState", 3);
                    // Both sets happen in the same frame, so once the flag is on the animator only
                    // sees 31.
                    if (CountPowerLastCameraAni)
                    {
                        ani.SetInteger("CameraState", 31);
                    }
                    break;
                case Const.BossType.Box:
                    ani.SetInteger("CameraState", 0);
                    break;
            }
        }
        else if (GameState_Camera == PlayerControler.GameState.Win)
        {
            // StartCountPower disables the Animator before switching to Win, and this branch does
            // not enable it.
            int levelIndex = SceneManager.GetActiveScene().buildIndex - 1;

            switch ((Const.BossType)_ConfigDataObj.LevelDatas[levelIndex].BossType)
            {
                case Const.BossType.Car:
                    ani.SetInteger("CameraState", 10);
                    break;
                case Const.BossType.Enemy:
                    ani.SetInteger("CameraState", 11);
                    break;
                case Const.BossType.BigEnemy:
                    break;
                case Const.BossType.CoundPower:
                    break;
                case Const.BossType.Box:
                    ani.SetInteger("CameraState", 10);
                    break;
            }
        }
        else if (GameState_Camera == PlayerControler.GameState.End)
        {
            // Firework 0 starts on the first frame, 1 after 0.2 s, 2 after 0.4 s; the fire flags
            // keep each SetActive to once, and EffectFireWorks needs at least three entries.
            if (TimerForFireworks < 0.6f)
            {
                TimerForFireworks += Time.deltaTime;
                if (!fire1)
                {
                    EffectFireWorks[0].SetActive(true);
                    fire1 = true;
                }
                if (!fire2 && TimerForFireworks > 0.2f)
                {
                    EffectFireWorks[1].SetActive(true);
                    fire2 = true;
                }
                if (!fire3 && TimerForFireworks > 0.4f)
                {
                    EffectFireWorks[2].SetActive(true);
                    fire3 = true;
                }
            }

        }
    }

    public void SetCountingPowerCameraAni2()
    {
        CountPowerLastCameraAni = true;
    }

    /// <summary>
    /// CountNumLightStart lets lighting start only on the first call; later calls still switch to
    /// Win.
    /// </summary>
    public void StartCountPower()
    {
        ani.enabled = false;
        // Score / 10 * 0.8, clamped to 0..48. Score 250 gives 250 / 10 * 0.8 = 20 bolus. GetScore
        // returns an int, so the divide by 10 truncates first.
        int BolusNum = Mathf.Clamp((int)(BossClickBtn.Instance.GetScore() / 10 * 0.8f), 0, 48);

        GameState_Camera = PlayerControler.GameState.Win;

        if (!CountNumLightStart)
        {
            CountPowerObj.Instance.StartLighting(BolusNum);
            print(BolusNum);
            CountNumLightStart = true;
        }
    }

    public void EndCameraPlayEffect()
    {
        GameState_Camera = PlayerControler.GameState.End;
    }

    public void ShakeCameraForAttack()
    {
        // Fixed 0.3 s, apart from setShakeTime.
        shakeTime = 0.3f;
        // A second call while one runs starts another coroutine sharing shakeTime and frameTime,
        // so both count it down.
        StartCoroutine("ShakeCameraCallBack");
    }

    #region  //摄像机震动部分

    /// <summary>
    /// Same jitter as the Dead branch, but stepped once per frame by the coroutine; it ends by
    /// restoring the full viewport.
    /// </summary>
    public IEnumerator ShakeCameraCallBack()
    {
        while (shakeTime > 0)
        {
            shakeTime -= Time.deltaTime;
            frameTime += Time.deltaTime;
            if (frameTime > 1.0 / fps)
            {
                frameTime = 0;
                selfCamera.rect = new Rect(shakeDelta * (-1 + shakeLevel * Random.value), shakeDelta * (-1 + shakeLevel * Random.value), 1, 1);
            }
            yield return 0;
        }
        selfCamera.rect = new Rect(0, 0, 1, 1);
        yield return 0;
    }

    //两个数值为摄像机的速率和时间
    private void IniShakeCamera()
    {
        selfCamera = this.gameObject.GetComponent<Camera>();
        shakeTime = setShakeTime;
        fps = shakeFps;
        // 0.03 is already above 1/45, so the first shake frame moves the rect at once.
        frameTime = 0.03f;
        shakeDelta = 0.005f;
    }

    public void ShakeOnDisable()
    {
        // Restores the full viewport and rearms the Dead-state shake for setShakeTime.
        selfCamera.rect = new Rect(0, 0, 1, 1);
        shakeTime = setShakeTime;
    }

    #endregion



    /// <summary>
    /// 初始化
    /// </summary>
    public void OnLoadNextScene()
    {
        GameState_Camera = PlayerControler.GameState.Ready;
        Camera_ = GetComponent<Camera>();
        // The ground ray in Ready depends on this being the player's first child.
        _transform = PlayerControler.Instance.transform.GetChild(0);
    }
}
