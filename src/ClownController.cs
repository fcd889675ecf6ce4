using UnityEngine;

/// <summary>
/// Clown enemy: a sliding player knocks it out, and touching it while its attack window is open
/// kills the player.
/// </summary>
public class ClownController : MonoBehaviour
{
    Animator ClownAni;
    bool isAttacking;
    public ParticleSystem ClownUnderHit;
    bool playSmile;
    // Start is called before the first frame update
    void Start()
    {
        ClownAni = GetComponent<Animator>();
        isAttacking = false;
    }
    void OnTriggerStay(Collider other)
    {
        // Assumes everything in the trigger carries PlayerControler. Any other collider that stays
        // inside makes GetComponent return null and this line throws.
        if (other.GetComponent<PlayerControler>().m_playerAniState == PlayerControler.PlayerAniState.MainChar_Slide)
        {
            ClownUnderHit.Play();
            ClownAni.SetInteger("ClownState", 2);
            MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.char_clowndie_01);
            // Disabling the collider stops further stay callbacks once the clown is beaten.
            GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            // isAttacking is toggled by OpenBox and CloseBox, the animation events that mark the
            // attack window.
            if (isAttacking)
            {
                // The hit is spent, so the death, sounds and effect below come once, not on every
                // stay frame while the window is open.
                isAttacking = false;
                if (!playSmile)
                {
                    playSmile = true;
                    MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.char_diebyclown_01);
                }
                PDead();
                // Random.Range with ints excludes the upper bound, so this picks 1 or 2.
                switch (Random.Range(1, 3))
                {
                    case 1:
                        MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.HitSound_01);
                        break;
                    case 2:
                        MonoSingleton<AudioController>.Instance.PlayEffect(EnumResources.Auido_Effect.HitSound_02);
                        break;
                }
                PlayerControler.Instance.PlayerUnderAttackEffect[0].Play();
                Invoke("PMainChar_Idle", 0.5f);
            }
        }
    }
    void PDead()
    {
        PlayerControler.Instance.PlayerDead();

    }

    void PMainChar_Idle()
    {
        ClownAni.SetInteger("ClownState", 0);
    }

    public void OpenBox()
    {
        isAttacking = true;
    }
    public void CloseBox()
    {
        isAttacking = false;
    }


}
