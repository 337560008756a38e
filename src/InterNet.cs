/*
 * Opens a TCP connection to the host and port of url_ip, waiting at most one second; a timeout, a
 * refusal or a bad address gives false.
 */
using System;
using System.Net.Sockets;

namespace InterNetNamespace
{
    /// <summary>
    /// Whether the store server (EditProjectUI.url_ip) can be reached.
    /// </summary>
    public static class InterNet
    {
        public static bool CheckInterNet()
        {
            try
            {
                Uri uri = new Uri(EditProjectUI.url_ip);
                using (TcpClient client = new TcpClient())
                {
                    return client.ConnectAsync(uri.Host, uri.Port).Wait(1000) && client.Connected;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
