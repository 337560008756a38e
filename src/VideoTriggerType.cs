/// <summary>
/// What starts a video: itself (Auto) or a click on the object with the related id (ToObject).
/// </summary>
public enum VideoTriggerType
{
    Auto,
    ToObject
}
