/*
 * Tests cover the windows that open at the end of a session run, such as the output and graph
 * window and the model input file, and also the error log and copying a summary graph. openSession
 * fills the first grid row of a new session window with one model, a data file, an option file and
 * an out file, and sets the private clicked cell to that row's option column. The run tests click
 * Run, then pump messages with DoEvents until the button's text returns to "Run" or a time limit
 * passes. Once that wait ends, they inspect the main window's MDI children and the files on disk.
 */
using System;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BMDS20.Properties;
using Xunit;

namespace BMDS20.Tests
{
    /// <summary>The windows a run ends in: output and graph, model input file, error log, graph copy.</summary>
    public class OutputWindowTests : Home
    {
        /// <summary>
        /// The flags used for all reflection on private instance members below.
        /// </summary>
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>A session window of the main window with one row of the model on dichotomous data.</summary>
        private static sessionForm openSession(mainForm main, string sDir, string sModel = "Logistic")
        {
            // WriteDax and WriteOpt come from the Home base class; the option file maps the DOSE,
            // NSUB and INCD codes to the data file's three columns.
            string sDax = WriteDax(Path.Combine(sDir, "doses.dax"), "Dose N Inc", "0 50 2", "50 50 8", "100 50 19", "200 50 33");
            string sOpt = WriteOpt(Path.Combine(sDir, "logistic.opt"), "DOSE=Dose", "NSUB=N", "INCD=Inc");
            sessionForm ssn = new sessionForm();
            ssn.MdiParent = main;
            Assert.True(ssn.InitVariables(false));
            ssn.Show();
            // Find with true searches nested controls as well, and indexing [0] throws if the grid
            // is absent.
            DataGridViewRow row = ((DataGridView)ssn.Controls.Find("ssnDGridView", true)[0]).Rows[0];
            row.Cells["groupCol"].Value = "Dichotomous";
            row.Cells["modelNameCol"].Value = sModel;
            row.Cells["dataCol"].Value = "doses.dax";
            row.Cells["datFullPathCol"].Value = sDax;
            row.Cells["setCol"].Value = "logistic.opt";
            row.Cells["setFullPathCol"].Value = sOpt;
            row.Cells["outCol"].Value = "logistic.out";
            row.Cells["outFullPathCol"].Value = Path.Combine(sDir, "logistic.out");
            row.Cells["runCol"].Value = true;
            // Handlers that act on "the clicked cell" read this private field, so it is set to the
            // row's option cell.
            typeof(sessionForm).GetField("mrClickedCell", Private).SetValue(ssn, row.Cells["setCol"]);
            return ssn;
        }

        [Fact]
        public void SessionRunShowsTheOutputAndTheGraph()
        {
            // Settings.Default is shared by the whole process, so the summary report option is
            // saved, turned off for this run, and restored in finally even if an assert fails.
            bool bSummary = Settings.Default.bSummaryReportToolStripMenuItemChecked;
            Settings.Default.bSummaryReportToolStripMenuItemChecked = false;
            try
            {
                using (mainForm main = new mainForm())
                {
                    main.Show();
                    sessionForm ssn = openSession(main, Folder("OutputWindowRun"));
                    Button run = (Button)ssn.Controls.Find("runButton", true)[0];
                    run.PerformClick();
                    Stopwatch watch = Stopwatch.StartNew();
                    // DoEvents keeps the UI thread processing messages while the run works; the
                    // 120-second limit keeps a stuck run from hanging the test.
                    while (run.Text != "Run" && watch.Elapsed.TotalSeconds < 120)
                        Application.DoEvents();

                    // Single also checks that the run opened exactly one graph window.
                    graphOutForm graph = main.MdiChildren.OfType<graphOutForm>().Single();
                    Assert.Contains("BMDL", graph.Controls.Find("outTextBox", true)[0].Text);
                    Assert.NotNull(((PictureBox)graph.Controls.Find("graphPictureBox", true)[0]).Image);
                }
            }
            finally
            {
                Settings.Default.bSummaryReportToolStripMenuItemChecked = bSummary;
            }
        }

        [Fact]
        public void AbortedRunLeavesTheSessionWindowUsable()
        {
            using (mainForm main = new mainForm())
            {
                main.Show();
                string sDir = Folder("OutputWindowAbort");
                sessionForm ssn = openSession(main, sDir);
                // The parameter types are given so the int overload of addNewRecord is the one
                // invoked.
                typeof(sessionForm).GetMethod("addNewRecord", Private, null, new[] { typeof(int) }, null).Invoke(ssn, new object[] { 1 });
                // A second row with the first row's out file.
                ((DataGridView)ssn.Controls.Find("ssnDGridView", true)[0]).Rows[1].Cells["outFullPathCol"].Value = Path.Combine(sDir, "logistic.out");
                string sAborted = null;
                // The timer closes the "Aborted" message box that two rows sharing one out file
                // are expected to raise, and records that it appeared.
                Timer answer = new Timer { Interval = 200 };
                answer.Tick += delegate
                {
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Aborted");
                    if (box != null) { sAborted = box.Text; box.Close(); }
                };
                answer.Start();
                Button run = (Button)ssn.Controls.Find("runButton", true)[0];
                run.PerformClick();
                Stopwatch watch = Stopwatch.StartNew();
                // The wait ends only when both the box has been seen and Run is back, or after 60
                // seconds, so the asserts below see the finished state.
                while ((sAborted == null || run.Text != "Run") && watch.Elapsed.TotalSeconds < 60)
                    Application.DoEvents();
                answer.Dispose();

                Assert.Equal("Aborted", sAborted);
                Assert.Equal("Run", run.Text);
                Assert.True(ssn.Controls.Find("saveButton", true)[0].Enabled && ssn.Controls.Find("saveAsButton", true)[0].Enabled);
                Assert.True(ssn.Controls.Find("closeButton", true)[0].Enabled && ssn.ControlBox);
                // The aborted run is expected to leave no out file behind.
                Assert.False(File.Exists(Path.Combine(sDir, "logistic.out")));
            }
        }

        [Fact]
        public void DisplayModelInputFileShowsTheInputFileOfTheRow()
        {
            using (mainForm main = new mainForm())
            {
                main.Show();
                sessionForm ssn = openSession(main, Folder("OutputWindowInput"));
                // A null sender is passed; the handler uses the row held in the clicked cell.
                typeof(sessionForm).GetMethod("showdFileToolStripMenuItem1_Click", Private).Invoke(ssn, new object[] { null, EventArgs.Empty });

                TextIOForm input = main.MdiChildren.OfType<TextIOForm>().Single();
                Assert.EndsWith("logistic.(d)", input.Text);
                // The first control is expected to hold the file's text, which starts with the
                // model name.
                Assert.StartsWith("Logistic", input.Controls[0].Text);
            }
        }

        [Fact]
        public void ErrorLogWindowShowsWhatTheRunLogged()
        {
            using (mainForm main = new mainForm())
            {
                main.Show();
                // A row whose model the catalogue does not know.
                sessionForm ssn = openSession(main, Folder("OutputWindowLog"), "Unknown");
                // Processing the row of an unknown model is expected to return false and write an
                // entry to the session's error log.
                Assert.False((bool)typeof(sessionForm).GetMethod("doProcessRow", Private).Invoke(ssn, new object[] { 0 }));

                // The log window is built from the session's private log writer, so its text is
                // whatever the run logged.
                using (TextIOForm log = new TextIOForm((ErrorLogStringWriter)typeof(sessionForm).GetField("errLogSW", Private).GetValue(ssn)))
                    Assert.Contains("Unknown could not be processed.", log.Controls[0].Text);
            }
        }

        [Fact]
        public void CopyToClipboardPutsTheSummaryGraphOnTheClipboard()
        {
            string sDir = Folder("OutputWindowCopy");
            string sPlt = Path.Combine(sDir, "line.plt");
            string sEmf = Path.Combine(sDir, "line.emf");
            // The plot script sets EMF output to sEmf, and createEmf is expected to return that
            // same path once the file is made.
            File.WriteAllText(sPlt, "set term emf color\nset output \"" + sEmf + "\"\nplot x\n");
            Assert.Equal(sEmf, CMiscellaneous.createEmf(sPlt, sEmf));

            using (mainForm main = new mainForm())
            {
                main.Show();
                sumryGraphForm graphs = new sumryGraphForm("graphs");
                graphs.MdiParent = main;
                // The array holds one row: "A", the EMF file and its plot script.
                Assert.True(graphs.InitVariables(new string[,] { { "A", sEmf, sPlt } }));
                labelPicBoxCtrl picture = FindPicture(graphs);
                // The clipboard is cleared first so ContainsImage can only be true if the copy
                // worked.
                Clipboard.Clear();
                typeof(labelPicBoxCtrl).GetMethod("copyToClipboardToolStripMenuItem_Click", Private).Invoke(picture, new object[] { null, EventArgs.Empty });
                Assert.True(Clipboard.ContainsImage());
            }
        }

        private static labelPicBoxCtrl FindPicture(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                // Searches depth first and returns the first match, or null if no child at any
                // depth is a labelPicBoxCtrl.
                labelPicBoxCtrl found = child as labelPicBoxCtrl ?? FindPicture(child);
                if (found != null) return found;
            }
            return null;
        }
    }
}
