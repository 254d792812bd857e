/*
 * Drives TenBergeFrm against a DataGridViewCanRecoverOldValue grid of concentration, time, N and
 * incidence. Choices are set as if made in its drop-downs and check boxes, then the window's
 * validate, save, open and run methods are called. Helpers build the grid, optionally with an
 * unassigned Batch column, open the window and make the usual choices. run saves and runs, returns
 * the B values parsed from the output and disposes the TextIOForm the run opens in the main
 * window. The tests cover the order in which choices unlock, every slot filled, a save and reopen
 * round trip and the effect of unassigned columns.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace BMDS20.Tests
{
    /// <summary>The ten Berge window (TenBergeFrm), as the data window's Proceed opens it.</summary>
    public class TenBergeTests : Home
    {
        /// <summary>
        /// A concentration x time data grid, as the data window holds it; with bBatch, a last
        /// column of batch numbers that no choice assigns.
        /// </summary>
        private static DataGridViewCanRecoverOldValue grid(bool bBatch)
        {
            // The grid's constructor takes its status label by ref, so a local variable is needed.
            ToolStripStatusLabel lbl = new ToolStripStatusLabel();
            DataGridViewCanRecoverOldValue dgv = new DataGridViewCanRecoverOldValue(ref lbl);
            foreach (string h in new[] { "Concentration", "Time", "N", "Incidence" }) dgv.Columns.Add(h, h);
            if (bBatch) dgv.Columns.Add("Batch", "Batch");
            // Twelve rows give four concentrations, 50 to 400, at each of the times 10, 30 and 60,
            // all with N 20.
            foreach (string row in new[] { "50 10 20 0", "100 10 20 2", "200 10 20 5", "400 10 20 10", "50 30 20 1", "100 30 20 4",
                "200 30 20 11", "400 30 20 16", "50 60 20 3", "100 60 20 9", "200 60 20 15", "400 60 20 19" })
            {
                // With bBatch each row gets a trailing 7, e.g. "50 10 20 0 7", which fills the
                // Batch cell.
                dgv.Rows.Add((bBatch ? row + " 7" : row).Split(' '));
            }
            return dgv;
        }

        private static TenBergeFrm open(mainForm main, bool bBatch = false)
        {
            TenBergeFrm frm = new TenBergeFrm(main, "", grid(bBatch));
            Assert.True(frm.InitVariables(false));
            return frm;
        }

        /// <summary>The choices made through the window's drop-downs.</summary>
        private static void choose(TenBergeFrm frm, string sModel)
        {
            ((ComboBox)frm.aColCtrl["NSUB"]).SelectedItem = "N";
            ((ComboBox)frm.aColCtrl["INCD"]).SelectedItem = "Incidence";
            ((ComboBox)frm.aColCtrl["VAR1"]).SelectedItem = "Concentration";
            ((ComboBox)frm.aColCtrl["VAR2"]).SelectedItem = "Time";
            ((ComboBox)frm.Controls.Find("MODEL", true)[0]).SelectedItem = sModel;
        }

        [Fact]
        public void IncompleteChoiceShowsTheNotice()
        {
            using (mainForm main = new mainForm())
            using (TenBergeFrm frm = open(main))
            {
                // INCD starts disabled, and the variable drop-downs are enabled only after N and
                // Incidence are chosen.
                Assert.False(frm.aColCtrl["INCD"].Enabled);
                // runTB with nothing chosen returns false and leaves its reason in noticeLabel
                // instead of running.
                Assert.False(frm.runTB());
                Assert.Equal("# of Subject and Incidence should not be empty.", frm.noticeLabel.Text);
                ((ComboBox)frm.aColCtrl["NSUB"]).SelectedItem = "N";
                ((ComboBox)frm.aColCtrl["INCD"]).SelectedItem = "Incidence";
                Assert.True(frm.aColCtrl["VAR1"].Enabled);
                // The variables' lists leave out the N and Incidence columns.
                Assert.Equal(new object[] { "", "Concentration", "Time" }, ((ComboBox)frm.aColCtrl["VAR1"]).Items.Cast<object>());
                ((ComboBox)frm.aColCtrl["VAR1"]).SelectedItem = "Concentration";
                // Choosing only VAR1 still fails, now with the explanatory-variable notice.
                Assert.False(frm.runTB());
                Assert.Equal("Explanatory Variable should not be empty.", frm.noticeLabel.Text);
            }
        }

        private static void pick(TenBergeFrm frm, string sCode, string sValue)
        {
            ((ComboBox)frm.Controls.Find(sCode, true)[0]).SelectedItem = sValue;
        }

        private static void check(TenBergeFrm frm, string sCode, bool bChecked)
        {
            ((CheckBox)frm.Controls.Find(sCode, true)[0]).Checked = bChecked;
        }

        [Fact]
        public void EveryFilledSlotPassesTheChecks()
        {
            // Five variable columns, A to E, let each VAR slot take its own column. One row is
            // enough, since only validation runs.
            ToolStripStatusLabel lbl = new ToolStripStatusLabel();
            DataGridViewCanRecoverOldValue dgv = new DataGridViewCanRecoverOldValue(ref lbl);
            foreach (string h in "A B C D E N Incidence".Split(' ')) dgv.Columns.Add(h, h);
            dgv.Rows.Add("1 2 3 4 5 20 3".Split(' '));
            using (mainForm main = new mainForm())
            using (TenBergeFrm frm = new TenBergeFrm(main, "", dgv))
            {
                Assert.True(frm.InitVariables(false));
                pick(frm, "NSUB", "N");
                pick(frm, "INCD", "Incidence");
                // VAR1 to VAR5 get A to E in turn, e.g. i=3 takes Substring(2,1), which is C.
                for (int i = 1; i < 6; i++) pick(frm, "VAR" + i, "ABCDE".Substring(i - 1, 1));
                Assert.True(frm.validateTB(true, "Columns"), frm.noticeLabel.Text);
                // With all five EFFECT boxes on, the Columns part is checked again.
                for (int i = 1; i < 6; i++) check(frm, "EFFECT" + i, true);
                Assert.True(frm.validateTB(true, "Columns"), frm.noticeLabel.Text);

                // One main effect and all three product terms.
                for (int i = 2; i < 6; i++) check(frm, "EFFECT" + i, false);
                // PRODUCT1 to PRODUCT3 all take A, and TERM1 to TERM3 take B, C and D.
                for (int i = 1; i < 4; i++)
                {
                    pick(frm, "PRODUCT" + i, "A");
                    pick(frm, "TERM" + i, "BCD".Substring(i - 1, 1));
                }
                Assert.True(frm.validateTB(true, "Columns"), frm.noticeLabel.Text);

                // Five main effects: four dose weights beside the solved variable, four response weights.
                for (int i = 2; i < 6; i++) check(frm, "EFFECT" + i, true);
                // CORRVALDOSE takes A. WDOSE1 to WDOSE4 take the other four columns, B to E,
                // WRESP1 to WRESP4 take A to D, and each weight value is 2.
                check(frm, "DOSERUN", true);
                pick(frm, "CORRVALDOSE", "A");
                check(frm, "RESPRUN", true);
                for (int i = 1; i < 5; i++)
                {
                    pick(frm, "WDOSE" + i, "BCDE".Substring(i - 1, 1));
                    frm.Controls.Find("VDOSE" + i, true)[0].Text = "2";
                    pick(frm, "WRESP" + i, "ABCD".Substring(i - 1, 1));
                    frm.Controls.Find("VRESP" + i, true)[0].Text = "2";
                }
                // The calculated dose and calculated response parts are validated separately by
                // name.
                Assert.True(frm.validateTB(true, "CalculatedDose"), frm.noticeLabel.Text);
                Assert.True(frm.validateTB(true, "CalculatedResponse"), frm.noticeLabel.Text);
            }
        }

        [Fact]
        public void SavedFileOpensAgain()
        {
            // The saved file sits in its own test folder, so the reopen reads only this save.
            string sFile = Path.Combine(Home.Folder("TenBergeFrmSave"), "conctime.xml");
            using (mainForm main = new mainForm())
            {
                using (TenBergeFrm frm = open(main))
                {
                    choose(frm, "Logit");
                    ((CheckBox)frm.Controls.Find("EFFECT2", true)[0]).Checked = false;
                    Assert.True(frm.saveTB(sFile));
                    // A successful save leaves bDataChanged false.
                    Assert.False(frm.bDataChanged);
                }
                // A second window on a new grid starts with VAR2 empty, so the values after openTB
                // can only come from the file.
                using (TenBergeFrm frm = open(main))
                {
                    Assert.Equal("", ((ComboBox)frm.aColCtrl["VAR2"]).SelectedItem);
                    Assert.True(frm.openTB(sFile));
                    Assert.Equal("Time", ((ComboBox)frm.aColCtrl["VAR2"]).SelectedItem);
                    Assert.Equal("Incidence", frm.tenBerge.optionVars["INCD"].Value);
                    Assert.Equal("Logit", ((ComboBox)frm.Controls.Find("MODEL", true)[0]).SelectedItem);
                    Assert.False(((CheckBox)frm.Controls.Find("EFFECT2", true)[0]).Checked);
                    // The test expects VAR3 to be enabled once the file restores the earlier
                    // choices.
                    Assert.True(frm.aColCtrl["VAR3"].Enabled);
                }
            }
        }

        /// <summary>Runs the window's choices on the grid and returns the (d) file's lines and the B values.</summary>
        private static double[] run(mainForm main, bool bBatch, out string[] dLines)
        {
            // The folder name includes bBatch (True or False), so the two runs do not share files.
            string sFile = Path.Combine(Home.Folder("TenBergeFrmRun" + bBatch), "run.xml");
            using (TenBergeFrm frm = open(main, bBatch))
            {
                choose(frm, "Probit");
                Assert.True(frm.saveTB(sFile));
                Assert.True(frm.runTB());
                Assert.Equal("", frm.noticeLabel.Text);
                // OutFile is compared with forward slashes. Its name is tbg plus the saved file's
                // base name plus .out in the same folder, e.g. run.xml gives tbgrun.out.
                Assert.Equal(Path.Combine(Path.GetDirectoryName(sFile), "tbgrun.out"), frm.tenBerge.OutFile.Replace('\\', '/'));
                dLines = File.ReadAllLines(frm.tenBerge.DFile);

                // The B lines as the Excel plot reads them: the value in 12 columns after "Bn = ".
                double[] b = File.ReadAllLines(frm.tenBerge.OutFile).Select(s => s.Trim())
                    .Where(s => s.Length > 5 && s[0] == 'B' && s.Substring(2, 3) == " = ")
                    .Select(s => double.Parse(s.Substring(5, 12).Trim(), CultureInfo.InvariantCulture)).ToArray();
                // Single fails unless exactly one TextIOForm is open, so each run must dispose its
                // own before the next.
                Form shown = main.MdiChildren.Single(f => f is TextIOForm);
                Assert.Equal(frm.tenBerge.OutFile, shown.Text);
                Assert.Contains("B1 = ", shown.Controls[0].Text);
                // Disposing the output window here lets a second run on the same main window find
                // a single TextIOForm again.
                shown.Dispose();
                return b;
            }
        }

        [Fact]
        public void RunWithAVariableOutOfTheMainEffectsEndsTheDoseAndResponseLines()
        {
            string sFile = Path.Combine(Home.Folder("TenBergeFrmCalc"), "calc.xml");
            using (mainForm main = new mainForm())
            using (TenBergeFrm frm = open(main, true))
            {
                choose(frm, "Probit");
                pick(frm, "VAR3", "Batch");
                check(frm, "DOSERUN", true);
                pick(frm, "CORRVALDOSE", "Concentration");
                pick(frm, "WDOSE1", "Time");
                frm.Controls.Find("VDOSE1", true)[0].Text = "30";
                check(frm, "RESPRUN", true);
                pick(frm, "WRESP1", "Concentration");
                frm.Controls.Find("VRESP1", true)[0].Text = "100";
                pick(frm, "WRESP2", "Time");
                frm.Controls.Find("VRESP2", true)[0].Text = "30";
                Assert.True(frm.saveTB(sFile));
                Assert.True(frm.runTB());
                string[] dLines = File.ReadAllLines(frm.tenBerge.DFile);
                // The line after "dose" ends with 30, the value given for Time, and the line after
                // "response" ends with 100 and 30, the values given to WRESP1 and WRESP2.
                Assert.Equal("0.95 1.96 10 1 30", dLines[Array.IndexOf(dLines, "dose") + 1]);
                Assert.Equal("0.95 1.96 100 30", dLines[Array.IndexOf(dLines, "response") + 1]);
                Assert.Contains("graph/response", dLines);
                Assert.Contains("Calculated response", File.ReadAllText(frm.tenBerge.OutFile));
                // This run's output window is disposed before the main form is.
                main.MdiChildren.Single(f => f is TextIOForm).Dispose();
            }
        }

        [Fact]
        public void RunShowsTheFittedBValuesWhateverColumnsAreLeftUnassigned()
        {
            using (mainForm main = new mainForm())
            {
                string[] dLines;
                // Both runs use the same main window, so the first run's output window must
                // already be gone when the second starts.
                double[] b = run(main, false, out dLines);
                Assert.Equal(9, b.Length);
                Assert.True(b[1] > 0 && b[2] > 0);

                // A Batch column that no choice assigns stays out of the (d) file and the fit.
                string[] dBatchLines;
                // The B values and the (d) lines must match exactly with and without the Batch
                // column.
                Assert.Equal(b, run(main, true, out dBatchLines));
                Assert.Equal(dLines, dBatchLines);
                // The first grid row appears in the (d) file as given, without the batch value 7.
                Assert.Contains("50 10 20 0", dBatchLines);
            }
        }
    }
}
