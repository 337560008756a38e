/*
 * Drives a three-ring rotation gizmo for target_obj from mouse drags on the screen. Each frame,
 * Update sizes the gizmo to the active camera and projects the target and the handle markers to
 * screen space. A left press on a handle collider in the "rps" layer marks that axis as grabbed.
 * While the button is held, the signed screen angle between the press point and the cursor,
 * measured around the target's screen position, is applied to the target one frame's change at a
 * time, and the gizmo copies the target's rotation. On release the handle colours and flags are
 * reset, and the rotation from before the drag is reported to opBack. A ShowGameobj flag on the
 * target, set through HierarchyUI, pauses the whole update.
 */
using UnityEngine;
using UnityEngine.UI;

public class rotationControl : MonoBehaviour {
    public Camera mainCamera;
    public GameObject rotation;
    public GameObject target_obj;
    public float l = 10;
    LayerMask layer_transfrom;
    RaycastHit hit;
    Ray ray;
    Ray ray_detectobj;

    bool is_rot_x;
    bool is_rot_y;
    bool is_rot_z;

    GameObject rot_x;
    GameObject rot_y;
    GameObject rot_z;
    GameObject rot_center;

    float distance;

    transfromControl tc;

    Vector3 startPoint;
    Vector3 center_Point;
    Vector3 startDir;

    GameObject rot_x1;
    GameObject rot_y1;

    Vector3 rot_x1Dir;
    Vector3 rot_x1Point;
    Vector3 rot_y1Dir;
    Vector3 rot_y1Point;

    Vector3 rot_xDir;
    Vector3 rot_yDir;
    Vector3 rot_zDir;

    Vector3 rot_xPoint;
    Vector3 rot_yPoint;
    Vector3 rot_zPoint;

    /// <summary>
    /// Signed angle already applied during the current drag. Each frame only the difference to the
    /// new angle is rotated. Release, or a missing target, resets it to 0.
    /// </summary>
    float oldAngle;

    /// <summary>
    /// Set on the first rotation step of a drag, so first_q holds the rotation from before any
    /// change until release pushes it to opBack.
    /// </summary>
    bool first_bool = false;
    Quaternion first_q;
    
    public ShowGameobj showGameobj;

    bool first = false;

    bool ranOnce = false;

    // Use this for initialization
    void Start () {
        // Bit mask for the single layer named "rps", so the raycast tests only colliders on that
        // layer. If that layer were index 8, the mask would be 256.
        layer_transfrom = 1 << LayerMask.NameToLayer("rps");

        rot_x = transform.Find("rotation/rot_x").gameObject;
        rot_y = transform.Find("rotation/rot_y").gameObject;
        rot_z = transform.Find("rotation/rot_z").gameObject;
        rot_center = transform.Find("rotation/rot_center").gameObject;

        rot_x1 = transform.Find("rotation/rot_x1").gameObject;
        rot_y1 = transform.Find("rotation/rot_y1").gameObject;

        // With these MeshColliders off, a press can grab an axis only through rot_x, rot_y or
        // rot_z, as long as nothing enables them again.
        transform.Find("rotation/x").GetComponent<MeshCollider>().enabled = false;
        transform.Find("rotation/y").GetComponent<MeshCollider>().enabled = false;
        transform.Find("rotation/z").GetComponent<MeshCollider>().enabled = false;

        // These subscriptions to the HierarchyUI singleton and the static contentButtonObj event
        // are removed in OnDestroy. Otherwise those events would keep calling into a destroyed
        // component.
        HierarchyUI.Instance.ChangeAttributeEvent += SetSate;
        contentButtonObj.SingleClickButtonObjEvent += SingleClickButtonObj;

        // Makes sure the target has a ShowGameobj, adding one that starts shown, so the visibility
        // gate at the top of Update has a flag to read.
        if (target_obj != null) {
            ShowGameobj sd = null;
            sd = target_obj.GetComponent<ShowGameobj>();
            if (sd == null) {
                sd = target_obj.AddComponent<ShowGameobj>();
                sd.mShow = true;
            }
            showGameobj = sd;
            SetSate(showGameobj.mShow);
        }

    }

    /// <summary>
    /// Handler for HierarchyUI's attribute change. It stores the new visibility on the target's
    /// ShowGameobj, and Update stops handling input when that flag is false.
    /// </summary>
    private void SetSate(bool info) {
        if (showGameobj != null) {
            showGameobj.mShow = info;
        }

    }

    /// <summary>
    /// The clicked object is only checked for null. The ShowGameobj lookup and creation are done on
    /// target_obj, as in Start.
    /// </summary>
    void SingleClickButtonObj(GameObject go) {

        if (go == null) return;

        if (target_obj != null)
        {
            ShowGameobj sd = null;
            sd = target_obj.GetComponent<ShowGameobj>();
            if (sd == null) { 
                sd = target_obj.AddComponent<ShowGameobj>();
                sd.mShow = true;
            }
            showGameobj = sd;
            SetSate(showGameobj.mShow);
        }
    }

    private void OnDestroy() {
        HierarchyUI.Instance.ChangeAttributeEvent -= SetSate;
        contentButtonObj.SingleClickButtonObjEvent -= SingleClickButtonObj;
    }

    // Update is called once per frame
    void Update () {
        // The first frame always runs because ranOnce is still false, so the gizmo is scaled and placed
        // once even when the target starts hidden.
        if (ranOnce && showGameobj != null && !showGameobj.mShow) {
            return;
        }

        ranOnce = true;

        // While the pointer is over a UI element, this frame ignores presses, drags and releases
        // alike.
        if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
            return;

        // Keeps the gizmo at a steady size on screen. With the top camera, the scale is
        // orthographicSize times 10. Otherwise it is the camera distance times 5, so at distance 4
        // the scale is 20.
        if (lightCamera.IsTopCamera)
        {
            mainCamera = lightCamera.tc.GetComponent<Camera>();
            distance = Vector3.Distance(mainCamera.transform.position, rot_center.transform.position);
            rotation.transform.localScale = new Vector3(1, 1, 1) * mainCamera.orthographicSize * 10;
        }
        else
        {
            mainCamera = lightCamera.fc.GetComponent<Camera>();
            distance = Vector3.Distance(mainCamera.transform.position, rot_center.transform.position);
            rotation.transform.localScale = new Vector3(1, 1, 1) * distance * 5;
        }

        if (target_obj != null)
        {
            center_Point = mainCamera.WorldToScreenPoint(target_obj.transform.position);
        }
        else
        {
            // With no target, nothing is projected or rotated, and any partial drag angle is
            // dropped.
            oldAngle = 0;
            return;
        }
        // Z is zeroed on every projected point, so the direction vectors and cross products below
        // are flat 2D values in screen pixels.
        center_Point.z = 0;

        // Marker directions from the target's screen centre. The signs of their cross products
        // below pick the rotation direction for each axis this frame.
        rot_x1Point = mainCamera.WorldToScreenPoint(rot_x1.transform.position);
        rot_x1Point.z = 0;
        rot_x1Dir = rot_x1Point - center_Point;


        rot_y1Point = mainCamera.WorldToScreenPoint(rot_y1.transform.position);
        rot_y1Point.z = 0;
        rot_y1Dir = rot_y1Point - center_Point;

        rot_xPoint = mainCamera.WorldToScreenPoint(rot_x.transform.position);
        rot_xPoint.z = 0;
        rot_xDir = rot_xPoint - center_Point;

        rot_yPoint = mainCamera.WorldToScreenPoint(rot_y.transform.position);
        rot_yPoint.z = 0;
        rot_yDir = rot_yPoint - center_Point;

        rot_zPoint = mainCamera.WorldToScreenPoint(rot_z.transform.position);
        rot_zPoint.z = 0;
        rot_zDir = rot_zPoint - center_Point;


        ray = mainCamera.ScreenPointToRay(Input.mousePosition);
        // A press counts only on the frame the left button goes down, on an "rps" collider whose
        // tag is not Terrain. fc_test then stays true until the next release.
        if (Physics.Raycast(ray, out hit, float.MaxValue, layer_transfrom) && Input.GetMouseButtonDown(0) && hit.collider.tag != "Terrain")
        {
            forwardCamera.fc_test = true;


            // startDir is the reference from the target's screen centre to the press point. Every
            // later angle in the drag is measured from it.
            startPoint = Input.mousePosition;
            startDir = startPoint - center_Point;

            // Grabbing any axis clears is_Cameracontrol. transfromControl sets it back on any left
            // release.
            if (hit.collider.name == "rot_x" || hit.collider.name == "x")
            {
                transfromControl.is_Cameracontrol = false;
                is_rot_x = true;
                rot_x.GetComponent<Renderer>().material.color = Color.yellow;
            }
            if (hit.collider.name == "rot_y" || hit.collider.name == "y")
            {
                transfromControl.is_Cameracontrol = false;
                is_rot_y = true;
                rot_y.GetComponent<Renderer>().material.color = Color.yellow;
            }
            if (hit.collider.name == "rot_z" || hit.collider.name == "z")
            {
                transfromControl.is_Cameracontrol = false;
                is_rot_z = true;
                rot_z.GetComponent<Renderer>().material.color = Color.yellow;
            }


            MainLightUI.isInput_result = false;

            // Only a press that grabbed an axis calls ChangeParent, while ResetParent runs on
            // every release.
            if( is_rot_x == true || is_rot_y == true || is_rot_z == true ) {
                if(Test_Pon.Instance != null) {
                    if(Test_Pon.Instance.mSelectObjects != null) {
                        Test_Pon.Instance.mSelectObjects.ChangeParent();
                    }
                }
            }

        }

        // Runs on every held frame while a target exists, even when no axis is grabbed. The gizmo
        // sync, the TransformUI refresh and the Yfreerota message below therefore happen then too.
        if (Input.GetMouseButton(0) && target_obj != null)
        {
            Vector3 dir = Input.mousePosition - center_Point;
            // Vector3.Angle is unsigned, from 0 to 180, so the z of the cross product supplies the
            // sign. With startDir (1,0,0) and dir (0,1,0), the cross z is -1 and the angle becomes
            // -90.
            float angle = Vector3.Angle(startDir, dir);

            if (Vector3.Cross(dir, startDir).z <= 0)
            {
                angle = -angle;
            }
            // Only the change since the last frame is applied. Going from oldAngle 30 to angle 35
            // turns the target 5 degrees, and a frame with no change is skipped.
            if (is_rot_x == true && oldAngle != angle)
            {
                // The sign of the cross z between the two x markers picks Vector3.left or
                // Vector3.right, which reverses the applied rotation when that sign flips.
                if (Vector3.Cross(rot_xDir, rot_x1Dir).z < 0)
                {
                    if (!first_bool) {
                        first_bool = true;
                        first_q = target_obj.transform.rotation;
                    }
                    target_obj.transform.Rotate(Vector3.left, angle - oldAngle, Space.Self);
                }
                else
                {
                    if (!first_bool) {
                        first_bool = true;
                        first_q = target_obj.transform.rotation;
                    }
                    target_obj.transform.Rotate(Vector3.right, angle - oldAngle, Space.Self);
                }
                oldAngle = angle;
            }
            if (is_rot_y == true && oldAngle != angle)
            {
                if (Vector3.Cross(rot_yDir, rot_y1Dir).z < 0)
                {
                    if (!first_bool) {
                        first_bool = true;
                        first_q = target_obj.transform.rotation;
                    }
                    target_obj.transform.Rotate(Vector3.up, -(angle - oldAngle), Space.Self);
                }
                else
                {
                    if (!first_bool) {
                        first_bool = true;
                        first_q = target_obj.transform.rotation;
                    }
                    // Turning 360 - d about down equals turning d about up, so this branch applies
                    // the opposite of the other branch's -d about up.
                    target_obj.transform.Rotate(Vector3.down, 360 - (angle - oldAngle), Space.Self);
                }
                oldAngle = angle;
            }
            if (is_rot_z == true && oldAngle != angle)
            {
                // The z axis takes its sign from rot_zDir against rot_x1Dir. By the same identity
                // as for y, this branch turns -d about forward and the else branch turns d.
                if (Vector3.Cross(rot_zDir, rot_x1Dir).z > 0)
                {
                    if (!first_bool) {
                        first_bool = true;
                        first_q = target_obj.transform.rotation;
                    }
                    target_obj.transform.Rotate(Vector3.forward, -(angle - oldAngle), Space.Self);
                }
                else
                {
                    if (!first_bool) {
                        first_bool = true;
                        first_q = target_obj.transform.rotation;
                    }
                    target_obj.transform.Rotate(Vector3.back, 360 - (angle - oldAngle), Space.Self);
                }
                oldAngle = angle;
            }
            // The gizmo copies the target's rotation, so the rings follow the target's local axes.
            transform.rotation = target_obj.transform.rotation;
            if (TransformUI.Instance != null)
            {
                TransformUI.Instance.SetOBJ(target_obj, target_obj.name, false);
            }
            go_connect.SendMsg(target_obj, "Yfreerota");
        }


        // Release clears the grab whether or not one began, restoring red, green and blue to the
        // x, y and z handles.
        if (Input.GetMouseButtonUp(0))
        {
            if(Test_Pon.Instance != null) {
                if (Test_Pon.Instance.mSelectObjects != null)
                {
                    Test_Pon.Instance.mSelectObjects.ResetParent();
                }
            }

            forwardCamera.fc_test = false;

            rot_x.GetComponent<Renderer>().material.color = Color.red;
            rot_y.GetComponent<Renderer>().material.color = Color.green;
            rot_z.GetComponent<Renderer>().material.color = Color.blue;
            is_rot_x = false;
            is_rot_y = false;
            is_rot_z = false;
            oldAngle = 0;
            // Only a drag that actually rotated has a snapshot. first_q is passed in string form
            // with the "rotation" tag.
            if (first_bool) {
                first_bool = false;
                opBack.instance.push(target_obj, "rotation", first_q.ToString());
            }

            MainLightUI.isInput_result = true;
        }
    }
}
