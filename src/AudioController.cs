/*
 * Plays effect clips through the AudioSource found beside this component in Awake, calling
 * Resources.Load on every request and dropping every request while muted. PlaySound and StopSound
 * only flip the mute flag, so the saved preference is read once in Awake and never written here.
 */
using UnityEngine;
using EnumResources;

/// <summary>
/// 播放音效。声音开关存在 "SoundOnOff"（0 开，1 关），启动时就生效。
/// </summary>
public class AudioController : MonoSingleton<AudioController>
{
    private AudioSource _AudioSource;

    private bool SoundOn = true;

    protected override void Awake()
    {
        base.Awake();
        _AudioSource = GetComponent<AudioSource>();
        if (PlayerPrefs.GetInt("SoundOnOff", 0) == 1)
        {
            StopSound();
        }
    }

    /// <summary>
    /// 播放音效，资源名就是枚举名；isOneShot 为 true 时叠加播放，否则替换当前音效。
    /// </summary>
    public void PlayEffect(Auido_Effect effect, bool isOneShot = false, float volume = 1f)
    {
        if (!SoundOn)
        {
            return;
        }
        AudioClip clip = Resources.Load<AudioClip>(effect.ToString());
        if (isOneShot)
        {
            _AudioSource.PlayOneShot(clip, volume);
        }
        else
        {
            // Replacing the clip restarts playback; the volume stays on the source and also scales
            // later one-shots.
            _AudioSource.clip = clip;
            _AudioSource.volume = volume;
            _AudioSource.Play();
        }
    }

    public void PlaySound()
    {
        SoundOn = true;
    }

    public void StopSound()
    {
        SoundOn = false;
        _AudioSource.Stop();
    }
}
