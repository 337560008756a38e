using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The display of one goods slot: its price line ("免费", "已购买", a price or a discounted price
/// with the original beside it) and what its download button says.
/// </summary>
public class ProductControl : MonoBehaviour
{
    private Text infoText;
    private GameObject discountObj;
    private Text downloadText;

    void Awake()
    {
        infoText = transform.Find("InfoText").GetComponent<Text>();
        discountObj = transform.Find("DiscountText").gameObject;
        downloadText = transform.Find("DownLoadButton/Text").GetComponent<Text>();
    }

    public void SetInfoText(string info)
    {
        infoText.text = info;
        discountObj.SetActive(false);
    }

    //1 可下载（免费或已购买） 2 需购买
    public void SetDownloadText(int type)
    {
        downloadText.text = type == 1 ? "下载" : "购买";
    }

    //折扣价，原价和折扣另行显示（只在有折扣时调用）
    public void SetDiscountInfo(bool hasRebate, float price, float rebate)
    {
        infoText.text = string.Format("￥{0:F2}", price * rebate);
        discountObj.SetActive(true);
        discountObj.GetComponent<Text>().text = string.Format("原价￥{0:F2} {1}折", price, (rebate * 10).ToString("0.#"));
    }
}
