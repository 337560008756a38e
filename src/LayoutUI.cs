/*
 * Snaps a selected UI element to the top, bottom, left or right of its parent with four buttons
 * and saves the new position in the element's data model. SetOBJ shows the panel and records the
 * element and its parent; until then each button does nothing. After each move, pos_x and pos_y
 * are recomputed as localPosition divided by the text container's size. The saved values are
 * therefore fractions of that container, not pixels.
 */
using UnityEngine;
using UnityEngine.UI;

public class LayoutUI : MonoBehaviour
{
    public static LayoutUI Instance;
    private GameObject parentGO;

    private GameObject gameObj;

    private RectTransform rect;

    private RectTransform thisRect;

    private GameObject parentObj;

    private Vector2 vec1;
    private Vector2 vec2;

    private Button upButton;
    private Button downButton;
    private Button leftButton;
    private Button rightButton;

    private void Awake()
    {
        parentGO = gameObject;
        Instance = GetComponent<LayoutUI>();
        upButton = parentGO.transform.Find("UpButton").GetComponent<Button>();
        downButton = parentGO.transform.Find("DownButton").GetComponent<Button>();
        leftButton = parentGO.transform.Find("LeftButton").GetComponent<Button>();
        rightButton = parentGO.transform.Find("RightButton").GetComponent<Button>();
    }

    // Use this for initialization
    private void Start()
    {
        upButton.onClick.AddListener(() =>
        {
            if (null != gameObj)
            {
                // Only y changes, to -5; x is kept.
                gameObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(gameObj.GetComponent<RectTransform>().anchoredPosition.x, -5);
                // Read after the move, so the fraction uses the new local position:
                // localPosition.x 50 in a container 500 wide gives 0.1.
                gameObj.GetComponent<EditObj>().dataModel.pos_x = gameObj.transform.localPosition.x / TextEditManager.Instance.opTextContainer.containerSize.x;
                gameObj.GetComponent<EditObj>().dataModel.pos_y = gameObj.transform.localPosition.y / TextEditManager.Instance.opTextContainer.containerSize.y;
            }
        });

        downButton.onClick.AddListener(() =>
        {
            if (null != gameObj)
            {
                // With a parent 600 high and an element 100 high, y = -600 + 5 + 100 = -495.
                gameObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(gameObj.GetComponent<RectTransform>().anchoredPosition.x, -parentObj.GetComponent<RectTransform>().sizeDelta.y + 5 + gameObj.GetComponent<RectTransform>().sizeDelta.y);
                gameObj.GetComponent<EditObj>().dataModel.pos_x = gameObj.transform.localPosition.x / TextEditManager.Instance.opTextContainer.containerSize.x;
                gameObj.GetComponent<EditObj>().dataModel.pos_y = gameObj.transform.localPosition.y / TextEditManager.Instance.opTextContainer.containerSize.y;
            }
        });

        leftButton.onClick.AddListener(() =>
        {
            if (null != gameObj)
            {
                // x = -120 minus one hundredth of the element's width: a width of 200 gives -122.
                gameObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(-120 - gameObj.GetComponent<RectTransform>().sizeDelta.x / 100f, gameObj.GetComponent<RectTransform>().anchoredPosition.y);
                gameObj.GetComponent<EditObj>().dataModel.pos_x = gameObj.transform.localPosition.x / TextEditManager.Instance.opTextContainer.containerSize.x;
                gameObj.GetComponent<EditObj>().dataModel.pos_y = gameObj.transform.localPosition.y / TextEditManager.Instance.opTextContainer.containerSize.y;
            }
        });

        rightButton.onClick.AddListener(() =>
        {
            if (null != gameObj)
            {
                // x = 120 - width/100 - width: a width of 200 gives 120 - 2 - 200 = -82.
                gameObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(120 - gameObj.GetComponent<RectTransform>().sizeDelta.x / 100f - gameObj.GetComponent<RectTransform>().sizeDelta.x, gameObj.GetComponent<RectTransform>().anchoredPosition.y);
                gameObj.GetComponent<EditObj>().dataModel.pos_x = gameObj.transform.localPosition.x / TextEditManager.Instance.opTextContainer.containerSize.x;
                gameObj.GetComponent<EditObj>().dataModel.pos_y = gameObj.transform.localPosition.y / TextEditManager.Instance.opTextContainer.containerSize.y;
            }
        });
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void SetOBJ(GameObject _gameObj)
    {
        parentGO.SetActive(true);
        gameObj = _gameObj;
        // The element must have a parent; the down button reads that parent's height.
        parentObj = gameObj.transform.parent.gameObject;
    }
}
