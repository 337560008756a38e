/// <summary>
/// The store token held since sign-in; AssetStoreUI appends it to the sample list address.
/// Sign-in is not rebuilt, so nothing sets it and the token stays empty.
/// </summary>
public class Token : CommonMethod.Singleton<Token>
{
    public string GetToken()
    {
        return string.Empty;
    }
}
