namespace BMDS20
{
    partial class AppConfig
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AppConfig));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.configTab = new System.Windows.Forms.TabControl();
            this.reportPage = new System.Windows.Forms.TabPage();
            this.groupingCboBox = new System.Windows.Forms.ComboBox();
            this.groupByLbl = new System.Windows.Forms.Label();
            this.summaryReportChkBox = new System.Windows.Forms.CheckBox();
            this.dataPage = new System.Windows.Forms.TabPage();
            this.nDefColsTxtBox = new System.Windows.Forms.TextBox();
            this.nDefRowsTxtBox = new System.Windows.Forms.TextBox();
            this.columnLbl = new System.Windows.Forms.Label();
            this.rowLbl = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.saveBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.configTab.SuspendLayout();
            this.reportPage.SuspendLayout();
            this.dataPage.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.configTab, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 5);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(5);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 84.57297F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 15.42703F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(383, 226);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // configTab
            // 
            this.configTab.Controls.Add(this.reportPage);
            this.configTab.Controls.Add(this.dataPage);
            this.configTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.configTab.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.configTab.Location = new System.Drawing.Point(3, 3);
            this.configTab.Name = "configTab";
            this.configTab.SelectedIndex = 0;
            this.configTab.Size = new System.Drawing.Size(377, 185);
            this.configTab.TabIndex = 1;
            // 
            // reportPage
            // 
            this.reportPage.Controls.Add(this.groupingCboBox);
            this.reportPage.Controls.Add(this.groupByLbl);
            this.reportPage.Controls.Add(this.summaryReportChkBox);
            this.reportPage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.reportPage.Location = new System.Drawing.Point(4, 24);
            this.reportPage.Name = "reportPage";
            this.reportPage.Padding = new System.Windows.Forms.Padding(3);
            this.reportPage.Size = new System.Drawing.Size(369, 157);
            this.reportPage.TabIndex = 0;
            this.reportPage.Text = "Report";
            this.reportPage.UseVisualStyleBackColor = true;
            // 
            // groupingCboBox
            // 
            this.groupingCboBox.FormattingEnabled = true;
            this.groupingCboBox.Items.AddRange(new object[] {
            "End Points",
            "Data Filename"});
            this.groupingCboBox.Location = new System.Drawing.Point(121, 47);
            this.groupingCboBox.Name = "groupingCboBox";
            this.groupingCboBox.Size = new System.Drawing.Size(106, 23);
            this.groupingCboBox.TabIndex = 2;
            this.groupingCboBox.Text = "End Points";
            this.groupingCboBox.SelectedValueChanged += new System.EventHandler(this.groupChanged);
            // 
            // groupByLbl
            // 
            this.groupByLbl.AutoSize = true;
            this.groupByLbl.Location = new System.Drawing.Point(58, 50);
            this.groupByLbl.Name = "groupByLbl";
            this.groupByLbl.Size = new System.Drawing.Size(60, 15);
            this.groupByLbl.TabIndex = 1;
            this.groupByLbl.Text = "Group By:";
            // 
            // summaryReportChkBox
            // 
            this.summaryReportChkBox.AutoSize = true;
            this.summaryReportChkBox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.summaryReportChkBox.Checked = true;
            this.summaryReportChkBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.summaryReportChkBox.Location = new System.Drawing.Point(58, 16);
            this.summaryReportChkBox.Name = "summaryReportChkBox";
            this.summaryReportChkBox.Size = new System.Drawing.Size(119, 19);
            this.summaryReportChkBox.TabIndex = 0;
            this.summaryReportChkBox.Text = "Summary Report";
            this.summaryReportChkBox.UseVisualStyleBackColor = true;
            this.summaryReportChkBox.CheckedChanged += new System.EventHandler(this.summryChanged);
            // 
            // dataPage
            // 
            this.dataPage.Controls.Add(this.nDefColsTxtBox);
            this.dataPage.Controls.Add(this.nDefRowsTxtBox);
            this.dataPage.Controls.Add(this.columnLbl);
            this.dataPage.Controls.Add(this.rowLbl);
            this.dataPage.Location = new System.Drawing.Point(4, 24);
            this.dataPage.Name = "dataPage";
            this.dataPage.Padding = new System.Windows.Forms.Padding(3);
            this.dataPage.Size = new System.Drawing.Size(369, 157);
            this.dataPage.TabIndex = 1;
            this.dataPage.Text = "Data Grid";
            this.dataPage.UseVisualStyleBackColor = true;
            // 
            // nDefColsTxtBox
            // 
            this.nDefColsTxtBox.Location = new System.Drawing.Point(199, 50);
            this.nDefColsTxtBox.MaxLength = 4;
            this.nDefColsTxtBox.Name = "nDefColsTxtBox";
            this.nDefColsTxtBox.Size = new System.Drawing.Size(50, 21);
            this.nDefColsTxtBox.TabIndex = 3;
            this.nDefColsTxtBox.Text = "50";
            this.nDefColsTxtBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nDefColsTxtBox.WordWrap = false;
            this.nDefColsTxtBox.TextChanged += new System.EventHandler(this.colsChanged);
            this.nDefColsTxtBox.Validating += new System.ComponentModel.CancelEventHandler(this.TxtBox_Validating);
            // 
            // nDefRowsTxtBox
            // 
            this.nDefRowsTxtBox.Location = new System.Drawing.Point(199, 18);
            this.nDefRowsTxtBox.MaxLength = 4;
            this.nDefRowsTxtBox.Name = "nDefRowsTxtBox";
            this.nDefRowsTxtBox.Size = new System.Drawing.Size(50, 21);
            this.nDefRowsTxtBox.TabIndex = 2;
            this.nDefRowsTxtBox.Text = "100";
            this.nDefRowsTxtBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nDefRowsTxtBox.WordWrap = false;
            this.nDefRowsTxtBox.TextChanged += new System.EventHandler(this.rowsChanged);
            this.nDefRowsTxtBox.Validating += new System.ComponentModel.CancelEventHandler(this.TxtBox_Validating);
            // 
            // columnLbl
            // 
            this.columnLbl.AutoSize = true;
            this.columnLbl.Location = new System.Drawing.Point(36, 52);
            this.columnLbl.Name = "columnLbl";
            this.columnLbl.Size = new System.Drawing.Size(162, 15);
            this.columnLbl.TabIndex = 1;
            this.columnLbl.Text = "Default Number of Columns:";
            // 
            // rowLbl
            // 
            this.rowLbl.AutoSize = true;
            this.rowLbl.Location = new System.Drawing.Point(54, 20);
            this.rowLbl.Name = "rowLbl";
            this.rowLbl.Size = new System.Drawing.Size(144, 15);
            this.rowLbl.TabIndex = 0;
            this.rowLbl.Text = "Default Number of Rows:";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.saveBtn);
            this.flowLayoutPanel1.Controls.Add(this.cancelBtn);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 191);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(3);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(383, 35);
            this.flowLayoutPanel1.TabIndex = 2;
            // 
            // saveBtn
            // 
            this.saveBtn.BackColor = System.Drawing.Color.Transparent;
            this.saveBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("saveBtn.BackgroundImage")));
            this.saveBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.saveBtn.FlatAppearance.BorderSize = 0;
            this.saveBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.saveBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.saveBtn.Location = new System.Drawing.Point(287, 3);
            this.saveBtn.Margin = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.saveBtn.Name = "saveBtn";
            this.saveBtn.Size = new System.Drawing.Size(90, 33);
            this.saveBtn.TabIndex = 0;
            this.saveBtn.Text = "&Ok";
            this.saveBtn.UseVisualStyleBackColor = false;
            this.saveBtn.Click += new System.EventHandler(this.saveBtn_Click);
            // 
            // cancelBtn
            // 
            this.cancelBtn.BackColor = System.Drawing.Color.Transparent;
            this.cancelBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cancelBtn.BackgroundImage")));
            this.cancelBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.cancelBtn.FlatAppearance.BorderSize = 0;
            this.cancelBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cancelBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cancelBtn.Location = new System.Drawing.Point(193, 3);
            this.cancelBtn.Margin = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(90, 33);
            this.cancelBtn.TabIndex = 1;
            this.cancelBtn.Text = "Cancel";
            this.cancelBtn.UseVisualStyleBackColor = false;
            this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // AppConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.ClientSize = new System.Drawing.Size(389, 237);
            this.Controls.Add(this.tableLayoutPanel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AppConfig";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Application Configuration";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.configTab.ResumeLayout(false);
            this.reportPage.ResumeLayout(false);
            this.reportPage.PerformLayout();
            this.dataPage.ResumeLayout(false);
            this.dataPage.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TabControl configTab;
        private System.Windows.Forms.TabPage reportPage;
        private System.Windows.Forms.ComboBox groupingCboBox;
        private System.Windows.Forms.Label groupByLbl;
        private System.Windows.Forms.CheckBox summaryReportChkBox;
        private System.Windows.Forms.TabPage dataPage;
        private System.Windows.Forms.TextBox nDefColsTxtBox;
        private System.Windows.Forms.TextBox nDefRowsTxtBox;
        private System.Windows.Forms.Label columnLbl;
        private System.Windows.Forms.Label rowLbl;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button saveBtn;
        private System.Windows.Forms.Button cancelBtn;
    }
}
