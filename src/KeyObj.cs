/*
 * On the player touching it, spawns a diamond particle 1 unit above the player (the pool parents
 * it to the player), adds a key, plays a sound and destroys itself.
 */
using UnityEngine;
using EnumResources;

public class KeyObj : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            PoolController.Instance.InstantiateObj(Const.ObjType.Particle_diamond, new Vector3(0, 1, 0));
            UIManegerMent.Instance.AddKeys(1);

            AudioController.Instance.PlayEffect(Auido_Effect.Pick_Key_01, true);

            Destroy(gameObject);
        }
    }
}
