/*
 * Plays the fireworks victory sound each time this object is enabled.
 */
using UnityEngine;
using EnumResources;
public class FireworksObj : MonoBehaviour
{
    private void OnEnable()
    {
        AudioController.Instance.PlayEffect(Auido_Effect.Victory_Fireworks, true);
    }
}
