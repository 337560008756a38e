/// <summary>
/// Calls every handler subscribed to HideEvent with the given bool; when nothing is subscribed,
/// Hide does nothing.
/// </summary>
public class HideEventManger
{
    public delegate void HideDeletegate(bool info);
    public static event HideDeletegate HideEvent;
    public static void Hide(bool info)
    {
        if (HideEvent != null)
        {
            HideEvent(info);
        }
    }
}
