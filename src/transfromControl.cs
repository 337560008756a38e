/*
 * Hides transfrom_obj at start, and again on a right click while the static is_obj is set. Any
 * left release restores the static is_Cameracontrol that the gizmo scripts clear when a handle is
 * pressed.
 */
using UnityEngine;


public class transfromControl : MonoBehaviour {
    public Camera mainCamera;
    public GameObject transfrom_obj;
    public GameObject target_obj;
    public static bool is_obj = false;
    RaycastHit hit;
    Ray ray;
    LayerMask layer_shebei;
    public static bool is_Cameracontrol = true;
    // Use this for initialization
    void Start()
    {
        transfrom_obj.SetActive(false);
        layer_shebei = 1 << LayerMask.NameToLayer("wujian");
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonUp(0))
        {
            is_Cameracontrol = true;
        }
        if (is_obj && Input.GetMouseButtonDown(1))
        {
            is_obj = false;
            transfrom_obj.SetActive(false);
        }
    }
}
