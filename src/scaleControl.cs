/*
 * Drives a scale gizmo for target_obj from mouse drags on the screen. A left press on an "rps"
 * collider can grab the x, y, z or centre handle, recording the target's starting scale and the
 * screen direction from the target to the press point. While the button is held, an axis handle
 * grows or shrinks its axis by how far the mouse moved this frame along that direction. The centre
 * handle changes all three axes from the mouse axes while keeping the press-time y/x and z/x
 * ratios. Each press opens an action_backup snapshot that the next release commits, and Escape
 * rolls back through action_backup. Gizmo sizing, the ShowGameobj gate and the event wiring match
 * the rotation gizmo.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class scaleControl : MonoBehaviour
{
    public Camera mainCamera;
    public GameObject scale;
    public GameObject target_obj;
    public float l = 5;
    GameObject scale_x;
    GameObject scale_y;
    GameObject scale_z;
    GameObject scale_center;

    RaycastHit hit;
    Ray ray;

    LayerMask layer_transform;
    bool is_scale_x;
    bool is_scale_y;
    bool is_scale_z;
    bool is_scale_center;
    Vector3 oldMousePos;
    Vector3 scale_screenPos;
    /// <summary>
    /// Unit screen vector from the target's screen position to the press point. Axis drags are
    /// measured along it.
    /// </summary>
    Vector3 dir;
    /// <summary>
    /// Unit vector of this frame's mouse movement.
    /// </summary>
    Vector3 moveDir;
    /// <summary>
    /// Cosine between dir and moveDir. It is 1 when moving straight away from the target and -1
    /// when moving straight toward it.
    /// </summary>
    float dot;
    float distance;
    /// <summary>
    /// Pixels the mouse moved since the previous held frame.
    /// </summary>
    float mouseDis;
    /// <summary>
    /// Scale components captured at the press. Their signs choose the grow or shrink branch for the
    /// whole drag.
    /// </summary>
    float scale_xx;
    float scale_yy;
    float scale_zz;
    float mouse_X;
    float mouse_Y;
    /// <summary>
    /// Absolute y/x and z/x ratios captured when the centre handle is pressed. A centre drag adds
    /// x's change times these ratios to y and z.
    /// </summary>
    float ratio_yx;
    float ratio_zx;
    /// <summary>
    /// True once the drag has changed the scale, so first_scale keeps the scale from before the
    /// first change until release pushes it to opBack.
    /// </summary>
    bool first_bool = false;
    Vector3 first_scale;

    public ShowGameobj showGameobj;

    bool ranOnce = false;

    // Use this for initialization
    void Start()
    {
        // Bit mask of the single layer named "rps", so the raycast sees only colliders on that
        // layer.
        layer_transform = 1 << LayerMask.NameToLayer("rps");

        scale_center = transform.Find("scale/scale_center").gameObject;

        scale_x = transform.Find("scale/scale_x").gameObject;
        scale_y = transform.Find("scale/scale_y").gameObject;
        scale_z = transform.Find("scale/scale_z").gameObject;
        // Called in Start, so it runs before any begin, add_action or rollback_action call made
        // from Update.
        action_backup.go_init();

        // Removed again in OnDestroy, so the HierarchyUI singleton and the static contentButtonObj
        // event never call into a destroyed component.
        HierarchyUI.Instance.ChangeAttributeEvent += SetSate;
        contentButtonObj.SingleClickButtonObjEvent += SingleClickButtonObj;

        // Gives the target a ShowGameobj if it lacks one, starting it as shown, so the gate at the
        // top of Update has a flag to read.
        if (target_obj != null)
        {
            ShowGameobj sd = null;
            sd = target_obj.GetComponent<ShowGameobj>();
            if (sd == null)
            {
                sd = target_obj.AddComponent<ShowGameobj>();
                sd.mShow = true;
            }
            showGameobj = sd;
            SetSate(showGameobj.mShow);
        }

    }

    /// <summary>
    /// Handler for HierarchyUI's attribute change. The stored flag decides whether Update handles
    /// input.
    /// </summary>
    private void SetSate(bool info)
    {
        if (showGameobj != null)
        {
            showGameobj.mShow = info;
        }

    }

    /// <summary>
    /// Only null is checked on the clicked object. The component work is done on target_obj.
    /// </summary>
    void SingleClickButtonObj(GameObject go)
    {

        if (go == null) return;

        if (target_obj != null)
        {
            ShowGameobj sd = null;
            sd = target_obj.GetComponent<ShowGameobj>();
            if (sd == null)
            {
                sd = target_obj.AddComponent<ShowGameobj>();
                sd.mShow = true;
            }
            showGameobj = sd;
            SetSate(showGameobj.mShow);
        }
    }

    private void OnDestroy()
    {
        HierarchyUI.Instance.ChangeAttributeEvent -= SetSate;
        contentButtonObj.SingleClickButtonObjEvent -= SingleClickButtonObj;
    }

    // Update is called once per frame
    void Update()
    {
        if (ranOnce && showGameobj != null && !showGameobj.mShow)
        {
            return;
        }

        ranOnce = true;

        // Over a UI element, this frame ignores Escape, presses, drags and releases.
        if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
            return;

        // One rollback per press, however long Escape is held.
        if (Input.GetKeyDown(KeyCode.Escape) && target_obj != null) {
            // After the rollback, the gizmo takes the target's current position and rotation
            // again.
            action_backup.rollback_action();
            transform.position = target_obj.transform.position;
            transform.rotation = target_obj.transform.rotation;
        }
        // Sizes the gizmo for the active camera. A perspective camera at distance 3 gives a scale
        // of 15, and an orthographicSize of 2 on the top camera gives 20.
        if (lightCamera.IsTopCamera)
        {
            mainCamera = lightCamera.tc.GetComponent<Camera>();
            distance = Vector3.Distance(mainCamera.transform.position, scale_center.transform.position);
            scale.transform.localScale = new Vector3(1, 1, 1) * mainCamera.orthographicSize * 10;
        }
        else
        {
            mainCamera = lightCamera.fc.GetComponent<Camera>();
            distance = Vector3.Distance(mainCamera.transform.position, scale_center.transform.position);
            scale.transform.localScale = new Vector3(1, 1, 1) * distance * 5;
        }

        // Without a target, the gizmo is still sized but no mouse input is handled.
        if (target_obj == null)
        {
            return;
        }

        ray = mainCamera.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit, float.MaxValue, layer_transform) && Input.GetMouseButtonDown(0) && target_obj != null && hit.collider.tag != "Terrain")
        {
            // The snapshot is taken on any qualifying press, even one that hits no scale handle,
            // and is committed on the release that follows it.
            action_backup.tem_op = action_backup.begin(target_obj);

            // fc_test stays true from the press until the next release.
            forwardCamera.fc_test = true;

            // oldMousePos starts at the press point and moves to the cursor at the end of each
            // held frame, so the drag is measured one frame at a time.
            oldMousePos = Input.mousePosition;

            // The target's screen position with z zeroed, so dir is a flat 2D direction.
            scale_screenPos = mainCamera.WorldToScreenPoint(target_obj.transform.position);
            scale_screenPos.z = 0;

            // Only axis handles set dir. A centre press leaves dir from an earlier press, which
            // the centre branch does not use.
            if (hit.collider.name == "scale_x")
            {
                is_scale_x = true;
                transfromControl.is_Cameracontrol = false;
                scale_x.GetComponent<Renderer>().material.color = Color.yellow;

                scale_xx = target_obj.transform.localScale.x;
                dir = (oldMousePos - scale_screenPos).normalized;
            }
            if (hit.collider.name == "scale_y")
            {
                is_scale_y = true;
                transfromControl.is_Cameracontrol = false;
                scale_y.GetComponent<Renderer>().material.color = Color.yellow;
                scale_yy = target_obj.transform.localScale.y;
                dir = (oldMousePos - scale_screenPos).normalized;
            }
            if (hit.collider.name == "scale_z")
            {
                is_scale_z = true;
                transfromControl.is_Cameracontrol = false;
                scale_z.GetComponent<Renderer>().material.color = Color.yellow;
                scale_zz = target_obj.transform.localScale.z;
                {
                    dir = (oldMousePos - scale_screenPos).normalized;
                }
            }
            if(hit.collider.name == "scale_center")
            {
                is_scale_center = true;
                transfromControl.is_Cameracontrol = false;
                scale_center.GetComponent<Renderer>().material.color = Color.yellow;

                scale_xx = target_obj.transform.localScale.x;
                scale_yy = target_obj.transform.localScale.y;
                scale_zz = target_obj.transform.localScale.z;

                // Example: a scale of (2, 4, -6) gives ratio_yx 2 and ratio_zx 3, since the
                // absolute value drops the sign.
                ratio_yx = Mathf.Abs(target_obj.transform.localScale.y / target_obj.transform.localScale.x);
                ratio_zx = Mathf.Abs(target_obj.transform.localScale.z / target_obj.transform.localScale.x);
            }

            // Only a press that grabbed a handle calls ChangeParent, though the release calls
            // ResetParent either way.
            if( is_scale_x == true || is_scale_y == true || is_scale_z == true || is_scale_center == true) {
                if(Test_Pon.Instance != null) {
                    if(Test_Pon.Instance.mSelectObjects != null) {
                        Test_Pon.Instance.mSelectObjects.ChangeParent();
                    }
                }
            }
        }

        // Release clears every grab flag and restores red, green and blue on the axis handles and
        // gray on the centre.
        if (Input.GetMouseButtonUp(0) && target_obj != null)
        {
            // Puts back what the press's ChangeParent moved.
            if(Test_Pon.Instance != null && Test_Pon.Instance.mSelectObjects != null) {
                Test_Pon.Instance.mSelectObjects.ResetParent();
            }

            forwardCamera.fc_test = false;
            scale_x.GetComponent<Renderer>().material.color = Color.red;
            scale_y.GetComponent<Renderer>().material.color = Color.green;
            scale_z.GetComponent<Renderer>().material.color = Color.blue;
            scale_center.GetComponent<Renderer>().material.color = Color.gray;
            is_scale_x = false;
            is_scale_y = false;
            is_scale_z = false;
            is_scale_center = false;

            // Only a drag that changed the scale has a snapshot. It is pushed in string form with
            // the "scale" tag.
            if (first_bool)
            {
                first_bool = false;
                opBack.instance.push(target_obj, "scale", first_scale.ToString());
            }

            // Committed once: a later release without a new press commits nothing.
            action_backup.add_action(target_obj, action_backup.tem_op);
            action_backup.tem_op = null;
        }

        if (Input.GetMouseButton(0) && target_obj != null)
        {
            // With no mouse movement, moveDir is the zero vector and mouseDis is 0, so the frame
            // changes nothing.
            moveDir = (Input.mousePosition - oldMousePos).normalized;
            dot = Vector3.Dot(dir, moveDir);
            mouseDis = Vector3.Distance(Input.mousePosition, oldMousePos);
            if (is_scale_x == true)
            {
                // A start scale of exactly 0 matches neither branch, so that axis stays unchanged
                // for the whole drag.
                if (scale_xx > 0)
                {
                    if (!first_bool) {
                        first_bool = true;
                        first_scale = target_obj.transform.localScale;
                    }

                    // Lerping toward current plus dot*mouseDis by Time.deltaTime adds
                    // deltaTime*dot*mouseDis. Moving 10 px straight away from the target at
                    // deltaTime 0.02 adds 0.2, and the same move toward it subtracts 0.2.
                    target_obj.transform.localScale = Vector3.Lerp(target_obj.transform.localScale, new Vector3(dot * mouseDis, 0, 0) + target_obj.transform.localScale, Time.deltaTime);
                }
                // A negative start scale subtracts instead, so dragging outward makes the axis
                // more negative and its magnitude larger.
                if (scale_xx < 0)
                {
                    if (!first_bool) {
                        first_bool = true;
                        first_scale = target_obj.transform.localScale;
                    }

                    target_obj.transform.localScale = Vector3.Lerp(target_obj.transform.localScale, target_obj.transform.localScale - new Vector3(dot * mouseDis, 0, 0), Time.deltaTime);
                }
            }
            // Same scheme as x, using the y component and scale_yy.
            if (is_scale_y == true)
            {
                if (scale_yy > 0)
                {
                    if (!first_bool) {
                        first_bool = true;
                        first_scale = target_obj.transform.localScale;
                    }

                    target_obj.transform.localScale = Vector3.Lerp(target_obj.transform.localScale, new Vector3(0, dot * mouseDis, 0) + target_obj.transform.localScale, Time.deltaTime);
                }
                if (scale_yy < 0)
                {
                    if (!first_bool) {
                        first_bool = true;
                        first_scale = target_obj.transform.localScale;
                    }

                    target_obj.transform.localScale = Vector3.Lerp(target_obj.transform.localScale, target_obj.transform.localScale - new Vector3(0, dot * mouseDis, 0), Time.deltaTime);
                }
            }
            // Same scheme as x, using the z component and scale_zz.
            if (is_scale_z == true)
            {
                if (scale_zz > 0)
                {
                    if (!first_bool) {
                        first_bool = true;
                        first_scale = target_obj.transform.localScale;
                    }

                    target_obj.transform.localScale = Vector3.Lerp(target_obj.transform.localScale, new Vector3(0, 0, dot * mouseDis) + target_obj.transform.localScale, Time.deltaTime);
                }
                if (scale_zz < 0)
                {
                    if (!first_bool) {
                        first_bool = true;
                        first_scale = target_obj.transform.localScale;
                    }

                    target_obj.transform.localScale = Vector3.Lerp(target_obj.transform.localScale, target_obj.transform.localScale - new Vector3(0, 0, dot * mouseDis), Time.deltaTime);
                }
            }
            // Mouse X and Mouse Y both feed x. For a positive x, moving right or up grows it and
            // moving left or down shrinks it, and each axis's start sign flips its direction.
            if (is_scale_center == true)
            {
                mouse_X = Input.GetAxis("Mouse X");
                mouse_Y = Input.GetAxis("Mouse Y");
                if(scale_xx > 0)
                {
                    if (!first_bool) {
                        first_bool = true;
                        first_scale = target_obj.transform.localScale;
                    }

                    target_obj.transform.localScale += new Vector3(mouse_X, 0, 0);
                    target_obj.transform.localScale += new Vector3(mouse_Y, 0, 0);
                }
                else
                {
                    if (!first_bool) {
                        first_bool = true;
                        first_scale = target_obj.transform.localScale;
                    }

                    target_obj.transform.localScale -= new Vector3(mouse_X, 0, 0);
                    target_obj.transform.localScale -= new Vector3(mouse_Y, 0, 0);
                }

                if (scale_yy > 0)
                {
                    if (!first_bool) {
                        first_bool = true;
                        first_scale = target_obj.transform.localScale;
                    }

                    // y changes by ratio_yx times x's change, e.g. with y/x = 2 a 0.1 step on x adds
                    // 0.2 on y.
                    target_obj.transform.localScale += new Vector3(0, mouse_X * ratio_yx, 0 );
                    target_obj.transform.localScale += new Vector3(0, mouse_Y * ratio_yx, 0 );
                }
                else
                {
                    if (!first_bool) {
                        first_bool = true;
                        first_scale = target_obj.transform.localScale;
                    }

                    target_obj.transform.localScale -= new Vector3(0, mouse_X * ratio_yx, 0);
                    target_obj.transform.localScale -= new Vector3(0, mouse_Y * ratio_yx, 0);
                }

                if (scale_zz > 0)
                {
                    if (!first_bool) {
                        first_bool = true;
                        first_scale = target_obj.transform.localScale;
                    }

                    target_obj.transform.localScale += new Vector3(0, 0, mouse_X * ratio_zx );
                    target_obj.transform.localScale += new Vector3(0, 0, mouse_Y * ratio_zx);
                }
                else
                {
                    if (!first_bool) {
                        first_bool = true;
                        first_scale = target_obj.transform.localScale;
                    }

                    target_obj.transform.localScale -= new Vector3(0, 0, mouse_X * ratio_zx);
                    target_obj.transform.localScale -= new Vector3(0, 0, mouse_Y *ratio_zx);
                }
            }

            // Sent on every held frame while a target exists, whether or not a handle is grabbed,
            // along with the TransformUI refresh below.
            go_connect.SendMsg(target_obj, "Yfreescale");

            if (TransformUI.Instance != null)
            {
                TransformUI.Instance.SetOBJ(target_obj, target_obj.name, false);
            }
            // Moving oldMousePos to the cursor makes the next frame's mouseDis and moveDir measure
            // only new movement.
            oldMousePos = Input.mousePosition;

        }
    }


    /// <summary>
    /// Unity runs this as a coroutine when the object's collider is clicked. It only waits
    /// fixed-update steps until the left button is released and changes no state.
    /// </summary>
    IEnumerator OnMouseDown()
    {
        while(Input.GetMouseButton(0))
        {
            yield return new WaitForFixedUpdate();
        }
    }
}
