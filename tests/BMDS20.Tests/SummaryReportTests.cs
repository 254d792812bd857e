/*
 * Writes two minimal .out files, one per model, each with its own BMD and slope value, and parses
 * each through CoutParser as a session run does. The parsed list then goes to sumryForm. The test
 * reads back the BMD column of the values grid and the slope rows of the tables grid. The order of
 * the collected strings checks that both grids keep the order in which the parsers were added.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace BMDS20.Tests
{
    /// <summary>The summary report: .out files parsed as a session run does, shown by sumryForm.</summary>
    public class SummaryReportTests : Home
    {
        /// <summary>
        /// Only the model name, BMD and slope differ between calls, so a value seen in a grid can
        /// be traced to the file it came from. The text uses \n line ends, and its Data File line
        /// points at a.(d) inside sDir.
        /// </summary>
        static string writeOut(string sDir, string sModel, string sBmd, string sSlope)
        {
            string sFile = Path.Combine(sDir, sModel + ".out");
            File.WriteAllText(sFile, " " + sModel + " Model\n Model = " + sModel + "\n Data File = " + sDir + "/a.(d)\n\n"
                + " Parameter Estimates\n   Variable     Estimate     Std. Err.\n   background   0.05         0.02\n"
                + "   slope        " + sSlope + "          0.2\n\n"
                + " Likelihoods of Interest\n   Model          Log(likelihood)   # Param's    AIC\n"
                + "   Full model     -50.1             4            108.2\n\n"
                + " BMR = 0.1\n BMD = " + sBmd + "\n BMDL = 8.1\n AIC = 106.6\n");
            return sFile;
        }

        [Fact]
        public void SummaryShowsTheValuesOfEachModelsOutFile()
        {
            string sDir = Home.Folder("SummaryTest");
            List<CoutParser> lstParsed = new List<CoutParser>();
            foreach (string[] aRun in new[] { new[] { "Logistic", "12.3", "1.1" }, new[] { "Probit", "14.7", "0.9" } })
            {
                CoutParser aParser = new CoutParser();
                aParser.sOutFile = writeOut(sDir, aRun[0], aRun[1], aRun[2]);
                aParser.sModel = aRun[0];
                aParser.sGroupName = "Dichotomous";
                // A parser whose getOutData2Array returns false is left out of the list, so a
                // parse failure shows up as missing values in lstShown rather than as an
                // exception.
                if (aParser.getOutData2Array())
                    lstParsed.Add(aParser);
            }
            List<string> lstShown = new List<string>();
            using (sumryForm sForm = new sumryForm("a.ssn", sDir + "/a.dax"))
            {
                Assert.True(sForm.InitVariables(lstParsed));
                DataGridView values = sForm.valuesGridView, tables = sForm.tablesGridView;
                // The BMD column is found by its header text, not its index, so the check holds
                // wherever sumryForm places that column.
                foreach (DataGridViewColumn aCol in values.Columns)
                    if (aCol.HeaderText == "BMD")
                        foreach (DataGridViewRow aRow in values.Rows)
                            lstShown.AddRange(new[] { (string)aRow.Cells[0].Value, (string)aRow.Cells[aCol.Index].Value });
                foreach (DataGridViewRow aRow in tables.Rows)
                    if ((string)aRow.Cells[1].Value == "slope")
                        lstShown.AddRange(new[] { (string)aRow.Cells[0].Value, (string)aRow.Cells[2].Value });
            }
            // Model and BMD of each row, then model and slope of the two slope rows in the
            // Parameter Estimates block, one model under the other.
            Assert.Equal(new[] { "Logistic", "12.3", "Probit", "14.7", "Logistic", "1.1", "Probit", "0.9" }, lstShown);
        }
    }
}
