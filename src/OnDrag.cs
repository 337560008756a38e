using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// dragImage takes raycasts only while the pointer is over this element and the scroll wheel is
/// moving. Otherwise it is switched off every frame.
/// </summary>
public class OnDrag : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    private bool isInput;
    public Image dragImage;

    void Update()
    {
        if (isInput)
        {
            if(Input.GetAxis("Mouse ScrollWheel")!=0)
            {
                dragImage.raycastTarget = true;
            }
            else
            {
                dragImage.raycastTarget = false;
            }
            
        }
        else
        {
            dragImage.raycastTarget = false;
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        isInput = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isInput = false;
    }
}
