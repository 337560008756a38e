using System;

// Starts the host on the shipped data (or the folder given), then runs one command per stdin line.
public static class Program
{
    public static void Main(string[] args)
    {
        HostApp.RealTime = true;
        Console.Write(HostApp.Start(args.Length > 0 ? args[0] : null));
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.Write(HostApp.Run(line));
        }
    }
}
