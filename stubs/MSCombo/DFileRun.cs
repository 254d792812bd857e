// Part of the MS_Combo and ten Berge stand-ins (linked into both): runs a fit on the (d) file
// named by the arguments and writes the .out file beside it.
using System;
using System.IO;

namespace BMDS20.Stubs
{
    public static class DFileRun
    {
        /// <summary>
        /// Fits the (d) file named by the arguments (quoted or not, with '\' or '/') and writes
        /// X.out beside X.(d); returns 0, or 1 with a message on stderr.
        /// </summary>
        public static int RunOnDFile(string[] args, string sName, Func<string[], string, string> fit)
        {
            try
            {
                string dFile = string.Join(" ", args).Trim().Trim('"');
                if (!File.Exists(dFile) && File.Exists(dFile.Replace('\\', '/'))) dFile = dFile.Replace('\\', '/');
                if (!File.Exists(dFile)) throw new FileNotFoundException("Input file not found: " + dFile);
                string outFile = dFile.EndsWith(".(d)") ? dFile.Substring(0, dFile.Length - 4) + ".out"
                    : Path.ChangeExtension(dFile, ".out");
                File.WriteAllText(outFile, fit(File.ReadAllLines(dFile), dFile));
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(sName + ": " + ex.Message);
                return 1;
            }
        }
    }
}
