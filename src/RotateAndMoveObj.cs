/*
 * Spins the object about its up axis at Rotate_Speed degrees per second while the player is
 * Running, with Rotate_Dir flipping the direction, and makes its box collider solid on the first
 * trigger entry.
 */
using UnityEngine;

public class RotateAndMoveObj : MonoBehaviour
{
    public float Rotate_Speed;
    public bool Rotate_Dir;

    Vector3 vector;


    private void Awake()
    {
        vector = transform.localPosition;
        if (Rotate_Dir) Rotate_Speed = -Rotate_Speed;
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerControler.Instance.m_gameState == PlayerControler.GameState.Running)
        {
            transform.Rotate(Vector3.up, -Rotate_Speed * Time.deltaTime);
        }
    }



    private void OnTriggerEnter(Collider other)
    {
        GetComponent<BoxCollider>().isTrigger = false;
    }
}
