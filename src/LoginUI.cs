/// <summary>
/// The mode chosen at login ("AR" or "MR"). Sign-in is not rebuilt: nothing sets it.
/// </summary>
public static class LoginUI
{
    public static string value;
}
