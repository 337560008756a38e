/*
 * Raises the static SingleClickButtonObjEvent with its own GameObject whenever the object is
 * clicked, through the pointer-click hook registered in Start.
 */
using UnityEngine;
using DG.Tweening;

public class contentButtonObj : MonoBehaviour
{
    public delegate void SingleClickButtonObjDeletegate(GameObject go);
    public static event SingleClickButtonObjDeletegate SingleClickButtonObjEvent;

    void Start()
    {
        UIEventListener.Get(this.gameObject).onPointerClick = ClickBtn;
    }

    public void ClickBtn(GameObject go)
    {
        if (SingleClickButtonObjEvent != null)
        {
            SingleClickButtonObjEvent(this.gameObject);
        }
    }
}
