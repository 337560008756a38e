/*
 * Switches a panel between three modes: scene, environment and video. The active mode's button is
 * made non-interactable and the other two interactable. Awake caches the child objects by path and
 * publishes this component through the static Instance. Start enters scene mode and wires the
 * buttons, while the environment button stays hidden until Init reveals it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIScene : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to this object's UIScene, so it is only usable once Awake has run.
    /// </summary>
    public static UIScene Instance;

    private GameObject parentGO;
    private GameObject backObj;
    private Button sceneButton;
    private Button environmentButton;
    private Button videoWarehouseButton;
    private Button privotButton;
    public GameObject arBackImage;

    private void Awake()
    {
        parentGO = gameObject;
        Instance = parentGO.GetComponent<UIScene>();
        // Transform.Find returns null for a missing path, so each named child must exist under
        // this object or the chained access throws.
        backObj = parentGO.transform.Find("BackImage2").gameObject;
        sceneButton = parentGO.transform.Find("SceneButton").GetComponent<Button>();
        environmentButton = parentGO.transform.Find("EnvironmentButton").GetComponent<Button>();
        environmentButton.gameObject.SetActive(false);
        videoWarehouseButton = parentGO.transform.Find("VideoWarehouseButton").GetComponent<Button>();
        videoWarehouseButton.interactable = true;
        videoWarehouseButton.gameObject.SetActive(false);
        privotButton= parentGO.transform.Find("BackImage2/2DButton").GetComponent<Button>();
        arBackImage= parentGO.transform.Find("ARBackImage").gameObject;
    }

    // Use this for initialization
    void Start()
    {
        if (LoginUI.value == "AR")
        {
            arBackImage.SetActive(false);
        }
        else
        {
            arBackImage.SetActive(false);
        }
        backObj.SetActive(true);
        // Scene mode is the starting mode, so its button starts disabled.
        sceneButton.interactable = false;

        sceneButton.onClick.AddListener(() => GetScene());
        environmentButton.onClick.AddListener(() => GetEnvironment());
        videoWarehouseButton.onClick.AddListener(() => {
            Debug.Log("clicked video button...");
            VideosClicked();
        });
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void GetScene()
    {
        sceneButton.interactable = false;
        videoWarehouseButton.interactable = true;
        environmentButton.interactable = true;
        backObj.SetActive(true);
        // Leaving for scene mode releases the environment UI when one exists; GetEnvironment calls
        // its Init instead.
        if (EnvironmentObjUI.Instance != null)
        {
            EnvironmentObjUI.Instance.Release();
        }
    }
    public void GetEnvironment()
    {
        environmentButton.interactable = false;
        sceneButton.interactable = true;
        videoWarehouseButton.interactable = true;
        // backObj is visible only in scene mode.
        backObj.SetActive(false);
        if (EnvironmentObjUI.Instance != null)
        {
            EnvironmentObjUI.Instance.Init();
        }
    }
    public void VideosClicked()
    {
        environmentButton.interactable = true;
        sceneButton.interactable = true;
        videoWarehouseButton.interactable = false;
        backObj.SetActive(false);
    }

    public void Init()
    {
        // Reveals the environment button and selects environment mode, but unlike GetEnvironment
        // it neither calls EnvironmentObjUI nor changes the video button.
        environmentButton.gameObject.SetActive(true);
        environmentButton.interactable = false;
        sceneButton.interactable = true;
        backObj.SetActive(false);
    }
}
