using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BMDS20
{
    partial class setFileLocsFrm
    {
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(setFileLocsFrm));
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.fileLocationTableLayoutPanel = new TableLayoutPanel();
            this.btnOutputFiles = new Button();
            this.btnDataFiles = new Button();
            this.btnOptionFiles = new Button();
            this.tBoxSessionFiles = new TextBox();
            this.tBoxOptionFiles = new TextBox();
            this.tBoxDataFiles = new TextBox();
            this.tBoxOutputFiles = new TextBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.btnSessionFiles = new Button();
            this.label5 = new Label();
            this.tBoxTemporaryFiles = new TextBox();
            this.btnTemporaryFiles = new Button();
            this.lblPltFile = new Label();
            this.tBoxPlotFiles = new TextBox();
            this.btnPlotFiles = new Button();
            this.label7 = new Label();
            this.tBoxTenBerge = new TextBox();
            this.btnTenBerge = new Button();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.saveBtn = new Button();
            this.cancelBtn = new Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.fileLocationTableLayoutPanel.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.fileLocationTableLayoutPanel, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 1);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 85F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 15F));
            this.tableLayoutPanel1.Size = new Size(381, 272);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // fileLocationTableLayoutPanel
            // 
            this.fileLocationTableLayoutPanel.ColumnCount = 3;
            this.fileLocationTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 27F));
            this.fileLocationTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 62F));
            this.fileLocationTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 11F));
            this.fileLocationTableLayoutPanel.Controls.Add(this.btnOutputFiles, 2, 3);
            this.fileLocationTableLayoutPanel.Controls.Add(this.btnDataFiles, 2, 2);
            this.fileLocationTableLayoutPanel.Controls.Add(this.btnOptionFiles, 2, 1);
            this.fileLocationTableLayoutPanel.Controls.Add(this.tBoxSessionFiles, 1, 0);
            this.fileLocationTableLayoutPanel.Controls.Add(this.tBoxOptionFiles, 1, 1);
            this.fileLocationTableLayoutPanel.Controls.Add(this.tBoxDataFiles, 1, 2);
            this.fileLocationTableLayoutPanel.Controls.Add(this.tBoxOutputFiles, 1, 3);
            this.fileLocationTableLayoutPanel.Controls.Add(this.label1, 0, 0);
            this.fileLocationTableLayoutPanel.Controls.Add(this.label2, 0, 1);
            this.fileLocationTableLayoutPanel.Controls.Add(this.label3, 0, 2);
            this.fileLocationTableLayoutPanel.Controls.Add(this.label4, 0, 3);
            this.fileLocationTableLayoutPanel.Controls.Add(this.btnSessionFiles, 2, 0);
            this.fileLocationTableLayoutPanel.Controls.Add(this.label5, 0, 4);
            this.fileLocationTableLayoutPanel.Controls.Add(this.tBoxTemporaryFiles, 1, 4);
            this.fileLocationTableLayoutPanel.Controls.Add(this.btnTemporaryFiles, 2, 4);
            this.fileLocationTableLayoutPanel.Controls.Add(this.lblPltFile, 0, 5);
            this.fileLocationTableLayoutPanel.Controls.Add(this.tBoxPlotFiles, 1, 5);
            this.fileLocationTableLayoutPanel.Controls.Add(this.btnPlotFiles, 2, 5);
            this.fileLocationTableLayoutPanel.Controls.Add(this.label7, 0, 6);
            this.fileLocationTableLayoutPanel.Controls.Add(this.tBoxTenBerge, 1, 6);
            this.fileLocationTableLayoutPanel.Controls.Add(this.btnTenBerge, 2, 6);
            this.fileLocationTableLayoutPanel.Dock = DockStyle.Fill;
            this.fileLocationTableLayoutPanel.Location = new Point(3, 10);
            this.fileLocationTableLayoutPanel.Margin = new Padding(3, 10, 3, 10);
            this.fileLocationTableLayoutPanel.Name = "fileLocationTableLayoutPanel";
            this.fileLocationTableLayoutPanel.RowCount = 7;
            this.fileLocationTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 14.28571F));
            this.fileLocationTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 14.28571F));
            this.fileLocationTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 14.28571F));
            this.fileLocationTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 14.28571F));
            this.fileLocationTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 14.28571F));
            this.fileLocationTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 14.28571F));
            this.fileLocationTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 14.28571F));
            this.fileLocationTableLayoutPanel.Size = new Size(375, 211);
            this.fileLocationTableLayoutPanel.TabIndex = 1;
            // 
            // btnOutputFiles
            // 
            this.btnOutputFiles.Dock = DockStyle.Fill;
            this.btnOutputFiles.Location = new Point(336, 93);
            this.btnOutputFiles.Name = "btnOutputFiles";
            this.btnOutputFiles.Size = new Size(36, 24);
            this.btnOutputFiles.TabIndex = 8;
            this.btnOutputFiles.Text = "...";
            this.btnOutputFiles.UseVisualStyleBackColor = true;
            this.btnOutputFiles.Click += new System.EventHandler(this.btnOutputFiles_Click);
            // 
            // btnDataFiles
            // 
            this.btnDataFiles.Dock = DockStyle.Fill;
            this.btnDataFiles.Location = new Point(336, 63);
            this.btnDataFiles.Name = "btnDataFiles";
            this.btnDataFiles.Size = new Size(36, 24);
            this.btnDataFiles.TabIndex = 6;
            this.btnDataFiles.Text = "...";
            this.btnDataFiles.UseVisualStyleBackColor = true;
            this.btnDataFiles.Click += new System.EventHandler(this.btnDataFiles_Click);
            // 
            // btnOptionFiles
            // 
            this.btnOptionFiles.Dock = DockStyle.Fill;
            this.btnOptionFiles.Location = new Point(336, 33);
            this.btnOptionFiles.Name = "btnOptionFiles";
            this.btnOptionFiles.Size = new Size(36, 24);
            this.btnOptionFiles.TabIndex = 4;
            this.btnOptionFiles.Text = "...";
            this.btnOptionFiles.UseVisualStyleBackColor = true;
            this.btnOptionFiles.Click += new System.EventHandler(this.btnOptionFiles_Click);
            // 
            // tBoxSessionFiles
            // 
            this.tBoxSessionFiles.Dock = DockStyle.Fill;
            this.tBoxSessionFiles.Location = new Point(104, 3);
            this.tBoxSessionFiles.Name = "tBoxSessionFiles";
            this.tBoxSessionFiles.Size = new Size(226, 20);
            this.tBoxSessionFiles.TabIndex = 1;
            // 
            // tBoxOptionFiles
            // 
            this.tBoxOptionFiles.Dock = DockStyle.Fill;
            this.tBoxOptionFiles.Location = new Point(104, 33);
            this.tBoxOptionFiles.Name = "tBoxOptionFiles";
            this.tBoxOptionFiles.Size = new Size(226, 20);
            this.tBoxOptionFiles.TabIndex = 3;
            // 
            // tBoxDataFiles
            // 
            this.tBoxDataFiles.Dock = DockStyle.Fill;
            this.tBoxDataFiles.Location = new Point(104, 63);
            this.tBoxDataFiles.Name = "tBoxDataFiles";
            this.tBoxDataFiles.Size = new Size(226, 20);
            this.tBoxDataFiles.TabIndex = 5;
            this.tBoxDataFiles.TextChanged += new System.EventHandler(this.tBoxDataFiles_TextChanged);
            // 
            // tBoxOutputFiles
            // 
            this.tBoxOutputFiles.Dock = DockStyle.Fill;
            this.tBoxOutputFiles.Location = new Point(104, 93);
            this.tBoxOutputFiles.Name = "tBoxOutputFiles";
            this.tBoxOutputFiles.Size = new Size(226, 20);
            this.tBoxOutputFiles.TabIndex = 7;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = DockStyle.Fill;
            this.label1.Location = new Point(3, 0);
            this.label1.Margin = new Padding(3, 0, 0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(98, 30);
            this.label1.TabIndex = 10;
            this.label1.Text = "Session Files:";
            this.label1.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = DockStyle.Fill;
            this.label2.Location = new Point(3, 30);
            this.label2.Margin = new Padding(3, 0, 0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(98, 30);
            this.label2.TabIndex = 11;
            this.label2.Text = "Option Files:";
            this.label2.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Dock = DockStyle.Fill;
            this.label3.Location = new Point(3, 60);
            this.label3.Margin = new Padding(3, 0, 0, 0);
            this.label3.Name = "label3";
            this.label3.Size = new Size(98, 30);
            this.label3.TabIndex = 12;
            this.label3.Text = "Data Files:";
            this.label3.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Dock = DockStyle.Fill;
            this.label4.Location = new Point(3, 90);
            this.label4.Margin = new Padding(3, 0, 0, 0);
            this.label4.Name = "label4";
            this.label4.Size = new Size(98, 30);
            this.label4.TabIndex = 13;
            this.label4.Text = "Output Files:";
            this.label4.TextAlign = ContentAlignment.MiddleRight;
            // 
            // btnSessionFiles
            // 
            this.btnSessionFiles.Dock = DockStyle.Fill;
            this.btnSessionFiles.Location = new Point(336, 3);
            this.btnSessionFiles.Name = "btnSessionFiles";
            this.btnSessionFiles.Size = new Size(36, 24);
            this.btnSessionFiles.TabIndex = 2;
            this.btnSessionFiles.Text = "...";
            this.btnSessionFiles.UseVisualStyleBackColor = true;
            this.btnSessionFiles.Click += new System.EventHandler(this.btnSessionFiles_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Dock = DockStyle.Fill;
            this.label5.Location = new Point(3, 120);
            this.label5.Margin = new Padding(3, 0, 0, 0);
            this.label5.Name = "label5";
            this.label5.Size = new Size(98, 30);
            this.label5.TabIndex = 14;
            this.label5.Text = "Temporary Files:";
            this.label5.TextAlign = ContentAlignment.MiddleRight;
            // 
            // tBoxTemporaryFiles
            // 
            this.tBoxTemporaryFiles.Dock = DockStyle.Fill;
            this.tBoxTemporaryFiles.Location = new Point(104, 123);
            this.tBoxTemporaryFiles.Name = "tBoxTemporaryFiles";
            this.tBoxTemporaryFiles.Size = new Size(226, 20);
            this.tBoxTemporaryFiles.TabIndex = 9;
            // 
            // btnTemporaryFiles
            // 
            this.btnTemporaryFiles.Dock = DockStyle.Fill;
            this.btnTemporaryFiles.Location = new Point(336, 123);
            this.btnTemporaryFiles.Name = "btnTemporaryFiles";
            this.btnTemporaryFiles.Size = new Size(36, 24);
            this.btnTemporaryFiles.TabIndex = 10;
            this.btnTemporaryFiles.Text = "...";
            this.btnTemporaryFiles.UseVisualStyleBackColor = true;
            this.btnTemporaryFiles.Click += new System.EventHandler(this.btnTemporaryFiles_Click);
            // 
            // lblPltFile
            // 
            this.lblPltFile.AutoSize = true;
            this.lblPltFile.Dock = DockStyle.Fill;
            this.lblPltFile.Location = new Point(3, 150);
            this.lblPltFile.Name = "lblPltFile";
            this.lblPltFile.Size = new Size(95, 30);
            this.lblPltFile.TabIndex = 20;
            this.lblPltFile.Text = "Plot Files:";
            this.lblPltFile.TextAlign = ContentAlignment.MiddleRight;
            // 
            // tBoxPlotFiles
            // 
            this.tBoxPlotFiles.Dock = DockStyle.Fill;
            this.tBoxPlotFiles.Location = new Point(104, 153);
            this.tBoxPlotFiles.Name = "tBoxPlotFiles";
            this.tBoxPlotFiles.Size = new Size(226, 20);
            this.tBoxPlotFiles.TabIndex = 11;
            // 
            // btnPlotFiles
            // 
            this.btnPlotFiles.Dock = DockStyle.Fill;
            this.btnPlotFiles.Location = new Point(336, 153);
            this.btnPlotFiles.Name = "btnPlotFiles";
            this.btnPlotFiles.Size = new Size(36, 24);
            this.btnPlotFiles.TabIndex = 12;
            this.btnPlotFiles.Text = "...";
            this.btnPlotFiles.UseVisualStyleBackColor = true;
            this.btnPlotFiles.Click += new System.EventHandler(this.btnPlotFiles_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Dock = DockStyle.Fill;
            this.label7.Location = new Point(3, 180);
            this.label7.Name = "label7";
            this.label7.Size = new Size(95, 31);
            this.label7.TabIndex = 23;
            this.label7.Text = "tenBerge Files:";
            this.label7.TextAlign = ContentAlignment.MiddleRight;
            // 
            // tBoxTenBerge
            // 
            this.tBoxTenBerge.Dock = DockStyle.Fill;
            this.tBoxTenBerge.Location = new Point(104, 183);
            this.tBoxTenBerge.Name = "tBoxTenBerge";
            this.tBoxTenBerge.Size = new Size(226, 20);
            this.tBoxTenBerge.TabIndex = 13;
            // 
            // btnTenBerge
            // 
            this.btnTenBerge.Dock = DockStyle.Fill;
            this.btnTenBerge.Location = new Point(336, 183);
            this.btnTenBerge.Name = "btnTenBerge";
            this.btnTenBerge.Size = new Size(36, 25);
            this.btnTenBerge.TabIndex = 14;
            this.btnTenBerge.Text = "...";
            this.btnTenBerge.UseVisualStyleBackColor = true;
            this.btnTenBerge.Click += new System.EventHandler(this.btnTenBerge_Click);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.saveBtn);
            this.flowLayoutPanel1.Controls.Add(this.cancelBtn);
            this.flowLayoutPanel1.Dock = DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new Point(3, 231);
            this.flowLayoutPanel1.Margin = new Padding(3, 0, 3, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new Size(375, 41);
            this.flowLayoutPanel1.TabIndex = 2;
            // 
            // saveBtn
            // 
            this.saveBtn.BackColor = Color.Transparent;
            this.saveBtn.BackgroundImage = (Image)resources.GetObject("saveBtn.BackgroundImage");
            this.saveBtn.BackgroundImageLayout = ImageLayout.Stretch;
            this.saveBtn.FlatAppearance.BorderSize = 0;
            this.saveBtn.FlatStyle = FlatStyle.Flat;
            this.saveBtn.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.saveBtn.Location = new Point(285, 0);
            this.saveBtn.Margin = new Padding(2, 0, 0, 0);
            this.saveBtn.Name = "saveBtn";
            this.saveBtn.Size = new Size(90, 33);
            this.saveBtn.TabIndex = 15;
            this.saveBtn.Text = "&Ok";
            this.saveBtn.UseVisualStyleBackColor = false;
            this.saveBtn.Click += new System.EventHandler(this.saveBtn_Click);
            // 
            // cancelBtn
            // 
            this.cancelBtn.BackColor = Color.Transparent;
            this.cancelBtn.BackgroundImage = (Image)resources.GetObject("cancelBtn.BackgroundImage");
            this.cancelBtn.BackgroundImageLayout = ImageLayout.Stretch;
            this.cancelBtn.FlatAppearance.BorderSize = 0;
            this.cancelBtn.FlatStyle = FlatStyle.Flat;
            this.cancelBtn.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.cancelBtn.Location = new Point(191, 0);
            this.cancelBtn.Margin = new Padding(0, 0, 2, 0);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new Size(90, 33);
            this.cancelBtn.TabIndex = 16;
            this.cancelBtn.Text = "Cancel";
            this.cancelBtn.UseVisualStyleBackColor = false;
            this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // setFileLocsFrm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(381, 272);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "setFileLocsFrm";
            this.Text = "File Type Default Directory";
            this.Load += new System.EventHandler(this.setFileLocsFrm_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.fileLocationTableLayoutPanel.ResumeLayout(false);
            this.fileLocationTableLayoutPanel.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel fileLocationTableLayoutPanel;
        private Button btnTemporaryFiles;
        private Button btnOutputFiles;
        private Button btnDataFiles;
        private Button btnOptionFiles;
        private TextBox tBoxSessionFiles;
        private TextBox tBoxOptionFiles;
        private TextBox tBoxDataFiles;
        private TextBox tBoxOutputFiles;
        private TextBox tBoxTemporaryFiles;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Button btnSessionFiles;
        private FlowLayoutPanel flowLayoutPanel1;
        private Button saveBtn;
        private Button cancelBtn;
        private Label lblPltFile;
        private TextBox tBoxPlotFiles;
        private Button btnPlotFiles;
        private Label label7;
        private TextBox tBoxTenBerge;
        private Button btnTenBerge;
    }
}
