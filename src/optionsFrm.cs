/*
 * Builds and drives the options editor for one model chosen through runParms. The constructors
 * create moModel. InitVariables turns each visible entry of moModel.optionVars into a combo box,
 * check box or text box, filed by its Location into the column, optimizer, parameter and other
 * grids and their control dictionaries. Every save passes through saveAllDGV2Xml, which runs the
 * saveAll2Xml checks on moModel.optionVars before writing the option file. In run mode the Run
 * button saves, checks the output name and starts a BackgroundWorker that executes the model; the
 * completion handler, on the UI thread, opens the graph or text output. The constructor, then
 * InitVariables, must run before any button handler, since they create the model, the error log
 * and the dynamic controls those handlers use.
 */
namespace BMDS20
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Text;
    using System.IO;
    using System.ComponentModel;

    using BMDS;
    using sbsCbo;

    /// <summary>
    /// Displays one of the (Options) panels for one of the BMDS model's option form
    /// </summary>
    public partial class optionsFrm : optionBaseFrm
    {
        #region constructor
        /// <summary>
        /// Default constructor.
        /// </summary>
        public optionsFrm()
        {
            // InitializeComponent creates the fixed layout, and every later step reads or adds to
            // controls it creates, so it must stay first.
            InitializeComponent();

            StringBuilder tmpBuf = new StringBuilder("");
            tmpBuf.Append(@"Data\Untitled.opt");

            // The two strings are joined with no separator added, so the home path has to end in a
            // backslash. Example: a home of "C:\Home\" gives "C:\Home\Data\Untitled.opt".
            msSettingFile = CMiscellaneous.getBMDS_HOME() + tmpBuf.ToString();

            // Windows default event handling
            base.Closing += new CancelEventHandler(optionForm_Closing);

            // bInitialized is set true only near the end of InitVariables, so while it is false
            // the dynamic controls and default values have not been built.
            bInitialized = false;
        }

        /// <summary>
        /// Constructor with inputs required for BMDS Mdi children windows (New/View/Edit session).
        /// </summary>
        /// <param name="mForm">Parent form.</param>
        /// <param name="rPar">Specifications for appearance of the view.</param>
        public optionsFrm(mainForm mForm, ref CRunParams rPar, DataGridView dgv)
        {
            InitializeComponent();

            this.mParentForm = mForm;
            this.runParms = rPar;

            // By default, options screen will always close
            LastAct = eLastAct.none;

            // Cleared until InitVariables completes. bNewFile, set next, is true for create and
            // run sessions. It decides whether saving prompts for a file name and whether the
            // option file path from runParms is adopted below.
            bInitialized = false;

            // Flag for new or existing option file.
            bNewFile = (runParms.doWhat == eToDo.create
                        || runParms.doWhat == eToDo.run);

            // Trick to re-attach this form to main body
            if (runParms.doWhat == eToDo.run && mParentForm != null)
                this.MdiParent = mParentForm;

            // parent window caption
            msSsnCaption = runParms.Caption;

            // dGrid is assigned only when a grid is passed; with null it keeps its field default.
            if (dgv != null) dGrid = (DataGridView)dgv;

            // Create Model Selected object
            moModel = CMiscellaneous.createModel(runParms);
            // Edit and view sessions load an existing option file, so both the form and the model
            // take its path. Create and run sessions keep whatever setting file createModel gave
            // the model.
            if (!bNewFile)
            {
                msSettingFile = runParms.OptionFile;
                moModel.SettingFile = runParms.OptionFile;
            }

            moModel.DataFile = rPar.DaxFile;
            // The data file is loaded into the model only in run mode and only when the path names
            // an existing file. In other modes moModel.DataFile is set but doUseData is not
            // called.
            if (!string.IsNullOrEmpty(rPar.DaxFile) && System.IO.File.Exists(rPar.DaxFile) && runParms.doWhat == eToDo.run)
            {
                moModel.doUseData(rPar.DaxFile);
            }

            // Covers existing-file sessions other than edit, such as view. Together with the
            // run-mode check above, create and edit sessions get no MdiParent from this
            // constructor.
            if (!bNewFile && runParms.doWhat != eToDo.edit) this.MdiParent = mParentForm;

            // Create the RUN worker thread.
            InitializeBackgroundWorker();
            // Windows default event handling
            base.Closing += new CancelEventHandler(optionForm_Closing);
        }
        #endregion

        /// <summary>
        /// Setup the thread worker for executing BMDS process.
        /// </summary>
        private void InitializeBackgroundWorker() 
        {
            // Worker thread to run BMDS
            backgroundWorker1 = new BackgroundWorker();
            // Without this flag, CancelAsync in runBtn_Click would throw InvalidOperationException
            // instead of setting CancellationPending.
            backgroundWorker1.WorkerSupportsCancellation = true;
            // DoWork runs on a thread-pool thread, so execute_Cmd reaches UI-bound work only
            // through Invoke.
            backgroundWorker1.DoWork += 
                new DoWorkEventHandler(backgroundWorker1_DoWork);
            // RunWorkerCompleted is raised on the thread that called RunWorkerAsync, here the UI
            // thread. That lets the completion handler touch controls and show forms directly.
            backgroundWorker1.RunWorkerCompleted +=
                new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
        }

        /// <summary>
        /// Event handler for the RUN button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void runBtn_Click(object sender, EventArgs e)
        {
            // The log is cleared on every click, including the click that cancels, so messages
            // from an earlier run or check do not carry over.
            errSWLog.clearFields();
            // Use this to cancel execution by clicking on the Cancel button while BMDS is busy running.
            if (runBtn.Text == "Cancel")
            {
                // The button text is the run state: "Cancel" means a run is active. CancelAsync
                // only sets CancellationPending, and execute_Cmd reads that flag once, before any
                // step starts. A request made while the model is already executing therefore does
                // not stop it.
                backgroundWorker1.CancelAsync();
                return;
            }
        
            //-------------------------------------------------------------
            // Save any changes made before running the model.
            //-------------------------------------------------------------
            if (!saveAll2Xml()) return;

            //-------------------------------------------------------------
            // Validate file name being saved to.
            //-------------------------------------------------------------
            eErrors errors = CMiscellaneous.validateFilename(
                 moModel.OutFile,
                 errSWLog,
                 eFileTypes.outFile,
                 RegError.no
                 );
            // By now saveAll2Xml has checked the options and shown its own messages on failure.
            // validateFilename returns eErrors flags for the output name and writes any text to
            // errSWLog. checkEvalFileResult decides whether those flags still allow the run.
            if (CMiscellaneous.checkEvalFileResult(errors))
            {
                // eErrors is tested as a bit set. The run may pass while still carrying
                // bmdsLenOver_Err; in that case the model switches to short file names before
                // executing. The completion handler later sees isShortName() and copies the
                // results back.
                if ((errors & eErrors.bmdsLenOver_Err) == eErrors.bmdsLenOver_Err)
                {
                    moModel.doShortName();
                }
            }
            else
            {
                // A rejected name with no logged text returns silently; otherwise the whole log is
                // shown in one error box before returning.
                if (!string.IsNullOrEmpty(errSWLog.StrWriter.ToString()))
                {
                    MessageBox.Show(errSWLog.StrWriter.ToString(), "Unexpected Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return;
            }

            Cursor.Current = Cursors.WaitCursor;
            // Cleared again after validation so the worker starts with an empty log. The
            // completion handler treats any text left there as a failed run.
            errSWLog.clearFields();
            
            // Closing is blocked while the worker runs: both the Close button and the title-bar
            // close box are removed until the completion handler restores them.
            closeButton.Enabled = false;
            ControlBox = false;  // This removes the X system close button.

            // The next click on this button now takes the cancel branch at the top of this method.
            // That also keeps RunWorkerAsync from being called on a busy worker, where it would
            // throw.
            runBtn.Text = "Cancel";
            
            // Thread for running the BMDS program...
            backgroundWorker1.WorkerSupportsCancellation = true;
            // RunWorkerAsync returns at once; the remaining work happens in DoWork and then
            // RunWorkerCompleted.
            backgroundWorker1.RunWorkerAsync();
        }

        /// <summary>
        /// Run BMDS in the background, after validating all parameters/options.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            // e.Result receives execute_Cmd's value, but the completion handler never reads it. It
            // judges the run from e.Error, e.Cancelled, errSWLog and the files on disk.
            e.Result = execute_Cmd(worker, e);
        }
        
        /// <summary>
        /// Runs the model steps as a fixed chain: write the model input, execute it, plot, prepare
        /// and build the graph file. Each step runs only if the one before returned true, and the
        /// first false ends the chain. A failing step reports through errSWLog, which the
        /// completion handler displays.
        /// </summary>
        private long execute_Cmd(BackgroundWorker w, DoWorkEventArgs e)
        {
            //-------------------------------------------------------------
            // .... * Execute the BMDS in a separate thread ........
            //-------------------------------------------------------------
            long errCode = 0;
            // This is the only cancellation check, so cancellation takes effect only when
            // requested before work begins.
            if (w.CancellationPending)
            {
                // Setting e.Cancel makes e.Cancelled true in the completion handler, which then
                // skips all messages and output display and only resets the buttons.
                e.Cancel = true;
            }
            else
            {
                // save information to xml (just to be sure)
                if (moModel.dataMap.Count == 0)
                {
                    // An empty dataMap makes the options get saved first. saveAllDGV2Xml shows
                    // message boxes and updates the parent's status label, so it is marshalled to
                    // the UI thread with Invoke, which blocks this worker until it returns. On a
                    // failed save the chain stops before executing anything; on success the
                    // model's setting file becomes FileOpt.
                    if (!(bool)this.Invoke(new Func<string, bool>(saveAllDGV2Xml), moModel.FileOpt))
                        return errCode;
                    else
                        moModel.SettingFile = moModel.FileOpt;
                }

                // Cleared so only messages from the steps below remain when the completion handler
                // checks the log.
                errSWLog.clearFields();
                if (moModel.DoDFile())
                {
                    //-------------------------------------------------------------
                    //  .... run/execute .OO
                    //-------------------------------------------------------------
                    if (CMiscellaneous.executeModel(moModel, ref errSWLog))
                    {
                        //-------------------------------------------------------------
                        // .... create plot (._CO file)
                        //-------------------------------------------------------------
                        if (CMiscellaneous.plotModel(moModel, null))
                        {
                            //-------------------------------------------------------------
                            //  .... print graph
                            //-------------------------------------------------------------
                            if (CMiscellaneous.createEmfPlotfile(moModel))
                            {
                                // Success needs the output file to exist, createEmf to succeed,
                                // and both graph and output files to exist afterwards. The &&
                                // operators stop at the first false, so createEmf is skipped when
                                // no output file exists.
                                if (File.Exists(moModel.OutFile)
                                 && CMiscellaneous.createEmf(moModel)
                                 && File.Exists(moModel.GraphFile)
                                 && File.Exists(moModel.OutFile)
                                 )
                                {
                                    // Returns from inside the chain with the same value errCode
                                    // holds.
                                    return 0;
                                }
                            }
                        }
                        else
                        {
                            // Some of the abnormal termination of executable files:
                            //      * ProbitNC-v200.exe
                            //      * QuanalQC-v200.exe
                            //      * Polyk-2.1.exe
                            //      * ...
                            if (File.Exists(moModel.OutFile))
                            {
                                // A failed plot still counts as a finished run if the model wrote
                                // its output file. The completion handler then opens the text
                                // output alone, because no graph file exists.
                                return 0;
                            }
                        }
                    }
                }
            }
            // errCode is never changed, so every path returns 0.
            return errCode;
        }

        /// <summary>
        /// This event handler deals with the results of the
        /// background operation (DoWork event).
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void backgroundWorker1_RunWorkerCompleted(
            object sender, RunWorkerCompletedEventArgs e)
        {
            // Back on the UI thread; every branch below ends by restoring the buttons.
            Cursor.Current = Cursors.Default;
            // e.Error is set when DoWork threw. Only the model name is reported, and errSWLog is
            // not shown in this case.
            if (e.Error != null)
                MessageBox.Show(string.Format("Problem encountered processing {0}\n", 
                                              moModel.ModelName));
            else if (!e.Cancelled)
            {
                // Any logged text after a run that was neither cancelled nor threw is shown as an
                // abort. The output files are then neither copied nor opened, even if they exist.
                if (!string.IsNullOrEmpty(errSWLog.StrWriter.ToString()))
                {
                    // "Process Aborted" is shown for any logged text, including messages from
                    // steps late in the chain.
                    MessageBox.Show(errSWLog.StrWriter.ToString(), "Process Aborted", 
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    // isShortName() is true when runBtn_Click called doShortName because the
                    // output name was too long. Then all results are copied back under the long
                    // names and IsBMDSFiles is set; otherwise only the oo2File output is copied
                    // from its short name.
                    if (moModel.isShortName())
                    {
                        //-------------------------------------------------------------
                        // translate and copy the contents from short-size named files
                        //-------------------------------------------------------------
                        moModel.copyAllShort();

                        // flag to ensure all files in short names
                        moModel.IsBMDSFiles = true;
                    }
                    else
                    {
                        //-------------------------------------------------------------
                        // copy the contents from the generated OO file (short-size)
                        //-------------------------------------------------------------
                        moModel.copyShort2Long(eFileTypes.oo2File);
                    }

                    // run model label should appear if only two file are available
                    if (File.Exists(moModel.GraphFile) 
                        && File.Exists(moModel.OutFile))
                    {
                        // With both graph and output files present, the combined graph and output
                        // view opens. With only the output file, a text viewer opens; with
                        // neither, nothing is shown and no message says so.
                        CMiscellaneous.showGraphOutForm(moModel, mParentForm);
                    }
                    else if (File.Exists(moModel.OutFile))
                    {
                        TextIOForm openFile = new TextIOForm(moModel.OutFile);
                        // The viewer is shown only if it loads the file. It joins this form's MDI
                        // parent, which is null when this form has none.
                        if (openFile.InitVariables(false))
                        {
                            openFile.MdiParent = this.MdiParent;
                            openFile.Show();
                        }
                    }
                }
            }

            // Restored after every outcome, including errors and cancellation, so the form can
            // close again and the next click on runBtn starts a new run.
            closeButton.Enabled = true;
            ControlBox = true;

            runBtn.Text = "Run";

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Process hot keys
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Makes Enter act like Tab. When the form has no AcceptButton and the focused control
            // is not a multiline text box, focus moves to the next tab stop (forward, nested,
            // wrapping) and returning true consumes the key. Multiline boxes keep Enter for new
            // lines, and any other key goes to the base class.
            if (keyData == Keys.Return)
            {
                if (base.AcceptButton == null)
                {
                    TextBoxBase txtbx = this.ActiveControl as TextBoxBase;
                    if (txtbx == null || !txtbx.Multiline)
                    {
                        this.SelectNextControl(this.ActiveControl, true, true, true, true);
                        return true;
                    }
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Initialize all User Control controllers/variables
        /// This method is used by new/edit/view option file.
        /// </summary>
        public override bool InitVariables(bool bOpen)
        {
            // Tooltip texts come from the buttons' Tag strings set in InitializeComponent; a null
            // Tag would throw here. AutoPopDelay is in milliseconds, so each tip stays for two
            // seconds.
            ToolTip toolTip1 = new ToolTip();
            toolTip1.AutoPopDelay = 2000;

            toolTip1.SetToolTip(this.outBrowseBtn, this.outBrowseBtn.Tag.ToString());
            toolTip1.SetToolTip(this.dataFileShowBtn, this.dataFileShowBtn.Tag.ToString());

            // errSWLog is created only here, so runBtn_Click and the worker need InitVariables to
            // have run first.
            errSWLog = new ErrorLogStringWriter();

            // Initialize
            this.components = new System.ComponentModel.Container();
            // components is created here, not in InitializeComponent. Dispose disposes it, so the
            // ErrorProvider added to it is released with the form.
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            // NeverBlink keeps any error icon steady; setting ContainerControl to this form lets
            // the provider place icons beside controls on it.
            this.errorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider1.ContainerControl = this;
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();

            // Progress bar
            mMainTStripStatusLabel = (ToolStripStatusLabel)mParentForm.statusStrip1.Items["leftToolStripStatusLabel"];
            // The parent's status strip items are looked up by name, and the string indexer gives
            // null for an unknown name. Both items must therefore exist, or the property sets
            // below throw.
            ToolStripProgressBar theProgBar = (ToolStripProgressBar)mParentForm.statusStrip1.Items["toolStripProgressBar"];
            // Marquee style animates without a value, showing activity while the option controls
            // are built. It is hidden again once building ends or the model cannot be created.
            theProgBar.Style = ProgressBarStyle.Marquee;
            theProgBar.Enabled = true;
            theProgBar.Visible = true;

            // Increment counter
            mainForm.miMdiKidCount++;

            // process each option controls
            bool returnFlag = false;
            this.toolStripStatusLabel1.Text = "";
            // Caption rules: create joins the session caption with "->" to "New", and run shows
            // just "New". Example: a create session captioned "Session1" becomes "Session1->New";
            // with an empty caption it becomes just "New".
            switch (runParms.doWhat)
            {
                case eToDo.create :
                    this.Text = this.msSsnCaption + (string.IsNullOrEmpty(msSsnCaption) ? "":"->") + "New";
                    break;

                case eToDo.edit :
                case eToDo.view :
                    // Edit and view show the option file path in place of "New". Example: session
                    // "Session1" with option file "C:\opts\a.opt" gives "Session1->C:\opts\a.opt";
                    // with no option file it ends in "New".
                    this.Text = runParms.Caption + (string.IsNullOrEmpty(runParms.Caption) ? "":"->")
                        + (!string.IsNullOrEmpty(runParms.OptionFile) ? runParms.OptionFile : "New");
                    break;

                case eToDo.run :
                    // saveButton_Click later replaces "New" in this caption with the saved file's
                    // path.
                    this.Text = "New";
                    break;

                default : break;
             }

             // Both builders are reused as scratch buffers through the rest of this method and are
             // cleared before each use.
             StringBuilder sbName = new StringBuilder();
             StringBuilder sbOpt  = new StringBuilder();

            // Populate DataFile if there's one
            if (runParms.daxExist())
            {
                sbName.Append(DataFile);
                // Replace is case-sensitive and acts on every occurrence: "run.dax" becomes
                // "run.out", while "RUN.DAX" is left unchanged.
                sbName.Replace(".dax", ".out");
            }

            //-------------------------------------------------------------
            // Redundant in case that model was not initialized before
            //-------------------------------------------------------------
            if (moModel == null && !string.IsNullOrEmpty(runParms.ModelName)
             && !string.IsNullOrEmpty(runParms.DaxFile))
            {
                // Reached only when the constructor did not create a model. A new session without
                // an option file falls back to SysData\Setting.xml under the home folder.
                if (bNewFile && string.IsNullOrEmpty(runParms.OptionFile))
                {
                    // use the system option file
                    runParms.OptionFile = CMiscellaneous.getBMDS_HOME() + @"SysData\Setting.xml";
                }
                // Create the Model instance.
                moModel = CMiscellaneous.createModel(runParms.ModelName, runParms.DaxFile, runParms.OptionFile);
            }

            // With still no model there is nothing to build, so the progress bar is hidden and the
            // form reports failure to its caller.
            if (moModel == null)
            {
                theProgBar.Visible = false;
                theProgBar.Enabled = false;
                return false;
            }

            moModel.GroupName = runParms.ModelGroup;
            // moModel.InitVariables fills optionVars. On failure this method returns at once,
            // before any panel is built.
            returnFlag = moModel.InitVariables(null);
            if (!returnFlag)
            {
                return returnFlag;
            }

            // 0. table layout panel for advanced setting
            adv2panel = new System.Windows.Forms.Panel();
            // adv2panel scrolls when the parameter rows overflow. It sits in row 1 of
            // adv2TableLayoutPanel, beneath the header row.
            adv2panel.AutoScroll = true;
            adv2panel.BackColor = System.Drawing.Color.White;
            adv2panel.Dock = System.Windows.Forms.DockStyle.Fill;
            adv2panel.Location = new System.Drawing.Point(0, 20);
            adv2panel.Margin = new System.Windows.Forms.Padding(0);
            adv2panel.Name = "adv2panel";
            adv2panel.Size = new System.Drawing.Size(296, 105);
            adv2panel.TabIndex = 0;

            this.adv2TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.adv2TableLayoutPanel.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.adv2TableLayoutPanel.ColumnCount = 1;
            this.adv2TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.adv2TableLayoutPanel.Controls.Add(this.adv2panel, 0, 1);
            this.adv2TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.adv2TableLayoutPanel.Location = new System.Drawing.Point(3, 17);
            this.adv2TableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.adv2TableLayoutPanel.Name = "adv2TableLayoutPanel";
            this.adv2TableLayoutPanel.RowCount = 2;
            // Row 0 is a fixed 20-pixel header for the Parameters, Options and Values labels added
            // later; row 1 takes all remaining height.
            this.adv2TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.adv2TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.adv2TableLayoutPanel.Size = new System.Drawing.Size(296, 125);
            this.adv2TableLayoutPanel.TabIndex = 0;
            // This table goes into parameterGroupBox, the third row of the left-hand layout.
            this.parameterGroupBox.Controls.Add(this.adv2TableLayoutPanel);
            
            // returnFlag is always true here, because the false case returned above.
            if (returnFlag)
            {
                this.toolStripStatusLabel1.Text = moModel.ToString();
                // The dose group count from the data is kept in nDoseGroups. When the model has a
                // DGRPS option, the count also goes into that option's Value, so the DGRPS control
                // below starts from the current data rather than the stored file.
                nDoseGroups = moModel.calculateDoseGroups();
                if (moModel.optionVars.ContainsKey("DGRPS"))
                {
                    moModel.optionVars["DGRPS"].Value = nDoseGroups.ToString();
                }

                // holder for Selection options list
                string[] chkOptionList = null;
                // chkOptionList is shared across the loop: the first Adv option that reaches the
                // parameter branch fills it, and later ones reuse it.
                string[] chkAdvOpts    = null;

                optsCboBox cbocntrl = null;
                optsChkBox cchkCntrl = null;
                optsTxtBox ctxtCntrl = null;

                // One pass over optionVars creates one control per visible option (two for
                // parameter rows). Options whose State contains "Invisible" get no control, so
                // they are absent from every control dictionary. Code below that indexes by key,
                // such as aOtherCtrl["DGRPS"], needs that option to be visible.
                foreach (string strCode in moModel.optionVars.Keys)
                {
                    // Required by Stared models
                    if (!moModel.optionVars[strCode].State.Contains("Invisible"))
                    {
                        // Reset each pass so a control from the previous option is never reused.
                        cbocntrl = null;
                        cchkCntrl = null;
                        ctxtCntrl = null;

                        // Location chooses the panel: "Col" goes to the column grid, "Std" to the
                        // other grid, and "Adv" to one of the two advanced grids. Any other value
                        // gets no control.
                        switch (moModel.optionVars[strCode].Location)
                        {
                            // .......................................................
                            // Populate generated columns combobox.
                            // .......................................................
                            case "Col" :
                                // The stored value is kept only when it matches one of the data's
                                // column headers; otherwise the combo starts empty. Example:
                                // headers {"Dose","N","Incidence"} and a stored "Response" give
                                // "".
                                cbocntrl = new optsCboBox(moModel.optionVars[strCode].Name,
                                                              (Array.IndexOf(moModel.m_aColHeaders, 
                                                                                moModel.optionVars[strCode].Value) > -1
                                                               ? moModel.optionVars[strCode].Value : ""),
                                                              moModel.optionVars[strCode].Selected,
                                                              moModel.optionVars[strCode].Caption,
                                                              moModel.optionVars[strCode].DataType,
                                                              moModel.optionVars[strCode].State,
                                                              this);
                                // fill options with available column headers
                                for (int i = 0; i < moModel.m_aColHeaders.GetLength(0); i++)
                                {
                                    // Items follow the header order of m_aColHeaders.
                                    cbocntrl.Items.Add(moModel.m_aColHeaders[i]);
                                }
                                cbocntrl.Text = moModel.optionVars[strCode].Value;
                                // Dictionary.Add throws on a repeated key, so option Names must be
                                // unique within each control dictionary.
                                aColCtrl.Add(moModel.optionVars[strCode].Name, cbocntrl);
                                break;

                            // .......................................................
                            // Include these as others (not advance)
                            // .......................................................
                            case "Std" :
                                // Std options: Boolean data gets a check box. String data gets a
                                // combo when it has a SelectOpt list and a text box when it does
                                // not. Every other data type gets a text box.
                                if (moModel.optionVars[strCode].DataType.Contains("Boolean"))
                                {
                                    cchkCntrl = new optsChkBox(moModel.optionVars[strCode].Name,
                                                                  moModel.optionVars[strCode].Value,
                                                                  moModel.optionVars[strCode].Selected,
                                                                  moModel.optionVars[strCode].Caption,
                                                                  moModel.optionVars[strCode].DataType,
                                                                  moModel.optionVars[strCode].State,
                                                                  this);
                                    // Check boxes go into aOtherCtrl like every other Std control,
                                    // so the other grid mixes all three control kinds.
                                    aOtherCtrl.Add(moModel.optionVars[strCode].Name, cchkCntrl);
                                }
                                else if (moModel.optionVars[strCode].DataType.Contains("String"))
                                {
                                    sbOpt.Remove(0, sbOpt.Length);
                                    sbOpt.Append(moModel.optionVars[strCode].SelectOpt);
                                    if (!string.IsNullOrEmpty(sbOpt.ToString()))
                                    {
                                        // Make an exception to the Exponential model generated standard column option box.
                                        if (strCode.Contains("ADVD") && moModel.ModelName.Contains("Exponential"))
                                        {
                                            sbName.Remove(0, sbName.Length);
                                            // For the Exponential ADVD option, the list comes
                                            // straight from SelectOpt with every "Automatic:"
                                            // removed and the rest split on ':'. Example:
                                            // "Automatic:A:B" becomes {"A","B"}.
                                            sbName.Append(sbOpt.ToString().Replace("Automatic:",""));
                                            chkAdvOpts = sbName.ToString().Split(':');
                                        }
                                        else
                                        {
                                            // Other String options build their list through
                                            // createOptSelections.
                                            chkAdvOpts = moModel.optionVars[strCode].createOptSelections();
                                        }

                                        cbocntrl = new optsCboBox(moModel.optionVars[strCode].Name,
                                                                  moModel.optionVars[strCode].Value,
                                                                  moModel.optionVars[strCode].Selected,
                                                                  moModel.optionVars[strCode].Caption,
                                                                  moModel.optionVars[strCode].DataType,
                                                                  moModel.optionVars[strCode].State,
                                                                  this);

                                        // The BMRT option of a Continuous model not named "Hill"
                                        // skips an "Extra" entry. Hill and non-Continuous models
                                        // keep it.
                                        for (int i = 0; i < chkAdvOpts.GetLength(0); i++)
                                        {
                                            // Hill model required special case
                                            if (strCode == "BMRT" && chkAdvOpts[i] == "Extra"
                                             && moModel.GroupName == "Continuous" 
                                             && moModel.ModelName != "Hill"
                                             )
                                                continue;

                                            cbocntrl.Items.Add(chkAdvOpts[i]);
                                        }
                                        cbocntrl.Text = moModel.optionVars[strCode].Value;
                                        aOtherCtrl.Add(moModel.optionVars[strCode].Name, cbocntrl);
                                    }
                                    // Else for those without option list, create a TextBox instead.
                                    else
                                    {
                                        // Without a list, the option is entered as free text.
                                        ctxtCntrl = new optsTxtBox(moModel.optionVars[strCode].Name,
                                                                  moModel.optionVars[strCode].Value,
                                                                  moModel.optionVars[strCode].Selected,
                                                                  moModel.optionVars[strCode].Caption,
                                                                  moModel.optionVars[strCode].DataType,
                                                                  moModel.optionVars[strCode].State,
                                                                  this);
                                        aOtherCtrl.Add(moModel.optionVars[strCode].Name, ctxtCntrl);
                                    }
                                }
                                else
                                {
                                    ctxtCntrl = new optsTxtBox(moModel.optionVars[strCode].Name,
                                                              moModel.optionVars[strCode].Value,
                                                              moModel.optionVars[strCode].Selected,
                                                              moModel.optionVars[strCode].Caption,
                                                              moModel.optionVars[strCode].DataType,
                                                              moModel.optionVars[strCode].State,
                                                              this);
                                    aOtherCtrl.Add(moModel.optionVars[strCode].Name, ctxtCntrl);
                                }
                                break;

                            // .......................................................
                            // Populate class level panel for Advance options here.
                            // .......................................................
                            case "Adv":
                                // Adv options with no Selected value, or with DataType exactly
                                // "String", take one control in the first advanced grid. All
                                // others become a parameter row of the second grid, with a mode
                                // combo and a value text box.
                                if (string.IsNullOrEmpty(moModel.optionVars[strCode].Selected)
                                    || moModel.optionVars[strCode].DataType == "String"
                                    )
                                {
                                    // An empty Selected gives a text box. A String option with a
                                    // Selected value gives a combo listing createOptSelections.
                                    if (string.IsNullOrEmpty(moModel.optionVars[strCode].Selected))
                                    {
                                        ctxtCntrl = new optsTxtBox(moModel.optionVars[strCode].Name,
                                                                  moModel.optionVars[strCode].Value,
                                                                  moModel.optionVars[strCode].Selected,
                                                                  moModel.optionVars[strCode].Caption,
                                                                  moModel.optionVars[strCode].DataType,
                                                                  moModel.optionVars[strCode].State, 
                                                                  this);
                                        // aAdv1Ctrl feeds the first advanced grid, the one inside
                                        // adv1Panel.
                                        aAdv1Ctrl.Add(moModel.optionVars[strCode].Name, ctxtCntrl);
                                    }
                                    else
                                    {
                                        chkAdvOpts = moModel.optionVars[strCode].createOptSelections();

                                        cbocntrl = new optsCboBox(moModel.optionVars[strCode].Name,
                                                                  moModel.optionVars[strCode].Value,
                                                                  moModel.optionVars[strCode].Selected,
                                                                  moModel.optionVars[strCode].Caption,
                                                                  moModel.optionVars[strCode].DataType,
                                                                  moModel.optionVars[strCode].State,
                                                                  this);
                                        for (int i = 0; i < chkAdvOpts.GetLength(0); i++)
                                        {
                                            cbocntrl.Items.Add(chkAdvOpts[i]);
                                        }

                                        cbocntrl.Text = moModel.optionVars[strCode].Value;
                                        aAdv1Ctrl.Add(moModel.optionVars[strCode].Name, cbocntrl);
                                    }
                                }
                                else
                                {
                                    // Get the values from Options table.
                                    if (chkOptionList == null || chkOptionList.GetLength(0) == 0)
                                        chkOptionList = moModel.optionVars[strCode].createOptSelections();

                                    // Because chkOptionList is built only once, every parameter
                                    // row lists the same choices as the first such option.
                                    sbName.Remove(0, sbName.Length);
                                    // Value is captured here and written back just before the text
                                    // box is built. The text box therefore starts from the Value
                                    // this option had when the loop reached it.
                                    sbName.Append(moModel.optionVars[strCode].Value);

                                    // The combo receives Selected as its value, so it shows the
                                    // parameter's mode; the text box that follows holds the
                                    // number.
                                    cbocntrl = new optsCboBox(moModel.optionVars[strCode].Name,
                                                              moModel.optionVars[strCode].Selected,
                                                              moModel.optionVars[strCode].Selected,
                                                              moModel.optionVars[strCode].Caption,
                                                              moModel.optionVars[strCode].DataType,
                                                              moModel.optionVars[strCode].State,
                                                              this);

                                    for (int i = 0; i < chkOptionList.GetLength(0); i++)
                                    {
                                        cbocntrl.Items.Add(chkOptionList[i]);
                                    }
                                    cbocntrl.Text = moModel.optionVars[strCode].Selected;
                                    // Every parameter key goes into both aAdv2CboCtrl and
                                    // aAdv2Ctrl. Later code indexes one dictionary with the
                                    // other's keys, so they must match.
                                    aAdv2CboCtrl.Add(moModel.optionVars[strCode].Name, cbocntrl);

                                    moModel.optionVars[strCode].Value = sbName.ToString();
                                    ctxtCntrl = new optsTxtBox(moModel.optionVars[strCode].Name,
                                                              moModel.optionVars[strCode].Value,
                                                              moModel.optionVars[strCode].Selected,
                                                              moModel.optionVars[strCode].Caption,
                                                              moModel.optionVars[strCode].DataType,
                                                              moModel.optionVars[strCode].State,
                                                              this);
                                    aAdv2Ctrl.Add(moModel.optionVars[strCode].Name, ctxtCntrl);
                                }
                                break;
                                
                            default :
                                break;
                        }
                    }
                }



                // Common ............................................................
                // 1. Create the columns panel components.
                this.colGridTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
                // Layout is suspended while rows are added and resumed innermost first. Each
                // container then lays out once instead of after every Add.
                this.columnsGroupBox.SuspendLayout();
                this.colPanel.SuspendLayout();
                this.colGridTableLayoutPanel.SuspendLayout();

                // Table Layout Panel - Columns
                this.colGridTableLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top
                    | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
                // A white background with single cell borders shows the rows as a grid.
                this.colGridTableLayoutPanel.BackColor = System.Drawing.Color.White;
                this.colGridTableLayoutPanel.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
                this.colGridTableLayoutPanel.ColumnCount = 2;
                this.colGridTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 65F));
                this.colGridTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
                this.colGridTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
                this.colGridTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
                this.colGridTableLayoutPanel.Name = "colGridTableLayoutPanel";
                // One 26-pixel row per column control.
                this.colGridTableLayoutPanel.RowCount = aColCtrl.Count;
                for (int i = 0; i < aColCtrl.Count; i++)
                {
                    this.colGridTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
                }
                // The height allows one pixel per horizontal border line, one more than the row
                // count. Example: 4 rows give 4*26 + 5 = 109 pixels.
                this.colGridTableLayoutPanel.Size = new System.Drawing.Size(colPanel.Size.Width, 
                    this.colGridTableLayoutPanel.RowCount * 26 + (this.colGridTableLayoutPanel.RowCount + 1));

                // colAss exists only when there is a column control. With none, the loop below
                // does not run, so colAss is never used while null.
                if (aColCtrl.Count > 0)  colAss = new CcolAssignment();

                int j = 0;
                foreach (string strKey in aColCtrl.Keys)
                {
                    Label lblRow = new System.Windows.Forms.Label();
                    lblRow.ForeColor = Color.Black;
                    lblRow.Dock = DockStyle.Fill;
                    lblRow.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                    // Each row's label text comes from its control's AccessibleDescription.
                    lblRow.Text = aColCtrl[strKey].AccessibleDescription;

                    // Populate TableLayoutPanel
                    colGridTableLayoutPanel.Controls.Add(lblRow, 0, j);
                    colGridTableLayoutPanel.Controls.Add(aColCtrl[strKey], 1, j);

                    // Read-only sessions disable the control. addColAss, next, records each column
                    // key with the text shown when the form opened.
                    aColCtrl[strKey].Enabled = !bReadOnly;

                    // Populate dictionary
                    colAss.addColAss(strKey, aColCtrl[strKey].Text);
                    j++;
                }

                this.colGridTableLayoutPanel.TabIndex = 0;
                // The grid goes into colPanel, which scrolls when the rows outgrow it.
                this.colPanel.Controls.Add(this.colGridTableLayoutPanel);
                
                this.colGridTableLayoutPanel.ResumeLayout(false);
                this.colGridTableLayoutPanel.PerformLayout();

                this.colPanel.ResumeLayout(false);
                this.colPanel.PerformLayout();

                this.columnsGroupBox.ResumeLayout(false);
                this.columnsGroupBox.PerformLayout();

                // 2. Create the Advanced panel #1 components.
                this.adv1GridTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
                this.adv1Panel.SuspendLayout();
                this.adv1GridTableLayoutPanel.SuspendLayout();

                // Table Layout Panel - Advanced
                this.adv1GridTableLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top
                    | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
                this.adv1GridTableLayoutPanel.BackColor = System.Drawing.Color.White;
                this.adv1GridTableLayoutPanel.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
                this.adv1GridTableLayoutPanel.ColumnCount = 2;
                this.adv1GridTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 65F));
                this.adv1GridTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
                this.adv1GridTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
                this.adv1GridTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
                this.adv1GridTableLayoutPanel.Name = "adv1GridTableLayoutPanel";
                // Same layout as the column grid: one 26-pixel row per control, height rows*26 +
                // rows + 1.
                this.adv1GridTableLayoutPanel.RowCount = aAdv1Ctrl.Count;
                for (int i = 0; i < aAdv1Ctrl.Count; i++)
                {
                    this.adv1GridTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
                }
                this.adv1GridTableLayoutPanel.Size = new System.Drawing.Size(adv1Panel.Size.Width, 
                    this.adv1GridTableLayoutPanel.RowCount * 26 + (this.adv1GridTableLayoutPanel.RowCount + 1));

                j = 0;
                foreach (string strKey in aAdv1Ctrl.Keys)
                {
                    Label lblRow = new System.Windows.Forms.Label();
                    lblRow.ForeColor = Color.Black;
                    lblRow.Dock = DockStyle.Fill;
                    lblRow.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                    lblRow.Text = aAdv1Ctrl[strKey].AccessibleDescription;

                    // Populate TableLayoutPanel
                    adv1GridTableLayoutPanel.Controls.Add(lblRow, 0, j);
                    adv1GridTableLayoutPanel.Controls.Add(aAdv1Ctrl[strKey], 1, j);
                    // Read-only sessions disable the control; unlike the column grid, nothing is
                    // recorded here.
                    aAdv1Ctrl[strKey].Enabled = !bReadOnly;

                    j++;
                }
                this.adv1GridTableLayoutPanel.TabIndex = 1;
                this.adv1Panel.Controls.Add(this.adv1GridTableLayoutPanel);

                this.adv1GridTableLayoutPanel.ResumeLayout(false);
                this.adv1GridTableLayoutPanel.PerformLayout();

                this.adv1Panel.ResumeLayout(false);
                // The parameter containers are suspended before the second advanced grid is built
                // and resumed after it is filled.
                this.parameterGroupBox.SuspendLayout();
                this.adv2TableLayoutPanel.SuspendLayout();
                this.adv2panel.SuspendLayout();

                // 3. Create the Advanced panel #2 components.
                this.adv2LblTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
                this.adv2LblTableLayoutPanel.SuspendLayout();
                this.adv2GridTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
                this.adv2GridTableLayoutPanel.SuspendLayout();

                // Table Layout Panel - Advanced
                // lblParam, lblOpt, lblValues
                this.lblParam = new System.Windows.Forms.Label();
                this.lblOpt = new System.Windows.Forms.Label();
                this.lblValues = new System.Windows.Forms.Label();

                // Parameters
                this.lblParam.AutoSize = true;
                this.lblParam.Dock = System.Windows.Forms.DockStyle.Fill;
                this.lblParam.ForeColor = System.Drawing.SystemColors.ControlText;
                this.lblParam.Location = new System.Drawing.Point(4, 1);
                this.lblParam.Name = "lblParam";
                this.lblParam.Size = new System.Drawing.Size(110, 18);
                this.lblParam.TabIndex = 0;
                this.lblParam.Text = "Parameters";
                this.lblParam.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

                // Options
                this.lblOpt.AutoSize = true;
                this.lblOpt.Dock = System.Windows.Forms.DockStyle.Fill;
                this.lblOpt.ForeColor = System.Drawing.SystemColors.ControlText;
                this.lblOpt.Location = new System.Drawing.Point(121, 1);
                this.lblOpt.Name = "lblOpt";
                this.lblOpt.Size = new System.Drawing.Size(81, 18);
                this.lblOpt.TabIndex = 1;
                this.lblOpt.Text = "Options";
                this.lblOpt.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

                // Values
                this.lblValues.AutoSize = true;
                this.lblValues.Dock = System.Windows.Forms.DockStyle.Fill;
                this.lblValues.ForeColor = System.Drawing.SystemColors.ControlText;
                this.lblValues.Location = new System.Drawing.Point(209, 1);
                this.lblValues.Name = "lblValues";
                this.lblValues.Size = new System.Drawing.Size(83, 18);
                this.lblValues.TabIndex = 2;
                this.lblValues.Text = "Values";
                this.lblValues.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

                this.adv2LblTableLayoutPanel.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
                this.adv2LblTableLayoutPanel.ColumnCount = 3;
                // Percent columns share what is left after the 84-pixel column, in proportion to
                // their values. In a 296-pixel header about 212 pixels remain, so 40 and 30 give
                // roughly 121 and 91.
                this.adv2LblTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
                this.adv2LblTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 84F));
                this.adv2LblTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
                this.adv2LblTableLayoutPanel.Controls.Add(this.lblParam, 0, 0);
                this.adv2LblTableLayoutPanel.Controls.Add(this.lblOpt, 1, 0);
                this.adv2LblTableLayoutPanel.Controls.Add(this.lblValues, 2, 0);
                this.adv2LblTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
                this.adv2LblTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
                this.adv2LblTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
                this.adv2LblTableLayoutPanel.Name = "adv2LblTableLayoutPanel";
                this.adv2LblTableLayoutPanel.RowCount = 1;
                this.adv2LblTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
                this.adv2LblTableLayoutPanel.Size = new System.Drawing.Size(296, 20);
                this.adv2LblTableLayoutPanel.TabIndex = 0;
                // The header only labels columns and takes no focus.
                this.adv2LblTableLayoutPanel.TabStop = false;

                this.adv2GridTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
                this.adv2GridTableLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top
                    | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
                this.adv2GridTableLayoutPanel.BackColor = System.Drawing.Color.White;
                this.adv2GridTableLayoutPanel.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
                this.adv2GridTableLayoutPanel.ColumnCount = 3;
                // With 49 and 30 the grid splits the same 212 pixels as roughly 131 and 81.
                this.adv2GridTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 49F));
                this.adv2GridTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 84F));
                this.adv2GridTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
                this.adv2GridTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
                this.adv2GridTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
                this.adv2GridTableLayoutPanel.Name = "adv2GridTableLayoutPanel";
                this.adv2GridTableLayoutPanel.RowCount = aAdv2Ctrl.Count;
                for (int i =0; i<aAdv2Ctrl.Count; i++)
                {
                    this.adv2GridTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
                }
                // Height follows the same rows*26 + rows + 1 rule.
                this.adv2GridTableLayoutPanel.Size = new System.Drawing.Size(adv2panel.Size.Width, 
                    this.adv2GridTableLayoutPanel.RowCount * 26 + (this.adv2GridTableLayoutPanel.RowCount + 1));
                j = 0;
                foreach (string strKey in aAdv2Ctrl.Keys)
                {
                    // Parameters
                    Label lblRow = new System.Windows.Forms.Label();
                    lblRow.ForeColor = Color.Black;
                    lblRow.Dock = DockStyle.Fill;
                    lblRow.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                    lblRow.Text = aAdv2Ctrl[strKey].AccessibleDescription;
                    // For Continuous models the ALPH row is shown but greyed out. Its label, mode
                    // combo and value box are all disabled, whatever bReadOnly is.
                    if (strKey == "ALPH" && moModel.GroupName == "Continuous")
                    {
                        lblRow.Enabled = false;
                        aAdv2CboCtrl[strKey].Enabled = false;
                        aAdv2Ctrl[strKey].Enabled = false;
                    }

                    // Populate TableLayoutPanel
                    adv2GridTableLayoutPanel.Controls.Add(lblRow, 0, j);
                    // Each row holds the label in column 0, the mode combo in column 1 and the
                    // value box in column 2. Read-only sessions disable both inputs.
                    adv2GridTableLayoutPanel.Controls.Add(aAdv2CboCtrl[strKey], 1, j);
                    if (bReadOnly) aAdv2CboCtrl[strKey].Enabled = false;
                    adv2GridTableLayoutPanel.Controls.Add(aAdv2Ctrl[strKey], 2, j);
                    if (bReadOnly) aAdv2Ctrl[strKey].Enabled = false;

                    j++;
                }
                this.adv2GridTableLayoutPanel.TabIndex = 2;
                this.adv2panel.Controls.Add(this.adv2GridTableLayoutPanel);

                // Header in row 0, scrolling grid in row 1.
                this.adv2TableLayoutPanel.Controls.Add(this.adv2LblTableLayoutPanel, 0, 0);
                this.adv2TableLayoutPanel.Controls.Add(this.adv2panel, 0, 1);

                this.adv2GridTableLayoutPanel.ResumeLayout(false);
                this.adv2GridTableLayoutPanel.PerformLayout();
                this.adv2LblTableLayoutPanel.ResumeLayout(false);
                this.adv2LblTableLayoutPanel.PerformLayout();
                this.adv2panel.ResumeLayout(false);
                this.adv2TableLayoutPanel.ResumeLayout(false);
                this.adv2TableLayoutPanel.PerformLayout();

                this.parameterGroupBox.ResumeLayout(false);

                // Special setting to models............................
                // Cancer
                // Hil
                // Polynomial
                // Multi-Stage
                // Power
                // Linear
                // Do not display Adv Panel 1
                if (moModel.ModelName.Contains("Cancer") || moModel.ModelName.Contains("Hill") || moModel.ModelName.Contains("Multistage") 
                    || moModel.ModelName.Contains("Polynomial") || moModel.ModelName.Contains("Power") || moModel.ModelName.Contains("Linear")
                    )
                {
                    // These are substring tests. A name containing "Hill", "Linear", "Power" or
                    // another listed word hides the optimizer panel, unless the name also contains
                    // "Dichotomous".
                    if (!moModel.ModelName.Contains("Dichotomous"))
                    {
                        adv1Panel.Visible = false;
                    }
                }
                if (moModel.ModelName.Contains("ToxicoDiffusion"))
                {
                    // For ToxicoDiffusion, the same group box is retitled as plotting assignments.
                    advancedGroupBox.Text = "<<Plotting Assignments>>";
                }

                // 4. Create the component panel.
                this.otherGroupBox.SuspendLayout();
                this.otherGridTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
                this.otherGridTableLayoutPanel.SuspendLayout();

                // Table Layout Panel - Other
                this.otherGridTableLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top
                    | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
                this.otherGridTableLayoutPanel.BackColor = System.Drawing.Color.White;
                this.otherGridTableLayoutPanel.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
                this.otherGridTableLayoutPanel.ColumnCount = 2;
                // Label column 63 percent, control column 37 percent.
                this.otherGridTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 63F));
                this.otherGridTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 37F));
                this.otherGridTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
                this.otherGridTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
                this.otherGridTableLayoutPanel.Name = "otherGridTableLayoutPanel";
                // The grid gets one fewer row than there are other controls. The loop below places
                // the USERNOTES entry in the notes panel instead of this grid.
                this.otherGridTableLayoutPanel.RowCount = aOtherCtrl.Count - 1;
                for (int i = 0; i < aOtherCtrl.Count - 1; i++)
                {
                    this.otherGridTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
                }
                // Example: with 8 other controls, 7 rows give 7*26 + 8 = 190 pixels.
                this.otherGridTableLayoutPanel.Size = new System.Drawing.Size(othersTableLayoutPanel.Size.Width, 
                    this.otherGridTableLayoutPanel.RowCount * 26 + (this.otherGridTableLayoutPanel.RowCount + 1));

                j = 0;
                // Only these six keys have their initial values recorded in varAss.
                List<string> strKeyString = new List<string>();
                strKeyString.Add("COLEV");
                strKeyString.Add("BMRT");
                strKeyString.Add("RISK");
                strKeyString.Add("BMR");
                strKeyString.Add("BMDC");
                strKeyString.Add("BMDLC");

                foreach (string strKey in aOtherCtrl.Keys)
                {
                    // USERNOTES goes to the notes panel, at column 1 of row 0, spanning three
                    // columns and stretched on all sides. j is not advanced, so the grid's rows
                    // stay contiguous.
                    if (strKey.Contains("USERNOTES"))
                    {
                        ((optsTxtBox)aOtherCtrl[strKey]).Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top
                            | System.Windows.Forms.AnchorStyles.Bottom)
                            | System.Windows.Forms.AnchorStyles.Left)
                            | System.Windows.Forms.AnchorStyles.Right));
                        ((optsTxtBox)aOtherCtrl[strKey]).BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                        this.notesTableLayoutPanel.SetColumnSpan(aOtherCtrl[strKey], 3);
                        ((optsTxtBox)aOtherCtrl[strKey]).TabIndex = 4;
                        this.notesTableLayoutPanel.Controls.Add(aOtherCtrl[strKey], 1, 0); // column, row
                    }
                    else
                    {
                        Label lblRow = new System.Windows.Forms.Label();
                        lblRow.ForeColor = Color.Black;
                        lblRow.Dock = DockStyle.Fill;
                        lblRow.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                        // Label overrides: Continuous models show "BMRF" for BMR, and
                        // ToxicoDiffusion prefixes the RISK caption with "BMR ".
                        lblRow.Text = (strKey == "BMR" && moModel.GroupName.Contains("Continuous") ? "BMRF" 
                                            : aOtherCtrl[strKey].AccessibleDescription);

                        if (strKey == "RISK" && moModel.ModelName.Contains("ToxicoDiffusion")) 
                            lblRow.Text = "BMR " + aOtherCtrl[strKey].AccessibleDescription;

                        // Populate TableLayoutPanel
                        otherGridTableLayoutPanel.Controls.Add(lblRow, 0, j);
                        otherGridTableLayoutPanel.Controls.Add(aOtherCtrl[strKey], 1, j);

                        // Populate dictionary
                        sbName.Clear();
                        // A recorded check box is stored as "1" or "0", a combo or text box by its
                        // text. varAss is created on the first recorded key and stays null if none
                        // of the six is present.
                        if (strKeyString.IndexOf(strKey) > -1)
                        {
                            if (aOtherCtrl[strKey] is CheckBox)
                                sbName.Append(((CheckBox)aOtherCtrl[strKey]).Checked ? 1 : 0);
                            else if (aOtherCtrl[strKey] is ComboBox)
                                sbName.Append(((ComboBox)aOtherCtrl[strKey]).Text);
                            else if (aOtherCtrl[strKey] is TextBox)
                                sbName.Append(((TextBox)aOtherCtrl[strKey]).Text);

                            if (varAss == null) varAss = new CcolAssignment();
                            varAss.addColAss(strKey, sbName.ToString());
                        }
                        j++;
                    }
                    // Applied to every other control, the notes box included.
                    aOtherCtrl[strKey].Enabled = !bReadOnly;
                }

                // This file is used when running the Run button.
                if (runParms.daxExist()) dataTBox.Text = runParms.DaxFile;

                // Only run sessions enable the output file controls, which InitializeComponent
                // disables, and prefill the output path from the model. The data file viewer
                // button is disabled there.
                if (runParms.doWhat == eToDo.run)
                {
                    runBtn.Enabled = true;
                    this.lblOutFile.Enabled = true;
                    outFileTBox.Enabled = true;
                    outBrowseBtn.Enabled = true;
                    dataFileShowBtn.Enabled = false;
                    outFileTBox.Text = moModel.OutFile;
                }

                this.runBtn.TabIndex = 7;
                this.otherGridTableLayoutPanel.TabIndex = 3;
                this.otherGridTableLayoutPanel.ResumeLayout(false);
                this.otherGridTableLayoutPanel.PerformLayout();
                // The filled grid goes into row 0 of othersTableLayoutPanel, above the message box
                // in row 1.
                this.othersTableLayoutPanel.Controls.Add(otherGridTableLayoutPanel, 0, 0);
                 
            }   // end of if...
            theProgBar.Visible = false;
            theProgBar.Enabled = false;

            // Model specific settings
            if (moModel.ModelName.Contains("ToxicoDiffusion"))
            {
                // ToxicoDiffusion enables the three limit boxes, then narrows them. If ADDE
                // mentions "Background Rate", only SPRL stays on. Otherwise SPRL is off: a
                // "Lowertail" BMDM leaves only THOL, an "Uppertail" BMDM leaves only UPTL, and
                // other values keep both. These keys must be in aOtherCtrl, or the indexer throws.
                aOtherCtrl["SPRL"].Enabled = true;
                aOtherCtrl["THOL"].Enabled = true;
                aOtherCtrl["UPTL"].Enabled = true;

                if (aOtherCtrl["ADDE"].Text.Contains("Background Rate"))
                {
                    aOtherCtrl["THOL"].Enabled = false;
                    aOtherCtrl["UPTL"].Enabled = false;
                }
                else
                {
                    aOtherCtrl["SPRL"].Enabled = false;
                    if (aOtherCtrl["BMDM"].Text.Contains("Lowertail")) 
                        aOtherCtrl["UPTL"].Enabled = false;
                    if (aOtherCtrl["BMDM"].Text.Contains("Uppertail"))
                        aOtherCtrl["THOL"].Enabled = false;
                }

                if (bReadOnly)
                {
                    // Read-only sessions turn all three off, whatever the rules above chose.
                    aOtherCtrl["SPRL"].Enabled = false;
                    aOtherCtrl["THOL"].Enabled = false;
                    aOtherCtrl["UPTL"].Enabled = false;
                }
            }
            else if (moModel.ModelName == "Weibull")
            {
                // Requirement: when power is estimated, lower bound should be always = 1
                if (aOtherCtrl.ContainsKey("PWREST") && aOtherCtrl.ContainsKey("LOBPWR"))
                {
                    // For Weibull, PWREST "1" locks LOBPWR at "1.0"; any other PWREST enables it
                    // and sets it to "0". Both branches replace whatever value was loaded.
                    if (moModel.optionVars["PWREST"].Value == "1")
                    {
                        ((optsTxtBox)aOtherCtrl["LOBPWR"]).Enabled = false;
                        ((optsTxtBox)aOtherCtrl["LOBPWR"]).Text = "1.0";
                    }
                    else
                    {
                        ((optsTxtBox)aOtherCtrl["LOBPWR"]).Enabled = true;
                        ((optsTxtBox)aOtherCtrl["LOBPWR"]).Text = "0";
                    }
                }
            }
            else if (moModel.ModelName.Contains("Multistage"))
            {
                // when number of parameter to be estimate is greater than the number of observation.
                this.msgRichTextBox.Text = string.Empty;

                // The warning text is prepared for every Multistage model but shown only when the
                // dose group check at the end of this method makes msgRichTextBox visible.
                // InitializeComponent starts it hidden.
                sbName.Remove(0, sbName.Length); sbName.Append(moModel.ModelName);
                sbOpt.Remove(0, sbOpt.Length); sbOpt.Append("The number of parameters being estimated by the model is greater than the number of observations.  ");
                sbOpt.Append("This may cause the ");
                sbOpt.Append(sbName.ToString());

                // The Cancer and plain variants differ only in their closing sentences.
                if (moModel.ModelName.Contains("Cancer"))
                {
                    sbOpt.Append(" model run to generate a system error and terminate with no output ");
                    sbOpt.Append("even though the betas are restricted to be greater than zero, ");
                    sbOpt.Append("because there may be more than one valid solution.");
                    this.msgRichTextBox.Text = sbOpt.ToString();
                }
                else
                {
                    sbOpt.Append(" model run to generate a system error and terminate with no output ");
                    sbOpt.Append("especially when the betas are not restricted, because there may be more than ");
                    sbOpt.Append("one valid solution.  Restricting the betas to be greater than zero may avoid this problem but may not.");
                    this.msgRichTextBox.Text = sbOpt.ToString();
                }
            }

            // Check if the columns section needs any preselection
            int nCountFilled = 0;
            // Counts the column combos that already have a choice.
            foreach (string strColKey in aColCtrl.Keys)
            {
                if (!string.IsNullOrEmpty(strColKey) && !string.IsNullOrEmpty(((ComboBox)aColCtrl[strColKey]).Text))
                    nCountFilled++;
            }
            // Remembered column choices apply only in create sessions with a real data file (not
            // Untitled.dax) where no column is filled yet.
            if (nCountFilled == 0 && !string.IsNullOrEmpty(moModel.DataFile) 
                && !moModel.DataFile.Contains("Untitled.dax") && runParms.doWhat == eToDo.create)
            {
                mItsMe = new CRemember(moModel.DataFile, aColCtrl);
                // doRemember(read) returns how many entries it found. Only a positive count fills
                // each combo with its remembered value.
                if (mItsMe.doRemember(CRemember.remind.read) > 0)
                {
                    foreach (string strColName in aColCtrl.Keys)
                    {
                        sbOpt.Remove(0, sbOpt.Length); 
                        sbOpt.Append(mItsMe.getColumnValue(strColName));
                        ((ComboBox)aColCtrl[strColName]).Text = sbOpt.ToString();
                    }
                    // Keeps optionVars in step with the combos, so later saves and validation see
                    // the remembered columns.
                    save2OptionVars();
                }
            }

            // Dose groups are recounted after any preselection, and when both counts are positive
            // the smaller wins. Example: 5 earlier and 4 now give 4; a count of 0 now keeps 5.
            nCountFilled = moModel.calculateDoseGroups();
            if (nCountFilled > 0 && nDoseGroups > 0)
                nDoseGroups = Math.Min(nCountFilled, nDoseGroups);

            // aColCtrl changes.
            bDataChanged = false;

            bInitialized = true;
            // bDataChanged was cleared just above, after all preselection. Create and run sessions
            // get every default applied, as if the default button were pressed. Edit and view
            // sessions keep their loaded values, and establishState only disables controls whose
            // default has a state.
            if (runParms.doWhat == eToDo.create || runParms.doWhat == eToDo.run)
            {
                defaultButton_Click(this, new EventArgs());
            }
            else
            {
                establishState();
            }

            // Status bar logos
            if (runParms.ModelName.Contains("Exponential"))
            {
                // Exponential models get a taller status strip with an image label; other models
                // just pad the second label with spaces.
                this.toolStripStatusLabel1.Size = new System.Drawing.Size(370, 37);
                this.toolStripStatusLabel1.BackColor = System.Drawing.SystemColors.Window;
                this.statusStrip1.BackColor = System.Drawing.SystemColors.Window;
                this.statusStrip1.Size = new System.Drawing.Size(659, 32);
                this.toolStripStatusLabel2.Image = global::BMDS20.Properties.Resources.lanbedex32h;
                this.toolStripStatusLabel2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
                this.toolStripStatusLabel2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
                this.toolStripStatusLabel2.Size = new System.Drawing.Size(76, 32);
                this.toolStripStatusLabel2.ToolTipText = "Sample Science Bureau";
            }
            else
            {
                this.toolStripStatusLabel2.Text = "               ";
            }
            // The third label shows its image for every model.
            this.toolStripStatusLabel3.Image = global::BMDS20.Properties.Resources.torbera32;
            this.toolStripStatusLabel3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripStatusLabel3.Margin = new System.Windows.Forms.Padding(0);
            this.toolStripStatusLabel3.Size = new System.Drawing.Size(32, 32);
            this.toolStripStatusLabel3.ToolTipText = "Example Oversight Office";

            // getOptimizeButton is disabled after every initialization.
            getOptimizeButton.Enabled = false;
            // Inside this branch !bReadOnly is false, so the three buttons are disabled.
            if (bReadOnly)
            {
                saveButton.Enabled = !bReadOnly;
                saveAsButton.Enabled = !bReadOnly;
                defaultButton.Enabled = !bReadOnly;
            }

            // Warn when the parameters to estimate outnumber the dose groups
            if (moModel.ModelName.Contains("Polynomial") || moModel.ModelName.Contains("Multistage"))
            {
                // Polynomial and Multistage show the warning when the degree, minus the parameters
                // fixed as Specified, is at least the number of dose groups. This block needs
                // "DOSE" in aColCtrl and "DGRPS" in aOtherCtrl.
                double dDoseGroups = 0;
                double dValue = 0;
                int nSpecified = 0;

                // Dose groups are counted only once a dose column is chosen. An unparsable DGRPS
                // value counts as 0, and the DGRPS box shows the result.
                if (!string.IsNullOrEmpty(aColCtrl["DOSE"].Text))
                {
                    moModel.calculateDoseGroups();
                    if (!double.TryParse(moModel.optionVars["DGRPS"].Value, out dDoseGroups))
                        dDoseGroups = 0;
                }
                ((optsTxtBox)aOtherCtrl["DGRPS"]).Text = dDoseGroups.ToString();

                foreach (string strKey in aAdv2CboCtrl.Keys)
                {
                    // A Beta row counts when its mode is "Specified" and its value parses,
                    // provided the count so far does not exceed that value truncated to int.
                    if (aAdv2Ctrl[strKey].AccessibleDescription.Contains("Beta")
                        && ((optsCboBox)aAdv2CboCtrl[strKey]).Text == "Specified"
                        && !string.IsNullOrEmpty(((optsTxtBox)aAdv2Ctrl[strKey]).Text)
                        && double.TryParse(((optsTxtBox)aAdv2Ctrl[strKey]).Text, out dValue)
                        && nSpecified <= (int)dValue)
                    {
                        nSpecified++;
                    }
                }

                // For Multistage, a specified background parameter (BKPA) with a value also
                // counts.
                if (moModel.ModelName.Contains("Multistage") && aAdv2CboCtrl.ContainsKey("BKPA")
                    && ((optsCboBox)aAdv2CboCtrl["BKPA"]).Text == "Specified"
                    && !string.IsNullOrEmpty(((optsTxtBox)aAdv2Ctrl["BKPA"]).Text))
                {
                    nSpecified++;
                }

                // A non-numeric DEGP text counts as degree 0.
                if (aOtherCtrl.ContainsKey("DEGP") && !double.TryParse(((optsTxtBox)aOtherCtrl["DEGP"]).Text, out dValue))
                    dValue = 0;

                // Example: degree 3, one Specified beta and 2 dose groups give 3 - 1 = 2, which is
                // at least 2, so the warning shows. With 3 dose groups it stays hidden.
                this.msgRichTextBox.Visible = ((int)dValue - nSpecified >= dDoseGroups);
            }

            // Always true here.
            return returnFlag;
        } // end of InitVariables()

        /// <summary>
        /// Algorithm prior to exit this window
        /// </summary>
        /// <param name="sender">This instance</param>
        /// <param name="e">Event argument</param>
        private void optionForm_Closing(object sender, CancelEventArgs e)
        {
            // The Option form was called by the user, closed it but chose No to saving. 
            if (bDataChanged && (!e.Cancel))
            {
                // Asks only when something changed and no earlier handler cancelled the close.
                // Cancel keeps the form open; Yes saves, to a new file through a dialog or to
                // SettingFile; No records LastAct none. The MDI child counter incremented in
                // InitVariables drops only when the close goes ahead.
                DialogResult rs = MessageBox.Show("Save changes to option file?", "Option Changed",
                                                  MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (rs == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    LastAct = eLastAct.cancelled;
                }
                else
                {
                    if (rs == DialogResult.Yes)
                    {
                        if (bNewFile)
                        {
                            SaveFileDialog saveAsFileDialog1 = saveFilePrompt();

                            if (saveAsFileDialog1.ShowDialog() == DialogResult.OK)
                            {
                                // saveAllDGV2Xml validates first. When validation fails, its
                                // message has been shown and the form stays open for correction.
                                if (saveAllDGV2Xml(saveAsFileDialog1.FileName))
                                    LastAct = eLastAct.saved;
                                else
                                {
                                    e.Cancel = true;
                                    return;
                                }
                            }
                            else
                            {
                                LastAct = eLastAct.cancelled;
                            }
                        }
                        else if (saveAllDGV2Xml(SettingFile))
                            LastAct = eLastAct.saved;
                        else
                        {
                            // The same rule applies to an existing file: a failed save keeps the
                            // form open.
                            e.Cancel = true;
                            return;
                        }
                    }
                    else
                    {
                        // No closes without saving; with LastAct none, nothing is remembered
                        // below.
                        LastAct = eLastAct.none;
                    }

                    // From here the form closes even if the save dialog was dismissed; LastAct
                    // records which happened.
                    e.Cancel = false;
                    bDataChanged = false;
                
                    // On existing option, modification of the values thru column assignment
                    // will go undetected, especially on the change of BMR.
                    if (!bNewFile)
                    {
                        mMainTStripStatusLabel.ForeColor = System.Drawing.Color.Black;
                        // This status text appears on the main form's status strip, not on this
                        // form.
                        mMainTStripStatusLabel.Text = "Done option file edit";
                    }
                }
            }

            // Column choices are remembered and column changes checked only after a save
            // (LastAct is saved); both steps are skipped when nothing was saved.
            if (!e.Cancel && LastAct == eLastAct.saved)   // exit action
            {
                // mItsMe is assigned in this file only by the preselection step of InitVariables.
                // Each column's current text is stored, with null stored as "".
                if (mItsMe != null)
                {
                    foreach (string strColKey in aColCtrl.Keys)
                    {
                        optsCboBox cb =(optsCboBox)aColCtrl[strColKey];
                        if (cb.Text == null)
                        {
                            mItsMe.setColumnValue(strColKey, "");
                        }
                        else
                        {
                            mItsMe.setColumnValue(strColKey, cb.Text);
                        }
                    }
                    // Saved unless the data file is Untitled.dax, comparing the lowered file name
                    // only.
                    if (Path.GetFileName(moModel.DataFile.ToLower()) != "untitled.dax")
                    {
                        mItsMe.doRemember(CRemember.remind.save);
                    }
                }

                // Run sessions skip chk4ColumnChanges.
                if (runParms.doWhat != eToDo.run)
                {
                    chk4ColumnChanges();
                }
            }

            // Destruction of one Option form
            if (!e.Cancel) mainForm.miMdiKidCount--;
        }   // end of optionForm_Closing()

        /// <summary>
        /// Copies each column combo's text into the matching optionVars Value. Every key of
        /// aColCtrl came from optionVars, so the lookups find their entries.
        /// </summary>
        private void save2OptionVars()
        {
            foreach (string key in aColCtrl.Keys)
            {
                moModel.optionVars[key].Value = aColCtrl[key].Text;
            }
        }

        /// <summary>
        /// When the Save button is choosen by the user
        /// </summary>
        /// <param name="sender">This instance</param>
        /// <param name="e">Event argument</param>
        private void saveButton_Click(object sender, EventArgs e)
        {
            // New files and run sessions always ask for a name, and the name is checked before
            // saving. On success the caption's "New" becomes the path, e.g. "Session1->New" saved
            // as "C:\opts\a.opt" becomes "Session1->C:\opts\a.opt". A failed save clears
            // SettingFile.
            if (bNewFile || runParms.doWhat == eToDo.run)
            {
                SaveFileDialog saveAsFileDialog1 = saveFilePrompt();

                if (saveAsFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    // The chosen name is checked as an option file name before anything is
                    // written; a rejected name leaves the form unchanged.
                    eErrors errors = CMiscellaneous.validateFilename(
                        saveAsFileDialog1.FileName,
                        null,
                        eFileTypes.optFile,
                        RegError.yes
                        );

                    if (CMiscellaneous.checkEvalFileResult(errors))
                    {
                        if (saveAllDGV2Xml(saveAsFileDialog1.FileName))
                        {
                            SettingFile = saveAsFileDialog1.FileName;
                            this.Text = this.Text.Replace("New", SettingFile);
                            // With bNewFile false, optionForm_Closing no longer opens a save
                            // dialog for later changes.
                            bNewFile = false;
                            bDataChanged = false;
                            LastAct = eLastAct.saved;
                        }
                        else
                        {
                            SettingFile = "";
                        }
                    }
                }
            }
            // edit or view mode
            else
            {
                // Edit and view sessions save over runParms.OptionFile with no dialog.
                // bDataChanged stays true when the save fails, so closing will ask again.
                bDataChanged = !saveAllDGV2Xml(runParms.OptionFile);
            }
        }

        /// <summary>
        /// Save As... on file menu clicked
        /// </summary>
        /// <param name="sender">This instance</param>
        /// <param name="e">Event argument</param>
        private void saveSetFileAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Save As always asks for a name. On success it rebuilds the caption from the session
            // caption instead of replacing "New". A rejected name or a failed save changes nothing
            // in this handler.
            SaveFileDialog saveAsFileDialog1 = saveFilePrompt();

            if (saveAsFileDialog1.ShowDialog() == DialogResult.OK)
            {
                eErrors errors = CMiscellaneous.validateFilename(
                    saveAsFileDialog1.FileName,
                    null, 
                    eFileTypes.optFile,
                    RegError.yes
                    );

                if (CMiscellaneous.checkEvalFileResult(errors))
                {
                    if (saveAllDGV2Xml(saveAsFileDialog1.FileName))
                    {
                        SettingFile = saveAsFileDialog1.FileName;
                        this.Text = msSsnCaption + (string.IsNullOrEmpty(msSsnCaption) ? "" : "->") 
                                    + SettingFile;
                        // The same state updates as a successful Save.
                        bNewFile = false;
                        bDataChanged = false;
                        LastAct = eLastAct.saved;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the form's non-public instance fields to a listing file.
        /// </summary>
        /// <param name="sender">This instance</param>
        /// <param name="e">Event argument</param>
        private void getOptimizeButton_Click(object sender, EventArgs e)
        {
            // With these flags GetFields returns optionsFrm's non-public instance fields. Private
            // fields declared in optionBaseFrm are not returned.
            System.Type TheType = typeof(optionsFrm);
            System.Reflection.FieldInfo[] TheFields =
                TheType.GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

            // The relative path writes optFields.lst in the process's current directory, replacing
            // any existing file.
            using (StreamWriter txtFile = new StreamWriter("optFields.lst"))
            {
                for (int i = 0; i < TheFields.Length; i++)
                {
                    txtFile.WriteLine("Name          : {0}", TheFields[i].Name);
                    txtFile.WriteLine("Declaring Type: {0}", TheFields[i].DeclaringType);
                    txtFile.WriteLine("IsPublic      : {0}", TheFields[i].IsPublic);
                    txtFile.WriteLine("MemberType    : {0}", TheFields[i].MemberType);
                    txtFile.WriteLine("FieldType     : {0}", TheFields[i].FieldType);
                    if (TheFields[i].FieldType.ToString().Contains("ComboBox"))
                        txtFile.WriteLine("Value         : {0}\n", TheFields[i].GetValue(TheFields[i].Name) == null ? "null" 
                        : TheFields[i].GetValue(TheFields[i].Name));
                    else
                        txtFile.WriteLine("IsFamily      : {0}\n", TheFields[i].IsFamily);
                }
            }
        }

        /// <summary>
        /// Used for edit and view sessions. Loaded values stay, and each other control whose
        /// default entry has a non-empty state is disabled. If no defaults load, nothing changes.
        /// </summary>
        private void establishState()
        {
            StringBuilder sbAction = new StringBuilder();

            if (areDefaultValuesToArray())
            {
                // The OTHERS
                foreach (string sControl in aOtherCtrl.Keys)
                {
                    sbAction.Remove(0, sbAction.Length);
                    sbAction.Append(getDefaultState(sControl));
                    if (!string.IsNullOrEmpty(sbAction.ToString()))
                    {
                        aOtherCtrl[sControl].Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Reset inputs to the stored default values. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void defaultButton_Click(object sender, EventArgs e)
        {
            // Resets the other, optimizer and parameter controls from the defaults table. A
            // missing code gives "", which clears that control's text.
            string sDefValue = "";
            StringBuilder sbAction = new StringBuilder("");
            
            // The OTHERS
            foreach (string sControl in aOtherCtrl.Keys)
            {
                sbAction.Remove(0, sbAction.Length);
                sbAction.Append(getDefaultValue(sControl));
                sDefValue = sbAction.ToString(); 

                // Check boxes tagged "Boolean" are checked when the default is "1". DGRPS takes
                // nDoseGroups instead of the table. Other text boxes and combos take the default
                // as text, and an untagged check box takes it as its caption. Every control needs
                // a Tag, or Equals throws.
                if (aOtherCtrl[sControl].Tag.Equals("Boolean") && aOtherCtrl[sControl] is CheckBox)
                {
                    ((CheckBox)aOtherCtrl[sControl]).Checked = sDefValue.Equals("1");
                }
                else if (sControl == "DGRPS")
                {
                    ((TextBox)aOtherCtrl[sControl]).Text = Convert.ToString(nDoseGroups);
                }
                else if (aOtherCtrl[sControl] is TextBox)
                    ((TextBox)aOtherCtrl[sControl]).Text = sDefValue;
                else if (aOtherCtrl[sControl] is CheckBox)
                    ((CheckBox)aOtherCtrl[sControl]).Text = sDefValue;
                else if (aOtherCtrl[sControl] is ComboBox)
                    ((ComboBox)aOtherCtrl[sControl]).Text = sDefValue;

                // A non-empty default state disables the control.
                if (!string.IsNullOrEmpty(getDefaultState(sControl)))
                {
                    aOtherCtrl[sControl].Enabled = false;
                }
            } // end of foreach (string sControl in aOtherCtrl.Keys)
            
            // Panel 1
            foreach (string sAdv1Keys in aAdv1Ctrl.Keys)
            {
                sbAction.Remove(0, sbAction.Length);
                sbAction.Append(getDefaultValue(sAdv1Keys));
                sDefValue = sbAction.ToString();

                // Same type rules as above, without the DGRPS case.
                if (aAdv1Ctrl[sAdv1Keys].Tag.Equals("Boolean") && aAdv1Ctrl[sAdv1Keys] is CheckBox)
                {
                    ((CheckBox)aAdv1Ctrl[sAdv1Keys]).Checked = sDefValue.Equals("1");
                }
                else if (aAdv1Ctrl[sAdv1Keys] is TextBox)
                    ((TextBox)aAdv1Ctrl[sAdv1Keys]).Text = sDefValue;
                else if (aAdv1Ctrl[sAdv1Keys] is CheckBox)
                    ((CheckBox)aAdv1Ctrl[sAdv1Keys]).Text = sDefValue;
                else if (aAdv1Ctrl[sAdv1Keys] is ComboBox)
                    ((ComboBox)aAdv1Ctrl[sAdv1Keys]).Text = sDefValue;

                if (!string.IsNullOrEmpty(getDefaultState(sAdv1Keys)))
                {
                    aAdv1Ctrl[sAdv1Keys].Enabled = false;
                }
            } // end of foreach (string sAdv1Keys in aAdv1Ctrl.Keys)

            // Panel 2
            foreach (string sKeys in aAdv2Ctrl.Keys)
            {
                // Only the value boxes in aAdv2Ctrl are reset; the mode combos in aAdv2CboCtrl
                // keep their choice.
                sbAction.Remove(0,sbAction.Length);
                sbAction.Append(getDefaultValue(sKeys));
                sDefValue = sbAction.ToString();

                if (aAdv2Ctrl[sKeys].Tag.Equals("Boolean") && aAdv2Ctrl[sKeys] is CheckBox)
                {
                    ((CheckBox)aAdv2Ctrl[sKeys]).Checked = sDefValue.Equals("1");
                }
                else if (aAdv2Ctrl[sKeys] is TextBox)
                    ((TextBox)aAdv2Ctrl[sKeys]).Text = sDefValue;
                else if (aAdv2Ctrl[sKeys] is CheckBox)
                    ((CheckBox)aAdv2Ctrl[sKeys]).Text = sDefValue;
                else if (aAdv2Ctrl[sKeys] is ComboBox)
                    ((ComboBox)aAdv2Ctrl[sKeys]).Text = sDefValue;

                if (!string.IsNullOrEmpty(getDefaultState(sKeys)))
                {
                    aAdv2Ctrl[sKeys].Enabled = false;
                }
            } // end of foreach(string sKeys in aAdv2Ctrl.Keys)
        }

        #region data dictionary
        /// <summary>
        /// Loads the defaults table once. Column 0 of each row is the code, and columns 1 to 3 go
        /// to CDatInfo. If nothing loads, the lookup runs again on every call. A code present in
        /// both the Standard and Advanced sets makes Add throw.
        /// </summary>
        private bool areDefaultValuesToArray()
        {
            string key;
            CDatInfo dataVar;

            if (aDefaultValues.Count == 0)
            {
                string[,] arrStr = CMiscellaneous.popStrArrayFromDefaults(moModel.ModelName, "Standard");
                string[,] arrAdvStr = CMiscellaneous.popStrArrayFromDefaults(moModel.ModelName, "Advanced");

                for (int i = 0; i < arrStr.GetLength(0); i++)
                {
                    dataVar = new CDatInfo(arrStr[i, 1], arrStr[i, 2], arrStr[i, 3]);
                    key = arrStr[i, 0];
                    aDefaultValues.Add(key, dataVar);
                }

                // Models like Cancer may not load if this condition is True.
                if (arrAdvStr.GetLength(0) > 0 && arrAdvStr[0, 0] != null)
                {
                    for (int i = 0; i < arrAdvStr.GetLength(0); i++)
                    {
                        dataVar = new CDatInfo(arrAdvStr[i, 1], arrAdvStr[i, 2], arrAdvStr[i, 3]);
                        key = arrAdvStr[i, 0];
                        aDefaultValues.Add(key, dataVar);
                    }
                }
            }

            // True means at least one default is known.
            return aDefaultValues.Count > 0;
        }   // end of areDefaultValuesToArray

        /// <summary>
        /// Default value of the given option code.
        /// </summary>
        /// <param name="sCodeName"></param>
        private string getDefaultValue(string sCodeName)
        {
            // Returns "" when the table is empty or lacks the code.
            if (areDefaultValuesToArray() && aDefaultValues.ContainsKey(sCodeName))
                return aDefaultValues[sCodeName].dValue;
            else
                return "";
        }   // end of getDefaultValue()

        /// <summary>
        /// Default state of the given option code.
        /// </summary>
        /// <param name="sCodeName"></param>
        private string getDefaultState(string sCodeName)
        {
            // Returns "" under the same conditions, for the state.
            if (areDefaultValuesToArray() && aDefaultValues.ContainsKey(sCodeName))
                return aDefaultValues[sCodeName].dState;
            else
                return "";
        }   // end of getDefaultState
        #endregion

        /// <summary>
        /// Creates the dialog for saving an option file.
        /// </summary>
        /// <returns></returns>
        private SaveFileDialog saveFilePrompt()
        {
            // Offers only .opt names and asks before overwriting. The start folder is the last
            // folder an option file was saved to, as recorded by saveAllDGV2Xml.
            SaveFileDialog fileDg = new SaveFileDialog();

            fileDg.OverwritePrompt = true;
            fileDg.DefaultExt = "opt";
            fileDg.Filter = "Option files (*.opt)|*.opt";

            fileDg.InitialDirectory = CMiscellaneous.getPath4Type(eFileTypes.optFile);

            if (bNewFile || runParms.doWhat == eToDo.run)
            {
                // New and run sessions suggest "Untitled" in that folder, adding a backslash only
                // if missing. Example: "C:\opts" and "C:\opts\" both give "C:\opts\Untitled".
                if (!fileDg.InitialDirectory.EndsWith(@"\"))
                    fileDg.FileName = fileDg.InitialDirectory + @"\" + "Untitled";
                else
                    fileDg.FileName = fileDg.InitialDirectory + "Untitled";
            }
            else if (runParms.optionExist() && SettingFile != runParms.OptionFile
                     && File.Exists(SettingFile)
                     && !(SettingFile.ToLower()).Contains("sysdata"))
            {
                // Other sessions suggest the current file's bare name, but only when it differs
                // from the file the session opened, still exists, and is not under a sysdata
                // folder (any case). Otherwise no name is suggested.
                fileDg.FileName = Path.GetFileNameWithoutExtension(SettingFile);
            }

            return fileDg;
        }   // end of saveFilePrompt()

        /// <summary>
        /// Algorithm when Close button is press
        /// </summary>
        /// <param name="sender">This instance</param>
        /// <param name="e">Event argument</param>
        private void closeButton_Click(object sender, EventArgs e)
        {
            // Close raises Closing, so the save prompt in optionForm_Closing applies here too.
            Close();
        }   // end of closeButton_Click()

        /// <summary>
        /// Checks moModel.optionVars, not the controls, so values must already be in optionVars. It
        /// returns false after one message for the first failing rule group. It returns true only
        /// when the column rules, the parameter mode rules and validateDMap all pass.
        /// </summary>
        private bool saveAll2Xml()
        {
            bool bReturn = false;
            int nReq = 0, nReq2 = 0, optCount = 0;
            int nCkOptRDSet = 0, nCkOptRDSetAll = 0;

            string strLoc = "", strValues = "";
            StringBuilder sb2 = new StringBuilder("");
            sb2.Remove(0, sb2.Length);

            // Each caption list starts with one null slot. The first caption fills it, and each
            // later one grows the array by one.
            string[] sRqOpt = new string[1];
            string[] sRqOpt2 = new string[1];
            
            foreach (string strKey in moModel.optionVars.Keys)
            {
                strLoc = moModel.optionVars[strKey].Location;
                switch (strLoc)
                {
                    // .......................................................
                    // Generated columns combobox.
                    // .......................................................
                    case "Col":
                        // A "Required" column must have a value. "Either" and "EitherGroup"
                        // columns count their empty members in nReq and nReq2 and collect their
                        // captions for the message.
                        if (moModel.optionVars[strKey].Selected.Contains("Required")
                            && string.IsNullOrEmpty(moModel.optionVars[strKey].Value))
                        {
                            sb2.Append(moModel.optionVars[strKey].Caption + " should not be empty.\n");
                        }
                        else if (moModel.optionVars[strKey].Selected == "Either")
                        {
                            if (string.IsNullOrEmpty(moModel.optionVars[strKey].Value)) nReq++;
                            if (sRqOpt.Length == 1 && sRqOpt[0] == null)
                                sRqOpt[0] = moModel.optionVars[strKey].Caption;
                            else
                            {
                                Array.Resize(ref sRqOpt, sRqOpt.Length + 1);
                                sRqOpt[sRqOpt.Length - 1] = moModel.optionVars[strKey].Caption;
                            }
                        }
                        else if (moModel.optionVars[strKey].Selected == "EitherGroup")
                        {
                            if (string.IsNullOrEmpty(moModel.optionVars[strKey].Value)) nReq2++;
                            if (sRqOpt2.Length == 1 && sRqOpt2[0] == null)
                                sRqOpt2[0] = moModel.optionVars[strKey].Caption;
                            else
                            {
                                Array.Resize(ref sRqOpt2, sRqOpt2.Length + 1);
                                sRqOpt2[sRqOpt2.Length - 1] = moModel.optionVars[strKey].Caption;
                            }
                        }
                        break;

                    // .......................................................
                    // Others (not advance)
                    // .......................................................
                    case "Std":
                        // Std options are not checked here.
                        break;

                    // .......................................................
                    // Advance options.
                    // .......................................................
                    case "Adv":
                        // Parameters with any State text are skipped. "Initialized" rows are
                        // counted, and an empty "Initialized" or "Specified" row is counted in
                        // nCkOptRDSetAll.
                        if (!string.IsNullOrEmpty(moModel.optionVars[strKey].State)) continue;
                        strValues = moModel.optionVars[strKey].Selected;

                        // Required: at least one value for this set of parameters.
                        switch (strValues)
                        {
                            case "Initialized":
                                nCkOptRDSet++;
                                if (string.IsNullOrEmpty(moModel.optionVars[strKey].Value)) nCkOptRDSetAll++;
                                break;
                                
                            case "Specified":
                                if (string.IsNullOrEmpty(moModel.optionVars[strKey].Value)) nCkOptRDSetAll++;
                                break;

                            default :
                                // Counts rows set to another non-empty mode, such as "Default",
                                // that have a mode combo, so they can be weighed against
                                // "Initialized" rows below.
                                if (!string.IsNullOrEmpty(strValues) && aAdv2CboCtrl.ContainsKey(strKey))
                                {
                                    optCount++;
                                }
                                break;
                        }
                        break;

                    default:
                        break;
                }   // end of switch
            }

            // Fails when a required column is empty, more than one "Either" column is empty, or an
            // "Either" and an "EitherGroup" column are both empty. Example: three Either columns
            // with two empty give nReq 2 and a message listing all three. One empty Either with no
            // empty EitherGroup passes.
            if (sb2.Length > 0 || nReq > 1 || (nReq > 0 && nReq2 > 0))
            {
                StringBuilder sReqOpts = new StringBuilder("");
                StringBuilder sReqOpt2s = new StringBuilder("");

                if (nReq > 1)
                {
                    for (int i = 0; i < sRqOpt.Length; i++)
                    {
                        sReqOpts.Append(sRqOpt[i] + "\n");
                    }
                    // nReq is above 1 in this branch, so the message always starts "Only one".
                    strValues = string.Format("{0} of the following should have value:\n\n{1}",
                                              (nReq > 1 ? "Only one" : "One"),
                                              sReqOpts.ToString());
                    if (sb2.Length > 0)
                    {
                        MessageBox.Show(string.Format("Current process stopped due to the following:\n\n{0}\n{1}", sb2.ToString(), strValues),
                            "Incomplete Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        MessageBox.Show(strValues, "Incomplete Data",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else if (nReq > 0 && nReq2 > 0)
                {
                    for (int i = 0; i < sRqOpt.Length; i++)
                    {
                        sReqOpts.Append(sRqOpt[i] + "\n");
                    }
                    for (int j = 0; j < sRqOpt2.Length; j++)
                    {
                        sReqOpt2s.Append(sRqOpt2[j] + "\n");
                    }
                    // Lists the EitherGroup captions as needing values and the Either captions as
                    // needing to be empty, or the reverse.
                    strValues = string.Format("{0}:\n\n{1}\nshould have values, and\n\n{2}\nmust be empty\n\nor vice versa.",
                                                          "All in this group ",
                                                          sReqOpt2s.ToString(),
                                                          sReqOpts.ToString());
                    if (sb2.Length > 0)
                    {
                        MessageBox.Show(string.Format("Current process stopped due to the following:\n\n{0}\n{1}", sb2.ToString(), strValues),
                            "Incomplete Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        // Without other problems, this case is titled "Save Failed".
                        MessageBox.Show(strValues, "Save Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    MessageBox.Show(string.Format("Current process stopped due to the following problem: \n\n{0}", sb2.ToString()),
                        "Incomplete Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // bReturn is still false here.
                return bReturn;
            }

            // Fails when any "Initialized" or "Specified" parameter is empty. It also fails when
            // "Initialized" is mixed with rows in another mode such as "Default". The empty-value
            // message takes priority.
            if ((nCkOptRDSet > 0 && optCount > 0) || nCkOptRDSetAll > 0)
            {
                if (nCkOptRDSetAll > 0)
                {
                    MessageBox.Show("All parameters designated as \"Initialized\" or \"Specified\" must have a value.",
                        "Invalid Parameter Option", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("Initialized option was selected but some parameters were set to \"Default\".",
                        "Invalid Parameter Option", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return bReturn;
            }

            // Return non empty string when there are values that need to be normalized.
            sb2 = moModel.validateDMap();
            // validateDMap returns text for each problem found; null or empty means the options
            // pass.
            if (sb2 != null && sb2.Length > 0)
            {
                bReturn = false;
                // All issues are listed in one box, asking the user to close the options screen to
                // fix them.
                MessageBox.Show("Please close the \"Options Screen\" and fix the following issue(s) before continuing:\n\n" + sb2.ToString(),
                    "Issue(s) Found", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
                bReturn = true;

            return bReturn;
        }

        /// <summary>
        /// Validate all options and save them to the given option file;
        /// the result is shown on the bottom status bar.
        /// </summary>
        /// <param name="strFile2Save"></param>
        /// <returns></returns>
        private bool saveAllDGV2Xml(string strFile2Save)
        {
            bool bSave = false;

            // The status label is reset to black before each attempt, since a failed save turns it
            // red.
            mMainTStripStatusLabel.ForeColor = System.Drawing.Color.Black;

            // Nothing is written unless saveAll2Xml passes.
            if (saveAll2Xml())
            {
                // SaveSetFile returns the name it wrote. When that name is non-empty and new, it
                // becomes SettingFile, and its folder becomes the start folder of later option
                // dialogs.
                string sFileName = moModel.SaveSetFile(strFile2Save);
                
                // save the current option file
                if (!string.IsNullOrEmpty(sFileName) && SettingFile != sFileName)
                {
                    SettingFile = sFileName;
                    CMiscellaneous.setPath4Type(eFileTypes.optFile, Path.GetDirectoryName(SettingFile));
                }

                // The status text names the requested path. bSave and LastAct follow validation;
                // the name returned by SaveSetFile only decides whether SettingFile changes.
                mMainTStripStatusLabel.Text = string.Format("Data successfully saved to {0}", strFile2Save);
                bSave = true;
                LastAct = eLastAct.saved;
            }
            else
            {
                mMainTStripStatusLabel.ForeColor = System.Drawing.Color.Red;
                mMainTStripStatusLabel.Text = "Save failed";
            }

            return bSave;
        }

        /// <summary>
        /// Marks the options as changed and mirrors the notes into the USERNOTES option, which must
        /// exist.
        /// </summary>
        private void userNotesTextBox_TextChanged(object sender, EventArgs e)
        {
            bDataChanged = true;
            moModel.optionVars["USERNOTES"].Value = ((TextBox)sender).Text;
        }

        /// <summary>
        /// Marks a change. Only ToxicoDiffusion models copy the text into the CTIT option, and only
        /// once optionVars has entries.
        /// </summary>
        private void dataFileTBox_TextChanged(object sender, EventArgs e)
        {
            bDataChanged = true;
            if (moModel.optionVars.Count > 0)
            {
                if (moModel.ModelName.Contains("ToxicoDiffusion"))
                {
                    moModel.optionVars["CTIT"].Value = ((TextBox)sender).Text;
                }
            }
        }

        /// <summary>
        /// Writes the box's text into the option named after the control's Name. An empty text
        /// leaves the option unchanged.
        /// </summary>
        private void dataFileTBox_Validated(object sender, EventArgs e)
        {
            if (((TextBox)sender).Text != null 
             && !string.IsNullOrEmpty(((TextBox)sender).Text))
                moModel.optionVars[((TextBox)sender).Name].Value = ((TextBox)sender).Text;
        }

        /// <summary>
        /// Builds a four-page tab control, pages "Model 2" to "Model 5". Each page holds a 20-pixel
        /// header row of Parameters, Options and Values labels above a scrolling panel. SetTLPCount
        /// adds a grid to each panel and resumes the panels; the remaining containers are resumed
        /// at the end.
        /// </summary>
        private void InitializeOtherComponent()
        {
            // Other
            this.tabCtrl = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tab1TLP = new System.Windows.Forms.TableLayoutPanel();
            this.tab1LblTLP = new System.Windows.Forms.TableLayoutPanel();
            this.tabLblParam = new System.Windows.Forms.Label();
            this.tabLblOptions = new System.Windows.Forms.Label();
            this.tabLblValues = new System.Windows.Forms.Label();
            this.tab1Panel = new System.Windows.Forms.Panel();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tab2TLP = new System.Windows.Forms.TableLayoutPanel();
            this.tab2LblTLP = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.lblDataFile = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tab2Panel = new System.Windows.Forms.Panel();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.tab3TLP = new System.Windows.Forms.TableLayoutPanel();
            this.tab3LblTLP = new System.Windows.Forms.TableLayoutPanel();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.tab3Panel = new System.Windows.Forms.Panel();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.tab4TLP = new System.Windows.Forms.TableLayoutPanel();
            this.tab4LblTLP = new System.Windows.Forms.TableLayoutPanel();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.tab4Panel = new System.Windows.Forms.Panel();

            // Every container is suspended before it is configured. ResumePanels resumes the
            // panels, and the rest are resumed below.
            this.tabCtrl.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tab1TLP.SuspendLayout();
            this.tab1LblTLP.SuspendLayout();
            this.tab1Panel.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tab2TLP.SuspendLayout();
            this.tab2LblTLP.SuspendLayout();
            this.tab2Panel.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tab3TLP.SuspendLayout();
            this.tab3LblTLP.SuspendLayout();
            this.tab3Panel.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.tab4TLP.SuspendLayout();
            this.tab4LblTLP.SuspendLayout();
            this.tab4Panel.SuspendLayout();

            // 
            // tabCtrl
            // 
            this.tabCtrl.Controls.Add(this.tabPage1);
            this.tabCtrl.Controls.Add(this.tabPage2);
            this.tabCtrl.Controls.Add(this.tabPage3);
            this.tabCtrl.Controls.Add(this.tabPage4);
            this.tabCtrl.ItemSize = new System.Drawing.Size(50, 16);
            this.tabCtrl.Location = new System.Drawing.Point(0, 0);
            this.tabCtrl.Margin = new System.Windows.Forms.Padding(0);
            this.tabCtrl.Name = "tabCtrl";
            this.tabCtrl.Padding = new System.Drawing.Point(6, 2);
            this.tabCtrl.SelectedIndex = 0;
            this.tabCtrl.Size = new System.Drawing.Size(307, 129);
            this.tabCtrl.TabIndex = 1;
            // The tab control fills its container.
            this.tabCtrl.Dock = DockStyle.Fill;

            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.tab1TLP);
            this.tabPage1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabPage1.Location = new System.Drawing.Point(4, 20);
            this.tabPage1.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(299, 105);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Model 2";
            this.tabPage1.UseVisualStyleBackColor = true;

            // 
            // tab1TLP
            // 
            this.tab1TLP.ColumnCount = 1;
            this.tab1TLP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tab1TLP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tab1TLP.Controls.Add(this.tab1LblTLP, 0, 0);
            this.tab1TLP.Controls.Add(this.tab1Panel, 0, 1);
            this.tab1TLP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tab1TLP.Location = new System.Drawing.Point(0, 0);
            this.tab1TLP.Margin = new System.Windows.Forms.Padding(0);
            this.tab1TLP.Name = "tab1TLP";
            this.tab1TLP.RowCount = 2;
            // Row 0 is the 20-pixel header, row 1 the scrolling panel.
            this.tab1TLP.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tab1TLP.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tab1TLP.Size = new System.Drawing.Size(299, 105);
            this.tab1TLP.TabIndex = 0;

            // Parameters
            this.tabLblParam.AutoSize = true;
            this.tabLblParam.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabLblParam.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabLblParam.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tabLblParam.Location = new System.Drawing.Point(4, 1);
            this.tabLblParam.Name = "tabLblParam";
            this.tabLblParam.Size = new System.Drawing.Size(99, 18);
            this.tabLblParam.TabIndex = 0;
            this.tabLblParam.Text = "Parameters";
            this.tabLblParam.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // Options
            this.tabLblOptions.AutoSize = true;
            this.tabLblOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabLblOptions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabLblOptions.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tabLblOptions.Location = new System.Drawing.Point(110, 1);
            this.tabLblOptions.Name = "tabLblOptions";
            this.tabLblOptions.Size = new System.Drawing.Size(78, 18);
            this.tabLblOptions.TabIndex = 1;
            this.tabLblOptions.Text = "Options";
            this.tabLblOptions.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // Values
            this.tabLblValues.AutoSize = true;
            this.tabLblValues.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabLblValues.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabLblValues.ForeColor = System.Drawing.SystemColors.ControlText;
            this.tabLblValues.Location = new System.Drawing.Point(195, 1);
            this.tabLblValues.Name = "tabLblValues";
            this.tabLblValues.Size = new System.Drawing.Size(100, 18);
            this.tabLblValues.TabIndex = 2;
            this.tabLblValues.Text = "Values";
            this.tabLblValues.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // 
            // tab1LblTLP
            // 
            this.tab1LblTLP.BackColor = SystemColors.ButtonFace;
            this.tab1LblTLP.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tab1LblTLP.ColumnCount = 3;
            // The two 50 percent columns share what remains after the 84-pixel options column
            // equally.
            this.tab1LblTLP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tab1LblTLP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 84F));
            this.tab1LblTLP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tab1LblTLP.Controls.Add(this.tabLblParam, 0, 0);
            this.tab1LblTLP.Controls.Add(this.tabLblOptions, 1, 0);
            this.tab1LblTLP.Controls.Add(this.tabLblValues, 2, 0);
            this.tab1LblTLP.Location = new System.Drawing.Point(0, 0);
            this.tab1LblTLP.Margin = new System.Windows.Forms.Padding(0);
            this.tab1LblTLP.Name = "tab1LblTLP";
            this.tab1LblTLP.RowCount = 1;
            this.tab1LblTLP.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tab1LblTLP.Size = new System.Drawing.Size(299, 20);
            this.tab1LblTLP.TabIndex = 0;

            // 
            // tab1Panel
            // 
            this.tab1Panel.AutoScroll = true;
            this.tab1Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tab1Panel.Location = new System.Drawing.Point(0, 20);
            this.tab1Panel.Margin = new System.Windows.Forms.Padding(0);
            this.tab1Panel.Name = "tab1Panel";
            this.tab1Panel.Size = new System.Drawing.Size(299, 85);
            this.tab1Panel.TabIndex = 1;


            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.tab2TLP);
            this.tabPage2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabPage2.Location = new System.Drawing.Point(4, 20);
            this.tabPage2.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(299, 105);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Model 3";
            this.tabPage2.UseVisualStyleBackColor = true;

            // 
            // tab2TLP
            // 
            this.tab2TLP.ColumnCount = 1;
            this.tab2TLP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tab2TLP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tab2TLP.Controls.Add(this.tab2LblTLP, 0, 0);
            this.tab2TLP.Controls.Add(this.tab2Panel, 0, 1);
            this.tab2TLP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tab2TLP.Location = new System.Drawing.Point(0, 0);
            this.tab2TLP.Margin = new System.Windows.Forms.Padding(0);
            this.tab2TLP.Name = "tab2TLP";
            this.tab2TLP.RowCount = 2;
            this.tab2TLP.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tab2TLP.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tab2TLP.Size = new System.Drawing.Size(299, 105);
            this.tab2TLP.TabIndex = 1;

            // Parameters
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label1.Location = new System.Drawing.Point(4, 1);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(99, 18);
            this.label1.TabIndex = 0;
            this.label1.Text = "Parameters";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // Options
            this.lblDataFile.AutoSize = true;
            this.lblDataFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDataFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDataFile.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblDataFile.Location = new System.Drawing.Point(110, 1);
            this.lblDataFile.Name = "label2";
            this.lblDataFile.Size = new System.Drawing.Size(78, 18);
            this.lblDataFile.TabIndex = 1;
            this.lblDataFile.Text = "Options";
            this.lblDataFile.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // Values
            this.label3.AutoSize = true;
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label3.Location = new System.Drawing.Point(195, 1);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 18);
            this.label3.TabIndex = 2;
            this.label3.Text = "Values";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // 
            // tab2LblTLP
            // 
            this.tab2LblTLP.BackColor = SystemColors.ButtonFace;
            this.tab2LblTLP.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tab2LblTLP.ColumnCount = 3;
            this.tab2LblTLP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tab2LblTLP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 84F));
            this.tab2LblTLP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tab2LblTLP.Controls.Add(this.label1, 0, 0);
            this.tab2LblTLP.Controls.Add(this.lblDataFile, 1, 0);
            this.tab2LblTLP.Controls.Add(this.label3, 2, 0);
            this.tab2LblTLP.Location = new System.Drawing.Point(0, 0);
            this.tab2LblTLP.Margin = new System.Windows.Forms.Padding(0);
            this.tab2LblTLP.Name = "tab2LblTLP";
            this.tab2LblTLP.RowCount = 1;
            this.tab2LblTLP.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tab2LblTLP.Size = new System.Drawing.Size(299, 20);
            this.tab2LblTLP.TabIndex = 2;

            // 
            // tab2Panel
            // 
            this.tab2Panel.AutoScroll = true;
            this.tab2Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tab2Panel.Location = new System.Drawing.Point(0, 20);
            this.tab2Panel.Margin = new System.Windows.Forms.Padding(0);
            this.tab2Panel.Name = "tab2Panel";
            this.tab2Panel.Size = new System.Drawing.Size(299, 85);
            this.tab2Panel.TabIndex = 1;


            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.tab3TLP);
            this.tabPage3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabPage3.Location = new System.Drawing.Point(4, 20);
            this.tabPage3.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(299, 105);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Model 4";
            this.tabPage3.UseVisualStyleBackColor = true;

            // 
            // tab3TLP
            // 
            this.tab3TLP.ColumnCount = 1;
            this.tab3TLP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tab3TLP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tab3TLP.Controls.Add(this.tab3LblTLP, 0, 0);
            this.tab3TLP.Controls.Add(this.tab3Panel, 0, 1);
            this.tab3TLP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tab3TLP.Location = new System.Drawing.Point(0, 0);
            this.tab3TLP.Margin = new System.Windows.Forms.Padding(0);
            this.tab3TLP.Name = "tab3TLP";
            this.tab3TLP.RowCount = 2;
            this.tab3TLP.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tab3TLP.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tab3TLP.Size = new System.Drawing.Size(299, 105);
            this.tab3TLP.TabIndex = 1;

            // Parameters
            this.label4.AutoSize = true;
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label4.Location = new System.Drawing.Point(4, 1);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(99, 18);
            this.label4.TabIndex = 0;
            this.label4.Text = "Parameters";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            this.label5.AutoSize = true;
            this.label5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label5.Location = new System.Drawing.Point(110, 1);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(78, 18);
            this.label5.TabIndex = 1;
            this.label5.Text = "Options";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            this.label6.AutoSize = true;
            this.label6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label6.Location = new System.Drawing.Point(195, 1);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(100, 18);
            this.label6.TabIndex = 2;
            this.label6.Text = "Values";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // 
            // tab3LblTLP
            // 
            this.tab3LblTLP.BackColor = SystemColors.ButtonFace;
            this.tab3LblTLP.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tab3LblTLP.ColumnCount = 3;
            this.tab3LblTLP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tab3LblTLP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 84F));
            this.tab3LblTLP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tab3LblTLP.Controls.Add(this.label4, 0, 0);
            this.tab3LblTLP.Controls.Add(this.label5, 1, 0);
            this.tab3LblTLP.Controls.Add(this.label6, 2, 0);
            this.tab3LblTLP.Location = new System.Drawing.Point(0, 0);
            this.tab3LblTLP.Margin = new System.Windows.Forms.Padding(0);
            this.tab3LblTLP.Name = "tab3LblTLP";
            this.tab3LblTLP.RowCount = 1;
            this.tab3LblTLP.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tab3LblTLP.Size = new System.Drawing.Size(299, 20);
            this.tab3LblTLP.TabIndex = 2;

            // 
            // tab3Panel
            // 
            this.tab3Panel.AutoScroll = true;
            this.tab3Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tab3Panel.Location = new System.Drawing.Point(0, 20);
            this.tab3Panel.Margin = new System.Windows.Forms.Padding(0);
            this.tab3Panel.Name = "tab3Panel";
            this.tab3Panel.Size = new System.Drawing.Size(299, 85);
            this.tab3Panel.TabIndex = 1;



            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.tab4TLP);
            this.tabPage4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabPage4.Location = new System.Drawing.Point(4, 20);
            this.tabPage4.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(299, 105);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Model 5";
            this.tabPage4.UseVisualStyleBackColor = true;

            // 
            // tab4TLP
            // 
            this.tab4TLP.ColumnCount = 1;
            this.tab4TLP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tab4TLP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tab4TLP.Controls.Add(this.tab4LblTLP, 0, 0);
            this.tab4TLP.Controls.Add(this.tab4Panel, 0, 1);
            this.tab4TLP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tab4TLP.Location = new System.Drawing.Point(0, 0);
            this.tab4TLP.Margin = new System.Windows.Forms.Padding(0);
            this.tab4TLP.Name = "tab4TLP";
            this.tab4TLP.RowCount = 2;
            this.tab4TLP.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tab4TLP.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tab4TLP.Size = new System.Drawing.Size(299, 105);
            this.tab4TLP.TabIndex = 1;

            // Parameters
            this.label7.AutoSize = true;
            this.label7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label7.Location = new System.Drawing.Point(4, 1);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(99, 18);
            this.label7.TabIndex = 0;
            this.label7.Text = "Parameters";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // Options
            this.label8.AutoSize = true;
            this.label8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label8.Location = new System.Drawing.Point(110, 1);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(78, 18);
            this.label8.TabIndex = 1;
            this.label8.Text = "Options";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // Values 
            this.label9.AutoSize = true;
            this.label9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label9.Location = new System.Drawing.Point(195, 1);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(100, 18);
            this.label9.TabIndex = 2;
            this.label9.Text = "Values";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            // 
            // tab4LblTLP
            // 
            this.tab4LblTLP.BackColor = SystemColors.ButtonFace;
            this.tab4LblTLP.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tab4LblTLP.ColumnCount = 3;
            this.tab4LblTLP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tab4LblTLP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 84F));
            this.tab4LblTLP.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tab4LblTLP.Controls.Add(this.label7, 0, 0);
            this.tab4LblTLP.Controls.Add(this.label8, 1, 0);
            this.tab4LblTLP.Controls.Add(this.label9, 2, 0);
            this.tab4LblTLP.Location = new System.Drawing.Point(0, 0);
            this.tab4LblTLP.Margin = new System.Windows.Forms.Padding(0);
            this.tab4LblTLP.Name = "tab4LblTLP";
            this.tab4LblTLP.RowCount = 1;
            this.tab4LblTLP.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tab4LblTLP.Size = new System.Drawing.Size(299, 20);
            this.tab4LblTLP.TabIndex = 2;

            // 
            // tab4Panel
            // 
            this.tab4Panel.AutoScroll = true;
            this.tab4Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tab4Panel.Location = new System.Drawing.Point(0, 20);
            this.tab4Panel.Margin = new System.Windows.Forms.Padding(0);
            this.tab4Panel.Name = "tab4Panel";
            this.tab4Panel.Size = new System.Drawing.Size(299, 85);
            this.tab4Panel.TabIndex = 1;

            //----------------------------------------------
            // User can add more property tab as necessary.
            //----------------------------------------------
            SetTLPCount(6);

            this.tabCtrl.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tab1TLP.ResumeLayout(false);
            this.tab1LblTLP.ResumeLayout(false);
            this.tab1LblTLP.PerformLayout();

            this.tabPage2.ResumeLayout(false);
            this.tab2TLP.ResumeLayout(false);
            this.tab2LblTLP.ResumeLayout(false);
            this.tab2LblTLP.PerformLayout();

            this.tabPage3.ResumeLayout(false);
            this.tab3TLP.ResumeLayout(false);
            this.tab3LblTLP.ResumeLayout(false);
            this.tab3LblTLP.PerformLayout();

            this.tabPage4.ResumeLayout(false);
            this.tab4TLP.ResumeLayout(false);
            this.tab4LblTLP.ResumeLayout(false);
            this.tab4LblTLP.PerformLayout();
        }

        /// <summary>
        /// Creates one grid per tab, with three columns of 38, 30.5 and 31.5 percent and nRowCount
        /// rows, then hands them to ResumePanels. It must run while the tab panels are suspended,
        /// because ResumePanels resumes them.
        /// </summary>
        private void SetTLPCount(int nRowCount)
        {
            this.tab1TLPGrid = new System.Windows.Forms.TableLayoutPanel();
            this.tab1TLPGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top
                | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tab1TLPGrid.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tab1TLPGrid.ColumnCount = 3;
            this.tab1TLPGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 38F));
            this.tab1TLPGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30.5F));
            this.tab1TLPGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 31.5F));
            this.tab1TLPGrid.Location = new System.Drawing.Point(0, 0);
            this.tab1TLPGrid.Margin = new System.Windows.Forms.Padding(0);
            this.tab1TLPGrid.Name = "tab1TLPGrid";
            this.tab1TLPGrid.RowCount = nRowCount;
            this.tab1TLPGrid.TabIndex = 0;

            this.tab2TLPGrid = new System.Windows.Forms.TableLayoutPanel();
            this.tab2TLPGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top
                | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tab2TLPGrid.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tab2TLPGrid.ColumnCount = 3;
            this.tab2TLPGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 38F));
            this.tab2TLPGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30.5F));
            this.tab2TLPGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 31.5F));
            this.tab2TLPGrid.Location = new System.Drawing.Point(0, 0);
            this.tab2TLPGrid.Margin = new System.Windows.Forms.Padding(0);
            this.tab2TLPGrid.Name = "tab2TLPGrid";
            this.tab2TLPGrid.RowCount = nRowCount;
            // Only the second tab's grid gets a row style and a size here.
            this.tab2TLPGrid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tab2TLPGrid.Size = new System.Drawing.Size(299, 85);
            this.tab2TLPGrid.TabIndex = 0;
            
            this.tab3TLPGrid = new System.Windows.Forms.TableLayoutPanel();
            this.tab3TLPGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top
                | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tab3TLPGrid.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tab3TLPGrid.ColumnCount = 3;
            this.tab3TLPGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 38F));
            this.tab3TLPGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30.5F));
            this.tab3TLPGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 31.5F));
            this.tab3TLPGrid.Location = new System.Drawing.Point(0, 0);
            this.tab3TLPGrid.Margin = new System.Windows.Forms.Padding(0);
            this.tab3TLPGrid.Name = "tab3TLPGrid";
            this.tab3TLPGrid.RowCount = nRowCount;
            this.tab3TLPGrid.TabIndex = 0;

            this.tab4TLPGrid = new System.Windows.Forms.TableLayoutPanel();
            this.tab4TLPGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top
                | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tab4TLPGrid.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tab4TLPGrid.ColumnCount = 3;
            this.tab4TLPGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 38F));
            this.tab4TLPGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30.5F));
            this.tab4TLPGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 31.5F));
            this.tab4TLPGrid.Location = new System.Drawing.Point(0, 0);
            this.tab4TLPGrid.Margin = new System.Windows.Forms.Padding(0);
            this.tab4TLPGrid.Name = "tab4TLPGrid";
            this.tab4TLPGrid.RowCount = nRowCount;
            this.tab4TLPGrid.TabIndex = 0;

            ResumePanels();
        }

        /// <summary>
        /// Adds each grid to its panel and resumes the panel layout that InitializeOtherComponent
        /// suspended.
        /// </summary>
        private void ResumePanels()
        {
            this.tab1Panel.Controls.Add(this.tab1TLPGrid);
            this.tab2Panel.Controls.Add(this.tab2TLPGrid);
            this.tab3Panel.Controls.Add(this.tab3TLPGrid);
            this.tab4Panel.Controls.Add(this.tab4TLPGrid);

            this.tab1Panel.ResumeLayout(false); 
            this.tab2Panel.ResumeLayout(false);
            this.tab3Panel.ResumeLayout(false);
            this.tab4Panel.ResumeLayout(false);
        }

        /// <summary>
        /// Opens a viewer only for an existing data file. The viewer's parent is mParentForm when
        /// this is a new file or mParentForm is set; otherwise it is this form's MDI parent as a
        /// mainForm. With neither, nothing opens.
        /// </summary>
        private void dataFileShowBtn_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(dataTBox.Text) && File.Exists(dataTBox.Text))
            {

                DataForm MDIDataForm;
                if (bNewFile || mParentForm != null)
                {
                    MDIDataForm = new DataForm(this.dataTBox.Text, this.mParentForm);
                }
                else if (this.MdiParent != null)
                {
                    MDIDataForm = new DataForm(this.dataTBox.Text, (mainForm)this.MdiParent);
                }
                else
                {
                    return;
                }

                // The viewer is shown only if it loads; its caption names the data file.
                if (MDIDataForm.InitVariables(false)) 
                {
                    MDIDataForm.Text = "Dataset - " + this.dataTBox.Text;
                    MDIDataForm.Show();
                }
            }
        }

        /// <summary>
        /// Lets the user pick an .out path in the last output folder. An accepted name goes into
        /// outFileTBox and is applied to the model at once.
        /// </summary>
        private void outBrowseBtn_Click(object sender, EventArgs e)
        {
            SaveFileDialog setFileDg = new SaveFileDialog();

            setFileDg.OverwritePrompt = true;
            // DefaultExt adds ".out" when the user types a name without an extension.
            setFileDg.DefaultExt = "out";
            setFileDg.Filter = "Out files (*.out)|*.out";

            setFileDg.InitialDirectory = CMiscellaneous.getPath4Type(eFileTypes.outFile);
            setFileDg.ValidateNames = true;

            if (setFileDg.ShowDialog() == DialogResult.OK)
            {
                eErrors errors = CMiscellaneous.validateFilename(
                    setFileDg.FileName,
                    null,
                    eFileTypes.outFile,
                    RegError.no
                    );

                // The name is accepted only when validateFilename's flags pass
                // checkEvalFileResult.
                if (CMiscellaneous.checkEvalFileResult(errors))
                {
                    outFileTBox.Text = setFileDg.FileName;
                    // Setting Text in code does not raise Leave, so the handler is called directly
                    // to push the new name into the model.
                    outFileTBox_Leave(sender, e);
                }
            }
        }

        /// <summary>
        /// Normalizes the output name and stores it in the model, together with a matching ".(d)"
        /// path.
        /// </summary>
        private void outFileTBox_Leave(object sender, EventArgs e)
        {
            StringBuilder sbData = new StringBuilder(outFileTBox.Text);
            // Names with no dot, or whose last dot is not followed by "out" in any case, get
            // ".out" appended. "C:\r\run" becomes "C:\r\run.out", "run.txt" becomes "run.txt.out",
            // and "run.OUT" is kept. For "C:\my.dir\run" the last dot is in the folder name, so
            // ".out" is appended as well.
            if (sbData.ToString().LastIndexOf(".") == -1 ||
                sbData.ToString().Substring(sbData.ToString().LastIndexOf(".") + 1).ToLower() != "out")
            {
                sbData.Append(".out");
                outFileTBox.Text = sbData.ToString();
            }
            // OutFile is the name runBtn_Click validates and the completion handler looks for.
            moModel.OutFile = sbData.ToString();
            // Only the extension changes. Example: "a.out" and "a.OUT" both become "a.(d)".
            moModel.DFilePath = Path.ChangeExtension(sbData.ToString(), ".(d)");
        }
    }
}
