/// <summary>
/// Shape of the mesh a video plays on; the value is the shape dropdown's index.
/// </summary>
public enum VideoShapeType
{
    Plane = 0,
    Sphere = 1,
    Cube = 2
}
