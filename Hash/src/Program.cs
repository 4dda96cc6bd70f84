/*
 * Computes the MD5 of the one file named on the command line and writes it as lowercase hex to
 * HashResult.txt in the TEMP directory, or writes a single ERROR line instead. Main builds and
 * clears that output path, checks the argument, then hashes through GetMd5Hash, and returns 0 only
 * when a hash was written.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace Dalrinex.NorreRio.Hash {
    class Program {
        [STAThread]
        static int Main(string[] args) {
            // Stays -1 on every error path, so callers can tell failure from the exit code alone.
            int retValue = -1;

            StringBuilder outputPath = new StringBuilder();
            // A trailing backslash is added only when missing, so a TEMP of C:\Temp gives
            // C:\Temp\HashResult.txt.
            outputPath.Append(FormatPathString(Environment.GetEnvironmentVariable("TEMP")));
            outputPath.Append("HashResult");
            outputPath.Append(".txt");
            String path = outputPath.ToString();

            if (File.Exists(path)) {
                File.Delete(path);
            }

            // The log holds only this run's result, since any old file was deleted and append is
            // false.
            StreamWriter log = new StreamWriter(path, false);
            try {
                if (args.Length == 1) {
                    String file = args[0];

                    if (File.Exists(file)) {
                        try {
                            // The file is only read, so a read-only file or one that another
                            // process holds open for reading is hashed too. A file held open
                            // without read sharing arrives here as an IOException and is logged
                            // rather than thrown; the stream is closed either way.
                            string hash;
                            using (FileStream fs = File.Open(file, FileMode.Open, FileAccess.Read, FileShare.Read)) {
                                hash = GetMd5Hash(fs);
                            }
                            log.WriteLine(hash);
                            retValue = 0;
                        } catch (IOException e) {
                            log.WriteLine(String.Format("ERROR - {0}", e.Message));
                        }
                    } else {
                        log.WriteLine(String.Format("ERROR - Cannot find target file: {0}", file));
                    }
                } else {
                    log.WriteLine(String.Format("ERROR - Incorrect number of arguments: {0}", args.Length));
                }
            } finally {
                // Closing in finally flushes the lines already written even if an exception other
                // than IOException escapes.
                log.Close();
            }
            
            return retValue;
        }

        static string GetMd5Hash(Stream input) {
            MD5 md5 = MD5.Create();
            byte[] hash = md5.ComputeHash(input);

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < hash.Length; i++) {
                // Each byte becomes two lowercase hex digits, with 10 giving "0a", so the 16-byte
                // digest yields 32 characters.
                sb.Append(hash[i].ToString("x2"));
            }

            return sb.ToString();
        }

        static string FormatPathString(string pathString) {
            if (! pathString.EndsWith(@"\")) {
                return pathString + @"\";
            } else {
                return pathString;
            }          
        }
    }
}
