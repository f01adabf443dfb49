// Stand-in for LoweSoftware.Tools.ExitWindows: powering the machine off is a device's work,
// so a shutdown request is only written to standard output and nothing is powered off.
using System;

namespace LoweSoftware.Tools
{
    public class ExitWindows
    {
        public enum ShutdownMethod
        {
            ShutDown
        }

        public static void Shutdown(ShutdownMethod method)
        {
            Console.WriteLine("Shutdown requested: " + method);
        }
    }
}
