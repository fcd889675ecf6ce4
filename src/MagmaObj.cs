/*
 * A damaging road tile: entering hurts the player unless in God state, and staying hurts again
 * each time the stored time reaches 0.7 s, ending Crazy state on such a hit. The water variant
 * also flags the player as on water while inside.
 */
using UnityEngine;
using EnumResources;
public class MagmaObj : MonoBehaviour
{
    public enum RoadType
    {
        Magma,
        WaterMagma
    };

    /// <summary>
    /// Starting at 0.7 lets the first stay frame hit at once if the enter hit was skipped in God
    /// state.
    /// </summary>
    public float DamageTime=0.7f;

    public RoadType _roadType;
    private void OnTriggerEnter(Collider other)
    {
        if (PlayerControler.Instance.m_God != PlayerControler.PlayerIsGod.God)
        {
            TakeDamage();
        }

        if (_roadType == RoadType.WaterMagma)
        {
            PlayerControler.Instance.isOnWater = true;
        }
    }

    private void OnTriggerStay(Collider other)
    {
        // The timer is shared by all colliders inside and keeps growing during God state, so the
        // first frame after God ends can hit at once.
        DamageTime += Time.deltaTime; 
        if (DamageTime >= 0.7f)
        {
            if (PlayerControler.Instance.m_God == PlayerControler.PlayerIsGod.Normal)
            {
                TakeDamage();
            }
            else if (PlayerControler.Instance.m_God == PlayerControler.PlayerIsGod.Crazy)
            {
                TakeDamage();
                PlayerControler.Instance.StopCrazyState();
            }
        }
    }

    /// <summary>
    /// 受到伤害
    /// </summary>
    private void TakeDamage()
    {
        AudioController.Instance.PlayEffect(Auido_Effect.Pick_KettlebellWrong_01,true);

        UIManegerMent.Instance.AddOrSubtractHP(-1);
        UIManegerMent.Instance.PickNum(false);

        // This reset is what spaces repeat hits 0.7 s apart.
        DamageTime = 0;

        PlayerControler.Instance.Damage_changeColor();
    }

    private void OnTriggerExit(Collider other)
    {
        if (_roadType == RoadType.WaterMagma)
        {
            PlayerControler.Instance.isOnWater = false;
        }
    }
}
