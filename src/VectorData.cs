/// <summary>
/// Motion saved on a node: target position (local to NodeParentObj), duration, ease name, and
/// whether it moves freely ("1") or follows the object with rotation_uuid ("2").
/// </summary>
public class VectorData
{
    public double vector_x_Value;
    public double vector_y_Value;
    public double vector_z_Value;
    public double time_Value;
    public string ease_Value;
    public string rotation_Type;
    public string rotation_uuid;
}
