/*
 * Lets the user edit a session as a grid in which each row pairs a model group and model name with
 * a data file, an option file, an optional out file and a run flag, then run the flagged rows and
 * view the results. InitVariables either starts a one-row untitled session or reads the
 * BMDSDataModel elements of a chosen .ssn file into rows, and saveSession writes the rows back out
 * as XML text. Run starts a BackgroundWorker whose doProcess validates the flagged rows, refuses
 * duplicate out paths and calls doProcessRow on each valid row. doProcessRow builds, runs and
 * plots one model and records it in adOutParsers, adBMDSModel or adToxic.
 * backgroundWorker_RunWorkerCompleted reads those three maps back on the UI thread to open
 * summary, graph or text windows, then tidies up .002 files and re-enables the controls. The
 * context menus, clipboard copy and paste, and printing all work on the same grid, always keeping
 * the hidden full-path columns beside the visible file-name columns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Text.RegularExpressions;
using System.Xml.Schema;
using System.Xml.Linq;
using BMDS;
using static BMDS20.CMiscellaneous;

namespace BMDS20 {
    /// <summary>
    /// MDI child of mainForm. InitVariables must run after MdiParent is set, because it casts
    /// MdiParent to mainForm and reaches into the parent's status strip and tool strip.
    /// </summary>
    public class sessionForm : BMDSForm {
        /// <summary>
        /// Set by dataGridView1_CellValueChanged for edits made while bPasting is false, and
        /// cleared by a successful saveSession. sessionForm_Closing offers to save only while it is
        /// true.
        /// </summary>
        private bool mbSessionChanged;
        /// <summary>
        /// True for a session started without a file. While it is set, saveSession prompts for a
        /// file name; a successful save clears it, so later saves reuse msSsnFilePath.
        /// </summary>
        private bool mbNewSession;
        /// <summary>
        /// Form height and width at the last resize. sessionForm_ResizeEnd compares the new height
        /// with the stored one to work out the font change.
        /// </summary>
        private int mnFormHeight;
        private int mnFormWidth;
        /// <summary>
        /// Highest progress percentage reported so far. doProcess calls ReportProgress only when a
        /// newly computed percentage goes above this value.
        /// </summary>
        private int nHighestPercentReached;
        /// <summary>
        /// Font size that sessionForm_ResizeEnd keeps between 9 and 16.
        /// </summary>
        private float mfFontSize;
        /// <summary>
        /// BMDS home folder. It is joined directly to "data" and "Data\\", so it is expected to end
        /// with a path separator.
        /// </summary>
        private string msBHome;
        /// <summary>
        /// Full path of the session file. It is also shown as the form title and printed as the
        /// page heading.
        /// </summary>
        private string msSsnFilePath;
        private int FILELENGTH = Properties.Settings.Default.NFILELENGTH;
        /// <summary>
        /// Group whose models currently fill modelContextMenuStrip. setModelContextMenuTo rebuilds
        /// the menu only when the clicked row's group differs from this value.
        /// </summary>
        private string msPrevModelGrp;
        /// <summary>
        /// Model names per group, filled by InitObjects. newRun takes maDichotomous[0] as the
        /// default model of a blank row, and addNewRecord(string) walks the whole array of one
        /// group.
        /// </summary>
        private Object[] maDichotomous;
        private Object[] maContinuous;
        private Object[] maNested;
        private Object[] maDichotomousBeta;
        /// <summary>Defines the column fill weights for resizing</summary>
        private float[] mafFillWeight = { 150, 165, 140, 40, 140, 80, 92 };
        /// <summary>
        /// Cell clicked before mrClickedCell. dataGridView1_MouseDown uses it as the anchor of a
        /// Shift-click range selection.
        /// </summary>
        private DataGridViewCell mPrevClickedCell = null;
        /// <summary>
        /// Cell that the context-menu actions work on. dataGridView1_MouseDown and
        /// dataGridView1_CellEnter both set it, so it follows mouse clicks and keyboard moves
        /// alike.
        /// </summary>
        private DataGridViewCell mrClickedCell = null;
        private mainForm mParentForm;
        /// <summary>
        /// Index of the next grid row to print. printDocument1_BeginPrint resets it, and
        /// printDocument1_PrintPage advances it across pages. Its zero value also marks the first
        /// page, which is when column widths get scaled.
        /// </summary>
        private int micheckPrint = 0;
        private Font pFont;
        private Object[] pObject;
        /// <summary>
        /// Per-column print widths. printDocument1_BeginPrint fills them in characters, and the
        /// first PrintPage call turns them into drawing units.
        /// </summary>
        private float[] pObjLen;
        /// <summary>maps report group to outfile parsers</summary>
        private IDictionary<string, List<CoutParser>> adOutParsers = new Dictionary<string, List<CoutParser>>();
        /// <summary>maps datagridview row index to model</summary>
        private IDictionary<int, CBMDSModel> adBMDSModel = new Dictionary<int, CBMDSModel>();
        /// <summary>
        /// ToxicoDiffusion models keyed by grid row index. After a run they show their own files in
        /// grid-row order.
        /// </summary>
        private IDictionary<int, CToxicoDiffusion> adToxic = new Dictionary<int, CToxicoDiffusion>();

        /// <summary>
        /// createSessionDGV must come first because it creates the grid and its column objects.
        /// InitializeComponent then creates tableLayoutPanel1 and the context menus, and the next
        /// lines place the grid in panel cell (0,0) and attach a menu to each column.
        /// </summary>
        public sessionForm() {
            createSessionDGV();
            InitializeComponent();
            tableLayoutPanel1.Controls.Add(ssnDGridView, 0, 0);
            modelNameCol.ContextMenuStrip = modelContextMenuStrip;
            dataCol.ContextMenuStrip = dataContextMenuStrip;
            runCol.ContextMenuStrip = runContextMenuStrip;
            setCol.ContextMenuStrip = setContextMenuStrip;
            outCol.ContextMenuStrip = outContextMenuStrip;
            mbNewSession = false;
            mbSessionChanged = false;
            // showHelp displays this Tag text as a popup when help (F1) is requested on the grid.
            ssnDGridView.Tag = "Right-click on any cell for menu of options.";
            ssnDGridView.HelpRequested += new HelpEventHandler(showHelp);
            ssnDGridView.Invalidate();
            msPrevModelGrp = "";
            this.Closing += new CancelEventHandler(sessionForm_Closing);
            // doProcessRow runs the full pipeline while this is false.
            // showdFileToolStripMenuItem1_Click sets it to true for a single call.
            bShowDFile = false;
            // Collects warnings and errors across one run. runButton_Click clears it, and
            // RunWorkerCompleted offers to show it.
            errLogSW = new ErrorLogStringWriter();
            InitBackgroundWorker();
        }

        #region windows event settings
        /// <summary>
        /// With bPromptOpen false, starts an untitled session with one blank row and returns true.
        /// With bPromptOpen true, asks for an .ssn file and returns false if the dialog is
        /// cancelled; otherwise it loads the file's rows and returns true. InitObjects runs before
        /// either path because new rows need the model arrays.
        /// </summary>
        public override bool InitVariables(bool bPromptOpen) {
            mnFormHeight = this.Size.Height;
            mnFormWidth = this.Size.Width;
            mfFontSize = 9;
            // A session opened from a file already has a name, so only a session created here
            // counts as new.
            mbNewSession = !bPromptOpen;

            #region printing properties
            printDialog1.Document = printDocument1;
            printPreviewDialog1.Document = printDocument1;
            pageSetupDialog1.Document = printDocument1;
            // Fresh page and printer settings for the setup dialog; printing itself uses
            // printDocument1's default page settings set just below.
            pageSetupDialog1.PageSettings = new System.Drawing.Printing.PageSettings();
            pageSetupDialog1.PrinterSettings = new System.Drawing.Printing.PrinterSettings();
            pageSetupDialog1.ShowNetwork = false;
            printDocument1.DefaultPageSettings.Landscape = true;
            // Margins are left, right, top and bottom in hundredths of an inch, with 100 at the
            // top.
            printDocument1.DefaultPageSettings.Margins = new System.Drawing.Printing.Margins(50, 50, 100, 50);
            #endregion

            toolStrip1.Visible = false;
            // Cached parent form; the status label, progress bar and tool strip merges all go
            // through it.
            mParentForm = (mainForm)this.MdiParent;
            mMainTStripStatusLabel = (ToolStripStatusLabel)mParentForm.statusStrip1.Items["leftToolStripStatusLabel"];
            mMainTStripStatusLabel.Alignment = ToolStripItemAlignment.Left;

            if (!bPromptOpen)
                mMainTStripStatusLabel.Text = "New Session...";
            else
                mMainTStripStatusLabel.Text = "Loading Session...";

            #region tooltip set up
            ToolTip toolTip = new ToolTip();
            toolTip.AutoPopDelay = 2000;
            // Each button's tooltip text is that button's Tag string, set in InitializeComponent.
            toolTip.SetToolTip(runButton, runButton.Tag.ToString());
            toolTip.AutoPopDelay = 1500;
            toolTip.SetToolTip(saveButton, saveButton.Tag.ToString());
            toolTip.SetToolTip(saveAsButton, saveAsButton.Tag.ToString());
            toolTip.SetToolTip(closeButton, closeButton.Tag.ToString());
            #endregion
            ssnDGridView.Focus();
            bool bReturn = true;

            // Read once here and used below to spot sample sessions stored under the home Data
            // folder.
            msBHome = CMiscellaneous.getBMDS_HOME();
            // Count of open session children in mainForm; sessionForm_Closing decrements it on its
            // save-or-discard path.
            mainForm.miMdiKidCount++;
            menuStrip2.Visible = false;

            // Default choice for addRowsToolStripMenuItem_Click, which adds one blank row.
            rowToolStripComboBox.SelectedItem = "1 Row";
            // Must run before addNewRecord, because newRun reads maDichotomous[0] when it builds
            // the blank row.
            InitObjects();
            if (!bPromptOpen) {
                // Untitled sessions live in the remembered session folder; a trailing backslash is
                // added if missing before "Untitled.ssn" is appended.
                msSsnFilePath = CMiscellaneous.getPath4Type(eFileTypes.ssnFile);
                if(!msSsnFilePath.EndsWith("\\"))
                    msSsnFilePath += "\\";
                msSsnFilePath += "Untitled.ssn";
                this.Text = msSsnFilePath;
                // A new session starts with exactly one blank Dichotomous row, numbered 1.
                addNewRecord(1);
                mMainTStripStatusLabel.Text = "Ready";
                // The form's save and print buttons appear in the parent tool strip until
                // sessionForm_Closing calls RevertMerge.
                ToolStripManager.Merge(toolStrip1, mParentForm.toolStrip1);
                return true;
            } else {
                // adding existing sessions...
                OpenFileDialog openFileDialog1 = new OpenFileDialog();
                openFileDialog1.InitialDirectory = CMiscellaneous.getPath4Type(eFileTypes.ssnFile);
                openFileDialog1.Filter = "Dataset(*.ssn)|*.ssn";
                FileInfo f;
                // bPromptOpen is always true on this branch, so only the dialog result decides
                // whether loading goes ahead.
                if (bPromptOpen && openFileDialog1.ShowDialog() == DialogResult.OK) {
                    f = new FileInfo(openFileDialog1.FileName);
                    // A name typed for a file that does not exist returns here, before anything is
                    // loaded.
                    if (f.Exists)
                        msSsnFilePath = openFileDialog1.FileName;
                    else
                        return bReturn;
                    // Remembers the folder so the next open or save dialog starts there.
                    CMiscellaneous.setPath4Type(eFileTypes.ssnFile, Path.GetDirectoryName(msSsnFilePath));
                } else { 
                    mMainTStripStatusLabel.Text = "Ready";
                    return false;
                }
                // Lower-cased so that the sample-session test below ignores case.
                string sInitialDirectory = Path.GetDirectoryName(openFileDialog1.FileName).ToLower();
                string sSampleSession = Path.GetFileNameWithoutExtension(openFileDialog1.FileName).ToLower();
                string sDefaultDataDir = msBHome.ToLower() + "data";
                // A session counts as a sample when its lower-case base name passes the Contains
                // test on sSampleSessions and its folder is BMDS home plus "data". For example,
                // home "c:\bmds\" and file "C:\BMDS\Data\x.ssn" give folder "c:\bmds\data", which
                // matches.
                bool bIsSampleSession = Properties.Resources.sSampleSessions.Contains(sSampleSession) && sDefaultDataDir.Equals(sInitialDirectory);
                // Rebuilt with the home folder's own casing and a trailing backslash. Sample rows
                // get their data and option paths redirected into this folder.
                sDefaultDataDir = msBHome + "Data\\";
                toolStripStatusLabel1.Text = "Editing Session File";

                this.Text = msSsnFilePath;
                CRemember mRem;

                #region Xml reader
                try {
                    mRem = new CRemember();
                    // Reader settings: the session schema from SysData is added to the schema set,
                    // comments, processing instructions and whitespace are skipped.
                    System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();
                    settings.Schemas.Add("", CMiscellaneous.getBMDS_HOME() + "SysData\\BMDSSession.xsd");
                    // saveSession starts every file with a DOCTYPE line, and the default
                    // DtdProcessing.Prohibit would throw on it. Parse accepts the line, and a null
                    // XmlResolver keeps the reader from fetching anything external.
                    settings.DtdProcessing = DtdProcessing.Parse;
                    settings.XmlResolver = null;
                    settings.IgnoreComments = true;
                    settings.IgnoreProcessingInstructions = true;
                    settings.IgnoreWhitespace = true;
                    XmlReader r = XmlReader.Create(msSsnFilePath, settings);
                    XElement xmlRoot = XElement.Load(r);
                    // Every BMDSDataModel element at any depth becomes one grid row.
                    var modelRows = from el in xmlRoot.Descendants("BMDSDataModel") select el;
                    DataGridViewRowCollection ssnDGridViewRows;
                    ssnDGridViewRows = ssnDGridView.Rows;
                    foreach (XElement modelRow in modelRows) {
                        // Slots follow the column order built in createSessionDGV: 0 group, 1
                        // model name, 2 data name, 3 run, 4 option name, 5 endpoint, 6 out name, 7
                        // out path, 8 id, 9 data path, 10 option path. Slots with no matching
                        // element stay null.
                        Object[] Row = new Object[ssnDGridView.Columns.Count];
                        var dataRow = from el in modelRow.Elements() select el;
                        foreach (XElement el in dataRow) {
                            switch (el.Name.ToString()) {
                                case "Group":
                                    Row[0] = el.Value;
                                    break;
                                case "Name":
                                    Row[1] = el.Value;
                                    break;
                                case "Runnable":
                                    // Only the text "1" gives a checked run box; any other text
                                    // gives false.
                                    Row[3] = el.Value == "1" ? true : false;
                                    break;
                                case "DataPath":
                                    // The full path goes to the hidden column and the bare file
                                    // name to the visible Data File column.
                                    Row[9] = el.Value;
                                    Row[2] = Path.GetFileName(el.Value);
                                    // Sample sessions keep the file name but point to the BMDS
                                    // home Data folder, wherever the file was saved from.
                                    if (bIsSampleSession) {
                                        Row[9] = sDefaultDataDir + Path.GetFileName(el.Value);
                                    }
                                    break;
                                case "Setting":
                                    // Option files are stored the same way as data files,
                                    // including the sample-session redirect.
                                    Row[10] = el.Value;
                                    Row[4] = Path.GetFileName(el.Value);
                                    if (bIsSampleSession) {
                                        Row[10] = sDefaultDataDir + Path.GetFileName(el.Value);
                                    }
                                    break;
                                case "OutFile":
                                    // Out paths are never redirected, even for sample sessions.
                                    Row[7] = el.Value;
                                    Row[6] = Path.GetFileName(el.Value);
                                    break;
                                case "Id":
                                    Row[8] = el.Value;
                                    break;
                            }
                        }
                            // Asks CRemember to read the option file for this model, option path
                            // and data path. A positive result means a value was found, and the
                            // last valid "Value" entry becomes the row's Endpoint text.
                            if (mRem.readOption(Row[1].ToString(), Row[10].ToString(), Row[9].ToString()) > 0) {
                                Row[5] = mRem.getLastValidNameValue("Value");
                            }
                        // Raising bPasting makes dataGridView1_CellValueChanged ignore the new
                        // row's values. Loading therefore neither marks the session changed nor
                        // rewrites option files.
                        bPasting = true;
                        ssnDGridViewRows.Add(Row);
                        bPasting = false;
                    }
                    r.Close();
                    // A loaded session can be saved and printed straight away; a new one waits
                    // until a row has both data and option files.
                    saveButton.Enabled = true;
                    saveAsButton.Enabled = true;
                    toolStrip1.Items["saveToolStripButton"].Enabled = true;
                    toolStrip1.Items["printToolStripButton"].Enabled = true;
                    // Saving straight away writes the redirected data and option paths back into
                    // the sample file.
                    if (bIsSampleSession) {
                        saveSession();
                    }
                } catch (DataException dse) {
                    MessageBox.Show(dse.Message, dse.Source);
                } catch (XmlException xmle) {
                    MessageBox.Show(xmle.Message, xmle.Source);
                }
                #endregion

                #region adjust row headers
                StringBuilder sbNumber = new StringBuilder("");
                // Row headers show 1-based numbers; the grid itself leaves them blank.
                for (int r = 0; r < ssnDGridView.Rows.Count; r++)
                {
                    // setting properly numbered row header
                    sbNumber.Remove(0, sbNumber.Length);
                    sbNumber.Append(r + 1);
                    ssnDGridView.Rows[r].HeaderCell.Value = sbNumber.ToString();
                }
                ssnDGridView.Show();
                #endregion
                ToolStripManager.Merge(toolStrip1, mParentForm.toolStrip1);
                mMainTStripStatusLabel.Text = "Ready";
                // Growing the form by one pixel raises SizeChanged, which is wired to
                // sessionForm_ResizeEnd, so the column widths are recalculated for the loaded
                // rows.
                this.Width = this.Width + 1;
                this.Height = this.Height + 1;
                return bReturn;
            }
        }
        #endregion
        #region background worker stuffs

        /// <summary>
        /// Creates the worker used by Run and wires its three events. The worker reports progress
        /// and accepts cancel requests.
        /// </summary>
        private void InitBackgroundWorker() {
            backgroundWorker = new BackgroundWorker();
            backgroundWorker.WorkerReportsProgress = true;
            backgroundWorker.WorkerSupportsCancellation = true;
            backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
            backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker_ProgressChanged);
            backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);
        }

        /// <summary>
        /// Tries an exclusive read open; any IOException counts as in use. A missing file raises
        /// FileNotFoundException, a subclass of IOException, so it reports true as well, which is
        /// why callers test File.Exists first.
        /// </summary>
        private bool isFileUsedByAProcess(string sFile) { // returns true if file is open/being use by another process
            try {
                using (FileStream mFileStream = File.Open(sFile, FileMode.Open, FileAccess.Read, FileShare.None)) {
                }
            } catch (IOException) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs on the UI thread after doProcess. errString carries the validation abort, which
        /// still reaches the clean-up and the button re-enable below.
        /// </summary>
        void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
                // errString is set only by doProcess when two rows share an out file; it is shown
                // and cleared so the next run starts clean.
                if (!string.IsNullOrEmpty(errString)) {
                    MessageBox.Show(errString, "Aborted");
                    errString = "";
                } else if (e.Error != null) {
                    MessageBox.Show("Problem encountered executing model run(s).", "Problem",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                } else if (e.Cancelled) {
                    toolStripStatusLabel1.Text = "Run cancelled.";
                } else {
                    // show out file
                    int j = 0;
                    #region summary reports
                    // With the summary report on, windows are grouped per adOutParsers key;
                    // otherwise every row's own graph or out file opens.
                    if (Properties.Settings.Default.bSummaryReportToolStripMenuItemChecked) {
                        if (adOutParsers.Count > 0) {
                            // init variables, but not processing yet
                            string sTempDir, sEmfGraphFile;
                            // Temporary EMF graphs are looked for in the system temp folder, or in
                            // sTemporaryPath when that setting is non-empty and not the word
                            // "empty".
                            sTempDir = Path.GetTempPath();
                            if (Properties.Settings.Default.sTemporaryPath != "empty" && !string.IsNullOrEmpty(Properties.Settings.Default.sTemporaryPath))
                                sTempDir = Properties.Settings.Default.sTemporaryPath;
                            if (!sTempDir.EndsWith("\\"))
                                sTempDir += "\\";
                            char[] schSlash = {'\\'};

                            StringBuilder sbEmfGraphFile = new StringBuilder();
                            StringBuilder sb2EmfGraphFile = new StringBuilder();

                            int i = 0;
                            // Label for window titles that matches how doProcessRow chose the
                            // adOutParsers keys, endpoint text or data path.
                            string sEndPoint = Properties.Settings.Default.sReportGrouping.Contains("End Points") ?
                                " [Endpoint: " : " [Datafile: ";

                            // Each key gets one sumryForm with its parser list plus any graph
                            // windows built below.
                            foreach (string sModelName in adOutParsers.Keys) {
                                List<CoutParser> listOut = adOutParsers[sModelName];
                                
                                // core plotting code
                                sumryForm sForm = new sumryForm(Text, sModelName);
                                sForm.MdiParent = mParentForm;
                                if (sForm.InitVariables(listOut))
                                    sForm.Show();
                                // One line per parser holding letter, EMF graph path and .plt
                                // path. Lines for grouped exponential parsers stay null here and
                                // get their own window.
                                string[,] sArray = new string[listOut.Count, 3];
                                for (int ndx_grp = 0; ndx_grp < listOut.Count; ndx_grp++)
                                {
                                    if (!listOut[ndx_grp].ExpoGrouped) {
                                        // Groups are lettered by list position, 65 being 'A':
                                        // parser 0 is A, parser 1 is B, and so on. The .plt name
                                        // comes from the out file path with its extension changed.
                                        sArray[ndx_grp, 0] = Char.ToString((Char)(65 + ndx_grp));
                                        sArray[ndx_grp, 1] = listOut[ndx_grp].sGraphFile;
                                        sArray[ndx_grp, 2] = Path.ChangeExtension(listOut[ndx_grp].sOutFile, ".plt");
                                        j++;
                                    } else {
                                        // Up to four submodels, M2 to M5. Each slot holds a label,
                                        // a temp EMF path and a .plt path.
                                        string[,] sPairs = new string[4, 3];
                                        i = 0;
                                        // shci 2 to 5 covers submodels M2 to M5, and run flag slot
                                        // shci - 2 holds the MOD2 to MOD5 choices set in
                                        // doProcessRow.
                                        for (int shci = 2; shci < 6; shci++) {
                                            if (listOut[ndx_grp].getExpoModelRun(shci - 2) == 1) {
                                                sbEmfGraphFile.Remove(0, sbEmfGraphFile.Length);
                                                // Temp graph name is "M", then the submodel number,
                                                // then the out file's base name, then ".emf"; for
                                                // out file C:\w\run.out and shci 3 this gives
                                                // tempdir\M3run.emf.
                                                sbEmfGraphFile.Append(CMiscellaneous.convBS2Slash(sTempDir + "M" + shci.ToString()
                                                        + Path.GetFileNameWithoutExtension(listOut[ndx_grp].sOutFile) + ".emf", schSlash));
                                                
                                                sb2EmfGraphFile.Remove(0, sb2EmfGraphFile.Length);
                                                // Matching plot file sits beside the out file under
                                                // the EMF's base name, for example C:\w\M3run.plt.
                                                sb2EmfGraphFile.Append(CMiscellaneous.convBS2Slash(
                                                            Path.GetDirectoryName(listOut[ndx_grp].sOutFile) + "\\"
                                                            + Path.GetFileNameWithoutExtension(sbEmfGraphFile.ToString())
                                                            + ".plt", schSlash));

                                                if (File.Exists(sbEmfGraphFile.ToString()) && File.Exists(sb2EmfGraphFile.ToString())) {
                                                    // Label joins the group letter and the submodel
                                                    // number, for example "A3" for the first parser's
                                                    // M3.
                                                    sPairs[i, 0] = Char.ToString((Char)(65 + ndx_grp)) + (shci).ToString();
                                                    sPairs[i, 1] = sbEmfGraphFile.ToString();
                                                    sPairs[i, 2] = sb2EmfGraphFile.ToString();
                                                }
                                                // i advances for every selected submodel, so a
                                                // submodel whose files are missing leaves its slot
                                                // null.
                                                i++;
                                            }
                                        }
                                        // The grouped graph window opens only when slot 0 holds a
                                        // pair of existing files.
                                        if (sPairs.GetLength(0) > 0 && sPairs[0, 1] != null) {
                                            sumryGraphForm sGrpForm = new sumryGraphForm(Char.ToString((Char)(65 + ndx_grp))+ " Summary Graphs->" + Path.GetFileName(this.Text) + sEndPoint + sModelName + "]");
                                            sGrpForm.MdiParent = mParentForm;
                                            if (sGrpForm.InitVariables(sPairs))
                                                sGrpForm.Show();
                                        }
                                    }
                                    // One progress step per parser; runButton_Click sized the bar
                                    // at twice the row count plus one.
                                    ssnToolStripProgressBar.PerformStep();
                                }
                                if (j > 0)
                                {
                                    // A key whose first parser is an Exponential model gets the
                                    // combined graph only when its list holds more than one
                                    // parser; other models always get it once j is positive.
                                    if (!listOut[0].sModel.Contains("Exponential") || (listOut[0].sModel.Contains("Exponential") && listOut.Count > 1)) {
                                        sumryGraphForm sGrpForm = new sumryGraphForm("Summary Graphs->" + Path.GetFileName(this.Text) + sEndPoint + sModelName + "]");
                                        sGrpForm.MdiParent = mParentForm;
                                        if (sGrpForm.InitVariables(sArray))
                                            sGrpForm.Show();
                                    }
                                }
                            }
                        }
                    #endregion
                    } else {
                        // show everything
                        foreach (int rowNdx in adBMDSModel.Keys) {
                            CBMDSModel aBMDSModel = adBMDSModel[rowNdx];
                            if (File.Exists(aBMDSModel.GraphFile) && File.Exists(aBMDSModel.OutFile))
                                showGraphFile(aBMDSModel.GraphFile, aBMDSModel.OutFile, aBMDSModel.PltFile);
                            else if (File.Exists(aBMDSModel.OutFile))
                                showOutFile(aBMDSModel.OutFile);
                            ssnToolStripProgressBar.PerformStep();
                        }
                    }
                    #region toxicodiffusion
                    if (adToxic.Count > 0)
                    {
                        // Walks grid indices in order, so ToxicoDiffusion results open in row
                        // order, not in dictionary order.
                        for (int i = 0; i < ssnDGridView.Rows.Count; i++)
                        {
                            if (adToxic.ContainsKey(i))
                            {
                                adToxic[i].showFiles(this.MdiParent);
                            }
                        }
                    }
                    #endregion
                }
            #region clean up
            // Tidy-up runs after every outcome, including errors and cancels.
            StringBuilder sb = new StringBuilder();
            string sTempPath = CMiscellaneous.getPath4Type(eFileTypes.tempFile);
            if (!sTempPath.EndsWith("\\")) sTempPath += "\\";
            // For each row, the folder searched is that of its out path, or that of its data path
            // when no out path is set.
            for (int r = 0; r < ssnDGridView.Rows.Count; r++) {
                sb.Remove(0, sb.Length);
                sb.Append(ssnDGridView.Rows[r].Cells["outFullPathCol"].Value.ToString());
                if (string.IsNullOrEmpty(sb.ToString())) {
                    sb.Remove(0, sb.Length);
                    sb.Append(ssnDGridView.Rows[r].Cells["datFullPathCol"].Value.ToString());
                }
                if (!string.IsNullOrEmpty(sb.ToString())) {
                    // Every *.002 file in that folder is moved into the temp folder, replacing any
                    // file of the same name there. Each move waits one second first, and a failed
                    // move is ignored.
                    string[] files = Directory.GetFiles(Path.GetDirectoryName(sb.ToString()), "*.002");
                    foreach (string f in files) {
                        sb.Remove(0, sb.Length);
                        sb.Append(sTempPath + Path.GetFileName(f));
                        if (File.Exists(sb.ToString()))
                            File.Delete(sb.ToString());
                        CMiscellaneous.PauseForMilliSeconds(1000);
                        try {
                            File.Move(f, sb.ToString());
                        } catch (Exception) {
                            // do nothing
                        }
                    }
                }
            }
            #endregion
            // Undoes everything runButton_Click locked: the button text, the save, print and close
            // buttons, the window's control box and the progress bar.
            runButton.Enabled = true;
            runButton.Text = "Run";
            saveButton.Enabled = true;
            saveAsButton.Enabled = true;
            Cursor.Current = Cursors.Default;
            if (this.MdiParent != null) {
                ((mainForm)this.MdiParent).toolStrip1.Items["saveToolStripButton"].Enabled = true;
                ((mainForm)this.MdiParent).toolStrip1.Items["printToolStripButton"].Enabled = true;
            }
            closeButton.Enabled = true;
            ssnToolStripProgressBar.Visible = false;
            this.ControlBox = true;
            // Any text logged during the run leads to a prompt; answering Yes shows the log in a
            // TextIOForm under the parent.
            if (!string.IsNullOrEmpty(errLogSW.StrWriter.ToString()))
                if(MessageBox.Show("Warning/Error log was created during run." + "\r\n\n"
                    +"Do you want to read it?", "Notification", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                    TextIOForm aForm = new TextIOForm(errLogSW);
                    aForm.MdiParent = mParentForm;
                    aForm.Show();
                }
        }

        /// <summary>
        /// Runs on the UI thread for each ReportProgress call: one bar step, with the tooltip
        /// showing the latest percentage.
        /// </summary>
        void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e) {
            // update UI
            ssnToolStripProgressBar.PerformStep();
            ssnToolStripProgressBar.ToolTipText = string.Format("{0} %", e.ProgressPercentage);
        }

        /// <summary>
        /// Runs on the worker thread; the value returned by doProcess becomes e.Result.
        /// </summary>
        void backgroundWorker_DoWork(object sender, DoWorkEventArgs e) {
            BackgroundWorker worker = sender as BackgroundWorker;
            e.Result = doProcess(worker, e);
        }

        /// <summary>
        /// Runs in two passes over the grid. The first pass counts flagged rows that validate and
        /// rejects duplicate out paths, returning -1 with errString set. The second pass validates
        /// each flagged row again, runs the valid ones through doProcessRow and logs the invalid
        /// ones. The return value is the index of the last row run, or 0.
        /// </summary>
        private long doProcess(BackgroundWorker worker, DoWorkEventArgs e) {
            long lReturn = 0;
            // This is the only cancellation check in doProcess; a cancel requested later takes
            // effect only after the run ends.
            if (worker.CancellationPending) {
                e.Cancel = true;
                return lReturn;
            }
            StringBuilder sb = new StringBuilder();
            bool bValidModel = false;
            try {
                int nRowMatch = 0;
                int nRun = 0;
                int nPercentDone = 0;
                int nTrueRecords = 0;
                StringBuilder sbVar = new StringBuilder();
                System.Text.StringBuilder sbP = new System.Text.StringBuilder();
                sbVar.Append("");
                
                #region Validation: numbers of run and true's
                for (int r = 0; r < ssnDGridView.Rows.Count; r++) {
                    sbVar.Remove(0, sbVar.Length);
                    // Run cells may hold a bool, the text "True" or "False", or a number. A number
                    // is turned into "True" when it equals 1 and into "False" otherwise, before
                    // bool.Parse reads the cell.
                    sbVar.Append(ssnDGridView.Rows[r].Cells["runCol"].Value.ToString());
                    if (int.TryParse(sbVar.ToString(), out nRun)) {
                        sbVar.Remove(0, sbVar.Length);
                        sbVar.Append(nRun == 1 ? bool.TrueString : bool.FalseString);
                    }
                    if (bool.Parse(sbVar.ToString())) {
                        // nTrueRecords counts flagged rows that pass validateRow; it is the
                        // denominator of the progress percentage.
                        if (validateRow(r, ref sb)) {
                            nTrueRecords++;
                        }
                    }
                    // Clears the text validateRow wrote so that messages from this pass do not
                    // carry into the run pass.
                    sb.Remove(0, sb.Length);
                }

                // Compares each non-empty out path with every other row's out path using exact,
                // case-sensitive text matching. For example, rows 1 and 3 both set to C:\o\a.out
                // stop the run before any model executes.
                for (int r = 0; r < ssnDGridView.Rows.Count; r++) {
                    sbP.Remove(0, sbP.Length);
                    sbP.Append(ssnDGridView.Rows[r].Cells["outFullPathCol"].Value.ToString());
                    if (ssnDGridView.Rows[r].Cells["outFullPathCol"].Value != null) {
                        if (!string.IsNullOrEmpty(sbP.ToString())) {
                            sbVar.Remove(0, sbVar.Length);
                            sbVar.Append(ssnDGridView.Rows[r].Cells["outFullPathCol"].Value.ToString());
                            // nRun is reused here as the index of the row being compared against.
                            nRun = 0;
                            while (nRun < ssnDGridView.Rows.Count) {
                                if (nRun != r) {
                                    sbP.Remove(0, sbP.Length);
                                    sbP.Append(ssnDGridView.Rows[nRun].Cells["outFullPathCol"].Value.ToString());
                                    if (ssnDGridView.Rows[nRun].Cells["outFullPathCol"].Value != null && !string.IsNullOrEmpty(sbP.ToString())) {
                                        if (sbVar.ToString() == sbP.ToString()) {
                                            nRowMatch++;
                                            break;
                                        }
                                    }
                                }
                                nRun++;
                            }
                        }
                    }
                    // One shared path is enough to stop, so the outer loop ends at the first
                    // match.
                    if (nRowMatch > 0) break;
                }
                if (nRowMatch > 0) {
                    errString = "Outputs for multiple rows are identical, please correct and try again.";
                    return -1;
                }
                #endregion

                #region true run
                nRun = 0;
                nRowMatch = 0;
                // Reset to 0 before the run; each row sets it to its own 1-based number before it
                // runs.
                errLogSW.ProcessCount = 0;
                for (int r = 0; r < ssnDGridView.Rows.Count; r++) {
                    // start execution
                    sbVar.Remove(0, sbVar.Length);
                    sbVar.Append(ssnDGridView.Rows[r].Cells["runCol"].Value.ToString());
                    if (int.TryParse(sbVar.ToString(), out nRun)) {
                        sbVar.Remove(0, sbVar.Length);
                        sbVar.Append(nRun == 1 ? bool.TrueString : bool.FalseString);
                    }
                    if (bool.Parse(sbVar.ToString())) {
                        // Validated again during the run pass so that each row's cell error texts
                        // are set fresh and sb receives this row's own messages.
                        bValidModel = validateRow(r, ref sb);
                        if (bValidModel) {
                            // Rows are numbered from 1 here, so row index 0 runs as process 1.
                            errLogSW.ProcessCount = r + 1;
                            // The bool returned by doProcessRow is not used; failures show up only
                            // through errLogSW.
                            doProcessRow(r);
                            lReturn = r;
                        } else { // append sb to livewriter
                            // Invalid flagged rows add their message to the log and are skipped;
                            // sb is cleared so the loop carries on.
                            errLogSW.WriteString(sb.ToString());
                            sb.Remove(0, sb.Length);
                        }
                        // Counts every flagged row handled, valid or not; it is the numerator of
                        // the percentage.
                        nRowMatch++;
                    }
                    // With three valid flagged rows, the percentage goes 33, 66, 100, and each
                    // rise is reported once.
                    nPercentDone = (int)((float)nRowMatch / (float)nTrueRecords * 100.0f);
                    if (nPercentDone > nHighestPercentReached) {
                        nHighestPercentReached = nPercentDone;
                        worker.ReportProgress(nPercentDone);
                    }
                    if (sb.Length > 0) break;
                }
                // Shown from the worker thread when no row had its run box checked.
                if (nRowMatch == 0)
                    MessageBox.Show("No run selected.", "Nothing to Run", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                #endregion
            } catch (InvalidOperationException ioe) {
                errLogSW.WriteString(ioe.Message);
                return lReturn;
            }
            return lReturn;
        }
        #endregion

        #region start background worker and other controls
        private BackgroundWorker backgroundWorker;
        /// <summary>
        /// Message from doProcess for a run it refused; RunWorkerCompleted shows it as "Aborted"
        /// and empties it.
        /// </summary>
        private string errString;
        private ErrorLogStringWriter errLogSW;
        private bool bShowDFile = false;

        /// <summary>
        /// One button serves for both Run and Cancel, and its text says which. Starting a run
        /// clears the log, syncs paths, empties the three result maps and locks the form until
        /// RunWorkerCompleted.
        /// </summary>
        private void runButton_Click(object sender, EventArgs e) {
            if (runButton.Text == "Cancel") {
                backgroundWorker.CancelAsync();
            } else {
                errLogSW.clearFields();
                // Brings the hidden full paths in line with the visible file names before the
                // worker reads them.
                synchronizeDataSetFiles();
                adOutParsers.Clear();
                adBMDSModel.Clear();
                adToxic.Clear();
                errString = "";

                runButton.Text = "Cancel";
                saveButton.Enabled = false;
                saveAsButton.Enabled = false;
                if (this.MdiParent != null) {
                    ((mainForm)this.MdiParent).toolStrip1.Items["saveToolStripButton"].Enabled = false;
                    ((mainForm)this.MdiParent).toolStrip1.Items["printToolStripButton"].Enabled = false;
                }
                closeButton.Enabled = false;
                ssnToolStripProgressBar.Visible = true;
                ssnToolStripProgressBar.Value = 0;
                // Hiding the control box stops the window from being closed while the worker still
                // reads the grid.
                this.ControlBox = false;
                if (Properties.Settings.Default.bSummaryReportToolStripMenuItemChecked) {
                    // Progress maximum is twice the row count plus one, covering steps from
                    // ProgressChanged and from the result loop in RunWorkerCompleted.
                    ssnToolStripProgressBar.Maximum = ssnDGridView.Rows.Count * 2 + 1;
                } else {
                    ssnToolStripProgressBar.Maximum = ssnDGridView.Rows.Count * 2 + 1;
                }
                toolStripStatusLabel1.Text = "Please wait processing...";
                Cursor.Current = Cursors.WaitCursor;
                backgroundWorker.RunWorkerAsync();
            }
        }
        #endregion
        #region DoProcessRow stuffs

        /// <summary>
        /// Builds the row's model from its name, data path and option path, then runs these steps
        /// in order: InitVariables, the option-versus-data check, choosing the out path, a
        /// name-length check, writing the model input (d) file, then running either the R script or
        /// the model executable and the plot. It returns false on a failed step and true otherwise,
        /// including when InitVariables or the match check fail.
        /// </summary>
        private bool doProcessRow(int nRow) {
            bool bReturn = true;
            string sPath;
            bool bShowSummaryReport = Properties.Settings.Default.bSummaryReportToolStripMenuItemChecked;
            string modelName = ssnDGridView.Rows[nRow].Cells["modelNameCol"].Value.ToString();
            CBMDSModel aBMDSModel = CMiscellaneous.createModel(modelName, 
                ssnDGridView.Rows[nRow].Cells["datFullPathCol"].Value.ToString(),
                ssnDGridView.Rows[nRow].Cells["setFullPathCol"].Value.ToString());
            // An unknown model name ends the row with a log entry.
            if (aBMDSModel == null) {
                errLogSW.WriteString(string.Format("{0} could not be processed.", modelName));
                return false;
            }
            aBMDSModel.GroupName = ssnDGridView.Rows[nRow].Cells["groupCol"].Value.ToString();
            if (aBMDSModel.InitVariables(errLogSW)) {
                if (aBMDSModel.validateSetfileVsData()) {
                    eErrors validationResult;
                    // An explicit out file sets the companion files by changing its extension;
                    // C:\w\a.out gives C:\w\a.(d), C:\w\a.002 and C:\w\a.plt.
                    if (ssnDGridView.Rows[nRow].Cells["outFullPathCol"].Value != null &&
                        !string.IsNullOrEmpty(ssnDGridView.Rows[nRow].Cells["outFullPathCol"].Value.ToString())) {
                        sPath = ssnDGridView.Rows[nRow].Cells["outFullPathCol"].Value.ToString();
                        validationResult = CMiscellaneous.validateFilename(sPath, errLogSW, 
                            eFileTypes.outFile, RegError.no);
                        if (!CMiscellaneous.checkEvalFileResult(validationResult))
                            return false;
                        aBMDSModel.OutFile = sPath;
                        aBMDSModel.DFilePath = Path.ChangeExtension(aBMDSModel.OutFile, ".(d)");
                        aBMDSModel.File002 = Path.ChangeExtension(aBMDSModel.OutFile, ".002");
                        aBMDSModel.PltFile = Path.ChangeExtension(aBMDSModel.OutFile, ".plt");
                    } else {
                        // With no out file set, the data file must exist; its path is checked as
                        // an out-file name and handed to doUseData.
                        sPath = ssnDGridView.Rows[nRow].Cells["datFullPathCol"].Value.ToString();
                        if (!File.Exists(sPath))
                            return false;
                        validationResult = CMiscellaneous.validateFilename(sPath, errLogSW,
                            eFileTypes.outFile, RegError.no);
                        if (!CMiscellaneous.checkEvalFileResult(validationResult))
                            return false;
                        aBMDSModel.doUseData(sPath);
                    }
                    sPath = "";
                    // Checks the model's final out path. checkEvalFileResult decides pass or fail,
                    // so a result carrying the bmdsLenOver_Err flag can pass and still switch the
                    // model to short names.
                    validationResult = CMiscellaneous.validateFilename(aBMDSModel.OutFile, errLogSW, eFileTypes.outFile, RegError.no);
                    if (CMiscellaneous.checkEvalFileResult(validationResult)) {
                        if ((validationResult & eErrors.bmdsLenOver_Err) == eErrors.bmdsLenOver_Err)
                            aBMDSModel.doShortName();
                    } else
                        return false;
                    // Writes the model input (d) file; every later step needs it.
                    if (!aBMDSModel.DoDFile())
                        return false;

                    // ToxicoDiffusion runs an R script instead of the model executable; a script
                    // failure logs its standard error text, and a COM failure logs the message and
                    // stack trace.
                    if (aBMDSModel.ModelName.Contains("ToxicoDiffusion") && !bShowDFile) {
                        try {
                            RScripting rScript = new RScripting(aBMDSModel);
                            if (!rScript.executeScript()) {
                                errLogSW.WriteString(rScript.StdError);
                                return false;
                            }
                        } catch (System.Runtime.InteropServices.COMException comex) {
                            errLogSW.ProcessCount = 1;
                            errLogSW.WriteString(
                            string.Format("Error Message:\n{0}\n\nError Trace:\n{1}\n", comex.Message, comex.StackTrace));
                            return false;
                        }

                            // Stored by row index so that RunWorkerCompleted can show its files
                            // after the run.
                            adToxic.Add(nRow, (CToxicoDiffusion)aBMDSModel);
                    }
                    // (d)-file mode stops once the input file is written: ToxicoDiffusion shows
                    // its own, other models open the (d) file as text, and nothing is executed.
                    if (bShowDFile) {
                        if (aBMDSModel.ModelName.Contains("ToxicoDiffusion"))
                            ((CToxicoDiffusion)aBMDSModel).showDFile(this.MdiParent);
                        else
                            showOutFile(aBMDSModel.DFilePath);
                        return true;
                    }
                    // ToxicoDiffusion rows end here; they never reach executeModel, plotModel or
                    // the parsers.
                    if (aBMDSModel.ModelName.Contains("ToxicoDiffusion")) {
                        return true;
                    }

                    // Deletes an old out file first, unless it is locked, so a stale file is not
                    // read as this run's result.
                    if (File.Exists(aBMDSModel.OutFile) && !isFileUsedByAProcess(aBMDSModel.OutFile))
                        File.Delete(aBMDSModel.OutFile);
                    if (!CMiscellaneous.executeModel(aBMDSModel, ref errLogSW)) {
                        return false;
                    }
                    // Exponential runs not grouped (GRPD other than "1") lose the combined out
                    // file after the run, so the summary code below reads the per-submodel M files
                    // instead.
                    if (aBMDSModel.ModelName.Contains("Exponential")
                        && (aBMDSModel.getVarValue("GRPD") != "1")
                        && File.Exists(aBMDSModel.OutFile)) {
                        if (!isFileUsedByAProcess(aBMDSModel.OutFile))
                            File.Delete(aBMDSModel.OutFile);
                    }
                    // Produces the plot files; failure ends the row.
                    if (!CMiscellaneous.plotModel(aBMDSModel, errLogSW)) return false;

                    #region showing graphout stuffs
                    #region if grouping all exp. models combinations
                    // if grouping all exponential models, loop for all models!
                    if (bShowSummaryReport) {
                        // Short-name runs copy all short files back (and flag IsBMDSFiles); others
                        // copy the short out file to the long name as an oo2File.
                        if (aBMDSModel.isShortName()) {
                            aBMDSModel.copyAllShort();
                            aBMDSModel.IsBMDSFiles = true;
                        } else {
                            aBMDSModel.copyShort2Long(eFileTypes.oo2File);
                        }
                        bool bExist = false;
                        if (File.Exists(aBMDSModel.OutFile)) {
                            FileInfo f = new FileInfo(aBMDSModel.OutFile);
                            // Deleting an empty out file makes the existence test below treat it
                            // as missing.
                            if (f.Length == 0) {
                                // if out file has zero length, don't try to read it!
                                f.Delete();
                            }
                        }
                        bExist = File.Exists(aBMDSModel.OutFile);
                        // nTRIALS is how many parser passes to make: 1 when the out file exists,
                        // or for a grouped Exponential run. Otherwise it is the highest i in 2 to
                        // 5 with MOD i set, minus 1; with MOD2 and MOD4 set this gives 3, covering
                        // MOD2 to MOD4. A non-Exponential row with no out file gets 0 and adds no
                        // parser.
                        int nTRIALS = 0;
                        if(bExist)
                            nTRIALS = 1;
                        else {
                            if (modelName.Contains("Exponential")) {
                                if (aBMDSModel.getVarValue("GRPD") == "1")
                                    nTRIALS = 1;
                                else {
                                    for (int i = 2; i < 6; i++) {
                                        if (aBMDSModel.getVarValue("MOD" + i.ToString()) == "1")
                                            nTRIALS = i;
                                    }
                                    nTRIALS -= 1;
                                }
                            }
                        }
                        // Folder of the (d) file, with a trailing backslash; the per-submodel out
                        // files are looked for there.
                        StringBuilder sbPath = new StringBuilder(Path.GetDirectoryName(aBMDSModel.DFilePath));
                        sbPath.Append("\\");
                        aBMDSModel.ModelName = modelName;
                        // associated becomes true once a parser has been stored; after that each
                        // submodel gets a new CoutParser, so stored parsers are not changed.
                        bool associated = false;
                        CoutParser aParser = new CoutParser(aBMDSModel);
                        for (int i = 1; i < nTRIALS + 1; i++) {
                            if (modelName.Contains("Exponential")) {
                                // A single pass of an Exponential run: when grouped, the parser
                                // records which of MOD2 to MOD5 were selected in slots 0 to 3.
                                if (nTRIALS == 1) {
                                    if (aBMDSModel.getVarValue("GRPD") == "1") {
                                        aParser.ExpoGrouped = true;
                                        for (int shci = 0; shci < 4; shci++) {
                                            aParser.setExpoModelRun(shci, aBMDSModel.getVarValue("MOD" + (shci + 2).ToString()) == "1" ? 1 : 0);
                                        }
                                    }
                                } else {
                                    // Unselected submodels in the 2-to-nTRIALS+1 range are
                                    // skipped.
                                    if (!(aBMDSModel.getVarValue("MOD" + (i+1).ToString()) == "1")) continue;
                                    if (associated)
                                        aParser = new CoutParser(aBMDSModel);
                                    // For (d) file C:\w\a.(d) and i = 2, the parser reads
                                    // C:\w\M3a.out and graph M3a.emf, names the model with a
                                    // trailing 3, and sets run slot 1 for M3.
                                    aParser.sOutFile = sbPath.ToString() + "M" + (i + 1).ToString()
                                        + Path.GetFileNameWithoutExtension(aBMDSModel.DFilePath) + ".out";
                                    aParser.sGraphFile = Path.GetDirectoryName(aBMDSModel.GraphFile) + "\\M" + (i + 1) + Path.GetFileNameWithoutExtension(aBMDSModel.DFilePath) + ".emf";
                                    aParser.sModel = modelName + (i+1).ToString();
                                    aParser.setExpoModelRun(i-1, 1);
                                    aParser.ExpoGrouped = aBMDSModel.getVarValue("GRPD") == "1";
                                }
                            }
                            // Only parsers that read their out file successfully are stored.
                            if (aParser.getOutData2Array()) {
                                if (!associated) associated = true;
                                // The key rule here must match the label chosen in
                                // RunWorkerCompleted: Endpoint text when grouping by end points,
                                // otherwise the full data path.
                                if (Properties.Settings.Default.sReportGrouping.Contains("End Points"))
                                    sPath = ssnDGridView.Rows[nRow].Cells["endCol"].Value.ToString();
                                else
                                    sPath = ssnDGridView.Rows[nRow].Cells["datFullPathCol"].Value.ToString();
                                // The first parser for a key creates its list; Add throws
                                // ArgumentException for an existing key, and the catch appends to
                                // that key's list instead.
                                try {
                                    List<CoutParser> listOut = new List<CoutParser>();
                                    listOut.Add(aParser);
                                    adOutParsers.Add(sPath, listOut);
                                } catch (ArgumentException) {
                                    List<CoutParser> listOut = adOutParsers[sPath];
                                    listOut.Add(aParser);
                                }
                            }
                        }
                    } else {
                        // Without the summary report the same file copies run, but no parsers are
                        // built.
                        if (aBMDSModel.isShortName()) {
                            aBMDSModel.copyAllShort();
                            aBMDSModel.IsBMDSFiles = true;
                        } else {
                            aBMDSModel.copyShort2Long(eFileTypes.oo2File);
                        }
                    }
                    // An EMF graph is made only when createEmfPlotfile returns true; a failed
                    // createEmf ends the row.
                    if (CMiscellaneous.createEmfPlotfile(aBMDSModel)) {
                        if (!CMiscellaneous.createEmf(aBMDSModel)) return false;
                    }
                    #endregion
                    #endregion
                    // Stored by row so that RunWorkerCompleted can open each model's own graph or
                    // out file.
                    if (!bShowSummaryReport)
                        adBMDSModel.Add(nRow, aBMDSModel);
                } else {
                    errLogSW.WriteString("Data and option files match-up problem.");
                }
            }
            return bReturn;
        }
        #endregion
        #region showOutGraph stuffs
        /// <summary>
        /// Opens a graph window for the EMF with its out and plot files when the graph file exists,
        /// after an empty counting loop if it is missing at first. Returns whether the graph file
        /// exists, or false for an empty path.
        /// </summary>
        private bool showGraphFile(string sGraphFile, string sOutFile, string sPlotFile) {
            if (!File.Exists(sGraphFile)) {
                for (int k = 0; k < 1000000; k++) {
                }
            }
            if (File.Exists(sGraphFile)) {
                graphOutForm gForm = new graphOutForm(sGraphFile, sOutFile, sPlotFile);
                gForm.MdiParent = mParentForm;
                gForm.Text = Path.GetFileName(sGraphFile);
                if (gForm.InitVariables(true, true))
                    gForm.Show();
            }
            if (!string.IsNullOrEmpty(sGraphFile))
                return File.Exists(sGraphFile);
            else
                return false;
        }

        /// <summary>
        /// Opens the out file as text in a TextIOForm under the parent after an empty counting
        /// loop. Returns the form's InitVariables result, or false when the file does not exist.
        /// </summary>
        private bool showOutFile(string sOutFile) {
            bool bReturn = false;
            if (File.Exists(sOutFile)) {
                int j;
                for (int k = 0; k < 1000000; k++) {
                    j = k;
                }
                TextIOForm tForm = new TextIOForm(sOutFile);
                tForm.MdiParent = mParentForm;
                tForm.Text = sOutFile;
                // The assignment stores InitVariables' result in bReturn, so the window shows only
                // on success and the method returns that same result.
                if (bReturn = tForm.InitVariables(false))
                    tForm.Show();
            }
            return bReturn;
        }
        #endregion

        #region file related menu stuffs
        private void saveSessionToolStripMenuItem_Click(object sender, EventArgs e) {
            saveSession();
        }

        /// <summary>
        /// A new session already prompts inside saveSession, so Save As goes straight there;
        /// otherwise a cancelled dialog leaves the path and title unchanged.
        /// </summary>
        private void saveSessionAsToolStripMenuItem_Click(object sender, EventArgs e) {
            if (mbNewSession) {
                saveSession();
                return;
            }
            SaveFileDialog fileDlg = CMiscellaneous.savePrompt("ssn", msSsnFilePath);
            fileDlg.InitialDirectory = CMiscellaneous.getPath4Type(eFileTypes.ssnFile);
            if (fileDlg.ShowDialog() == DialogResult.OK) {
                this.msSsnFilePath = fileDlg.FileName;
                this.Text = msSsnFilePath;
                saveSession();
            }
        }
        #endregion

        #region session TOD stuffs
        /// <summary>
        /// Checks that the row has a model name, group, data file and option file, setting or
        /// clearing each cell's error text. It writes one joined message into sb and returns true
        /// only when sb is empty, so callers must pass an empty sb. A valid row also gets a warning
        /// in its row error text when the projected out path is too long; that warning does not
        /// fail it.
        /// </summary>
        private bool validateRow(int nrow, ref StringBuilder sb) {
            StringWriter sw = new StringWriter(sb);
            StringBuilder sbError = new StringBuilder();
            StringBuilder sbPath = new StringBuilder();
            DataGridViewRow aRow = ssnDGridView.Rows[nrow];
            sbError.Remove(0, sbError.Length);
            sbPath.Remove(0, sbPath.Length);
            if (aRow.Cells["modelNameCol"].Value == null || string.IsNullOrEmpty(aRow.Cells["modelNameCol"].Value.ToString())) {
                // Each missing item adds to one sentence; missing name and group give "Empty model
                // name, model group".
                aRow.Cells["modelNameCol"].ErrorText = "Model name should not be empty.";
                sbError.Append("Empty model name");
            } else
                aRow.Cells["modelNameCol"].ErrorText = "";
            if (aRow.Cells["groupCol"].Value == null || string.IsNullOrEmpty(aRow.Cells["groupCol"].Value.ToString())) {
                aRow.Cells["groupCol"].ErrorText = "Model group should not be empty.";
                if (sbError.Length > 0)
                    sbError.Append(", ");
                else
                    sbError.Append("Empty ");
                sbError.Append("model group");
            } else
                aRow.Cells["groupCol"].ErrorText = "";
            if (aRow.Cells["dataCol"].Value == null || string.IsNullOrEmpty(aRow.Cells["dataCol"].Value.ToString())) {
                aRow.Cells["dataCol"].ErrorText = "Data should not be empty.";
                if (sbError.Length > 0)
                    sbError.Append(", ");
                else
                    sbError.Append("Empty ");
                sbError.Append("data file");
            } else {
                sbPath.Append(Path.GetFileNameWithoutExtension(aRow.Cells["datFullPathCol"].Value.ToString()));
                aRow.Cells["dataCol"].ErrorText = "";
            }

            if (aRow.Cells["setCol"].Value == null || string.IsNullOrEmpty(aRow.Cells["setCol"].Value.ToString())) {
                aRow.Cells["setCol"].ErrorText = "Option should be assigned.";
                if (sbError.Length > 0)
                    sbError.Append(", ");
                else
                    sbError.Append("Empty ");
                sbError.Append("option file");
            } else {
                sbPath.Append(Path.GetFileNameWithoutExtension(aRow.Cells["setFullPathCol"].Value.ToString()));
                aRow.Cells["setCol"].ErrorText = "";
            }

            // After ".\n" is added, the last comma becomes " and": "Empty model name, model group,
            // data file.\n" becomes "Empty model name, model group and data file.\n". A single
            // item has no comma and is left as it is.
            if (sbError.Length > 0) {
                sbError.Append(".\n");
                string[] aSplit = sbError.ToString().Split(',');
                if (aSplit.Length == 1) {
                    sbError.Replace(",", " and");
                } else {
                    int p = sbError.ToString().LastIndexOf(',');
                    sbError.Remove(p, 1);
                    sbError.Insert(p, " and");
                }
                // Row numbers in the message start at 1, matching the row headers.
                aRow.ErrorText = string.Format("Error in row {0}: {1}", aRow.Index + 1, sbError.ToString());
                sw.WriteLine(aRow.ErrorText);
            } else {
                // Projected out path is the out folder, then "\\xxx", then the data base name, the
                // option base name and ".out"; out folder C:\o with data d1 and option s1 gives
                // C:\o\xxxd1s1.out, 16 characters, checked against MAX_LENGTH.
                sbPath.Insert(0, "xxx");
                sbPath.Insert(0, "\\");
                sbPath.Insert(0, CMiscellaneous.getPath4Type(eFileTypes.outFile));
                sbPath.Append(".out");
                if (sbPath.Length > Properties.Settings.Default.MAX_LENGTH)
                    aRow.ErrorText = string.Format("Output file is too long ({0} characters). {1}", sbPath.Length,
                        "The fully qualified file name must be less than 256 characters, and the directory name must be less than 248 characters.");
                else
                    aRow.ErrorText = "";
            }
            return (sb.Length > 0) ? false : true;
        }
      
        /// <summary>
        /// For each row whose visible data or option name differs from the file name of the hidden
        /// path, it keeps the hidden path's folder and replaces the file name; C:\d\a.dax with
        /// visible b.dax becomes C:\d\b.dax. Returns true when any row changed.
        /// </summary>
        private bool synchronizeDataSetFiles() {
            int nData = 0, nSet = 0;
            DataGridViewCell aCell;
            for (int r = 0; r < ssnDGridView.RowCount; r++) {
                aCell = ssnDGridView.Rows[r].Cells["dataCol"];
                if (!aCell.Value.ToString().Equals(Path.GetFileName(ssnDGridView.Rows[r].Cells["datFullPathCol"].Value.ToString()))) {
                    nData++;
                    ssnDGridView.Rows[r].Cells["datFullPathCol"].Value = Path.GetDirectoryName(ssnDGridView.Rows[r].Cells["datFullPathCol"].Value.ToString())
                        + "\\" + aCell.Value.ToString();
                }

                aCell = ssnDGridView.Rows[r].Cells["setCol"];
                if (!aCell.Value.ToString().Equals(Path.GetFileName(ssnDGridView.Rows[r].Cells["setFullPathCol"].Value.ToString()))) {
                    nSet++;
                    ssnDGridView.Rows[r].Cells["setFullPathCol"].Value = Path.GetDirectoryName(ssnDGridView.Rows[r].Cells["setFullPathCol"].Value.ToString())
                        + "\\" + aCell.Value.ToString();
                }
            }
            ssnDGridView.Invalidate();
            return (nData > 0 || nSet > 0);
        }

        /// <summary>
        /// Prompts for a name when the session is new, checks the name, then writes every row by
        /// hand: Group, Name, Runnable as 1 or 0, and the three full paths. Hidden id, name and
        /// endpoint columns are not written. Returns false on a cancelled prompt, a bad name or any
        /// exception while writing.
        /// </summary>
        private bool saveSession() {
            SaveFileDialog fileDlg;
            if (mbNewSession) {
                fileDlg = CMiscellaneous.savePrompt("ssn", msSsnFilePath);
                fileDlg.InitialDirectory = CMiscellaneous.getPath4Type(eFileTypes.ssnFile);
                if (fileDlg.ShowDialog() == DialogResult.OK) {
                    this.msSsnFilePath = fileDlg.FileName;
                    this.Text = msSsnFilePath;
                } else
                    return false;
            }
            if (!CMiscellaneous.checkEvalFileResult(CMiscellaneous.validateFilename(msSsnFilePath, null,
                eFileTypes.ssnFile, RegError.yes)))
                return false;
            mMainTStripStatusLabel.Text = "Saving...";
            // The parent's progress bar shows a marquee during the save and is hidden on both the
            // success path and the failure path.
            ToolStripProgressBar mProgressBar = (ToolStripProgressBar)mParentForm.statusStrip1.Items["toolStripProgressBar"];
            mProgressBar.Style = ProgressBarStyle.Marquee;
            mProgressBar.Visible = true;
            DataGridViewCell aCell;
            int r, c;

            StringBuilder sb = new StringBuilder("");
            int cols = ssnDGridView.ColumnCount;
            // Syncs the full paths first so the file stores what the visible columns show.
            synchronizeDataSetFiles();
            sb.Append("x");
            try {
                // File.CreateText replaces any existing file at this path.
                StreamWriter sw = File.CreateText(msSsnFilePath);
                sw.WriteLine("<!DOCTYPE BMDSDataSession>");
                sw.WriteLine("<BMDSDataSession>");
                // The file is written by hand with String.Format. The paths are XML-escaped, and
                // the Id attribute is the current row index.
                for (r = 0; r < ssnDGridView.RowCount; r++) {
                    // Step 2: iterate though and add the rows
                    // each item from the Model Row collection
                    sw.WriteLine("\t<BMDSDataModel Id=\"{0}\">", r);
                    for (c = 0; c < cols; c++) {
                        // and write each cell i.e. column within the row
                        aCell = ssnDGridView.Rows[r].Cells[c];
                        switch (c) {
                            case 0:
                                sw.WriteLine("\t\t<Group>{0}</Group>", aCell.Value.ToString());
                                break;
                            case 1:
                                sw.WriteLine("\t\t<Name>{0}</Name>", aCell.Value.ToString());
                                break;
                            case (int)SsnDataNdx.datFullPathCol:
                                sw.WriteLine("\t\t<DataPath>{0}</DataPath>", System.Security.SecurityElement.Escape(aCell.Value.ToString()));
                                break;
                            case 3:
                                sb.Remove(0, sb.Length);
                                sb.Append(aCell.Value);
                                // Only the text "False" gives 0; a bool false appends as "False",
                                // and any other value, an empty one included, gives 1.
                                sw.WriteLine("\t\t<Runnable>{0}</Runnable>", sb.ToString().CompareTo(bool.FalseString) == 0 ? 0 : 1);
                                break;
                            case (int)SsnDataNdx.setFullPathCol:
                                sw.WriteLine("\t\t<Setting>{0}</Setting>", System.Security.SecurityElement.Escape(aCell.Value.ToString()));
                                break;
                            case (int)SsnDataNdx.outFullPathCol:
                                sw.WriteLine("\t\t<OutFile>{0}</OutFile>", System.Security.SecurityElement.Escape(aCell.Value.ToString()));
                                break;
                            default:
                                break;
                        }

                    }
                    sw.WriteLine("\t</BMDSDataModel>");
                }
                sw.WriteLine("</BMDSDataSession>");
                sw.Close();
            } catch {
                mMainTStripStatusLabel.ForeColor = Color.Red;
                mMainTStripStatusLabel.Text = "Save failed!";
                mProgressBar.Visible = false;
                return false;
            }
            // Remembers the session folder and resets the status colour after any earlier red
            // failure message.
            CMiscellaneous.setPath4Type(eFileTypes.ssnFile, Path.GetDirectoryName(msSsnFilePath));
            mProgressBar.Visible = false;
            mMainTStripStatusLabel.ForeColor = Color.Black;
            mMainTStripStatusLabel.Text = "Session successfully saved!";
            mbSessionChanged = false;
            if (mbNewSession)
                mbNewSession = false;
            return true;
        }

        private void closeSessionToolStripMenuItem_Click(object sender, EventArgs e) {
            this.Close();
        }

        /// <summary>
        /// Asks to save only when the session changed; Cancel, or a save that fails, keeps the form
        /// open. Discarding or saving also kills gnuplot windows and resets the parent status. The
        /// tool strip merge is undone in every case.
        /// </summary>
        private void sessionForm_Closing(object sender, CancelEventArgs e) {
            if (mbSessionChanged) {
                DialogResult mRslt = MessageBox.Show("Save changes to session?", "Session Changed", MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question);
                if (mRslt == DialogResult.Cancel || (mRslt == DialogResult.Yes && !saveSession())) {
                    e.Cancel = true;
                } else {
                    mainForm.miMdiKidCount--;
                    cleanUpGNU();
                    mMainTStripStatusLabel.ForeColor = Color.Black;
                    mMainTStripStatusLabel.Text = "Ready";
                    mParentForm.Refresh();
                    e.Cancel = false;
                }
            }
            ToolStripManager.RevertMerge(mParentForm.toolStrip1);
        }

        /// <summary>
        /// Looks up every running process named wgnupl32, asks it to close its main window, kills
        /// it and releases the handle. It always returns true.
        /// </summary>
        private bool cleanUpGNU() {
            // clean up gnuplot
            Process[] ps = Process.GetProcessesByName("wgnupl32");
            for (int i = 0, imax = ps.GetLength(0); i < imax; i++) {
                if (ps[i] != null){
                    if (!ps[i].HasExited) {
                        ps[i].CloseMainWindow();
                        ps[i].Kill();
                        ps[i].Close();
                    }
                }
            }
            return true;
        }
        #endregion

        #region option file TOD stuffs
        /// <summary>
        /// Opens the option editor for the clicked row: read-only and modeless for view, modal for
        /// create and edit. After a save it stores the new option path, remembers its folder and
        /// refreshes Endpoint texts. Returns the editor's InitVariables result.
        /// </summary>
        private bool doOptionFile(eToDo toDo) {
            bool bReturn = false;
            string sType;
            string sMsg = ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["setCol"].Value.ToString();
            // cancel creation if no selection made...
            if ((sMsg == null || string.IsNullOrEmpty(sMsg)) && toDo != eToDo.create)
                return bReturn;
            CRunParams runParams = new CRunParams(toDo,
                ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["modelNameCol"].Value.ToString(),
                ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["groupCol"].Value.ToString(),
                ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["datFullPathCol"].Value.ToString(),
                ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["setFullPathCol"].Value.ToString(), null);
            runParams.Caption = this.Text;
            optionBaseFrm optFrm = null;
            // The editor type follows the current row's model name: optionFrm for names containing
            // ToxicoDiffusion or Exponential, optionsFrm for the rest.
            sType = ssnDGridView["modelNameCol", ssnDGridView.CurrentRow.Index].Value.ToString();
            if (sType.Contains("ToxicoDiffusion") || sType.Contains("Exponential"))
                optFrm = new optionFrm((mainForm)this.MdiParent, ref runParams);
            else
                optFrm = new optionsFrm((mainForm)this.MdiParent, ref runParams, null);

            if (toDo == eToDo.view) {
                optFrm.bReadOnly = true;
                mMainTStripStatusLabel.Text = "Viewing ... " + sMsg;
                bReturn = optFrm.InitVariables(true);
                optFrm.Show();
            } else {
                // Every row with both a data path and an option path is passed to the editor as a
                // CsessionItem.
                List<CsessionItem> colSessionData = new List<CsessionItem>();
                CsessionItem aSsnItem = null;
                for (int rwNdx = 0; rwNdx < this.ssnDGridView.RowCount; rwNdx++)
                {
                    if (!string.IsNullOrEmpty(ssnDGridView.Rows[rwNdx].Cells["datFullPathCol"].Value.ToString()) &&
                        !string.IsNullOrEmpty(ssnDGridView.Rows[rwNdx].Cells["setFullPathCol"].Value.ToString()))
                    {
                        aSsnItem = new CsessionItem(
                            ssnDGridView.Rows[rwNdx].Cells["groupCol"].Value.ToString(),
                            ssnDGridView.Rows[rwNdx].Cells["modelNameCol"].Value.ToString(),
                            ssnDGridView.Rows[rwNdx].Cells["datFullPathCol"].Value.ToString(),
                            ssnDGridView.Rows[rwNdx].Cells["setFullPathCol"].Value.ToString());
                        colSessionData.Add(aSsnItem);
                    }
                }
                optFrm.SessionItems = colSessionData;
                // Keeps the clicked cell current while the modal editor is open.
                ssnDGridView.CurrentCell = mrClickedCell;

                if (toDo == eToDo.create){
                    mMainTStripStatusLabel.Text = "New option file...";
                    bReturn = optFrm.InitVariables(false);
                } else{
                    mMainTStripStatusLabel.Text = "Editing ... " + sMsg;
                    bReturn = optFrm.InitVariables(true);
                }
                string sPath = "";
                optFrm.StartPosition = FormStartPosition.CenterScreen;
                optFrm.ShowDialog();
                // Upper-casing the old name makes the SETTING.XML and SETTINGL.XML test below
                // ignore case.
                sMsg = sMsg.ToUpper();
                sPath = sMsg.ToUpper();
                if (toDo == eToDo.create) {
                    if (optFrm.LastAct == eLastAct.saved || optFrm.LastAct == eLastAct.savedChgCol) {
                        // not previewing
                        if (!string.IsNullOrEmpty(optFrm.SettingFile) && !(sPath.Contains("SETTING.XML") | sPath.Contains("SETTINGL.XML"))) {
                            mMainTStripStatusLabel.Text = "New option file created and saved.";
                            ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["setFullPathCol"].Value = optFrm.SettingFile;
                            ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["setCol"].Value = Path.GetFileName(optFrm.SettingFile);
                        }
                    } else {
                        mMainTStripStatusLabel.ForeColor = Color.Red;
                        mMainTStripStatusLabel.Text = "New option file creation aborted by user.";
                    }
                } else if (optFrm.LastAct == eLastAct.saved || optFrm.LastAct == eLastAct.savedChgCol) {
                    ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["setFullPathCol"].Value = optFrm.SettingFile;
                    ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["setCol"].Value = Path.GetFileName(optFrm.SettingFile);
                }
                // When the row's option file now exists, a saved file's folder is remembered, and
                // the Endpoint is re-read for this row.
                if (File.Exists(ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["setFullPathCol"].Value.ToString())) {
                    if (optFrm.LastAct == eLastAct.saved || optFrm.LastAct == eLastAct.savedChgCol) {
                        if (!string.IsNullOrEmpty(optFrm.SettingFile) && File.Exists(optFrm.SettingFile))
                            CMiscellaneous.setPath4Type(eFileTypes.optFile, Path.GetDirectoryName(optFrm.SettingFile));
                    }

                    CRemember mRem = new CRemember();
                    if (mRem.readOption(ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["modelNameCol"].Value.ToString(),
                        ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["setFullPathCol"].Value.ToString(),
                        ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["datFullPathCol"].Value.ToString()) > 0) {
                        ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["endCol"].Value = mRem.getLastValidNameValue("Value");
                    }
                }

                // savedChgCol also re-reads the Endpoint of every row whose model, option path and
                // data path are not all equal to the clicked row's.
                if (optFrm.LastAct == eLastAct.savedChgCol) {
                    CRemember mRem = null;
                    for (int n = 0; n < ssnDGridView.RowCount; n++) {
                        if (!((ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["modelNameCol"].Value.ToString() == ssnDGridView.Rows[n].Cells["modelNameCol"].Value.ToString()) && (ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["setFullPathCol"].Value.ToString() == ssnDGridView.Rows[n].Cells["setFullPathCol"].Value.ToString()) && (ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["datFullPathCol"].Value.ToString() == ssnDGridView.Rows[n].Cells["datFullPathCol"].Value.ToString()))) {
                            mRem = new CRemember();
                            if (mRem.readOption(ssnDGridView.Rows[n].Cells["modelNameCol"].Value.ToString(), ssnDGridView.Rows[n].Cells["setFullPathCol"].Value.ToString(),
                                ssnDGridView.Rows[n].Cells["datFullPathCol"].Value.ToString()) > 0) {
                                ssnDGridView.Rows[n].Cells["endCol"].Value = mRem.getLastValidNameValue("Value");
                            }
                        }
                    }
                }

                // The modal editor is closed here once its results have been copied into the grid.
                if (optFrm != null)
                    optFrm.Close();
            }

            return bReturn;
        }
        #endregion

        #region context menu stuffs
        private void newSetFileToolStripMenuItem_Click(object sender, EventArgs e) {
            doOptionFile(eToDo.create);
        }

        private void editSetFileToolStripMenuItem_Click(object sender, EventArgs e) {
            doOptionFile(eToDo.edit);
        }

        private void showSetFileToolStripMenuItem_Click(object sender, EventArgs e) {
            doOptionFile(eToDo.view);
        }

        /// <summary>
        /// Picks an existing .opt file; findFile puts it in the option columns because the clicked
        /// cell is in the option column.
        /// </summary>
        private void setFileToToolStripMenuItem_Click(object sender, EventArgs e) {
            if (mrClickedCell != null) {
                OpenFileDialog OFDlg = new OpenFileDialog();
                OFDlg.Filter = "Set File(*.opt)|*.opt";
                OFDlg.InitialDirectory = CMiscellaneous.getPath4Type(eFileTypes.optFile);
                findFile(OFDlg);
            }
        }

        /// <summary>
        /// With bDoesExist true, checks that the row's data and option files exist on disk; with
        /// false, asks before replacing a non-empty clicked cell. Returns false when no cell is
        /// clicked, the user declines, or a file is missing.
        /// </summary>
        private bool checkDataSet(bool bDoesExist) {
            bool bReturn = false;
            if (mrClickedCell != null) {
                mMainTStripStatusLabel.ForeColor = Color.Black;
                StringBuilder sbErr = new StringBuilder();
                if (!bDoesExist && mrClickedCell.Value == null)
                    mrClickedCell.Value = "";
                if (!string.IsNullOrEmpty(mrClickedCell.Value.ToString()) && !bDoesExist && (MessageBox.Show(string.Format("Replace {0}?", mrClickedCell.Value.ToString()),
                    "Option File", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)) {
                    mMainTStripStatusLabel.Text = "Option file processing cancelled by user.";
                    return false;
                }
                if (bDoesExist) {
                    if (!File.Exists(ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["datFullPathCol"].Value.ToString()))
                        sbErr.Append(string.Format("Could not open {0}, it does not exist.\n", ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["dataCol"].Value.ToString()));
                    if (!File.Exists(ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["setFullPathCol"].Value.ToString()))
                        sbErr.Append(string.Format("Could not open {0}, it does not exist.\n", ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["setFullPathCol"].Value.ToString()));
                }
                if (sbErr.Length > 0) {
                    mMainTStripStatusLabel.ForeColor = Color.Red;
                    mMainTStripStatusLabel.Text = "Option file process...aborted!";
                    sbErr.Insert(0, "Option file processing aborted due to the following:\n\n");
                    MessageBox.Show(sbErr.ToString(), "Option File Processing", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                bReturn = true;
            }
            return bReturn;
        }

        /// <summary>
        /// Writes and shows the model input (d) file for the clicked row, on the UI thread, without
        /// running the model; rows with any null key cell are skipped.
        /// </summary>
        private void showdFileToolStripMenuItem1_Click(object sender, EventArgs e) {
            if (checkDataSet(true)) {
                int rwNdx = mrClickedCell.RowIndex;
                if (ssnDGridView.Rows[rwNdx].Cells["modelNameCol"].Value == null ||
                    ssnDGridView.Rows[rwNdx].Cells["datFullPathCol"].Value == null ||
                    ssnDGridView.Rows[rwNdx].Cells["setFullPathCol"].Value == null ||
                    ssnDGridView.Rows[rwNdx].Cells["runCol"].Value == null)
                    return;
                // doProcessRow stops after the (d) file while this is set; it is cleared again
                // straight after the call.
                bShowDFile = true;
                doProcessRow(rwNdx);
                bShowDFile = false;
            }
        }

        /// <summary>
        /// Asks where to save the row's out file. The dialog starts in the data file's folder, or
        /// the remembered data folder when the row has none. The chosen path fills the out columns
        /// and becomes the remembered folder for out and plt files.
        /// </summary>
        private void setOutFileToToolStripMenuItem_Click(object sender, EventArgs e) {
            SaveFileDialog sfDialog = new SaveFileDialog();
            sfDialog.OverwritePrompt = true;
            sfDialog.DefaultExt = "out";
            sfDialog.Filter = "Out file (*.out)|*.out";
            sfDialog.InitialDirectory = ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["datFullPathCol"].Value.ToString();
            // The dialog opens in the data file's folder.
            if (!string.IsNullOrEmpty(sfDialog.InitialDirectory))
                sfDialog.InitialDirectory = Path.GetDirectoryName(sfDialog.InitialDirectory);
            if (string.IsNullOrEmpty(sfDialog.InitialDirectory))
                sfDialog.InitialDirectory =
                    CMiscellaneous.getPath4Type(eFileTypes.daxFile);
            if (sfDialog.ShowDialog() == DialogResult.OK) {
                if (mrClickedCell != null) {
                    ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["outFullPathCol"].Value = sfDialog.FileName;
                    ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["outCol"].Value = Path.GetFileName(sfDialog.FileName);
                    if (!string.IsNullOrEmpty(sfDialog.FileName))
                    {
                        CMiscellaneous.setPath4Type(eFileTypes.outFile, Path.GetDirectoryName(sfDialog.FileName));
                        CMiscellaneous.setPath4Type(eFileTypes.pltFile, Path.GetDirectoryName(sfDialog.FileName));
                    }
                }
            }
        }

        /// <summary>
        /// Checks every run box. Moving the current cell through the run column before CommitEdit
        /// leaves each new value committed, and the original current cell is then restored; each
        /// changed value marks the session changed.
        /// </summary>
        private void checkAllToolStripMenuItem_Click(object sender, EventArgs e) {
            int row = ssnDGridView.RowCount;
            DataGridViewCell currentCell = ssnDGridView.CurrentCell;
            DataGridViewCell aCell;
            string sTFValue = bool.TrueString;
            for (int nRow = 0; nRow < row; nRow++) {
                aCell = ssnDGridView.Rows[nRow].Cells["runCol"];
                aCell.Value = bool.Parse(sTFValue);
                ssnDGridView.CurrentCell = aCell;
            }
            ssnDGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
            ssnDGridView.Invalidate();
            ssnDGridView.CurrentCell = currentCell;
        }

        /// <summary>
        /// Same as check-all, but clears every run box.
        /// </summary>
        private void uncheckedAllToolStripMenuItem_Click(object sender, EventArgs e) {
            int row = ssnDGridView.RowCount;
            DataGridViewCell currentCell = ssnDGridView.CurrentCell;
            DataGridViewCell aCell;
            string sTFValue = bool.FalseString;
            for (int nRow = 0; nRow < row; nRow++) {
                aCell = ssnDGridView.Rows[nRow].Cells["runCol"];
                aCell.Value = bool.Parse(sTFValue);
                ssnDGridView.CurrentCell = aCell;
            }
            ssnDGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
            ssnDGridView.Invalidate();
            ssnDGridView.CurrentCell = currentCell;
        }
        #endregion
        #region data stuffs

        /// <summary>
        /// Creates a new data file in a modal DataForm. Only a file saved under a name other than
        /// UntitledData.dax is stored, as the row's full data path with the file name shown in the
        /// current cell.
        /// </summary>
        private void newDataToolStripMenuItem_Click(object sender, EventArgs e) {
            DataForm dForm = new DataForm("UntitledData.dax", mParentForm);
            if (dForm.InitVariables(true)) {
                dForm.ShowDialog();
                if (!string.IsNullOrEmpty(dForm.sDataFile) && 
                    !dForm.sDataFile.ToLower().Contains("untitleddata.dax")) {
                    ssnDGridView.Rows[ssnDGridView.CurrentCell.RowIndex].Cells["datFullPathCol"].Value = dForm.sDataFile;
                    ssnDGridView.CurrentCell.Value = Path.GetFileName(dForm.sDataFile);
                }
            }
            if (dForm != null)
                dForm.Close();
        }

        /// <summary>
        /// Opens the row's data file read-only; an empty name warns, and a missing file is skipped
        /// without a message.
        /// </summary>
        private void showDataToolStripMenuItem_Click(object sender, EventArgs e) {
            if (mrClickedCell != null) {
                if (string.IsNullOrEmpty(mrClickedCell.Value.ToString())) {
                    MessageBox.Show("Could not load empty file name.", "Missing data");
                    return;
                }
                StringBuilder sbPath = new StringBuilder();
                sbPath.Append(ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["datFullPathCol"].Value);
                if (File.Exists(sbPath.ToString())) {
                    DataForm dForm = new DataForm(sbPath.ToString(), mParentForm);
                    dForm.bReadOnly = true;
                    if (dForm.InitVariables(false)) {
                        dForm.Text = "Dataset - " + sbPath.ToString();
                        dForm.Show();
                    }
                }
            }
        }

        /// <summary>
        /// Picks a .dax file through findFile, then re-reads the Endpoint because
        /// CRemember.readOption takes the new data path.
        /// </summary>
        private void setDataToToolStripMenuItem_Click(object sender, EventArgs e) {
            if (mrClickedCell != null) {
                OpenFileDialog OFDlg = new OpenFileDialog();
                OFDlg.Filter = "Data File(*.dax)|*.dax";
                OFDlg.InitialDirectory = CMiscellaneous.getPath4Type(eFileTypes.daxFile);
                findFile(OFDlg);
                if (File.Exists(ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["setFullPathCol"].Value.ToString())) {
                    CRemember mRem = new CRemember();
                    if (mRem.readOption(ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["modelNameCol"].Value.ToString(),
                        ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["setFullPathCol"].Value.ToString(),
                        ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["datFullPathCol"].Value.ToString()) > 0) {
                        ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["endCol"].Value = mRem.getLastValidNameValue("Value");
                    }
                }
            }
        }
        #endregion

        #region GUI stuffs
        /// <summary>
        /// Stores a chosen file by the clicked cell's column. In the option column it fills the
        /// option path, refreshes the Endpoint and remembers the option folder; in any other column
        /// it fills the data path and remembers the data folder. The clicked cell shows the bare
        /// file name either way.
        /// </summary>
        private void findFile(OpenFileDialog OFDlg) {
            if (OFDlg.ShowDialog() == DialogResult.OK) {
                FileInfo fInfo = new FileInfo(OFDlg.FileName);
                if (fInfo.Exists) {
                    if (mrClickedCell.ColumnIndex == (int)SsnDataNdx.setCol) {
                        ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["setFullPathCol"].Value = OFDlg.FileName;
                        if (File.Exists(ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["setFullPathCol"].Value.ToString())) {
                            CRemember mRem = new CRemember();
                            if (mRem.readOption(ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["modelNameCol"].Value.ToString(),
                                ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["setFullPathCol"].Value.ToString(),
                                ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["datFullPathCol"].Value.ToString()) > 0) {
                                ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["endCol"].Value = mRem.getLastValidNameValue("Value");
                            }
                            CMiscellaneous.setPath4Type(eFileTypes.optFile, Path.GetDirectoryName(OFDlg.FileName));
                        }
                    } else {
                        ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["datFullPathCol"].Value = OFDlg.FileName;
                        CMiscellaneous.setPath4Type(eFileTypes.daxFile, Path.GetDirectoryName(OFDlg.FileName));
                    }
                    mrClickedCell.Value = Path.GetFileName(OFDlg.FileName);
                }
            }
        }

        /// <summary>
        /// Inserts a blank Dichotomous row at the clicked row's index, so the clicked row moves
        /// down one. Headers are renumbered from one above the current row to the end, and the
        /// current cell moves to the new row in the same column.
        /// </summary>
        private void insertRowToolStripMenuItem_Click(object sender, EventArgs e) {
            if (mrClickedCell != null) {
                Object[] Row = newRun(mrClickedCell.RowIndex);
                bPasting = true;
                ssnDGridView.Rows.Insert(mrClickedCell.RowIndex, Row);
                bPasting = false;
                ssnDGridView.Refresh();
                StringBuilder sb = new StringBuilder("");
                int pCell = ssnDGridView.CurrentCell.RowIndex - 1;
                for (int j = ssnDGridView.CurrentCell.RowIndex - 1; j < ssnDGridView.Rows.Count; j++) {
                    sb.Remove(0, sb.Length);
                    sb.Append((j + 1));
                    ssnDGridView.Rows[j].HeaderCell.Value = sb.ToString();
                }
                ssnDGridView.CurrentCell = ssnDGridView.Rows[pCell].Cells[mrClickedCell.ColumnIndex];
            }

        }

        /// <summary>
        /// Text before the first space picks the mode: a number adds that many blank rows ("10
        /// Rows" gives 10), and anything else is a group name after "All " ("All Continuous" gives
        /// "Continuous"), which adds one row per model in that group.
        /// </summary>
        private void addRowsToolStripMenuItem_Click(object sender, EventArgs e) {
            string sCount = (string)rowToolStripComboBox.SelectedItem;
            StringBuilder sbSelectedText = new StringBuilder(sCount);
            sCount = sCount.Substring(0, sCount.IndexOf(" "));
            if (Char.IsNumber(sCount, 0)) {
                // digit + space + Rows
                int n = int.Parse(sCount);
                addNewRecord(n);
            } else {
                // String + space + Rows
                sCount = sbSelectedText.Remove(0, sCount.Length + 1).ToString();
                addNewRecord(sCount);
            }
            ssnDGridView.Refresh();
        }

        /// <summary>
        /// Removes the current row unless it is the last one left, renumbers every header from 1
        /// and moves the current cell to the row above, or to row 0.
        /// </summary>
        private void deleteRowToolStripMenuItem_Click(object sender, EventArgs e) {
            if (mrClickedCell != null) {
                if (ssnDGridView.RowCount > 1) {
                    StringBuilder sbNumber = new StringBuilder("");
                    int currentRow = ssnDGridView.CurrentCell.RowIndex - 1 < 0 ? 0 :
                        ssnDGridView.CurrentCell.RowIndex - 1;
                    DataGridViewRow dRow = ssnDGridView.Rows[ssnDGridView.CurrentCell.RowIndex];
                    ssnDGridView.Rows.Remove(dRow);
                    for (int r = 0; r < ssnDGridView.Rows.Count; r++) {
                        sbNumber.Remove(0, sbNumber.Length);
                        sbNumber.Append(r + 1);
                        ssnDGridView.Rows[r].HeaderCell.Value = sbNumber.ToString();
                    }
                    ssnDGridView.CurrentCell = ssnDGridView.Rows[currentRow].Cells[0];
                    ssnDGridView.Invalidate();
                    mMainTStripStatusLabel.ForeColor = Color.Black;
                    mMainTStripStatusLabel.Text = string.Format("Row {0} was deleted.", ssnDGridView.CurrentCell.RowIndex);
                }
            }
        }
        #endregion

        #region session grid stuffs
        /// <summary>
        /// Blank row: Dichotomous group with its first model, unchecked run, and empty strings
        /// rather than nulls in the file columns, so later ToString calls on them succeed. r is
        /// stored as the hidden id.
        /// </summary>
        private Object[] newRun(int r) {
            Object[] Row = new Object[ssnDGridView.Columns.Count];
            Row[(int)SsnDataNdx.groupCol] = "Dichotomous";
            Row[(int)SsnDataNdx.modelNameCol] = maDichotomous[0];
            Row[(int)SsnDataNdx.dataCol] = "";
            Row[(int)SsnDataNdx.runCol] = bool.FalseString;
            Row[(int)SsnDataNdx.setCol] = "";
            Row[(int)SsnDataNdx.endCol] = "";
            Row[(int)SsnDataNdx.outCol] = "";
            Row[(int)SsnDataNdx.outFullPathCol] = "";
            Row[(int)SsnDataNdx.idCol] = r;
            Row[(int)SsnDataNdx.datFullPathCol] = "";
            Row[(int)SsnDataNdx.setFullPathCol] = "";
            return Row;
        }

        /// <summary>
        /// Appends nRec blank rows and numbers them after the existing ones; with 3 rows, adding 5
        /// gives headers 4 to 8, and the current cell goes to index 7. Ids restart at 0 on every
        /// call.
        /// </summary>
        private int addNewRecord(int nRec) {
            DataGridViewRowCollection ssnRows = ssnDGridView.Rows;
            int nCurrRecCount = ssnDGridView.RowCount;
            for (int i = 0; i < nRec; i++) {
                Object[] Row = newRun(i);
                bPasting = true;
                ssnRows.Add(Row);
                bPasting = false;
            }
            StringBuilder sb = new StringBuilder("");
            for (int r = nCurrRecCount; r < nCurrRecCount + nRec; r++) {
                sb.Remove(0, sb.Length);
                sb.Append(r + 1);
                ssnDGridView.Rows[r].HeaderCell.Value = sb.ToString();
            }
            ssnDGridView.CurrentCell = ssnDGridView.Rows[nCurrRecCount + nRec - 1].Cells[0];
            ssnDGridView.Invalidate();
            return nRec;
        }

        /// <summary>
        /// Adds one row per model of the group. When the grid holds a single row, that row is
        /// reused: one row fewer is added (n--, x = 1) and filling starts at row 0, so the old row
        /// is overwritten whatever it held. Otherwise n rows are added after the existing ones.
        /// Returns n.
        /// </summary>
        private int addNewRecord(string sGroup) {
            DataGridViewRow aRow = ssnDGridView.CurrentRow;
            StringBuilder sbNumber = new StringBuilder("");
            string sType;
            // Modelname on selected row
            if (aRow != null) {
                sType = aRow.Cells["modelNameCol"].Value.ToString();
            }
            int n = 0;
            switch (sGroup) {
                case "Continuous":
                    n = maContinuous.Length;
                    sbNumber.Append(maContinuous[0]);
                    break;
                case "Dichotomous":
                    n = maDichotomous.Length;
                    sbNumber.Append(maDichotomous[0]);
                    break;
                case "Dichotomous_Alternative":
                    // "-Slope" entries are skipped below, so they get no row.
                    n = maDichotomousBeta.Count(o => !o.ToString().Contains("-Slope"));
                    sbNumber.Append(maDichotomousBeta[0]);
                    break;
                default:
                    n = maNested.Length;
                    sbNumber.Append(maNested[0]);
                    break;
            }
            int j = 0;
            int x = 0;
            n--;

            DataGridViewRowCollection ssnRows = ssnDGridView.Rows;
            int nCurrRecCount = ssnDGridView.RowCount;
            // Single-row grid: nCurrRecCount drops to 0 so filling starts at row 0, and x adds
            // that reused row back into the fill range.
            if (nCurrRecCount == 1) {
                nCurrRecCount--;
                x = 1;
            } else {
                n++;
            }
            for (int i = 0; i < n; i++) {
                Object[] Row = newRun(i);
                bPasting = true;
                ssnRows.Add(Row);
                bPasting = false;
            }
            for (int r = nCurrRecCount; r < nCurrRecCount + n + x; j++, r++) {
                sbNumber.Remove(0, sbNumber.Length);
                sbNumber.Append(r + 1);
                ssnDGridView.Rows[r].HeaderCell.Value = sbNumber.ToString();
                // The group is written before the model name because
                // dataGridView1_CellValueChanged replaces the model name with the group's default;
                // the name written next overrides it.
                ssnDGridView.Rows[r].Cells["groupCol"].Value = sGroup;
                switch (sGroup) {
                    case "Continuous":
                        ssnDGridView.Rows[r].Cells["modelNameCol"].Value = maContinuous[j];
                        break;
                    case "Dichotomous":
                        ssnDGridView.Rows[r].Cells["modelNameCol"].Value = maDichotomous[j];
                        break;
                    case "Dichotomous_Alternative":
                        // One "-Slope" entry is stepped over before reading; entries [A, A-Slope,
                        // B] fill two rows with A and B.
                        if (j < maDichotomousBeta.Length)
                            if (maDichotomousBeta[j].ToString().Contains("-Slope"))
                                j++;
                        // Logistic and Multistage appear in the grid as "Logistic-BgResponse" and
                        // "Multistage-BgDose"; other names are used as they are.
                        if (maDichotomousBeta[j].ToString() == "Logistic")
                            ssnDGridView.Rows[r].Cells["modelNameCol"].Value = "Logistic-BgResponse";
                        else if (maDichotomousBeta[j].ToString() == "Multistage")
                            ssnDGridView.Rows[r].Cells["modelNameCol"].Value = "Multistage-BgDose";
                        else
                            ssnDGridView.Rows[r].Cells["modelNameCol"].Value = maDichotomousBeta[j];
                        break;
                    default:
                        ssnDGridView.Rows[r].Cells["modelNameCol"].Value = maNested[j];
                        break;
                }
            }
            // The current cell goes to the first column of the last row filled.
            ssnDGridView.CurrentCell = ssnDGridView.Rows[nCurrRecCount + n - 1 + x].Cells[0];
            ssnDGridView.Invalidate();
            return n;
        }
        #endregion

        #region key event settings
        /// <summary>
        /// True when Shift alone was held at the last key down in the grid; dataGridView1_MouseDown
        /// uses it for a range selection and clears it once a range is made.
        /// </summary>
        private bool bShiftKeyPressed = false;
        /// <summary>
        /// Row repainted when the current cell moves off it; dataGridView1_CurrentCellChanged
        /// stores -1 when there is no current cell.
        /// </summary>
        private int oldRowIndex;
        // Also set while rows are added: Mono raises CellValueChanged for the values of a new row,
        // .NET does not.
        private bool bPasting = false;

        /// <summary>
        /// Shows or hides the parent's Caps Lock and Num Lock indicators to match the key state
        /// after either key is released.
        /// </summary>
        private void onKeyUp(object sender, KeyEventArgs e) {
            ToolStripStatusLabel aLabel;
            if (e.KeyCode == Keys.Capital) {
                aLabel = (ToolStripStatusLabel)mParentForm.statusStrip1.Items["capsLockToolStripStatusLabel"];
                aLabel.Visible = Control.IsKeyLocked(Keys.Capital);
            }
            if (e.KeyCode == Keys.NumLock) {
                aLabel = (ToolStripStatusLabel)mParentForm.statusStrip1.Items["numLockToolStripStatusLabel"];
                aLabel.Visible = Control.IsKeyLocked(Keys.NumLock);
            }
        }
        #endregion

        #region initialization methods
        /// <summary>
        /// Fills the group drop-down with every group except Conc_x_Time, then loads the model name
        /// list of each of the four groups used for new rows.
        /// </summary>
        private void InitObjects() {
            #region groupCol stuffs
            Object[] aGrpArr = CMiscellaneous.getObjectArrFromModels("Group", "");
            for (int i=0; i< aGrpArr.Length; i++)
                if (!aGrpArr[i].ToString().Equals("Conc_x_Time"))
                    groupCol.Items.Add(aGrpArr[i]);
            groupCol.MaxDropDownItems = 5;
            groupCol.DropDownWidth = 60;
            #endregion
            maDichotomous = CMiscellaneous.getObjectArrFromModels("Dichotomous", "");
            maDichotomousBeta = CMiscellaneous.getObjectArrFromModels("Dichotomous_Alternative", "");
            maContinuous = CMiscellaneous.getObjectArrFromModels("Continuous", "");
            maNested = CMiscellaneous.getObjectArrFromModels("Nested_Dichotomous", "");
        }

        /// <summary>
        /// Default model for a group: the group's first model, or its second model when the first
        /// one's name contains "Exponential".
        /// </summary>
        private Object getModelNameObject(string sGroupName) {
            if (CMiscellaneous.getModel(sGroupName, 0).Contains("Exponential"))
                return CMiscellaneous.getModel(sGroupName, 1);
            else
                return CMiscellaneous.getModel(sGroupName, 0);
        }
        #endregion

        #region dgv selection methods
        /// <summary>
        /// Selects the inclusive rectangle between two cells, in whichever direction they lie, and
        /// returns its cell count; cells (row 1, col 4) and (row 3, col 2) select rows 1 to 3 and
        /// columns 2 to 4, nine cells.
        /// </summary>
        private int doSelection(DataGridViewCell pCell, DataGridViewCell cCell) {
            int nSelectedCount = 0;
            int RowA = pCell.RowIndex;
            int RowB = cCell.RowIndex;
            int ColA = pCell.ColumnIndex;
            int ColB = cCell.ColumnIndex;
            ssnDGridView.ClearSelection();
            int rLBound = RowA <= RowB ? RowA : RowB;
            int cLBound = ColA <= ColB ? ColA : ColB;
            while (RowA <= RowB ? rLBound <= RowB : rLBound <= RowA) {
                cLBound = ColA <= ColB ? ColA : ColB;
                while (ColA <= ColB ? cLBound <= ColB : cLBound <= ColA) {
                    ssnDGridView.Rows[rLBound].Cells[cLBound].Selected = true;
                    nSelectedCount++;
                    cLBound++;
                }
                rLBound++;
            }
            return nSelectedCount;
        }
        #endregion

        #region form event stuffs

        /// <summary>
        /// Also wired to SizeChanged. The height change, divided by 26 as integers, is added to the
        /// font size, which is then kept between 9 and 16; growing 60 pixels adds 2. Column widths
        /// are then shared out by mafFillWeight, each at least its MinimumWidth.
        /// </summary>
        private void sessionForm_ResizeEnd(object sender, EventArgs e) {
            #region set font size
            Size aSize = this.Size;
            int nHeightDiff = aSize.Height, nWidthDiff = 0;
            float fPrevFontSize = mfFontSize;
            nHeightDiff = nHeightDiff - mnFormHeight;
            // check accordingly for font size.
            if (nHeightDiff != 0)
                fPrevFontSize = nHeightDiff / 26;   // ssn window elements affects this number
            else fPrevFontSize = 0f;
            this.mfFontSize += fPrevFontSize;
            if (mfFontSize > 16)
                mfFontSize = 16;
            else if (mfFontSize < 9)
                mfFontSize = 9;
            #endregion
            int i = 0, nRightBound = 0;
            mnFormHeight = this.Size.Height;
            mnFormWidth = this.Size.Width;
            float fTotalFillWt = 0;
            for (i = 0; i < mafFillWeight.Length; i++)
                fTotalFillWt += mafFillWeight[i];
            for (i = 0; i < mafFillWeight.Length; i++) {
                DataGridViewColumn aKid = ssnDGridView.Columns[i];
                // Each column's share is its weight over 807 of the grid width minus 43, never
                // below MinimumWidth; grid width 450 gives the run column 40/807*407, about 20,
                // raised to the column's MinimumWidth.
                aKid.Width = Math.Max(aKid.MinimumWidth, (int)((mafFillWeight[i] / fTotalFillWt) * (ssnDGridView.Width - 43)));
                if (i == ssnDGridView.ColumnCount - 4) {
                    aKid = ssnDGridView.Columns[i + 1];
                    aKid.Width = Math.Max(aKid.MinimumWidth, ssnDGridView.Width - 43 - nRightBound);
                    break;
                }
                nRightBound = nRightBound + aKid.Width;
            }
            ssnDGridView.Refresh();
        }

        private void statusBarToolStripMenuItem_Click(object sender, EventArgs e) {
            // Mirrors the parent's status bar menu check on this form's status strip.
            statusStrip2.Visible = mParentForm.statusBarToolStripMenuItem.Checked;
        }

        private void sessionForm_Activated(object sender, EventArgs e) {
            ssnDGridView.Focus();
        }
        #endregion

        #region printing stuffs
        /// <summary>
        /// Runs once per print job. It resets the row counter and measures, for the visible text
        /// columns, the longest trimmed value in characters. The run column is fixed at 5, and one
        /// is added to every width.
        /// </summary>
        private void printDocument1_BeginPrint(object sender, System.Drawing.Printing.PrintEventArgs e) {
            micheckPrint = 0;
            pageSetupDialog1.PageSettings.Landscape = true;
            pFont = new Font("Arial", 10);
            pObject = new Object[7];
            pObjLen = new float[7] { 0, 0, 0, 0, 0, 0, 0 };
            string sColInfo = null;
            for (int row = 0; row < ssnDGridView.Rows.Count; row++) {
                DataGridViewCell cell = ssnDGridView.Rows[row].Cells["groupCol"];
                sColInfo = cell.Value != null ? cell.Value.ToString().Trim() : "";
                pObjLen[0] = Math.Max(pObjLen[0], sColInfo.Length);
                
                cell = ssnDGridView.Rows[row].Cells["modelNameCol"];
                sColInfo = cell.Value != null ? cell.Value.ToString().Trim() : "";
                pObjLen[1] = Math.Max(pObjLen[1], sColInfo.Length);
               
                cell = ssnDGridView.Rows[row].Cells["dataCol"];
                sColInfo = cell.Value != null ? cell.Value.ToString().Trim() : "";
                pObjLen[2] = Math.Max(pObjLen[2], sColInfo.Length);

                cell = ssnDGridView.Rows[row].Cells["setCol"];
                sColInfo = cell.Value != null ? cell.Value.ToString().Trim() : "";
                pObjLen[4] = Math.Max(pObjLen[4], sColInfo.Length);

                cell = ssnDGridView.Rows[row].Cells["endCol"];
                sColInfo = cell.Value != null ? cell.Value.ToString().Trim() : "";
                pObjLen[5] = Math.Max(pObjLen[5], sColInfo.Length);

                cell = ssnDGridView.Rows[row].Cells["outCol"];
                sColInfo = cell.Value != null ? cell.Value.ToString().Trim() : "";
                pObjLen[6] = Math.Max(pObjLen[6], sColInfo.Length);

            }
            pObjLen[3] = 5; //no empty space for "Run" column...
            for(int i = 0; i< pObjLen.Length; i++){
                pObjLen[i] = pObjLen[i] + 1;
            }
        }

        /// <summary>
        /// Prints one page: the session path, the column headers, a rule of "=" and as many grid
        /// rows as fit, continuing from micheckPrint. It sets HasMorePages while rows remain.
        /// </summary>
        private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e) {
            float fltLinesPerPg = 0;
            float lx = 0;
            float ly = 0;
            int nRow = 0;
            DataGridViewCell aCell;
            float ftopMargin = e.MarginBounds.Top;
            float fleftMargin = e.MarginBounds.Left;
            string aCellValue = "";
            string sRowData = "";
            // collect max data
            for (int row = 0; row < ssnDGridView.Rows.Count; row++) {
                for (int col = 0; col < pObjLen.Length; col++) {
                    aCell = ssnDGridView.Rows[row].Cells[col];
                    if (aCell != null && aCell.Value != null)
                        aCellValue = aCellValue + ssnDGridView.Rows[row].Cells[col].Value.ToString().Trim();
                    else 
                        aCellValue = aCellValue ?? "";
                    if (aCellValue.Length > sRowData.Length) {
                        sRowData = aCellValue;
                    }
                }
                
            }
            // scale the column length to the print font, once, on the first page
            float maxLength = e.Graphics.MeasureString(sRowData, pFont, sRowData.Length * 10, new StringFormat()).Width;
            // Average width of one character of sRowData in pFont. On the first page, each
            // character count in pObjLen is multiplied by it, so 12 characters at 7 units each
            // give a column 84 units wide.
            float spaceChars = maxLength / (sRowData.Length);
            if (micheckPrint == 0)
                for (int i = 0; i < pObjLen.Length; i++)
                    pObjLen[i] = pObjLen[i] * spaceChars;
            // get page boundary
            fltLinesPerPg = e.MarginBounds.Height / pFont.GetHeight(e.Graphics);
            // Four lines are held back for the path line, the blank gap, the header line and the
            // rule line.
            fltLinesPerPg = fltLinesPerPg - 4;
            ly = ftopMargin;
            lx = fleftMargin;
            // print header: file location
            aCellValue = msSsnFilePath;
            e.Graphics.DrawString(aCellValue, pFont, Brushes.Black, lx, ly, new StringFormat());
            ly = ftopMargin + 2 * pFont.GetHeight(e.Graphics); // note: gap between filenam and header column name is 2
            for (int i = 0; i < pObjLen.Length; i++) {
                if (i == 0)
                    lx = fleftMargin;
                else
                    lx = lx + pObjLen[i - 1] + 4; // note space index slack is dropped
                aCellValue = ssnDGridView.Columns[i].HeaderText;
                if (i > 5)
                    aCellValue = ssnDGridView.Columns[6].HeaderText;
                e.Graphics.DrawString(aCellValue, pFont, Brushes.Black, lx, ly, new StringFormat());
            }
            lx = fleftMargin;
            ly = ly + pFont.GetHeight(e.Graphics);
            aCellValue = "==========";
            float charLen = e.Graphics.MeasureString(aCellValue, pFont, aCellValue.Length, new StringFormat()).Width;
            aCellValue = "=";
            // Draws "=" repeatedly, stepping by the measured width of the ten-character rule,
            // until the right margin.
            while (lx < e.MarginBounds.Right) {
                e.Graphics.DrawString(aCellValue, pFont, Brushes.Black, lx, ly, new StringFormat());
                lx = lx + charLen;
            }
            int nCount = 4; // counter
            while (nCount < fltLinesPerPg && micheckPrint < ssnDGridView.Rows.Count) {
                ly = ftopMargin + nCount * pFont.GetHeight(e.Graphics);
                // Prints the first Columns.Count - 3 columns, eight of the eleven built in
                // createSessionDGV.
                for (nRow = 0; nRow < ssnDGridView.Columns.Count - 3; nRow++) {
                    if (nRow == 0)
                        lx = fleftMargin;
                    else
                        lx = lx + pObjLen[nRow - 1] + 4; // note space index slack is dropped
                    aCell = ssnDGridView.Rows[micheckPrint].Cells[nRow];
                    if (aCell != null && aCell.Value != null)
                        aCellValue = ssnDGridView.Rows[micheckPrint].Cells[nRow].Value.ToString();
                    else 
                        aCellValue = "";
                     
                    // Run cells print as True or False; the text "1" also counts as True.
                    if (ssnDGridView.Rows[micheckPrint].Cells[nRow].ValueType.FullName == "System.Boolean")
                        aCellValue = (aCellValue == "1" || aCellValue == bool.TrueString) ? "True" : "False";

                    e.Graphics.DrawString(aCellValue, pFont, Brushes.Black, lx, ly, new StringFormat());
                }
                nCount++;
                micheckPrint++;
            }
            if (micheckPrint < ssnDGridView.Rows.Count)
                e.HasMorePages = true;
            else
                e.HasMorePages = false;
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e) {
            printDialog1.Document = printDocument1;
            DialogResult dlgRslt = printDialog1.ShowDialog();
            if (dlgRslt == DialogResult.OK) {
                printDocument1.Print();
            }
        }

        private void printSetupToolStripMenuItem_Click(object sender, EventArgs e) {
            pageSetupDialog1.ShowNetwork = false;
            pageSetupDialog1.ShowDialog();
        }

        private void printPreviewToolStripMenuItem_Click(object sender, EventArgs e) {
            printPreviewDialog1.Document = printDocument1;
            printPreviewDialog1.UseAntiAlias = true;
            printPreviewDialog1.ShowDialog();
        }
        #endregion

        /// <summary>
        /// Empties both the visible and the hidden out path, so the next run treats the row as
        /// having no out file.
        /// </summary>
        private void clearOutFileToolStripMenuItem_Click(object sender, EventArgs e) {
            mrClickedCell.Value = "";
            ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["outFullPathCol"].Value = "";
        }


        /// <summary>
        /// View and edit need a data name in the clicked cell; showing the (d) file also needs an
        /// option name and a model name in the row.
        /// </summary>
        private void dataContextMenuStrip_Opening(object sender, CancelEventArgs e) {
            if (mrClickedCell != null) {
                editDataToolStripMenuItem.Enabled =
                    (mrClickedCell.Value != null && !string.IsNullOrEmpty(mrClickedCell.Value.ToString()));
                viewDataFileToolStripMenuItem.Enabled = editDataToolStripMenuItem.Enabled;
                showdFileToolStripMenuItem.Enabled = editDataToolStripMenuItem.Enabled && (
                    (ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["setCol"].Value != null &&
                    !string.IsNullOrEmpty(ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["setCol"].Value.ToString())) &&
                    (ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["modelNameCol"].Value != null &&
                    !string.IsNullOrEmpty(ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["modelNameCol"].Value.ToString())));
            }
        }

        /// <summary>
        /// New and change need the row to have a model name and a data file. View, edit and the
        /// (d)-file display also need a non-empty clicked option cell.
        /// </summary>
        private void setContextMenuStrip_Opening(object sender, CancelEventArgs e) {
            DataGridViewCell aCell = ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["modelNameCol"];
            DataGridViewCell aDatCell = ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["dataCol"];
            newSetFileToolStripMenuItem.Enabled = aCell.Value != null && !string.IsNullOrEmpty(aCell.Value.ToString()) &&
                aDatCell.Value != null && !string.IsNullOrEmpty(aDatCell.Value.ToString());
            viewOptionFileToolStripMenuItem.Enabled = false;
            editSetFileToolStripMenuItem.Enabled = false;
            setFileToToolStripMenuItem.Enabled = newSetFileToolStripMenuItem.Enabled;
            showdFileToolStripMenuItem1.Enabled = false;
            if (mrClickedCell != null && mrClickedCell.Value != null) {
                editSetFileToolStripMenuItem.Enabled =
                    !string.IsNullOrEmpty(mrClickedCell.Value.ToString()) && newSetFileToolStripMenuItem.Enabled;
                viewOptionFileToolStripMenuItem.Enabled = editSetFileToolStripMenuItem.Enabled;
                showdFileToolStripMenuItem1.Enabled = editSetFileToolStripMenuItem.Enabled;
            }
        }

        /// <summary>
        /// Builds the grid and its eleven columns in a fixed order. This order is the index order
        /// that the Row arrays, the column-index switches and the SsnDataNdx casts depend on. The
        /// last four columns are hidden and hold the out path, id, data path and option path.
        /// </summary>
        private void createSessionDGV() {
            this.modelNameCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupCol = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.runCol = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.setCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.endCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.outCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.outFullPathCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.idCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.datFullPathCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.setFullPathCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();

            this.ssnDGridView = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.ssnDGridView)).BeginInit();
            // Rows are added only by code, so every row starts from newRun or from a loaded file.
            this.ssnDGridView.AllowUserToAddRows = false;
            this.ssnDGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ssnDGridView.RowHeadersWidth = 50;
            this.ssnDGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.ssnDGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.ssnDGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.groupCol,
            this.modelNameCol,
            this.dataCol,
            this.runCol,
            this.setCol,
            this.endCol,
            this.outCol,
            this.outFullPathCol,
            this.idCol,
            this.datFullPathCol,
            this.setFullPathCol});
            this.ssnDGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ssnDGridView.Location = new System.Drawing.Point(8, 8);
            this.ssnDGridView.Margin = new System.Windows.Forms.Padding(8, 8, 8, 3);
            this.ssnDGridView.Name = "ssnDGridView";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ssnDGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.ssnDGridView.RowTemplate.DefaultCellStyle.BackColor = System.Drawing.SystemColors.Window;
            this.ssnDGridView.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ssnDGridView.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            this.ssnDGridView.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.ssnDGridView.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.Window;
            this.ssnDGridView.RowTemplate.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ssnDGridView.Size = new System.Drawing.Size(837, 155);
            this.ssnDGridView.TabIndex = 1;
            // The grid's event handlers carry the clicked-cell tracking, change tracking,
            // tooltips, key state and error messages.
            this.ssnDGridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridView1_MouseDown);
            this.ssnDGridView.CellMouseMove += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView1_CellMouseMove);
            this.ssnDGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridView1_CellFormatting);
            this.ssnDGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
            this.ssnDGridView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.onKeyUp);
            this.ssnDGridView.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellEnter);
            this.ssnDGridView.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridView1_DataError);
            this.ssnDGridView.CurrentCellChanged += new System.EventHandler(this.dataGridView1_CurrentCellChanged);
            this.ssnDGridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ssnDGridView_KeyDown);

            // Cells go into editing only on a keystroke or F2; besides the group drop-down, the
            // run box is the only visible column not set read-only.
            this.ssnDGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystrokeOrF2;
            // 
            // groupCol
            // 
            this.groupCol.HeaderText = "Model Type";
            this.groupCol.MinimumWidth = 180;
            this.groupCol.Name = "groupCol";
            this.groupCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.groupCol.Width = 180;
            this.groupCol.Visible = true;
            // Group is the one drop-down column; changing it triggers the default-model logic in
            // dataGridView1_CellValueChanged.
            this.groupCol.DisplayStyle = DataGridViewComboBoxDisplayStyle.DropDownButton;
            // 
            modelNameCol.Frozen = true;
            this.modelNameCol.HeaderText = "Model Name";
            this.modelNameCol.MinimumWidth = 165;
            this.modelNameCol.Name = "modelNameCol";
            this.modelNameCol.Width = 165;
            this.modelNameCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.modelNameCol.ReadOnly = true;
            // 
            this.dataCol.HeaderText = "Data File";
            this.dataCol.Name = "dataCol";
            this.dataCol.Width = 130;
            this.dataCol.ReadOnly = true;
            this.dataCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // runCol
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            // A null run cell shows as unchecked.
            dataGridViewCellStyle4.NullValue = false;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.runCol.DefaultCellStyle = dataGridViewCellStyle4;
            this.runCol.HeaderText = "Run?";
            this.runCol.Name = "runCol";
            this.runCol.Width = 40;
            this.runCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // setCol
            // 
            this.setCol.HeaderText = "Model Option File";
            this.setCol.Name = "setCol";
            this.setCol.ReadOnly = true;
            this.setCol.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.setCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.setCol.Width = 130;
            this.setCol.ReadOnly = true;
            // 
            // endCol
            // 
            this.endCol.HeaderText = "Endpoint";
            this.endCol.Name = "endCol";
            this.endCol.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.endCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.endCol.Width = 80;
            this.endCol.ReadOnly = true;
            // 
            // outCol
            // 
            this.outCol.HeaderText = "Out File";
            this.outCol.Name = "outCol";
            this.outCol.ReadOnly = true;
            this.outCol.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.outCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.outCol.Width = 92;
            this.outCol.ReadOnly = true;
            // 
            // outFullPathCol
            // 
            this.outFullPathCol.HeaderText = "o";
            this.outFullPathCol.Name = "outFullPathCol";
            this.outFullPathCol.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.outFullPathCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // Hidden columns hold the full paths; the visible Out, Data File and Option columns
            // show only the file names.
            this.outFullPathCol.Visible = false;
            this.outFullPathCol.Width = 5;
            // 
            // idCol
            // 
            this.idCol.HeaderText = "Id";
            this.idCol.Name = "idCol";
            this.idCol.Visible = false;
            this.idCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // datFullPathCol
            // 
            this.datFullPathCol.HeaderText = "d";
            this.datFullPathCol.Name = "datFullPathCol";
            this.datFullPathCol.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.datFullPathCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.datFullPathCol.Visible = false;
            this.datFullPathCol.Width = 5;
            // 
            // setFullPathCol
            // 
            this.setFullPathCol.HeaderText = "s";
            this.setFullPathCol.Name = "setFullPathCol";
            this.setFullPathCol.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.setFullPathCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.setFullPathCol.Visible = false;
            this.setFullPathCol.Width = 5;
            // Set once every column is NotSortable: Mono checks the sort modes at once, not at EndInit.
            this.ssnDGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.ColumnHeaderSelect;
        ((System.ComponentModel.ISupportInitialize)(this.ssnDGridView)).EndInit();
        }

        /// <summary>
        /// Sets the clicked row's model name to the Name of the chosen item, which
        /// setModelContextMenuTo set to a model name. The sender's type name decides whether it is
        /// cast as a menu item or a context menu strip.
        /// </summary>
        private void modelContextMenuStrip_Click(object sender, EventArgs e) {
            Type T = sender.GetType();
            string sMsg = "";
            if (T.ToString() == "System.Windows.Forms.ToolStripMenuItem") {
                ToolStripMenuItem item = (ToolStripMenuItem)sender;
                sMsg = item.Name;
            } else {
                ContextMenuStrip item = (ContextMenuStrip)sender;
                sMsg = item.Name;
            }
            ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["modelNameCol"].Value = sMsg;
        }

        /// <summary>
        /// Rebuilds the model menu when the clicked row's group differs from msPrevModelGrp. Each
        /// attribute of the group gets a top item that selects its first model, with sub-items for
        /// any further models; sub-items whose names contain "Slope" are disabled.
        /// </summary>
        private void setModelContextMenuTo() {
            string sGroupValue =
                ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["groupCol"].Value.ToString().Trim();
            if (mrClickedCell != null && !sGroupValue.Equals(msPrevModelGrp)) {
                msPrevModelGrp = ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["groupCol"].Value.ToString().Trim();
                if (modelContextMenuStrip.Items.Count > 0) {
                    modelContextMenuStrip.Items.Clear();
                }
                Object[] aAttArr = CMiscellaneous.getObjectArrFromModels(sGroupValue, "Attribute");
                for (int i = 0; i < aAttArr.Length; i++)
                    if (aAttArr[i] is CModelAttr<string>) {
                        CModelAttr<string> mAttr = (CModelAttr<string>)aAttArr[i];
                        CModels<string, CModelAttr<string>> mCMdls = (CModels<string, CModelAttr<string>>)CMiscellaneous.getObjectFromModels(sGroupValue, mAttr.Name);
                        Object[] tAttAttrObj = mCMdls.getNames();
                        ToolStripMenuItem aTSI = new ToolStripMenuItem();
                        aTSI.Text = mAttr.Desc;
                        aTSI.Name = tAttAttrObj[0].ToString();
                        aTSI.Click += new EventHandler(modelContextMenuStrip_Click);
                        if (mCMdls.getLength() > 1) {
                            for (int j = 1; j < tAttAttrObj.Length; j++) {
                                CModelAttr<string> aAttr = mCMdls.getModel(tAttAttrObj[j].ToString());
                                ToolStripMenuItem cTSI = new ToolStripMenuItem();
                                cTSI.Text = aAttr.Desc;
                                cTSI.Name = aAttr.Name;
                                cTSI.Click += new EventHandler(modelContextMenuStrip_Click);
                                aTSI.DropDownItems.Add(cTSI);
                                if (cTSI.Name.Contains("Slope")) {
                                    cTSI.Enabled = false;
                                }
                            }
                        }
                        modelContextMenuStrip.Items.Add(aTSI);
                    }
            }
        }

        #region session form load event
        private void sessionForm_Load(object sender, EventArgs e) {
            // Called on every form load, before the user can act on the grid.
            CMiscellaneous.pop_adGroups();
        }
        #endregion
        #region mouse event settings
        /// <summary>
        /// Shows the control's Tag as popup help at the mouse position, and marks the request
        /// handled even when there is no Tag.
        /// </summary>
        private void showHelp(object sender, System.Windows.Forms.HelpEventArgs hlpevent) {
            Control ctrl = (Control)sender;
            if (ctrl.Tag != null && !string.IsNullOrEmpty(ctrl.Tag.ToString()))
                Help.ShowPopup(this, ctrl.Tag.ToString(), hlpevent.MousePos);
            hlpevent.Handled = true;
        }
        #endregion
        #region edit TOD context menu stuffs

        /// <summary>
        /// Copy is enabled when any cell is selected, and paste when the clipboard holds text; cut
        /// and delete stay disabled.
        /// </summary>
        private void editToolStripMenuItem_DropDownOpening(object sender, EventArgs e) {
            cutToolStripMenuItem.Enabled = false;
            copyToolStripMenuItem.Enabled = false;
            pasteToolStripMenuItem.Enabled = false;
            deleteToolStripMenuItem.Enabled = false;
            copyToolStripMenuItem.Enabled = (ssnDGridView.GetCellCount(DataGridViewElementStates.Selected) > 0);
            pasteToolStripMenuItem.Enabled = (Clipboard.ContainsText(TextDataFormat.Text));
        }
        private void cutToolStripMenuItem_Click(object sender, EventArgs e) {
        }

        /// <summary>
        /// Copies the selection as tab-separated text. The data, option and out columns are
        /// replaced by the full paths from the hidden columns, so a paste brings back complete
        /// paths. Selections whose leftmost column is left of the data column are refused.
        /// iCellSelect records the leftmost column, which pasteToolStripMenuItem_Click must match.
        /// </summary>
        private void copyToolStripMenuItem_Click(object sender, EventArgs e) {
            string sClipData = "";
            if (ssnDGridView.GetClipboardContent() != null)
                if (ssnDGridView.GetClipboardContent().ContainsText(TextDataFormat.Text))
                    sClipData = ssnDGridView.GetClipboardContent().GetText(TextDataFormat.Text);

            int nSelectedCells = ssnDGridView.GetCellCount(DataGridViewElementStates.Selected);
            if (nSelectedCells > 0 && !string.IsNullOrEmpty(sClipData)) {

                // virtual clipboard:
                int nOffset = 0;
                int FILLINDEX = nOffset, LEFTINDEX = nOffset, RIGHTINDEX, TOPINDEX,
                    BOTTOMINDEX;
                // Only columns 0 to 6 are copied; bCol stops at 7.
                const int RIGHTBOUND = 7; // 0-7, i.e. col length: 8
                int LASTDATAROW = ssnDGridView.Rows.Count;
                LEFTINDEX = RIGHTBOUND;
                TOPINDEX = LASTDATAROW;
                RIGHTINDEX = BOTTOMINDEX = 0;
                char[] delimiters = { '\n' };
                string[] aSplit = sClipData.Split(delimiters);
                string BOUNDARY = aSplit[0].Substring(0, 1);
                for (int s = 0; s < nSelectedCells; s++) {
                    // Bounding box of the selection: leftmost and rightmost columns, top and
                    // bottom rows.
                    LEFTINDEX = Math.Min(LEFTINDEX, ssnDGridView.SelectedCells[s].ColumnIndex);
                    RIGHTINDEX = Math.Max(RIGHTINDEX, ssnDGridView.SelectedCells[s].ColumnIndex);
                    TOPINDEX = Math.Min(TOPINDEX, ssnDGridView.SelectedCells[s].RowIndex);
                    BOTTOMINDEX = Math.Max(BOTTOMINDEX, ssnDGridView.SelectedCells[s].RowIndex);
                }
                if (RIGHTINDEX > RIGHTBOUND)
                    RIGHTINDEX = RIGHTBOUND;
                if (LEFTINDEX < (int)SsnDataNdx.dataCol) {
                    MessageBox.Show("Group Type copy is not allowed.", "Information", MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    return;
                }

                bool bContainsHeader = false;
                CMiscellaneous.iCellSelect = LEFTINDEX;
                int bRow, bCol, bIndx=0;

                List<List<string>> rowData = new List<List<string>>();
                string[] dSplit;
                List<string> rowCell;
                // Each clipboard line maps to one grid row starting at the top of the selection,
                // so full paths are read from the row the line came from.
                bRow = TOPINDEX;
                for (int s = 0; s < aSplit.Length; s++) {
                    BOUNDARY = aSplit[s];
                    if (bRow < LASTDATAROW) {
                        BOUNDARY = BOUNDARY.Replace("\r", "");
                        if (BOUNDARY.StartsWith("\t"))
                            BOUNDARY = BOUNDARY.Substring(1);
                        bCol = LEFTINDEX;
                        dSplit = BOUNDARY.Split('\t');
                        rowCell = new List<string>();
                        if (!bContainsHeader) {
                            // A line with more than seven fields, or one starting with a digit
                            // when the selection starts at column 0, is taken to begin with a
                            // header field, and that first field is skipped from then on.
                            if (dSplit.Length > 7 || Char.IsDigit(dSplit[0].Substring(0, 1).ToCharArray()[0]) && LEFTINDEX == 0) {
                                bContainsHeader = true;
                                bIndx = 1;
                            }
                        }
                        for (FILLINDEX = bIndx; FILLINDEX < dSplit.Length; FILLINDEX++) {
                            if (bCol < RIGHTBOUND) {
                                if (bCol == (int)SsnDataNdx.dataCol) {
                                    rowCell.Add(ssnDGridView.Rows[bRow].Cells[(int)SsnDataNdx.datFullPathCol].Value.ToString());
                                } else if (bCol == (int)SsnDataNdx.setCol) {
                                    rowCell.Add(ssnDGridView.Rows[bRow].Cells[(int)SsnDataNdx.setFullPathCol].Value.ToString());
                                } else if (bCol == (int)SsnDataNdx.outCol) {
                                    rowCell.Add(ssnDGridView.Rows[bRow].Cells[(int)SsnDataNdx.outFullPathCol].Value.ToString());
                                } else {
                                    rowCell.Add(dSplit[FILLINDEX]);
                                }
                            }
                            bCol++;
                        }
                        rowData.Add(rowCell);
                    }
                    bRow++;
                }
                StringBuilder sb = new StringBuilder();
                StringBuilder sbR = new StringBuilder();
                foreach (List<string> aRow in rowData) {
                    sbR.Remove(0, sbR.Length);
                    foreach (string aCell in aRow)
                    {
                        sbR.Append(aCell + "\t");
                    }
                    // Fields are tab-joined and rows end with CRLF; the last CRLF becomes "\n",
                    // for example "C:\d\a.dax\tTrue\r\nC:\d\b.dax\tFalse\n" for data and run
                    // columns.
                    sbR.Remove(sbR.Length-1, 1);
                    sbR.Append("\r\n");
                    sb.Append(sbR.ToString());
                }
                sb.Remove(sb.Length-2, 2);
                sb.Append("\n");
                Clipboard.SetData(DataFormats.Text, sb.ToString());
            }
        }

        /// <summary>
        /// Pastes text from this form's copy back into the grid, starting at the top-left of the
        /// selection. It requires the same leftmost column as the copy and refuses column 0 to 1
        /// and the option column as the start. It asks before overwriting, and repeats the copied
        /// lines down the selected rows.
        /// </summary>
        private void pasteToolStripMenuItem_Click(object sender, EventArgs e) {

            bool bContainsData = false;
            int nOffset = 0;
            int LEFTINDEX = nOffset, RIGHTINDEX, TOPINDEX,
                BOTTOMINDEX;
            const int RIGHTBOUND = 7; // 0-7, i.e. col length: 8
            int LASTDATAROW = ssnDGridView.Rows.Count;
            LEFTINDEX = RIGHTBOUND;
            TOPINDEX = LASTDATAROW;
            RIGHTINDEX = BOTTOMINDEX = 0;
            int nSelectedCells = ssnDGridView.GetCellCount(DataGridViewElementStates.Selected);
            if (nSelectedCells > 0) {
                for (int s = 0; s < nSelectedCells; s++) {
                    LEFTINDEX = Math.Min(LEFTINDEX, ssnDGridView.SelectedCells[s].ColumnIndex);
                    RIGHTINDEX = Math.Max(RIGHTINDEX, ssnDGridView.SelectedCells[s].ColumnIndex);
                    TOPINDEX = Math.Min(TOPINDEX, ssnDGridView.SelectedCells[s].RowIndex);
                    BOTTOMINDEX = Math.Max(BOTTOMINDEX, ssnDGridView.SelectedCells[s].RowIndex);

                    if (!bContainsData) {
                        // Any non-empty selected cell triggers the overwrite question.
                        bContainsData = !string.IsNullOrEmpty(ssnDGridView.Rows[ssnDGridView.SelectedCells[s].RowIndex].Cells[ssnDGridView.SelectedCells[s].ColumnIndex].Value.ToString());
                    }
                }
                if (RIGHTINDEX > RIGHTBOUND)
                    RIGHTINDEX = RIGHTBOUND;
            } else
                return;

            if (LEFTINDEX < (int)SsnDataNdx.dataCol)
                return;
            // virtual clipboard:
            int numRows;
            numRows = BOTTOMINDEX - TOPINDEX + 1;
            // END virt clipboard

            if (Clipboard.ContainsText(TextDataFormat.Text) && CMiscellaneous.iCellSelect == LEFTINDEX && !(LEFTINDEX == (int)SsnDataNdx.setCol)) {
                // Answering No leaves the grid untouched.
                if (bContainsData && MessageBox.Show("Some cells have value, do you want to overwrite?", "Copy", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;
                if (CMiscellaneous.iCellSelect == (int)SsnDataNdx.modelNameCol)
                    MessageBox.Show("Some model(s) copied might not have the\nsame model type in the copy destination." + "\n\n"
                        + "Invalid \"Model Type\"/\"Model Name\"" + "\n" + "combination will not be copied."
                        , "Possible Copy/Paste Problem", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Set for the whole paste, so dataGridView1_CellValueChanged ignores these edits.
                bPasting = true;
                int copyRow;  // Loop 1: TOPINDEX stdIn
                copyRow = TOPINDEX;
                int fillCol;  // Loop 2.0
                int fillRow;
                bool bContainsHeader = false;
                bool bCBReplace;
                int nOffSlack = 0;
                string sText = Clipboard.GetText();
                // prevent empty extra line caused by above call.
                if (!string.IsNullOrEmpty(sText))
                    sText = sText.Substring(0, sText.Length - 1);
                char[] delimiters = { '\n' };
                DataGridViewCell aCell;
                string[] aSplit = sText.Split(delimiters);
                string BOUNDARY = aSplit[0].Substring(0, 1);
                // Extra passes over the copied lines: 2 lines into 4 selected rows gives 4/2 = 2,
                // minus 1, so one more pass fills all four; 1 line into 3 rows gives two more
                // passes. With more lines than rows it goes negative, and every line is pasted
                // once.
                int maxCycle = numRows / aSplit.Length; // get full row occurrence
                if (Decimal.Remainder(numRows, aSplit.Length) > 0 && maxCycle > 0)
                    maxCycle++;
                maxCycle--;
                // Copy rows
                int bRow = 0;
                while (bRow < aSplit.Length) {
                    BOUNDARY = aSplit[bRow];
                    // An empty line ends the paste.
                    if (string.IsNullOrEmpty(BOUNDARY)) break;
                    if (copyRow < LASTDATAROW) {
                        // Loop 2
                        BOUNDARY = BOUNDARY.Replace("\r", "");
                        if (BOUNDARY.StartsWith("\t"))
                            BOUNDARY = BOUNDARY.Substring(1);

                        fillCol = LEFTINDEX;
                        // Loop 2.1
                        string[] dSplit = BOUNDARY.Split('\t');
                        if (CMiscellaneous.iCellSelect == (int)SsnDataNdx.modelNameCol) {
                            // Model-name pastes skip a line whose model does not belong to the
                            // destination row's group.
                            if (!CMiscellaneous.isModelInGroup(dSplit[0], ssnDGridView.Rows[copyRow].Cells[(int)SsnDataNdx.groupCol].Value.ToString())) {
                                copyRow++;
                                bRow++;
                                continue; // dump row out
                            }
                        }
                        if (!bContainsHeader) {
                            // if contents of boundary are more than intended length or starts with a number
                            if (dSplit.Length > 7 || Char.IsDigit(dSplit[0].Substring(0, 1).ToCharArray()[0])) {
                                bContainsHeader = true;
                                nOffSlack = 1;
                            }
                        }
                        fillRow = nOffSlack;
                        while (fillRow < dSplit.Length) {
                            if (fillCol < RIGHTBOUND) {
                                bContainsData = bool.TryParse(dSplit[fillRow].ToLower(), out bCBReplace);
                                Type T = ssnDGridView.Rows[copyRow].Cells[fillCol].GetType();
                                aCell = ssnDGridView.Rows[copyRow].Cells[fillCol];
                                ssnDGridView.CurrentCell = aCell;
                                // Run cells take a value that parses as a bool; other text falls
                                // through to the branches below.
                                if (T.Name == "DataGridViewCheckBoxCell" && bContainsData != false) {
                                    aCell.Value = bCBReplace.ToString();
                                } else if (fillCol == (int)SsnDataNdx.dataCol) {
                                    aCell.Value = Path.GetFileName(dSplit[fillRow]);
                                    ssnDGridView.Rows[copyRow].Cells[(int)SsnDataNdx.datFullPathCol].Value = dSplit[fillRow];
                                } else if (fillCol == (int)SsnDataNdx.setCol) {
                                    aCell.Value = Path.GetFileName(dSplit[fillRow]);
                                    ssnDGridView.Rows[copyRow].Cells[(int)SsnDataNdx.setFullPathCol].Value = dSplit[fillRow];
                                    if (File.Exists(dSplit[fillRow])) {
                                        CRemember mRem = new CRemember();
                                        if (mRem.readOption(ssnDGridView.Rows[copyRow].Cells[(int)SsnDataNdx.modelNameCol].Value.ToString(),
                                            ssnDGridView.Rows[copyRow].Cells[(int)SsnDataNdx.setFullPathCol].Value.ToString(),
                                            ssnDGridView.Rows[copyRow].Cells[(int)SsnDataNdx.datFullPathCol].Value.ToString()) > 0) {
                                            ssnDGridView.Rows[copyRow].Cells[(int)SsnDataNdx.endCol].Value = mRem.getLastValidNameValue("Value");
                                        }
                                    }
                                } else if (fillCol == (int)SsnDataNdx.outCol) {
                                    aCell.Value = Path.GetFileName(dSplit[fillRow]);
                                    ssnDGridView.Rows[copyRow].Cells[(int)SsnDataNdx.outFullPathCol].Value = dSplit[fillRow];
                                } else {
                                    aCell.Value = dSplit[fillRow];
                                }
                            }
                            fillCol++;
                            fillRow++;
                        }
                    }
                    copyRow++;
                    bRow++;
                    // At the end of the copied lines, another pass starts from the first line
                    // while passes remain, continuing down the rows.
                    if (bRow >= aSplit.Length && maxCycle > 0) {
                        maxCycle--;
                        bRow = 0;
                    }
                }
                bPasting = false;
                // The current cell goes back to the top-left cell of the selection.
                ssnDGridView.CurrentCell = ssnDGridView.Rows[TOPINDEX].Cells[LEFTINDEX];
                ssnDGridView.Invalidate();
            } else {
                // Clipboard text that fails the checks above gets a warning; an empty clipboard is
                // ignored silently.
                if (Clipboard.ContainsText(TextDataFormat.Text))
                    MessageBox.Show("Invalid copy destination", "Paste Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e) {
            ssnDGridView.SelectAll();
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e) {
        }

        /// <summary>
        /// Opens the row's data file in an editable DataForm; an empty name warns, and a missing
        /// file is skipped.
        /// </summary>
        private void editDataToolStripMenuItem_Click(object sender, EventArgs e) {
            if (mrClickedCell != null) {
                if (string.IsNullOrEmpty(mrClickedCell.Value.ToString())) {
                    MessageBox.Show("Could not load empty file name.", "Missing data");
                    return;
                }
                StringBuilder sbPath = new StringBuilder();
                sbPath.Append(ssnDGridView.Rows[mrClickedCell.RowIndex].Cells["datFullPathCol"].Value);
                if (File.Exists(sbPath.ToString())) {
                    DataForm dForm = new DataForm(sbPath.ToString(), mParentForm);
                    if (dForm.InitVariables(false)) {
                        dForm.Text = "Dataset - " + sbPath.ToString();
                        dForm.Show();
                    }
                }
            }
        }
        #endregion
        #region ssnDGridView extended methods
        private void ssnDGridView_KeyDown(object sender, KeyEventArgs e) {
            // Any key pressed with Shift alone sets the flag, and any other key down clears it.
            this.bShiftKeyPressed = e.Modifiers == Keys.Shift;
        }
        /// <summary>
        /// Keeps mrClickedCell in step with keyboard moves, and shows the row's group and model in
        /// the status text, or "Editing..." when the model name is null.
        /// </summary>
        private void dataGridView1_CellEnter(object sender, DataGridViewCellEventArgs e) {
            if (e.ColumnIndex != -1 && e.RowIndex != -1) {
                mrClickedCell = ssnDGridView.Rows[e.RowIndex].Cells[e.ColumnIndex];
                DataGridViewCell tCell = ssnDGridView.Rows[e.RowIndex].Cells["modelNameCol"];
                StringBuilder sbMsg = new StringBuilder("Editing");
                if (tCell != null && tCell.Value != null) {
                    string sMsg = tCell.Value.ToString();
                    if (!string.IsNullOrEmpty(sMsg)) {
                        sbMsg.Append(" " + CMiscellaneous.findGroup(sMsg));
                        sbMsg.Append("->");
                        sbMsg.Append(sMsg);
                    }
                } else
                    sbMsg.Append("...");
                toolStripStatusLabel1.Text = sbMsg.ToString();
            }
        }

        /// <summary>
        /// Repaints the row being left and records the new current row.
        /// </summary>
        private void dataGridView1_CurrentCellChanged(object sender, EventArgs e) {
            #region cell repaint
            if (oldRowIndex != -1)
                ssnDGridView.InvalidateRow(oldRowIndex);
            oldRowIndex = ssnDGridView.CurrentCellAddress.Y;
            #endregion
        }

        /// <summary>
        /// Reacts only to user edits of data cells, not while bPasting is set. Every edit marks the
        /// session changed. A group change puts that group's default model in the row and rebuilds
        /// the model menu. A group or model change rewrites an existing option file for the new
        /// model. The save and print buttons are switched on once the option column is set in a row
        /// that also has a data file.
        /// </summary>
        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
            if (e.RowIndex != -1 && e.ColumnIndex != -1 && !bPasting) {
                mbSessionChanged = true;
                bool bRunning = false;
                if (e.ColumnIndex == (int)SsnDataNdx.groupCol) {
                    DataGridViewCell aCell = ssnDGridView.Rows[e.RowIndex].Cells["modelNameCol"];
                    string sMsg = ssnDGridView.Rows[e.RowIndex].Cells["groupCol"].Value.ToString();
                    // The current cell is moved to the model cell before the value is written;
                    // bRunning marks the case where it is not moved, so the later cell moves are
                    // skipped.
                    if (ssnDGridView.CurrentCell.RowIndex != aCell.RowIndex
                        && ssnDGridView.CurrentCell.ColumnIndex != aCell.ColumnIndex) {
                        ssnDGridView.CurrentCell = aCell;
                    } else
                        bRunning = true;
                    aCell.Value = getModelNameObject(sMsg);
                    if (!bRunning)
                        ssnDGridView.CurrentCell = ssnDGridView.Rows[e.RowIndex].Cells[(int)SsnDataNdx.dataCol];
                    // Commits any open edit before the menu is rebuilt; the current cell then
                    // returns to the group cell.
                    ssnDGridView.EndEdit();
                    setModelContextMenuTo();
                    if (!bRunning)
                        ssnDGridView.InvalidateCell(aCell);
                    else
                        ssnDGridView.InvalidateCell(ssnDGridView.Rows[e.RowIndex].Cells["modelNameCol"]);
                    ssnDGridView.CurrentCell = ssnDGridView.Rows[e.RowIndex].Cells[(int)SsnDataNdx.groupCol];
                } 

                // reviseOptionFile runs only when the option path is set and the file exists.
                if (!string.IsNullOrEmpty(ssnDGridView.Rows[e.RowIndex].Cells[(int)SsnDataNdx.setFullPathCol].Value.ToString())
                && (e.ColumnIndex == (int)SsnDataNdx.groupCol || e.ColumnIndex == (int)SsnDataNdx.modelNameCol)
                && File.Exists(ssnDGridView.Rows[e.RowIndex].Cells[(int)SsnDataNdx.setFullPathCol].Value.ToString()))
                    CMiscellaneous.reviseOptionFile(ssnDGridView.Rows[e.RowIndex].Cells["modelNameCol"].Value.ToString(),
                        ssnDGridView.Rows[e.RowIndex].Cells[(int)SsnDataNdx.setFullPathCol].Value.ToString());

                if (!saveButton.Enabled) {
                    DataGridViewCell mCell = ssnDGridView.Rows[e.RowIndex].Cells[(int)SsnDataNdx.dataCol], aCell;
                    aCell = ssnDGridView.Rows[e.RowIndex].Cells[(int)SsnDataNdx.setCol];
                    if (e.ColumnIndex == aCell.ColumnIndex && mCell.Value != null &&
                        !string.IsNullOrEmpty(mCell.Value.ToString()) && aCell.Value != null &&
                        !string.IsNullOrEmpty(aCell.Value.ToString())) {
                        saveButton.Enabled = true;
                        saveAsButton.Enabled = true;
                        saveToolStripButton.Enabled = true;
                        printToolStripButton.Enabled = true;
                        if (this.MdiParent != null) {
                            ((mainForm)this.MdiParent).toolStrip1.Items["saveToolStripButton"].Enabled = true;
                            ((mainForm)this.MdiParent).toolStrip1.Items["printToolStripButton"].Enabled = true;
                        }
                    }
                }
            }
        }

        private void dataGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
            bool bIsSelectedCellCopied = false;
            if (e.RowIndex > -1 && e.ColumnIndex > -1 && e.RowIndex < ssnDGridView.Rows.Count) {
                if (ssnDGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value != null) {
                    if (bIsSelectedCellCopied && e.ColumnIndex == (int)SsnDataNdx.modelNameCol) {
                        e.Value = ssnDGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
                        e.FormattingApplied = true;
                    }
                }
            }
        }

        /// <summary>
        /// Hovering over the Out, Data File or Option cell shows its full path, taken from the
        /// matching hidden column, as the tooltip.
        /// </summary>
        private void dataGridView1_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e) {
            if (e.RowIndex > -1 && e.ColumnIndex > -1) {
                if (e.ColumnIndex == (int)SsnDataNdx.outCol && ssnDGridView.Rows[e.RowIndex].Cells[(int)SsnDataNdx.outFullPathCol].Value != null) {
                    ssnDGridView.Rows[e.RowIndex].Cells[(int)SsnDataNdx.outCol].ToolTipText = ssnDGridView.Rows[e.RowIndex].Cells[(int)SsnDataNdx.outFullPathCol].Value.ToString();
                } if (e.ColumnIndex == (int)SsnDataNdx.dataCol && ssnDGridView.Rows[e.RowIndex].Cells[(int)SsnDataNdx.datFullPathCol].Value != null) {
                    ssnDGridView.Rows[e.RowIndex].Cells[(int)SsnDataNdx.dataCol].ToolTipText = ssnDGridView.Rows[e.RowIndex].Cells[(int)SsnDataNdx.datFullPathCol].Value.ToString();
                } if (e.ColumnIndex == (int)SsnDataNdx.setCol && ssnDGridView.Rows[e.RowIndex].Cells[(int)SsnDataNdx.setFullPathCol].Value != null) {
                    ssnDGridView.Rows[e.RowIndex].Cells[(int)SsnDataNdx.setCol].ToolTipText = ssnDGridView.Rows[e.RowIndex].Cells[(int)SsnDataNdx.setFullPathCol].Value.ToString();
                }
            }
        }

        /// <summary>
        /// Tracks the clicked cell: a cell click uses that cell, a row header click uses that row's
        /// group cell, and a column header click uses that column's cell in row 0. The old clicked
        /// cell becomes the Shift-click anchor, and a right click rebuilds the model menu.
        /// </summary>
        private void dataGridView1_MouseDown(object sender, MouseEventArgs e) {
            DataGridView.HitTestInfo aInfo = ssnDGridView.HitTest(e.X, e.Y);
            if (mrClickedCell != null)
                mPrevClickedCell = mrClickedCell;
            if (aInfo.Type == DataGridViewHitTestType.Cell) {
                mrClickedCell = ssnDGridView.Rows[aInfo.RowIndex].Cells[aInfo.ColumnIndex];
                ssnDGridView.CurrentCell = mrClickedCell;
            } else if (aInfo.Type == DataGridViewHitTestType.ColumnHeader ||
                        aInfo.Type == DataGridViewHitTestType.RowHeader) {
                if (aInfo.Type == DataGridViewHitTestType.RowHeader)
                    mrClickedCell = ssnDGridView.Rows[aInfo.RowIndex].Cells[(int)SsnDataNdx.groupCol];
                else
                    mrClickedCell = ssnDGridView.Rows[0].Cells[aInfo.ColumnIndex];
                ssnDGridView.CurrentCell = mrClickedCell;
            }
            if (bShiftKeyPressed) {
                // The range is selected only when the new cell differs from the anchor; the Shift
                // flag is then cleared.
                if (mPrevClickedCell.RowIndex != mrClickedCell.RowIndex || mPrevClickedCell.ColumnIndex != mrClickedCell.ColumnIndex) {
                    doSelection(mPrevClickedCell, mrClickedCell);
                    bShiftKeyPressed = false;
                }
            }
            
            if (e.Button == MouseButtons.Right) {
                setModelContextMenuTo();
                // Mono does not show a column's ContextMenuStrip on a right click in a cell; .NET does.
                if (aInfo.Type == DataGridViewHitTestType.Cell && Type.GetType("Mono.Runtime") != null &&
                    ssnDGridView.Columns[aInfo.ColumnIndex].ContextMenuStrip != null)
                    ssnDGridView.Columns[aInfo.ColumnIndex].ContextMenuStrip.Show(ssnDGridView, e.Location);
            }
        }

        /// <summary>
        /// Shows a short message for each failure context. A ConstraintException in the model name
        /// column is not rethrown.
        /// </summary>
        private void dataGridView1_DataError(object sender, DataGridViewDataErrorEventArgs anError) {

            if (anError.Context == DataGridViewDataErrorContexts.Commit)
                MessageBox.Show("Commit error");
            if (anError.Context == DataGridViewDataErrorContexts.CurrentCellChange)
                MessageBox.Show("Cell change");
            if (anError.Context == DataGridViewDataErrorContexts.Parsing)
                MessageBox.Show("parsing error");
            if (anError.Context == DataGridViewDataErrorContexts.LeaveControl)
                MessageBox.Show("leave control error");

            if (anError.Exception is ConstraintException && anError.ColumnIndex == (int)SsnDataNdx.modelNameCol) {
                anError.ThrowException = false;
            }
        }
        #endregion

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.DataGridView ssnDGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn modelNameCol;
        private System.Windows.Forms.DataGridViewComboBoxColumn groupCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataCol;
        private System.Windows.Forms.DataGridViewCheckBoxColumn runCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn setCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn endCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn outCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn outFullPathCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn idCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn datFullPathCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn setFullPathCol;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveSessionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveSessionAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeSessionToolStripMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Button runButton;
        private System.Windows.Forms.Button helpButton;
        private System.Windows.Forms.ToolStripMenuItem sessionGridToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem insertRowToolStripMenuItem;
        private System.Windows.Forms.ToolStripComboBox rowToolStripComboBox;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem deleteRowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addRowsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ContextMenuStrip dataContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem newDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setDataToToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem showdFileToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip runContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem checkAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uncheckedAllToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip setContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem newSetFileToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip outContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem editSetFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setFileToToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem showdFileToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem setOutFileToToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.MenuStrip menuStrip2;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton saveToolStripButton;
        private System.Windows.Forms.ToolStripButton printToolStripButton;
        private System.Drawing.Printing.PrintDocument printDocument1;
        private System.Windows.Forms.PageSetupDialog pageSetupDialog1;
        private System.Windows.Forms.PrintDialog printDialog1;
        private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printSetupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printPreviewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearOutFileToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip modelContextMenuStrip;
        private System.Windows.Forms.Button saveButton;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.HelpProvider helpProvider1;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewOptionFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewDataFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripProgressBar ssnToolStripProgressBar;
        private System.Windows.Forms.Button saveAsButton;

        /// <summary>
        /// Disposes the designer components container, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: menus whose merge actions place their items into the parent's menus,
        /// the status strip with its progress bar, the button panel, the four column context menus,
        /// the tool strip and the print components.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(sessionForm));
            this.menuStrip2 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveSessionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveSessionAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeSessionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printPreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sessionGridToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.insertRowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.rowToolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.addRowsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteRowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip2 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.ssnToolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.runButton = new System.Windows.Forms.Button();
            this.helpButton = new System.Windows.Forms.Button();
            this.saveButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.saveAsButton = new System.Windows.Forms.Button();
            this.dataContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.newDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewDataFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setDataToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.showdFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.runContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.checkAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uncheckedAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.newSetFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewOptionFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editSetFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setFileToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.showdFileToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.outContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.setOutFileToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearOutFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.saveToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.printToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.printDocument1 = new System.Drawing.Printing.PrintDocument();
            this.pageSetupDialog1 = new System.Windows.Forms.PageSetupDialog();
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
            this.modelContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.menuStrip2.SuspendLayout();
            this.statusStrip2.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.dataContextMenuStrip.SuspendLayout();
            this.runContextMenuStrip.SuspendLayout();
            this.setContextMenuStrip.SuspendLayout();
            this.outContextMenuStrip.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip2
            // 
            this.menuStrip2.BackColor = System.Drawing.SystemColors.Control;
            this.menuStrip2.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.menuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.sessionGridToolStripMenuItem});
            this.menuStrip2.Location = new System.Drawing.Point(0, 0);
            this.menuStrip2.Name = "menuStrip2";
            this.menuStrip2.Size = new System.Drawing.Size(873, 24);
            this.menuStrip2.TabIndex = 0;
            this.menuStrip2.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveSessionToolStripMenuItem,
            this.saveSessionAsToolStripMenuItem,
            this.closeSessionToolStripMenuItem,
            this.printToolStripMenuItem,
            this.printSetupToolStripMenuItem,
            this.printPreviewToolStripMenuItem});
            this.fileToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // saveSessionToolStripMenuItem
            // 
            this.saveSessionToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.saveSessionToolStripMenuItem.MergeIndex = 2;
            this.saveSessionToolStripMenuItem.Name = "saveSessionToolStripMenuItem";
            this.saveSessionToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.saveSessionToolStripMenuItem.Text = "Save Session";
            this.saveSessionToolStripMenuItem.Click += new System.EventHandler(this.saveSessionToolStripMenuItem_Click);
            // 
            // saveSessionAsToolStripMenuItem
            // 
            this.saveSessionAsToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.saveSessionAsToolStripMenuItem.MergeIndex = 3;
            this.saveSessionAsToolStripMenuItem.Name = "saveSessionAsToolStripMenuItem";
            this.saveSessionAsToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.saveSessionAsToolStripMenuItem.Text = "Save Session As...";
            this.saveSessionAsToolStripMenuItem.Click += new System.EventHandler(this.saveSessionAsToolStripMenuItem_Click);
            // 
            // closeSessionToolStripMenuItem
            // 
            this.closeSessionToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.closeSessionToolStripMenuItem.MergeIndex = 4;
            this.closeSessionToolStripMenuItem.Name = "closeSessionToolStripMenuItem";
            this.closeSessionToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.closeSessionToolStripMenuItem.Text = "Close Session";
            this.closeSessionToolStripMenuItem.Click += new System.EventHandler(this.closeSessionToolStripMenuItem_Click);
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.printToolStripMenuItem.Text = "Print";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            // 
            // printSetupToolStripMenuItem
            // 
            this.printSetupToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.printSetupToolStripMenuItem.MergeIndex = 9;
            this.printSetupToolStripMenuItem.Name = "printSetupToolStripMenuItem";
            this.printSetupToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.printSetupToolStripMenuItem.Text = "Print Setup";
            this.printSetupToolStripMenuItem.Click += new System.EventHandler(this.printSetupToolStripMenuItem_Click);
            // 
            // printPreviewToolStripMenuItem
            // 
            this.printPreviewToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.printPreviewToolStripMenuItem.MergeIndex = 10;
            this.printPreviewToolStripMenuItem.Name = "printPreviewToolStripMenuItem";
            this.printPreviewToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.printPreviewToolStripMenuItem.Text = "Print Preview";
            this.printPreviewToolStripMenuItem.Click += new System.EventHandler(this.printPreviewToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.toolStripSeparator5,
            this.selectAllToolStripMenuItem});
            this.editToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(41, 20);
            this.editToolStripMenuItem.Text = "&Edit";
            this.editToolStripMenuItem.DropDownOpening += new System.EventHandler(this.editToolStripMenuItem_DropDownOpening);
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this.cutToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.cutToolStripMenuItem.Text = "Cut";
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.copyToolStripMenuItem.Text = "&Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(170, 6);
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            this.selectAllToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.selectAllToolStripMenuItem.Text = "Select &All";
            this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
            // 
            // sessionGridToolStripMenuItem
            // 
            this.sessionGridToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.insertRowToolStripMenuItem,
            this.toolStripSeparator1,
            this.rowToolStripComboBox,
            this.addRowsToolStripMenuItem,
            this.toolStripSeparator2,
            this.deleteRowToolStripMenuItem});
            this.sessionGridToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.sessionGridToolStripMenuItem.MergeIndex = 4;
            this.sessionGridToolStripMenuItem.Name = "sessionGridToolStripMenuItem";
            this.sessionGridToolStripMenuItem.Size = new System.Drawing.Size(91, 20);
            this.sessionGridToolStripMenuItem.Text = "Session Grid";
            // 
            // insertRowToolStripMenuItem
            // 
            this.insertRowToolStripMenuItem.Name = "insertRowToolStripMenuItem";
            this.insertRowToolStripMenuItem.Size = new System.Drawing.Size(255, 22);
            this.insertRowToolStripMenuItem.Text = "Insert Row";
            this.insertRowToolStripMenuItem.Click += new System.EventHandler(this.insertRowToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(252, 6);
            // 
            // rowToolStripComboBox
            // 
            this.rowToolStripComboBox.DropDownWidth = 180;
            this.rowToolStripComboBox.Items.AddRange(new object[] {
            "All Continuous",
            "All Dichotomous",
            "All Dichotomous_Alternative",
            "All Nested_Dichotomous",
            "1 Row",
            "2 Rows",
            "5 Rows",
            "10 Rows",
            "20 Rows"});
            this.rowToolStripComboBox.MaxDropDownItems = 10;
            this.rowToolStripComboBox.Name = "rowToolStripComboBox";
            this.rowToolStripComboBox.Size = new System.Drawing.Size(195, 23);
            // 
            // addRowsToolStripMenuItem
            // 
            this.addRowsToolStripMenuItem.Name = "addRowsToolStripMenuItem";
            this.addRowsToolStripMenuItem.Size = new System.Drawing.Size(255, 22);
            this.addRowsToolStripMenuItem.Text = "Add Row(s)";
            this.addRowsToolStripMenuItem.Click += new System.EventHandler(this.addRowsToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(252, 6);
            // 
            // deleteRowToolStripMenuItem
            // 
            this.deleteRowToolStripMenuItem.Name = "deleteRowToolStripMenuItem";
            this.deleteRowToolStripMenuItem.Size = new System.Drawing.Size(255, 22);
            this.deleteRowToolStripMenuItem.Text = "Delete Row";
            this.deleteRowToolStripMenuItem.Click += new System.EventHandler(this.deleteRowToolStripMenuItem_Click);
            // 
            // statusStrip2
            // 
            this.statusStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.ssnToolStripProgressBar});
            this.statusStrip2.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.statusStrip2.Location = new System.Drawing.Point(0, 235);
            this.statusStrip2.Name = "statusStrip2";
            this.statusStrip2.Size = new System.Drawing.Size(873, 22);
            this.statusStrip2.TabIndex = 1;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(104, 17);
            this.toolStripStatusLabel1.Text = "Editing session file";
            // 
            // ssnToolStripProgressBar
            // 
            this.ssnToolStripProgressBar.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.ssnToolStripProgressBar.AutoSize = false;
            this.ssnToolStripProgressBar.Name = "ssnToolStripProgressBar";
            this.ssnToolStripProgressBar.Size = new System.Drawing.Size(150, 16);
            this.ssnToolStripProgressBar.Step = 1;
            this.ssnToolStripProgressBar.Visible = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 24);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 47F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(873, 211);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel2.ColumnCount = 6;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tableLayoutPanel2.Controls.Add(this.runButton, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.helpButton, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.saveButton, 3, 0);
            this.tableLayoutPanel2.Controls.Add(this.closeButton, 5, 0);
            this.tableLayoutPanel2.Controls.Add(this.saveAsButton, 4, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(8, 166);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(8, 2, 6, 6);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(859, 39);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // runButton
            // 
            this.runButton.AutoEllipsis = true;
            this.runButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.runButton.BackColor = System.Drawing.Color.Transparent;
            this.runButton.BackgroundImage = global::BMDS20.Properties.Resources.button_smallBlue_search;
            this.runButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.runButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.runButton.FlatAppearance.BorderSize = 0;
            this.runButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DimGray;
            this.runButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.DeepSkyBlue;
            this.runButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.runButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.runButton.Location = new System.Drawing.Point(0, 0);
            this.runButton.Margin = new System.Windows.Forms.Padding(0);
            this.runButton.Name = "runButton";
            this.runButton.Size = new System.Drawing.Size(85, 39);
            this.runButton.TabIndex = 0;
            this.runButton.Tag = "All runnable rows in the session grid will be executed if valid.";
            this.runButton.Text = "Run";
            this.runButton.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
            this.runButton.UseVisualStyleBackColor = false;
            this.runButton.Click += new System.EventHandler(this.runButton_Click);
            this.runButton.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.showHelp);
            // 
            // helpButton
            // 
            this.helpButton.AutoEllipsis = true;
            this.helpButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.helpButton.BackColor = System.Drawing.Color.Transparent;
            this.helpButton.BackgroundImage = global::BMDS20.Properties.Resources.button_smallBlue_search;
            this.helpButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.helpButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpButton.FlatAppearance.BorderSize = 0;
            this.helpButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DimGray;
            this.helpButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.DeepSkyBlue;
            this.helpButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.helpButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.helpButton.Location = new System.Drawing.Point(514, 0);
            this.helpButton.Margin = new System.Windows.Forms.Padding(0);
            this.helpButton.Name = "helpButton";
            this.helpButton.Size = new System.Drawing.Size(85, 39);
            this.helpButton.TabIndex = 3;
            this.helpButton.Text = "Help";
            this.helpButton.UseVisualStyleBackColor = false;
            this.helpButton.Visible = false;
            // 
            // saveButton
            // 
            this.saveButton.AutoEllipsis = true;
            this.saveButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.saveButton.BackColor = System.Drawing.Color.Transparent;
            this.saveButton.BackgroundImage = global::BMDS20.Properties.Resources.button_smallBlue_search;
            this.saveButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.saveButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.saveButton.FlatAppearance.BorderSize = 0;
            this.saveButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DimGray;
            this.saveButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.DeepSkyBlue;
            this.saveButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.saveButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.saveButton.Location = new System.Drawing.Point(602, 0);
            this.saveButton.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(82, 39);
            this.saveButton.TabIndex = 1;
            this.saveButton.Tag = "All changes will be saved.";
            this.saveButton.Text = "Save";
            this.saveButton.UseVisualStyleBackColor = false;
            this.saveButton.Click += new System.EventHandler(this.saveSessionToolStripMenuItem_Click);
            this.saveButton.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.showHelp);
            // 
            // closeButton
            // 
            this.closeButton.AutoEllipsis = true;
            this.closeButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.closeButton.BackColor = System.Drawing.Color.Transparent;
            this.closeButton.BackgroundImage = global::BMDS20.Properties.Resources.button_smallBlue_search;
            this.closeButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.closeButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.closeButton.FlatAppearance.BorderSize = 0;
            this.closeButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DimGray;
            this.closeButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.DeepSkyBlue;
            this.closeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.closeButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.closeButton.Location = new System.Drawing.Point(772, 0);
            this.closeButton.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(87, 39);
            this.closeButton.TabIndex = 2;
            this.closeButton.Tag = "This will close the session screen.";
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = false;
            this.closeButton.Click += new System.EventHandler(this.closeSessionToolStripMenuItem_Click);
            this.closeButton.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.showHelp);
            // 
            // saveAsButton
            // 
            this.saveAsButton.AutoEllipsis = true;
            this.saveAsButton.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.saveAsButton.BackColor = System.Drawing.Color.Transparent;
            this.saveAsButton.BackgroundImage = global::BMDS20.Properties.Resources.button_smallBlue_search;
            this.saveAsButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.saveAsButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.saveAsButton.FlatAppearance.BorderSize = 0;
            this.saveAsButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DimGray;
            this.saveAsButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.DeepSkyBlue;
            this.saveAsButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.saveAsButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.saveAsButton.Location = new System.Drawing.Point(687, 0);
            this.saveAsButton.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.saveAsButton.Name = "saveAsButton";
            this.saveAsButton.Size = new System.Drawing.Size(82, 39);
            this.saveAsButton.TabIndex = 4;
            this.saveAsButton.Tag = "All changes will be saved in a specified session file.";
            this.saveAsButton.Text = "Save As...";
            this.saveAsButton.UseVisualStyleBackColor = false;
            this.saveAsButton.Click += new System.EventHandler(this.saveSessionAsToolStripMenuItem_Click);
            // 
            // dataContextMenuStrip
            // 
            this.dataContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newDataToolStripMenuItem,
            this.viewDataFileToolStripMenuItem,
            this.editDataToolStripMenuItem,
            this.setDataToToolStripMenuItem,
            this.toolStripSeparator3,
            this.showdFileToolStripMenuItem});
            this.dataContextMenuStrip.Name = "dataContextMenuStrip";
            this.dataContextMenuStrip.Size = new System.Drawing.Size(236, 120);
            this.dataContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.dataContextMenuStrip_Opening);
            // 
            // newDataToolStripMenuItem
            // 
            this.newDataToolStripMenuItem.Name = "newDataToolStripMenuItem";
            this.newDataToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
            this.newDataToolStripMenuItem.Text = "New Data File (*.dax)";
            this.newDataToolStripMenuItem.Click += new System.EventHandler(this.newDataToolStripMenuItem_Click);
            // 
            // viewDataFileToolStripMenuItem
            // 
            this.viewDataFileToolStripMenuItem.Name = "viewDataFileToolStripMenuItem";
            this.viewDataFileToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
            this.viewDataFileToolStripMenuItem.Text = "View Data File";
            this.viewDataFileToolStripMenuItem.Click += new System.EventHandler(this.showDataToolStripMenuItem_Click);
            // 
            // editDataToolStripMenuItem
            // 
            this.editDataToolStripMenuItem.Name = "editDataToolStripMenuItem";
            this.editDataToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
            this.editDataToolStripMenuItem.Text = "Edit Data File";
            this.editDataToolStripMenuItem.Click += new System.EventHandler(this.editDataToolStripMenuItem_Click);
            // 
            // setDataToToolStripMenuItem
            // 
            this.setDataToToolStripMenuItem.Name = "setDataToToolStripMenuItem";
            this.setDataToToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
            this.setDataToToolStripMenuItem.Text = "Change To Another Data File";
            this.setDataToToolStripMenuItem.Click += new System.EventHandler(this.setDataToToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(232, 6);
            // 
            // showdFileToolStripMenuItem
            // 
            this.showdFileToolStripMenuItem.Name = "showdFileToolStripMenuItem";
            this.showdFileToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
            this.showdFileToolStripMenuItem.Text = "Display Model Input File (*.(d))";
            this.showdFileToolStripMenuItem.Click += new System.EventHandler(this.showdFileToolStripMenuItem1_Click);
            // 
            // runContextMenuStrip
            // 
            this.runContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.checkAllToolStripMenuItem,
            this.uncheckedAllToolStripMenuItem});
            this.runContextMenuStrip.Name = "runContextMenuStrip";
            this.runContextMenuStrip.Size = new System.Drawing.Size(151, 48);
            // 
            // checkAllToolStripMenuItem
            // 
            this.checkAllToolStripMenuItem.Name = "checkAllToolStripMenuItem";
            this.checkAllToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.checkAllToolStripMenuItem.Text = "Check All";
            this.checkAllToolStripMenuItem.Click += new System.EventHandler(this.checkAllToolStripMenuItem_Click);
            // 
            // uncheckedAllToolStripMenuItem
            // 
            this.uncheckedAllToolStripMenuItem.Name = "uncheckedAllToolStripMenuItem";
            this.uncheckedAllToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.uncheckedAllToolStripMenuItem.Text = "Unchecked All";
            this.uncheckedAllToolStripMenuItem.Click += new System.EventHandler(this.uncheckedAllToolStripMenuItem_Click);
            // 
            // setContextMenuStrip
            // 
            this.setContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newSetFileToolStripMenuItem,
            this.viewOptionFileToolStripMenuItem,
            this.editSetFileToolStripMenuItem,
            this.setFileToToolStripMenuItem,
            this.toolStripSeparator4,
            this.showdFileToolStripMenuItem1});
            this.setContextMenuStrip.Name = "setContextMenuStrip";
            this.setContextMenuStrip.Size = new System.Drawing.Size(240, 120);
            this.setContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.setContextMenuStrip_Opening);
            // 
            // newSetFileToolStripMenuItem
            // 
            this.newSetFileToolStripMenuItem.Name = "newSetFileToolStripMenuItem";
            this.newSetFileToolStripMenuItem.Size = new System.Drawing.Size(239, 22);
            this.newSetFileToolStripMenuItem.Text = "New Option File (*.opt)";
            this.newSetFileToolStripMenuItem.Click += new System.EventHandler(this.newSetFileToolStripMenuItem_Click);
            // 
            // viewOptionFileToolStripMenuItem
            // 
            this.viewOptionFileToolStripMenuItem.Name = "viewOptionFileToolStripMenuItem";
            this.viewOptionFileToolStripMenuItem.Size = new System.Drawing.Size(239, 22);
            this.viewOptionFileToolStripMenuItem.Text = "View Option File";
            this.viewOptionFileToolStripMenuItem.Click += new System.EventHandler(this.showSetFileToolStripMenuItem_Click);
            // 
            // editSetFileToolStripMenuItem
            // 
            this.editSetFileToolStripMenuItem.Name = "editSetFileToolStripMenuItem";
            this.editSetFileToolStripMenuItem.Size = new System.Drawing.Size(239, 22);
            this.editSetFileToolStripMenuItem.Text = "Edit Option File";
            this.editSetFileToolStripMenuItem.Click += new System.EventHandler(this.editSetFileToolStripMenuItem_Click);
            // 
            // setFileToToolStripMenuItem
            // 
            this.setFileToToolStripMenuItem.Name = "setFileToToolStripMenuItem";
            this.setFileToToolStripMenuItem.Size = new System.Drawing.Size(239, 22);
            this.setFileToToolStripMenuItem.Text = "Change To Another Option File";
            this.setFileToToolStripMenuItem.Click += new System.EventHandler(this.setFileToToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(236, 6);
            // 
            // showdFileToolStripMenuItem1
            // 
            this.showdFileToolStripMenuItem1.Name = "showdFileToolStripMenuItem1";
            this.showdFileToolStripMenuItem1.Size = new System.Drawing.Size(239, 22);
            this.showdFileToolStripMenuItem1.Text = "Display Model Input File";
            this.showdFileToolStripMenuItem1.Click += new System.EventHandler(this.showdFileToolStripMenuItem1_Click);
            // 
            // outContextMenuStrip
            // 
            this.outContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.setOutFileToToolStripMenuItem,
            this.clearOutFileToolStripMenuItem});
            this.outContextMenuStrip.Name = "outContextMenuStrip";
            this.outContextMenuStrip.Size = new System.Drawing.Size(152, 48);
            // 
            // setOutFileToToolStripMenuItem
            // 
            this.setOutFileToToolStripMenuItem.Name = "setOutFileToToolStripMenuItem";
            this.setOutFileToToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this.setOutFileToToolStripMenuItem.Text = "Set Out File To";
            this.setOutFileToToolStripMenuItem.Click += new System.EventHandler(this.setOutFileToToolStripMenuItem_Click);
            // 
            // clearOutFileToolStripMenuItem
            // 
            this.clearOutFileToolStripMenuItem.Name = "clearOutFileToolStripMenuItem";
            this.clearOutFileToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this.clearOutFileToolStripMenuItem.Text = "Clear Out File";
            this.clearOutFileToolStripMenuItem.Click += new System.EventHandler(this.clearOutFileToolStripMenuItem_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripButton,
            this.printToolStripButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(873, 25);
            this.toolStrip1.TabIndex = 4;
            this.toolStrip1.Text = "toolStrip2";
            // 
            // saveToolStripButton
            // 
            this.saveToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.saveToolStripButton.Enabled = false;
            this.saveToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("saveToolStripButton.Image")));
            this.saveToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.saveToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveToolStripButton.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.saveToolStripButton.MergeIndex = 2;
            this.saveToolStripButton.Name = "saveToolStripButton";
            this.saveToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.saveToolStripButton.Text = "saveToolStripButton";
            this.saveToolStripButton.ToolTipText = "Save Current Session";
            this.saveToolStripButton.Click += new System.EventHandler(this.saveSessionToolStripMenuItem_Click);
            // 
            // printToolStripButton
            // 
            this.printToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.printToolStripButton.Enabled = false;
            this.printToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("printToolStripButton.Image")));
            this.printToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.printToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.printToolStripButton.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.printToolStripButton.Name = "printToolStripButton";
            this.printToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.printToolStripButton.Text = "printToolStripButton";
            this.printToolStripButton.ToolTipText = "Print Current Session";
            this.printToolStripButton.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            // 
            // printDocument1
            // 
            this.printDocument1.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.printDocument1_BeginPrint);
            this.printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
            // 
            // pageSetupDialog1
            // 
            this.pageSetupDialog1.Document = this.printDocument1;
            // 
            // printDialog1
            // 
            this.printDialog1.Document = this.printDocument1;
            this.printDialog1.UseEXDialog = true;
            // 
            // printPreviewDialog1
            // 
            this.printPreviewDialog1.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.ClientSize = new System.Drawing.Size(396, 296);
            this.printPreviewDialog1.Document = this.printDocument1;
            this.printPreviewDialog1.Enabled = true;
            this.printPreviewDialog1.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog1.Icon")));
            this.printPreviewDialog1.Name = "printPreviewDialog1";
            this.printPreviewDialog1.Visible = false;
            // 
            // modelContextMenuStrip
            // 
            this.modelContextMenuStrip.Name = "modelContextMenuStrip";
            this.modelContextMenuStrip.Size = new System.Drawing.Size(61, 4);
            // 
            // sessionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.ClientSize = new System.Drawing.Size(873, 257);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.statusStrip2);
            this.Controls.Add(this.menuStrip2);
            this.HelpButton = true;
            this.MainMenuStrip = this.menuStrip2;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "sessionForm";
            this.Tag = "This is similar to MS Excel spreadsheet, use to create/edit a model run.";
            this.Text = "sessionForm";
            this.Activated += new System.EventHandler(this.sessionForm_Activated);
            this.Load += new System.EventHandler(this.sessionForm_Load);
            this.ResizeEnd += new System.EventHandler(this.sessionForm_ResizeEnd);
            this.SizeChanged += new System.EventHandler(this.sessionForm_ResizeEnd);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.showHelp);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridView1_MouseDown);
            this.menuStrip2.ResumeLayout(false);
            this.menuStrip2.PerformLayout();
            this.statusStrip2.ResumeLayout(false);
            this.statusStrip2.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.dataContextMenuStrip.ResumeLayout(false);
            this.runContextMenuStrip.ResumeLayout(false);
            this.setContextMenuStrip.ResumeLayout(false);
            this.outContextMenuStrip.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }

}
