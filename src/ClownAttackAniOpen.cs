/*
 * Any trigger entry starts the clown's attack animation, then disables the trigger box so it fires
 * once.
 */
using UnityEngine;

public class ClownAttackAniOpen : MonoBehaviour
{
    public BoxCollider box;
    public Animator ani;

    private void OnTriggerEnter(Collider other)
    {
        ani.SetInteger("ClownState", 1);
        box.enabled = false;


    }
}
