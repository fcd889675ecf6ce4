/*
 * Rotates the object around its starting world position on the up axis while the player is
 * Running; with that pivot it turns in place, and RotateDir flips the direction.
 */
using UnityEngine;

public class RotateRoadblocksObj : MonoBehaviour
{
    public float RotateSpeed;
    public bool RotateDir;
    Vector3 vector;

    private void Awake()
    {
        if (RotateDir) RotateSpeed = -RotateSpeed;
            
        vector = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerControler.Instance.m_gameState == PlayerControler.GameState.Running)
        {
            transform.RotateAround(vector, Vector3.up, -RotateSpeed * Time.deltaTime);
        }
    }
}
