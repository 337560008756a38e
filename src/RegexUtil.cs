using System.Text.RegularExpressions;

/// <summary>
/// Text checks for typed input.
/// </summary>
public static class RegexUtil
{
    // The whole text must be an address of the kind the video player opens as a URL.
    static Regex url = new Regex(@"^(https?|ftp|file)://[-A-Za-z0-9+&@#/%?=~_|!:,.;]+[-A-Za-z0-9+&@#/%=~_|]$");

    public static bool IsURL(string s)
    {
        return s != null && url.IsMatch(s);
    }
}
