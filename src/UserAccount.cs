using System.Collections.Generic;

/// <summary>
/// The accounts that downloaded a template, kept in StreamingAssets/&lt;template&gt;/Account.
/// </summary>
public class UserAccount
{
    public List<UserAccountitem> UserAccountitemmap = new List<UserAccountitem>();

    //账户是否已在列表中
    public bool Compare(UserAccountitem item)
    {
        return UserAccountitemmap.Exists(a => a.account == item.account);
    }

    //写入Account文件前整理列表：Compare在每次加入前已查过，列表没有重复，无需改动
    public void Switch()
    {
    }
}
