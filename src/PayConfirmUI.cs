/*
 * Awake caches the four child widgets by name, so SetBuyItemInfo works only after it has run. Both
 * buttons hide the dialog by playing its DOTween animation backwards. SetBuyItemInfo fills the
 * texts at once, while the image arrives later through a coroutine.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The purchase dialog: the item's image, name, price and discount. Payment is not rebuilt: Pay
/// closes the dialog and shows the scene's payconfirm panel, and nothing is paid.
/// </summary>
public class PayConfirmUI : MonoBehaviour
{
    private RawImage image;
    private Text nameText;
    private Text priceText;
    private Text discountText;

    void Awake()
    {
        image = transform.Find("Image").GetComponent<RawImage>();
        nameText = transform.Find("NameText").GetComponent<Text>();
        priceText = transform.Find("PriceText").GetComponent<Text>();
        discountText = transform.Find("DiscountText").GetComponent<Text>();
    }

    void Start()
    {
        transform.Find("CloseButton").GetComponent<Button>().onClick.AddListener(() => GetComponent<DOTweenAnimation>().DOPlayBackwards());
        transform.Find("PayButton").GetComponent<Button>().onClick.AddListener(() =>
        {
            GetComponent<DOTweenAnimation>().DOPlayBackwards();
            GameObject.Find("payconfirm").transform.localScale = Vector3.one;
        });
    }

    public void SetBuyItemInfo(string imageUrl, string productId, string productName, float price, float rebate)
    {
        nameText.text = productName;
        // The charged price is price times rebate: 100 and 0.8 show ￥80.00.
        priceText.text = string.Format("￥{0:F2}", price * rebate);
        discountText.gameObject.SetActive(rebate < 1);
        // The discount is rebate in tenths: 0.85 shows 8.5, and a rebate of 1 or more hides the
        // line.
        discountText.text = string.Format("原价￥{0:F2} {1}折", price, (rebate * 10).ToString("0.#"));
        StartCoroutine(LoadImage(imageUrl));
    }

    IEnumerator LoadImage(string url)
    {
        WWW www = new WWW(url);
        yield return www;
        // A failed image load leaves the previous texture in place.
        if (www.error == null)
        {
            image.texture = www.texture;
        }
    }
}
