/*
 * Turns a horizontal swipe into a shop page change: the x at drag start is kept, and at drag end
 * more than 100 pixels right goes back a page, more than 100 left goes forward.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class DragItems : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    private float InitialPos_X;

    public void OnBeginDrag(PointerEventData eventData)
    {
        InitialPos_X = eventData.position.x;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // A move of 100 pixels or less either way changes nothing.
        if (eventData.position.x - InitialPos_X > 100)
        {
            ShopUI.Instance.NextOrPreviousPage(false);           //右翻页到上一页
        }
        else if (eventData.position.x - InitialPos_X < -100)
        {
            ShopUI.Instance.NextOrPreviousPage(true);        //左翻页到下一页
        }
    }
}
