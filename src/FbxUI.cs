/*
 * Builds a list panel of an Animator's parameters for a chosen model and lets each one be played
 * or paused. SetOBJ stores the model's Animator in a static field and starts a coroutine. The
 * coroutine hides every pooled row, then fills one row per parameter per frame through SetObj,
 * which clones a new row only when the pool is short. A row's play button sets that parameter's
 * bool to true and records its name. Update then turns the bool back off once layer 0 enters a
 * state of the same name, so the transition fires once.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class FbxUI : MonoBehaviour
{
    public static FbxUI Instance;

    private GameObject parentGO;
    private GameObject gameObj;
    private List<GameObject> ObjList = new List<GameObject>();
    private GameObject gridObj;
    private GameObject prefabObj;
    /// <summary>
    /// Static, so Update and every row's button closures act on whichever model SetOBJ set last.
    /// </summary>
    private static Animator ani;
    /// <summary>
    /// Name of the bool last set to true; empty means nothing is waiting to be cleared.
    /// </summary>
    private static string aniName = string.Empty;
    private static UnityAction rw;

    private void Awake()
    {
        parentGO = gameObject;
        Instance = parentGO.GetComponent<FbxUI>();
        gridObj = parentGO.transform.Find("Mask/Grid").gameObject;
        prefabObj = parentGO.transform.Find("Mask/Grid/PrefabObj").gameObject;
        Relest();
    }

    // Use this for initialization
    private void Start()
    {

    }

    // Update is called once per frame
    private void Update()
    {
        if (aniName != string.Empty)
        {
            // Until a layer-0 state with this exact name is current, the bool stays true and this
            // check repeats each frame.
            if (ani.GetCurrentAnimatorStateInfo(0).IsName(aniName))
            {
                ani.SetBool(aniName, false);
                aniName = string.Empty;
            }
        }
    }

    public void Relest()
    {

    }

    public void SetOBJ(GameObject go)
    {
        gameObj = go;
        parentGO.SetActive(true);
        ani = gameObj.GetComponent<Animator>();
        StartCoroutine(SetTransform());
        gridObj.GetComponent<RectTransform>().anchoredPosition = new Vector3(-1.549721E-06F, 6.103516E-05f, 0f);
    }

    IEnumerator SetTransform()
    {
        foreach (GameObject go in ObjList)
        {
            go.SetActive(false);
        }
        // Rows past the parameter count stay hidden from the loop above.
        for (int i = 0; i < ani.parameters.Length; i++)
        {
            SetObj(i);
            // One row per frame, so a model with 5 parameters fills over 5 frames.
            yield return 1;
        }
        yield return 1;
    }

    public void SetObj(int i)
    {
        GameObject obj;
        // Rows are pooled by index: with 3 pooled rows, i = 1 reuses the second row, while i = 3
        // clones the template and appends it.
        if (ObjList.Count > i)
        {
            obj = ObjList[i];
        }
        else
        {
            obj = Instantiate(prefabObj);
            obj.transform.SetParent(gridObj.transform);
            ObjList.Add(obj);
        }
        obj.transform.Find("Text").GetComponent<Text>().text = (i + 1).ToString();
        obj.transform.Find("NameText").GetComponent<Text>().text = ani.parameters[i].name;
        // Stale listeners from a previous model are removed before the new one is added, so one
        // click fires one play (or one pause).
        obj.transform.Find("PlayButton").GetComponent<Button>().onClick.RemoveAllListeners();
        obj.transform.Find("PlayButton").GetComponent<Button>().onClick.AddListener(() =>
        {

            ani.speed = 1f;
            // Speed 1 and time zero undo an earlier pause before the bool is set.
            ani.SetTime(0d);
            aniName = ani.parameters[i].name;
            ani.SetBool(aniName, true);
        });
        obj.transform.Find("PauseButton").GetComponent<Button>().onClick.RemoveAllListeners();
        obj.transform.Find("PauseButton").GetComponent<Button>().onClick.AddListener(() =>
        {
            // Freezes the whole Animator, not one parameter; the next play sets speed back to 1.
            ani.speed = 0f;
        });
        obj.SetActive(true);
    }
}
