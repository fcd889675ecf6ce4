using UnityEngine;
using EnumResources;
public class CarBossObj : MonoBehaviour
{
    public static CarBossObj Instance=null;
    public Animator ani;

    public Mesh _BrokenMesh;                  

    public GameObject BoomEffect;

    public GameObject[] UnderHitEffect;
    private int index;

    private void Awake()
    {
        Instance = this;
    }
    public void Broken()
    {
        // Child index 1 must hold the SkinnedMeshRenderer.
        transform.GetChild(1).GetComponent<SkinnedMeshRenderer>().sharedMesh = _BrokenMesh;
    }

    public void UnderHitAni()
    {
        ani.SetInteger("CarState", 1);
        Invoke("BackToMainChar_IdleAni", 0.06f);
    }
    public void CarUnderHitEffect(int i)
    {
        UnderHitEffect[i].SetActive(true);
        Invoke("CloseUnderHitEffect", 0.2f);
        // Only one index is remembered, so a second hit within 0.2 s makes the pending close act
        // on the newer effect. An older effect of another index is closed here, or it would stay.
        if (index != i)
        {
            UnderHitEffect[index].SetActive(false);
        }
        index = i;
    }
    void CloseUnderHitEffect()
    {
        UnderHitEffect[index].SetActive(false);
    }
    public void BackToMainChar_IdleAni()
    {
        ani.SetInteger("CarState", 0);
    }
    public void Boom()
    {
        Realboom();
    }
    void Realboom()
    {
        AudioController.Instance.PlayEffect(Auido_Effect.Car_explosion_01,true);
        BoomEffect.SetActive(true);
        // The effect is moved to the parent first so it survives when this object is destroyed.
        BoomEffect.transform.SetParent(this.transform.parent);
        Destroy(this.gameObject);
    }
}
