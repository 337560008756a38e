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
            Uri uri;
            if (!Uri.TryCreate(EditProjectUI.url_ip, UriKind.Absolute, out uri))
            {
                return false;
            }
            try
            {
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
