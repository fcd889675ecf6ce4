/*
 * Hides its object about one second after each enable; the countdown restarts on every enable, so
 * a reused object gets the full second again.
 */
using UnityEngine;

public class DisApperText : MonoBehaviour
{
    public float timer=1f;

    private void OnEnable()
    {
        timer = 1f;
    }

    private void Update()
    {
        if (timer > 0)
        {
            timer -= Time.deltaTime;
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
