using UnityEngine;

/// <summary>
/// 单例基类：Awake 时把自己设为 Instance，后醒来的同类对象会替换它。
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    public static T Instance;

    protected virtual void Awake()
    {
        Instance = (T)this;
    }
}
