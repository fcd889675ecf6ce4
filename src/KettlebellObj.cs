/*
 * A coloured pickup: matching the player's colour adds one HP and counts a good pick, while a
 * mismatch costs one HP and counts a bad pick, and in Crazy state it also ends Crazy.
 */
using UnityEngine;
using EnumResources;

public class KettlebellObj : MonoBehaviour
{
    public Const.ColorType KettlebellColor;

    private void OnTriggerEnter(Collider other)
    {
        if (KettlebellColor == PlayerControler.Instance.m_Color)
        {
            //吃到同颜色药水后效果
            UIManegerMent.Instance.AddOrSubtractHP(1);
            UIManegerMent.Instance.PickNum(true);
        }
        else
        {
            // In God state a wrong colour does nothing, since neither branch matches.
            if (PlayerControler.Instance.m_God == PlayerControler.PlayerIsGod.Normal)
            //未开启狂暴状态
            {
                UIManegerMent.Instance.AddOrSubtractHP(-1);
                UIManegerMent.Instance.PickNum(false);
            }
            else if (PlayerControler.Instance.m_God == PlayerControler.PlayerIsGod.Crazy)
            //吃到错误颜色药水后，关闭狂暴
            {
                PlayerControler.Instance.StopCrazyState();
                UIManegerMent.Instance.AddOrSubtractHP(-1);
                UIManegerMent.Instance.PickNum(false);
            }
        }
    }
}
