/// <summary>
/// One account that downloaded a template; only the account name is kept (and written to the
/// template's Account file).
/// </summary>
public class UserAccountitem
{
    public string account;

    public UserAccountitem()
    {
    }

    public UserAccountitem(string account, string password)
    {
        this.account = account;
    }
}
