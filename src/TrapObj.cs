/*
 * A trap whose role is set by isParent: as the parent trigger it disables its own collider and
 * starts the trap animation on the parent's animator; otherwise it plays a button sound, starts
 * its own animation, disables TrapBox, moves itself under the UI root and destroys TrapObjParent.
 */
using UnityEngine;
using EnumResources;
public class TrapObj : MonoBehaviour
{
    public BoxCollider TrapBox;

    public GameObject TrapObjParent;

    private Animator ani;
    public bool isParent;
    private void Awake()
    {
        if (isParent)
        {
            ani = transform.parent.GetComponent<Animator>();
        }
        else
        {
            ani = GetComponent<Animator>();
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (isParent)
        {
            GetComponent<BoxCollider>().enabled = false;
            ani.SetBool("realtrap", true);
        }
        else
        {
            AudioController.Instance.PlayEffect(Auido_Effect.BG_Props_JG04_button,true);
            ani.SetBool("TrapState", true);
            TrapBox.enabled = false;
            // Reparenting first keeps this object alive if TrapObjParent is one of its ancestors
            // when destroyed.
            transform.SetParent(UIManegerMent.Instance.transform);
            Destroy(TrapObjParent);
        }
    }
}
