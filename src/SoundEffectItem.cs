/// <summary>
/// One audition cache entry: the remote address and the local file.
/// </summary>
public class SoundEffectItem
{
    public string mUlr;
    public string mPath;
}
