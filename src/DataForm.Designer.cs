namespace BMDS20
{
    partial class DataForm
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataForm));
            this.menuStrip2 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveDataAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importDataFromToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.impTabDelimitedTextFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.impSpaceDelimitedTextFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.impCommaSeparatedValuesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.impExcelFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bMDS1xxDatasetsetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportDataToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabDelimitedTextFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.spaceDelimitedTextFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.commaSeparatedValuesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dataGridToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.columnToolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.addColumnsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.rowToolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.addRowsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.insertRowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.insertColumnToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteRowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteColumnToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip2 = new System.Windows.Forms.StatusStrip();
            this.dataGridViewContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.renameColumnToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.transformColumnToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripGroupComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.toolModelStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripProceedButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripTestTrendButton = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.modelContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cutPasteContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cutToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.selectAllToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsStatusLabelData = new System.Windows.Forms.ToolStripStatusLabel();
            this.menuStrip2.SuspendLayout();
            this.statusStrip2.SuspendLayout();
            this.dataGridViewContextMenuStrip.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.cutPasteContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip2
            // 
            this.menuStrip2.AllowMerge = false;
            this.menuStrip2.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.menuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.dataGridToolStripMenuItem});
            this.menuStrip2.Location = new System.Drawing.Point(0, 0);
            this.menuStrip2.Name = "menuStrip2";
            this.menuStrip2.Size = new System.Drawing.Size(746, 24);
            this.menuStrip2.TabIndex = 0;
            this.menuStrip2.Text = "menuStrip2";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveDataToolStripMenuItem,
            this.saveDataAsToolStripMenuItem,
            this.importDataFromToolStripMenuItem,
            this.exportDataToToolStripMenuItem,
            this.closeDataToolStripMenuItem});
            this.fileToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
            this.fileToolStripMenuItem.Text = "&File";
            this.fileToolStripMenuItem.DropDownOpening += new System.EventHandler(this.fileToolStripMenuItem_DropDownOpening);
            // 
            // saveDataToolStripMenuItem
            // 
            this.saveDataToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.saveDataToolStripMenuItem.Name = "saveDataToolStripMenuItem";
            this.saveDataToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.saveDataToolStripMenuItem.Text = "Save Dataset";
            this.saveDataToolStripMenuItem.Click += new System.EventHandler(this.saveDataToolStripMenuItem_Click);
            // 
            // saveDataAsToolStripMenuItem
            // 
            this.saveDataAsToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.saveDataAsToolStripMenuItem.Name = "saveDataAsToolStripMenuItem";
            this.saveDataAsToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.saveDataAsToolStripMenuItem.Text = "Save Dataset As...";
            this.saveDataAsToolStripMenuItem.Click += new System.EventHandler(this.saveDataAsToolStripMenuItem_Click);
            // 
            // importDataFromToolStripMenuItem
            // 
            this.importDataFromToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.impTabDelimitedTextFileToolStripMenuItem,
            this.impSpaceDelimitedTextFileToolStripMenuItem,
            this.impCommaSeparatedValuesToolStripMenuItem,
            this.impExcelFileToolStripMenuItem,
            this.bMDS1xxDatasetsetToolStripMenuItem});
            this.importDataFromToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.importDataFromToolStripMenuItem.Name = "importDataFromToolStripMenuItem";
            this.importDataFromToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.importDataFromToolStripMenuItem.Text = "Import Data From";
            // 
            // impTabDelimitedTextFileToolStripMenuItem
            // 
            this.impTabDelimitedTextFileToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.impTabDelimitedTextFileToolStripMenuItem.Name = "impTabDelimitedTextFileToolStripMenuItem";
            this.impTabDelimitedTextFileToolStripMenuItem.Size = new System.Drawing.Size(269, 22);
            this.impTabDelimitedTextFileToolStripMenuItem.Text = "Tab Delimited Text File (*.txt)";
            this.impTabDelimitedTextFileToolStripMenuItem.Click += new System.EventHandler(this.impTabDelimitedTextFileToolStripMenuItem_Click);
            // 
            // impSpaceDelimitedTextFileToolStripMenuItem
            // 
            this.impSpaceDelimitedTextFileToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.impSpaceDelimitedTextFileToolStripMenuItem.Name = "impSpaceDelimitedTextFileToolStripMenuItem";
            this.impSpaceDelimitedTextFileToolStripMenuItem.Size = new System.Drawing.Size(269, 22);
            this.impSpaceDelimitedTextFileToolStripMenuItem.Text = "Space Delimited Text File (*.txt)";
            this.impSpaceDelimitedTextFileToolStripMenuItem.Click += new System.EventHandler(this.impSpaceDelimitedTextFileToolStripMenuItem_Click);
            // 
            // impCommaSeparatedValuesToolStripMenuItem
            // 
            this.impCommaSeparatedValuesToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.impCommaSeparatedValuesToolStripMenuItem.Name = "impCommaSeparatedValuesToolStripMenuItem";
            this.impCommaSeparatedValuesToolStripMenuItem.Size = new System.Drawing.Size(269, 22);
            this.impCommaSeparatedValuesToolStripMenuItem.Text = "Comma Separated Values (*.csv)";
            this.impCommaSeparatedValuesToolStripMenuItem.Click += new System.EventHandler(this.impCommaSeparatedValuesToolStripMenuItem_Click);
            // 
            // impExcelFileToolStripMenuItem
            // 
            this.impExcelFileToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.impExcelFileToolStripMenuItem.Name = "impExcelFileToolStripMenuItem";
            this.impExcelFileToolStripMenuItem.Size = new System.Drawing.Size(269, 22);
            this.impExcelFileToolStripMenuItem.Text = "Excel File (*.xls)";
            this.impExcelFileToolStripMenuItem.Click += new System.EventHandler(this.impExcelFileToolStripMenuItem_Click);
            // 
            // bMDS1xxDatasetsetToolStripMenuItem
            // 
            this.bMDS1xxDatasetsetToolStripMenuItem.Name = "bMDS1xxDatasetsetToolStripMenuItem";
            this.bMDS1xxDatasetsetToolStripMenuItem.Size = new System.Drawing.Size(269, 22);
            this.bMDS1xxDatasetsetToolStripMenuItem.Text = "BMDS 1.xx Dataset (*.set)";
            this.bMDS1xxDatasetsetToolStripMenuItem.Click += new System.EventHandler(this.bMDS1xxDatasetsetToolStripMenuItem_Click);
            // 
            // exportDataToToolStripMenuItem
            // 
            this.exportDataToToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tabDelimitedTextFileToolStripMenuItem,
            this.spaceDelimitedTextFileToolStripMenuItem,
            this.commaSeparatedValuesToolStripMenuItem});
            this.exportDataToToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.exportDataToToolStripMenuItem.Name = "exportDataToToolStripMenuItem";
            this.exportDataToToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.exportDataToToolStripMenuItem.Text = "Export Data To";
            // 
            // tabDelimitedTextFileToolStripMenuItem
            // 
            this.tabDelimitedTextFileToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.tabDelimitedTextFileToolStripMenuItem.Name = "tabDelimitedTextFileToolStripMenuItem";
            this.tabDelimitedTextFileToolStripMenuItem.Size = new System.Drawing.Size(269, 22);
            this.tabDelimitedTextFileToolStripMenuItem.Text = "Tab Delimited Text File (*.txt)";
            this.tabDelimitedTextFileToolStripMenuItem.Click += new System.EventHandler(this.tabDelimitedTextFileToolStripMenuItem_Click);
            // 
            // spaceDelimitedTextFileToolStripMenuItem
            // 
            this.spaceDelimitedTextFileToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.spaceDelimitedTextFileToolStripMenuItem.Name = "spaceDelimitedTextFileToolStripMenuItem";
            this.spaceDelimitedTextFileToolStripMenuItem.Size = new System.Drawing.Size(269, 22);
            this.spaceDelimitedTextFileToolStripMenuItem.Text = "Space Delimited Text File (*.txt)";
            this.spaceDelimitedTextFileToolStripMenuItem.Click += new System.EventHandler(this.spaceDelimitedTextFileToolStripMenuItem_Click);
            // 
            // commaSeparatedValuesToolStripMenuItem
            // 
            this.commaSeparatedValuesToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Replace;
            this.commaSeparatedValuesToolStripMenuItem.Name = "commaSeparatedValuesToolStripMenuItem";
            this.commaSeparatedValuesToolStripMenuItem.Size = new System.Drawing.Size(269, 22);
            this.commaSeparatedValuesToolStripMenuItem.Text = "Comma Separated Values (*.csv)";
            this.commaSeparatedValuesToolStripMenuItem.Click += new System.EventHandler(this.commaSeparatedValuesToolStripMenuItem_Click);
            // 
            // closeDataToolStripMenuItem
            // 
            this.closeDataToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.closeDataToolStripMenuItem.MergeIndex = 13;
            this.closeDataToolStripMenuItem.Name = "closeDataToolStripMenuItem";
            this.closeDataToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.closeDataToolStripMenuItem.Text = "Close Dataset";
            this.closeDataToolStripMenuItem.Click += new System.EventHandler(this.closeDataToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.toolStripSeparator4,
            this.selectAllToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(41, 20);
            this.editToolStripMenuItem.Text = "&Edit";
            this.editToolStripMenuItem.DropDownOpening += new System.EventHandler(this.editToolStripMenuItem_DropDownOpening);
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this.cutToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this.cutToolStripMenuItem.Text = "Cut";
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(148, 6);
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this.selectAllToolStripMenuItem.Text = "Select All";
            this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
            // 
            // dataGridToolStripMenuItem
            // 
            this.dataGridToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.columnToolStripComboBox,
            this.addColumnsToolStripMenuItem,
            this.toolStripSeparator1,
            this.rowToolStripComboBox,
            this.addRowsToolStripMenuItem,
            this.toolStripSeparator2,
            this.insertRowToolStripMenuItem,
            this.insertColumnToolStripMenuItem,
            this.toolStripSeparator3,
            this.deleteRowToolStripMenuItem,
            this.deleteColumnToolStripMenuItem});
            this.dataGridToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.dataGridToolStripMenuItem.MergeIndex = 4;
            this.dataGridToolStripMenuItem.Name = "dataGridToolStripMenuItem";
            this.dataGridToolStripMenuItem.Size = new System.Drawing.Size(73, 20);
            this.dataGridToolStripMenuItem.Text = "&Data Grid";
            this.dataGridToolStripMenuItem.DropDownOpening += new System.EventHandler(this.dataGridToolStripMenuItem_DropDownOpening);
            // 
            // columnToolStripComboBox
            // 
            this.columnToolStripComboBox.AutoCompleteCustomSource.AddRange(new string[] {
            "1 Column",
            "2 Columns",
            "5 Columns",
            "10 Columns",
            "20 Columns"});
            this.columnToolStripComboBox.Items.AddRange(new object[] {
            "1 Column",
            "2 Columns",
            "5 Columns",
            "10 Columns"});
            this.columnToolStripComboBox.Name = "columnToolStripComboBox";
            this.columnToolStripComboBox.Size = new System.Drawing.Size(121, 23);
            // 
            // addColumnsToolStripMenuItem
            // 
            this.addColumnsToolStripMenuItem.Name = "addColumnsToolStripMenuItem";
            this.addColumnsToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.addColumnsToolStripMenuItem.Text = "Add Column(s)";
            this.addColumnsToolStripMenuItem.Click += new System.EventHandler(this.addColumnsToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(178, 6);
            // 
            // rowToolStripComboBox
            // 
            this.rowToolStripComboBox.AutoCompleteCustomSource.AddRange(new string[] {
            "1 Row",
            "2 Rows",
            "5 Rows",
            "10 Rows",
            "20 Rows"});
            this.rowToolStripComboBox.Enabled = false;
            this.rowToolStripComboBox.Items.AddRange(new object[] {
            "1 Row",
            "2 Rows",
            "5 Rows",
            "10 Rows",
            "50 Rows",
            "100 Rows"});
            this.rowToolStripComboBox.Name = "rowToolStripComboBox";
            this.rowToolStripComboBox.Size = new System.Drawing.Size(121, 23);
            // 
            // addRowsToolStripMenuItem
            // 
            this.addRowsToolStripMenuItem.Enabled = false;
            this.addRowsToolStripMenuItem.Name = "addRowsToolStripMenuItem";
            this.addRowsToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.addRowsToolStripMenuItem.Text = "Add Row(s)";
            this.addRowsToolStripMenuItem.Click += new System.EventHandler(this.addRowsToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(178, 6);
            // 
            // insertRowToolStripMenuItem
            // 
            this.insertRowToolStripMenuItem.Name = "insertRowToolStripMenuItem";
            this.insertRowToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.insertRowToolStripMenuItem.Text = "Insert Row";
            this.insertRowToolStripMenuItem.Click += new System.EventHandler(this.insertRowToolStripMenuItem_Click);
            // 
            // insertColumnToolStripMenuItem
            // 
            this.insertColumnToolStripMenuItem.Name = "insertColumnToolStripMenuItem";
            this.insertColumnToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.insertColumnToolStripMenuItem.Text = "Insert Column";
            this.insertColumnToolStripMenuItem.Click += new System.EventHandler(this.insertColumnToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(178, 6);
            // 
            // deleteRowToolStripMenuItem
            // 
            this.deleteRowToolStripMenuItem.Enabled = false;
            this.deleteRowToolStripMenuItem.Name = "deleteRowToolStripMenuItem";
            this.deleteRowToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.deleteRowToolStripMenuItem.Text = "Delete Row";
            this.deleteRowToolStripMenuItem.Click += new System.EventHandler(this.deleteRowToolStripMenuItem_Click);
            // 
            // deleteColumnToolStripMenuItem
            // 
            this.deleteColumnToolStripMenuItem.Enabled = false;
            this.deleteColumnToolStripMenuItem.Name = "deleteColumnToolStripMenuItem";
            this.deleteColumnToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.deleteColumnToolStripMenuItem.Text = "Delete Column";
            this.deleteColumnToolStripMenuItem.Click += new System.EventHandler(this.deleteColumnToolStripMenuItem_Click);
            // 
            // statusStrip2
            // 
            this.statusStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsStatusLabelData});
            this.statusStrip2.Location = new System.Drawing.Point(0, 224);
            this.statusStrip2.Name = "statusStrip2";
            this.statusStrip2.Size = new System.Drawing.Size(746, 22);
            this.statusStrip2.TabIndex = 1;
            this.statusStrip2.Text = "statusStrip1";
            // 
            // dataGridViewContextMenuStrip
            // 
            this.dataGridViewContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.renameColumnToolStripMenuItem,
            this.transformColumnToolStripMenuItem});
            this.dataGridViewContextMenuStrip.Name = "dataGridViewContextMenuStrip";
            this.dataGridViewContextMenuStrip.Size = new System.Drawing.Size(201, 52);
            this.dataGridViewContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.cutPasteContextMenuStrip_Opening);
            // 
            // renameColumnToolStripMenuItem
            // 
            this.renameColumnToolStripMenuItem.Name = "renameColumnToolStripMenuItem";
            this.renameColumnToolStripMenuItem.Size = new System.Drawing.Size(200, 24);
            this.renameColumnToolStripMenuItem.Text = "Rename Column";
            this.renameColumnToolStripMenuItem.Click += new System.EventHandler(this.renameColumnToolStripMenuItem_Click);
            // 
            // transformColumnToolStripMenuItem
            // 
            this.transformColumnToolStripMenuItem.Name = "transformColumnToolStripMenuItem";
            this.transformColumnToolStripMenuItem.Size = new System.Drawing.Size(200, 24);
            this.transformColumnToolStripMenuItem.Text = "Transform Column";
            this.transformColumnToolStripMenuItem.Click += new System.EventHandler(this.transformColumnToolStripMenuItem_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.toolStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.toolStrip1.Font = new System.Drawing.Font("Tahoma", 9.25F);
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(25, 25);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.toolStripGroupComboBox,
            this.toolStripSeparator5,
            this.toolStripLabel2,
            this.toolModelStripDropDownButton,
            this.toolStripSeparator6,
            this.toolStripProceedButton,
            this.toolStripTestTrendButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 24);
            this.toolStrip1.MaximumSize = new System.Drawing.Size(0, 32);
            this.toolStrip1.MinimumSize = new System.Drawing.Size(0, 32);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(746, 32);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(79, 29);
            this.toolStripLabel1.Text = "Model Type:";
            // 
            // toolStripGroupComboBox
            // 
            this.toolStripGroupComboBox.AutoSize = false;
            this.toolStripGroupComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripGroupComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Standard;
            this.toolStripGroupComboBox.Margin = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.toolStripGroupComboBox.Name = "toolStripGroupComboBox";
            this.toolStripGroupComboBox.Size = new System.Drawing.Size(160, 23);
            this.toolStripGroupComboBox.SelectedIndexChanged += new System.EventHandler(this.toolStripGroupComboBox_SelectedIndexChanged);
            this.toolStripGroupComboBox.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStripGroupComboBox_Paint);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 32);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Margin = new System.Windows.Forms.Padding(10, 1, 0, 2);
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(84, 29);
            this.toolStripLabel2.Text = "Model Name:";
            // 
            // toolModelStripDropDownButton
            // 
            this.toolModelStripDropDownButton.AutoSize = false;
            this.toolModelStripDropDownButton.BackColor = System.Drawing.SystemColors.Menu;
            this.toolModelStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolModelStripDropDownButton.Enabled = false;
            this.toolModelStripDropDownButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this.toolModelStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolModelStripDropDownButton.Margin = new System.Windows.Forms.Padding(0, 1, 10, 2);
            this.toolModelStripDropDownButton.Name = "toolModelStripDropDownButton";
            this.toolModelStripDropDownButton.Size = new System.Drawing.Size(175, 22);
            this.toolModelStripDropDownButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolModelStripDropDownButton.ToolTipText = "Select Model Name";
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 32);
            // 
            // toolStripProceedButton
            // 
            this.toolStripProceedButton.BackgroundImage = global::BMDS20.Properties.Resources.button_smallBlue_search;
            this.toolStripProceedButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolStripProceedButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripProceedButton.Enabled = false;
            this.toolStripProceedButton.Font = new System.Drawing.Font("Tahoma", 10.25F, System.Drawing.FontStyle.Bold);
            this.toolStripProceedButton.Image = ((System.Drawing.Image)(resources.GetObject("toolStripProceedButton.Image")));
            this.toolStripProceedButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripProceedButton.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.toolStripProceedButton.Name = "toolStripProceedButton";
            this.toolStripProceedButton.Padding = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.toolStripProceedButton.Size = new System.Drawing.Size(74, 32);
            this.toolStripProceedButton.Text = "Proceed";
            this.toolStripProceedButton.Click += new System.EventHandler(this.toolStripProceedButton_Click);
            this.toolStripProceedButton.Paint += new System.Windows.Forms.PaintEventHandler(this.toolStripProceedButton_Paint);
            // 
            // toolStripTestTrendButton
            // 
            this.toolStripTestTrendButton.BackgroundImage = global::BMDS20.Properties.Resources.button_smallBlue_search;
            this.toolStripTestTrendButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolStripTestTrendButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripTestTrendButton.Enabled = false;
            this.toolStripTestTrendButton.Font = new System.Drawing.Font("Tahoma", 10.25F, System.Drawing.FontStyle.Bold);
            this.toolStripTestTrendButton.Image = ((System.Drawing.Image)(resources.GetObject("toolStripTestTrendButton.Image")));
            this.toolStripTestTrendButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripTestTrendButton.Margin = new System.Windows.Forms.Padding(4, 0, 0, 0);
            this.toolStripTestTrendButton.Name = "toolStripTestTrendButton";
            this.toolStripTestTrendButton.Size = new System.Drawing.Size(87, 32);
            this.toolStripTestTrendButton.Text = "Trend Test";
            this.toolStripTestTrendButton.ToolTipText = "Click to run/see result";
            this.toolStripTestTrendButton.Click += new System.EventHandler(this.toolStripTestTrendButton_Click);
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 56);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(5);
            this.panel1.Size = new System.Drawing.Size(746, 168);
            this.panel1.TabIndex = 4;
            // 
            // modelContextMenuStrip
            // 
            this.modelContextMenuStrip.Name = "modelContextMenuStrip";
            this.modelContextMenuStrip.Size = new System.Drawing.Size(61, 4);
            // 
            // cutPasteContextMenuStrip
            // 
            this.cutPasteContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cutToolStripMenuItem1,
            this.copyToolStripMenuItem1,
            this.pasteToolStripMenuItem1,
            this.deleteToolStripMenuItem1,
            this.toolStripSeparator7,
            this.selectAllToolStripMenuItem1});
            this.cutPasteContextMenuStrip.Name = "cutPasteContextMenuStrip";
            this.cutPasteContextMenuStrip.Size = new System.Drawing.Size(165, 120);
            this.cutPasteContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.cutPasteContextMenuStrip_Opening);
            // 
            // cutToolStripMenuItem1
            // 
            this.cutToolStripMenuItem1.Name = "cutToolStripMenuItem1";
            this.cutToolStripMenuItem1.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this.cutToolStripMenuItem1.Size = new System.Drawing.Size(164, 22);
            this.cutToolStripMenuItem1.Text = "Cut";
            this.cutToolStripMenuItem1.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem1
            // 
            this.copyToolStripMenuItem1.Name = "copyToolStripMenuItem1";
            this.copyToolStripMenuItem1.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.copyToolStripMenuItem1.Size = new System.Drawing.Size(164, 22);
            this.copyToolStripMenuItem1.Text = "Copy";
            this.copyToolStripMenuItem1.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem1
            // 
            this.pasteToolStripMenuItem1.Name = "pasteToolStripMenuItem1";
            this.pasteToolStripMenuItem1.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.pasteToolStripMenuItem1.Size = new System.Drawing.Size(164, 22);
            this.pasteToolStripMenuItem1.Text = "Paste";
            this.pasteToolStripMenuItem1.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem1
            // 
            this.deleteToolStripMenuItem1.Name = "deleteToolStripMenuItem1";
            this.deleteToolStripMenuItem1.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.deleteToolStripMenuItem1.Size = new System.Drawing.Size(164, 22);
            this.deleteToolStripMenuItem1.Text = "Delete";
            this.deleteToolStripMenuItem1.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(161, 6);
            // 
            // selectAllToolStripMenuItem1
            // 
            this.selectAllToolStripMenuItem1.Name = "selectAllToolStripMenuItem1";
            this.selectAllToolStripMenuItem1.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.selectAllToolStripMenuItem1.Size = new System.Drawing.Size(164, 22);
            this.selectAllToolStripMenuItem1.Text = "Select All";
            this.selectAllToolStripMenuItem1.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
            // 
            // tsStatusLabelData
            // 
            this.tsStatusLabelData.BackColor = System.Drawing.SystemColors.Control;
            this.tsStatusLabelData.Name = "tsStatusLabelData";
            this.tsStatusLabelData.Size = new System.Drawing.Size(39, 17);
            this.tsStatusLabelData.Text = "Ready";
            // 
            // DataForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.BackColor = System.Drawing.Color.DarkBlue;
            this.ClientSize = new System.Drawing.Size(746, 246);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.statusStrip2);
            this.Controls.Add(this.menuStrip2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip2;
            this.Name = "DataForm";
            this.Text = "dataForm";
            this.Load += new System.EventHandler(this.DataForm_Load);
            this.menuStrip2.ResumeLayout(false);
            this.menuStrip2.PerformLayout();
            this.statusStrip2.ResumeLayout(false);
            this.statusStrip2.PerformLayout();
            this.dataGridViewContextMenuStrip.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.cutPasteContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DataGridViewCanRecoverOldValue dataGridView1;
        private System.Windows.Forms.MenuStrip menuStrip2;
        private System.Windows.Forms.StatusStrip statusStrip2;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveDataAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dataGridToolStripMenuItem;
        private System.Windows.Forms.ToolStripComboBox rowToolStripComboBox;
        private System.Windows.Forms.ToolStripMenuItem addRowsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripComboBox columnToolStripComboBox;
        private System.Windows.Forms.ToolStripMenuItem addColumnsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem deleteRowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteColumnToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem insertRowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem insertColumnToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem importDataFromToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportDataToToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip dataGridViewContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem renameColumnToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem transformColumnToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tabDelimitedTextFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem spaceDelimitedTextFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem commaSeparatedValuesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem impTabDelimitedTextFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem impSpaceDelimitedTextFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem impCommaSeparatedValuesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem impExcelFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bMDS1xxDatasetsetToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripComboBox toolStripGroupComboBox;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton toolStripProceedButton;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStripDropDownButton toolModelStripDropDownButton;
        private System.Windows.Forms.ContextMenuStrip modelContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip cutPasteContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem1;
        private System.Windows.Forms.ToolStripButton toolStripTestTrendButton;
        public System.Windows.Forms.ToolStripStatusLabel tsStatusLabelData;
    }
}
