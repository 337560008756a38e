/*
 * Sets up two buttons. The first zips the template folder under EditProjectUI.filePath into an
 * archive in Application.dataPath. The second unpacks that archive back into filePath, makes sure
 * the template's subfolders exist and copies the LightPrefabs folders into them. It then points
 * EditProjectUI at the template's XML and opens it. Both handlers use the helper objects created
 * in Start.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class Jieya : MonoBehaviour {
    public Button but1;
    public Button but2;
    private string btn_path;
    UnZipClass unzip;
    zipclass zipClass;
    // Use this for initialization
    void Start () {

        unzip = new UnZipClass();
        zipClass = new zipclass();

        //压缩
        but1.onClick.AddListener(() =>
        {
            // No separator is added after filePath, so filePath must end with one for the template
            // folder to sit inside it; GetTemplate builds its paths the same way.
            zipClass.ZipDerctory(EditProjectUI.filePath + "AR名片模板", Application.dataPath + "/AR名片模板.zip");
        });
        but2.onClick.AddListener(() =>
        {
            GetTemplate();
        }); 
        
    }

    // Update is called once per frame
    void Update () {
		
	}

    //将名片模板导入进来
    public void GetTemplate()
    {
        // Unpacking runs first, so the folder checks below find any subfolders the archive already
        // contained and only create the missing ones.
        unzip.UnZipDirectory(Application.dataPath + "/AR名片模板.zip", EditProjectUI.filePath, 0, null);
        btn_path = EditProjectUI.filePath + "AR名片模板/";
        //拷贝图片
        if (!Directory.Exists(btn_path + "Texture"))
        {
            Directory.CreateDirectory(btn_path + "Texture");
        }
        // Each destination folder is created just before its copy, so SetCopy always receives a
        // folder that exists.
        StartScript.SetCopy(Application.dataPath + "/LightPrefabs/ImagePrefabs", btn_path + "Texture", "AR");
        //拷贝视频
        if (!Directory.Exists(btn_path + "Source"))
        {
            Directory.CreateDirectory(btn_path + "Source");
        }
        StartScript.SetCopy(Application.dataPath + "/LightPrefabs/Mp4Prefabs", btn_path + "Source", "AR");
        //拷贝模型数据
        if (!Directory.Exists(btn_path + "ABModel"))
        {
            Directory.CreateDirectory(btn_path + "ABModel");
        }
        if (!Directory.Exists(btn_path + "Model"))
        {
            Directory.CreateDirectory(btn_path + "Model");
        }
        StartScript.SetCopy(Application.dataPath + "/LightPrefabs/ModelPrefabs", btn_path + "Model", "AR");
        //拷贝AVI视频
        if (!Directory.Exists(btn_path + "Avi"))
        {
            Directory.CreateDirectory(btn_path + "Avi");
        }
        StartScript.SetCopy(Application.dataPath + "/LightPrefabs/AVIPrefabs", btn_path + "Avi", "AR");
        if (!Directory.Exists(btn_path + "Data"))
        {
            Directory.CreateDirectory(btn_path + "Data");
        }
        //生成和读取xml的路径
        EditProjectUI.btn_pathorname = EditProjectUI.filePath + "AR名片模板/AR名片模板.xml";
        EditProjectUI.btn_path = EditProjectUI.filePath + "AR名片模板/";
        // OpenXml runs only after both static template paths have been assigned.
        EditProjectUI.Instance.OpenXml(false);
    }
}
