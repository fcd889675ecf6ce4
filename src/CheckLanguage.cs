/*
 * Applies the saved language choice at start, using index 0 when none is stored.
 */
using UnityEngine;

public class CheckLanguage : MonoBehaviour
{
    void Start()
    {
        LanguageManagerment.SetLanguage(PlayerPrefs.GetInt("PlayerSetLangu",0));
    }
}
