/*
 * Tests the separate Hash program, which writes its result to HashResult.txt in the folder named
 * by the TEMP variable. Two tests run Hash.exe under mono as a child process with TEMP pointed at
 * a fresh folder, then check the exit code and the file. The third test calls Main by reflection
 * inside this process, so that a file held open by a reader here is visible to it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Xunit;

namespace Dalrinex.NorreRio.OSRoad.Tests
{
    public class HashTests
    {
        /// <summary>
        /// The path is quoted so spaces survive. UseShellExecute must be false for the
        /// EnvironmentVariables settings to apply. MONO_IOMAP=all lets mono ignore differences in
        /// path case and separators. Waits for the process to exit and returns its exit code.
        /// </summary>
        private static int RunHash(string temp, string file)
        {
            var start = new ProcessStartInfo("mono", string.Format("Hash.exe \"{0}\"", file)) { UseShellExecute = false };
            start.EnvironmentVariables["TEMP"] = temp;
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process process = Process.Start(start))
            {
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        [Fact]
        public void WritesTheMd5OfTheFile()
        {
            string temp = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            string file = Path.Combine(temp, "input.txt");
            File.WriteAllText(file, "abc");

            Assert.Equal(0, RunHash(temp, file));
            // The expected text is the standard MD5 digest of "abc", the three bytes written to
            // the file.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", File.ReadAllText(Path.Combine(temp, "HashResult.txt")).Trim());
        }

        [Fact]
        public void HashesAFileThatIsOpenForReadingElsewhere()
        {
            string temp = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            string file = Path.Combine(temp, "input.txt");
            File.WriteAllText(file, "abc");
            string oldTemp = Environment.GetEnvironmentVariable("TEMP");
            // TEMP is swapped in this process's environment so the in-process run writes its
            // result into the fresh folder, and finally restores the old value.
            Environment.SetEnvironmentVariable("TEMP", temp);
            // Mono checks file sharing within one process, so Hash runs here beside the reader.
            try
            {
                // The reader grants only Read sharing, so Hash must open the file for reading with
                // sharing that permits this.
                using (new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    // Main is static and not public, and its boxed int result is compared with 0.
                    MethodInfo main = Type.GetType("Dalrinex.NorreRio.Hash.Program, Hash").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
                    Assert.Equal(0, main.Invoke(null, new object[] { new[] { file } }));
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("TEMP", oldTemp);
            }
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", File.ReadAllText(Path.Combine(temp, "HashResult.txt")).Trim());
        }

        [Fact]
        public void ReportsAMissingFile()
        {
            string temp = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

            // A missing target must give a nonzero exit code and an error line at the start of the
            // result file.
            Assert.NotEqual(0, RunHash(temp, Path.Combine(temp, "missing.txt")));
            Assert.StartsWith("ERROR - Cannot find target file", File.ReadAllText(Path.Combine(temp, "HashResult.txt")));
        }
    }
}
