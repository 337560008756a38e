/// <summary>
/// Forward camera control: fc_test is set while a gizmo handle is dragged, so the camera leaves
/// the mouse to the gizmo.
/// </summary>
public static class forwardCamera
{
    public static bool fc_test;
}
