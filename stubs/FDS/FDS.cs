// Stand-in for FDS.exe, the program that Updater restarts after an update.
// It is not the real FDS: it only prints that it was started and in which folder.
using System;

namespace FDS
{
    internal static class FDS
    {
        public static void Main()
        {
            Console.WriteLine("FDS gestartet in : " + System.IO.Directory.GetCurrentDirectory());
        }
    }
}
