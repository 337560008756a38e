/*
 * While the left mouse button is held, each physics step shows this object if the pointer is over
 * it. Otherwise it hides the object, or makes it match the parent's TitleTest._isActive when the
 * parent has a TitleTest.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class OnDrag1 : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public bool isInput;

    // Update is called once per frame
    void FixedUpdate()
    {
        if (Input.GetMouseButton(0))
        {
            if (!isInput)
            {
                if (gameObject.transform.parent.GetComponent<TitleTest>() != null)
                {
                    gameObject.SetActive(gameObject.transform.parent.GetComponent<TitleTest>()._isActive);
                }
                else
                {
                    // Once the object is inactive, FixedUpdate no longer runs on it, so it stays
                    // hidden until other code reactivates it.
                    gameObject.SetActive(false);
                }

            }
            else
            {
                gameObject.SetActive(true);
            }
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
