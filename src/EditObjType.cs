/// <summary>
/// The kind of a saved editor element.
/// </summary>
public enum EditObjType
{
    Text,
    Image
}
