/// <summary>
/// One account that downloaded a template. Only the account name is written to the template's
/// Account file; the password stays in memory.
/// </summary>
public class UserAccountitem
{
    public string account;
    private string password;

    public UserAccountitem()
    {
    }

    public UserAccountitem(string account, string password)
    {
        this.account = account;
        this.password = password;
    }
}
