/*
 * Deactivates its object ActiveTime seconds after each enable, which makes a pooled effect free
 * for PoolController to hand out again.
 */
using UnityEngine;

public class ParticleObj : MonoBehaviour
{
    public float ActiveTime;
    float _time;
    private void OnEnable()
    {
        _time = ActiveTime;
    }

    private void Update()
    {
        if (_time > 0)
        {
            _time -= Time.deltaTime;
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
