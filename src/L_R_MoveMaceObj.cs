/*
 * Ties a mace's animation to game state: playback is frozen at start, runs once the player is
 * Running, and freezes on Dead or when the player enters its trigger.
 */
using UnityEngine;

public class L_R_MoveMaceObj : MonoBehaviour
{
    public Animator ani;

    bool IsMoving;

    // Start is called before the first frame update
    void Start()
    {
        // Overwrites any animator set in the inspector with this object's own.
        ani = GetComponent<Animator>();
        ani.speed = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (!IsMoving)
        {
            if (PlayerControler.Instance.m_gameState == PlayerControler.GameState.Running)
            {
                IsMoving = true;
                ani.speed = 1;
            }
        }
        else
        {
            if (PlayerControler.Instance.m_gameState == PlayerControler.GameState.Dead)
            {
                IsMoving = false;
                ani.speed = 0;
            }
        }
    }

    /// <summary>
    /// After a player hit, the next Update resumes the animation if the state is still Running.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            ani.speed = 0;
            IsMoving = false;
        }
    }
}
