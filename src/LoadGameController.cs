/*
 * Keeps this object alive when scenes load.
 */
using UnityEngine;
public class LoadGameController : MonoBehaviour
{
    public void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
