/*
 * Edits and runs a multi-tumor session: a grid whose rows each pair a data file with a model
 * option file and a run flag, plus one output file path. Visible columns show file names while two
 * hidden columns hold the full paths, and tumColsNdx names the columns both by position and by
 * Name. Sessions are read from and written to a small XML file with one BMDSTumorModel element per
 * row. doDFile turns the checked rows into Multistage models that all write one ".(d)" input file
 * named after the output file, and runButton_Click then runs MS_Combo.exe on it and shows the
 * output. mrClickedCell, set by mouse clicks and cell entry, tells the context-menu actions which
 * row they act on.
 */
using System;
using System.Data;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Linq;
using System.Drawing;
using System.Diagnostics; //need this for MS_Combo.exe consume

using BMDS;
using BMDS20.Properties;

namespace BMDS20
{
    /// <summary>
    /// Form built on BMDSForm, whose bNewFile, bDataChanged and mMainTStripStatusLabel members it
    /// reads and sets; given a parent, it is an MDI child. After construction, InitVariables must
    /// run to fill the grid and bind the status label the other methods write to.
    /// </summary>
    public class multiTumorForm : BMDSForm
    {
        #region Variables

        /// <summary>
        /// Column positions in grid order: the cast to int gives a column's index and ToString
        /// gives its Name, since each member matches a column Name. The order must stay in step
        /// with the Columns.AddRange call in InitializeComponent, and code below also uses the
        /// literal indexes 0, 3 and 4 for datCol, datFullCol and optFullCol.
        /// </summary>
        private enum tumColsNdx
        {
            datCol,
            runCol,
            optCol,
            datFullCol,
            optFullCol
        }

        private System.ComponentModel.IContainer components;
        private TableLayoutPanel mainTableLayoutPanel;
        /// <summary>
        /// Full path of the session file; empty for a new session until a save dialog supplies one.
        /// </summary>
        private String TumorFileName = "";
        /// <summary>
        /// Parent whose statusStrip1 supplies the status label and the progress bar used while
        /// saving.
        /// </summary>
        public mainForm mParentForm;
        /// <summary>
        /// Creation parameters: doWhat decides new versus open, DaxFile holds the session path to
        /// open, and DoneWhat backs LastAct.
        /// </summary>
        protected CRunParams runParms;
        private TableLayoutPanel btnLineTableLayoutPanel;
        private Button runBtn;
        private Button saveBtn;
        private Button saveAsBtn;
        private Button closeBtn;
        private DataGridView dataGridView1;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripMenuItem saveAsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem closeToolStripMenuItem;
        private ToolStripMenuItem tumorToolStripMenuItem;
        private ToolStripMenuItem addToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private TableLayoutPanel tableLayoutPanel1;
        private Label label1;
        private Button outFButton;
        private TextBox outFileTextBox;
        /// <summary>
        /// Set by dataGridView1_KeyDown when Shift alone is held, and cleared by
        /// dataGridView1_MouseDown once it has used it for a range selection.
        /// </summary>
        private bool bShiftKeyPressed;
        private ContextMenuStrip optionContextMenuStrip;
        private ToolStripMenuItem newOptFileToolStripMenuItem;
        private ToolStripMenuItem viewOptionFileToolStripMenuItem;
        private ToolStripMenuItem editOptFileToolStripMenuItem;
        private ToolStripMenuItem setOptFileToToolStripMenuItem;
        private ContextMenuStrip dataContextMenuStrip;
        private ToolStripMenuItem newDataToolStripMenuItem;
        private ToolStripMenuItem viewDataFileToolStripMenuItem;
        private ToolStripMenuItem editDataToolStripMenuItem;
        private ToolStripMenuItem setDataToToolStripMenuItem;
        private Button showDFileBtn;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem cutToolStripMenuItem;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem pasteToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem selectAllToolStripMenuItem;
        private ContextMenuStrip runContextMenuStrip;
        private ToolStripMenuItem checkAllToolStripMenuItem;
        private ToolStripMenuItem uncheckedAllToolStripMenuItem;
        private DataGridViewTextBoxColumn datCol;
        private DataGridViewCheckBoxColumn runCol;
        private DataGridViewTextBoxColumn optCol;
        private DataGridViewTextBoxColumn datFullCol;
        private DataGridViewTextBoxColumn optFullCol;
        /// <summary>
        /// Anchor of a shift-click range: the cell that mrClickedCell held before the latest mouse
        /// down.
        /// </summary>
        private DataGridViewCell mPrevClickedCell;
        /// <summary>
        /// Cell last clicked or entered; null until the first click or cell entry. Context-menu
        /// actions and the option and data file actions take their row from it.
        /// </summary>
        private DataGridViewCell mrClickedCell;
        /// <summary>
        /// Collects errors reported while models initialise; doDFile replaces it with a fresh
        /// writer on each build.
        /// </summary>
        private ErrorLogStringWriter errLogSW;

        #endregion
        #region Properties

        /// <summary>
        /// Last action recorded in runParms; reports none when the form was made without run
        /// parameters. The setter needs runParms to be set.
        /// </summary>
        public eLastAct LastAct
        {
            get
            {
                if (runParms == null)
                {
                    return eLastAct.none;
                }
                return runParms.DoneWhat;
            }
            set
            {
                runParms.DoneWhat = value;
            }
        }

        #endregion
        #region Constructors

        /// <summary>
        /// Builds a form with no parent and no run parameters, so LastAct reports none; saving and
        /// loading, which use the parent's status strip, need mParentForm.
        /// </summary>
        public multiTumorForm()
        {
            InitializeComponent();

            errLogSW = new ErrorLogStringWriter();
        }
        /// <summary>
        /// Attaches to the parent and, when the run parameters ask for creation, flags a new
        /// session titled "[New.tum]"; otherwise takes the session path from DaxFile and puts its
        /// file name in the title. The grid stays empty until InitVariables runs.
        /// </summary>
        public multiTumorForm(mainForm mForm, ref CRunParams rPar)
        {
            InitializeComponent();

            mParentForm = mForm;
            runParms = rPar;

            this.bNewFile = runParms.doWhat == eToDo.create;
            if (mParentForm != null)
            {
                MdiParent = mParentForm;
            }

            if (this.bNewFile)
            {
                Text += " [New.tum]";
            }
            else
            {
                TumorFileName = runParms.DaxFile;
                Text += " [" + Path.GetFileName(runParms.DaxFile) + "]";
            }

            errLogSW = new ErrorLogStringWriter();
        }

        #endregion
        #region Methods

        /// <summary>
        /// Releases the designer's component container, which owns the three context menus, then
        /// defers to the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the grid fills the top row above the output-file line and the button
        /// line. The two path columns are hidden, the two name columns are read-only so they change
        /// only through menus and paste, the run column stores "1" and "0" as its true and false
        /// values, and user row adding is off so rows come only from addNewRecord or loading. The
        /// Save, Save As and Close buttons share handlers with the File menu items.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.btnLineTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.showDFileBtn = new System.Windows.Forms.Button();
            this.runBtn = new System.Windows.Forms.Button();
            this.saveBtn = new System.Windows.Forms.Button();
            this.saveAsBtn = new System.Windows.Forms.Button();
            this.closeBtn = new System.Windows.Forms.Button();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.datCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.newDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewDataFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setDataToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.runCol = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.runContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.checkAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uncheckedAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.optionContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.newOptFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewOptionFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editOptFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setOptFileToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.datFullCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.optFullCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.outFButton = new System.Windows.Forms.Button();
            this.outFileTextBox = new System.Windows.Forms.TextBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tumorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mainTableLayoutPanel.SuspendLayout();
            this.btnLineTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.dataContextMenuStrip.SuspendLayout();
            this.runContextMenuStrip.SuspendLayout();
            this.optionContextMenuStrip.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTableLayoutPanel
            // 
            this.mainTableLayoutPanel.ColumnCount = 1;
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayoutPanel.Controls.Add(this.btnLineTableLayoutPanel, 0, 2);
            this.mainTableLayoutPanel.Controls.Add(this.dataGridView1, 0, 0);
            this.mainTableLayoutPanel.Controls.Add(this.tableLayoutPanel1, 0, 1);
            this.mainTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTableLayoutPanel.Location = new System.Drawing.Point(0, 24);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            this.mainTableLayoutPanel.RowCount = 3;
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 47F));
            this.mainTableLayoutPanel.Size = new System.Drawing.Size(551, 219);
            this.mainTableLayoutPanel.TabIndex = 0;
            // 
            // btnLineTableLayoutPanel
            // 
            this.btnLineTableLayoutPanel.AutoSize = true;
            this.btnLineTableLayoutPanel.ColumnCount = 5;
            this.btnLineTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18F));
            this.btnLineTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 28F));
            this.btnLineTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18F));
            this.btnLineTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18F));
            this.btnLineTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18F));
            this.btnLineTableLayoutPanel.Controls.Add(this.showDFileBtn, 0, 0);
            this.btnLineTableLayoutPanel.Controls.Add(this.runBtn, 0, 0);
            this.btnLineTableLayoutPanel.Controls.Add(this.saveBtn, 2, 0);
            this.btnLineTableLayoutPanel.Controls.Add(this.saveAsBtn, 3, 0);
            this.btnLineTableLayoutPanel.Controls.Add(this.closeBtn, 4, 0);
            this.btnLineTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnLineTableLayoutPanel.Location = new System.Drawing.Point(8, 174);
            this.btnLineTableLayoutPanel.Margin = new System.Windows.Forms.Padding(8, 2, 6, 6);
            this.btnLineTableLayoutPanel.Name = "btnLineTableLayoutPanel";
            this.btnLineTableLayoutPanel.RowCount = 1;
            this.btnLineTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.btnLineTableLayoutPanel.Size = new System.Drawing.Size(537, 39);
            this.btnLineTableLayoutPanel.TabIndex = 0;
            // 
            // showDFileBtn
            // 
            this.showDFileBtn.AutoEllipsis = true;
            this.showDFileBtn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.showDFileBtn.BackColor = System.Drawing.Color.Transparent;
            this.showDFileBtn.BackgroundImage = global::BMDS20.Properties.Resources.button_smallBlue_search;
            this.showDFileBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.showDFileBtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.showDFileBtn.FlatAppearance.BorderSize = 0;
            this.showDFileBtn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DimGray;
            this.showDFileBtn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.DeepSkyBlue;
            this.showDFileBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.showDFileBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.showDFileBtn.Location = new System.Drawing.Point(96, 0);
            this.showDFileBtn.Margin = new System.Windows.Forms.Padding(0);
            this.showDFileBtn.Name = "showDFileBtn";
            this.showDFileBtn.Size = new System.Drawing.Size(150, 39);
            this.showDFileBtn.TabIndex = 5;
            this.showDFileBtn.Tag = "Generate and show the (d) file";
            this.showDFileBtn.Text = "Display Model Input File";
            this.showDFileBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
            this.showDFileBtn.UseVisualStyleBackColor = false;
            this.showDFileBtn.Click += new System.EventHandler(this.showDFile_Click);
            // 
            // runBtn
            // 
            this.runBtn.AutoEllipsis = true;
            this.runBtn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.runBtn.BackColor = System.Drawing.Color.Transparent;
            this.runBtn.BackgroundImage = global::BMDS20.Properties.Resources.button_smallBlue_search;
            this.runBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.runBtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.runBtn.FlatAppearance.BorderSize = 0;
            this.runBtn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DimGray;
            this.runBtn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.DeepSkyBlue;
            this.runBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.runBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.runBtn.Location = new System.Drawing.Point(0, 0);
            this.runBtn.Margin = new System.Windows.Forms.Padding(0);
            this.runBtn.Name = "runBtn";
            this.runBtn.Size = new System.Drawing.Size(96, 39);
            this.runBtn.TabIndex = 1;
            this.runBtn.Tag = "All rows in the multi-tumor grid will be executed if valid.";
            this.runBtn.Text = "Run";
            this.runBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
            this.runBtn.UseVisualStyleBackColor = false;
            this.runBtn.Click += new System.EventHandler(this.runButton_Click);
            // 
            // saveBtn
            // 
            this.saveBtn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.saveBtn.BackColor = System.Drawing.Color.Transparent;
            this.saveBtn.BackgroundImage = global::BMDS20.Properties.Resources.button_smallBlue_search;
            this.saveBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.saveBtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.saveBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.saveBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.saveBtn.Location = new System.Drawing.Point(246, 0);
            this.saveBtn.Margin = new System.Windows.Forms.Padding(0);
            this.saveBtn.Name = "saveBtn";
            this.saveBtn.Size = new System.Drawing.Size(96, 39);
            this.saveBtn.TabIndex = 2;
            this.saveBtn.Tag = "Save to current file";
            this.saveBtn.Text = "Save";
            this.saveBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
            this.saveBtn.UseVisualStyleBackColor = false;
            this.saveBtn.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveAsBtn
            // 
            this.saveAsBtn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.saveAsBtn.BackColor = System.Drawing.Color.Transparent;
            this.saveAsBtn.BackgroundImage = global::BMDS20.Properties.Resources.button_smallBlue_search;
            this.saveAsBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.saveAsBtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.saveAsBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.saveAsBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.saveAsBtn.Location = new System.Drawing.Point(342, 0);
            this.saveAsBtn.Margin = new System.Windows.Forms.Padding(0);
            this.saveAsBtn.Name = "saveAsBtn";
            this.saveAsBtn.Size = new System.Drawing.Size(96, 39);
            this.saveAsBtn.TabIndex = 3;
            this.saveAsBtn.Tag = "Save to a different file";
            this.saveAsBtn.Text = "Save As...";
            this.saveAsBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
            this.saveAsBtn.UseVisualStyleBackColor = false;
            this.saveAsBtn.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // closeBtn
            // 
            this.closeBtn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.closeBtn.BackColor = System.Drawing.Color.Transparent;
            this.closeBtn.BackgroundImage = global::BMDS20.Properties.Resources.button_smallBlue_search;
            this.closeBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.closeBtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.closeBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.closeBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.closeBtn.Location = new System.Drawing.Point(438, 0);
            this.closeBtn.Margin = new System.Windows.Forms.Padding(0);
            this.closeBtn.Name = "closeBtn";
            this.closeBtn.Size = new System.Drawing.Size(99, 39);
            this.closeBtn.TabIndex = 4;
            this.closeBtn.Tag = "Close this tumor window";
            this.closeBtn.Text = "Close";
            this.closeBtn.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
            this.closeBtn.UseVisualStyleBackColor = false;
            this.closeBtn.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.NullValue = null;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.datCol,
            this.runCol,
            this.optCol,
            this.datFullCol,
            this.optFullCol});
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(8, 5);
            this.dataGridView1.Margin = new System.Windows.Forms.Padding(8, 5, 8, 3);
            this.dataGridView1.Name = "dataGridView1";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.RowHeadersWidth = 49;
            this.dataGridView1.Size = new System.Drawing.Size(535, 137);
            this.dataGridView1.TabIndex = 1;
            this.dataGridView1.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellEnter);
            this.dataGridView1.CellMouseMove += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridView1_CellMouseMove);
            this.dataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
            this.dataGridView1.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridView1_DataError);
            this.dataGridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridView1_KeyDown);
            this.dataGridView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridView1_MouseDown);
            // 
            // datCol
            // 
            this.datCol.ContextMenuStrip = this.dataContextMenuStrip;
            this.datCol.FillWeight = 221F;
            this.datCol.HeaderText = "Data File";
            this.datCol.Name = "datCol";
            this.datCol.ReadOnly = true;
            this.datCol.ToolTipText = "Right click in \"Data File\" column space below for menu options";
            this.datCol.Width = 221;
            // 
            // dataContextMenuStrip
            // 
            this.dataContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newDataToolStripMenuItem,
            this.viewDataFileToolStripMenuItem,
            this.editDataToolStripMenuItem,
            this.setDataToToolStripMenuItem});
            this.dataContextMenuStrip.Name = "dataContextMenuStrip";
            this.dataContextMenuStrip.Size = new System.Drawing.Size(227, 92);
            this.dataContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.dataContextMenuStrip_Opening);
            // 
            // newDataToolStripMenuItem
            // 
            this.newDataToolStripMenuItem.Name = "newDataToolStripMenuItem";
            this.newDataToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.newDataToolStripMenuItem.Text = "New Data File (*.dax)";
            this.newDataToolStripMenuItem.Click += new System.EventHandler(this.newDataToolStripMenuItem_Click);
            // 
            // viewDataFileToolStripMenuItem
            // 
            this.viewDataFileToolStripMenuItem.Name = "viewDataFileToolStripMenuItem";
            this.viewDataFileToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.viewDataFileToolStripMenuItem.Text = "View Data File";
            this.viewDataFileToolStripMenuItem.Click += new System.EventHandler(this.viewDataFileToolStripMenuItem_Click);
            // 
            // editDataToolStripMenuItem
            // 
            this.editDataToolStripMenuItem.Name = "editDataToolStripMenuItem";
            this.editDataToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.editDataToolStripMenuItem.Text = "Edit Data File";
            this.editDataToolStripMenuItem.Click += new System.EventHandler(this.editDataToolStripMenuItem_Click);
            // 
            // setDataToToolStripMenuItem
            // 
            this.setDataToToolStripMenuItem.Name = "setDataToToolStripMenuItem";
            this.setDataToToolStripMenuItem.Size = new System.Drawing.Size(226, 22);
            this.setDataToToolStripMenuItem.Text = "Change To Another Data File";
            this.setDataToToolStripMenuItem.Click += new System.EventHandler(this.setDataToToolStripMenuItem_Click);
            // 
            // runCol
            // 
            this.runCol.ContextMenuStrip = this.runContextMenuStrip;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.NullValue = false;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.runCol.DefaultCellStyle = dataGridViewCellStyle3;
            this.runCol.FalseValue = "0";
            this.runCol.FillWeight = 40F;
            this.runCol.HeaderText = "Run?";
            this.runCol.MinimumWidth = 15;
            this.runCol.Name = "runCol";
            this.runCol.ToolTipText = "Right click in \"Run?\" column space below for menu options";
            this.runCol.TrueValue = "1";
            this.runCol.Width = 40;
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
            // optCol
            // 
            this.optCol.ContextMenuStrip = this.optionContextMenuStrip;
            this.optCol.FillWeight = 221F;
            this.optCol.HeaderText = "Option File";
            this.optCol.Name = "optCol";
            this.optCol.ReadOnly = true;
            this.optCol.ToolTipText = "Right click in \"Option File\" column space below for menu options";
            this.optCol.Width = 221;
            // 
            // optionContextMenuStrip
            // 
            this.optionContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newOptFileToolStripMenuItem,
            this.viewOptionFileToolStripMenuItem,
            this.editOptFileToolStripMenuItem,
            this.setOptFileToToolStripMenuItem});
            this.optionContextMenuStrip.Name = "setContextMenuStrip";
            this.optionContextMenuStrip.Size = new System.Drawing.Size(240, 92);
            this.optionContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.optionContextMenuStrip_Opening);
            // 
            // newOptFileToolStripMenuItem
            // 
            this.newOptFileToolStripMenuItem.Name = "newOptFileToolStripMenuItem";
            this.newOptFileToolStripMenuItem.Size = new System.Drawing.Size(239, 22);
            this.newOptFileToolStripMenuItem.Text = "New Option File (*.opt)";
            this.newOptFileToolStripMenuItem.Click += new System.EventHandler(this.newOptFileToolStripMenuItem_Click);
            // 
            // viewOptionFileToolStripMenuItem
            // 
            this.viewOptionFileToolStripMenuItem.Name = "viewOptionFileToolStripMenuItem";
            this.viewOptionFileToolStripMenuItem.Size = new System.Drawing.Size(239, 22);
            this.viewOptionFileToolStripMenuItem.Text = "View Option File";
            this.viewOptionFileToolStripMenuItem.Click += new System.EventHandler(this.viewOptionFileToolStripMenuItem_Click);
            // 
            // editOptFileToolStripMenuItem
            // 
            this.editOptFileToolStripMenuItem.Name = "editOptFileToolStripMenuItem";
            this.editOptFileToolStripMenuItem.Size = new System.Drawing.Size(239, 22);
            this.editOptFileToolStripMenuItem.Text = "Edit Option File";
            this.editOptFileToolStripMenuItem.Click += new System.EventHandler(this.editOptFileToolStripMenuItem_Click);
            // 
            // setOptFileToToolStripMenuItem
            // 
            this.setOptFileToToolStripMenuItem.Name = "setOptFileToToolStripMenuItem";
            this.setOptFileToToolStripMenuItem.Size = new System.Drawing.Size(239, 22);
            this.setOptFileToToolStripMenuItem.Text = "Change To Another Option File";
            this.setOptFileToToolStripMenuItem.Click += new System.EventHandler(this.setOptFileToToolStripMenuItem_Click);
            // 
            // datFullCol
            // 
            this.datFullCol.FillWeight = 5F;
            this.datFullCol.HeaderText = "d";
            this.datFullCol.Name = "datFullCol";
            this.datFullCol.Visible = false;
            this.datFullCol.Width = 5;
            // 
            // optFullCol
            // 
            this.optFullCol.FillWeight = 5F;
            this.optFullCol.HeaderText = "o";
            this.optFullCol.Name = "optFullCol";
            this.optFullCol.Visible = false;
            this.optFullCol.Width = 5;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 70F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.outFButton, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.outFileTextBox, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(8, 147);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(8, 2, 6, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(537, 23);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Margin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(78, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "Output File:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // outFButton
            // 
            this.outFButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.outFButton.Location = new System.Drawing.Point(455, 0);
            this.outFButton.Margin = new System.Windows.Forms.Padding(0);
            this.outFButton.Name = "outFButton";
            this.outFButton.Size = new System.Drawing.Size(82, 23);
            this.outFButton.TabIndex = 1;
            this.outFButton.Text = "Set To...";
            this.outFButton.UseVisualStyleBackColor = true;
            this.outFButton.Click += new System.EventHandler(this.outFButton_Click);
            // 
            // outFileTextBox
            // 
            this.outFileTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.outFileTextBox.Enabled = false;
            this.outFileTextBox.Location = new System.Drawing.Point(80, 1);
            this.outFileTextBox.Margin = new System.Windows.Forms.Padding(0, 1, 1, 0);
            this.outFileTextBox.Name = "outFileTextBox";
            this.outFileTextBox.Size = new System.Drawing.Size(374, 21);
            this.outFileTextBox.TabIndex = 2;
            this.outFileTextBox.TextChanged += new System.EventHandler(this.outFileTextBox_TextChanged);
            // 
            // menuStrip1
            // 
            this.menuStrip1.AllowMerge = false;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.tumorToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(551, 24);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripMenuItem,
            this.saveAsToolStripMenuItem,
            this.toolStripSeparator1,
            this.closeToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(123, 22);
            this.saveToolStripMenuItem.Text = "Save";
            this.saveToolStripMenuItem.ToolTipText = "Save changes to current tumor file";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new System.Drawing.Size(123, 22);
            this.saveAsToolStripMenuItem.Text = "Save As...";
            this.saveAsToolStripMenuItem.ToolTipText = "Save current tumor file to a different name";
            this.saveAsToolStripMenuItem.Click += new System.EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(120, 6);
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Size = new System.Drawing.Size(123, 22);
            this.closeToolStripMenuItem.Text = "Close";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.deleteToolStripMenuItem1,
            this.toolStripSeparator2,
            this.selectAllToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
            this.editToolStripMenuItem.Text = "&Edit";
            this.editToolStripMenuItem.DropDownOpening += new System.EventHandler(this.editToolStripMenuItem_DropDownOpening);
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this.cutToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.cutToolStripMenuItem.Text = "Cut";
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.copyToolStripMenuItem.Text = "&Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem1
            // 
            this.deleteToolStripMenuItem1.Name = "deleteToolStripMenuItem1";
            this.deleteToolStripMenuItem1.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.deleteToolStripMenuItem1.Size = new System.Drawing.Size(164, 22);
            this.deleteToolStripMenuItem1.Text = "Delete";
            this.deleteToolStripMenuItem1.Click += new System.EventHandler(this.deleteToolStripMenuItem1_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(161, 6);
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            this.selectAllToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.selectAllToolStripMenuItem.Text = "Select &All";
            this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
            // 
            // tumorToolStripMenuItem
            // 
            this.tumorToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem,
            this.deleteToolStripMenuItem});
            this.tumorToolStripMenuItem.Name = "tumorToolStripMenuItem";
            this.tumorToolStripMenuItem.Size = new System.Drawing.Size(55, 20);
            this.tumorToolStripMenuItem.Text = "&Tumor";
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            this.addToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.addToolStripMenuItem.Text = "Add";
            this.addToolStripMenuItem.ToolTipText = "Add new tumor";
            this.addToolStripMenuItem.Click += new System.EventHandler(this.addToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.ToolTipText = "Delete selected tumor";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // multiTumorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.ClientSize = new System.Drawing.Size(551, 243);
            this.Controls.Add(this.mainTableLayoutPanel);
            this.Controls.Add(this.menuStrip1);
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(517, 38);
            this.Name = "multiTumorForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Multitumor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.multiTumorForm_FormClosing);
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.mainTableLayoutPanel.PerformLayout();
            this.btnLineTableLayoutPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.dataContextMenuStrip.ResumeLayout(false);
            this.runContextMenuStrip.ResumeLayout(false);
            this.optionContextMenuStrip.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Shows the dialog and, when the chosen file exists, stores its full path in a hidden path
        /// column of the clicked row, the option path when the clicked cell is in optCol and the
        /// data path otherwise, and puts the bare file name in the clicked cell. Callers must make
        /// sure mrClickedCell is set.
        /// </summary>
        private void findFile(OpenFileDialog OFDlg)
        {
            if (OFDlg.ShowDialog() == DialogResult.OK)
            {
                FileInfo fi = new FileInfo(OFDlg.FileName);
                if (fi.Exists)
                {
                    if (mrClickedCell.ColumnIndex == (int)tumColsNdx.optCol)
                    {
                        dataGridView1.Rows[mrClickedCell.RowIndex].Cells[tumColsNdx.optFullCol.ToString()].Value = OFDlg.FileName;
                    }
                    else
                    {
                        dataGridView1.Rows[mrClickedCell.RowIndex].Cells[tumColsNdx.datFullCol.ToString()].Value = OFDlg.FileName;
                    }
                    mrClickedCell.Value = Path.GetFileName(OFDlg.FileName);
                }
            }
        }

        /// <summary>
        /// Opens the option editor for the clicked row, using the row's full data and option paths.
        /// A data path is required; the option path may be empty, as when creating. Viewing opens a
        /// read-only, non-modal editor and returns at once. Creating and editing open it modally
        /// and, once it closes having saved, write the saved file's full path and name back into
        /// the row. Returns what the editor's InitVariables reported, not whether anything was
        /// saved.
        /// </summary>
        private bool doOption(eToDo doWhat)
        {
            bool bRetVal = false;

            // Cells 3 and 4 are datFullCol and optFullCol; ToString needs both values to be
            // non-null, which rows made by newRun satisfy with empty strings.
            string dFile = dataGridView1.Rows[mrClickedCell.RowIndex].Cells[3].Value.ToString();
            string optFile = dataGridView1.Rows[mrClickedCell.RowIndex].Cells[4].Value.ToString();

            if (string.IsNullOrEmpty(dFile))
            {
                MessageBox.Show("Please complete the data files column, and try again.", "Incomplete Data",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return bRetVal;
            }

            // This local shadows the runParms field, so the form's own parameters are untouched.
            CRunParams runParms = new CRunParams(doWhat, "Multistage-Cancer", "Dichotomous",
                                                    dFile, optFile, null);
            optionFrm opf = new optionFrm(mParentForm, ref runParms);

            if (doWhat == eToDo.view)
            {
                opf.bReadOnly = true;
                this.mMainTStripStatusLabel.Text = "Viewing ... " + Path.GetFileName(this.TumorFileName);

                bRetVal = opf.InitVariables(true);

                opf.Show();
            }
            else
            {
                if (doWhat == eToDo.create)
                {
                    mMainTStripStatusLabel.Text = "New option file...";
                    bRetVal = opf.InitVariables(false);
                }
                else
                {
                    this.mMainTStripStatusLabel.Text = "Editing ... " + optFile;
                    bRetVal = opf.InitVariables(true);
                }

                // The row's option path as it was before the editor opened, in upper case so the
                // name test below ignores case.
                string ofname = optFile.ToUpper();

                opf.StartPosition = FormStartPosition.CenterScreen;
                // Blocks until the editor closes; its LastAct then says whether it saved.
                opf.ShowDialog();

                if (doWhat == eToDo.create)
                {
                    if (opf.LastAct == eLastAct.saved)
                    {
                        // A created file goes into the row only if the editor returned a setting
                        // file and the row's previous option path names neither SETTING.XML nor
                        // SETTINGL.XML.
                        if ((!string.IsNullOrEmpty(opf.SettingFile)) && 
                            (!ofname.Contains("SETTING.XML") & !(ofname.Contains("SETTINGL.XML"))))
                        {
                            this.mMainTStripStatusLabel.Text = "New option file created and saved.";
                            dataGridView1.Rows[mrClickedCell.RowIndex].Cells[tumColsNdx.optFullCol.ToString()].Value = (opf.SettingFile);
                            dataGridView1.Rows[mrClickedCell.RowIndex].Cells[tumColsNdx.optCol.ToString()].Value = Path.GetFileName(opf.SettingFile);
                        }
                    }
                    else
                    {
                        mMainTStripStatusLabel.ForeColor = Color.Red;
                        mMainTStripStatusLabel.Text = "New option file creation aborted by user.";
                    }
                }
                else if (opf.LastAct == eLastAct.saved)
                {
                    // After an edit that saved, the row takes whatever path the editor reports in
                    // SettingFile.
                    dataGridView1.Rows[mrClickedCell.RowIndex].Cells[tumColsNdx.optFullCol.ToString()].Value = (opf.SettingFile);
                    dataGridView1.Rows[mrClickedCell.RowIndex].Cells[tumColsNdx.optCol.ToString()].Value = Path.GetFileName(opf.SettingFile);
                }

                if (opf != null)
                {
                    opf.Close();
                }
            }
            return bRetVal;
        }

        /// <summary>
        /// The three option menu handlers delegate to doOption, which reads the row from
        /// mrClickedCell.
        /// </summary>
        private void newOptFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            doOption(eToDo.create);
        }

        private void viewOptionFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            doOption(eToDo.view);
        }

        private void editOptFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            doOption(eToDo.edit);
        }

        /// <summary>
        /// Lets the user pick an existing .opt file for the clicked row, starting in the folder
        /// last stored for option files; does nothing if no cell has been clicked or entered.
        /// </summary>
        private void setOptFileToToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (mrClickedCell == null)
            {
                return;
            }
            OpenFileDialog OFDlg = new OpenFileDialog();
            OFDlg.InitialDirectory = CMiscellaneous.getPath4Type(eFileTypes.optFile);
            OFDlg.Filter = "Set File(*.opt)|*.opt";

            findFile(OFDlg);
        }

        /// <summary>
        /// Opens a modal data editor on a placeholder name and, if the editor ends with a real file
        /// name (anything but UntitledData.dax, compared without case), puts that path and name in
        /// the current cell's row. Unlike the other handlers it writes to the grid's CurrentCell,
        /// so the current cell must be the data cell of the target row.
        /// </summary>
        private void newDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DataForm dFrm = new DataForm("UntitledData.dax", mParentForm);
            if (dFrm.InitVariables(true))
            {
                dFrm.ShowDialog();
                if ((!string.IsNullOrEmpty(dFrm.sDataFile)) && (!dFrm.sDataFile.ToLower().Contains("untitleddata.dax")))
                {
                    dataGridView1.Rows[dataGridView1.CurrentCell.RowIndex].Cells[tumColsNdx.datFullCol.ToString()].Value = (dFrm.sDataFile);
                    dataGridView1.CurrentCell.Value = Path.GetFileName(dFrm.sDataFile);
                }
            }
            if (dFrm != null)
            {
                dFrm.Close();
            }
        }

        /// <summary>
        /// Opens the row's data file read-only in a non-modal editor. The empty check is on the
        /// clicked cell's shown name, while the path opened comes from the hidden full-path column,
        /// Cells[3]; a path that does not exist is passed over with no message.
        /// </summary>
        private void viewDataFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (mrClickedCell == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(mrClickedCell.Value.ToString()))
            {
                MessageBox.Show("Could not load empty file name.", "Missing data");
                return;
            }

            StringBuilder s = new StringBuilder();
            s.Append(dataGridView1.Rows[mrClickedCell.RowIndex].Cells[3].Value);
            if (File.Exists(s.ToString()))
            {
                DataForm dFrm = new DataForm(s.ToString(), mParentForm);
                dFrm.bReadOnly = true;
                if (dFrm.InitVariables(false))
                {
                    dFrm.Text = "Dataset - " + s.ToString();
                    dFrm.Show();
                }
            }
        }

        /// <summary>
        /// Same as viewing, but the editor is not read-only, so the data can be changed and saved
        /// there.
        /// </summary>
        private void editDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (mrClickedCell == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(mrClickedCell.Value.ToString()))
            {
                MessageBox.Show("Could not load empty file name.", "Missing data");
                return;
            }

            StringBuilder s = new StringBuilder();
            s.Append(dataGridView1.Rows[mrClickedCell.RowIndex].Cells[3].Value);
            if (File.Exists(s.ToString()))
            {
                DataForm dFrm = new DataForm(s.ToString(), mParentForm);
                if (dFrm.InitVariables(false))
                {
                    dFrm.Text = "Dataset - " + s.ToString();
                    dFrm.Show();
                }
            }
        }

        /// <summary>
        /// Lets the user pick an existing .dax file for the clicked row, starting in the folder
        /// last stored for data files.
        /// </summary>
        private void setDataToToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (mrClickedCell == null)
            {
                return;
            }
            OpenFileDialog OFDlg = new OpenFileDialog();
            OFDlg.InitialDirectory = CMiscellaneous.getPath4Type(eFileTypes.daxFile);
            OFDlg.Filter = "Data File(*.dax)|*.dax";

            findFile(OFDlg);
        }

        /// <summary>
        /// Keeps each hidden full path in step with its shown name: when the name differs from the
        /// path's file name, the path is rebuilt as the old path's folder, a backslash and the
        /// shown name. For example, a full path C:\d\a.dax with the shown name b.dax becomes
        /// C:\d\b.dax. Returns true if any data or option path was rebuilt.
        /// </summary>
        private bool synchronizeDataOptFiles()
        {
            int datW, optW;
            datW = optW = 0;

            foreach (DataGridViewRow DRow in dataGridView1.Rows)
            {
                DataGridViewCell tCell = DRow.Cells[tumColsNdx.datCol.ToString()];
                if (!tCell.Value.ToString().Equals(Path.GetFileName(DRow.Cells[tumColsNdx.datFullCol.ToString()].Value.ToString())))
                {
                    datW++;
                    DRow.Cells[tumColsNdx.datFullCol.ToString()].Value =
                        (Path.GetDirectoryName(DRow.Cells[tumColsNdx.datFullCol.ToString()].Value.ToString()) + @"\" + tCell.Value.ToString());
                }

                tCell = DRow.Cells[tumColsNdx.optCol.ToString()];
                if (!tCell.Value.ToString().Equals(Path.GetFileName(DRow.Cells[tumColsNdx.optFullCol.ToString()].Value.ToString())))
                {
                    optW++;
                    DRow.Cells[tumColsNdx.optFullCol.ToString()].Value = (Path.GetDirectoryName(DRow.Cells[tumColsNdx.optFullCol.ToString()].Value.ToString()) + @"\" + tCell.Value.ToString());
                }
            }

            dataGridView1.Invalidate();

            return (datW > 0 || optW > 0);
        }

        /// <summary>
        /// Checks that every row has a data name (column 0) and an option name; each gap gets
        /// "error:" on its cell, a message on the row and a line in sb. Returns true only when sb
        /// ends up empty, so the caller must pass an empty builder; on failure a heading is put in
        /// front of the collected lines for the message box.
        /// </summary>
        private bool validateRows(ref StringBuilder sb)
        {
            StringWriter sw = new StringWriter(sb);
            foreach (DataGridViewRow DRow in dataGridView1.Rows)
            {
                // Messages number rows from 1, so the row at index 0 is reported as row 1.
                if ((DRow.Cells[0].Value == null) ||
                    string.IsNullOrEmpty(DRow.Cells[0].Value.ToString()))
                {
                    DRow.Cells[tumColsNdx.datCol.ToString()].ErrorText = "error:";
                    DRow.ErrorText = string.Format("Error in row {0}: null/empty data path.", DRow.Index + 1);
                    sw.WriteLine(DRow.ErrorText);
                }
                else
                {
                    DRow.ErrorText = "";
                    DRow.Cells[tumColsNdx.datCol.ToString()].ErrorText = "";
                }

                if ((DRow.Cells[tumColsNdx.optCol.ToString()].Value == null) ||
                     string.IsNullOrEmpty(DRow.Cells[tumColsNdx.optCol.ToString()].Value.ToString()))
                {
                    DRow.Cells[tumColsNdx.optCol.ToString()].ErrorText = "error:";
                    DRow.ErrorText = string.Format("Error in row {0}: null/empty \"Model Option File\".", DRow.Index + 1);
                    sw.WriteLine(DRow.ErrorText);
                }
                else
                {
                    DRow.ErrorText = "";
                    DRow.Cells[(int)tumColsNdx.optCol].ErrorText = "";
                }
            }

            if (sb.Length > 0)
            {
                sb.Insert(0, "Saving... aborted because of the following:\n\n");
            }

            return (sb.Length == 0);
        }

        /// <summary>
        /// Saves the session. The file dialog appears for a new session or when asWhat is "saveAs";
        /// otherwise TumorFileName is overwritten. Returns false, leaving bDataChanged as it was,
        /// when the output path is empty, the dialog is cancelled, a row fails validation or
        /// writing throws; on success it clears the changed flag, ends the new-file state and
        /// enables all four buttons.
        /// </summary>
        private bool saveTumor(string asWhat)
        {
            if (string.IsNullOrEmpty(outFileTextBox.Text))
            {
                MessageBox.Show("Output file should not be empty", "Incomplete Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            if (bNewFile || (!string.IsNullOrEmpty(asWhat) && asWhat.Equals("saveAs")))
            {
                SaveFileDialog SFDlg = CMiscellaneous.savePrompt("tum", TumorFileName);
                SFDlg.InitialDirectory = CMiscellaneous.getPath4Type(eFileTypes.tumFile);

                if (SFDlg.ShowDialog() == DialogResult.OK)
                {
                    // Swaps the old file name in the title for the new one; a new session's title
                    // holds the "New.tum" placeholder instead.
                    if (!string.IsNullOrEmpty(TumorFileName))
                    {
                        this.Text = this.Text.Replace(Path.GetFileName(TumorFileName), Path.GetFileName(SFDlg.FileName));
                    }
                    else
                    {
                        this.Text = this.Text.Replace("New.tum", Path.GetFileName(SFDlg.FileName));
                    }
                    TumorFileName = SFDlg.FileName;
                }
                else
                {
                    return false;
                }
            }

            this.mMainTStripStatusLabel.Text = "Saving...";
            // The progress bar is looked up by key in the parent's status strip, so this needs
            // mParentForm.
            ToolStripProgressBar TSPBar =
            (ToolStripProgressBar)this.mParentForm.statusStrip1.Items["toolStripProgressBar"];
            TSPBar.Style = ProgressBarStyle.Marquee;
            TSPBar.Visible = true;

            DataGridViewCell tCell;
            int nRow, nCol;
            
            StringBuilder sb = new StringBuilder("");
            int nCols = dataGridView1.ColumnCount;

            if (!this.validateRows(ref sb))
            {
                mMainTStripStatusLabel.ForeColor = Color.Red;
                mMainTStripStatusLabel.Text = "Save failed!";
                TSPBar.Visible = false;
                MessageBox.Show(sb.ToString(), "Error(s) Encountered", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // Runs after validation so the written paths follow any shown names changed by paste;
            // its result is not used.
            this.synchronizeDataOptFiles();
            
            sb.Remove(0, sb.Length);
            sb.Append("x");

            // Any exception while writing ends the save with the "Save failed!" status and false.
            try
            {
                StreamWriter sw = File.CreateText(TumorFileName);
                sw.WriteLine("<!DOCTYPE BMDSTumorSession>");
                // The path is XML-escaped before it is written into the attribute, so quotes or
                // ampersands in it still give a file the loader accepts.
                sw.WriteLine("<BMDSTumorSession OutFile=\"{0}\">", System.Security.SecurityElement.Escape(this.outFileTextBox.Text));
                // Each row becomes one BMDSTumorModel element whose Id is its zero-based index, so
                // row 0 gives Id="0"; it holds only the full data path, the run flag and the full
                // option path, in that order. Shown names are rebuilt from the paths when the file
                // is loaded.
                for (nRow = 0; nRow < dataGridView1.RowCount; nRow++)
                {
                    sw.WriteLine("\t<BMDSTumorModel Id=\"{0}\">", nRow);
                    for (nCol = 0; nCol < nCols; nCol++)
                    {
                        tCell = dataGridView1.Rows[nRow].Cells[nCol];
                        switch (nCol)
                        {
                            case (int)tumColsNdx.datFullCol:
                                sw.WriteLine("\t\t<datFullCol>{0}</datFullCol>", System.Security.SecurityElement.Escape(Convert.ToString(tCell.Value)));
                                break;
                            case (int)tumColsNdx.runCol:
                                // The run value is written as it stands: "1" or "0" from the check
                                // box, or "True"/"False" set by newRun and the Check All items;
                                // the loader treats "1" or "true" in any case as checked.
                                sw.WriteLine("\t\t<runCol>{0}</runCol>", tCell.Value);
                                break;
                            case (int)tumColsNdx.optFullCol:
                                sw.WriteLine("\t\t<optFullCol>{0}</optFullCol>", System.Security.SecurityElement.Escape(Convert.ToString(tCell.Value)));
                                break;
                        }
                    }
                    sw.WriteLine("\t</BMDSTumorModel>");
                }
                sw.WriteLine("</BMDSTumorSession>");
                sw.Close();

                // Remembers the folder for the next session dialog.
                CMiscellaneous.setPath4Type(eFileTypes.tumFile, Path.GetDirectoryName(TumorFileName));

                // The title gets the full path here, where the constructor and loader use only the
                // file name.
                this.Text = "Multitumor [" + TumorFileName + "]";
            }
            catch
            {
                mMainTStripStatusLabel.ForeColor = Color.Red;
                mMainTStripStatusLabel.Text = "Save failed!";
                TSPBar.Visible = false;
                return false;
            }
            TSPBar.Visible = false;
            mMainTStripStatusLabel.ForeColor = Color.Black;
            mMainTStripStatusLabel.Text = "Multitumor sucessfully saved!";
            // Cleared so that closing the form does not ask to save again.
            bDataChanged = false;
            if (bNewFile)
            {
                bNewFile = false;
            }
            runBtn.Enabled = true;
            showDFileBtn.Enabled = true;
            saveAsBtn.Enabled = true;
            saveBtn.Enabled = true;
            return true;
        }

        /// <summary>
        /// The Save button and File &gt; Save both come here; saveTumor prompts only for a new
        /// session.
        /// </summary>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            saveTumor("");
        }

        /// <summary>
        /// Passing "saveAs" makes saveTumor always show the file dialog.
        /// </summary>
        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            saveTumor("saveAs");
        }

        /// <summary>
        /// Closing goes through multiTumorForm_FormClosing, which may offer to save or cancel the
        /// close.
        /// </summary>
        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Builds the model input file through doDFile, then runs MS_Combo.exe on it and shows the
        /// output file. Because sender is the Run button, doDFile does not open the built file for
        /// viewing. Nothing happens, and no message appears, when the build fails or when either
        /// the executable under the BMDS home or the ".(d)" file is missing.
        /// </summary>
        private void runButton_Click(object sender, EventArgs e)
        {
            if (!doDFile(sender, e))
            {
                return;
            }

            string ms_combo_home = CMiscellaneous.getBMDS_HOME() + "MS_Combo.exe";
            string df = Path.ChangeExtension(outFileTextBox.Text, ".(d)");

            if (!File.Exists(ms_combo_home) || !File.Exists(df))
            {
                return;
            }
            
            ProcessStartInfo startInfo = new ProcessStartInfo();
            // Standard error can be redirected only when UseShellExecute is false.
            startInfo.UseShellExecute = false;
            startInfo.RedirectStandardError = true;
            startInfo.FileName = ms_combo_home;
            // Quoted so a path with spaces stays one argument.
            startInfo.Arguments = "\"" + df + "\"";
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            startInfo.CreateNoWindow = true;

            Process exeProcess = new Process();
            exeProcess.StartInfo = startInfo;
            exeProcess.Start();
            // The wait for the process to exit is limited to 5 seconds. Its error stream is read
            // only if it exited by then.
            bool bExited = exeProcess.WaitForExit(5000);

            string sMesg = bExited ? exeProcess.StandardError.ReadToEnd() : "";

            // Any non-blank text the process wrote to standard error is shown as an execution
            // error.
            sMesg = sMesg.Trim();
            if (!string.IsNullOrEmpty(sMesg))
            {
                if (!string.IsNullOrEmpty(sMesg))
                {
                    MessageBox.Show(sMesg, "MS_Combo.exe Execution Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show(string.Format("{0} executable failed to process the data\n\t{1}.", "MS_Combo.exe", startInfo.Arguments),
                        "Execution Problem", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            
            // The output is shown only if its file exists; when the wait timed out, this check
            // runs while the process may still be working.
            if (File.Exists(this.outFileTextBox.Text))
            {
                TextIOForm tioFrm = new TextIOForm(this.outFileTextBox.Text);
                tioFrm.MdiParent = this.mParentForm;
                tioFrm.Text = outFileTextBox.Text;
                if (tioFrm.InitVariables(false))
                {
                    tioFrm.Show();
                }
            }
        }

        /// <summary>
        /// Appends nRec empty rows from newRun, renumbers every row header from 1, makes the first
        /// cell of the last row current and marks the session changed. Returns nRec. The grid must
        /// hold at least one row afterwards, because the last row is made current.
        /// </summary>
        private int addNewRecord(int nRec)
        {
            // we allow multiple additions to be done in one shot, and assume nRec is positive or zero
            DataGridViewRowCollection dRows = dataGridView1.Rows;
            int nRows = dataGridView1.RowCount;
            int n;
            object[] oa;

            for (n = 0; n < nRec; n++)
            {
                oa = newRun(n);
                // The row's cells get their values before the row is added: Mono raises CellValueChanged
                // for the values of a row added with them, .NET does not.
                DataGridViewRow oRow = new DataGridViewRow();
                oRow.CreateCells(dataGridView1, oa);
                dRows.Add(oRow);
            }
            // Renumbering covers all rows, not only the new ones; header values are text.
            nRows = dataGridView1.RowCount;
            StringBuilder sb = new StringBuilder("");
            for (int jj = 0; jj < nRows; jj++)
            {
                sb.Remove(0, sb.Length);
                sb.Append(jj+1);
                dataGridView1.Rows[jj].HeaderCell.Value = sb.ToString();
            }

            dataGridView1.CurrentCell = dataGridView1.Rows[nRows - 1].Cells[0];
            dataGridView1.Invalidate();
            bDataChanged = true;

            return nRec;
        }

        /// <summary>
        /// Builds the cell values for an empty row: blank names and paths and "False" for the run
        /// flag. The array is sized by the grid's column count, so it must match the column layout.
        /// </summary>
        private object[] newRun(int r)
        {
            object[] oa = new object[dataGridView1.Columns.Count];

            oa[(int)tumColsNdx.datCol] = "";                    // below: friendly names
            oa[(int)tumColsNdx.runCol] = Boolean.FalseString;
            oa[(int)tumColsNdx.optCol] = "";

            oa[(int)tumColsNdx.datFullCol] = "";                // below: full names
            oa[(int)tumColsNdx.optFullCol] = "";

            return oa;
        }

        /// <summary>
        /// Adds one empty tumor row at the end.
        /// </summary>
        private void addToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.addNewRecord(1);
        }

        /// <summary>
        /// Removes the row of the grid's current cell, and only when more than one row exists, so
        /// the grid never ends up empty. The previous row, or the first when the top row is
        /// deleted, becomes current, and headers are renumbered. Nothing happens until some cell
        /// has been clicked or entered.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (mrClickedCell == null)
            {
                return;
            }

            if (dataGridView1.RowCount > 1)
            {
                StringBuilder sb = new StringBuilder("");

                // For example, deleting the row at index 2 makes index 1 current; deleting index 0
                // keeps index 0.
                int toSet = dataGridView1.CurrentCell.RowIndex - 1 < 0 ? 0 : dataGridView1.CurrentCell.RowIndex - 1;

                DataGridViewRow dvr = dataGridView1.Rows[dataGridView1.CurrentCell.RowIndex];
                dataGridView1.Rows.Remove(dvr);
                for (int jj = 0; jj < dataGridView1.Rows.Count; jj++)
                {
                    sb.Remove(0, sb.Length);
                    sb.Append(jj + 1);
                    dataGridView1.Rows[jj].HeaderCell.Value = sb.ToString();
                }
                dataGridView1.CurrentCell = dataGridView1.Rows[toSet].Cells[0];
                dataGridView1.Invalidate();
                mMainTStripStatusLabel.ForeColor = Color.Black;
                // The number shown is the zero-based index of the row made current.
                mMainTStripStatusLabel.Text = string.Format("Row {0} was deleted.", dataGridView1.CurrentCell.RowIndex);
            }
        }

        /// <summary>
        /// Rebuilds the ".(d)" model input file from the rows marked to run that have both full
        /// paths. A first pass counts those rows; a second creates a Multistage model for each,
        /// numbers them 1, 2 and on in NRun, and has each write its part through DoDFile. The first
        /// model gets the tumor count and the file path, and the rest get the same path as
        /// AltDFile. Returns false for an empty output path, a DoDFile failure or any text in the
        /// error log; otherwise, when the sending button's caption lacks "Run", shows the built
        /// file. sender must be a Button.
        /// </summary>
        private bool doDFile(object sender, EventArgs e)
        {
            bool bRetVal = true;
            if (string.IsNullOrEmpty(outFileTextBox.Text))
            {
                MessageBox.Show("Please specify output file.", "Incomplete data to proceed", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            
            int nRows;
            nRows = dataGridView1.RowCount;
            int nCols = dataGridView1.ColumnCount;

            int nCount, runInc, itemp;
            nCount = 0;
            runInc = 0;
            
            CDichotomous curModel;

            // The model input file name is the output name with its extension changed to ".(d)".
            // For example, C:\x\New.out gives C:\x\New.(d). runButton_Click derives the same name,
            // so the two must stay in step.
            String dFile = Path.ChangeExtension(outFileTextBox.Text, ".(d)");

            // Removes the file of an earlier build, so runButton_Click finds no file when this
            // build writes none, for instance when no row is checked.
            if (File.Exists(dFile))
            {
                File.Delete(dFile);
            }

            errLogSW = new ErrorLogStringWriter();

            StringBuilder sWork = new StringBuilder();
            sWork.Append("");

            int jj = 0;
            bool bIsFirst = false;
            // First pass: jj counts eligible rows. For example, rows (checked, both paths),
            // (unchecked), (checked, both paths), (checked, no option path) give jj = 2.
            for (nCount = 0; nCount < dataGridView1.RowCount; nCount++)
            {
                if (dataGridView1.Rows[nCount].Cells[tumColsNdx.runCol.ToString()].Value != null)
                {
                    sWork.Remove(0, sWork.Length);
                    sWork.Append(dataGridView1.Rows[nCount].Cells[tumColsNdx.runCol.ToString()].Value.ToString());
                    // The check box stores "1" or "0"; these become "True" or "False" for
                    // bool.Parse. A loaded bool value already prints as "True" or "False"; other
                    // text would make bool.Parse throw.
                    if (int.TryParse(sWork.ToString(), out itemp))
                    {
                        sWork.Remove(0, sWork.Length);
                        sWork.Append(itemp == 1 ? "True" : "False");
                    }

                    if ((bool.Parse(sWork.ToString()) && !string.IsNullOrEmpty(dataGridView1.Rows[nCount].Cells[3].Value.ToString())) &&
                        !string.IsNullOrEmpty(dataGridView1.Rows[nCount].Cells[4].Value.ToString()))
                    {
                        jj++;
                    }
                }
            }

            // Second pass over the same rows with the same test, so models are built only for the
            // rows counted in jj.
            for (nCount = 0; nCount < dataGridView1.RowCount; nCount++)
            {
                if (dataGridView1.Rows[nCount].Cells[tumColsNdx.runCol.ToString()].Value != null)
                {
                    sWork.Remove(0, sWork.Length);
                    sWork.Append(dataGridView1.Rows[nCount].Cells[tumColsNdx.runCol.ToString()].Value.ToString());
                    if (int.TryParse(sWork.ToString(), out itemp))
                    {
                        sWork.Remove(0, sWork.Length);
                        sWork.Append(itemp == 1 ? "True" : "False");
                    }

                    if ((bool.Parse(sWork.ToString()) && !string.IsNullOrEmpty(dataGridView1.Rows[nCount].Cells[3].Value.ToString())) &&
                        !string.IsNullOrEmpty(dataGridView1.Rows[nCount].Cells[4].Value.ToString()))
                    {
                        curModel = null;
                        // createModel is given the model name and the row's full data and option
                        // paths; a null result skips the row after a message.
                        curModel = (CDichotomous) CMiscellaneous.createModel("Multistage", dataGridView1.Rows[nCount].Cells[3].Value.ToString(), dataGridView1.Rows[nCount].Cells[4].Value.ToString());
                        if (curModel == null)
                        {
                            MessageBox.Show(string.Format("Please check the data and option files path for row {0}.", nCount + 1), "Unable to process", MessageBoxButtons.OK);
                            continue;
                        }
                        else if (curModel.InitVariables(errLogSW))
                        {
                            // Reached only when InitVariables succeeded; a row where it fails is
                            // skipped without a message. NRun counts only rows that got this far,
                            // while Tumors comes from jj, which counts every eligible row.
                            curModel.isMultiTumor = true;
                            runInc++;
                            curModel.NRun = runInc;
                            // bIsFirst marks the first model built: with two models, the first has
                            // NRun 1, Tumors 2 and DFilePath set, and the second has NRun 2 and
                            // AltDFile set.
                            if (!bIsFirst)
                            {
                                curModel.Tumors = jj;
                                curModel.DFilePath = dFile;
                                bIsFirst = true;
                            }
                            else
                            {
                                curModel.AltDFile = dFile;
                            }
                            
                            // A failed write ends the build at once: later rows are not processed
                            // and the error log is not offered.
                            if (!curModel.DoDFile())
                            {
                                return false;
                            }
                        }
                    }
                }
            }

            // The error log is renewed for each build. Any text in it marks this build as
            // failed.
            if ((!string.IsNullOrEmpty(errLogSW.StrWriter.ToString())))
            {
                DialogResult dr =
                MessageBox.Show("Error log was created during run.\r\n" + "\nDo you want to read it?",
                    "Error Encountered", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (dr == DialogResult.Yes)
                {
                    TextIOForm t = new TextIOForm(errLogSW);
                    t.MdiParent = this.mParentForm;
                    t.Show();
                }
                bRetVal = false;
            }
            else
            {
                // The Run button's caption contains "Run", so only the Display Model Input File
                // button opens the built file here.
                string btnCaption = ((Button)sender).Text;
                if ((!btnCaption.Contains("Run")) && (File.Exists(dFile)))
                {
                    TextIOForm tioFrm = new TextIOForm(dFile);
                    tioFrm.MdiParent = this.mParentForm;
                    tioFrm.Text = dFile;
                    if (tioFrm.InitVariables(false))
                    {
                        tioFrm.Show();
                    }
                }
            }
            return bRetVal;
        }

        /// <summary>
        /// Builds the model input file and, since this button's caption lacks "Run", opens it in a
        /// text window.
        /// </summary>
        private void showDFile_Click(object sender, EventArgs e)
        {
            doDFile(sender, e);
        }

        /// <summary>
        /// Prepares the form after construction. It binds the parent's status label, enables the
        /// four buttons only for an existing session, and either starts a new session with one
        /// empty row and a default output path or reads the session file into the grid. Returns
        /// false when an existing session has no path or reading it throws a DataException or
        /// XmlException, showing the message in those two cases.
        /// </summary>
        public override bool InitVariables(bool bPromptOpen)
        {
            bool bRetVal = true;
            if (mParentForm != null)
            {
                mMainTStripStatusLabel = (ToolStripStatusLabel)mParentForm.statusStrip1.Items["leftToolStripStatusLabel"];
                mMainTStripStatusLabel.Alignment = ToolStripItemAlignment.Left;
                if (this.bNewFile)
                {
                    mMainTStripStatusLabel.Text = "New multitumor...";
                }
                else
                    if (!string.IsNullOrEmpty(this.TumorFileName))
                    {
                        mMainTStripStatusLabel.Text = string.Format("Loading multitumor {0}...",
                            Path.GetFileName(TumorFileName));
                    }
            }
            runBtn.Enabled = !bNewFile;
            showDFileBtn.Enabled = !bNewFile;
            saveAsBtn.Enabled = !bNewFile;
            saveBtn.Enabled = !bNewFile;

            if (this.bNewFile)
            {
                this.addNewRecord(1);

                // Default output is New.out in the folder stored for output files.
                outFileTextBox.Text = CMiscellaneous.getPath4Type(eFileTypes.outFile) + @"\New.out";
                bRetVal = true;
                // addNewRecord and setting the output text both mark the session changed; the flag
                // is cleared so an untouched new session closes without a prompt.
                bDataChanged = false;
                return bRetVal;
            }
            if (string.IsNullOrEmpty(TumorFileName))
            {
                return false;
            }

            try
            {
                XmlReaderSettings MyReaderSettings = new XmlReaderSettings();
                // Parse is needed because saved sessions begin with a DOCTYPE line, which the
                // Prohibit setting would reject; with XmlResolver null no external resource is
                // fetched while parsing.
                MyReaderSettings.DtdProcessing = DtdProcessing.Parse;
                MyReaderSettings.XmlResolver = null;
                MyReaderSettings.IgnoreComments = true;
                MyReaderSettings.IgnoreProcessingInstructions = true;
                MyReaderSettings.IgnoreWhitespace = true;
                MyReaderSettings.Schemas.Add("", CMiscellaneous.getBMDS_HOME() + "SysData\\MultiTumor.xsd");

                XmlReader xRead = XmlReader.Create(TumorFileName, MyReaderSettings);
                XElement MyBmdsOutputSession = XElement.Load(xRead);

                // DescendantsAndSelf yields the root first, so this is the root element itself,
                // which carries the OutFile attribute.
                XElement MyOutputSession = MyBmdsOutputSession.DescendantsAndSelf().FirstOrDefault();
                // Setting the text raises outFileTextBox_TextChanged, which sets bDataChanged.
                outFileTextBox.Text = MyOutputSession.Attribute("OutFile").Value;
                IEnumerable<XElement> MyModels =
                    from el in MyBmdsOutputSession.Descendants("BMDSTumorModel")
                    select el;

                IEnumerable<XElement> MyDetails;
                DataGridViewRowCollection dRows = dataGridView1.Rows;
                foreach (XElement my in MyModels)
                {
                    // Each model element becomes one row; a child element missing from the file
                    // leaves its cells null.
                    object[] oa = new object[dataGridView1.Columns.Count];
                    MyDetails =
                        from el in my.Elements()
                        select el;

                    foreach (XElement myDet in MyDetails)
                    {
                        switch (myDet.Name.ToString())
                        {
                            // Accepts "1" as written from the check box or "true" in any case,
                            // such as "True"; any other text reads as unchecked.
                            case "runCol":
                                // A bool: Mono's check box cell shows only a bool as checked (no TrueValue, no text).
                                oa[(int)tumColsNdx.runCol] = myDet.Value == "1" || myDet.Value.Equals("true", StringComparison.OrdinalIgnoreCase);
                                break;
                            case "datFullCol":
                                oa[(int)tumColsNdx.datFullCol] = myDet.Value;
                                // The shown name is taken from the full path, so C:\d\a.dax shows
                                // as a.dax.
                                oa[(int)tumColsNdx.datCol] = Path.GetFileName(myDet.Value);
                                break;
                            case "optFullCol":
                                oa[(int)tumColsNdx.optFullCol] = myDet.Value;
                                oa[(int)tumColsNdx.optCol] = Path.GetFileName(myDet.Value);
                                break;
                        }
                    }
                    DataGridViewRow oRow = new DataGridViewRow();
                    oRow.CreateCells(dataGridView1, oa);
                    dRows.Add(oRow);
                }
                xRead.Close();

                saveBtn.Enabled = true;
            }
            catch (DataException e)
            {
                bRetVal = false;
                MessageBox.Show(e.Message, e.Source);
            }
            catch (XmlException e)
            {
                bRetVal = false;
                MessageBox.Show(e.Message, e.Source);
            }

            dataGridView1.Show();
            mMainTStripStatusLabel.Text = "Ready";
            Text = "Multitumor [" + Path.GetFileName(TumorFileName) + "]";

            return bRetVal;
        }

        /// <summary>
        /// Shows a message naming the context of a grid data error. Context is compared for
        /// equality, so a combined context value matches none of these tests; a ConstraintException
        /// is kept from being thrown.
        /// </summary>
        private void dataGridView1_DataError(object sender, DataGridViewDataErrorEventArgs anError)
        {
            if (anError.Context == DataGridViewDataErrorContexts.Commit)
            {
                MessageBox.Show("Commit error");
            }
            if (anError.Context == DataGridViewDataErrorContexts.CurrentCellChange)
            {
                MessageBox.Show("Cell changed");
            }
            if (anError.Context == DataGridViewDataErrorContexts.Parsing)
            {
                MessageBox.Show("Parsing error");
            }
            if (anError.Context == DataGridViewDataErrorContexts.LeaveControl)
            {
                MessageBox.Show("Leave control error");
            }

            if ((anError.Exception) is ConstraintException)
            {
                anError.ThrowException = false;
            }
        }

        /// <summary>
        /// Asks to save when the session has changed: Cancel keeps the form open, No closes without
        /// saving, and Yes saves first.
        /// </summary>
        private void multiTumorForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (bDataChanged)
            {
                DialogResult dr =
                MessageBox.Show("Save changes to session?", "Session Changed",
                   MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dr == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    return;
                }
                if (dr == DialogResult.Yes)
                {
                    // The form stays open if this save fails or its file prompt is cancelled.
                    if (!saveTumor(""))
                    {
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Marks the session changed for any cell edit outside the headers. For a new session it
        /// also enables Run, Display, Save and Save As only when the clicked row has both a data
        /// name and an option name; this reads mrClickedCell, not the edited row, so that must be
        /// set.
        /// </summary>
        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if ((e.ColumnIndex == -1) || (e.RowIndex == -1))
            {
                return;
            }

            bDataChanged = true;
            if (this.bNewFile)
            {
                DataGridViewCell oCell = dataGridView1.Rows[mrClickedCell.RowIndex].Cells[tumColsNdx.datCol.ToString()];
                DataGridViewCell xCell = dataGridView1.Rows[mrClickedCell.RowIndex].Cells[tumColsNdx.optCol.ToString()];

                bool bFirst = (oCell.Value != null && !string.IsNullOrEmpty(oCell.Value.ToString()));
                bool bSecond = (xCell.Value != null && !string.IsNullOrEmpty(xCell.Value.ToString()));

                // Same as bFirst && bSecond: data a.dax with an empty option name gives false.
                runBtn.Enabled = !bFirst ? false : bSecond;
                showDFileBtn.Enabled = runBtn.Enabled;
                saveAsBtn.Enabled = runBtn.Enabled;
                saveBtn.Enabled = runBtn.Enabled;
            }

        }

        /// <summary>
        /// Tracks clicks for the context menus and shift selection. A cell click makes that cell
        /// current; a row-header click picks the row's first cell and a column-header click picks
        /// that column's cell in row 0. The cell clicked before becomes mPrevClickedCell, and with
        /// Shift held the rectangle between the two is selected.
        /// </summary>
        private void dataGridView1_MouseDown(object sender, MouseEventArgs e)
        {
            DataGridView.HitTestInfo myHitTest = dataGridView1.HitTest(e.X, e.Y);
            if (mrClickedCell != null)
            {
                mPrevClickedCell = mrClickedCell;
            }
            if (myHitTest.Type == DataGridViewHitTestType.Cell)
            {
                mrClickedCell = dataGridView1.Rows[myHitTest.RowIndex].Cells[myHitTest.ColumnIndex];
                dataGridView1.CurrentCell = mrClickedCell;
            }
            else if ((myHitTest.Type == DataGridViewHitTestType.ColumnHeader) ||
                     (myHitTest.Type == DataGridViewHitTestType.RowHeader))
            {
                if (myHitTest.Type == DataGridViewHitTestType.RowHeader)
                {
                    mrClickedCell = dataGridView1.Rows[myHitTest.RowIndex].Cells[0];
                }
                else
                {
                    // A column-header click needs at least one row in the grid.
                    mrClickedCell = dataGridView1.Rows[0].Cells[myHitTest.ColumnIndex];
                }
                dataGridView1.CurrentCell = mrClickedCell;
            }

            // The flag stays set until a shift-click lands on a different cell.
            if (bShiftKeyPressed)
            {
                if ((mPrevClickedCell.RowIndex != mrClickedCell.RowIndex) || 
                    (mPrevClickedCell.ColumnIndex != mrClickedCell.ColumnIndex))
                {
                    doSelection(mPrevClickedCell, mrClickedCell);
                    bShiftKeyPressed = false;
                }
            }

            // Mono does not show a column's ContextMenuStrip on a right click in a cell; .NET does.
            if (e.Button == MouseButtons.Right && myHitTest.Type == DataGridViewHitTestType.Cell && Type.GetType("Mono.Runtime") != null &&
                dataGridView1.Columns[myHitTest.ColumnIndex].ContextMenuStrip != null)
            {
                dataGridView1.Columns[myHitTest.ColumnIndex].ContextMenuStrip.Show(dataGridView1, e.Location);
            }
        }

        /// <summary>
        /// Selects every cell in the rectangle spanned by the two cells, edges included, in either
        /// corner order, and returns how many were selected. For example, cells (row 2, col 0) and
        /// (row 0, col 2) select rows 0 to 2 by columns 0 to 2, nine cells.
        /// </summary>
        private int doSelection(DataGridViewCell pCell, DataGridViewCell cCell)
        {
            int nRetVal = 0;

            int pRow = pCell.RowIndex;
            int cRow = cCell.RowIndex;
            int pCol = pCell.ColumnIndex;
            int cCol = cCell.ColumnIndex;

            dataGridView1.ClearSelection();

            int iRow, iCol;
            iRow = pRow <= cRow ? pRow : cRow;
            iCol = pCol <= cCol ? pCol : cCol;
            // The loop bound is the larger of the two row indexes, whichever cell it came from.
            while ((pRow <= cRow) ? (iRow <= cRow) : (iRow <= pRow))
            {
                iCol = pCol <= cCol ? pCol : cCol;
                while ((pCol <= cCol) ? (iCol <= cCol) : (iCol <= pCol))
                {
                    dataGridView1.Rows[iRow].Cells[iCol].Selected = true;
                    nRetVal++;
                    iCol++;
                }
                iRow++;
            }

            return nRetVal;
        }

        /// <summary>
        /// Keeps mrClickedCell on the current cell when it is reached by keyboard or code rather
        /// than a click.
        /// </summary>
        private void dataGridView1_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            if ((e.ColumnIndex != -1) && (e.RowIndex != -1))
            {
                mrClickedCell = dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex];
            }
        }

        /// <summary>
        /// Lets the user choose the output .out file, starting in the folder of the current output
        /// path or, if that is empty, the folder stored for output files. The text box is disabled,
        /// so this dialog is the user's only way to change it.
        /// </summary>
        private void outFButton_Click(object sender, EventArgs e)
        {
            SaveFileDialog SFDlg = new SaveFileDialog();
            SFDlg.OverwritePrompt = true;
            SFDlg.DefaultExt = "out";
            SFDlg.Filter = "Out files (*.out)|*.out";

            if (!string.IsNullOrEmpty(outFileTextBox.Text))
            {
                SFDlg.InitialDirectory = Path.GetDirectoryName(outFileTextBox.Text);
            }
            else
            {
                SFDlg.InitialDirectory = CMiscellaneous.getPath4Type(eFileTypes.outFile);
            }
            SFDlg.ValidateNames = true;

            if (SFDlg.ShowDialog() == DialogResult.OK)
            {
                outFileTextBox.Text = SFDlg.FileName;
            }
        }

        /// <summary>
        /// Any output path change, including ones made by code, marks the session changed.
        /// </summary>
        private void outFileTextBox_TextChanged(object sender, EventArgs e)
        {
            bDataChanged = true;
        }

        /// <summary>
        /// New and Change To need the row to have a data file; View and Edit need an option file.
        /// Reads the row from mrClickedCell, so that must be set when the menu opens.
        /// </summary>
        private void optionContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            DataGridViewCell oCell = dataGridView1.Rows[mrClickedCell.RowIndex].Cells[tumColsNdx.datCol.ToString()];
            DataGridViewCell xCell = dataGridView1.Rows[mrClickedCell.RowIndex].Cells[tumColsNdx.optCol.ToString()];

            newOptFileToolStripMenuItem.Enabled = ((oCell.Value != null) && 
                                                   (!string.IsNullOrEmpty(oCell.Value.ToString())));
            viewOptionFileToolStripMenuItem.Enabled = ((xCell.Value != null) &&
                                                    (!string.IsNullOrEmpty(xCell.Value.ToString())));
            editOptFileToolStripMenuItem.Enabled = viewOptionFileToolStripMenuItem.Enabled;
            setOptFileToToolStripMenuItem.Enabled = newOptFileToolStripMenuItem.Enabled;
        }

        /// <summary>
        /// View and Edit need a name in the clicked cell; New and Change To are not disabled here.
        /// </summary>
        private void dataContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            DataGridViewCell Cell = dataGridView1.Rows[mrClickedCell.RowIndex].Cells[mrClickedCell.ColumnIndex];

            viewDataFileToolStripMenuItem.Enabled = ((Cell.Value != null) &&
                                                    (!string.IsNullOrEmpty(Cell.Value.ToString())));
            editDataToolStripMenuItem.Enabled = viewDataFileToolStripMenuItem.Enabled;
        }

        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Copies the selection in a form paste can use. It takes the grid's own clipboard text,
        /// finds the selection's row and column bounds, and rewrites each line: shown names in the
        /// data and option columns become the rows' full paths, other fields pass unchanged, and
        /// fields beyond the option column are dropped. The selection's first column goes into
        /// CMiscellaneous.iCellSelect, which paste compares with its own start column. Lines are
        /// joined with CRLF and the text ends with one "\n".
        /// </summary>
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ExecuteCommand execCommand = new ExecuteCommand();
            Exception ret = null;

            string gridVal = "";
            if (dataGridView1.GetClipboardContent() != null)
            {
                if (dataGridView1.GetClipboardContent().ContainsText(TextDataFormat.Text))
                {
                    gridVal = dataGridView1.GetClipboardContent().GetText(TextDataFormat.Text);
                }
            }

            int nCells = dataGridView1.GetCellCount(DataGridViewElementStates.Selected);
            if ((nCells > 0) && !string.IsNullOrEmpty(gridVal))
            {
                bool bIsFirst = false;

                int ii, jj, kk, nRows, nCols;
                nRows = nCols = ii = jj = kk = 0;
                int baseCol = (int)tumColsNdx.optCol;
                int maxCol = (int)tumColsNdx.optCol;
                nRows = dataGridView1.Rows.Count;
                int selRb, selCb, selRe, selCe;
                // selCb starts at optCol and only shrinks, so the start column is never past the
                // option column.
                selCb = baseCol;
                selRb = nRows;
                selCe = selRe = 0;

                string[] clpArray = gridVal.Split('\n');
                string sWrk = clpArray[0].Substring(0, 1);

                for (ii = 0; ii < nCells; ii++)
                {
                    selCb = Math.Min(selCb, dataGridView1.SelectedCells[ii].ColumnIndex);
                    selCe = Math.Max(selCe, dataGridView1.SelectedCells[ii].ColumnIndex);
                    selRb = Math.Min(selRb, dataGridView1.SelectedCells[ii].RowIndex);
                    selRe = Math.Max(selRe, dataGridView1.SelectedCells[ii].RowIndex);
                }

                if (selCe > maxCol)
                {
                    selCe = maxCol;
                }
                int k0;
                k0 = 0;

                CMiscellaneous.iCellSelect = selCb;
                // Clipboard lines are mapped to grid rows in order from the top selected row;
                // lines past the last grid row are ignored.
                jj = selRb;
                List<List<string>> WString = new List<List<string>>();
                for (ii = 0; ii < clpArray.Length; ii++)
                {
                    sWrk = clpArray[ii];
                    
                    if (jj < nRows)
                    {
                        sWrk = sWrk.Replace("\r", "");
                        if (sWrk.StartsWith("\t"))
                        {
                            sWrk = sWrk.Substring(1);
                        }
                        kk = selCb;
                        string[] v1 = sWrk.Split('\t');
                        List<string> tmpS = new List<string>();

                        // The first field is taken as a row-header number and skipped, for this
                        // and all later lines, when a line has more than seven fields or starts
                        // with a digit while the selection starts in the data column.
                        if (!bIsFirst)
                        {
                            if (v1.Length > 7)
                            {
                                bIsFirst = true;
                                k0 = 1;
                            }
                            else if (char.IsDigit(v1[0].Substring(0,1).ToCharArray()[0]) && selCb == (int)tumColsNdx.datCol)
                            {
                                bIsFirst = true;
                                k0 = 1;
                            }
                        }

                        for (nCols = k0; nCols < v1.Length; nCols++)
                        {
                            if (kk <= maxCol)
                            {
                                // kk is the grid column of the field: with the selection starting
                                // at datCol, fields 0, 1 and 2 map to the data path, the run value
                                // and the option path.
                                if (kk == (int)tumColsNdx.datCol)
                                {
                                    tmpS.Add(dataGridView1.Rows[jj].Cells[3].Value.ToString());
                                }
                                else if (kk == (int)tumColsNdx.optCol)
                                {
                                    tmpS.Add(dataGridView1.Rows[jj].Cells[4].Value.ToString());
                                }
                                else
                                {
                                    tmpS.Add(v1[nCols]);
                                }
                            }
                            kk++;
                        }
                        WString.Add(tmpS);
                    }
                    jj++;
                }


                StringBuilder sb = new StringBuilder();
                StringBuilder work = new StringBuilder();

                foreach (List<string> vs in WString)
                {
                    work.Remove(0, work.Length);
                    foreach (string vv in vs)
                    {
                        work.Append(vv + "\t");
                    }
                    work.Remove(work.Length - 1, 1);
                    work.Append("\r\n");
                    sb.Append(work.ToString());
                }
                // remove last crlf
                sb.Remove(sb.Length - 2, 2);
                // Paste strips this last character before splitting lines.
                sb.Append("\n");

                execCommand = new ExecuteCommand();
                // An error from this command is shown, but the text is still placed on the
                // clipboard afterwards.
                ret = execCommand.ExecuteCommandAsync("echo off | clip");
                if (ret != null)
                {
                    MessageBox.Show(ret.Message, "Command Line Execution Error", MessageBoxButtons.OK);
                }

                Clipboard.SetText(sb.ToString(), TextDataFormat.Text);
            }
        }

        /// <summary>
        /// Pastes text copied by this form into the selection. It proceeds only when the clipboard
        /// has text, the copy's start column equals the selection's start column, and that column
        /// is before the option column; other text draws an "Invalid copy destination" warning. If
        /// any selected cell holds a value, the user is asked before overwriting. Values land in
        /// columns from the start column up to, not including, the option column, and the copied
        /// lines repeat to cover the selected rows.
        /// </summary>
        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool bFilled = false;

            int ii, nCells, tCol, bCol, bRow, tRow, jj;
            tCol = bRow = tRow = ii = 0;
            const int baseCol = (int)tumColsNdx.optCol;
            const int maxCol = (int)tumColsNdx.optCol;
            // bCol starts at optCol and only shrinks, so a selection lying wholly at or after the
            // option column gives optCol and is refused.
            bCol = baseCol;
            int nRows = dataGridView1.Rows.Count;
            jj = nRows;

            nCells = dataGridView1.GetCellCount(DataGridViewElementStates.Selected);
            if (nCells > 0)
            {
                for (int i = 0; i < nCells; i++)
                {
                    bCol = Math.Min(bCol, dataGridView1.SelectedCells[i].ColumnIndex);
                    tCol = Math.Max(tCol, dataGridView1.SelectedCells[i].ColumnIndex);
                    jj = Math.Min(jj, dataGridView1.SelectedCells[i].RowIndex);
                    tRow = Math.Max(tRow, dataGridView1.SelectedCells[i].RowIndex);
                    if (!bFilled)
                    {
                        // Value.ToString needs every selected cell's value to be non-null.
                        bFilled = !string.IsNullOrEmpty(dataGridView1.Rows[dataGridView1.SelectedCells[i].RowIndex].Cells[dataGridView1.SelectedCells[i].ColumnIndex].Value.ToString());
                    }
                }
                if (tCol > maxCol)
                {
                    tCol = maxCol;
                }
            }
            else
            {
                return;
            }

            // bRow is the count of rows from the topmost to the bottommost selected row.
            bRow = (tRow - jj) + 1;
            if (Clipboard.ContainsText(TextDataFormat.Text) && (CMiscellaneous.iCellSelect == bCol) && (bCol != baseCol))
            {
                if (bFilled)
                {
                    if (MessageBox.Show("Some cells have value, do you want to overwrite?", "Copy", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return;
                    }
                }

                bool bIsFirst = false;

                int ll, mm;
                ll = bCol;
                ii = mm = 0;
                int firstRow = jj;

                string tempS = Clipboard.GetText();
                // Drops the final "\n" that copy appended.
                tempS = tempS.Substring(0, tempS.Length - 1);

                DataGridViewCell curCell;
                string[] clpArray = tempS.Split('\n');
                string sWrk = clpArray[0].Substring(0, 1);
                // gg becomes the number of extra passes over the lines. With 5 selected rows and 2
                // lines: 5/2 = 2, the remainder 1 raises it to 3, minus 1 gives 2 extra passes, so
                // 6 rows are written from the top of the selection as far as the grid reaches.
                // With 1 row and 2 lines gg ends at -1 and both lines are written once.
                int gg = (bRow/clpArray.Length);

                if (decimal.Remainder(bRow, clpArray.Length) > 0 && gg > 0)
                {
                    gg++;
                }
                gg--;
                for (int z = 0; z < clpArray.Length; z++)
                {
                    sWrk = clpArray[z];
                    // A blank line stops the paste, including any remaining passes.
                    if (string.IsNullOrEmpty(sWrk))
                    {
                        break;
                    }
                    // Lines falling past the last grid row are skipped.
                    if (jj < nRows)
                    {
                        sWrk = sWrk.Replace("\r", "");
                        if (sWrk.StartsWith("\t"))
                        {
                            sWrk = sWrk.Substring(1);
                        }
                        tRow = ll;
                        string[] v1 = sWrk.Split('\t');

                        // Same row-header test as copy, except a leading digit is enough in any
                        // start column.
                        if (!bIsFirst)
                        {
                            if (v1.Length > 7)
                            {
                                bIsFirst = true;
                                mm = 1;
                            }
                            else if (char.IsDigit(v1[0].Substring(0, 1).ToCharArray()[0]))
                            {
                                bIsFirst = true;
                                mm = 1;
                            }
                        }
                        
                        for (ii = mm; ii < v1.Length; ii++)
                        {
                            // tRow holds a column index here; only columns before the option
                            // column are written.
                            if (tRow < maxCol)
                            {
                                // bFilled is reused for the parsed value; bw records whether the
                                // text was "true" or "false" in any case.
                                bool bw = bool.TryParse(v1[ii].ToLower(), out bFilled);

                                Type twoType = dataGridView1.Rows[jj].Cells[tRow].GetType();
                                curCell = dataGridView1.Rows[jj].Cells[tRow];
                                dataGridView1.CurrentCell = curCell;

                                // A check box cell takes "True" or "False" when the text parsed as
                                // a bool.
                                if ((twoType.Name == "DataGridViewCheckBoxCell") && (bw != false))
                                {
                                    curCell.Value = bFilled.ToString();
                                }
                                else if (tRow == 0)
                                {
                                    // The data column shows the file name while its hidden column,
                                    // Cells[3], keeps the full path.
                                    curCell.Value = Path.GetFileName(v1[ii]);
                                    dataGridView1.Rows[jj].Cells[3].Value = v1[ii];
                                }
                                else if (tRow == 2)
                                {
                                    curCell.Value = Path.GetFileName(v1[ii]);
                                    dataGridView1.Rows[jj].Cells[4].Value = v1[ii];
                                }
                                else
                                {
                                    curCell.Value = v1[ii];
                                }
                            }
                            tRow++;
                        }
                    }
                    jj++;
                    // After the last line, starts the lines again while passes remain; z is set to
                    // -1 because the loop then increments it to 0.
                    if ((z + 1 >= clpArray.Length) && gg > 0)
                    {
                        gg--;
                        z = -1;
                    }
                }
                // The current cell returns to the top-left of the pasted area.
                dataGridView1.CurrentCell = dataGridView1.Rows[firstRow].Cells[bCol];
                dataGridView1.Invalidate();
                return;
            }

            if (Clipboard.ContainsText(TextDataFormat.Text))
            {
                MessageBox.Show("Invalid copy destination", "Paste Error", MessageBoxButtons.OK,
                (MessageBoxIcon.Warning));
            }
        }

        private void deleteToolStripMenuItem1_Click(object sender, EventArgs e)
        {
        }

        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataGridView1.SelectAll();
        }

        /// <summary>
        /// Cut and Delete stay disabled; Copy is enabled when cells are selected and Paste when the
        /// clipboard holds text.
        /// </summary>
        private void editToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            cutToolStripMenuItem.Enabled = false;
            copyToolStripMenuItem.Enabled = false;
            pasteToolStripMenuItem.Enabled = false;
            deleteToolStripMenuItem1.Enabled = false;
            copyToolStripMenuItem.Enabled = dataGridView1.GetCellCount(DataGridViewElementStates.Selected) > 0;
            pasteToolStripMenuItem.Enabled = Clipboard.ContainsText(TextDataFormat.Text);
        }

        /// <summary>
        /// True only when Shift is the sole modifier; any other key press clears it.
        /// </summary>
        private void dataGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            bShiftKeyPressed = e.Modifiers == Keys.Shift;
        }

        /// <summary>
        /// Sets every row's run cell to true, moving the current cell through each, then commits
        /// the edit and restores the previous current cell. Each assignment raises
        /// CellValueChanged, which marks the session changed.
        /// </summary>
        private void checkAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int numRows = dataGridView1.RowCount;
            DataGridViewCell lastCurrentCell = dataGridView1.CurrentCell;
            DataGridViewCell xCell;
            string rcString = Boolean.TrueString;
            for (int cRow = 0; cRow < numRows; cRow++)
            {
                xCell = dataGridView1.Rows[cRow].Cells[(int)tumColsNdx.runCol];
                xCell.Value = Boolean.Parse(rcString);
                dataGridView1.CurrentCell = xCell;
            }
            dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);
            dataGridView1.Invalidate();
            dataGridView1.CurrentCell = lastCurrentCell;
        }

        /// <summary>
        /// Same as Check All, setting every run cell to false.
        /// </summary>
        private void uncheckedAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int numRows = dataGridView1.RowCount;
            DataGridViewCell lastCurrentCell = dataGridView1.CurrentCell;
            DataGridViewCell xCell;
            string rcString = Boolean.FalseString;
            for (int cRow = 0; cRow < numRows; cRow++)
            {
                xCell = dataGridView1.Rows[cRow].Cells[(int)tumColsNdx.runCol];
                xCell.Value = Boolean.Parse(rcString);
                dataGridView1.CurrentCell = xCell;
            }
            dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);
            dataGridView1.Invalidate();
            dataGridView1.CurrentCell = lastCurrentCell;
        }

        /// <summary>
        /// Sets a name cell's tooltip to the full path from its hidden column each time the mouse
        /// passes over it, so the tooltip follows the latest path.
        /// </summary>
        private void dataGridView1_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
        {
            if ((e.RowIndex > -1) && (e.ColumnIndex > -1))
            {
                if (e.ColumnIndex == (int)tumColsNdx.datCol)
                {
                    if (dataGridView1.Rows[e.RowIndex].Cells[tumColsNdx.datFullCol.ToString()].Value != null)
                    {
                        dataGridView1.Rows[e.RowIndex].Cells[tumColsNdx.datCol.ToString()].ToolTipText =
                            dataGridView1.Rows[e.RowIndex].Cells[tumColsNdx.datFullCol.ToString()].Value.ToString();
                    }
                }
                if (e.ColumnIndex == (int)tumColsNdx.optCol)
                {
                    if (dataGridView1.Rows[e.RowIndex].Cells[tumColsNdx.optFullCol.ToString()].Value != null)
                    {
                        dataGridView1.Rows[e.RowIndex].Cells[tumColsNdx.optCol.ToString()].ToolTipText =
                            dataGridView1.Rows[e.RowIndex].Cells[tumColsNdx.optFullCol.ToString()].Value.ToString();
                    }
                }
            }
        }

        #endregion
    }
}
