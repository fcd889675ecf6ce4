/*
 * A trigger zone that, on any collider entering, sets the player's colour, swaps the player's
 * material, recolours the heart UI and plays a sound.
 */
using UnityEngine;
using EnumResources;
public class ChangeColorObj : MonoBehaviour
{
    public Const.ColorType ChangeColor=Const.ColorType.green;

    private void OnTriggerEnter (Collider other)
    {
        PlayerControler.Instance.m_Color = ChangeColor;

        // Material index follows the colour: red 0, green 1, yellow 2; any other colour still sets
        // the field and UI but leaves the material as it was.
        switch (ChangeColor)
        {
            case Const.ColorType.red: PlayerControler.Instance.ChangeColorByMaterial(0); break;
            case Const.ColorType.green: PlayerControler.Instance.ChangeColorByMaterial(1); break;
            case Const.ColorType.yellow: PlayerControler.Instance.ChangeColorByMaterial(2); break;
        }

        UIManegerMent.Instance.ChangeHeartUIColor(ChangeColor);

        AudioController.Instance.PlayEffect(Auido_Effect.ChangeColor_01, true);
    }
}
