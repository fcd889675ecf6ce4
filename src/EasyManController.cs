/*
 * Drives the boss character's Animator through the EasyManState integer and links its hits to the
 * player and BossClickBtn. Awake publishes the instance and stops every under-attack particle. The
 * public methods set animation states, play one of two random hit sounds with a player hit effect,
 * report damage, trigger a second attack, and lead to the lose panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class EasyManController : MonoBehaviour
{
    /// <summary>
    /// Set to the last instance whose Awake ran; there is no check for duplicates.
    /// </summary>
    public static EasyManController Instance;
    Animator EMAni;
    public ParticleSystem[] EasyManUnderAttackEffect;
    public bool DoubleAttack;

    void Awake()
    {
        Instance = this;
        EMAni = GetComponent<Animator>();
        for (int i = 0; i < EasyManUnderAttackEffect.Length; i++)
        {
            EasyManUnderAttackEffect[i].Stop();
        }
    }
    public void PlayUnderAttackEffect(int index)
    {
        EasyManUnderAttackEffect[index].Play();
    }
    public void PlayAni(int index)
    {
        EMAni.SetInteger("EasyManState", index);
    }
    public void SetIdle()
    {
        // Goes back to idle, then to state 20 if BossClickBtn reports a loss; DoDoubleAttack
        // follows 0.1 s later.
        EMAni.SetInteger("EasyManState", 0);
        if (BossClickBtn.Instance.Lose)
        {
            PlayAni(20);
        }
        Invoke("DoDoubleAttack", 0.1f);
    }
    public void DoDoubleAttack()
    {
        // Clearing the flag means each time it is set gives only one extra attack.
        if (DoubleAttack)
        {
            Debug.LogError("二次攻击");
            DoubleAttack = false;
            BossClickBtn.Instance.EasyManTwiceAttack();
        }
    }

    public void PlayerUnderHit()
    {
        BossClickBtn.Instance.DamageForPlayer();
        // The integer Random.Range excludes its upper bound, so this returns 1 or 2, one hit sound
        // each.
        switch (Random.Range(1, 3))
        {
            case 1:
                MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.HitSound_01);
                break;
            case 2:
                MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.HitSound_02);
                break;
        }
        // attack2 to attack4 play player effect 0 and attack5 plays effect 1; any other state
        // plays none.
        switch (BossClickBtn.Instance._EasyManAniState)
        {
            case BossClickBtn.EasyManAniState.attack2:
                PlayerControler.Instance.PlayerUnderAttackEffect[0].Play();
                break;
            case BossClickBtn.EasyManAniState.attack3:
                PlayerControler.Instance.PlayerUnderAttackEffect[0].Play();
                break;
            case BossClickBtn.EasyManAniState.attack4:
                PlayerControler.Instance.PlayerUnderAttackEffect[0].Play();
                break;
            case BossClickBtn.EasyManAniState.attack5:
                PlayerControler.Instance.PlayerUnderAttackEffect[1].Play();
                break;
        }
        PlayerControler.Instance.SetNextAni(PlayerControler.PlayerAniState.MainChar_Hit_01);
    }

    public void PlayerDeadSound()
    {
        MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.char_die_01);

    }
    public void BossFinalAttack()
    {
        // Returns 21 or 22, picking one of two final attack states.
        int index = Random.Range(21, 23);
        PlayAni(index);
    }
    public  void SetAttackSound(int PEffectShow)
    {
        // PEffectShow indexes the effect array directly and must be in range.
        PlayerControler.Instance.PlayerUnderAttackEffect[PEffectShow].Play();
        switch (Random.Range(1, 3))
        {
            case 1:
                MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.HitSound_01);
                break;
            case 2:
                MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.HitSound_02);
                break;
        }
    }

    public void FinaAniDone()
    {
        MonoSingleton<UIManegerMent>.Instance.ShowLosePanel();
    }

    public void SetPlayerBlood()
    {
        BossClickBtn.Instance.BossbloodImg[2].fillAmount = 0;
        PlayerControler.Instance.SetNextAni(PlayerControler.PlayerAniState.MainChar_Death);
        MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.char_die_01);
    }
    public void StopPlayerControl()
    {
        BossClickBtn.Instance.BtnQuickClick.interactable = false;
    }
}
