using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The login panel (child LoginAccountObj, shown at start by AssetBundleManager) with its account
/// and password fields, and the session's user state. Sign-in is not rebuilt: the fields hold what
/// was typed, the user id stays empty and nothing makes the user VIP.
/// </summary>
public class LoginAccountUI : MonoBehaviour
{
    public static LoginAccountUI Instance;
    public GameObject loginAccountObj;
    public static InputField accountInputField;
    public static InputField passwordInputField;
    public static string userId = string.Empty;
    public static bool IsVIP;
    public static long mVipOverTime;        //VIP到期时间（Ticks），0为无

    private void Awake()
    {
        Instance = this;
        loginAccountObj = transform.Find("LoginAccountObj").gameObject;
        accountInputField = loginAccountObj.transform.Find("AccountInputField").GetComponent<InputField>();
        passwordInputField = loginAccountObj.transform.Find("PasswordInputField").GetComponent<InputField>();
        //新的登录面板：未登录
        userId = string.Empty;
        IsVIP = false;
        mVipOverTime = 0;
    }

    //当前用户id
    public static string GetRealUserId()
    {
        return userId;
    }
}
