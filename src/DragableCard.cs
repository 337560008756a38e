using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Lets the user drag the panel it is on: a left press over the panel, then the panel follows
/// the mouse until release.
/// </summary>
public class DragableCard : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    private bool isInput;
    private bool isDrag;
    private Vector3 lastMousePos;

    void Awake()
    {
        // PositionNode adds one on every Open: a panel keeps only its first card.
        if (GetComponents<DragableCard>()[0] != this)
        {
            Destroy(this);
        }
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0) && isInput)
        {
            isDrag = true;
            lastMousePos = Input.mousePosition;
        }
        if (isDrag && Input.GetMouseButton(0))
        {
            transform.position += Input.mousePosition - lastMousePos;
            lastMousePos = Input.mousePosition;
        }
        else
        {
            isDrag = false;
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
