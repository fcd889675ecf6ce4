/*
 * While the player is in Crazy mode, ramps the light's intensity up while cycling its colour from
 * red to blue, then snaps it to white at intensity 1 and stops for good by clearing isDown.
 */
using UnityEngine;

public class LightController : MonoBehaviour
{
    [Header("闪光速率")]
    public float Speed = 40f;
    [Header("闪光强度")]
    public float Power = 8f;
    public float duration = 1f;
    public Color colorRed = Color.red;
    public Color colorBlue = Color.blue;
    public float timer = 0.5f;
    private float _timer;
    [HideInInspector]
    public Light _light;
    public bool isDown = true;
    private void Awake()
    {
        // A timer of 0 would fail the greater-than-zero test below, so the ramp would never start.
        _timer = timer;
        _light = GetComponent<Light>();
    }
    void Update()
    {
        if (isDown)
            if (MonoSingleton<PlayerControler>.Instance.m_God == PlayerControler.PlayerIsGod.Crazy)
            {
                // _timer is both the ramp counter and the intensity. It climbs by Speed (40) per
                // second from 0.5 to Power (8), about 0.19 s.
                if (_timer > 0 && _timer < Power)
                {
                    _timer += Time.deltaTime * Speed;
                    _light.intensity = _timer;
                    // With duration 1, PingPong makes lerp go from 0 to 1 and back every 2 s.
                    float lerp = Mathf.PingPong(Time.time, duration) / duration;
                    _light.color = Color.Lerp(colorRed, colorBlue, lerp);
                }
                else if (_timer >= Power)
                {
                    // 100 is above Power, and isDown false skips Update's body from now on.
                    _timer = 100;
                    _light.intensity = 1;
                    _light.color = Color.white;
                    isDown = false;
                }
            }
    }
}
