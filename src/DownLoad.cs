/*
 * GetDownLoad turns the product's type code into a project folder and starts a coroutine that
 * polls the request each frame, copying its progress into the slider. When the request ends the
 * slider is hidden. On failure the download button comes back; otherwise the zip is written under
 * persistentDataPath as file_name, unpacked into the open project's folder and removed, and
 * completeImage is shown. model_path and file_name must be set before GetDownLoad is called.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A goods slot's product (fields set from the product details) and its download: the zip is
/// fetched with progress on the slider and unpacked into the open project's folder of its type.
/// </summary>
public class DownLoad : MonoBehaviour
{
    public string model_path;       //下载地址
    public string ch_name;
    public string productId;
    public string price;
    public string priceType;        //1免费 2VIP免费
    public string state;
    public bool isStart;            //折扣
    public double rebate;
    public bool isStartVip;         //VIP折扣
    public double rebateVip;
    public string file_name;        //zip文件名
    public string m_szProductId;
    public string m_szCategoryId;

    public void GetDownLoad(GameObject completeImage, GameObject sliderBackImage, GameObject downLoadButton, string enumType, string animation)
    {
        StartCoroutine(DownLoadIE(completeImage, sliderBackImage, downLoadButton, GetFolder(enumType, animation)));
    }

    //类型对应的项目文件夹
    static string GetFolder(string enumType, string animation)
    {
        // For example "1" with animation "1" gives "ABModel/", and "1" with anything else gives
        // "Model/"; unknown codes, null included, give "Source/".
        switch (enumType)
        {
            case "1": return animation == "1" ? "ABModel/" : "Model/";
            case "2": return "Particle/";
            case "3": return "Texture/";
            case "4": return "Avi/";
            default: return "Source/";
        }
    }

    IEnumerator DownLoadIE(GameObject completeImage, GameObject sliderBackImage, GameObject downLoadButton, string folder)
    {
        Slider slider = sliderBackImage.GetComponentInChildren<Slider>();
        WWW www = new WWW(model_path);
        while (!www.isDone)
        {
            slider.value = www.progress;
            yield return null;
        }
        sliderBackImage.SetActive(false);
        if (www.error != null)
        {
            Debug.Log(www.error);
            // Showing and enabling the button again lets the user retry.
            downLoadButton.SetActive(true);
            downLoadButton.GetComponent<Button>().enabled = true;
            yield break;
        }
        string zipPath = Application.persistentDataPath + "/" + file_name;
        File.WriteAllBytes(zipPath, www.bytes);
        new UnZipClass().UnZipDirectory(zipPath, EditProjectUI.btn_path + folder, 0, null);
        // Only the unpacked files stay in the project.
        File.Delete(zipPath);
        completeImage.SetActive(true);
        completeImage.transform.Find("Text").GetComponent<Text>().text = "下载完成";
    }
}
