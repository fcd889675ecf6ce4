/*
 * Makes its mesh collider solid once anything enters its trigger.
 */
using UnityEngine;

public class NailsObj : MonoBehaviour
{
    public MeshCollider MeshCollider;

    private void Start()
    {
        MeshCollider = GetComponent<MeshCollider>();
    }

    private void OnTriggerEnter(Collider other)
    {
        MeshCollider.isTrigger = false;
    }
}
