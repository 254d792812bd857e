namespace BMDS20
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;

    using BMDS;

    public partial class optionsFrm : optionBaseFrm
    {
        private IContainer components;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel2;
        private ToolStripStatusLabel toolStripStatusLabel3;
        private TableLayoutPanel mainTableLayoutPanel;
        private TableLayoutPanel btnsTableLayoutPanel;
        private Button getOptimizeButton;
        private Button closeButton;
        private Button defaultButton;
        private Button saveButton;
        private Button saveAsButton;
        private TableLayoutPanel majorTableLayoutPanel;
        private TableLayoutPanel leftTableLayoutPanel;
        private GroupBox parameterGroupBox;
        private GroupBox columnsGroupBox;
        private Panel colPanel;
        private GroupBox advancedGroupBox;
        private Panel adv1Panel;
        private TableLayoutPanel rightTableLayoutPanel;
        private GroupBox otherGroupBox;
        private Panel panel1;
        private TableLayoutPanel notesTableLayoutPanel;
        private Label lblOutFile;
        private Label lblUserNotes;
        private Button runBtn;
        private TextBox dataTBox;
        public TextBox outFileTBox;
        private Button outBrowseBtn;
        private Button dataFileShowBtn;
        private TableLayoutPanel adv2LblTableLayoutPanel;
        private Label lblParam;
        private Label lblOpt;
        private Label lblValues;
        private Label lblDataFile;
        public ToolStripStatusLabel toolStripStatusLabel1;
        private TableLayoutPanel othersTableLayoutPanel;
        public RichTextBox msgRichTextBox;
        private TableLayoutPanel colGridTableLayoutPanel;
        private TableLayoutPanel adv1GridTableLayoutPanel;
        private TableLayoutPanel adv2GridTableLayoutPanel;
        private TableLayoutPanel otherGridTableLayoutPanel;
        public ErrorProvider errorProvider1;
        private Dictionary<string, CDatInfo> aDefaultValues = new Dictionary<string, CDatInfo>();
        public Dictionary<string, Control> aAdv1Ctrl = new Dictionary<string, Control>();
        public Dictionary<string, Control> aAdv2Ctrl = new Dictionary<string, Control>();
        public Dictionary<string, Control> aAdv2CboCtrl = new Dictionary<string, Control>();
        private ErrorLogStringWriter errSWLog = null;
        private TableLayoutPanel adv2TableLayoutPanel;
        private Panel adv2panel;
        private DataGridView dGrid;
        private TabControl tabCtrl;
        private TabPage tabPage1;
        private TableLayoutPanel tab1TLP;
        private TableLayoutPanel tab1LblTLP;
        private Label tabLblParam;
        private Label tabLblOptions;
        private Label tabLblValues;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private TabPage tabPage4;
        private TableLayoutPanel tab2TLP;
        private TableLayoutPanel tab3TLP;
        private TableLayoutPanel tab4TLP;
        private TableLayoutPanel tab2LblTLP;
        private Label label1;
        private Label label3;
        private TableLayoutPanel tab3LblTLP;
        private Label label4;
        private Label label5;
        private Label label6;
        private TableLayoutPanel tab4LblTLP;
        private Label label7;
        private Label label8;
        private Label label9;
        public Panel tab2Panel;
        public Panel tab3Panel;
        public Panel tab4Panel;
        public Panel tab1Panel;
        private TableLayoutPanel tab1TLPGrid;
        private TableLayoutPanel tab2TLPGrid;
        private TableLayoutPanel tab3TLPGrid;
        private TableLayoutPanel tab4TLPGrid;
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(optionsFrm));
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.btnsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.getOptimizeButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.defaultButton = new System.Windows.Forms.Button();
            this.saveButton = new System.Windows.Forms.Button();
            this.saveAsButton = new System.Windows.Forms.Button();
            this.majorTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.leftTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.parameterGroupBox = new System.Windows.Forms.GroupBox();
            this.columnsGroupBox = new System.Windows.Forms.GroupBox();
            this.colPanel = new System.Windows.Forms.Panel();
            this.advancedGroupBox = new System.Windows.Forms.GroupBox();
            this.adv1Panel = new System.Windows.Forms.Panel();
            this.rightTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.otherGroupBox = new System.Windows.Forms.GroupBox();
            this.othersTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.msgRichTextBox = new System.Windows.Forms.RichTextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.notesTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.lblOutFile = new System.Windows.Forms.Label();
            this.lblUserNotes = new System.Windows.Forms.Label();
            this.runBtn = new System.Windows.Forms.Button();
            this.dataTBox = new System.Windows.Forms.TextBox();
            this.outFileTBox = new System.Windows.Forms.TextBox();
            this.outBrowseBtn = new System.Windows.Forms.Button();
            this.dataFileShowBtn = new System.Windows.Forms.Button();
            this.lblDataFile = new System.Windows.Forms.Label();
            this.statusStrip1.SuspendLayout();
            this.mainTableLayoutPanel.SuspendLayout();
            this.btnsTableLayoutPanel.SuspendLayout();
            this.majorTableLayoutPanel.SuspendLayout();
            this.leftTableLayoutPanel.SuspendLayout();
            this.columnsGroupBox.SuspendLayout();
            this.advancedGroupBox.SuspendLayout();
            this.rightTableLayoutPanel.SuspendLayout();
            this.otherGroupBox.SuspendLayout();
            this.othersTableLayoutPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.notesTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.BackColor = System.Drawing.SystemColors.Control;
            this.statusStrip1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel2,
            this.toolStripStatusLabel3});
            this.statusStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.statusStrip1.Location = new System.Drawing.Point(0, 541);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Padding = new System.Windows.Forms.Padding(1, 0, 9, 0);
            this.statusStrip1.ShowItemToolTips = true;
            this.statusStrip1.Size = new System.Drawing.Size(645, 25);
            this.statusStrip1.TabIndex = 3;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.AutoSize = false;
            this.toolStripStatusLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripStatusLabel1.Margin = new System.Windows.Forms.Padding(0);
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(400, 25);
            this.toolStripStatusLabel1.Text = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripStatusLabel2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolStripStatusLabel2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripStatusLabel2.Margin = new System.Windows.Forms.Padding(100, 0, 10, 0);
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(0, 25);
            this.toolStripStatusLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabel3
            // 
            this.toolStripStatusLabel3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripStatusLabel3.Margin = new System.Windows.Forms.Padding(0);
            this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            this.toolStripStatusLabel3.Size = new System.Drawing.Size(0, 25);
            this.toolStripStatusLabel3.ToolTipText = "Example Oversight Office";
            // 
            // mainTableLayoutPanel
            // 
            this.mainTableLayoutPanel.BackColor = System.Drawing.Color.Transparent;
            this.mainTableLayoutPanel.ColumnCount = 1;
            this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayoutPanel.Controls.Add(this.btnsTableLayoutPanel, 0, 2);
            this.mainTableLayoutPanel.Controls.Add(this.majorTableLayoutPanel, 0, 0);
            this.mainTableLayoutPanel.Controls.Add(this.panel1, 0, 1);
            this.mainTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.mainTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            this.mainTableLayoutPanel.RowCount = 3;
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 88F));
            this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 52F));
            this.mainTableLayoutPanel.Size = new System.Drawing.Size(645, 541);
            this.mainTableLayoutPanel.TabIndex = 4;
            // 
            // btnsTableLayoutPanel
            // 
            this.btnsTableLayoutPanel.ColumnCount = 5;
            this.btnsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.btnsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.btnsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.btnsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.btnsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.btnsTableLayoutPanel.Controls.Add(this.getOptimizeButton, 0, 0);
            this.btnsTableLayoutPanel.Controls.Add(this.closeButton, 0, 0);
            this.btnsTableLayoutPanel.Controls.Add(this.defaultButton, 0, 0);
            this.btnsTableLayoutPanel.Controls.Add(this.saveButton, 0, 0);
            this.btnsTableLayoutPanel.Controls.Add(this.saveAsButton, 0, 0);
            this.btnsTableLayoutPanel.Location = new System.Drawing.Point(4, 492);
            this.btnsTableLayoutPanel.Margin = new System.Windows.Forms.Padding(4, 3, 4, 4);
            this.btnsTableLayoutPanel.Name = "btnsTableLayoutPanel";
            this.btnsTableLayoutPanel.RowCount = 1;
            this.btnsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.btnsTableLayoutPanel.Size = new System.Drawing.Size(637, 45);
            this.btnsTableLayoutPanel.TabIndex = 0;
            // 
            // getOptimizeButton
            // 
            this.getOptimizeButton.BackColor = System.Drawing.Color.Transparent;
            this.getOptimizeButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("getOptimizeButton.BackgroundImage")));
            this.getOptimizeButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.getOptimizeButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.getOptimizeButton.FlatAppearance.BorderSize = 0;
            this.getOptimizeButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DimGray;
            this.getOptimizeButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.SkyBlue;
            this.getOptimizeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.getOptimizeButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.getOptimizeButton.Location = new System.Drawing.Point(383, 2);
            this.getOptimizeButton.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.getOptimizeButton.Name = "getOptimizeButton";
            this.getOptimizeButton.Size = new System.Drawing.Size(123, 41);
            this.getOptimizeButton.TabIndex = 10;
            this.getOptimizeButton.Text = "Optimize Initial Param. Values";
            this.getOptimizeButton.UseVisualStyleBackColor = false;
            this.getOptimizeButton.Click += new System.EventHandler(this.getOptimizeButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.BackColor = System.Drawing.Color.Transparent;
            this.closeButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("closeButton.BackgroundImage")));
            this.closeButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.closeButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.closeButton.FlatAppearance.BorderSize = 0;
            this.closeButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DimGray;
            this.closeButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.SkyBlue;
            this.closeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.closeButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.closeButton.Location = new System.Drawing.Point(510, 2);
            this.closeButton.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(125, 41);
            this.closeButton.TabIndex = 11;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = false;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // defaultButton
            // 
            this.defaultButton.BackColor = System.Drawing.Color.Transparent;
            this.defaultButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("defaultButton.BackgroundImage")));
            this.defaultButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.defaultButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.defaultButton.FlatAppearance.BorderSize = 0;
            this.defaultButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DimGray;
            this.defaultButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.SkyBlue;
            this.defaultButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.defaultButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.defaultButton.Location = new System.Drawing.Point(256, 2);
            this.defaultButton.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.defaultButton.Name = "defaultButton";
            this.defaultButton.Size = new System.Drawing.Size(123, 41);
            this.defaultButton.TabIndex = 9;
            this.defaultButton.Text = "Set Values To Default";
            this.defaultButton.UseVisualStyleBackColor = false;
            this.defaultButton.Click += new System.EventHandler(this.defaultButton_Click);
            // 
            // saveButton
            // 
            this.saveButton.BackColor = System.Drawing.Color.Transparent;
            this.saveButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("saveButton.BackgroundImage")));
            this.saveButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.saveButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.saveButton.FlatAppearance.BorderSize = 0;
            this.saveButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DimGray;
            this.saveButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.SkyBlue;
            this.saveButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.saveButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.saveButton.Location = new System.Drawing.Point(2, 2);
            this.saveButton.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(123, 41);
            this.saveButton.TabIndex = 7;
            this.saveButton.Text = "Save";
            this.saveButton.UseVisualStyleBackColor = false;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // saveAsButton
            // 
            this.saveAsButton.BackColor = System.Drawing.Color.Transparent;
            this.saveAsButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("saveAsButton.BackgroundImage")));
            this.saveAsButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.saveAsButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.saveAsButton.FlatAppearance.BorderSize = 0;
            this.saveAsButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DimGray;
            this.saveAsButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.SkyBlue;
            this.saveAsButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.saveAsButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.saveAsButton.Location = new System.Drawing.Point(129, 2);
            this.saveAsButton.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.saveAsButton.Name = "saveAsButton";
            this.saveAsButton.Size = new System.Drawing.Size(123, 41);
            this.saveAsButton.TabIndex = 8;
            this.saveAsButton.Text = "Save As ...";
            this.saveAsButton.UseVisualStyleBackColor = false;
            this.saveAsButton.Click += new System.EventHandler(this.saveSetFileAsToolStripMenuItem_Click);
            // 
            // majorTableLayoutPanel
            // 
            this.majorTableLayoutPanel.BackColor = System.Drawing.Color.Transparent;
            this.majorTableLayoutPanel.ColumnCount = 2;
            this.majorTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.majorTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.majorTableLayoutPanel.Controls.Add(this.leftTableLayoutPanel, 0, 0);
            this.majorTableLayoutPanel.Controls.Add(this.rightTableLayoutPanel, 1, 0);
            this.majorTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.majorTableLayoutPanel.Location = new System.Drawing.Point(2, 2);
            this.majorTableLayoutPanel.Margin = new System.Windows.Forms.Padding(2, 2, 2, 0);
            this.majorTableLayoutPanel.Name = "majorTableLayoutPanel";
            this.majorTableLayoutPanel.RowCount = 1;
            this.majorTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.majorTableLayoutPanel.Size = new System.Drawing.Size(641, 399);
            this.majorTableLayoutPanel.TabIndex = 2;
            // 
            // leftTableLayoutPanel
            // 
            this.leftTableLayoutPanel.ColumnCount = 1;
            this.leftTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.leftTableLayoutPanel.Controls.Add(this.parameterGroupBox, 0, 2);
            this.leftTableLayoutPanel.Controls.Add(this.columnsGroupBox, 0, 0);
            this.leftTableLayoutPanel.Controls.Add(this.advancedGroupBox, 0, 1);
            this.leftTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.leftTableLayoutPanel.Location = new System.Drawing.Point(2, 2);
            this.leftTableLayoutPanel.Margin = new System.Windows.Forms.Padding(2);
            this.leftTableLayoutPanel.Name = "leftTableLayoutPanel";
            this.leftTableLayoutPanel.RowCount = 3;
            this.leftTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.leftTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 27F));
            this.leftTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.leftTableLayoutPanel.Size = new System.Drawing.Size(316, 395);
            this.leftTableLayoutPanel.TabIndex = 0;
            // 
            // parameterGroupBox
            // 
            this.parameterGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.parameterGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.parameterGroupBox.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.parameterGroupBox.Location = new System.Drawing.Point(0, 266);
            this.parameterGroupBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.parameterGroupBox.Name = "parameterGroupBox";
            this.parameterGroupBox.Padding = new System.Windows.Forms.Padding(2);
            this.parameterGroupBox.Size = new System.Drawing.Size(316, 129);
            this.parameterGroupBox.TabIndex = 3;
            this.parameterGroupBox.TabStop = false;
            this.parameterGroupBox.Text = "<<Parameter Assignments>>";
            // 
            // columnsGroupBox
            // 
            this.columnsGroupBox.Controls.Add(this.colPanel);
            this.columnsGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.columnsGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.columnsGroupBox.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.columnsGroupBox.Location = new System.Drawing.Point(0, 0);
            this.columnsGroupBox.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.columnsGroupBox.Name = "columnsGroupBox";
            this.columnsGroupBox.Padding = new System.Windows.Forms.Padding(2);
            this.columnsGroupBox.Size = new System.Drawing.Size(316, 157);
            this.columnsGroupBox.TabIndex = 1;
            this.columnsGroupBox.TabStop = false;
            this.columnsGroupBox.Text = "<<Column Assignments>>";
            // 
            // colPanel
            // 
            this.colPanel.AutoScroll = true;
            this.colPanel.BackColor = System.Drawing.Color.White;
            this.colPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.colPanel.Location = new System.Drawing.Point(2, 16);
            this.colPanel.Margin = new System.Windows.Forms.Padding(0);
            this.colPanel.Name = "colPanel";
            this.colPanel.Size = new System.Drawing.Size(312, 139);
            this.colPanel.TabIndex = 0;
            // 
            // advancedGroupBox
            // 
            this.advancedGroupBox.Controls.Add(this.adv1Panel);
            this.advancedGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.advancedGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.advancedGroupBox.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.advancedGroupBox.Location = new System.Drawing.Point(0, 160);
            this.advancedGroupBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.advancedGroupBox.Name = "advancedGroupBox";
            this.advancedGroupBox.Padding = new System.Windows.Forms.Padding(2);
            this.advancedGroupBox.Size = new System.Drawing.Size(316, 104);
            this.advancedGroupBox.TabIndex = 2;
            this.advancedGroupBox.TabStop = false;
            this.advancedGroupBox.Text = "<<Optimizer Assignments>>";
            // 
            // adv1Panel
            // 
            this.adv1Panel.AutoScroll = true;
            this.adv1Panel.BackColor = System.Drawing.Color.White;
            this.adv1Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.adv1Panel.Location = new System.Drawing.Point(2, 16);
            this.adv1Panel.Margin = new System.Windows.Forms.Padding(0);
            this.adv1Panel.Name = "adv1Panel";
            this.adv1Panel.Size = new System.Drawing.Size(312, 86);
            this.adv1Panel.TabIndex = 0;
            // 
            // rightTableLayoutPanel
            // 
            this.rightTableLayoutPanel.ColumnCount = 1;
            this.rightTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.rightTableLayoutPanel.Controls.Add(this.otherGroupBox, 0, 0);
            this.rightTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rightTableLayoutPanel.Location = new System.Drawing.Point(322, 2);
            this.rightTableLayoutPanel.Margin = new System.Windows.Forms.Padding(2);
            this.rightTableLayoutPanel.Name = "rightTableLayoutPanel";
            this.rightTableLayoutPanel.RowCount = 1;
            this.rightTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.rightTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 395F));
            this.rightTableLayoutPanel.Size = new System.Drawing.Size(317, 395);
            this.rightTableLayoutPanel.TabIndex = 1;
            // 
            // otherGroupBox
            // 
            this.otherGroupBox.Controls.Add(this.othersTableLayoutPanel);
            this.otherGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.otherGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.otherGroupBox.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.otherGroupBox.Location = new System.Drawing.Point(0, 0);
            this.otherGroupBox.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.otherGroupBox.Name = "otherGroupBox";
            this.otherGroupBox.Padding = new System.Windows.Forms.Padding(2);
            this.otherGroupBox.Size = new System.Drawing.Size(317, 394);
            this.otherGroupBox.TabIndex = 5;
            this.otherGroupBox.TabStop = false;
            this.otherGroupBox.Text = "<<Other Assignments>>";
            // 
            // othersTableLayoutPanel
            // 
            this.othersTableLayoutPanel.BackColor = System.Drawing.Color.White;
            this.othersTableLayoutPanel.ColumnCount = 1;
            this.othersTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.othersTableLayoutPanel.Controls.Add(this.msgRichTextBox, 0, 1);
            this.othersTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.othersTableLayoutPanel.Location = new System.Drawing.Point(2, 16);
            this.othersTableLayoutPanel.Name = "othersTableLayoutPanel";
            this.othersTableLayoutPanel.RowCount = 2;
            this.othersTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 73F));
            this.othersTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 27F));
            this.othersTableLayoutPanel.Size = new System.Drawing.Size(313, 376);
            this.othersTableLayoutPanel.TabIndex = 1;
            // 
            // msgRichTextBox
            // 
            this.msgRichTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.msgRichTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.msgRichTextBox.ForeColor = System.Drawing.Color.Red;
            this.msgRichTextBox.Location = new System.Drawing.Point(3, 277);
            this.msgRichTextBox.Name = "msgRichTextBox";
            this.msgRichTextBox.Size = new System.Drawing.Size(307, 96);
            this.msgRichTextBox.TabIndex = 0;
            this.msgRichTextBox.Text = resources.GetString("msgRichTextBox.Text");
            this.msgRichTextBox.Visible = false;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.notesTableLayoutPanel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 403);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(639, 84);
            this.panel1.TabIndex = 3;
            // 
            // notesTableLayoutPanel
            // 
            this.notesTableLayoutPanel.ColumnCount = 4;
            this.notesTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 17.48031F));
            this.notesTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 52.12598F));
            this.notesTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 9.133859F));
            this.notesTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 21.05263F));
            this.notesTableLayoutPanel.Controls.Add(this.lblOutFile, 0, 2);
            this.notesTableLayoutPanel.Controls.Add(this.lblUserNotes, 0, 0);
            this.notesTableLayoutPanel.Controls.Add(this.runBtn, 3, 1);
            this.notesTableLayoutPanel.Controls.Add(this.dataTBox, 1, 1);
            this.notesTableLayoutPanel.Controls.Add(this.outFileTBox, 1, 2);
            this.notesTableLayoutPanel.Controls.Add(this.outBrowseBtn, 2, 2);
            this.notesTableLayoutPanel.Controls.Add(this.dataFileShowBtn, 2, 1);
            this.notesTableLayoutPanel.Controls.Add(this.lblDataFile, 0, 1);
            this.notesTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.notesTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.notesTableLayoutPanel.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.notesTableLayoutPanel.Name = "notesTableLayoutPanel";
            this.notesTableLayoutPanel.RowCount = 3;
            this.notesTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.notesTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.notesTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.notesTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.notesTableLayoutPanel.Size = new System.Drawing.Size(637, 82);
            this.notesTableLayoutPanel.TabIndex = 2;
            // 
            // lblOutFile
            // 
            this.lblOutFile.AutoSize = true;
            this.lblOutFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblOutFile.Enabled = false;
            this.lblOutFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOutFile.ForeColor = System.Drawing.Color.White;
            this.lblOutFile.Location = new System.Drawing.Point(2, 54);
            this.lblOutFile.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblOutFile.Name = "lblOutFile";
            this.lblOutFile.Size = new System.Drawing.Size(107, 28);
            this.lblOutFile.TabIndex = 13;
            this.lblOutFile.Text = "Out File Name:";
            this.lblOutFile.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblUserNotes
            // 
            this.lblUserNotes.AutoSize = true;
            this.lblUserNotes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblUserNotes.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUserNotes.ForeColor = System.Drawing.Color.White;
            this.lblUserNotes.Location = new System.Drawing.Point(2, 0);
            this.lblUserNotes.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblUserNotes.Name = "lblUserNotes";
            this.lblUserNotes.Size = new System.Drawing.Size(107, 27);
            this.lblUserNotes.TabIndex = 1;
            this.lblUserNotes.Text = "User Notes:";
            this.lblUserNotes.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // runBtn
            // 
            this.runBtn.BackColor = System.Drawing.Color.Transparent;
            this.runBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("runBtn.BackgroundImage")));
            this.runBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.runBtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.runBtn.Enabled = false;
            this.runBtn.FlatAppearance.BorderSize = 0;
            this.runBtn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DimGray;
            this.runBtn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.SkyBlue;
            this.runBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.runBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.runBtn.ForeColor = System.Drawing.SystemColors.WindowText;
            this.runBtn.Location = new System.Drawing.Point(509, 35);
            this.runBtn.Margin = new System.Windows.Forms.Padding(8, 8, 0, 2);
            this.runBtn.Name = "runBtn";
            this.notesTableLayoutPanel.SetRowSpan(this.runBtn, 2);
            this.runBtn.Size = new System.Drawing.Size(128, 45);
            this.runBtn.TabIndex = 6;
            this.runBtn.Text = "Run";
            this.runBtn.UseVisualStyleBackColor = false;
            this.runBtn.Click += new System.EventHandler(this.runBtn_Click);
            // 
            // dataTBox
            // 
            this.dataTBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataTBox.Location = new System.Drawing.Point(113, 29);
            this.dataTBox.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.dataTBox.Name = "dataTBox";
            this.dataTBox.ReadOnly = true;
            this.dataTBox.Size = new System.Drawing.Size(328, 21);
            this.dataTBox.TabIndex = 12;
            // 
            // outFileTBox
            // 
            this.outFileTBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.outFileTBox.Enabled = false;
            this.outFileTBox.Location = new System.Drawing.Point(113, 56);
            this.outFileTBox.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.outFileTBox.Name = "outFileTBox";
            this.outFileTBox.Size = new System.Drawing.Size(328, 21);
            this.outFileTBox.TabIndex = 14;
            // 
            // outBrowseBtn
            // 
            this.outBrowseBtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.outBrowseBtn.Enabled = false;
            this.outBrowseBtn.Location = new System.Drawing.Point(443, 55);
            this.outBrowseBtn.Margin = new System.Windows.Forms.Padding(0, 1, 0, 2);
            this.outBrowseBtn.Name = "outBrowseBtn";
            this.outBrowseBtn.Size = new System.Drawing.Size(58, 25);
            this.outBrowseBtn.TabIndex = 15;
            this.outBrowseBtn.Tag = "Browse for folder location and name the out file.";
            this.outBrowseBtn.Text = "Set To...";
            this.outBrowseBtn.UseVisualStyleBackColor = true;
            this.outBrowseBtn.Click += new System.EventHandler(this.outBrowseBtn_Click);
            // 
            // dataFileShowBtn
            // 
            this.dataFileShowBtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataFileShowBtn.Location = new System.Drawing.Point(443, 28);
            this.dataFileShowBtn.Margin = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.dataFileShowBtn.Name = "dataFileShowBtn";
            this.dataFileShowBtn.Size = new System.Drawing.Size(58, 26);
            this.dataFileShowBtn.TabIndex = 16;
            this.dataFileShowBtn.Tag = "Display data file content.";
            this.dataFileShowBtn.Text = "Show";
            this.dataFileShowBtn.UseVisualStyleBackColor = true;
            this.dataFileShowBtn.Click += new System.EventHandler(this.dataFileShowBtn_Click);
            // 
            // lblDataFile
            // 
            this.lblDataFile.AutoSize = true;
            this.lblDataFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDataFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDataFile.ForeColor = System.Drawing.Color.White;
            this.lblDataFile.Location = new System.Drawing.Point(2, 27);
            this.lblDataFile.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblDataFile.Name = "lblDataFile";
            this.lblDataFile.Size = new System.Drawing.Size(107, 27);
            this.lblDataFile.TabIndex = 17;
            this.lblDataFile.Text = "Data File:";
            this.lblDataFile.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // optionsFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.ClientSize = new System.Drawing.Size(645, 566);
            this.Controls.Add(this.mainTableLayoutPanel);
            this.Controls.Add(this.statusStrip1);
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.Name = "optionsFrm";
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.btnsTableLayoutPanel.ResumeLayout(false);
            this.majorTableLayoutPanel.ResumeLayout(false);
            this.leftTableLayoutPanel.ResumeLayout(false);
            this.columnsGroupBox.ResumeLayout(false);
            this.advancedGroupBox.ResumeLayout(false);
            this.rightTableLayoutPanel.ResumeLayout(false);
            this.otherGroupBox.ResumeLayout(false);
            this.othersTableLayoutPanel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.notesTableLayoutPanel.ResumeLayout(false);
            this.notesTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
