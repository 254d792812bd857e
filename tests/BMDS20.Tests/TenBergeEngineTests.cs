/*
 * Builds a concentration-by-time incidence data set in CTenBerge, writes its (d) file, runs
 * tenberge.exe on it and reads the fitted B0 to B8 lines from the output file the way the Excel
 * plot code parses them. Any text on standard error fails the test, and each B value must parse as
 * a number.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace BMDS20.Tests
{
    /// <summary>The ten Berge (d) file from CTenBerge.DoDFile, run through the ten Berge engine stand-in.</summary>
    public class TenBergeEngineTests : Home
    {
        [Fact]
        public void EngineWritesBLinesInTheColumnsTheExcelPlotReads()
        {
            string dir = Home.Folder("TenBergeTest");
            CTenBerge tb = new CTenBerge();
            tb.optionVars["VAR1"].Value = "Conc";
            tb.optionVars["VAR2"].Value = "Time";
            tb.optionVars["NSUB"].Value = "N";
            tb.optionVars["INCD"].Value = "Inc";
            // dataMap holds the header under the key Header and each row under its index as a
            // string, here 0 to 12.
            tb.dataMap["Header"] = new List<string> { "Conc", "Time", "N", "Inc" };
            string[] rows = { "0 30 20 1", "50 10 20 0", "50 30 20 1", "50 60 20 3", "100 10 20 0", "100 30 20 3",
                "100 60 20 9", "200 10 20 5", "200 30 20 11", "200 60 20 15", "400 10 20 10", "400 30 20 16", "400 60 20 17" };
            for (int i = 0; i < rows.Length; i++) tb.dataMap[i.ToString()] = new List<string>(rows[i].Split(' '));
            tb.DFile = Path.Combine(dir, "tbgConcTime.(d)");
            // Old output is deleted so the B lines read below can only come from this run.
            if (File.Exists(tb.OutFile)) File.Delete(tb.OutFile);
            Assert.True(tb.DoDFile());

            Process p = Process.Start(new ProcessStartInfo(CMiscellaneous.getBMDS_HOME() + "tenberge.exe", "\"" + tb.DFile + "\"")
            { UseShellExecute = false, RedirectStandardError = true });
            // Standard error is read to the end before WaitForExit, so a full pipe buffer cannot
            // stall the engine.
            string err = p.StandardError.ReadToEnd();
            p.WaitForExit();
            Assert.Equal("", err);

            // doExcelTemplate's reading: a trimmed line starting B0..B8 has " = " at offset 2 and
            // its value in the 12 characters from offset 5.
            double[] b = new double[9];
            int found = 0;
            foreach (string line in File.ReadAllLines(tb.OutFile))
            {
                string s = line.Trim();
                // The check s[1] != '9' skips any B9 line, so an index from 0 to 8 always fits b's
                // nine slots.
                if (s.Length >= 2 && s[0] == 'B' && char.IsDigit(s[1]) && s[1] != '9')
                {
                    Assert.Equal(" = ", s.Substring(2, 3));
                    Assert.True(double.TryParse(s.Substring(5, 12).Trim(), out b[s[1] - '0']), s);
                    found++;
                }
            }
            Assert.Equal(9, found);
            // Incidence rises with concentration and time; unused terms stay zero.
            Assert.True(b[1] > 0 && b[2] > 0);
            for (int i = 3; i < 9; i++) Assert.Equal(0, b[i]);
        }
    }
}
