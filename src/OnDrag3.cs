/*
 * Tracks in the public isInput flag whether the pointer is over this UI element: set on enter,
 * cleared on exit.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class OnDrag3 : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public  bool isInput;

    public void OnPointerEnter(PointerEventData eventData)
    {
        isInput = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isInput = false;
    }
}
