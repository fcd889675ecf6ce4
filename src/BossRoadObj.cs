/*
 * Spawns one copy of the assigned prefab at wake, with no parent.
 */
using UnityEngine;

public class BossRoadObj : MonoBehaviour
{
    public GameObject obj;

    private void Awake()
    {
        Instantiate(obj);
    }
}
