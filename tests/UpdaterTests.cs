using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Updater.Tests
{
    public class UpdaterTests
    {
        // Sets up a folder as a user has it (Updater.exe, Settings.txt unless the test wrote one,
        // the FDS stand-in, Update/ with the given files), runs "mono Updater.exe" there, types
        // the input and returns what Updater and FDS printed.
        private static string Run(string dir, string input, params string[] updateFiles)
        {
            Directory.CreateDirectory(Path.Combine(dir, "Update"));
            foreach (string file in new[] { "src/bin/Debug/net48/Updater.exe", "src/bin/Debug/net48/Settings.txt", "stubs/FDS/bin/Debug/net48/FDS.exe" })
            {
                string target = Path.Combine(dir, Path.GetFileName(file));
                // Skipping existing files lets a test write its own Settings.txt before calling
                // Run, so the built one does not replace it.
                if (!File.Exists(target))
                {
                    // The four "../" steps climb from the test output folder to the folder holding
                    // src and stubs.
                    File.Copy(Path.Combine(AppContext.BaseDirectory, "../../../..", file), target);
                }
            }
            foreach (string name in updateFiles)
            {
                // Each update file's content names the file, so a test can tell a replaced file
                // from an old one.
                File.WriteAllText(Path.Combine(dir, "Update", name), "neu " + name);
            }
            var start = new ProcessStartInfo("mono", "Updater.exe") { WorkingDirectory = dir, RedirectStandardInput = true, RedirectStandardOutput = true };
            using (Process updater = Process.Start(start))
            {
                updater.StandardInput.Write(input);
                // All input is sent and the stream closed before any output is read, so Updater
                // gets every Enter up front.
                updater.StandardInput.Close();
                return updater.StandardOutput.ReadToEnd();
            }
        }

        [Fact]
        public void UpdateCopiesNewFilesOverOldOnesButNotUpdaterExeAndStartsFds()
        {
            string dir = Directory.CreateTempSubdirectory().FullName;
            File.WriteAllText(Path.Combine(dir, "a.txt"), "alt");
            File.WriteAllText(Path.Combine(dir, "b.dat"), "alt");

            string output = Run(dir, "", "a.txt", "b.dat", "Updater.exe");

            Assert.Equal("neu a.txt", File.ReadAllText(Path.Combine(dir, "a.txt")));
            Assert.Equal("neu b.dat", File.ReadAllText(Path.Combine(dir, "b.dat")));
            // Updater.exe keeps its built content even though the update holds a file with that
            // name.
            Assert.NotEqual("neu Updater.exe", File.ReadAllText(Path.Combine(dir, "Updater.exe")));
            Assert.Contains("Kopiere : Update/a.txt nach : ./a.txt", output);
            Assert.Contains("Kopiere : Update/b.dat nach : ./b.dat", output);
            Assert.Contains("FDS gestartet in : " + dir, output);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void FailedCopyPrintsErrorWaitsForEnterGoesOnAndStillStartsFds()
        {
            string dir = Directory.CreateTempSubdirectory().FullName;
            // Nothing creates a "fehlt" folder in the temporary folder, so both copies fail, and
            // each of the two Enters in the input answers one prompt.
            File.WriteAllText(Path.Combine(dir, "Settings.txt"), "ziel=fehlt\nquell=Update\n");

            string output = Run(dir, "\n\n", "a.txt", "b.txt");

            Assert.Equal(2, Regex.Matches(output, "fehlt/[ab].txt").Count);
            Assert.Equal(2, Regex.Matches(output, "weiter----> ENTER").Count);
            Assert.Contains("FDS gestartet in : " + dir, output);
            Directory.Delete(dir, true);
        }
    }
}
