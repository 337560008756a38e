/*
 * Drives a panel that edits a node's move-to-position step. Open clones the target object twice
 * under a shared NodeParentObj, which is turned 180 degrees about Y, shows the object's start
 * position, and loads any saved VectorData into the fields and dropdowns. The user either types a
 * world-space target or, in the second position type, picks a reference object from a list built
 * from TopFrameUI.Instance.typeDic; OnValueChanged places a clone of that object under the same
 * parent. Preview tweens one clone with DOTween, starting from the other clone's pose. Close
 * converts the world target to NodeParentObj local space, stores it on the Node and destroys the
 * parent together with all clones. nodeObj and vectorData are set only in Open, so Open must run
 * before the field listeners, Close or Init use them.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using System;

public class PositionNode : MonoBehaviour
{

    /// <summary>
    /// Index order matches the easing dropdown: Preview takes the name at easeDropdown.value and
    /// parses it as DG.Tweening.Ease, so index 3 becomes Ease.InOutQuad; an index with no name here
    /// makes Enum.Parse throw.
    /// </summary>
    public enum type
    {
        Linear = 0,
        OutBack = 1,
        InQuad = 2,
        InOutQuad = 3,
        InOutCubic = 4,
    }


    /// <summary>
    /// Set in Awake to this component, so the last panel to wake is the one other code reaches.
    /// </summary>
    public static PositionNode instance;
    /// <summary>
    /// The node GameObject whose Node component receives the edited VectorData in Close; being
    /// static, it is shared by every PositionNode.
    /// </summary>
    private static GameObject dataObj;
    private RenderTexture render;
    private GameObject go;
    private GameObject startObj;
    private GameObject previewObj;
    /// <summary>
    /// Target position from the fields; rotationV3_local is the same point in NodeParentObj space,
    /// derived by multiplying with its worldToLocalMatrix.
    /// </summary>
    private Vector3 rotationV3_world;  //世界坐标
    private Vector3 rotationV3_local;  //局部坐标
    private float time_Value;         //时长

    private GameObject parentGO;

    //参考坐标物体
    private GameObject positionObj;

    private GameObject positionTextObj;
    private Button previewButton;
    private Button closeButton;
    private RawImage raw;
    private InputField initialXInputField;
    private InputField initialYInputField;
    private InputField initialZInputField;
    private InputField positionXInputField;
    private InputField positionYInputField;
    private InputField positionZInputField;
    private InputField timeInputField;

    private Dropdown easeDropdown;
    private Dropdown positionTypeDropdown;
    private Dropdown positionObjDropdown;

    /// <summary>
    /// Either the record already on the Node, edited in place, or a new one; Close assigns it to
    /// the Node.
    /// </summary>
    private VectorData vectorData;

    private List<string> strList = new List<string>();
    /// <summary>
    /// Candidate reference objects; index i matches option i of positionObjDropdown because the
    /// names are added with the same filter that built this list.
    /// </summary>
    private List<GameObject> objList;

    private MouseManager mouse;

    /// <summary>
    /// Runs when Unity wakes the component and again at each Open, so every lookup and reset here
    /// repeats per opening; the panel is hidden at the end and Open shows it again as its last
    /// step.
    /// </summary>
    private void Awake()
    {
        instance = GetComponent<PositionNode>();
        gameObject.AddComponent<DragableCard>();
        parentGO = gameObject;

        previewButton = parentGO.transform.Find("PreviewButton").GetComponent<Button>();
        closeButton = parentGO.transform.Find("CloseButton").GetComponent<Button>();

        initialXInputField = parentGO.transform.Find("InitialXInputField").GetComponent<InputField>();
        initialYInputField = parentGO.transform.Find("InitialYInputField").GetComponent<InputField>();
        initialZInputField = parentGO.transform.Find("InitialZInputField").GetComponent<InputField>();

        positionTextObj = parentGO.transform.Find("PositionText").gameObject;
        positionXInputField = parentGO.transform.Find("PositionText/PositionXInputField").GetComponent<InputField>();
        positionYInputField = parentGO.transform.Find("PositionText/PositionYInputField").GetComponent<InputField>();
        positionZInputField = parentGO.transform.Find("PositionText/PositionZInputField").GetComponent<InputField>();

        raw = parentGO.transform.Find("RawImage").GetComponent<RawImage>();
        
        timeInputField = parentGO.transform.Find("TimeInputField").GetComponent<InputField>();
        easeDropdown = parentGO.transform.Find("EaseDropdown").GetComponent<Dropdown>();
        positionTypeDropdown = parentGO.transform.Find("PositionTypeDropdown").GetComponent<Dropdown>();
        positionObjDropdown = parentGO.transform.Find("PositionObjDropdown").GetComponent<Dropdown>();
        render = Resources.Load<RenderTexture>("NodeCamera");
        rotationV3_world = new Vector3();
        rotationV3_local = new Vector3();
        time_Value = 0;
        objList = new List<GameObject>();
        // The MouseManager sits on a "Manager" object two levels up; Open clears its isThis flag
        // and Close sets it again.
        mouse = parentGO.transform.parent.parent.Find("Manager").GetComponent<MouseManager>();
        
        parentGO.SetActive(false);
    }

    /// <summary>
    /// Every frame rebinds the preview camera texture and lets the position fields be edited only
    /// while the type caption equals the string below, so in the other mode the fields just show
    /// the reference object's position.
    /// </summary>
    private void Update()
    {
        raw.texture = render;
        if (positionTypeDropdown.captionText.text.Equals("自由移动"))
        {
            positionXInputField.interactable = true;
            positionYInputField.interactable = true;
            positionZInputField.interactable = true;
        }
        else
        {
            positionXInputField.interactable = false;
            positionYInputField.interactable = false;
            positionZInputField.interactable = false;
        }
    }

    /// <summary>
    /// Listeners are added once, the first time the component starts; Open calls Awake again but
    /// not Start.
    /// </summary>
    private void Start()
    {
        // Each axis field overwrites one world component, and non-numeric text is reset to "0" so
        // Close can parse it. With nodeObj turned 180 degrees about Y, world (1, 2, 3) gives local
        // (-1, 2, -3). The Vector3 widens to a Vector4 with w of 0, so only the parent's rotation
        // and scale apply, not its position.
        positionXInputField.onEndEdit.AddListener(var =>
        {
            float out_float;
            if (float.TryParse(var, out out_float))
            {
                rotationV3_world = new Vector3(out_float, rotationV3_world.y, rotationV3_world.z);
                rotationV3_local = (nodeObj.transform.worldToLocalMatrix * rotationV3_world);
            }
            else
            {
                positionXInputField.text = "0";
            }
        });

        positionYInputField.onEndEdit.AddListener(var =>
        {
            float out_float;
            if (float.TryParse(var, out out_float))
            {
                rotationV3_world = new Vector3(rotationV3_world.x, out_float, rotationV3_world.z);
                rotationV3_local = (nodeObj.transform.worldToLocalMatrix * rotationV3_world);
            }
            else
            {
                positionYInputField.text = "0";
            }
        });

        positionZInputField.onEndEdit.AddListener(var =>
        {
            float out_float;
            if (float.TryParse(var, out out_float))
            {
                rotationV3_world = new Vector3(rotationV3_world.x, rotationV3_world.y, out_float);
                rotationV3_local = (nodeObj.transform.worldToLocalMatrix * rotationV3_world);
            }
            else
            {
                positionZInputField.text = "0";
            }
        });


        // An unparsable duration resets the text to "0" but leaves time_Value at its last good
        // value.
        timeInputField.onEndEdit.AddListener(var =>
        {
            float out_float;
            if (float.TryParse(var, out out_float))
            {
                time_Value = out_float;
            }
            else
            {
                timeInputField.text = "0";
            }
        });


        // Stores the caption text, which Open later matches back to an option by substring.
        easeDropdown.onValueChanged.AddListener(var =>
        {
            vectorData.ease_Value = easeDropdown.captionText.text;
        });

        previewButton.onClick.AddListener(() =>
        {
            // Each preview restarts from the untouched copy startObj, so repeated clicks do not start
            // from where the last tween ended.
            previewObj.transform.localPosition = startObj.transform.localPosition;
            // In follow mode the reference clone's local position is the target, since both clones
            // share nodeObj as parent; otherwise the local vector from the fields or the saved
            // data is used.
            if (null != positionObj && positionObj.activeSelf)
            {
                rotationV3_local = positionObj.transform.localPosition;
                previewObj.transform.DOLocalMove(rotationV3_local, time_Value).
                    SetEase((Ease)Enum.Parse(typeof(Ease), Enum.GetName(typeof(type), easeDropdown.value)));
            }
            else
            {
                Debug.Log("11=" + rotationV3_local);
                previewObj.transform.DOLocalMove(rotationV3_local, time_Value).
                    SetEase((Ease)Enum.Parse(typeof(Ease), Enum.GetName(typeof(type), easeDropdown.value)));
            }

        });

        // Index 0 saves rotation_Type "1", hides the reference list, deactivates the reference
        // clone and zeroes the fields; index 1 rebuilds the list through Init. The guard skips all
        // of this while Open sets the dropdown from saved data, and any exception is swallowed.
        positionTypeDropdown.onValueChanged.AddListener(var =>
        {
            try
            {
                if (!close_positionObjDropdown)
                {
                    if (var == 0)
                    {

                        positionObjDropdown.gameObject.SetActive(false);
                        if (null != positionObj) positionObj.SetActive(false);
                        vectorData.rotation_Type = "1";

                        //自由移动时   位置归位
                        positionXInputField.text = "0";
                        positionYInputField.text = "0";
                        positionZInputField.text = "0";
                    }
                    else if (var == 1)
                    {
                        Init();
                        // Init already calls OnValueChanged(0), so this repeats the build only if
                        // positionObj is still null.
                        if (null == positionObj) OnValueChanged(0);
                        positionObj.SetActive(true);
                        positionXInputField.text = positionObj.transform.position.x.ToString();
                        positionYInputField.text = positionObj.transform.position.y.ToString();
                        positionZInputField.text = positionObj.transform.position.z.ToString();
                    }
                }
            }
            catch { }
        });

        positionObjDropdown.onValueChanged.AddListener(var =>
        {
            OnValueChanged(var);
        });

        closeButton.onClick.AddListener(Close);
    }
    private GameObject nodeObj;
    /// <summary>
    /// Replaces the reference clone with a copy of objList[var], parented under nodeObj with the
    /// source's local pose; it moves the copy and all descendants to layer 16 and turns off any
    /// fbxObj on the copy's root. A direct child named "uuid:" plus an id stores that id as
    /// rotation_uuid, with the last match winning, so Open can find the same entry again. The
    /// fields then show the clone's world position. An index outside objList throws.
    /// </summary>
    public void OnValueChanged(int var)
    {
        Destroy(positionObj);
        positionObj = Instantiate(objList[var]);
        positionObj.layer = 16;
        if (null != positionObj.GetComponent<fbxObj>()) positionObj.GetComponent<fbxObj>().enabled = false;
        positionObj.tag = "nodeCamera";
        positionObj.transform.SetParent(nodeObj.transform);
        positionObj.transform.localEulerAngles = objList[var].transform.localEulerAngles;
        positionObj.transform.localPosition = objList[var].transform.localPosition;

        positionObj.SetActive(true);

        foreach (var t in positionObj.GetComponentsInChildren<Transform>())
        {
            t.gameObject.layer = 16;
        }
        foreach (Transform t in positionObj.transform)
        {
            if (t.name.Contains("uuid:"))
            {
                vectorData.rotation_uuid = t.name.Replace("uuid:", string.Empty);

            }
        }
        positionXInputField.text = positionObj.transform.position.x.ToString();
        positionYInputField.text = positionObj.transform.position.y.ToString();
        positionZInputField.text = positionObj.transform.position.z.ToString();

        // When Y is exactly "0" and X or Z is only the rounding left by the 180 degree turn, a
        // text such as "-8.742278E-08", that axis is shown as "0".
        if (!positionXInputField.text.Equals("0") && positionYInputField.text.Equals("0") && positionZInputField.text.Contains("E-"))
            positionZInputField.text = "0";
        if (positionXInputField.text.Contains("E-") && positionYInputField.text.Equals("0") && !positionZInputField.text.Equals("0"))
            positionXInputField.text = "0";
    }
    /// <summary>
    /// Reads the three fields as world coordinates, so in follow mode the reference clone's world
    /// position is what gets saved, converted to nodeObj local space; float.Parse throws if a field
    /// holds non-numeric text.
    /// </summary>
    public void Close()
    {
        mouse.isThis = true;
        rotationV3_world = new Vector3(float.Parse(positionXInputField.text), float.Parse(positionYInputField.text), float.Parse(positionZInputField.text));
        rotationV3_local = (nodeObj.transform.worldToLocalMatrix * rotationV3_world);
        vectorData.vector_x_Value = rotationV3_local.x;
        vectorData.vector_y_Value = rotationV3_local.y;
        vectorData.vector_z_Value = rotationV3_local.z;
        vectorData.time_Value = time_Value;
        // Writes back through the static dataObj, so the Node passed to the latest Open receives
        // the record.
        dataObj.GetComponent<Node>().data.vectorData = vectorData;
        // Destroying NodeParentObj also removes startObj, previewObj and positionObj, which are all its
        // children.
        Destroy(nodeObj);
        gameObject.SetActive(false);
        MainManager.Instance.GetComponent<MouseManager>().enabled = true;
    }

    /// <summary>
    /// Rebuilds the candidate list and option names, switches to rotation_Type "2" and builds the
    /// clone for entry 0. Setting value to 0 fires the listener only when the value changes, so the
    /// explicit call makes sure the clone is rebuilt. With an empty list, OnValueChanged(0) throws.
    /// </summary>
    public void Init()
    {
        positionObjDropdown.ClearOptions();
        if (null != objList) objList.Clear();
        if (null != strList) strList.Clear();
        
        foreach (var item in TopFrameUI.Instance.typeDic)
        {
            // Starting at 2 skips the first two objects of each typeDic list; objects whose names
            // match the filter are also left out.
            for (int i = 2; i < item.Value.Count; i++)
            {
                var go = item.Value[i];

                if (go.name == "识别图" || go.name.Contains("LinkButton") || go.name.Contains("VideoButton") || go.name.Contains("ContentImage") || go.name.Contains("TextButton") || go.name.Contains("MusicButton")) continue;
                objList.Add(go);
            }
        }

        foreach (var item in objList)
        {

            if (item.name == "识别图" || item.name.Contains("LinkButton") || item.name.Contains("VideoButton") || item.name.Contains("ContentImage") || item.name.Contains("TextButton") || item.name.Contains("MusicButton")) continue;
            else
                strList.Add(item.name);
        }
        positionObjDropdown.AddOptions(strList);
        positionObjDropdown.gameObject.SetActive(true);

        vectorData.rotation_Type = "2";
        positionObjDropdown.value = 0;


        OnValueChanged(0);
    }
    /// <summary>
    /// Sets up one editing session for _go, whose pose is copied, and _dataObj, whose Node holds
    /// the saved VectorData. Scene mouse handling stays off until Close turns it on again.
    /// </summary>
    public void Open(GameObject _go, GameObject _dataObj)
    {
        MainManager.Instance.GetComponent<MouseManager>().enabled = false;
        Awake();
        positionObjDropdown.ClearOptions();
        if (null != objList) objList.Clear();
        if (null != strList) strList.Clear();

        foreach (var item in TopFrameUI.Instance.typeDic)
        {
            for (int i = 2; i < item.Value.Count; i++)
            {
                var go = item.Value[i];

                if (go.name == "识别图" || go.name.Contains("LinkButton") || go.name.Contains("VideoButton")|| go.name.Contains("ContentImage") || go.name.Contains("TextButton") || go.name.Contains("MusicButton")) continue;
                objList.Add(item.Value[i]);
            }
        }

        foreach (var item in objList)
        {

            if (item.name == "识别图" || item.name.Contains("LinkButton") || item.name.Contains("VideoButton") || item.name.Contains("ContentImage") || item.name.Contains("TextButton") || item.name.Contains("MusicButton")) continue;
            else
                strList.Add(item.name);
        }
        positionObjDropdown.AddOptions(strList);

        go = _go;
        dataObj = _dataObj;
        mouse.isThis = false;
        // Reuses an existing NodeParentObj or creates one at the origin; either way it is turned
        // 180 degrees about Y, which is why converting between world and local flips X and Z.
        if (null == GameObject.Find("NodeParentObj"))
        {
            nodeObj = new GameObject();
            nodeObj.name = "NodeParentObj";
            nodeObj.transform.position = Vector3.zero;
            nodeObj.tag = "nodeCamera";
            nodeObj.layer = 16;
        }
        else { 
            nodeObj = GameObject.Find("NodeParentObj").gameObject;
        }
		nodeObj.transform.localRotation = Quaternion.Euler(0, 180, 0);
        startObj = Instantiate(go);
        previewObj = Instantiate(go);

        previewObj.layer = 16;
        startObj.layer = 16;

        foreach (var t in startObj.GetComponentsInChildren<Transform>())
        {
            t.gameObject.layer = 16;
        }
        foreach (var t in previewObj.GetComponentsInChildren<Transform>())
        {
            t.gameObject.layer = 16;
        }

        startObj.tag = previewObj.tag = "nodeCamera";
        startObj.transform.SetParent(nodeObj.transform);
        previewObj.transform.SetParent(nodeObj.transform);
        // startObj stays as the start pose and previewObj is the one that gets tweened.
        startObj.transform.localPosition = previewObj.transform.localPosition = go.transform.localPosition;
        startObj.transform.localEulerAngles = previewObj.transform.localEulerAngles = go.transform.localEulerAngles;
        startObj.transform.localScale = previewObj.transform.localScale = go.transform.localScale;

        // "#0.0000" always shows four decimals, e.g. 1.5 becomes "1.5000" and 0.25 becomes
        // "0.2500".
        initialXInputField.text = go.transform.position.x.ToString("#0.0000");
        initialYInputField.text = go.transform.position.y.ToString("#0.0000");
        initialZInputField.text = go.transform.position.z.ToString("#0.0000");

        startObj.SetActive(true);
        previewObj.SetActive(true);


        // With no saved data, position and time start at zero and both dropdowns at index 0.
        if (dataObj.GetComponent<Node>().data.vectorData == null)
        {
            rotationV3_world = Vector3.zero;
            rotationV3_local = Vector3.zero;
            time_Value = 0;


            vectorData = new VectorData();
            easeDropdown.value = 0;
            positionTypeDropdown.value = 0;
        }
        else
        {
            // Saved coordinates are nodeObj local, and the world position shown is derived from
            // them, e.g. saved (2, 0, 5) shows as (-2, 0, -5).
            vectorData = dataObj.GetComponent<Node>().data.vectorData;
            rotationV3_world = nodeObj.transform.localToWorldMatrix * new Vector3
                 (
                    float.Parse(vectorData.vector_x_Value.ToString()),
                    float.Parse(vectorData.vector_y_Value.ToString()),
                    float.Parse(vectorData.vector_z_Value.ToString())
                 );
            rotationV3_local = 
                 new Vector3
                 (
                    float.Parse(vectorData.vector_x_Value.ToString()),
                    float.Parse(vectorData.vector_y_Value.ToString()),
                    float.Parse(vectorData.vector_z_Value.ToString())
                 );
            Debug.Log("rotationV3_world=" + rotationV3_world + " rotationV3_local=" + rotationV3_local);
            time_Value = float.Parse(vectorData.time_Value.ToString());

            if (!string.IsNullOrEmpty(vectorData.ease_Value))
            {
                // Selects the last option whose text contains the saved ease, since the loop does
                // not stop at a match.
                for (int i = 0; i < easeDropdown.options.Count; i++)
                {
                    if (easeDropdown.options[i].text.Contains(vectorData.ease_Value))
                        easeDropdown.value = i;
                }
            }
            else
            {
                easeDropdown.value = 0;
            }

            int out_int;
            // rotation_Type "1" or "2" maps to dropdown index 0 or 1, and the flag keeps the type
            // listener from resetting the fields or rebuilding the list while the value is set. An
            // unparsable type leaves out_int at 0, so the uuid search below never matches.
            if (int.TryParse(vectorData.rotation_Type, out out_int))
            {
                close_positionObjDropdown = true;
                positionTypeDropdown.value = out_int - 1;
                if (out_int == 2)
                {
                    positionObjDropdown.gameObject.SetActive(true);
                }
                else
                {
                    positionObjDropdown.gameObject.SetActive(false);
                }
            }
            else
                positionTypeDropdown.value = 0;

            Debug.Log(" objList.Count=" + objList.Count);
            for (int i = 0; i < objList.Count; i++)
            {
                if (null != objList[i])
                {
                    foreach (Transform child in objList[i].transform)
                    {
                        Debug.Log(child.name);
                        Debug.Log(vectorData.rotation_uuid);
                        // In follow mode, picks the entry whose direct child name contains the
                        // saved uuid. OnValueChanged then rebuilds the reference clone and
                        // overwrites the position fields with its world position.
                        if (out_int == 2 && vectorData.rotation_uuid != null && child != null && child.name.Contains(vectorData.rotation_uuid))
                        {
                            positionObjDropdown.value = i;
                            OnValueChanged(i);
                        }
                    }
                }
            }

        }


        // The fields show world coordinates; in follow mode a matched entry has already filled
        // them, but these lines overwrite them with the position derived from the saved data.
        positionXInputField.text = rotationV3_world.x.ToString();
        positionYInputField.text = rotationV3_world.y.ToString();
        positionZInputField.text = rotationV3_world.z.ToString();
        timeInputField.text = time_Value.ToString();

        // Same clean-up of rounding text as in OnValueChanged.
        if (!positionXInputField.text.Equals("0") && positionYInputField.text.Equals("0") && positionZInputField.text.Contains("E-"))
            positionZInputField.text = "0";
        if (positionXInputField.text.Contains("E-") && positionYInputField.text.Equals("0") && !positionZInputField.text.Equals("0"))
            positionXInputField.text = "0";

        // The record is refreshed at once, so it holds the loaded values before any edit.
        vectorData.vector_x_Value = rotationV3_local.x;
        vectorData.vector_y_Value = rotationV3_local.y;
        vectorData.vector_z_Value = rotationV3_local.z;
        vectorData.time_Value = time_Value;
        vectorData.ease_Value = easeDropdown.captionText.text;
        // Clears the guard so later dropdown changes by the user run the type listener again.
        close_positionObjDropdown = false;
        // Turns on the Camera_node under ForwardCamera and points the preview's TestCube at
        // nodeObj before the panel is shown.
        GameObject.Find("ForwardCamera").transform.Find("Camera_node").gameObject.SetActive(true);
        gameObject.transform.Find("RawImage").GetComponent<TestCube>().center = nodeObj;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// True only inside Open while it applies the saved position type.
    /// </summary>
    private bool close_positionObjDropdown;
}
