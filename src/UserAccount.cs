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

    //写入Account文件前整理列表：每个账户只留一项
    public void Switch()
    {
        List<UserAccountitem> list = new List<UserAccountitem>();
        foreach (UserAccountitem a in UserAccountitemmap)
        {
            if (!list.Exists(x => x.account == a.account))
            {
                list.Add(a);
            }
        }
        UserAccountitemmap = list;
    }
}
