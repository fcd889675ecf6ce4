/*
 * Turns touch input into player control: a press starts the game and sets forward speed, a drag
 * more than 40 pixels from its start steers left or right, and release stops steering. A release
 * within 0.6 s of the press reads as a swipe: over 140 pixels up jumps, over 140 down slides,
 * otherwise running. Each enable grants one second of God state.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TouchControler : MonoBehaviour, IBeginDragHandler,IDragHandler, IEndDragHandler, IPointerDownHandler, IPointerUpHandler
{
    private float m_InitialPos_x;
    private float m_InitialPos_y;

    [Header("左右移动速度")]
    public float m_Speed_x;
    [Header("纵向移动速度")]
    public float m_Speed_z;
    [Header("跳跃高度")]
    public float m_Speed_jump;

    private float m_Record_Y;

    private float pressTimer;
    private bool IsPointed;

    private void Start()
    {
        // The UI gets the forward speed at start, while the player gets it only on a press.
        UIManegerMent.Instance.m_Speed_z = m_Speed_z;
    }



    private void OnEnable()
    {
        PlayerControler.Instance.m_God=PlayerControler.PlayerIsGod.God;
        this.Invoke("StopPlayerGod", 1f);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        PlayerControler.Instance.StartGame();
        PlayerControler.Instance.m_speed_z = m_Speed_z;
        // The timer restarts on each press, and Update adds to it only while pressed.
        pressTimer = 0;
        IsPointed = true;
        m_InitialPos_y = eventData.position.y;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
         m_InitialPos_x = eventData.position.x;
    }

    public void OnDrag(PointerEventData eventData)
    {
        // There is a 40-pixel dead zone each side of the drag start; moving back into it stops
        // steering without lifting the finger.
        if (eventData.position.x > m_InitialPos_x + 40)
        {
            PlayerControler.Instance.m_speed_x = m_Speed_x;
        }
        else if (eventData.position.x < m_InitialPos_x - 40)
        {
            PlayerControler.Instance.m_speed_x = -m_Speed_x;
        }
        else
        {
            PlayerControler.Instance.m_speed_x = 0;
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {

    }
    public void StopPlayerGod()
    {
        PlayerControler.Instance.m_God = PlayerControler.PlayerIsGod.Normal;
    }

    private void Update()
    {
        if (IsPointed)
        {
            pressTimer += Time.deltaTime;
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        IsPointed = false;
        PlayerControler.Instance.m_speed_x = 0;

        // Long presses skip swipe detection: a 200-pixel upward swipe jumps if released after 0.3
        // s, but after 0.8 s it only sets running.
        if (pressTimer < 0.6f)
        {
            if (eventData.position.y > m_InitialPos_y + 140)
            {
                PlayerControler.Instance.JumpOnce(m_Speed_jump);
            }
            else if (eventData.position.y < m_InitialPos_y - 140)
            {
                // A slide is queued through the next state, while a jump and running are applied
                // directly.
                PlayerControler.Instance.m_nextPlayerAniState = PlayerControler.PlayerAniState.MainChar_Slide;
            }
            else
            {
                PlayerControler.Instance.m_playerAniState = PlayerControler.PlayerAniState.MainChar_Running;
            }
        }
        else
        {
            PlayerControler.Instance.m_playerAniState = PlayerControler.PlayerAniState.MainChar_Running;
        }

        pressTimer = 0;
    }
}
