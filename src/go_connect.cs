using UnityEngine;

/// <summary>
/// Sends an edited object's state to connected peers. Sync to peers is not rebuilt: nothing is sent.
/// </summary>
public static class go_connect
{
    public static void SendMsg(GameObject go, string type)
    {
    }
}
