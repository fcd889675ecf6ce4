/*
 * A pickup that, once the player is in Crazy state and close, rises up to three units and then
 * homes in on the player every frame.
 */
using UnityEngine;

public class HeartObj : MonoBehaviour
{
    public float RaiseSpeed;
    public float MoveSpeed;

    private float _y;

    private Vector3 _dir;

    private bool move;
    private bool Go;

    private BoxCollider box;

    private void Awake()
    {
        box = GetComponent<BoxCollider>();
        // The rise target is fixed once at wake: 3 units above the starting height.
        _y = transform.position.y + 3f;
    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerControler.Instance.m_God==PlayerControler.PlayerIsGod.Crazy)
        {
            if (Vector3.Distance(transform.position,PlayerControler.Instance.transform.position)<25f)
            {
                // Only a heart within 25 units and still more than 3 units ahead in z starts; move
                // is never cleared afterwards, so it keeps chasing after Crazy ends.
                if(transform.position.z-3f> PlayerControler.Instance.transform.position.z)
                {
                    move = true;
                }
            }
        }

        if (move)
        {
            if (box.size.x < 2f)
            {
                // The box grows to 2 on each axis the first moving frame; the x check stops it
                // being set again.
                box.size = Vector3.one *2f;
            }
            if (!Go)
            {
                // It rises until it reaches _y; a heart at or below y 0 skips the rise and chases
                // at once.
                if (transform.position.y < _y&&transform.position.y>0)
                {
                    transform.Translate(Vector3.up * Time.deltaTime * RaiseSpeed);
                }
                else
                {
                    Go = true;
                }
            }
            else
            {
                _dir = PlayerControler.Instance.transform.position - transform.position;
                // It aims 0.5 ahead of and 1.5 above the player's origin; normalizing keeps the
                // speed at MoveSpeed at any distance. Translate works in local space, so a rotated
                // heart would move off this line.
                _dir.z += 0.5f;
                _dir.y += 1.5f;
                _dir.Normalize();
                transform.Translate(_dir * Time.deltaTime * MoveSpeed);
            }
        }
    }
}
