/*
 * Builds an options window at run time from a model's option variables. The user can edit those
 * values, reset them to defaults, check them and save them to an option file, and can run the
 * model in the background and then open its output and graph windows. The constructor creates the
 * model from the run parameters. InitVariables must run next: it creates the error log, the error
 * provider and every dynamic control, and sorts the controls by their Location into the column,
 * optimizer, parameter, other and study-description dictionaries. Those dictionaries, moModel,
 * bDataChanged, bNewFile and LastAct are the state that the event handlers share. Saving first
 * calls saveAll2Xml to check the values and then moModel.SaveSetFile; running does the same check,
 * then execute_Cmd works on a BackgroundWorker and RunWorkerCompleted restores the buttons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using BMDS20.Properties;
using System.Security.Permissions;
using System.Reflection;
using System.Resources;

namespace BMDS20
{
    public class optionFrm : optionBaseFrm
    {
        /// <summary>
        /// InitVariables creates this container to own errorProvider1. Until then it stays null,
        /// which is why Dispose tests it before disposing.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.StatusStrip statusStrip1;
        /// <summary>
        /// Has three rows: the grid area fills the remaining height, the notes, data file and out
        /// file panel takes 88 pixels, and the button bar takes 52 pixels.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel btnsTableLayoutPanel;
        /// <summary>
        /// InitVariables disables this button at its end. Its click handler writes a listing of
        /// this form's non-public instance fields to a file and changes no option value.
        /// </summary>
        private System.Windows.Forms.Button getOptimizeButton;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.Button defaultButton;
        private System.Windows.Forms.Button saveButton;
        private System.Windows.Forms.Button saveAsButton;
        private System.Windows.Forms.TableLayoutPanel majorTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel leftTableLayoutPanel;
        private System.Windows.Forms.GroupBox parameterGroupBox;
        private System.Windows.Forms.GroupBox columnsGroupBox;
        private System.Windows.Forms.GroupBox advancedGroupBox;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel3;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TableLayoutPanel notesTableLayoutPanel;
        private System.Windows.Forms.Label lblUserNotes;
        private System.Windows.Forms.TableLayoutPanel adv2LblTableLayoutPanel;
        private System.Windows.Forms.Label lblParam;
        private System.Windows.Forms.Label lblOpt;
        private System.Windows.Forms.Label lblValues;
        /// <summary>
        /// The caption doubles as the run state. runBtn_Click reads "Cancel" as a request to stop
        /// the worker, and RunWorkerCompleted sets the caption back to "Run". The button is enabled
        /// only when the form is opened to run.
        /// </summary>
        private System.Windows.Forms.Button runBtn;
        /// <summary>
        /// Holds the column grid (colGridTableLayoutPanel) that InitVariables builds. AutoScroll
        /// lets a long list of column choices scroll inside the group box.
        /// </summary>
        private System.Windows.Forms.Panel colPanel;
        /// <summary>
        /// Holds the optimizer grid built from aAdv1Ctrl. InitVariables hides it for model names
        /// containing Exponential, Multistage or Cancer.
        /// </summary>
        private System.Windows.Forms.Panel adv1Panel;
        /// <summary>
        /// Read-only. It shows runParms.DaxFile when that file exists, and dataFileShowBtn opens
        /// whatever path this box holds.
        /// </summary>
        private System.Windows.Forms.TextBox dataTBox;
        private System.Windows.Forms.TableLayoutPanel rightTableLayoutPanel;
        private System.Windows.Forms.GroupBox otherGroupBox;
        /// <summary>
        /// Holds the grid of "Std" options that are not sent to the description grid. AutoScroll
        /// lets the grid grow past the visible height.
        /// </summary>
        private System.Windows.Forms.Panel otherPanel;
        private System.Windows.Forms.GroupBox studyDescGroupBox;
        /// <summary>
        /// Holds descGridTableLayoutPanel. That grid gets rows only when aDescCtrl has entries;
        /// otherwise InitVariables disables the whole group box.
        /// </summary>
        private System.Windows.Forms.Panel studyDescPanel;
        private System.Windows.Forms.Label lblOutFile;
        /// <summary>
        /// Enabled only when the form is opened to run. Leaving the box or picking a file with
        /// outBrowseBtn normalizes the name and writes it into moModel.OutFile and
        /// moModel.DFilePath.
        /// </summary>
        public System.Windows.Forms.TextBox outFileTBox;
        private System.Windows.Forms.Button outBrowseBtn;
        private System.Windows.Forms.Button dataFileShowBtn;
        /// <summary>
        /// These grid tables are all built inside InitVariables rather than in InitializeComponent,
        /// because their row counts depend on how many controls the model's options produce.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel colGridTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel adv1GridTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel adv2GridTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel otherGridTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel descGridTableLayoutPanel;
        /// <summary>
        /// InitVariables creates this provider, not InitializeComponent. It blinks constantly and
        /// is bound to this form as its container.
        /// </summary>
        public System.Windows.Forms.ErrorProvider errorProvider1;
        /// <summary>
        /// InitVariables creates this log. runBtn_Click shows its text when the out file name is
        /// rejected and clears it before each run. execute_Cmd writes ToxicoDiffusion failures into
        /// it.
        /// </summary>
        private ErrorLogStringWriter errSWLog;
        /// <summary>
        /// Built in InitVariables only for models whose name lacks "Exponential". It has a 20-pixel
        /// header row of column captions above a scrolling panel that holds the paired option and
        /// value controls.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel adv2TableLayoutPanel;
        private System.Windows.Forms.Panel adv2panel;
        /// <summary>
        /// Built by InitializeOtherComponent for Exponential models. It has four pages captioned
        /// Model 2 to Model 5. InitVariables places each paired parameter on a page chosen by the
        /// last character of its key.
        /// </summary>
        private System.Windows.Forms.TabControl tabCtrl;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TableLayoutPanel tab1TLP;
        private System.Windows.Forms.TableLayoutPanel tab1LblTLP;
        private System.Windows.Forms.Label tabLblParam;
        private System.Windows.Forms.Label tabLblOptions;
        private System.Windows.Forms.Label tabLblValues;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.TableLayoutPanel tab2TLP;
        private System.Windows.Forms.TableLayoutPanel tab3TLP;
        private System.Windows.Forms.TableLayoutPanel tab4TLP;
        private System.Windows.Forms.TableLayoutPanel tab2LblTLP;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblDataFile;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TableLayoutPanel tab3LblTLP;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TableLayoutPanel tab4LblTLP;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        /// <summary>
        /// Each tab page's scrolling panel. ResumePanels adds the matching tab grid into it and
        /// resumes its layout.
        /// </summary>
        public System.Windows.Forms.Panel tab2Panel;
        public System.Windows.Forms.Panel tab3Panel;
        public System.Windows.Forms.Panel tab4Panel;
        public System.Windows.Forms.Panel tab1Panel;
        /// <summary>
        /// Three-column grids (38, 30.5 and 31.5 percent) for the parameter, option and value of
        /// each paired control. SetTLPCount creates them with six rows.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tab1TLPGrid;
        private System.Windows.Forms.TableLayoutPanel tab2TLPGrid;
        private System.Windows.Forms.TableLayoutPanel tab3TLPGrid;
        private System.Windows.Forms.TableLayoutPanel tab4TLPGrid;

        /// <summary>
        /// Releases the container that owns errorProvider1 and then lets the base form clean up.
        /// components is null until InitVariables runs, so that step is skipped for a form closed
        /// before then.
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
        /// Builds the fixed frame: a status strip with three labels and a main table. The table
        /// splits the grid area into left and right columns, then holds the notes, data and out
        /// file rows and a five-button bar. It also wires the button, Leave and click handlers. The
        /// scrolling panels it creates start empty; InitVariables fills them.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(optionFrm));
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
            this.otherPanel = new System.Windows.Forms.Panel();
            this.studyDescGroupBox = new System.Windows.Forms.GroupBox();
            this.studyDescPanel = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.notesTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.lblOutFile = new System.Windows.Forms.Label();
            this.lblDataFile = new System.Windows.Forms.Label();
            this.lblUserNotes = new System.Windows.Forms.Label();
            this.runBtn = new System.Windows.Forms.Button();
            this.dataTBox = new System.Windows.Forms.TextBox();
            this.outFileTBox = new System.Windows.Forms.TextBox();
            this.outBrowseBtn = new System.Windows.Forms.Button();
            this.dataFileShowBtn = new System.Windows.Forms.Button();
            this.statusStrip1.SuspendLayout();
            this.mainTableLayoutPanel.SuspendLayout();
            this.btnsTableLayoutPanel.SuspendLayout();
            this.majorTableLayoutPanel.SuspendLayout();
            this.leftTableLayoutPanel.SuspendLayout();
            this.columnsGroupBox.SuspendLayout();
            this.advancedGroupBox.SuspendLayout();
            this.rightTableLayoutPanel.SuspendLayout();
            this.otherGroupBox.SuspendLayout();
            this.studyDescGroupBox.SuspendLayout();
            this.panel1.SuspendLayout();
            this.notesTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.BackColor = System.Drawing.SystemColors.Control;
            this.statusStrip1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel2,
            this.toolStripStatusLabel3});
            this.statusStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.statusStrip1.Location = new System.Drawing.Point(0, 565);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Padding = new System.Windows.Forms.Padding(1, 0, 12, 0);
            this.statusStrip1.ShowItemToolTips = true;
            this.statusStrip1.Size = new System.Drawing.Size(645, 22);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.AutoSize = false;
            this.toolStripStatusLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(400, 17);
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
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(0, 22);
            this.toolStripStatusLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabel3
            // 
            this.toolStripStatusLabel3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripStatusLabel3.Margin = new System.Windows.Forms.Padding(0);
            this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            this.toolStripStatusLabel3.Size = new System.Drawing.Size(0, 22);
            this.toolStripStatusLabel3.ToolTipText = "Program Sponsor";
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
            this.mainTableLayoutPanel.Size = new System.Drawing.Size(645, 565);
            this.mainTableLayoutPanel.TabIndex = 2;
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
            this.btnsTableLayoutPanel.Location = new System.Drawing.Point(4, 516);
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
            this.getOptimizeButton.Margin = new System.Windows.Forms.Padding(2);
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
            this.closeButton.Margin = new System.Windows.Forms.Padding(2);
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
            this.defaultButton.Margin = new System.Windows.Forms.Padding(2);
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
            this.saveButton.Margin = new System.Windows.Forms.Padding(2);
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
            this.saveAsButton.Margin = new System.Windows.Forms.Padding(2);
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
            this.majorTableLayoutPanel.Location = new System.Drawing.Point(3, 3);
            this.majorTableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.majorTableLayoutPanel.Name = "majorTableLayoutPanel";
            this.majorTableLayoutPanel.RowCount = 1;
            this.majorTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.majorTableLayoutPanel.Size = new System.Drawing.Size(639, 422);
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
            this.leftTableLayoutPanel.Location = new System.Drawing.Point(3, 3);
            this.leftTableLayoutPanel.Name = "leftTableLayoutPanel";
            this.leftTableLayoutPanel.RowCount = 3;
            this.leftTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.leftTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 27F));
            this.leftTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.leftTableLayoutPanel.Size = new System.Drawing.Size(313, 416);
            this.leftTableLayoutPanel.TabIndex = 0;
            // 
            // parameterGroupBox
            // 
            this.parameterGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.parameterGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.parameterGroupBox.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.parameterGroupBox.Location = new System.Drawing.Point(0, 280);
            this.parameterGroupBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.parameterGroupBox.Name = "parameterGroupBox";
            this.parameterGroupBox.Size = new System.Drawing.Size(313, 136);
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
            this.columnsGroupBox.Size = new System.Drawing.Size(313, 165);
            this.columnsGroupBox.TabIndex = 1;
            this.columnsGroupBox.TabStop = false;
            this.columnsGroupBox.Text = "<<Column Assignments>>";
            // 
            // colPanel
            // 
            this.colPanel.AutoScroll = true;
            this.colPanel.BackColor = System.Drawing.Color.White;
            this.colPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.colPanel.Location = new System.Drawing.Point(3, 17);
            this.colPanel.Margin = new System.Windows.Forms.Padding(0);
            this.colPanel.Name = "colPanel";
            this.colPanel.Size = new System.Drawing.Size(307, 145);
            this.colPanel.TabIndex = 0;
            // 
            // advancedGroupBox
            // 
            this.advancedGroupBox.Controls.Add(this.adv1Panel);
            this.advancedGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.advancedGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.advancedGroupBox.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.advancedGroupBox.Location = new System.Drawing.Point(0, 168);
            this.advancedGroupBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.advancedGroupBox.Name = "advancedGroupBox";
            this.advancedGroupBox.Size = new System.Drawing.Size(313, 110);
            this.advancedGroupBox.TabIndex = 2;
            this.advancedGroupBox.TabStop = false;
            this.advancedGroupBox.Text = "<<Optimizer Assignments>>";
            // 
            // adv1Panel
            // 
            this.adv1Panel.AutoScroll = true;
            this.adv1Panel.BackColor = System.Drawing.Color.White;
            this.adv1Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.adv1Panel.Location = new System.Drawing.Point(3, 17);
            this.adv1Panel.Margin = new System.Windows.Forms.Padding(0);
            this.adv1Panel.Name = "adv1Panel";
            this.adv1Panel.Size = new System.Drawing.Size(307, 90);
            this.adv1Panel.TabIndex = 0;
            // 
            // rightTableLayoutPanel
            // 
            this.rightTableLayoutPanel.ColumnCount = 1;
            this.rightTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.rightTableLayoutPanel.Controls.Add(this.otherGroupBox, 0, 0);
            this.rightTableLayoutPanel.Controls.Add(this.studyDescGroupBox, 0, 1);
            this.rightTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rightTableLayoutPanel.Location = new System.Drawing.Point(322, 3);
            this.rightTableLayoutPanel.Name = "rightTableLayoutPanel";
            this.rightTableLayoutPanel.RowCount = 2;
            this.rightTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 70F));
            this.rightTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.rightTableLayoutPanel.Size = new System.Drawing.Size(314, 416);
            this.rightTableLayoutPanel.TabIndex = 1;
            // 
            // otherGroupBox
            // 
            this.otherGroupBox.Controls.Add(this.otherPanel);
            this.otherGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.otherGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.otherGroupBox.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.otherGroupBox.Location = new System.Drawing.Point(0, 0);
            this.otherGroupBox.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.otherGroupBox.Name = "otherGroupBox";
            this.otherGroupBox.Size = new System.Drawing.Size(314, 290);
            this.otherGroupBox.TabIndex = 5;
            this.otherGroupBox.TabStop = false;
            this.otherGroupBox.Text = "<<Other Assignments>>";
            // 
            // otherPanel
            // 
            this.otherPanel.AutoScroll = true;
            this.otherPanel.BackColor = System.Drawing.Color.White;
            this.otherPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.otherPanel.Location = new System.Drawing.Point(3, 17);
            this.otherPanel.Margin = new System.Windows.Forms.Padding(0);
            this.otherPanel.Name = "otherPanel";
            this.otherPanel.Size = new System.Drawing.Size(308, 270);
            this.otherPanel.TabIndex = 0;
            // 
            // studyDescGroupBox
            // 
            this.studyDescGroupBox.Controls.Add(this.studyDescPanel);
            this.studyDescGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.studyDescGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.studyDescGroupBox.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.studyDescGroupBox.Location = new System.Drawing.Point(0, 293);
            this.studyDescGroupBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.studyDescGroupBox.Name = "studyDescGroupBox";
            this.studyDescGroupBox.Size = new System.Drawing.Size(314, 123);
            this.studyDescGroupBox.TabIndex = 6;
            this.studyDescGroupBox.TabStop = false;
            this.studyDescGroupBox.Text = "<< Study Description >>";
            // 
            // studyDescPanel
            // 
            this.studyDescPanel.AutoScroll = true;
            this.studyDescPanel.BackColor = System.Drawing.Color.White;
            this.studyDescPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.studyDescPanel.Location = new System.Drawing.Point(3, 17);
            this.studyDescPanel.Margin = new System.Windows.Forms.Padding(0);
            this.studyDescPanel.Name = "studyDescPanel";
            this.studyDescPanel.Size = new System.Drawing.Size(308, 103);
            this.studyDescPanel.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.notesTableLayoutPanel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(4, 428);
            this.panel1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(637, 82);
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
            this.notesTableLayoutPanel.Controls.Add(this.lblDataFile, 0, 1);
            this.notesTableLayoutPanel.Controls.Add(this.lblUserNotes, 0, 0);
            this.notesTableLayoutPanel.Controls.Add(this.runBtn, 3, 1);
            this.notesTableLayoutPanel.Controls.Add(this.dataTBox, 1, 1);
            this.notesTableLayoutPanel.Controls.Add(this.outFileTBox, 1, 2);
            this.notesTableLayoutPanel.Controls.Add(this.outBrowseBtn, 2, 2);
            this.notesTableLayoutPanel.Controls.Add(this.dataFileShowBtn, 2, 1);
            this.notesTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.notesTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.notesTableLayoutPanel.Name = "notesTableLayoutPanel";
            this.notesTableLayoutPanel.RowCount = 3;
            this.notesTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.notesTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.notesTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.notesTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.notesTableLayoutPanel.Size = new System.Drawing.Size(635, 80);
            this.notesTableLayoutPanel.TabIndex = 2;
            // 
            // lblOutFile
            // 
            this.lblOutFile.AutoSize = true;
            this.lblOutFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblOutFile.Enabled = false;
            this.lblOutFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOutFile.ForeColor = System.Drawing.Color.White;
            this.lblOutFile.Location = new System.Drawing.Point(3, 52);
            this.lblOutFile.Name = "lblOutFile";
            this.lblOutFile.Size = new System.Drawing.Size(105, 28);
            this.lblOutFile.TabIndex = 13;
            this.lblOutFile.Text = "Out File Name:";
            this.lblOutFile.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblDataFile
            // 
            this.lblDataFile.AutoSize = true;
            this.lblDataFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDataFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDataFile.ForeColor = System.Drawing.Color.White;
            this.lblDataFile.Location = new System.Drawing.Point(3, 26);
            this.lblDataFile.Name = "lblDataFile";
            this.lblDataFile.Size = new System.Drawing.Size(105, 26);
            this.lblDataFile.TabIndex = 11;
            this.lblDataFile.Text = "Data File:";
            this.lblDataFile.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblUserNotes
            // 
            this.lblUserNotes.AutoSize = true;
            this.lblUserNotes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblUserNotes.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUserNotes.ForeColor = System.Drawing.Color.White;
            this.lblUserNotes.Location = new System.Drawing.Point(3, 0);
            this.lblUserNotes.Name = "lblUserNotes";
            this.lblUserNotes.Size = new System.Drawing.Size(105, 26);
            this.lblUserNotes.TabIndex = 1;
            this.lblUserNotes.Text = "User Notes:";
            this.lblUserNotes.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // runBtn
            // 
            this.runBtn.BackColor = System.Drawing.Color.Transparent;
            this.runBtn.BackgroundImage = BMDS20.Properties.Resources.button_smallBlue_search;
            this.runBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.runBtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.runBtn.Enabled = false;
            this.runBtn.FlatAppearance.BorderSize = 0;
            this.runBtn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DimGray;
            this.runBtn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.SkyBlue;
            this.runBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.runBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.runBtn.ForeColor = System.Drawing.SystemColors.WindowText;
            this.runBtn.Location = new System.Drawing.Point(510, 36);
            this.runBtn.Margin = new System.Windows.Forms.Padding(10, 10, 0, 3);
            this.runBtn.Name = "runBtn";
            this.notesTableLayoutPanel.SetRowSpan(this.runBtn, 2);
            this.runBtn.Size = new System.Drawing.Size(125, 41);
            this.runBtn.TabIndex = 6;
            this.runBtn.Text = "Run";
            this.runBtn.UseVisualStyleBackColor = false;
            this.runBtn.Click += new System.EventHandler(this.runBtn_Click);
            // 
            // dataTBox
            // 
            this.dataTBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataTBox.Location = new System.Drawing.Point(114, 29);
            this.dataTBox.Name = "dataTBox";
            this.dataTBox.ReadOnly = true;
            this.dataTBox.Size = new System.Drawing.Size(325, 21);
            this.dataTBox.TabIndex = 12;
            // 
            // outFileTBox
            // 
            this.outFileTBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.outFileTBox.Enabled = false;
            this.outFileTBox.Location = new System.Drawing.Point(114, 55);
            this.outFileTBox.Name = "outFileTBox";
            this.outFileTBox.Size = new System.Drawing.Size(325, 21);
            this.outFileTBox.TabIndex = 14;
            this.outFileTBox.Leave += new System.EventHandler(this.outFileTBox_Leave);
            // 
            // outBrowseBtn
            // 
            this.outBrowseBtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.outBrowseBtn.Enabled = false;
            this.outBrowseBtn.Location = new System.Drawing.Point(442, 53);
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
            this.dataFileShowBtn.Location = new System.Drawing.Point(442, 27);
            this.dataFileShowBtn.Margin = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.dataFileShowBtn.Name = "dataFileShowBtn";
            this.dataFileShowBtn.Size = new System.Drawing.Size(58, 25);
            this.dataFileShowBtn.TabIndex = 16;
            this.dataFileShowBtn.Tag = "Display data file content.";
            this.dataFileShowBtn.Text = "Show";
            this.dataFileShowBtn.UseVisualStyleBackColor = true;
            this.dataFileShowBtn.Click += new System.EventHandler(this.dataFileShowBtn_Click);
            // 
            // optionFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(645, 587);
            this.Controls.Add(this.mainTableLayoutPanel);
            this.Controls.Add(this.statusStrip1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "optionFrm";
            this.Text = "Options";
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
            this.studyDescGroupBox.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.notesTableLayoutPanel.ResumeLayout(false);
            this.notesTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Cache of defaults keyed by option code, filled once by areDefaultValuesToArray from the
        /// model's Standard list and then its Advanced list. Each entry carries a default value
        /// (dValue) and a default state (dState); a non-empty state makes the handlers disable that
        /// control.
        /// </summary>
        private Dictionary<String, CDatInfo> aDefaultValues = new Dictionary<String, CDatInfo>();
        /// <summary>
        /// "Adv" options shown in the optimizer grid. An option with no Selected value gets a text
        /// box. An option with Selected set and a DataType of exactly "String" gets a combo box.
        /// </summary>
        public Dictionary<String, System.Windows.Forms.Control> aAdv1Ctrl = new Dictionary<String, System.Windows.Forms.Control>();
        /// <summary>
        /// Value text boxes for "Adv" options whose Selected is set and whose DataType is not
        /// exactly "String". Each key is added here and to aAdv2CboCtrl in the same step, so code
        /// that walks these keys can index aAdv2CboCtrl with them.
        /// </summary>
        public Dictionary<String, System.Windows.Forms.Control> aAdv2Ctrl = new Dictionary<String, System.Windows.Forms.Control>();
        /// <summary>
        /// Option combo boxes paired by key with the text boxes in aAdv2Ctrl. Each one lists the
        /// selections of the first paired option met and starts on the option's Selected value.
        /// </summary>
        public Dictionary<String, System.Windows.Forms.Control> aAdv2CboCtrl = new Dictionary<String, System.Windows.Forms.Control>();
        /// <summary>
        /// Controls whose option key appears in the aDescExc list in InitVariables. They go to the
        /// study description grid instead of the column or other grids; for Exponential models this
        /// holds the MOD2 to MOD5 choices that RunWorkerCompleted reads.
        /// </summary>
        public Dictionary<String, System.Windows.Forms.Control> aDescCtrl = new Dictionary<String, System.Windows.Forms.Control>();

        /// <summary>
        /// Constructor with no caller or run parameters. It builds the fixed layout and points
        /// msSettingFile at Data\Untitled.opt under the home folder, but it does not itself create
        /// a model or the background worker.
        /// </summary>
        public optionFrm()
        {
            InitializeComponent();
            StringBuilder sbTemp = new StringBuilder("");

            sbTemp.Append("Data\\Untitled.opt");
            // The relative part is appended straight onto the home path, so the home path is
            // expected to end with a separator.
            msSettingFile = CMiscellaneous.getBMDS_HOME() + sbTemp.ToString();

            // Hooks the close prompt. optionForm_Closing asks to save changes and decrements the
            // child window count.
            this.Closing += new CancelEventHandler(optionForm_Closing);
            bInitialized = false;
        }
        
        /// <summary>
        /// Stores the parent form and the run parameters, then creates the model. If createModel
        /// returns null the constructor returns early, leaving the worker and the Closing handler
        /// unhooked. InitVariables then tries again to create the model from the model name and
        /// data file.
        /// </summary>
        public optionFrm(mainForm mForm, ref CRunParams rPar)
        {
            InitializeComponent();
            mParentForm = mForm;
            runParms = rPar;
            LastAct = eLastAct.none;

            bInitialized = false;
            // Create and run start without an option file, so later saves ask for a file name.
            // Edit and view open the file named in runParms.OptionFile.
            bNewFile = (runParms.doWhat == eToDo.create || runParms.doWhat == eToDo.run);
            // if running from main model screen, child window stay with on mainForm
            if (runParms.doWhat == eToDo.run && mParentForm != null) { MdiParent = mParentForm; }

            msSsnCaption = runParms.Caption;
            moModel = CMiscellaneous.createModel(runParms);
            // No model means no option variables to build from. The rest of the setup, including
            // the background worker, is skipped.
            if (moModel == null) { return; }

            if (!bNewFile) { msSettingFile = runParms.OptionFile; moModel.SettingFile = runParms.OptionFile; }
            // For an existing file opened for anything other than edit (view, for example) the
            // form becomes an MDI child. An edit window keeps no MDI parent here.
            if (!bNewFile && runParms.doWhat != eToDo.edit) { MdiParent = mParentForm; }

            // The worker must exist before runBtn_Click can start it. It is created only on this
            // constructor path.
            InitializeBackgroundWorker();
            this.Closing += new CancelEventHandler(optionForm_Closing);
        }

        /// <summary>
        /// Creates the worker and wires its two handlers. Progress reporting is not enabled, and
        /// cancellation support is switched on in runBtn_Click just before each start.
        /// </summary>
        private void InitializeBackgroundWorker()
        {
            backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(backgroundWorker1_DoWork);
            backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
        }

        /// <summary>
        /// Handles both start and cancel. Starting needs three things: the option values must pass
        /// saveAll2Xml, the out file name must pass validation, and only then does the worker
        /// start. Any message boxes come from those checks.
        /// </summary>
        private void runBtn_Click(object sender, EventArgs e)
        {
            // CancelAsync only raises CancellationPending. execute_Cmd checks that flag once,
            // before it begins, so a model run that has already begun goes on to the end.
            if (runBtn.Text == "Cancel") { backgroundWorker1.CancelAsync(); return; }

            // Despite its name, saveAll2Xml here only checks the model's option variables and
            // reports problems in message boxes. No file is written by this call.
            if (saveAll2Xml())
            {
                // Errors come back as flags, and the failure text goes into errSWLog so it can be
                // shown below when the name is rejected.
                eErrors Err = CMiscellaneous.validateFilename(moModel.OutFile, errSWLog, eFileTypes.outFile, RegError.no);
                if (CMiscellaneous.checkEvalFileResult(Err))
                {
                    // The result is a flag set, so the length flag is tested with a bit mask. A
                    // name the check accepts can still carry bmdsLenOver_Err, and in that case the
                    // model switches to its short-name form before the run.
                    if ((Err & eErrors.bmdsLenOver_Err) == eErrors.bmdsLenOver_Err)
                    {
                        moModel.doShortName();
                    }
                }
                else
                {
                    // A rejected name shows the logged text only when something was logged. Either
                    // way the run does not start.
                    if (!String.IsNullOrEmpty(errSWLog.StrWriter.ToString()))
                    {
                        MessageBox.Show(errSWLog.StrWriter.ToString(), "Unexpected Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    return;
                }

                // Close is blocked during the run by disabling both the Close button and the
                // window's control box. RunWorkerCompleted turns both back on.
                Cursor.Current = Cursors.WaitCursor;

                errSWLog.clearFields();
                closeButton.Enabled = false;
                ControlBox = false;

                runBtn.Text = "Cancel";
                backgroundWorker1.WorkerSupportsCancellation = true;
                // The work runs in backgroundWorker1_DoWork on a pool thread. RunWorkerCompleted
                // is raised afterwards on the thread that started it.
                backgroundWorker1.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Runs after the worker ends. It reports exceptions, shows results for finished runs
        /// (nothing for cancelled ones), and always restores the Close button, control box and Run
        /// caption at the end.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Cursor.Current = Cursors.Default;

            // e.Error is set when DoWork threw. ToxicoDiffusion gets its own message because its
            // run goes through RScripting rather than the model executable.
            if (e.Error != null)
            {
                if (moModel.ModelName.Contains("ToxicoDiffusion"))
                {
                    MessageBox.Show("Problem encountered instantiating \"ToxicoDiffusion\".\n\nError connecting to R.\nPlease make sure you have correctly installed R version 2.10.1 or later.");
                }
                else
                {
                    MessageBox.Show(String.Format("Problem encountered processing {0}\n", moModel.ModelName));
                }
            }
            else if (!e.Cancelled)
            {
                // SError holds either the script's error output or the caught exception message,
                // both set in execute_Cmd. A non-empty SError is reported; otherwise the model
                // shows its own result files.
                if (moModel.ModelName.Contains("ToxicoDiffusion"))
                {
                    if (!String.IsNullOrEmpty(((CToxicoDiffusion)moModel).SError))
                    {
                        MessageBox.Show(((CToxicoDiffusion)moModel).SError, "Problem Encountered", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        ((CToxicoDiffusion)moModel).showFiles(MdiParent);
                    }
                }
                else if (moModel.ModelName.Contains("Exponential"))
                {
                    // When the model ran under a short name, all short-name files are copied back
                    // and IsBMDSFiles is set. Otherwise only the oo2 output file is copied from
                    // its short name to the long one.
                    if (moModel.isShortName())
                    {
                        moModel.copyAllShort();
                        moModel.IsBMDSFiles = true;
                    }
                    else
                    {
                        moModel.copyShort2Long(eFileTypes.oo2File);
                    }

                    // graph files - tempPath where ShortName cp-ed to or Rec Path in case of changing model types(Abnordal exit)
                    String sEMFPath = System.IO.Path.GetTempPath();
                    // Graph files are looked for in the system temp folder unless a temporary path
                    // is configured. The literal setting value "empty" counts as not configured.
                    if (Settings.Default.sTemporaryPath != "empty" && !String.IsNullOrEmpty(Settings.Default.sTemporaryPath))
                    {
                        sEMFPath = Settings.Default.sTemporaryPath;
                    }
                    Char[] aSlash = { '\\' };
                    StringBuilder sbEMF = new StringBuilder();
                    StringBuilder sbPLT = new StringBuilder();

                    // One row per model 2 to 5 with three columns: the tag ("M2" to "M5"), the EMF
                    // graph path and the PLT path. Unfilled rows stay null.
                    String[,] aPrintFiles = new String[4, 3];
                    int iSetCount = 0;

                    // m runs 2 to 5 and reads the MOD2 to MOD5 description controls built in
                    // InitVariables, cast to check boxes. Only checked models are gathered.
                    for (int m = 2; m < 6; m++)
                    {
                        if (((optChkBox)(aDescCtrl["MOD" + m.ToString()])).Checked)
                        {
                            sbEMF.Remove(0, sbEMF.Length);
                            // Builds the graph path from the out file's base name. With out file
                            // C:\out\run.out and m = 3 the EMF name is M3run.emf in the temp
                            // folder. The PLT name on the next line is C:\out\M3run.plt before
                            // convBS2Slash is applied.
                            sbEMF.Append(CMiscellaneous.convBS2Slash(sEMFPath + "\\" + "M" + m.ToString() + System.IO.Path.GetFileNameWithoutExtension(moModel.OutFile) + ".emf", aSlash));

                            sbPLT.Remove(0, sbPLT.Length);
                            sbPLT.Append(CMiscellaneous.convBS2Slash(System.IO.Path.GetDirectoryName(moModel.OutFile) + "\\" + System.IO.Path.GetFileNameWithoutExtension(sbEMF.ToString()) + ".plt", aSlash));

                            // A row is filled only when both graph files exist.
                            if (System.IO.File.Exists(sbEMF.ToString()) && System.IO.File.Exists(sbPLT.ToString()))
                            {
                                aPrintFiles[iSetCount, 0] = Char.ToString('M') + m.ToString();
                                aPrintFiles[iSetCount, 1] = sbEMF.ToString();
                                aPrintFiles[iSetCount, 2] = sbPLT.ToString();
                            }
                            // iSetCount advances for every checked model, even one whose files are
                            // missing, so a checked model without files leaves its row null and
                            // the next model lands in the row after it.
                            iSetCount++;
                        }
                    }

                    // The array always has four rows, so the first row's EMF path decides whether
                    // the summary graph window opens.
                    if (aPrintFiles.GetLength(0) > 0 && aPrintFiles[0, 1] != null)
                    {
                        sumryGraphForm DispGraphForm = new sumryGraphForm(" Summary Graphs->" + System.IO.Path.GetFileName(Text) + " [Datafile: " + moModel.DataFile + "]");
                        
                        DispGraphForm.MdiParent = mParentForm;
                        
                        if (DispGraphForm.InitVariables(aPrintFiles))
                        {
                            DispGraphForm.Show();
                        }
                    }

                    // The out file is shown in a text window whenever it exists, whether or not
                    // any graph window opened.
                    if (System.IO.File.Exists(moModel.OutFile))
                    {
                        TextIOForm TIOTxtForm = new TextIOForm(moModel.OutFile);
                        
                        TIOTxtForm.MdiParent = mParentForm;
                        
                        TIOTxtForm.Text = moModel.OutFile;
                        if (TIOTxtForm.InitVariables(false))
                        {
                            TIOTxtForm.Show();
                        }
                    }
                }
            }

            // Runs after every outcome (error, cancel or success) so the form can be closed and
            // run again.
            closeButton.Enabled = true;
            ControlBox = true;
            runBtn.Text = "Run";
        }

        /// <summary>
        /// Runs on a pool thread. execute_Cmd's return value is stored in e.Result.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            e.Result = execute_Cmd(worker, e);
        }

        /// <summary>
        /// Does the long-running work. ToxicoDiffusion runs a script; other models are saved if
        /// needed, then go through d-file creation, execution and plotting. Forms are created
        /// inside Invoke because WinForms controls belong to the UI thread. It returns 0, or -1
        /// when the ToxicoDiffusion script fails.
        /// </summary>
        private Int64 execute_Cmd(BackgroundWorker w, DoWorkEventArgs e)
        {
            Int64 result = 0;
            // Passed by reference to executeModel, which may create it when a failure is recorded.
            ErrorLogStringWriter errSWBGWLog = null; // is to record errors -- initialized by faliure

            // the code that actually does the long runnning operation
            if (w.CancellationPending)
            {
                // Setting e.Cancel is what makes RunWorkerCompleted see e.Cancelled as true and
                // skip the result windows.
                e.Cancel = true;
            }
            else if (moModel.ModelName.Contains("ToxicoDiffusion"))
            {
                try
                {
                    // executeScript returns false on failure. The script's error output is stored
                    // in SError and then thrown, so every failure is handled by the catch below.
                    RScripting rs = new RScripting(moModel);
                    if (!rs.executeScript())
                    {
                        ((CToxicoDiffusion)moModel).SError = rs.StdError;
                        throw new Exception( rs.StdError );
                    }
                }
                catch (Exception eLog)
                {
                    // Writes the message and stack trace to the form's log, and keeps a script
                    // error already in SError rather than replacing it with the exception message.
                    errSWLog.ProcessCount = 1;
                    errSWLog.WriteString(String.Format("Error Message:\n{0}\n\nError Trace:\n{1}\n",
                                                        eLog.Message, eLog.StackTrace));
                    if (String.IsNullOrEmpty(((CToxicoDiffusion)moModel).SError))
                    {
                        ((CToxicoDiffusion)moModel).SError = eLog.Message;
                    }
                    // -1 marks the ToxicoDiffusion failure. RunWorkerCompleted uses SError, not
                    // this number, to report it.
                    result = -1;
                }
            }
            else if (moModel.dataMap.Count > 0 || saveAllDGV2Xml(moModel.FileOpt))
            {
                // The || above short-circuits, so the option file is saved to moModel.FileOpt only
                // when dataMap is empty. That just-saved file then becomes the model's setting
                // file.
                if (moModel.dataMap.Count == 0) { moModel.SettingFile = moModel.FileOpt; }
                // Each stage (d-file creation, execution, plotting) runs only if the one before it
                // returned true.
                if (moModel.DoDFile())
                {
                    if (CMiscellaneous.executeModel(moModel, ref errSWBGWLog))
                    {
                        if (CMiscellaneous.plotModel(moModel, null))
                        {

                            // && is evaluated left to right, so createEmf runs only after the plot
                            // file was made and the out file exists. The combined graph and out
                            // window is shown only when the graph file also exists.
                            if (CMiscellaneous.createEmfPlotfile(moModel) && System.IO.File.Exists(moModel.OutFile) &&
                                CMiscellaneous.createEmf(moModel) && System.IO.File.Exists(moModel.GraphFile) 
                                && System.IO.File.Exists(moModel.OutFile))
                            {
                                // if both emf & out files are missing(which is from model 3 plot failure) then no longer display!
                                Invoke((MethodInvoker)delegate { CMiscellaneous.showGraphOutForm(moModel, mParentForm); });
                            }
                        }
                        else if (System.IO.File.Exists(moModel.OutFile))
                        {
                            // When plotting fails but the out file exists, only the text window is
                            // shown. Its MDI parent is this form's parent rather than mParentForm.
                            Invoke((MethodInvoker)delegate
                            {
                                TextIOForm TIOForm = new TextIOForm(moModel.OutFile);
                                if (TIOForm.InitVariables(false))
                                {
                                    TIOForm.MdiParent = MdiParent;
                                    TIOForm.Show();
                                }
                            });
                        }

                    }
                }
            }
            // Stays 0 on every path except the ToxicoDiffusion failure.
            return result;
        }

        /// <summary>
        /// Makes Enter act like Tab unless the form has an AcceptButton or the focused control is a
        /// multiline text box.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // AcceptButton being null is checked first, so a form with a default button keeps the
            // normal Enter behaviour.
            if (keyData == Keys.Return && AcceptButton == null)
            {
                TextBoxBase tb = ActiveControl as TextBoxBase;
                // A null tb means the focused control is not a text box, and Enter still moves
                // focus in that case.
                if (tb == null || !tb.Multiline) // allow newlines in multiline fields
                {
                    // Arguments are forward, tab stops only, nested controls and wrap around.
                    // Returning true consumes the key so no beep or default action follows.
                    SelectNextControl(ActiveControl, true, true, true, true);
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Builds the whole editable view from the model and returns false when no model can be
        /// made or the model's own InitVariables fails. The order of steps matters: the log and
        /// error provider are created first, then the model; controls are created and routed into
        /// dictionaries, grids are built from those dictionaries, enable rules and remembered
        /// columns are applied, and finally defaults or states are set.
        /// </summary>
        public override bool InitVariables(bool bOpen)
        {
            // The help text for the two small buttons is kept in their Tag strings.
            ToolTip toolTip1 = new ToolTip();
            toolTip1.AutoPopDelay = 2000;
            toolTip1.SetToolTip(outBrowseBtn, outBrowseBtn.Tag.ToString());
            toolTip1.SetToolTip(dataFileShowBtn, dataFileShowBtn.Tag.ToString());

            // These must exist before any run or validation: runBtn_Click and execute_Cmd write to
            // errSWLog, and components is what Dispose releases.
            errSWLog = new ErrorLogStringWriter();
            components = new System.ComponentModel.Container();
            errorProvider1 = new System.Windows.Forms.ErrorProvider(components);

            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            // 
            // errorProvider1
            // 
            this.errorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.AlwaysBlink;
            // BeginInit and EndInit around this block let the provider take its settings as one
            // batch.
            this.errorProvider1.ContainerControl = this;
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();

            // ToolStripStatusLabel is now defined in mainform
            mMainTStripStatusLabel = (ToolStripStatusLabel)mParentForm.statusStrip1.Items["leftToolStripStatusLabel"];
            // Expects the parent's status strip to have items named leftToolStripStatusLabel and
            // toolStripProgressBar. The marquee bar is shown while the controls are built and
            // hidden again at the end or on the no-model return.
            ToolStripProgressBar toolStripProgressBar = (ToolStripProgressBar)mParentForm.statusStrip1.Items["toolStripProgressBar"];
            toolStripProgressBar.Style = ProgressBarStyle.Marquee;
            toolStripProgressBar.Enabled = true;
            toolStripProgressBar.Visible = true;
            // The child count goes up here and down when the form closes.
            mainForm.miMdiKidCount++;
            
            Boolean bResult = false;

            toolStripStatusLabel1.Text = "";
            // Examples: create with caption "Study" gives "Study->New" and with an empty caption
            // just "New". Edit or view with caption "S" and option file C:\a.opt gives
            // "S->C:\a.opt", or "S->New" when there is no option file.
            switch (runParms.doWhat)
            {
                case eToDo.create:
                    Text = msSsnCaption + (String.IsNullOrEmpty(msSsnCaption) ? "" : "->") + "New";
                    break;
                case eToDo.edit:
                case eToDo.view:
                    Text = runParms.Caption + (String.IsNullOrEmpty(runParms.Caption) ? "" : "->") +
                        (!String.IsNullOrEmpty(runParms.OptionFile) ? runParms.OptionFile : "New");
                    break;
                case eToDo.run:
                    Text = "New";
                    break;
            }

            int i;
            int j;
            StringBuilder sbExport = new StringBuilder();
            StringBuilder sbTmp = new StringBuilder();

            // sbExport starts as the data file name with ".dax" swapped for ".out". The
            // Exponential ADVD branch clears it before reusing it.
            if (runParms.daxExist())
            {
                sbExport.Append(DataFile);
                sbExport.Replace(".dax", ".out");
            }

            // Second attempt at making the model when the constructor's attempt returned null,
            // this time from the model name, data file and option file.
            if (moModel == null && !String.IsNullOrEmpty(runParms.ModelName) && !String.IsNullOrEmpty(runParms.DaxFile))
            {
                // A new file with no option file falls back to SysData\Setting.xml under the home
                // folder as its starting settings.
                if (bNewFile && String.IsNullOrEmpty(runParms.OptionFile))
                {
                    runParms.OptionFile = CMiscellaneous.getBMDS_HOME() + "SysData\\Setting.xml";
                }
                moModel = CMiscellaneous.createModel(runParms.ModelName, runParms.DaxFile, runParms.OptionFile);
            }

            // No model could be made (an unknown data file or starting option file). The progress
            // bar is hidden and the caller gets false.
            if (moModel == null) // check unknown dax file or initial opt file
            {
                toolStripProgressBar.Visible = false;
                toolStripProgressBar.Enabled = false;
                return false;
            }

            // The group name must be set before the model's InitVariables, and later checks read
            // it (Nested_Dichotomous, Continuous).
            moModel.GroupName = runParms.ModelGroup;
            // When the model fails to load, the method returns at once with none of the controls
            // built.
            bResult = moModel.InitVariables(null);

            if (!bResult) {return bResult;}

            if (moModel.ModelName.Contains("ToxicoDiffusion"))
            {
                lblUserNotes.Text = "Study Name";
            }

            // Exponential models keep their paired parameters on a tab control, one page per model
            // 2 to 5. Other models get a single paired grid in adv2TableLayoutPanel. Both go into
            // parameterGroupBox.
            if (moModel.ModelName.Contains("Exponential"))
            {
                studyDescGroupBox.Text = "<<Model Selection>>";
                InitializeOtherComponent();
                tabCtrl.Visible = false;
                // The tab control is added hidden. Its grids are filled later in this method.
                parameterGroupBox.Controls.Add(tabCtrl);
            }
            else
            {
                
                // The panel scrolls under a 20-pixel caption row. The grid added to it later is as
                // tall as its row count needs.
                adv2panel = new System.Windows.Forms.Panel();
                adv2panel.AutoScroll = true;
                adv2panel.BackColor = System.Drawing.Color.White;
                adv2panel.Dock = System.Windows.Forms.DockStyle.Fill;
                adv2panel.Location = new System.Drawing.Point(0, 20);
                adv2panel.Margin = new System.Windows.Forms.Padding(0);
                adv2panel.Name = "adv2panel";
                adv2panel.Size = new System.Drawing.Size(296, 105);
                adv2panel.TabIndex = 0;

                adv2TableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
                adv2TableLayoutPanel.BackColor = System.Drawing.SystemColors.ButtonFace;
                adv2TableLayoutPanel.ColumnCount = 1;
                adv2TableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
                adv2TableLayoutPanel.Controls.Add(adv2panel, 0, 1);
                adv2TableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
                adv2TableLayoutPanel.Location = new System.Drawing.Point(3, 17);
                adv2TableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
                adv2TableLayoutPanel.Name = "adv2TableLayoutPanel";
                adv2TableLayoutPanel.RowCount = 2;
                adv2TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
                adv2TableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
                adv2TableLayoutPanel.Size = new System.Drawing.Size(296, 125);
                adv2TableLayoutPanel.TabIndex = 0;

                parameterGroupBox.Controls.Add(adv2TableLayoutPanel);
            }

            if (bResult)
            {
                // The status bar shows the model's ToString text.
                toolStripStatusLabel1.Text = moModel.ToString();

                int iColCtrlKeysCount = 0;
                // This count is used for the DGRPS option, for the DGRPS default in
                // defaultButton_Click, and for the recount near the end of this method.
                nDoseGroups = moModel.calculateDoseGroups();
                int iOtherCtrlSkip = 0;

                // For this group the counter is set from the dose group count; later code reuses
                // the same variable as a loop counter for tab rows.
                if (moModel.GroupName == "Nested_Dichotomous")
                {
                    iOtherCtrlSkip = nDoseGroups + 5;
                }
                // The DGRPS option is overwritten with the counted dose groups whatever value it
                // was loaded with.
                if (moModel.optionVars.ContainsKey("DGRPS"))
                {
                    moModel.optionVars["DGRPS"].Value = nDoseGroups.ToString();
                }

                String[] aSelections = null;
                String[] aOpts = null;

                optCboBox cboDynamic = null;
                optChkBox chkDynamic = null;
                optTxtBox txtDynamic = null;

                // Option keys listed here go to the study description grid instead of the column
                // or other grids. Five slots are allowed; unused slots stay "". ToxicoDiffusion
                // uses four (CHNA, EXTY, SPEC, GEND) and Exponential five (MOD2 to MOD5, GRPD).
                String[] aDescExc = new String[5];
                for (int k = 0; k < 5; k++) { aDescExc[k] = ""; }
                if (moModel.ModelName.Contains("ToxicoDiffusion"))
                {
                    aDescExc[0] = "CHNA";
                    aDescExc[1] = "EXTY";
                    aDescExc[2] = "SPEC";
                    aDescExc[3] = "GEND";
                }
                if (moModel.ModelName.Contains("Exponential"))
                {
                    aDescExc[0] = "MOD2";
                    aDescExc[1] = "MOD3";
                    aDescExc[2] = "MOD4";
                    aDescExc[3] = "MOD5";
                    aDescExc[4] = "GRPD";
                }

                // Each visible option creates one control, or two for a paired "Adv" option, and
                // routes it by Location. Locations other than Col, Std and Adv create nothing.
                // Controls are stored under the option's Name while the routing test uses the
                // dictionary key, and later code indexes optionVars by the stored key, so the two
                // are expected to match.
                foreach (String opt in moModel.optionVars.Keys)
                {
                    // Any State containing "Invisible" hides the option: it gets no control and
                    // takes no part in defaults or the grids.
                    if (moModel.optionVars[opt].State.Contains("Invisible"))
                    {
                        continue; // skip invisible itmes
                    }

                    cboDynamic = null;
                    chkDynamic = null;
                    txtDynamic = null;

                    // Dictionary.Add throws on a duplicate key, so two visible options with the
                    // same Name would stop the build at this point.
                    switch (moModel.optionVars[opt].Location)
                    {
                        case "Col":
                            // A "Col" option's combo box lists every column header of the data.
                            // The value passed to its constructor is kept only if it matches one
                            // of those headers, otherwise "" is passed.
                            cboDynamic = new optCboBox(moModel.optionVars[opt].Name,
                                (Array.IndexOf(moModel.m_aColHeaders, moModel.optionVars[opt].Value) > -1 ?
                                moModel.optionVars[opt].Value : ""),
                            moModel.optionVars[opt].Selected, moModel.optionVars[opt].Caption,
                            moModel.optionVars[opt].DataType, moModel.optionVars[opt].State, this);

                            for (i = 0; i < moModel.m_aColHeaders.GetLength(0); i++)
                            {
                                cboDynamic.Items.Add(moModel.m_aColHeaders[i]);
                            }

                            // The option's stored value is assigned to Text after the header list
                            // is filled, whether or not it matched a header.
                            cboDynamic.Text = moModel.optionVars[opt].Value;

                            // A column option whose key is in aDescExc goes to the description
                            // grid; the rest become column assignments.
                            if (Array.IndexOf(aDescExc, opt) > -1)
                            {
                                aDescCtrl.Add(moModel.optionVars[opt].Name, cboDynamic);
                            }
                            else { aColCtrl.Add(moModel.optionVars[opt].Name, cboDynamic); }
                            break;
                        // A "Std" option becomes a check box when its type contains Boolean. When
                        // its type contains String it becomes a combo box if it has selection
                        // options and a text box if not. Any other type becomes a text box.
                        case "Std":
                            if (moModel.optionVars[opt].DataType.Contains("Boolean"))
                            {
                                chkDynamic = new optChkBox(moModel.optionVars[opt].Name, moModel.optionVars[opt].Value,
                                    moModel.optionVars[opt].Selected, moModel.optionVars[opt].Caption,
                                    moModel.optionVars[opt].DataType, moModel.optionVars[opt].State, this);

                                if (Array.IndexOf(aDescExc, opt) > -1)
                                {
                                    aDescCtrl.Add(moModel.optionVars[opt].Name, chkDynamic);
                                }
                                else { aOtherCtrl.Add(moModel.optionVars[opt].Name, chkDynamic); }
                            }
                            else if (moModel.optionVars[opt].DataType.Contains("String"))
                            {
                                // SelectOpt is copied first so the test below is on a string
                                // rather than on a possible null.
                                sbTmp.Remove(0, sbTmp.Length);
                                sbTmp.Append(moModel.optionVars[opt].SelectOpt);
                                if (!String.IsNullOrEmpty(sbTmp.ToString()))
                                {
                                    // For Exponential the ADVD list is taken from SelectOpt with
                                    // every "Automatic:" removed and then split on ':'. For
                                    // example "Automatic:A:B" becomes "A:B" and then the two items
                                    // A and B.
                                    if (opt.Contains("ADVD") && moModel.ModelName.Contains("Exponential"))
                                    {
                                        sbExport.Remove(0, sbExport.Length);
                                        sbExport.Append(sbTmp.ToString().Replace("Automatic:", ""));
                                        aOpts = sbExport.ToString().Split(new Char[] { ':' });
                                    }
                                    else
                                    {
                                        aOpts = moModel.optionVars[opt].createOptSelections();
                                    }

                                    cboDynamic = new optCboBox(moModel.optionVars[opt].Name, moModel.optionVars[opt].Value,
                                    moModel.optionVars[opt].Selected, moModel.optionVars[opt].Caption,
                                    moModel.optionVars[opt].DataType, moModel.optionVars[opt].State, this);


                                    for (j = 0; j < aOpts.GetLength(0); j++)
                                    {
                                        // Drops the "Extra" choice from BMRT for Continuous-group
                                        // models except Hill. Every other option keeps its full
                                        // list.
                                        if (!(opt == "BMRT" && aOpts[j] == "Extra" && moModel.GroupName == "Continuous" && moModel.ModelName != "Hill"))
                                        {
                                            cboDynamic.Items.Add(aOpts[j]);
                                        }
                                    }
                                    cboDynamic.Text = moModel.optionVars[opt].Value;

                                    if (Array.IndexOf(aDescExc, opt) > -1)
                                    {
                                        aDescCtrl.Add(moModel.optionVars[opt].Name, cboDynamic);
                                    }
                                    else { aOtherCtrl.Add(moModel.optionVars[opt].Name, cboDynamic); }
                                }
                                else
                                {
                                    // A String option with no selection list is entered as free
                                    // text.
                                    txtDynamic = new optTxtBox(moModel.optionVars[opt].Name, moModel.optionVars[opt].Value,
                                    moModel.optionVars[opt].Selected, moModel.optionVars[opt].Caption,
                                    moModel.optionVars[opt].DataType, moModel.optionVars[opt].State, this);

                                    if (Array.IndexOf(aDescExc, opt) > -1)
                                    {
                                        aDescCtrl.Add(moModel.optionVars[opt].Name, txtDynamic);
                                    }
                                    else { aOtherCtrl.Add(moModel.optionVars[opt].Name, txtDynamic); }
                                }
                            }
                            else
                            {
                                // Non-Boolean, non-String "Std" options (numbers, for example) are
                                // entered as free text.
                                txtDynamic = new optTxtBox(moModel.optionVars[opt].Name, moModel.optionVars[opt].Value,
                                moModel.optionVars[opt].Selected, moModel.optionVars[opt].Caption,
                                moModel.optionVars[opt].DataType, moModel.optionVars[opt].State, this);

                                if (Array.IndexOf(aDescExc, opt) > -1)
                                {
                                    aDescCtrl.Add(moModel.optionVars[opt].Name, txtDynamic);
                                }
                                else { aOtherCtrl.Add(moModel.optionVars[opt].Name, txtDynamic); }
                            }
                            break;
                        case "Adv":
                            // An "Adv" option takes one of three routes. With no Selected value it
                            // gets a text box in aAdv1Ctrl. With Selected set and DataType exactly
                            // "String" it gets a combo box in aAdv1Ctrl. Otherwise it gets a combo
                            // box plus a text box, stored under the same key in aAdv2CboCtrl and
                            // aAdv2Ctrl.
                            if (String.IsNullOrEmpty(moModel.optionVars[opt].Selected) || moModel.optionVars[opt].DataType == "String")
                            {
                                if (String.IsNullOrEmpty(moModel.optionVars[opt].Selected))
                                {
                                    txtDynamic = new optTxtBox(moModel.optionVars[opt].Name, moModel.optionVars[opt].Value,
                                    moModel.optionVars[opt].Selected, moModel.optionVars[opt].Caption,
                                    moModel.optionVars[opt].DataType, moModel.optionVars[opt].State, this);
                                    aAdv1Ctrl.Add(moModel.optionVars[opt].Name, txtDynamic);
                                }
                                else
                                {
                                    aOpts = moModel.optionVars[opt].createOptSelections();
                                    cboDynamic = new optCboBox(moModel.optionVars[opt].Name, moModel.optionVars[opt].Value,
                                        moModel.optionVars[opt].Selected, moModel.optionVars[opt].Caption,
                                        moModel.optionVars[opt].DataType, moModel.optionVars[opt].State, this);

                                    for (int k = 0; k < aOpts.GetLength(0); k++)
                                    {
                                        cboDynamic.Items.Add(aOpts[k]);
                                    }

                                    cboDynamic.Text = moModel.optionVars[opt].Value;
                                    aAdv1Ctrl.Add(moModel.optionVars[opt].Name, cboDynamic);
                                }
                            }
                            else
                            {
                                // The selection list is built from the first paired option only
                                // and then reused, so every paired combo box offers the same
                                // choices.
                                if (aSelections == null || aSelections.GetLength(0) == 0)
                                {
                                    aSelections = moModel.optionVars[opt].createOptSelections();
                                }
                                // The option's Value is copied before the combo box is built (its
                                // value argument is Selected) and written back before the text box
                                // is built. The text box therefore starts from the Value held
                                // before the combo box existed.
                                sbTmp.Remove(0, sbTmp.Length);
                                sbTmp.Append(moModel.optionVars[opt].Value);

                                cboDynamic = new optCboBox(moModel.optionVars[opt].Name,
                                        moModel.optionVars[opt].Selected, moModel.optionVars[opt].Selected,
                                        moModel.optionVars[opt].Caption,
                                        moModel.optionVars[opt].DataType, moModel.optionVars[opt].State, this);

                                for (int k = 0; k < aSelections.GetLength(0); k++)
                                {
                                    cboDynamic.Items.Add(aSelections[k]);
                                }

                                cboDynamic.Text = moModel.optionVars[opt].Selected;
                                aAdv2CboCtrl.Add(moModel.optionVars[opt].Name, cboDynamic);

                                // Restoring Value here keeps the option and its value text box in
                                // step.
                                moModel.optionVars[opt].Value = sbTmp.ToString();
                                txtDynamic = new optTxtBox(moModel.optionVars[opt].Name, moModel.optionVars[opt].Value,
                                moModel.optionVars[opt].Selected, moModel.optionVars[opt].Caption,
                                moModel.optionVars[opt].DataType, moModel.optionVars[opt].State, this);
                                aAdv2Ctrl.Add(moModel.optionVars[opt].Name, txtDynamic);
                            }
                            break;
                    }
                }// foreach ... create visible ctrers...

                //Column tablelayout grid
                colGridTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
                
                //Suspend all panels' layouts before executing operations
                columnsGroupBox.SuspendLayout();
                colPanel.SuspendLayout();
                colGridTableLayoutPanel.SuspendLayout();

                colGridTableLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
                colGridTableLayoutPanel.BackColor = System.Drawing.Color.White;
                colGridTableLayoutPanel.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
                colGridTableLayoutPanel.ColumnCount = 2;
                colGridTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 65F));
                colGridTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
                colGridTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
                colGridTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
                colGridTableLayoutPanel.Name = "colGridTableLayoutPanel";
                // One 26-pixel row per column control and two columns (65 and 35 percent), label
                // then combo box.
                colGridTableLayoutPanel.RowCount = aColCtrl.Count;
                for (i = 0; i < aColCtrl.Count; i++)
                {
                    colGridTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
                }
                // Height = rows × 26 plus one pixel for each of the rows + 1 single border lines.
                // For example, 4 rows give 104 + 5 = 109 pixels, so the panel only scrolls when
                // the grid is taller than the group box.
                colGridTableLayoutPanel.Size = new System.Drawing.Size(colPanel.Size.Width, ((colGridTableLayoutPanel.RowCount * 26) + (colGridTableLayoutPanel.RowCount + 1)));

                // The column assignment record is created only when there are column controls; the
                // loop below, the only place that fills it here, runs only in that case.
                if (aColCtrl.Count > 0) { colAss = new CcolAssignment(); }
                i = 0;
                foreach (String sKey in aColCtrl.Keys)
                {
                    System.Windows.Forms.Label currentLbl = new System.Windows.Forms.Label();
                    currentLbl.ForeColor = System.Drawing.Color.Black;
                    currentLbl.Dock = System.Windows.Forms.DockStyle.Fill;
                    currentLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                    // The caption for each row is read from the control's AccessibleDescription.
                    // The grid builders below take their captions the same way.
                    currentLbl.Text = aColCtrl[sKey].AccessibleDescription;

                    colGridTableLayoutPanel.Controls.Add(currentLbl, 0, i);
                    colGridTableLayoutPanel.Controls.Add(aColCtrl[sKey], 1, i);
                    
                    aColCtrl[sKey].Enabled = !bReadOnly;
                    // Records the starting column name for each key. The description grid is
                    // handled the same way further on, except that this record is only kept for
                    // columns.
                    colAss.addColAss(sKey, aColCtrl[sKey].Text);
                    i++;
                }

                colGridTableLayoutPanel.TabIndex = 0;
                colPanel.Controls.Add(colGridTableLayoutPanel);

                colGridTableLayoutPanel.ResumeLayout(false);
                colGridTableLayoutPanel.PerformLayout();
                colPanel.ResumeLayout(false);
                colPanel.PerformLayout();
                columnsGroupBox.ResumeLayout(false);
                columnsGroupBox.PerformLayout();

                //Advance Panel(1) grid
                adv1GridTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();

                //Suspend all panels' layouts before executing operations
                adv1Panel.SuspendLayout();
                adv1GridTableLayoutPanel.SuspendLayout();

                adv1GridTableLayoutPanel.Anchor =  ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
                adv1GridTableLayoutPanel.BackColor = System.Drawing.Color.White;
                adv1GridTableLayoutPanel.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
                adv1GridTableLayoutPanel.ColumnCount = 2;
                adv1GridTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 65F));
                adv1GridTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
                adv1GridTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
                adv1GridTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
                adv1GridTableLayoutPanel.Name = "adv1GridTableLayoutPanel";
                adv1GridTableLayoutPanel.RowCount = aAdv1Ctrl.Count;
                for (i = 0; i < aAdv1Ctrl.Count; i++)
                {
                    adv1GridTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
                }
                // Same height rule as the column grid: rows × 26 + rows + 1. For example, 3 rows
                // give 78 + 4 = 82 pixels.
                adv1GridTableLayoutPanel.Size = new System.Drawing.Size(adv1Panel.Size.Width, ((adv1GridTableLayoutPanel.RowCount * 26) + (adv1GridTableLayoutPanel.RowCount + 1)));
                
                i = 0;
                foreach (String sKey in aAdv1Ctrl.Keys)
                {
                    System.Windows.Forms.Label currentLbl = new System.Windows.Forms.Label();
                    currentLbl.ForeColor = System.Drawing.Color.Black;
                    currentLbl.Dock = System.Windows.Forms.DockStyle.Fill;
                    currentLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                    currentLbl.Text = aAdv1Ctrl[sKey].AccessibleDescription;

                    adv1GridTableLayoutPanel.Controls.Add(currentLbl, 0, i);
                    adv1GridTableLayoutPanel.Controls.Add(aAdv1Ctrl[sKey], 1, i);
                    
                    aAdv1Ctrl[sKey].Enabled = !bReadOnly;
                    i++;
                }

                adv1GridTableLayoutPanel.TabIndex = 1;
                adv1Panel.Controls.Add(adv1GridTableLayoutPanel);

                adv1GridTableLayoutPanel.ResumeLayout(false);
                adv1GridTableLayoutPanel.PerformLayout();
                adv1Panel.ResumeLayout(false);
                
                //Suspend parameters Groupbox
                parameterGroupBox.SuspendLayout();

                // Puts each paired parameter on a tab picked by the last character of its key: "2"
                // goes to Model 2 (tab1TLPGrid), "3" to Model 3, "4" to Model 4 and "5" to Model
                // 5. Keys ending in any other character are paired but placed on no tab.
                if (moModel.ModelName.Contains("Exponential"))
                {
                    String sID = "";

                    foreach (String sKey in aAdv2Ctrl.Keys)
                    {
                        System.Windows.Forms.Label currentLbl = new System.Windows.Forms.Label();
                        currentLbl.ForeColor = System.Drawing.Color.Black;
                        currentLbl.Dock = System.Windows.Forms.DockStyle.Fill;
                        currentLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                        currentLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                        currentLbl.Text = aAdv2Ctrl[sKey].AccessibleDescription;

                        // The row counter restarts when the suffix changes, so each tab's rows
                        // start at 0. This needs keys with the same suffix to come one after
                        // another; interleaved suffixes would restart the counter and place later
                        // parameters on rows already used.
                        if (sID != sKey.Substring(sKey.Length - 1, 1))
                        {
                            iColCtrlKeysCount = 0;
                            sID = sKey.Substring(sKey.Length - 1, 1);
                        }

                        // Each case puts the caption in column 0, the option combo box in column 1
                        // and the value text box in column 2 of the current row.
                        switch (sID)
                        {
                            case "2":
                                // On the Model 2 and Model 3 tabs, row styles are added only at a
                                // key containing "LALP". With the six rows set by SetTLPCount, six
                                // 26-pixel styles are added and the grid becomes 6 × 26 + 7 = 163
                                // pixels tall.
                                if (sKey.Contains("LALP"))
                                {
                                    iOtherCtrlSkip = 0;
                                    while (iOtherCtrlSkip < tab1TLPGrid.RowCount)
                                    {
                                        tab1TLPGrid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F)); ++iOtherCtrlSkip;
                                    }
                                    tab1TLPGrid.Size = new System.Drawing.Size(tab1Panel.Size.Width, ((tab1TLPGrid.RowCount * 26) + (tab1TLPGrid.RowCount + 1)));
                                }
                                tab1TLPGrid.Controls.Add(currentLbl, 0, iColCtrlKeysCount);
                                tab1TLPGrid.Controls.Add(aAdv2CboCtrl[sKey], 1, iColCtrlKeysCount);
                                tab1TLPGrid.Controls.Add(aAdv2Ctrl[sKey], 2, iColCtrlKeysCount);
                                break;
                            case "3":
                                if (sKey.Contains("LALP"))
                                {
                                    iOtherCtrlSkip = 0;
                                    while (iOtherCtrlSkip < tab2TLPGrid.RowCount)
                                    {
                                        tab2TLPGrid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F)); ++iOtherCtrlSkip;
                                    }
                                    tab2TLPGrid.Size = new System.Drawing.Size(tab1Panel.Size.Width, ((tab2TLPGrid.RowCount * 26) + (tab2TLPGrid.RowCount + 1)));
                                }
                                tab2TLPGrid.Controls.Add(currentLbl, 0, iColCtrlKeysCount);
                                tab2TLPGrid.Controls.Add(aAdv2CboCtrl[sKey], 1, iColCtrlKeysCount);
                                tab2TLPGrid.Controls.Add(aAdv2Ctrl[sKey], 2, iColCtrlKeysCount);
                                break;
                            case "4":
                                // On the Model 4 and Model 5 tabs the row styles and the grid
                                // height are set again for every parameter placed, not only at one
                                // key.
                                iOtherCtrlSkip = 0;
                                while (iOtherCtrlSkip < tab3TLPGrid.RowCount)
                                {
                                    tab3TLPGrid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F)); ++iOtherCtrlSkip;
                                }
                                tab3TLPGrid.Size = new System.Drawing.Size(tab1Panel.Size.Width, ((tab3TLPGrid.RowCount * 26) + (tab3TLPGrid.RowCount + 1)));
                                tab3TLPGrid.Controls.Add(currentLbl, 0, iColCtrlKeysCount);
                                tab3TLPGrid.Controls.Add(aAdv2CboCtrl[sKey], 1, iColCtrlKeysCount);
                                tab3TLPGrid.Controls.Add(aAdv2Ctrl[sKey], 2, iColCtrlKeysCount);
                                break;
                            case "5":
                                iOtherCtrlSkip = 0;
                                while (iOtherCtrlSkip < tab4TLPGrid.RowCount)
                                {
                                    tab4TLPGrid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F)); ++iOtherCtrlSkip;
                                }
                                tab4TLPGrid.Size = new System.Drawing.Size(tab1Panel.Size.Width, ((tab4TLPGrid.RowCount * 26) + (tab4TLPGrid.RowCount + 1)));
                                tab4TLPGrid.Controls.Add(currentLbl, 0, iColCtrlKeysCount);
                                tab4TLPGrid.Controls.Add(aAdv2CboCtrl[sKey], 1, iColCtrlKeysCount);
                                tab4TLPGrid.Controls.Add(aAdv2Ctrl[sKey], 2, iColCtrlKeysCount);
                                break;
                        }
                        // Read-only forms disable both controls of the pair.
                        aAdv2CboCtrl[sKey].Enabled = !bReadOnly;
                        aAdv2Ctrl[sKey].Enabled = !bReadOnly;
                        iColCtrlKeysCount++;
                    }
                }
                else
                {
                    //Advance Panel(2) grid
                    adv2TableLayoutPanel.SuspendLayout();
                    // Layout stays suspended on every panel involved until the header table and
                    // the grid are both in place.
                    adv2panel.SuspendLayout();

                    adv2LblTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
                    adv2LblTableLayoutPanel.SuspendLayout();

                    adv2GridTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
                    adv2GridTableLayoutPanel.SuspendLayout();

                    lblParam = new System.Windows.Forms.Label();
                    lblOpt = new System.Windows.Forms.Label();
                    lblValues = new System.Windows.Forms.Label();

                    lblParam.AutoSize = true;
                    lblParam.Dock = System.Windows.Forms.DockStyle.Fill;
                    lblParam.ForeColor = System.Drawing.SystemColors.ControlText;
                    lblParam.Location = new System.Drawing.Point(4, 1);
                    lblParam.Name = "lblParam";
                    lblParam.Size = new System.Drawing.Size(110, 18);
                    lblParam.TabIndex = 0;
                    lblParam.Text = "Parameters";
                    lblParam.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

                    lblOpt.AutoSize = true;
                    lblOpt.Dock = System.Windows.Forms.DockStyle.Fill;
                    lblOpt.ForeColor = System.Drawing.SystemColors.ControlText;
                    lblOpt.Location = new System.Drawing.Point(121, 1);
                    lblOpt.Name = "lblOpt";
                    lblOpt.Size = new System.Drawing.Size(81, 18);
                    lblOpt.TabIndex = 1;
                    lblOpt.Text = "Options";
                    lblOpt.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

                    lblValues.AutoSize = true;
                    lblValues.Dock = System.Windows.Forms.DockStyle.Fill;
                    lblValues.ForeColor = System.Drawing.SystemColors.ControlText;
                    lblValues.Location = new System.Drawing.Point(209, 1);
                    lblValues.Name = "lblValues";
                    lblValues.Size = new System.Drawing.Size(83, 18);
                    lblValues.TabIndex = 2;
                    lblValues.Text = "Values";
                    lblValues.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

                    // Header captions sit in columns of 40 percent, 84 pixels and 30 percent. The
                    // grid below uses 49 percent, 84 pixels and 30 percent, so the fixed middle
                    // column lines up.
                    adv2LblTableLayoutPanel.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
                    adv2LblTableLayoutPanel.ColumnCount = 3;
                    adv2LblTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
                    adv2LblTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 84F));
                    adv2LblTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
                    adv2LblTableLayoutPanel.Controls.Add(lblParam, 0, 0);
                    adv2LblTableLayoutPanel.Controls.Add(lblOpt, 1, 0);
                    adv2LblTableLayoutPanel.Controls.Add(lblValues, 2, 0);
                    adv2LblTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
                    adv2LblTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
                    adv2LblTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
                    adv2LblTableLayoutPanel.Name = "adv2LblTableLayoutPanel";
                    adv2LblTableLayoutPanel.RowCount = 1;
                    adv2LblTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
                    adv2LblTableLayoutPanel.Size = new System.Drawing.Size(296, 20);
                    adv2LblTableLayoutPanel.TabIndex = 0;
                    adv2LblTableLayoutPanel.TabStop = false;

                    adv2GridTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();

                    // The grid is anchored to the top, left and right so it stretches with the
                    // panel's width while keeping its computed height.
                    adv2GridTableLayoutPanel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right;
                    adv2GridTableLayoutPanel.BackColor = System.Drawing.Color.White;
                    adv2GridTableLayoutPanel.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
                    adv2GridTableLayoutPanel.ColumnCount = 3;
                    adv2GridTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 49F));
                    adv2GridTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 84F));
                    adv2GridTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
                    adv2GridTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
                    adv2GridTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
                    adv2GridTableLayoutPanel.Name = "adv2GridTableLayoutPanel";
                    adv2GridTableLayoutPanel.RowCount = aAdv2Ctrl.Count;
                    for (i = 0; i < aAdv2Ctrl.Count; i++)
                    {
                        adv2GridTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
                    }
                    // Same height rule: rows × 26 + rows + 1. For example, 5 pairs give 130 + 6 =
                    // 136 pixels.
                    adv2GridTableLayoutPanel.Size = new System.Drawing.Size(adv2panel.Size.Width, ((adv2GridTableLayoutPanel.RowCount * 26) + (adv2GridTableLayoutPanel.RowCount + 1)));
 
                    i = 0;
                    foreach (String sKey in aAdv2Ctrl.Keys)
                    {
                        System.Windows.Forms.Label currentLbl = new System.Windows.Forms.Label();
                        currentLbl.ForeColor = System.Drawing.Color.Black;
                        currentLbl.Dock = System.Windows.Forms.DockStyle.Fill;
                        currentLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                        currentLbl.Text = aAdv2Ctrl[sKey].AccessibleDescription;

                        adv2GridTableLayoutPanel.Controls.Add(currentLbl, 0, i);
                        adv2GridTableLayoutPanel.Controls.Add(aAdv2CboCtrl[sKey], 1, i);
                        aAdv2CboCtrl[sKey].Enabled = !bReadOnly;
                        adv2GridTableLayoutPanel.Controls.Add(aAdv2Ctrl[sKey], 2, i);
                        aAdv2Ctrl[sKey].Enabled = !bReadOnly;
                        i++;
                    }
                    adv2GridTableLayoutPanel.TabIndex = 2;
                    adv2panel.Controls.Add(adv2GridTableLayoutPanel);

                    // The header table goes in row 0 of the parameter table and the scrolling
                    // panel in row 1.
                    adv2TableLayoutPanel.Controls.Add(adv2LblTableLayoutPanel, 0, 0);
                    adv2TableLayoutPanel.Controls.Add(adv2panel, 0, 1);

                    adv2GridTableLayoutPanel.ResumeLayout(false);
                    adv2GridTableLayoutPanel.PerformLayout();
                    adv2LblTableLayoutPanel.ResumeLayout(false);
                    adv2LblTableLayoutPanel.PerformLayout();
                    adv2panel.ResumeLayout(false);
                    adv2TableLayoutPanel.ResumeLayout(false);
                    adv2TableLayoutPanel.PerformLayout();
                }

                // These models get no optimizer grid, though the group box that held it stays in
                // the layout.
                if (moModel.ModelName.Contains("Exponential") || moModel.ModelName.Contains("Multistage") || moModel.ModelName.Contains("Cancer"))
                {
                    adv1Panel.Visible = false;
                }
                //Resume parameters Groupbox Layout
                parameterGroupBox.ResumeLayout(false);

                //Others Panel Layout
                otherGroupBox.SuspendLayout();
                otherPanel.SuspendLayout();

                // For ToxicoDiffusion the optimizer box is captioned as plotting assignments.
                if (moModel.ModelName.Contains("ToxicoDiffusion"))
                {
                    advancedGroupBox.Text = "<<Plotting Assignments>>";
                }

                //Others grid
                otherGridTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
                otherGridTableLayoutPanel.SuspendLayout();

                otherGridTableLayoutPanel.Anchor =  ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
                otherGridTableLayoutPanel.BackColor = System.Drawing.Color.White;
                otherGridTableLayoutPanel.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
                otherGridTableLayoutPanel.ColumnCount = 2;
                otherGridTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 63F));
                otherGridTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 37F));
                otherGridTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
                otherGridTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
                otherGridTableLayoutPanel.Name = "otherGridTableLayoutPanel";
                // RowCount includes the USERNOTES control, even though that control is moved out
                // of this grid below.
                otherGridTableLayoutPanel.RowCount = aOtherCtrl.Count;
                for (i = 0; i < aOtherCtrl.Count; i++)
                {
                    otherGridTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
                }
                otherGridTableLayoutPanel.Size = new System.Drawing.Size(otherPanel.Size.Width,((otherGridTableLayoutPanel.RowCount * 26) + (otherGridTableLayoutPanel.RowCount+1)));
                
                // The starting values of these keys are recorded in varAss while the other grid is
                // built.
                List<String> lConKeys = new List<String>();
                lConKeys.Add("COLEV");
                lConKeys.Add("BMRT"); lConKeys.Add("RISK");
                lConKeys.Add("BMR"); lConKeys.Add("BMDC"); lConKeys.Add("BMDLC");
                
                // Builds the other grid. The row index i advances only for controls placed in it.
                i = 0;
                foreach (String sKey in aOtherCtrl.Keys)
                {
                    // user notes spans 3 columns
                    if (sKey.Contains("USERNOTES"))
                    {
                        ((optTxtBox)aOtherCtrl[sKey]).Anchor =  ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                         | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
                        ((optTxtBox)aOtherCtrl[sKey]).BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                        // The user notes box is moved into the notes row beside the "User Notes:"
                        // label, spanning the three columns to its right. It gets no caption in
                        // the other grid.
                        notesTableLayoutPanel.SetColumnSpan(aOtherCtrl[sKey], 3);
                        
                        ((optTxtBox)aOtherCtrl[sKey]).TabIndex = 4;
                        notesTableLayoutPanel.Controls.Add(aOtherCtrl[sKey], 1, 0);
                    }
                    else
                    {
                        System.Windows.Forms.Label currentLbl = new System.Windows.Forms.Label();
                        currentLbl.ForeColor = System.Drawing.Color.Black;
                        currentLbl.Dock = System.Windows.Forms.DockStyle.Fill;
                        currentLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                        // In Continuous-group models the BMR option is captioned "BMRF". For
                        // ToxicoDiffusion, RISK's caption gets a "BMR " prefix.
                        currentLbl.Text = ((sKey == "BMR") && moModel.GroupName.Contains("Continuous")) ? "BMRF" : aOtherCtrl[sKey].AccessibleDescription;
                        if ((sKey == "RISK") && moModel.ModelName.Contains("ToxicoDiffusion"))
                        {
                            currentLbl.Text = "BMR "+ aOtherCtrl[sKey].AccessibleDescription;
                        }
                        otherGridTableLayoutPanel.Controls.Add(currentLbl, 0, i);
                        otherGridTableLayoutPanel.Controls.Add(aOtherCtrl[sKey], 1, i);

                        sbTmp.Clear();
                        // For a tracked key, a check box is recorded as "1" or "0", while combo
                        // and text boxes record their text.
                        if (lConKeys.IndexOf(sKey) > -1)
                        {
                            if (aOtherCtrl[sKey] is CheckBox) { sbTmp.Append(((CheckBox)aOtherCtrl[sKey]).Checked ? 1 : 0); }
                            else if (aOtherCtrl[sKey] is ComboBox) { sbTmp.Append(((ComboBox)aOtherCtrl[sKey]).Text); }
                            else if (aOtherCtrl[sKey] is TextBox) { sbTmp.Append(((TextBox)aOtherCtrl[sKey]).Text); }
                            
                            if (varAss == null) { varAss = new CcolAssignment(); }
                            varAss.addColAss(sKey, sbTmp.ToString());
                        }
                        i++;
                    }
                    // Every control in aOtherCtrl, the moved notes box included, follows the
                    // read-only flag.
                    aOtherCtrl[sKey].Enabled = !bReadOnly;
                }// foreach( String sKey in aOtherCtrl.Keys )

                // The data file box is filled only when the run parameters name a data file that
                // exists.
                if (runParms.daxExist()) { dataTBox.Text = runParms.DaxFile; }

                // Only a run enables Run and the out file controls. A run disables the Show
                // button, and the out file box starts from the model's OutFile.
                if (runParms.doWhat == eToDo.run)
                {
                    runBtn.Enabled = true;
                    lblOutFile.Enabled = true;
                    dataFileShowBtn.Enabled = false;

                    outFileTBox.Text = moModel.OutFile;
                    outFileTBox.Enabled = true;
                    outBrowseBtn.Enabled = true;
                }
                // Run comes after the notes box (index 4) in tab order.
                runBtn.TabIndex = 7;

                otherGridTableLayoutPanel.TabIndex = 3;
                otherGridTableLayoutPanel.ResumeLayout(false);
                otherGridTableLayoutPanel.PerformLayout();
                otherPanel.Controls.Add(otherGridTableLayoutPanel);
                otherGroupBox.Controls.Add(otherPanel);
                otherPanel.ResumeLayout(false);
                otherPanel.PerformLayout();
                otherGroupBox.ResumeLayout(false);
                otherGroupBox.PerformLayout();

                // ToxicoDiffusion enable rules. When ADDE contains "Background Rate", SPRL is on
                // and THOL and UPTL are off. Otherwise SPRL is off, a BMDM containing "Lowertail"
                // turns UPTL off, and one containing "Uppertail" turns THOL off. These keys must
                // exist in aOtherCtrl for this model.
                if (moModel.ModelName.Contains("ToxicoDiffusion"))
                {
                    aOtherCtrl["SPRL"].Enabled = true;
                    aOtherCtrl["THOL"].Enabled = true;
                    aOtherCtrl["UPTL"].Enabled = true;
                    // Example: ADDE is not a background rate and BMDM contains "Lowertail", so
                    // SPRL is off, THOL is on and UPTL is off.
                    if (aOtherCtrl["ADDE"].Text.Contains("Background Rate"))
                    {
                        aOtherCtrl["THOL"].Enabled = false;
                        aOtherCtrl["UPTL"].Enabled = false;
                    }
                    else
                    {
                        aOtherCtrl["SPRL"].Enabled = false;
                        if (aOtherCtrl["BMDM"].Text.Contains("Lowertail"))
                        {
                            aOtherCtrl["UPTL"].Enabled = false;
                        }
                        if (aOtherCtrl["BMDM"].Text.Contains("Uppertail"))
                        {
                            aOtherCtrl["THOL"].Enabled = false;
                        }
                    }
                    // Read-only overrides the rules above and turns all three off.
                    if (bReadOnly)
                    {
                        aOtherCtrl["SPRL"].Enabled = false;
                        aOtherCtrl["THOL"].Enabled = false;
                        aOtherCtrl["UPTL"].Enabled = false;
                    }
                }

                // For Continuous models with a RESP column, SOLUTION is enabled only when RESP is
                // filled and LOGNORM reads "Lognormal". Read-only turns it off. SOLUTION and
                // LOGNORM must then exist in aOtherCtrl.
                if (aColCtrl.ContainsKey("RESP") && moModel.GroupName.Contains("Continuous"))
                {
                    // Example: RESP is filled and LOGNORM reads "Normal", so SOLUTION is disabled.
                    if (String.IsNullOrEmpty(aColCtrl["RESP"].Text)) { ((optCboBox)aOtherCtrl["SOLUTION"]).Enabled = false; }
                    else { if (aOtherCtrl["LOGNORM"].Text == "Lognormal") ((optCboBox)aOtherCtrl["SOLUTION"]).Enabled = true; else ((optCboBox)aOtherCtrl["SOLUTION"]).Enabled = false; }
                    if (bReadOnly) { ((optCboBox)aOtherCtrl["SOLUTION"]).Enabled = false; }
                }

                //Study Description Panel Layout
                studyDescGroupBox.SuspendLayout();
                studyDescPanel.SuspendLayout();

                //Study Desc. grid
                descGridTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
                descGridTableLayoutPanel.SuspendLayout();

                // The description grid gets rows only when there are description controls. The
                // empty grid is still added to the panel below.
                if (aDescCtrl.Count > 0)
                {
                    // 
                    // descGridTableLayoutPanel
                    // 
                    descGridTableLayoutPanel.Anchor =  ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
                    descGridTableLayoutPanel.BackColor = System.Drawing.Color.White;
                    descGridTableLayoutPanel.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
                    descGridTableLayoutPanel.ColumnCount = 2;
                    descGridTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 63F));
                    descGridTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 37F));
                    descGridTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
                    descGridTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
                    descGridTableLayoutPanel.Name = "descGridTableLayoutPanel";
                    descGridTableLayoutPanel.RowCount = aDescCtrl.Count;
                    for (i = 0; i < aDescCtrl.Count; i++)
                    {
                        descGridTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
                    }
                    descGridTableLayoutPanel.Size = new System.Drawing.Size(studyDescPanel.Size.Width, ((descGridTableLayoutPanel.RowCount * 26) + (descGridTableLayoutPanel.RowCount + 1)));

                    i = 0;
                    foreach (String sKey in aDescCtrl.Keys)
                    {
                        System.Windows.Forms.Label currentLbl = new System.Windows.Forms.Label();
                        currentLbl.ForeColor = System.Drawing.Color.Black;
                        currentLbl.Dock = System.Windows.Forms.DockStyle.Fill;
                        currentLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                        currentLbl.Text = aDescCtrl[sKey].AccessibleDescription;

                        descGridTableLayoutPanel.Controls.Add(currentLbl, 0, i);
                        descGridTableLayoutPanel.Controls.Add(aDescCtrl[sKey], 1, i);

                        // In a run, GRPD is locked. defaultButton_Click checks it for Exponential
                        // runs.
                        if (runParms.doWhat == eToDo.run && sKey.Contains("GRPD"))
                        {
                            aDescCtrl[sKey].Enabled = false;
                        }

                        if (bReadOnly)
                        {
                            aDescCtrl[sKey].Enabled = false;
                        }
                        i++;
                    }
                }

                // The grid's layout is resumed whether or not it was filled, which balances the
                // SuspendLayout above.
                descGridTableLayoutPanel.ResumeLayout(false);
                descGridTableLayoutPanel.PerformLayout();
                studyDescPanel.Controls.Add(descGridTableLayoutPanel);

                studyDescGroupBox.Controls.Add(studyDescPanel);
                studyDescPanel.ResumeLayout(false);
                studyDescPanel.PerformLayout();
                studyDescGroupBox.ResumeLayout(false);
                studyDescGroupBox.PerformLayout();

                // With no description controls the whole group box is disabled.
                studyDescGroupBox.Enabled = (aDescCtrl.Count > 0);
                
                // Counts column combo boxes that already hold a column name.
                int iTemp = 0;
                foreach (String sKey in aColCtrl.Keys)
                {
                    if (!String.IsNullOrEmpty(sKey) && !String.IsNullOrEmpty(((ComboBox)aColCtrl[sKey]).Text))
                    {
                        iTemp++;
                    }
                }

                // Remembered columns are offered only when creating, with no column picked yet and
                // a real data file (not Untitled.dax).
                if (iTemp == 0 && !String.IsNullOrEmpty(moModel.DataFile) && (!moModel.DataFile.Contains("Untitled.dax")) && runParms.doWhat == eToDo.create)
                {
                    mItsMe = new CRemember(moModel.DataFile, aColCtrl);
                    // When the remembered entry has values, each column combo box takes the value
                    // stored for its key, and the option variables are updated to match.
                    if (mItsMe.doRemember(CRemember.remind.read) > 0)
                    { 
                        foreach (String sKey in aColCtrl.Keys)
                        {
                            sbTmp.Remove(0, sbTmp.Length);
                            sbTmp.Append(mItsMe.getColumnValue(sKey));
                            ((ComboBox)aColCtrl[sKey]).Text = sbTmp.ToString();
                        }
                        // Writes the combo texts into the model's option variables so that a later
                        // check or save sees the remembered columns.
                        save2OptionVars();
                    }
                }

                // The dose groups are counted again after the columns may have been filled from
                // memory.
                int iDoseGroups = moModel.calculateDoseGroups();
                // The smaller count is kept only when both counts are positive. For example, 5 and
                // 4 give 4, while 0 and 5 leave nDoseGroups as it was.
                if (iDoseGroups > 0 && nDoseGroups > 0 ) { nDoseGroups = Math.Min(iDoseGroups, nDoseGroups); }
                // Clearing the change flag here means changes made before this line do not by
                // themselves cause a save prompt on close.
                bDataChanged = false;
            } // if (bResult) 

            toolStripProgressBar.Visible = false;
            toolStripProgressBar.Enabled = false;

            // Marks the build as done before defaults or states are applied.
            bInitialized = true;
            // Create and run apply defaults through the same handler as the Default button. Edit
            // and view call establishState instead, which only disables controls that have a
            // default state and changes no value.
            if (runParms.doWhat == eToDo.create || runParms.doWhat == eToDo.run)
            {
                defaultButton_Click(this, new EventArgs());
            }
            else
            {
                establishState();
            }

            // Exponential models get a wider, white status strip with an image and a tooltip in
            // the second label. Other models get blank padding text there.
            if (runParms.ModelName.Contains("Exponential"))
            {
                toolStripStatusLabel1.Size = new System.Drawing.Size(370, 37);
                toolStripStatusLabel1.BackColor = System.Drawing.SystemColors.Window;
                statusStrip1.BackColor = System.Drawing.SystemColors.Window;
                statusStrip1.Size = new System.Drawing.Size(659, 32);
                toolStripStatusLabel2.Image = BMDS20.Properties.Resources.lanbedex32h;
                toolStripStatusLabel2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
                toolStripStatusLabel2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
                toolStripStatusLabel2.Size = new System.Drawing.Size(76, 32);            
                toolStripStatusLabel2.ToolTipText = "Model Contributor";
            }
            else
            {
                toolStripStatusLabel2.Text = "               ";
            }

            // The third label always shows the same image and tooltip, whatever the model.
            toolStripStatusLabel3.Image = BMDS20.Properties.Resources.torbera32;
            toolStripStatusLabel3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            toolStripStatusLabel3.Margin = new Padding(0);
            toolStripStatusLabel3.Size = new System.Drawing.Size(32, 32);
            toolStripStatusLabel3.ToolTipText = "Program Sponsor";

            // The Optimize button is disabled for every model.
            getOptimizeButton.Enabled = false;

            // A read-only form also loses Save, Save As and Default.
            if (bReadOnly)
            {
                saveButton.Enabled = !bReadOnly;
                saveAsButton.Enabled = !bReadOnly;
                defaultButton.Enabled = !bReadOnly;
            }

            // Reaches here with true unless the model failed to load, since that case returns
            // early.
            return bResult;
        }

        /// <summary>
        /// Close prompt. With unsaved changes it offers Yes, No or Cancel. After a save that lets
        /// the form close, it stores the column choices and checks for column changes. The child
        /// count drops only when the close goes ahead.
        /// </summary>
        private void optionForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // If another handler has already cancelled the close, no prompt is shown.
            if (bDataChanged && !e.Cancel)
            {
                DialogResult dlgResult = MessageBox.Show("Save changes to option file?", "Option Changed",
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                // Cancel in the prompt keeps the form open.
                if (dlgResult == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    LastAct = eLastAct.cancelled;
                }
                else
                {
                    if (dlgResult == DialogResult.Yes)
                    {
                        // A new file asks for a name. An existing one is saved to SettingFile.
                        if (bNewFile)
                        {
                            SaveFileDialog saveDlg = saveFilePrompt();
                            // If the user cancels the file dialog the form still closes: LastAct
                            // becomes cancelled and nothing is saved.
                            if (saveDlg.ShowDialog() == DialogResult.OK)
                            {
                                if (saveAllDGV2Xml(saveDlg.FileName))
                                {
                                    LastAct = eLastAct.saved;
                                }
                                else
                                {
                                    // A failed check or save keeps the form open so the user can
                                    // correct the values. The return skips the column memory code.
                                    e.Cancel = true;
                                    return;
                                }
                            }
                            else
                            {
                                // With no save, the column memory below is skipped.
                                LastAct = eLastAct.cancelled;
                            }
                        }
                        else
                        {
                            // An existing option file is saved in place.
                            if (saveAllDGV2Xml(SettingFile))
                            {
                                LastAct = eLastAct.saved;
                            }
                            else
                            {
                                e.Cancel = true;
                                return;
                            }
                        }
                    }
                    else
                    {
                        // No closes without saving.
                        LastAct = eLastAct.none;
                    }
                    // Reached after Yes with a chosen or existing file, after No, and after a
                    // cancelled file dialog. In each case the close goes ahead and the change flag
                    // is cleared.
                    e.Cancel = false;
                    bDataChanged = false;
                    // The main window's status text changes only when an existing option file was
                    // being edited.
                    if (!bNewFile)
                    {
                        mMainTStripStatusLabel.ForeColor = Color.Black;
                        mMainTStripStatusLabel.Text = "Done option file edit";
                    }
                }
            }

            // Column memory is written, and column changes offered, only when the form really
            // closes after a save (LastAct is saved).
            if (!e.Cancel && LastAct == eLastAct.saved)
            {
                // mItsMe exists only when InitVariables looked up remembered columns for a new
                // file.
                if (mItsMe != null)
                {
                    optCboBox op;
                    foreach (String sKey in aColCtrl.Keys)
                    {
                        op = (optCboBox)aColCtrl[sKey];
                        // A null combo text is stored as "".
                        if (op.Text == null) { mItsMe.setColumnValue(sKey, ""); }
                        else { mItsMe.setColumnValue(sKey, op.Text); }
                        
                    }

                    // The name is compared in lower case, so "Untitled.DAX" is also left out of
                    // the column memory.
                    if (System.IO.Path.GetFileName(moModel.DataFile.ToLower()) != "untitled.dax")
                    {
                        mItsMe.doRemember(CRemember.remind.save);
                    }
                }
                // Runs do not check for column changes.
                if ( runParms.doWhat != eToDo.run ) { chk4ColumnChanges(); }
            }

            // Balances the increment made in InitVariables. A cancelled close keeps the count.
            if (!e.Cancel) mainForm.miMdiKidCount--;
        }

        /// <summary>
        /// Copies each column combo's text into the option variable of the same key. The control
        /// dictionaries use option names as keys, so they index optionVars directly.
        /// </summary>
        private void save2OptionVars()
        {
            foreach (String sKey in aColCtrl.Keys)
            {
                // Text may be "", and that clears the column assignment.
                moModel.optionVars[sKey].Value = aColCtrl[sKey].Text;
            }
        }

        /// <summary>
        /// New or run forms ask for a file name, check it, save and take on that name. An existing
        /// file is saved in place and the change flag shows whether that save failed.
        /// </summary>
        private void saveButton_Click(object sender, EventArgs e)
        {
            // A run always asks for a name, even when an option file was given.
            if (bNewFile || runParms.doWhat == eToDo.run)
            {
                SaveFileDialog saveDlg = saveFilePrompt();
                if (saveDlg.ShowDialog() == DialogResult.OK)
                {
                    // The name is checked before saving. A rejected name leaves the form
                    // unchanged.
                    eErrors Err = CMiscellaneous.validateFilename(saveDlg.FileName, null, eFileTypes.optFile, RegError.yes);
                    if (CMiscellaneous.checkEvalFileResult(Err))
                    {
                        if (saveAllDGV2Xml(saveDlg.FileName))
                        {
                            SettingFile = saveDlg.FileName;
                            // Every "New" in the caption is replaced by the file name. For
                            // example, "Study->New" becomes "Study->C:\opts\a.opt".
                            Text = Text.Replace("New", SettingFile);
                            bNewFile = false;
                            bDataChanged = false;
                        }
                        else
                        {
                            // A failed save clears SettingFile.
                            SettingFile = "";
                        }
                    }
                }
            }
            else
            {
                // bDataChanged ends up true exactly when the save failed.
                bDataChanged = !saveAllDGV2Xml(SettingFile);
            }
        }

        /// <summary>
        /// Writes the name, declaring type, public flag, member type and field type of this form's
        /// non-public instance fields to optFields.lst in the current folder, overwriting it. Each
        /// entry then ends with one more line that depends on whether the field's type name
        /// contains ComboBox. InitVariables disables this button.
        /// </summary>
        private void getOptimizeButton_Click(object sender, EventArgs e)
        {
            FieldInfo[] flds;
            Type t = typeof(optionFrm);
            flds = t.GetFields(BindingFlags.NonPublic | BindingFlags.Instance);
            
            // The relative file name makes the writer resolve it against the process's current
            // folder.
            using (StreamWriter sw = new StreamWriter("optFields.lst"))
            {
                for (int i = 0; i < flds.Length; i++)
                {
                    sw.WriteLine("Name          : {0}", flds[i].Name);
                    sw.WriteLine("Declaring Type: {0}", flds[i].DeclaringType);
                    sw.WriteLine("IsPublic      : {0}", flds[i].IsPublic);
                    sw.WriteLine("MemberType    : {0}", flds[i].MemberType);
                    sw.WriteLine("FieldType     : {0}", flds[i].FieldType);
                    if (flds[i].FieldType.ToString().Contains("ComboBox"))
                    {
                        sw.WriteLine("Value         : {0}\n",(flds[i].GetValue(flds[i].Name) == null ? "null" : flds[i].GetValue(flds[i].Name)));
                    }
                    else
                    {
                        sw.WriteLine("IsFamily      : {0}\n",flds[i].IsFamily);
                    }
                }
            }
        }

        /// <summary>
        /// Used when editing or viewing an existing file. It disables each other-grid control whose
        /// default has a non-empty state and leaves every value as loaded.
        /// </summary>
        private void establishState()
        {
            StringBuilder sbTemp = new StringBuilder();

            // Without any defaults there are no states, so no control is disabled.
            if (areDefaultValuesToArray())
            {
                foreach (String sKey in aOtherCtrl.Keys)
                {
                    sbTemp.Remove(0, sbTemp.Length);
                    sbTemp.Append(getDefaultState(sKey));
                    if (!String.IsNullOrEmpty(sbTemp.ToString()))
                    {
                        aOtherCtrl[sKey].Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Puts every control in the four dictionaries back to its default. Keys with no default
        /// get "" (a check box becomes unchecked). Any control whose default has a state is also
        /// disabled, and no control is re-enabled here. Each control's Tag is expected to be set,
        /// since it is compared directly.
        /// </summary>
        private void defaultButton_Click(object sender, EventArgs e)
        {
            StringBuilder sbTemp = new StringBuilder("");

            // Order of tests: a Boolean check box first, then DGRPS, then by control type. DGRPS
            // therefore always takes nDoseGroups and not a stored default.
            foreach (String sKey in aOtherCtrl.Keys)
            {
                sbTemp.Remove(0, sbTemp.Length);
                // For example, a default of "1" checks a Boolean box and any other string unchecks
                // it.
                sbTemp.Append(getDefaultValue(sKey));

                // The Tag carries the option's data type. A Boolean Tag on a control that is not a
                // check box falls through to the type tests below.
                if (aOtherCtrl[sKey].Tag.Equals("Boolean") && aOtherCtrl[sKey] is optChkBox)
                {
                    ((optChkBox)aOtherCtrl[sKey]).Checked = sbTemp.ToString().Equals("1");
                }
                else if (sKey == "DGRPS") // option control may not selected yet thus disallow DefaultValues() to parse deault values
                {
                    ((optTxtBox)aOtherCtrl[sKey]).Text = Convert.ToString(nDoseGroups);
                }
                else if (aOtherCtrl[sKey] is optTxtBox)
                {
                    ((optTxtBox)aOtherCtrl[sKey]).Text = sbTemp.ToString();
                }
                else if (aOtherCtrl[sKey] is optChkBox)
                {
                    ((optChkBox)aOtherCtrl[sKey]).Text = sbTemp.ToString();
                }
                else if (aOtherCtrl[sKey] is optCboBox)
                {
                    ((optCboBox)aOtherCtrl[sKey]).Text = sbTemp.ToString();
                }

                // A default state locks the control after its value is set.
                if (!String.IsNullOrEmpty(getDefaultState(sKey)))
                {
                    aOtherCtrl[sKey].Enabled = false;
                }
            }

            // Optimizer controls follow the same rules, with no DGRPS special case.
            foreach (String sKey in aAdv1Ctrl.Keys)
            {
                sbTemp.Remove(0, sbTemp.Length);
                sbTemp.Append(getDefaultValue(sKey));

                if (aAdv1Ctrl[sKey].Tag.Equals("Boolean") && aAdv1Ctrl[sKey] is optChkBox)
                {
                    ((optChkBox)aAdv1Ctrl[sKey]).Checked = sbTemp.ToString().Equals("1");
                }
                else if (aAdv1Ctrl[sKey] is optTxtBox)
                {
                    ((optTxtBox)aAdv1Ctrl[sKey]).Text = sbTemp.ToString();
                }
                else if (aAdv1Ctrl[sKey] is optChkBox)
                {
                    ((optChkBox)aAdv1Ctrl[sKey]).Text = sbTemp.ToString();
                }
                else if (aAdv1Ctrl[sKey] is optCboBox)
                {
                    ((optCboBox)aAdv1Ctrl[sKey]).Text = sbTemp.ToString();
                }

                if (!String.IsNullOrEmpty(getDefaultState(sKey)))
                {
                    aAdv1Ctrl[sKey].Enabled = false;
                }
            }

            // Value text boxes of paired parameters get their defaults. Their option combo boxes
            // in aAdv2CboCtrl are not reset here.
            foreach (String sKey in aAdv2Ctrl.Keys)
            {
                sbTemp.Remove(0, sbTemp.Length);
                sbTemp.Append(getDefaultValue(sKey));

                if (aAdv2Ctrl[sKey].Tag.Equals("Boolean") && aAdv2Ctrl[sKey] is optChkBox)
                {
                    ((optChkBox)aAdv2Ctrl[sKey]).Checked = sbTemp.ToString().Equals("1");
                }
                else if (aAdv2Ctrl[sKey] is optTxtBox)
                {
                    ((optTxtBox)aAdv2Ctrl[sKey]).Text = sbTemp.ToString();
                }
                else if (aAdv2Ctrl[sKey] is optChkBox)
                {
                    ((optChkBox)aAdv2Ctrl[sKey]).Text = sbTemp.ToString();
                }
                else if (aAdv2Ctrl[sKey] is optCboBox)
                {
                    ((optCboBox)aAdv2Ctrl[sKey]).Text = sbTemp.ToString();
                }

                if (!String.IsNullOrEmpty(getDefaultState(sKey)))
                {
                    aAdv2Ctrl[sKey].Enabled = false;
                }
            }

            // Description controls follow the same rules, plus the GRPD rule below.
            foreach (String sKey in aDescCtrl.Keys)
            {
                sbTemp.Remove(0, sbTemp.Length);
                sbTemp.Append(getDefaultValue(sKey));

                if (aDescCtrl[sKey].Tag.Equals("Boolean") && aDescCtrl[sKey] is optChkBox)
                {
                    ((optChkBox)aDescCtrl[sKey]).Checked = sbTemp.ToString().Equals("1");
                    // In an Exponential run GRPD is checked whatever its default, overriding the
                    // value just set.
                    if (runParms.ModelName.Contains("Exponential") && runParms.doWhat == eToDo.run && sKey.Contains("GRPD"))
                    {
                        ((optChkBox)aDescCtrl[sKey]).Checked = true;
                    }
                }
                else if (aDescCtrl[sKey] is optTxtBox)
                {
                    ((optTxtBox)aDescCtrl[sKey]).Text = sbTemp.ToString();
                }
                else if (aDescCtrl[sKey] is optChkBox)
                {
                    ((optChkBox)aDescCtrl[sKey]).Text = sbTemp.ToString();
                }
                else if (aDescCtrl[sKey] is optCboBox)
                {
                    ((optCboBox)aDescCtrl[sKey]).Text = sbTemp.ToString();
                }

                if (!String.IsNullOrEmpty(getDefaultState(sKey)))
                {
                    aDescCtrl[sKey].Enabled = false;
                }
            }
        }

        /// <summary>
        /// Loads the defaults once and reports whether any exist. If both lists come back empty the
        /// load is tried again on every call.
        /// </summary>
        private Boolean areDefaultValuesToArray()
        {
            // An empty cache triggers the load. Row column 0 is the key and columns 1 to 3 go to
            // CDatInfo.
            if (aDefaultValues.Count == 0)
            {
                String[,] aTempDefaultOptsFlds = CMiscellaneous.popStrArrayFromDefaults(moModel.ModelName, "Standard");
                String[,] aTempDefaultOptAdvFlds = CMiscellaneous.popStrArrayFromDefaults(moModel.ModelName, "Advanced");

                // Every Standard row is loaded. A key that is already present makes Dictionary.Add
                // throw.
                for (int i = 0; i < aTempDefaultOptsFlds.GetLength(0); i++)
                {
                    CDatInfo info = new CDatInfo(aTempDefaultOptsFlds[i, 1], aTempDefaultOptsFlds[i, 2], aTempDefaultOptsFlds[i, 3]);
                    aDefaultValues.Add(aTempDefaultOptsFlds[i, 0], info);
                }

                // Advanced rows are loaded only when the first row has a key, so an empty first
                // row skips the whole list.
                if (aTempDefaultOptAdvFlds.GetLength(0) > 0 && aTempDefaultOptAdvFlds[0, 0] != null)
                {
                    for (int i = 0; i < aTempDefaultOptAdvFlds.GetLength(0); i++)
                    {
                        CDatInfo info = new CDatInfo(aTempDefaultOptAdvFlds[i, 1], aTempDefaultOptAdvFlds[i, 2], aTempDefaultOptAdvFlds[i, 3]);
                        aDefaultValues.Add(aTempDefaultOptAdvFlds[i, 0], info);
                    }
                }
            }
            // true means at least one default exists.
            return aDefaultValues.Count > 0;
        }

        /// <summary>
        /// Returns the default value for a code, or "" when no defaults exist or the code has none.
        /// </summary>
        private String getDefaultValue(String sCodeName)
        {
            if (areDefaultValuesToArray() && aDefaultValues.ContainsKey(sCodeName))
            {
                return aDefaultValues[sCodeName].dValue;
            }
            else { return ""; }
        }

        /// <summary>
        /// Returns the default state for a code, or "" when there is none. Callers read any
        /// non-empty state as "disable this control".
        /// </summary>
        private String getDefaultState(String sCodeName)
        {
            if (areDefaultValuesToArray() && aDefaultValues.ContainsKey(sCodeName))
            {
                return aDefaultValues[sCodeName].dState;
            }
            else { return ""; }
        }

        /// <summary>
        /// Builds, but does not show, the .opt save dialog. The starting folder is the one
        /// remembered for option files. A new or run form suggests "Untitled"; an existing file may
        /// suggest its current name.
        /// </summary>
        private SaveFileDialog saveFilePrompt()
        {
            SaveFileDialog saveOptions = new SaveFileDialog();
            saveOptions.OverwritePrompt = true;
            saveOptions.DefaultExt = "opt";
            saveOptions.Filter = "Option files (*.opt)|*.opt";
            saveOptions.InitialDirectory = CMiscellaneous.getPath4Type(eFileTypes.optFile);

            // A separator is added only when the folder lacks one. For example, "C:\opts" gives
            // "C:\opts\Untitled" and "C:\opts\" gives the same.
            if (bNewFile || runParms.doWhat == eToDo.run)
            {
                // Checks for a trailing backslash so the folder and file name are joined with
                // exactly one separator.
                if (!saveOptions.InitialDirectory.EndsWith("\\"))
                {
                    saveOptions.FileName = saveOptions.InitialDirectory + "\\" + "Untitled";
                }
                else
                {
                    saveOptions.FileName = saveOptions.InitialDirectory + "Untitled";
                }
            }
            else
            {
                // The current name is suggested only when SettingFile exists, differs from the
                // file first opened, and is not under a SysData folder (checked in lower case).
                if (runParms.optionExist() && SettingFile != runParms.OptionFile && 
                    System.IO.File.Exists(SettingFile) && !SettingFile.ToLower().Contains("sysdata"))
                {
                    saveOptions.FileName = System.IO.Path.GetFileNameWithoutExtension(SettingFile);
                }
            }
            return saveOptions;
        }

        /// <summary>
        /// Save As: asks for a name, checks it, saves, and adopts the new name.
        /// </summary>
        private void saveSetFileAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveOptions = saveFilePrompt();
            if (saveOptions.ShowDialog() == DialogResult.OK)
            {
                eErrors Err = CMiscellaneous.validateFilename(saveOptions.FileName, null, eFileTypes.optFile, RegError.yes);
                if (CMiscellaneous.checkEvalFileResult(Err) && saveAllDGV2Xml(saveOptions.FileName))
                {
                    SettingFile = saveOptions.FileName;
                    // Rebuilds the caption from the session caption. For example, "Study" and
                    // C:\b.opt give "Study->C:\b.opt", and an empty caption gives just the path.
                    Text = msSsnCaption + (String.IsNullOrEmpty(msSsnCaption) ? "" : "->") + SettingFile;
                    bNewFile = false;
                    bDataChanged = false;
                }
            }
        }

        /// <summary>
        /// Close raises Closing, so the save prompt in optionForm_Closing still applies.
        /// </summary>
        private void closeButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Checks the model's option variables without writing anything. It returns true only when
        /// the column rules, the parameter option rules and the model's validateDMap all pass. Each
        /// failure shows its own message box.
        /// </summary>
        private Boolean saveAll2Xml()
        {
            Boolean bResult = false;

            int iEitherCount = 0;
            int iEitherGrpCount = 0;
            int iInitCount = 0;
            int iInitVarCount = 0;
            int iInitEmptyCount = 0;
            String sOptAnswer = "";
            String sAdvance = "";
            StringBuilder sbMsg = new StringBuilder("");
            StringBuilder sbTemp = new StringBuilder("");
            sbMsg.Remove(0, sbMsg.Length);

            // Arrays of captions, each starting with one null slot.
            String[] aEither = new String[1];
            String[] aEitherGrpName = new String[1];

            // Column options feed the Required and Either checks. Visible "Adv" options feed the
            // Initialized and Specified counters.
            foreach (String sKey in moModel.optionVars.Keys)
            {
                sAdvance = moModel.optionVars[sKey].Location;
                switch (moModel.optionVars[sKey].Location)
                {
                    case "Col":
                        // An empty Required column adds one line to the message.
                        if (moModel.optionVars[sKey].Selected.Contains("Required") && String.IsNullOrEmpty(moModel.optionVars[sKey].Value))
                        {
                            sbMsg.Append(moModel.optionVars[sKey].Caption + " should not be empty.\n");
                        }
                        else if (moModel.optionVars[sKey].Selected == "Either")
                        {
                            // iEitherCount counts empty Either columns, while every Either caption
                            // is collected for the message.
                            if (String.IsNullOrEmpty(moModel.optionVars[sKey].Value)) { iEitherCount++; }
                            // The first caption fills the starting null slot and later ones grow
                            // the array by one. For example, three Either captions give an array
                            // of length 3.
                            if (aEither.Length == 1 && aEither[0] == null)
                            {
                                aEither[0] = moModel.optionVars[sKey].Caption;
                            }
                            else
                            {
                                Array.Resize(ref aEither, aEither.Length + 1);
                                aEither[aEither.Length - 1] = moModel.optionVars[sKey].Caption;
                            }
                        }
                        else if (moModel.optionVars[sKey].Selected == "EitherGroup")
                        {
                            // EitherGroup columns are counted and collected the same way.
                            if (String.IsNullOrEmpty(moModel.optionVars[sKey].Value)) { iEitherGrpCount++; }

                            if (aEitherGrpName.Length == 1 && aEitherGrpName[0] == null)
                            {
                                aEitherGrpName[0] = moModel.optionVars[sKey].Caption;
                            }
                            else
                            {
                                Array.Resize(ref aEitherGrpName, aEitherGrpName.Length + 1);
                                aEitherGrpName[aEitherGrpName.Length - 1] = moModel.optionVars[sKey].Caption;
                            }
                        }
                        break;
                    case "Adv":
                        // Any non-empty State on an Adv option means it is skipped here.
                        if (!String.IsNullOrEmpty(moModel.optionVars[sKey].State)) { continue; } // skip invisible instance

                        // The Selected value says how a parameter is set: Initialized, Specified,
                        // or another value.
                        sOptAnswer = moModel.optionVars[sKey].Selected;
                        switch (sOptAnswer) // Check for advanced items to set parameters initialized or specified
                        {
                            case "Initialized":
                                iInitVarCount++;
                                if (String.IsNullOrEmpty(moModel.optionVars[sKey].Value)) { iInitEmptyCount++; }
                                break;
                            case "Specified":
                                if (String.IsNullOrEmpty(moModel.optionVars[sKey].Value)) { iInitEmptyCount++; }
                                break;
                            default:
                                // A paired parameter with any other non-empty choice counts toward
                                // iInitCount.
                                if (!String.IsNullOrEmpty(sOptAnswer) && aAdv2CboCtrl.ContainsKey(sKey)) { iInitCount++; }
                                break;
                        }
                        break;
                }
            }
            // && binds tighter than ||. The test fails on any message line, on two or more empty
            // Either columns, or on at least one empty Either column together with one empty
            // EitherGroup column. For example, Either columns A and B both empty gives
            // iEitherCount = 2 and fails.
            if (sbMsg.Length > 0 || iEitherCount > 1 || iEitherCount > 0 && iEitherGrpCount > 0)
            {
                StringBuilder sbAMsg = new StringBuilder("");
                StringBuilder sbGMsg = new StringBuilder("");
                // The message picked depends on which rule failed. The Required lines are added
                // when there are any.
                if (iEitherCount > 1)
                {
                    for (int i = 0; i < aEither.Length; i++)
                    {
                        sbAMsg.Append(aEither[i] + "\n");
                    }
                    sOptAnswer = String.Format("{0} of the following should have value:\n\n{1}",
                        (iEitherCount > 1 ? "Only one" : "One"), sbAMsg.ToString());
                    if (sbMsg.Length > 0)
                    {
                        MessageBox.Show(String.Format("Current process stopped due to the following:\n\n{0}\n{1}", sbMsg.ToString(), sOptAnswer),
                        "Incomplete Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        MessageBox.Show(sOptAnswer, "Incomplete Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else if (iEitherCount > 0 && iEitherGrpCount > 0) // group : set either one of the participant has to have value and the other can not have any value
                {
                    for (int i = 0; i < aEither.Length; i++)
                    {
                        sbAMsg.Append(aEither[i] + "\n");
                    }
                    for (int i = 0; i < aEitherGrpName.Length; i++)
                    {
                        sbGMsg.Append(aEitherGrpName[i] + "\n");
                    }
                    sOptAnswer = String.Format("{0}:\n\n{1}\nshould have values, and\n\n{2}\nmust be empty\n\nor vice versa.",
                        "All in this group ", sbGMsg.ToString(), sbAMsg.ToString());
                    if (sbMsg.Length > 0)
                    {
                        MessageBox.Show(String.Format("Current process stopped due to the following:\n\n{0}\n{1}", sbMsg.ToString(), sOptAnswer),
                        "Incomplete Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        MessageBox.Show(sOptAnswer, "Save Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    MessageBox.Show(String.Format("Current process stopped due to the following problem: \n\n{0}", sbMsg.ToString()),
                        "Incomplete Data", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else if (iInitCount > 0 && iInitVarCount > 0 || iInitEmptyCount > 0)
            {
                if (iInitEmptyCount > 0)
                {
                    MessageBox.Show("All parameters designated as \"Initialized\" or \"Specified\" must have a value.",
                        "Invalid Parameter Option", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("Initialized option was selected but some parameters were set to \"Default\".",
                    "Invalid Parameter Option", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                // The model's own data checks come last and run only when every check above
                // passed.
                sbTemp = moModel.validateDMap();
                if (sbTemp != null && sbTemp.Length > 0)
                {
                    MessageBox.Show("Please close the \"Options Screen\" and fix the following issue(s) before continuing:\n\n" + sbTemp.ToString(),
                    "Issue(s) Found", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    bResult = true;
                }
            }
            return bResult;
        }

        /// <summary>
        /// Checks and then saves to the given file, updating SettingFile, the remembered option
        /// folder, the main status text and LastAct. Returns false without saving when the check
        /// fails.
        /// </summary>
        private Boolean saveAllDGV2Xml(String strFile2Save)
        {
            Boolean bResult = false;

            // Resets the color so an earlier red failure message does not carry over.
            mMainTStripStatusLabel.ForeColor = System.Drawing.Color.Black;

            if (saveAll2Xml())
            {
                // The model returns the path it actually wrote, which may differ from the one
                // requested.
                String sFile2Save = moModel.SaveSetFile(strFile2Save);
                // SettingFile and the remembered folder change only when the written path is
                // non-empty and new.
                if  (!String.IsNullOrEmpty(sFile2Save) && SettingFile != sFile2Save)
                {
                    SettingFile = sFile2Save;
                    // Later option file dialogs open in this folder.
                    CMiscellaneous.setPath4Type(eFileTypes.optFile, System.IO.Path.GetDirectoryName(SettingFile));
                }
                mMainTStripStatusLabel.Text = String.Format("Data successfully saved to {0}", strFile2Save);

                bResult = true;
                // A saved LastAct lets optionForm_Closing store the column choices.
                LastAct = eLastAct.saved;
            }
            else
            {
                // A failed check shows red text in the main window's status bar.
                mMainTStripStatusLabel.ForeColor = System.Drawing.Color.Red;
                mMainTStripStatusLabel.Text = "Save failed";
            }
            return bResult;
        }
        
        /// <summary>
        /// Marks the form changed and copies the notes text into USERNOTES.
        /// </summary>
        private void userNotesTextBox_TextChanged(object sender, EventArgs e)
        {
            bDataChanged = true;
            moModel.optionVars["USERNOTES"].Value = ((TextBox)sender).Text;
        }

        /// <summary>
        /// Marks the form changed. For ToxicoDiffusion, with any options loaded, the text also goes
        /// into CTIT.
        /// </summary>
        private void dataFileTBox_TextChanged(object sender, EventArgs e)
        {
            bDataChanged = true;
            if (moModel.optionVars.Count > 0 && moModel.ModelName.Contains("ToxicoDiffusion"))
            {
                moModel.optionVars["CTIT"].Value = ((TextBox)sender).Text;
            }
        }
        /// <summary>
        /// Stores the box's text in the option named after the sender, but only when the text is
        /// non-empty, so clearing the box leaves the old value.
        /// </summary>
        private void dataFileTBox_Validated(object sender, EventArgs e)
        {
            if (((TextBox)sender).Text != null && !String.IsNullOrEmpty(((TextBox)sender).Text))
            {
                // The control's Name is used as the option key.
                moModel.optionVars[((TextBox)sender).Name].Value = ((TextBox)sender).Text;
            }
        }

        /// <summary>
        /// Builds the Exponential tab control with four pages captioned Model 2 to Model 5. Each
        /// page has a two-row table: a 20-pixel row of Parameters, Options and Values captions,
        /// then a scrolling panel. SetTLPCount then creates each page's grid and places it before
        /// layout resumes.
        /// </summary>
        private void InitializeOtherComponent()
        {
            // 
            // tabCtrl
            // 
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
            
            // Layout is suspended on every new container until all of them are configured and
            // SetTLPCount has added the grids.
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
            

            // Pages are added in order, so page index 0 is Model 2 and index 3 is Model 5.
            this.tabCtrl.Controls.Add(this.tabPage1);
            this.tabCtrl.Controls.Add(this.tabPage2);
            this.tabCtrl.Controls.Add(this.tabPage3);
            this.tabCtrl.Controls.Add(this.tabPage4);
            // Small fixed tab headers leave more height for the grids in the group box.
            this.tabCtrl.ItemSize = new System.Drawing.Size(50, 16);
            this.tabCtrl.Location = new System.Drawing.Point(0, 0);
            this.tabCtrl.Margin = new System.Windows.Forms.Padding(0);
            this.tabCtrl.Name = "tabCtrl";
            this.tabCtrl.Padding = new System.Drawing.Point(6, 2);
            this.tabCtrl.SelectedIndex = 0;
            this.tabCtrl.Size = new System.Drawing.Size(307, 129);
            this.tabCtrl.TabIndex = 1;
            this.tabCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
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
            this.tab1TLP.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tab1TLP.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tab1TLP.Size = new System.Drawing.Size(299, 105);
            this.tab1TLP.TabIndex = 0;
            // 
            // tab1LblTLP
            // 
            this.tab1LblTLP.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.tab1LblTLP.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tab1LblTLP.ColumnCount = 3;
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
            // tabLblParam
            // 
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
            // 
            // tabLblOptions
            // 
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
            // 
            // tabLblValues
            // 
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
            // 
            // tab2LblTLP
            // 
            this.tab2LblTLP.BackColor = System.Drawing.SystemColors.ButtonFace;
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
            // label1
            // 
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
            // 
            // lblDataFile
            // 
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
            // 
            // label3
            // 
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
            // 
            // tab3LblTLP
            // 
            this.tab3LblTLP.BackColor = System.Drawing.SystemColors.ButtonFace;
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
            // label4
            // 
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
            // 
            // label5
            // 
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
            // 
            // label6
            // 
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
            // 
            // tab4LblTLP
            // 
            this.tab4LblTLP.BackColor = System.Drawing.SystemColors.ButtonFace;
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
            // label7
            // 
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
            // 
            // label8
            // 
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
            // 
            // label9
            // 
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
            // tab4Panel
            // 
            this.tab4Panel.AutoScroll = true;
            this.tab4Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tab4Panel.Location = new System.Drawing.Point(0, 20);
            this.tab4Panel.Margin = new System.Windows.Forms.Padding(0);
            this.tab4Panel.Name = "tab4Panel";
            this.tab4Panel.Size = new System.Drawing.Size(299, 85);
            this.tab4Panel.TabIndex = 1;

            // Creates the four grids with six rows each and adds them to their panels before the
            // outer layouts resume.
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

        // used to create in-mem-obj used in ResumePanels()
        private void SetTLPCount(int nRowCount)
        {
            this.tab1TLPGrid = new System.Windows.Forms.TableLayoutPanel();
            this.tab1TLPGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.tab1TLPGrid.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tab1TLPGrid.ColumnCount = 3;
            this.tab1TLPGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 38F));
            this.tab1TLPGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30.5F));
            this.tab1TLPGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 31.5F));
            this.tab1TLPGrid.Location = new System.Drawing.Point(0, 0);
            this.tab1TLPGrid.Margin = new System.Windows.Forms.Padding(0);
            this.tab1TLPGrid.Name = "tab1TLPGrid";
            // The row count alone is set here. The row styles and height come from InitVariables.
            this.tab1TLPGrid.RowCount = nRowCount;
            this.tab1TLPGrid.TabIndex = 0;

            // 
            // tab2TLPGrid
            // 
            this.tab2TLPGrid = new System.Windows.Forms.TableLayoutPanel();
            this.tab2TLPGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.tab2TLPGrid.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tab2TLPGrid.ColumnCount = 3;
            this.tab2TLPGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 38F));
            this.tab2TLPGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30.5F));
            this.tab2TLPGrid.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 31.5F));
            this.tab2TLPGrid.Location = new System.Drawing.Point(0, 0);
            this.tab2TLPGrid.Margin = new System.Windows.Forms.Padding(0);
            this.tab2TLPGrid.Name = "tab2TLPGrid";
            this.tab2TLPGrid.RowCount = nRowCount;
            // A single 100-percent style and a fixed size start the Model 3 grid until
            // InitVariables adds its 26-pixel rows.
            this.tab2TLPGrid.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tab2TLPGrid.Size = new System.Drawing.Size(299, 85);
            this.tab2TLPGrid.TabIndex = 0;

            // 
            // tab3TLPGrid
            // 
            this.tab3TLPGrid = new System.Windows.Forms.TableLayoutPanel();
            this.tab3TLPGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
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

            // 
            // tab4TLPGrid
            // 
            this.tab4TLPGrid = new System.Windows.Forms.TableLayoutPanel();
            this.tab4TLPGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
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

            // Must run after all four grids exist, since it adds each one to its panel.
            this.ResumePanels();
        }

        // used to resume buffered information of tb*TLPGrid into panels
        private void ResumePanels()
        {
            // Each grid goes to the panel of the same number.
            this.tab1Panel.Controls.Add(this.tab1TLPGrid);
            this.tab2Panel.Controls.Add(this.tab2TLPGrid);
            this.tab3Panel.Controls.Add(this.tab3TLPGrid);
            this.tab4Panel.Controls.Add(this.tab4TLPGrid);
            // This balances the panels' SuspendLayout calls in InitializeOtherComponent.
            this.tab1Panel.ResumeLayout(false);
            this.tab2Panel.ResumeLayout(false);
            this.tab3Panel.ResumeLayout(false);
            this.tab4Panel.ResumeLayout(false);
        }

        /// <summary>
        /// Opens the data file in a data window when the box names a file that exists, choosing the
        /// main form to attach it to. When no main form can be found the click does nothing.
        /// </summary>
        private void dataFileShowBtn_Click(object sender, EventArgs e)
        {
            // An empty box or a missing file does nothing.
            if (!String.IsNullOrEmpty(dataTBox.Text) && System.IO.File.Exists(dataTBox.Text))
            {
                // The parent is mParentForm for a new file or whenever it is set; otherwise this
                // form's MDI parent is used as the main form.
                DataForm DFrm; 

                // if running from main model screen, child window stay with on mainForm
                if (bNewFile || mParentForm != null) { DFrm = new DataForm(dataTBox.Text, mParentForm); }
                else if (MdiParent != null) { DFrm = new DataForm(dataTBox.Text, (mainForm)MdiParent); }
                else { return; }

                // The window is shown only when its InitVariables succeeds.
                if (DFrm.InitVariables(false))
                {
                    DFrm.Text = "Dataset - " + dataTBox.Text;
                    DFrm.Show();
                }
            }
        }

        /// <summary>
        /// Lets the user pick an .out file. After the name passes validation it goes into the out
        /// file box and the model.
        /// </summary>
        private void outBrowseBtn_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveOutfile = new SaveFileDialog();
            saveOutfile.OverwritePrompt = true;
            saveOutfile.DefaultExt = "out";
            saveOutfile.Filter = "Out files (*.out)|*.out";
            // Starts in the folder of the current out file. A bare file name gives an empty
            // folder, which fails the existence test, so the configured output folder is tried
            // next.
            if (!String.IsNullOrEmpty(outFileTBox.Text) && System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(outFileTBox.Text)))
            {
                saveOutfile.InitialDirectory = System.IO.Path.GetDirectoryName(outFileTBox.Text);
            }
            else if (!String.IsNullOrEmpty(Settings.Default.sOutputPath) && System.IO.Directory.Exists(Settings.Default.sOutputPath))
            {
                saveOutfile.InitialDirectory = Settings.Default.sOutputPath;
            }
            
            saveOutfile.ValidateNames = true;

            // Cancel changes nothing.
            if (saveOutfile.ShowDialog() == DialogResult.OK)
            {
                eErrors Err = CMiscellaneous.validateFilename(saveOutfile.FileName, null, eFileTypes.outFile, RegError.yes);
                if (CMiscellaneous.checkEvalFileResult(Err)) 
                {
                    outFileTBox.Text = saveOutfile.FileName;
                    // Calls the Leave handler directly so the model gets the new path even though
                    // focus never left the box.
                    outFileTBox_Leave(sender, e); 
                }
            }

        }

        /// <summary>
        /// Forces a .out extension, e.g. "run.txt" becomes "run.txt.out" while "a.OUT" is kept. The
        /// d-file path replaces the final extension of the out file with ".(d)".
        /// </summary>
        private void outFileTBox_Leave(object sender, EventArgs e)
        {
            // An empty box becomes ".out", and the d-file path then becomes ".(d)".
            StringBuilder sbOut = new StringBuilder(outFileTBox.Text);
            if (sbOut.ToString().LastIndexOf(".") == -1 || sbOut.ToString().Substring(sbOut.ToString().LastIndexOf(".") + 1).ToLower() != "out")
            {
                sbOut.Append(".out");
                outFileTBox.Text = sbOut.ToString();
            }

            // Both model paths are written on every Leave, even when the text did not change.
            moModel.OutFile = sbOut.ToString();
            moModel.DFilePath = Path.ChangeExtension(sbOut.ToString(), ".(d)");
        }
    }
}
