// Stand-in for the store server: starts the HTTP stand-in on 127.0.0.1.
// Usage: StoreServer PORT CATALOG_DIR   (stops on Ctrl+C)
using System;
using System.Threading;

namespace StoreServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: StoreServer PORT CATALOG_DIR");
                return 2;
            }
            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
            using (Server server = Server.Start(int.Parse(args[0]), args[1], Console.WriteLine))
            {
                Console.WriteLine("store server on " + server.Root + " serving " + server.CatalogDir);
                stop.WaitOne();
            }
            return 0;
        }
    }
}
