/*
 * Copies the files of a source folder into a target folder, skipping Updater.exe, then starts
 * FDS.exe. The target folder comes from the first line of Settings.txt and the source folder from
 * the second, each taken as the second non-empty piece of the line split at "=". A failed copy
 * prints its error and waits for Enter before going on to the next file.
 */
using System;
using System.Diagnostics;

namespace Updater
{
    internal static class Updater
    {
        [STAThread]
        public static void Main()
        {
            Console.WriteLine("Bitte warten.......");
            System.Threading.Thread.Sleep(1000);
            Console.WriteLine("Update wird ausgeführt....");
            System.Threading.Thread.Sleep(5000);
            string zielPath = "";
            string quellPath = "";

            // Reading the files out

            System.IO.StreamReader reader = new System.IO.StreamReader(System.IO.Path.Combine("Settings.txt"));
            try
            {
                string einString = reader.ReadLine();
                string[] trennzeichen = { "=" };
                // For example "Ziel=C:\App" splits into ["Ziel", "C:\App"], so index 1 holds the
                // path.
                string[] ergebnis = einString.Split(trennzeichen, StringSplitOptions.RemoveEmptyEntries);
                zielPath = ergebnis[1];
                einString = reader.ReadLine();
                trennzeichen = new string[] { "=" };
                ergebnis = einString.Split(trennzeichen, StringSplitOptions.RemoveEmptyEntries);
                // The second line gives the source folder.
                quellPath = ergebnis[1];
            }
            finally
            {
                if (reader != null)
                {
                    reader.Dispose();
                }
            }

            // Lists only files directly in the folder, not those in subfolders.
            string[] files = System.IO.Directory.GetFiles(System.IO.Path.Combine(quellPath));

            foreach (string file in files)
            {
                if (System.IO.Path.GetFileName(file) != "Updater.exe")
                {
                    try
                    {
                        // The third argument lets the copy overwrite a file already in the target.
                        System.IO.File.Copy(file, System.IO.Path.Combine(zielPath, System.IO.Path.GetFileName(file)), true);
                        Console.WriteLine("Kopiere : " + file + " nach : " + System.IO.Path.Combine(zielPath, System.IO.Path.GetFileName(file)));
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                        Console.WriteLine("Für weiter----> ENTER drücken");
                        Console.ReadLine();
                    }
                }
            }

            Process restartProcess = new Process();
            restartProcess.StartInfo.FileName = "FDS.exe";
            // Runs after the loop, whether or not any copy failed.
            restartProcess.Start();
        }
    }
}
