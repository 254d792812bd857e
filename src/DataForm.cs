/*
 * Edits one dataset in a grid and saves it as a .dax XML file. It also imports delimited text,
 * exports delimited text, sorts columns with its own rules and hands the grid's contents to the
 * model option forms, the tenBerge form or the trend test. A constructor records the file path or
 * the data group. Then one InitVariables overload must run: the bool overload calls InitDGV,
 * InitFields and InitObjectArrays in that order, and the list overload calls InitDGV and
 * InitFields. mbNewData and mbDataChanged are shared across the Save, Save As, Close and Closing
 * paths and decide whether a dialog or a prompt appears. MouseDown records the clicked cell and
 * the clicked row header, which rename, transform and paste read later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using BMDS;
using System.Dynamic;

namespace BMDS20
{
    #region DataForm
    public partial class DataForm : BMDSForm
    {
        #region Fields
        /// <summary>
        /// Minimum grid size. Both constructors replace these with the nDefRows and nDefCols
        /// settings. Loading and importing pad the grid with blank rows and columns up to these
        /// counts, and SortCompare uses them as its scan bounds.
        /// </summary>
        int NDEFAULTROWS = 50;
        int NDEFAULTCOLS = 50;

        /// <summary>
        /// Created in InitFields and given as the cell template style to every column that
        /// insertColumn builds, so InitFields has to run before the first insertColumn call.
        /// </summary>
        DataGridViewCellStyle dataCellStyle;
        /// <summary>
        /// The parent form's leftToolStripStatusLabel. It stays null when no parent was given, but
        /// insertRow, insertColumn, the delete handlers and saveData write to it without checking.
        /// </summary>
        ToolStripStatusLabel mMainToolStripStatusLabel;
        /// <summary>
        /// Passed to TenBergeFrm and TrendTest as their owner.
        /// </summary>
        mainForm mParentForm;
        /// <summary>
        /// Set by dataGridView1_MouseDown. For a click on a column header it holds the row-0 cell
        /// of that column, so OwningColumn and ColumnIndex still name the clicked column for rename
        /// and transform.
        /// </summary>
        DataGridViewCell mCellClicked = null;

        /// <summary>
        /// Backing store for sDataFile; an empty string means no file is associated yet.
        /// </summary>
        string msDataFile = "";
        /// <summary>
        /// Set by cell edits and successful imports, and cleared after a load or a save.
        /// DataForm_Closing offers to save only while this is true.
        /// </summary>
        bool mbDataChanged = false;
        /// <summary>
        /// True while the dataset has no file on disk. The Save menu item then goes through Save As
        /// so that a name gets chosen.
        /// </summary>
        bool mbNewData = true;

        int mnFrmHeight;
        int mnFrmWidth;
        /// <summary>
        /// dataGridView1_DataError reads this: format errors are suppressed silently when it is not
        /// null and shown as a message when it is null.
        /// </summary>
        ArrayList[] msArrayList;
        /// <summary>
        /// Group names from the model list, followed by one empty entry that lets the user clear
        /// the selection.
        /// </summary>
        object[] maGroup;
        /// <summary>
        /// Row index recorded by a click in the row header area. pasteToolStripMenuItem_Click reads
        /// it once and then resets it to -1.
        /// </summary>
        int mLastRowClicked = -1;
        /// <summary>
        /// Group for which modelContextMenuStrip was last built, so reselecting the same group does
        /// not rebuild the menu.
        /// </summary>
        string msPrevModelGrp = "";

        /// <summary>
        /// Set to true by the list overload of InitVariables.
        /// </summary>
        bool bListing = false;

        /// <summary>
        /// Set when Save As reached saveData and saveData failed. DataForm_Closing turns it into
        /// e.Cancel and then clears it.
        /// </summary>
        bool bCancel = false;
        /// <summary>
        /// Group name given to the constructor instead of a .dax path. It selects the standard
        /// column headers for a new grid and the group shown in the combo box.
        /// </summary>
        string sDataGroup = "";
        /// <summary>
        /// Standard headers from CMiscellaneous.getLstGrpHeaders(""). Renaming a column whose
        /// header is in this list shows a warning first.
        /// </summary>
        List<string> stdHeaderLst = new List<string>();

        /// <summary>
        /// Column-header and row styles that InitDGV fills in and assigns to the grid.
        /// </summary>
        DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
        DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
        #endregion

        #region Constructors
        /// <summary>
        /// Construction of the class with the parent form only
        /// </summary>
        /// <param name="mForm">the form that creates this form</param>
        public DataForm(mainForm mForm)
        {
            // No file or group is passed here, so InitVariables(bool) will show an open dialog.
            // mbNewData is false because any file picked that way already exists.
            InitializeComponent();

            // Settings override the field defaults, so the default grid size is set by
            // configuration.
            NDEFAULTROWS = global::BMDS20.Properties.Settings.Default.nDefRows;
            NDEFAULTCOLS = global::BMDS20.Properties.Settings.Default.nDefCols;
            mCellClicked = null;
            mbDataChanged = false;
            mParentForm = mForm;
            mbNewData = false;
            msPrevModelGrp = "";

            if (mParentForm != null)
            {
                // Without a parent the form is neither an MDI child nor linked to a status label.
                this.MdiParent = mParentForm;
                // The cast expects the parent's statusStrip1 to hold an item named
                // leftToolStripStatusLabel.
                mMainToolStripStatusLabel = ((ToolStripStatusLabel)mParentForm.statusStrip1.Items["leftToolStripStatusLabel"]);
            }

            stdHeaderLst = CMiscellaneous.getLstGrpHeaders("");

            // The handler is attached here rather than in the designer; it asks about unsaved data
            // before the form closes.
            this.Closing += new System.ComponentModel.CancelEventHandler(DataForm_Closing);
        }

        /// <summary>
        /// The string is treated as a file when it ends in .dax and as a data group name otherwise.
        /// For example, "Dichotomous" becomes sDataGroup and "C:\data\a.DAX" becomes sDataFile.
        /// sdatFile must not be null because ToLower is called on it.
        /// </summary>
        public DataForm(string sdatFile, mainForm mForm)
        {
            InitializeComponent();

            NDEFAULTROWS = global::BMDS20.Properties.Settings.Default.nDefRows;
            NDEFAULTCOLS = global::BMDS20.Properties.Settings.Default.nDefCols;

            if (sdatFile.ToLower().EndsWith(".dax"))
            { this.sDataFile = sdatFile; }
            else
            { this.sDataGroup = sdatFile; }

            stdHeaderLst = CMiscellaneous.getLstGrpHeaders("");

            mCellClicked = null;
            mbDataChanged = false;
            mParentForm = mForm;
            msPrevModelGrp = "";

            // Defaults to a new dataset. Only the non-untitled branch below recomputes it from
            // whether the file exists.
            this.mbNewData = true;

            if (mParentForm != null)
            {
                // The untitled path is matched anywhere in the string, without regard to case.
                // That form gets a disabled group combo, floats on top and is not made an MDI
                // child.
                if (sdatFile.ToLower().Contains("untitleddata.dax"))
                {
                    this.toolStripGroupComboBox.Enabled = false;
                    // Removes a leftover untitled file, so that InitVariables, when asked to open
                    // it, finds no file and builds a blank grid.
                    if (File.Exists(sdatFile))
                    {
                        FileInfo fi = new FileInfo(sdatFile);
                        fi.Delete();
                    }
                    this.TopMost = true;
                }
                else
                {
                    this.MdiParent = mParentForm;

                    // An existing path makes mbNewData false, so Save writes straight to the file.
                    // A missing path keeps it true, so Save opens Save As.
                    if (!string.IsNullOrEmpty(sdatFile))
                    { this.mbNewData = !File.Exists(sdatFile); }
                }
                // Set for both branches, so the untitled form still reports to the main status
                // bar.
                mMainToolStripStatusLabel = ((ToolStripStatusLabel)mParentForm.statusStrip1.Items["leftToolStripStatusLabel"]);
            }

            this.Closing += new System.ComponentModel.CancelEventHandler(DataForm_Closing);
        }

        #endregion

        #region Properties
        public string sDataFile
        {
            get { return msDataFile; }
            set { msDataFile = value; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Needs dataGridView1 to exist, so it must run after InitDGV. It also raises the shared
        /// count of MDI children, which DataForm_Closing lowers.
        /// </summary>
        private void InitFields()
        {
            mainForm.miMdiKidCount++;
            mnFrmHeight = this.Height;
            mnFrmWidth = this.Width;
            if (!string.IsNullOrEmpty(sDataFile))
            { this.Text = sDataFile; }

            // A fixed starting height. The list overload of InitVariables later scales it to 75
            // percent.
            this.Height = 285;
            // Preselects the smallest quantities so that the Add Row(s) and Add Column(s) handlers
            // find a selected item to parse.
            this.columnToolStripComboBox.SelectedItem = "1 Column";
            this.rowToolStripComboBox.SelectedItem = "1 Row";
            this.dataCellStyle = new DataGridViewCellStyle();

            dataCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataCellStyle.ForeColor = Color.Black;
            dataCellStyle.BackColor = Color.White;
            dataCellStyle.SelectionForeColor = SystemColors.HighlightText;
            dataCellStyle.SelectionBackColor = SystemColors.Highlight;

            // InitDGV sets RowHeadersWidth to 50, so this makes it 65, with room for longer row
            // numbers.
            dataGridView1.RowHeadersWidth += 15;
            dataGridView1.DefaultCellStyle = dataCellStyle;
            // Rows and columns are added only through the menus and the load code, never by the
            // grid's new-row line.
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToDeleteRows = false;

            // InitDGV attaches this handler as well, so each sort renumbers twice. The labels come
            // out the same either way.
            dataGridView1.Sorted += new EventHandler(dataGridView1_Sorted);
        }

        /// <summary>
        /// Builds the grid control in code and places it in panel1. The grid receives the data
        /// status label by reference.
        /// </summary>
        private void InitDGV()
        {
            dataGridView1 = new BMDS20.DataGridViewCanRecoverOldValue(ref tsStatusLabelData);

            // Repeats the panel layout that the designer already set, now with the grid inside it.
            panel1.Controls.Add(this.dataGridView1);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new System.Drawing.Point(0, 56);
            panel1.Name = "panel1";
            panel1.Padding = new Padding(5);
            panel1.Size = new System.Drawing.Size(746, 168);
            panel1.TabIndex = 4;

            dataGridView1.AllowDrop = true;
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            // Header text wraps, so long column names take two lines instead of being cut.
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            dataGridView1.Dock = DockStyle.Fill;
            dataGridView1.Location = new System.Drawing.Point(5, 5);
            dataGridView1.Margin = new Padding(5);
            dataGridView1.MinimumSize = new System.Drawing.Size(580, 80);
            dataGridView1.Name = "dataGridView1";
            dataGridView1.RowHeadersWidth = 50;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle2.BackColor = SystemColors.Window;
            dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.HotTrack;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.Window;
            dataGridView1.RowsDefaultCellStyle = dataGridViewCellStyle2;
            // Numbers sit at the right of their cells, for new rows as well as existing ones.
            dataGridView1.RowTemplate.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridView1.RowTemplate.Height = 24;
            dataGridView1.Size = new System.Drawing.Size(736, 158);
            dataGridView1.TabIndex = 4;

            // Editing, sorting, drag and mouse events are wired here because the grid is not
            // created by the designer.
            this.dataGridView1.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellValueChanged);
            this.dataGridView1.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridView1_CurrentCellDirtyStateChanged);
            // With this handler attached, every automatic column sort goes through
            // dataGridView1_SortCompare instead of the grid's default comparison.
            this.dataGridView1.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.dataGridView1_SortCompare);
            this.dataGridView1.Sorted += new System.EventHandler(this.dataGridView1_Sorted);
            this.dataGridView1.DragDrop += new System.Windows.Forms.DragEventHandler(this.dataGridView1_DragDrop);
            this.dataGridView1.DragEnter += new System.Windows.Forms.DragEventHandler(this.dataGridView1_DragEnter);
            this.dataGridView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridView1_MouseDown);

            this.dataGridView1.AutoGenerateColumns = true;
            this.dataGridView1.BorderStyle = BorderStyle.Fixed3D;
        }

        /// <summary>
        /// Rows have moved, so the headers are relabelled from 1. nNextCol is cleared so the next
        /// sort looks for its tie-break column again.
        /// </summary>
        private void dataGridView1_Sorted(object sender, EventArgs e)
        {
            doRowHeaderNumbering(0);
            this.nNextCol = -1;
        }

        /// <summary>
        /// Sets up the grid, then either builds a blank grid or loads sDataFile. Returns false when
        /// the open dialog is cancelled or the file cannot be read.
        /// </summary>
        public override bool InitVariables(bool bopenFile)
        {
            // Holds the caller's flag until a successful XML load sets it to true.
            bool res = bopenFile;

            // The order matters: InitFields styles the grid that InitDGV creates, and
            // InitObjectArrays fills the group combo.
            InitDGV();

            InitFields();

            InitObjectArrays();

            StringBuilder loadWarningMessage = new StringBuilder();

            //if file no associated with the form... open a data file
            if (string.IsNullOrEmpty(sDataFile) && string.IsNullOrEmpty(sDataGroup))
            {
                // Open data file
                OpenFileDialog openFile = new OpenFileDialog();
                // Only .dax files are offered, starting in the folder CMiscellaneous remembers for
                // that type.
                openFile.Filter = "Data File (*.dax)|*.dax";
                openFile.InitialDirectory = CMiscellaneous.getPath4Type(eFileTypes.daxFile);

                // Cancelling returns false before any columns exist, so the caller gets an empty
                // grid.
                if (openFile.ShowDialog() == DialogResult.OK)
                { sDataFile = openFile.FileName; this.Text = sDataFile; }
                else
                { return false; }
            }

            // A blank grid is built when a file was requested but does not exist yet, or when a
            // data group was given. A group always gets a blank grid, even if sDataFile is also
            // set.
            if ((bopenFile && !File.Exists(sDataFile)) || !string.IsNullOrEmpty(sDataGroup))
            {
                // Columns go first because insertRow sizes each new row by ColumnCount; rows added
                // with no columns would hold no cells.
                insertColumn(NDEFAULTCOLS, "InitVariables");
                insertRow(NDEFAULTROWS, "InitVariables");

                doRowHeaderNumbering(0);
                // A freshly built blank grid does not count as a change, so closing it right away
                // shows no save prompt.
                mbDataChanged = false;
                dataGridView1.Show();
                return true;
            }

            try
            {
                List<List<object>> vardgv = new List<List<object>>();
                List<string> varColumnHeadings = new List<string>();
                List<object> varRows = null;

                XmlDocument xDoc = new XmlDocument();
                // With no resolver, XmlDocument does not fetch external DTDs or entities that the
                // file refers to.
                xDoc.XmlResolver = null;
                xDoc.Load(sDataFile);

                XmlElement xRoot = xDoc.DocumentElement;

                XmlNodeList xDataRows;

                try
                {
                    // Every "Datarows" node is a row of data; the element names of the first one are the column headers.
                    xDataRows = xRoot.GetElementsByTagName("Datarows");

                    vardgv.Clear();

                    // Each Datarows element becomes one row. Cell values are kept as strings taken
                    // from the element text.
                    for (int rows = 0; rows < xDataRows.Count; rows++)
                    {
                        varRows = new List<object>();

                        XmlNode row = xDataRows.Item(rows);

                        for (int cols = 0; cols < row.ChildNodes.Count; cols++)
                        {
                            XmlNode cell = row.ChildNodes.Item(cols);

                            // Headings come only from the first row's element names. Later rows
                            // are read by position, and their element names are ignored.
                            if (rows == 0)
                            {
                                varColumnHeadings.Add(cell.Name);
                            }
                            varRows.Add(cell.InnerText);
                        }
                        vardgv.Add(varRows);
                    }
                }
                catch (Exception exc)
                { throw; }

                // build and load the columns headers of the grid
                if (varColumnHeadings.Count > 0)
                {
                    // All columns share one text box cell as their template.
                    DataGridViewColumnCollection dgvcol = dataGridView1.Columns;
                    DataGridViewCell cell = new DataGridViewTextBoxCell();
                    DataGridViewColumn dgvCols = null;

                    for (int cols = 0; cols < varColumnHeadings.Count; cols++)
                    {
                        dgvCols = new DataGridViewTextBoxColumn();
                        dgvCols.CellTemplate = cell;
                        dgvCols.HeaderText = varColumnHeadings[cols];
                        dgvCols.Name = varColumnHeadings[cols];
                        // Object values let a column hold text and numbers alike, as they were
                        // read from the file.
                        dgvCols.ValueType = typeof(object);
                        dgvCols.SortMode = DataGridViewColumnSortMode.Automatic;
                        dgvcol.Add(dgvCols);
                    }

                    //build and load the rows and data of the grid
                    DataGridViewRowCollection dgvr = dataGridView1.Rows;

                    // Each stored row is copied into an object array because Rows.Add takes its
                    // values as params object[].
                    for (int row = 0; row < vardgv.Count; row++)
                    {
                        varRows = null;
                        varRows = vardgv[row];
                        object[] aroVarRows = new object[varRows.Count];

                        for (int rowElm = 0; rowElm < varRows.Count; rowElm++)
                        {
                            aroVarRows[rowElm] = varRows[rowElm];
                        }

                        dgvr.Add(aroVarRows);
                    }
                }

                // add missing columns & rows to the grid
                if (NDEFAULTCOLS > dataGridView1.ColumnCount)
                {
                    // Pads up to NDEFAULTCOLS columns without the naming dialog, because the
                    // addColumnsToExistingData path does not show varForm.
                    insertColumn(NDEFAULTCOLS - dataGridView1.Columns.Count, "addColumnsToExistingData");

                    for (int row = 0; row < vardgv.Count; row++)
                    {
                        varRows = null;
                        varRows = vardgv[row];
                        // Rows that were already loaded get "" in the padded cells instead of
                        // null. For example, rows with 3 values and NDEFAULTCOLS = 50 get "" in
                        // cells 3 through 49, so export and sorting meet strings there.
                        for (int cols = varRows.Count; cols < NDEFAULTCOLS; cols++)
                        {
                            dataGridView1.Rows[row].Cells[cols].Value = "";
                        }
                    }
                }

                // Rows are padded only up to the default count; a file with more rows keeps them
                // all.
                if (NDEFAULTROWS > dataGridView1.RowCount)
                { insertRow(NDEFAULTROWS - dataGridView1.Rows.Count, "InitVariables"); }

                doRowHeaderNumbering(0);
                dataGridView1.Show();

                if (loadWarningMessage.Length > 0)
                { MessageBox.Show(loadWarningMessage.ToString(), "Dataset Loaded with Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning); }

                res = true;
            }
            catch (Exception e)
            {
                // Any parse or grid error ends the load with a message naming the file, and the
                // method returns false.
                MessageBox.Show(string.Format("{0}\n in {1}", e.Message, sDataFile), "Unable to Load Dataset", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // Reaching this point means the grid matches the file, so there are no unsaved
            // changes.
            mbDataChanged = false;

            // A read-only dataset blocks editing, the menus and the model toolbar.
            if (bReadOnly)
            {
                dataGridView1.ReadOnly = true;
                menuStrip2.Enabled = false;
                toolStrip1.Enabled = false;
            }
            return res;
        }

        /// <summary>
        /// Writes 1-based labels into the row headers from row nStart to the end. The current cell
        /// is saved and put back so the user's position stays. Returns the row count. For example,
        /// nStart = 3 relabels rows 3, 4 and on as "4", "5" and so on.
        /// </summary>
        private int doRowHeaderNumbering(int nStart)
        {
            DataGridViewCell cell = dataGridView1.CurrentCell;
            StringBuilder rowN = new StringBuilder("");

            for (int i = nStart; i < dataGridView1.RowCount; i++)
            {
                rowN.Remove(0, rowN.Length);
                rowN.Append(i + 1);
                dataGridView1.Rows[i].HeaderCell.Value = rowN.ToString();
            }
            dataGridView1.CurrentCell = cell;
            return dataGridView1.Rows.Count;
        }

        /// <summary>
        /// Shows a read-only listing. The first inner list gives the column headers and each later
        /// list is a row. Returns false for a null or empty list.
        /// </summary>
        public bool InitVariables(List<List<string>> iarrList, string sTitle)
        {
            if (iarrList == null || iarrList.Count == 0)
            { return false; }

            InitDGV();

            int nrow, nmrow, ncol, iSpaceCount;
            nrow = nmrow = ncol = iSpaceCount = 0;
            InitFields();

            this.Text = sTitle;
            // Runs after InitFields has set the height to 285, so a listing gets about 213 pixels.
            this.Height = (int)(0.75 * this.Height);
            menuStrip2.Visible = false;
            toolStrip1.Visible = false;

            // Finds the length of the longest inner list, which sets the column count.
            foreach (List<string> arr in iarrList)
            {
                if (nrow == 0)
                    nmrow = arr.Count;
                else if (arr.Count > nmrow)
                    nmrow = arr.Count;

                nrow++;
            }
            nrow = 0;
            dataGridView1.ColumnCount = nmrow;
            // Later padding and SortCompare bounds follow the listing's width instead of the
            // setting.
            NDEFAULTCOLS = nmrow;            

            DataGridViewRowCollection dgvr = dataGridView1.Rows;

            foreach (List<string> arr in iarrList)
            {
                object[] rowVal = new object[dataGridView1.ColumnCount];
                // A list shorter than the widest one also fills one extra column. For example,
                // with 4 columns a row ["1"] becomes {"1", "", null, null}.
                iSpaceCount = arr.Count;
                if (iSpaceCount < nmrow)
                { ++iSpaceCount; } // add last column

                for (ncol = 0; ncol < iSpaceCount; ncol++)
                {
                    if (nrow == 0)
                    {
                        if (ncol >= arr.Count)
                        {
                            // In the header list, the column just past its last entry is named "N"
                            // plus the index and given a blank header. Columns after that keep the
                            // default names set by ColumnCount.
                            dataGridView1.Columns[ncol].Name = "N" + ncol.ToString();
                            dataGridView1.Columns[ncol].HeaderText = "";
                        }
                        else
                        {
                            dataGridView1.Columns[ncol].Name = arr[ncol];
                            dataGridView1.Columns[ncol].HeaderText = arr[ncol];
                        }
                    }
                    else
                    {
                        if (ncol >= arr.Count)
                        {
                            rowVal[ncol] = "";
                        }
                        else
                        {
                            rowVal[ncol] = arr[ncol];
                        }
                    }
                }

                // The first list supplies headers only and is never added as a row.
                if (nrow > 0)
                { dgvr.Add(rowVal); }
                ++nrow;
            }
            // Listings cannot be edited.
            dataGridView1.ReadOnly = true;
            bListing = true;
            return (iarrList.Count > 0);
        }

        /// <summary>
        /// Appends the number of blank rows chosen in the row combo box and keeps the current cell
        /// where it was.
        /// </summary>
        private void addRowsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string selText = (string)rowToolStripComboBox.SelectedItem;
            // Keeps the text before the first space, for example "10 Rows" gives "10".
            selText = selText.Substring(0, selText.IndexOf(" "));

            // Assumes a current cell exists; it is restored once the rows are appended.
            int nRow = dataGridView1.CurrentCell.RowIndex;
            int nCol = dataGridView1.CurrentCell.ColumnIndex;

            insertRow(int.Parse(selText), "addRowsToolStripMenuItem");

            dataGridView1.CurrentCell = dataGridView1.Rows[nRow].Cells[nCol];

            doRowHeaderNumbering(0);
        }

        /// <summary>
        /// Adds nrow rows whose cells all hold "". The sfrom value decides between insertion and
        /// appending, and also picks the wording of the status message.
        /// </summary>
        private int insertRow(int nrow, string sfrom)
        {
            for (int row = 0; row < nrow; row++)
            {
                object[] rowVal = new object[dataGridView1.ColumnCount];
                for (int i = 0; i < dataGridView1.ColumnCount; i++)
                {
                    rowVal[i] = "";
                }

                DataGridViewRow dr = new DataGridViewRow();
                dr.CreateCells(dataGridView1, rowVal);

                // The Insert Row menu puts the new row above the current row, but only when the
                // grid has more than one row. Every other caller appends at the end.
                if (sfrom == "insertRowToolStripMenuItem" && dataGridView1.Rows.Count > 1)
                { dataGridView1.Rows.Insert(dataGridView1.CurrentCell.RowIndex, dr); }
                else
                { dataGridView1.Rows.Add(rowVal); }
            }

            mMainToolStripStatusLabel.ForeColor = Color.Black;
            // For example, addRowsToolStripMenuItem with 3 shows "3 row(s) added."
            mMainToolStripStatusLabel.Text = string.Format("{0} row(s) {1}", nrow, sfrom == "insertRowToolStripMenuItem" ? "inserted." : "added.");
            return nrow;
        }

        private void addColumnsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string selText = (string)columnToolStripComboBox.SelectedItem;
            // For example, "5 Columns" gives "5", which is passed to insertColumn.
            selText = selText.Substring(0, selText.IndexOf(" "));

            insertColumn(int.Parse(selText), "addColumnsToolStripMenuItem");
        }

        /// <summary>
        /// Adds or inserts nCols columns. For sfrom "InitVariables" the names are generated; any
        /// other value builds ColN-style entries and, except for addColumnsToExistingData, lets the
        /// user rename them in varForm. Returns nCols.
        /// </summary>
        private int insertColumn(int nCols, string sfrom)
        {
            // When a group was given, the combo box shows it. Text before the first underscore is
            // used unless the name contains "Nested", so "Dichotomous_Alternative" is shown as
            // "Dichotomous".
            if (!string.IsNullOrEmpty(sDataGroup))
            {
                // code below exists only because of nested models' 2 different Default Column Data Sets
                if (sDataGroup.Contains("_") && !sDataGroup.Contains("Nested"))
                { toolStripGroupComboBox.Text = sDataGroup.Substring(0, sDataGroup.IndexOf("_")); }
                else
                {
                    toolStripGroupComboBox.Text = sDataGroup;
                    // Only the exact group "Dichotomous" enables Trend Test at this point.
                    if(sDataGroup == "Dichotomous") //if dichotomous alternative, change from default one to this one
                    { toolStripTestTrendButton.Enabled = true; }
                }
            }

            // nCols must be at least 1, because arrVars[0] is read below.
            CVars[] arrVars = new CVars[nCols];

            //autogenerate names for columns if new data file is being created            
            if (sfrom.CompareTo("InitVariables") == 0)
            {
                // A local list that hides the stdHeaderLst field; it is filled only when a group
                // is set.
                List<string> stdHeaderLst = null;
                // Nested groups use the "Nested" headers, "Dichotomous_Alternative" uses the
                // "Dichotomous" headers, and any other group uses its own name.
                if (!string.IsNullOrEmpty(sDataGroup))
                { stdHeaderLst = CMiscellaneous.getLstGrpHeaders((sDataGroup.Contains("Nested") ? "Nested" : (sDataGroup.Contains("Dichotomous_Alternative") ? "Dichotomous" : sDataGroup))); }

                StringBuilder hdrName = new StringBuilder();

                for (int ncol = 0; ncol < arrVars.Length; ncol++)
                {
                    hdrName.Remove(0, hdrName.Length);
                    // Standard names fill the first columns and the rest are numbered. For
                    // example, headers [Dose, N, Incidence] with 5 columns give Dose, N,
                    // Incidence, Col4, Col5.
                    if (stdHeaderLst != null && ncol < stdHeaderLst.Count)
                    { hdrName.Append(stdHeaderLst[ncol]); }
                    else
                    {
                        hdrName.Append("Col");
                        hdrName.Append(ncol + 1);
                    }

                    CVars cvar = new CVars();
                    // sValue becomes the column name on this path.
                    cvar.sDefault = "0";
                    cvar.sValue = hdrName.ToString();

                    arrVars[ncol] = cvar;
                }
            }
            else
            {
                // Numbering continues from the current column count. With 3 existing columns,
                // adding 2 uses the numbers 4 and 5.
                int iCurColCnt = dataGridView1.Columns.Count;
                for (int ncol = 0; ncol < nCols; ncol++)
                {
                    CVars cvar = new CVars();


                    cvar.InitVariables(string.Format("textBox{0}", ncol + 1 + iCurColCnt),
                    string.Format("Column{0}", ncol + 1 + iCurColCnt), "",
                    string.Format("Col{0}", ncol + 1 + iCurColCnt), "String",
                    "TextBox", "");

                    arrVars[ncol] = cvar;
                }

                // Imports and loads pad columns without asking; the menu paths let the user name
                // the new columns first.
                if (sfrom != "addColumnsToExistingData")
                {
                    varForm dlgVar = new varForm(ref arrVars);
                    if (dlgVar.InitVariables(true))
                    {
                        dlgVar.Text = "Set Name";
                        dlgVar.ShowDialog(this);
                    }
                }
            }

            // A null first entry skips building any columns at all.
            if (arrVars[0] != null)
            {
                // MJT79692
                // Use the context menu only for editable datasets
                if (!bReadOnly)
                {
                    // Existing columns get the menus again, so columns created elsewhere, such as
                    // by XML loading, have them too.
                    for (int i = 0; i < dataGridView1.Columns.Count; i++)
                    {
                        dataGridView1.Columns[i].HeaderCell.ContextMenuStrip = dataGridViewContextMenuStrip;
                        dataGridView1.Columns[i].ContextMenuStrip = cutPasteContextMenuStrip;
                    }
                }

                // One template cell, using dataCellStyle, is shared by all the new columns.
                DataGridViewCell cell = new DataGridViewTextBoxCell();
                cell.Style = dataCellStyle;
                DataGridViewColumnCollection dgvCol = dataGridView1.Columns;
                for (int ncol = 0; ncol < arrVars.Length; ncol++)
                {
                    DataGridViewColumn col = new DataGridViewColumn();
                    CVars vrs = arrVars[ncol];
                    col.CellTemplate = cell;
                    col.ValueType = typeof(object);

                    // MJT79692
                    // Read-only datasets don't need context menus
                    if (bReadOnly == false)
                    {
                        col.HeaderCell.ContextMenuStrip = dataGridViewContextMenuStrip;
                        col.ContextMenuStrip = cutPasteContextMenuStrip;
                    }

                    // Padding after a load or an import names columns from sDefault; the other
                    // paths use sValue. Spaces become underscores on both paths.
                    if (sfrom != "addColumnsToExistingData")
                    {
                        col.Name = vrs.sValue.Replace(" ", "_");
                        col.HeaderText = col.Name;
                    }
                    else
                    {
                        col.Name = vrs.sDefault.Replace(" ", "_");
                        col.HeaderText = col.Name;
                    }

                    // MJT04111
                    // If col.HeaderText contains "Col", this is a predefined ColN column
                    if (col.HeaderText.Contains("Col"))
                    {
                        // predefined columns are not sortable
                        col.SortMode = DataGridViewColumnSortMode.NotSortable;
                    }
                    else
                    {
                        // Read-only data and columns inserted from the menu start unsortable.
                        // dataGridView1_CellValueChanged makes a column sortable once it holds a
                        // value.
                        if (bReadOnly)
                        {
                            col.SortMode = DataGridViewColumnSortMode.NotSortable;
                        }
                        else
                        {
                            if (sfrom == "insertColumnToolStripMenuItem")
                            {
                                col.SortMode = DataGridViewColumnSortMode.NotSortable;
                            }
                            else
                            {
                                col.SortMode = DataGridViewColumnSortMode.Automatic;
                            }
                        }
                    }

                    if (sfrom == "insertColumnToolStripMenuItem" && dataGridView1.CurrentCell != null)
                    {
                        // Each column goes in at the current column's index, pushing the current
                        // column to the right.
                        dataGridView1.Columns.Insert(dataGridView1.CurrentCell.ColumnIndex, col);
                    }
                    else
                    {
                        dgvCol.Add(col);
                    }
                }

                mMainToolStripStatusLabel.ForeColor = Color.Black;
                // For example, the padding call adding 47 columns shows "47 columns(s) added."
                mMainToolStripStatusLabel.Text = string.Format("{0} columns(s) {1}", nCols, sfrom == "insertColumnToolStripMenuItem" ? "inserted." : "added.");
            }
            return nCols;
        }

        /// <summary>
        /// delete row from DataGridVie
        /// </summary>
        /// <history>
        /// 1. 02/10/07 - change showIndex per row
        /// </history>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void deleteRowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Removes the row of the current cell, renumbers all headers and selects the first
            // cell of the row above it, or of row 0.
            StringBuilder str = new StringBuilder("");
            // Computed before the removal. Deleting row index 0 keeps 0, so the next row moves up
            // into the selection.
            int rowIndex = dataGridView1.CurrentCell.RowIndex - 1 < 0 ? 0 : dataGridView1.CurrentCell.RowIndex - 1;

            DataGridViewRow dgvr = dataGridView1.Rows[dataGridView1.CurrentCell.RowIndex];
            dataGridView1.Rows.Remove(dgvr);

            //update row header after deleting
            for (int rows = 0; rows < dataGridView1.Rows.Count; rows++)
            {
                str.Remove(0, str.Length);
                str.Append(rows + 1);
                dataGridView1.Rows[rows].HeaderCell.Value = str.ToString();
            }

            dataGridView1.CurrentCell = dataGridView1.Rows[rowIndex].Cells[0];
            dataGridView1.Invalidate();
            mMainToolStripStatusLabel.ForeColor = Color.Black;
            // Shows the zero-based index of the row now selected. For example, deleting the row
            // labelled "5" (index 4) selects index 3 and reports "Row 3".
            mMainToolStripStatusLabel.Text = string.Format("Row {0} was deleted.", dataGridView1.CurrentCell.RowIndex);
        }

        /// <summary>
        /// delete column from DataGridView
        /// </summary>
        /// <history>
        /// 01/10/07 - fix showIndex per column
        /// </history>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void deleteColumnToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Removes the column of the current cell. Its header text is still readable afterwards
            // for the status message.
            DataGridViewColumn dgvc = dataGridView1.Columns[dataGridView1.CurrentCell.ColumnIndex];
            dataGridView1.Columns.Remove(dgvc);

            dataGridView1.Invalidate();
            mMainToolStripStatusLabel.ForeColor = Color.Black;
            mMainToolStripStatusLabel.Text = string.Format("{0} column was deleted.", dgvc.HeaderText);
        }

        /// <summary>
        /// A dataset without a file takes the Save As path so a name is chosen. Otherwise it writes
        /// straight to sDataFile.
        /// </summary>
        private void saveDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (mbNewData)
            { saveDataAsToolStripMenuItem_Click(sender, e); }
            else
            { saveData(sender); }
        }

        private void saveDataAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shows a save dialog for .dax files. On a valid name it saves there and puts the old
            // name back if the save fails.
            SaveFileDialog saveFile = new SaveFileDialog();
            saveFile.Filter = "Data File (*.dax)|*.dax";
            saveFile.FileName = Path.GetFileName(sDataFile);
            saveFile.OverwritePrompt = true;
            saveFile.InitialDirectory = CMiscellaneous.getPath4Type(eFileTypes.daxFile);
            // Builds the suggested path as the remembered .dax folder, a backslash if missing, and
            // then the current file name or UntitledData.dax. This replaces the name assigned just
            // above.
            if (!saveFile.InitialDirectory.EndsWith("\\"))
            { saveFile.FileName = saveFile.InitialDirectory + "\\"; }
            else
            { saveFile.FileName = saveFile.InitialDirectory; }

            if (!string.IsNullOrEmpty(sDataFile))
            { saveFile.FileName += Path.GetFileName(sDataFile); }
            else
            { saveFile.FileName += "UntitledData.dax"; }

            if (saveFile.ShowDialog() == DialogResult.OK)
            {
                // The CMiscellaneous check decides whether the chosen name may be used. A rejected
                // name leaves sDataFile unchanged.
                eErrors eval = CMiscellaneous.validateFilename(saveFile.FileName, null, eFileTypes.daxFile, RegError.yes);
                if (CMiscellaneous.checkEvalFileResult(eval))
                {
                    // saveData writes to sDataFile, so the new name must be set first; the old one
                    // is kept for the failure case.
                    string sfname = sDataFile;
                    sDataFile = saveFile.FileName;
                    if (!saveData(sender))
                    {
                        // DataForm_Closing reads this flag to keep the form open after a failed
                        // save.
                        bCancel = true;
                        sDataFile = sfname;
                    }
                }
            }
        }

        /// <summary>
        /// True only for a non-null value whose text is non-empty and parses as a double. For
        /// example, "3.5" gives true, "" gives false and "abc" gives false.
        /// </summary>
        private bool validateValue(object oVal)
        {
            bool bval = true;
            bval = (oVal == null) ? false : bval;
            double dblVal = 0;
            if (bval)
            { bval = !string.IsNullOrEmpty(oVal.ToString()); }
            if (bval)
            { bval = double.TryParse(oVal.ToString(), out dblVal); }

            return bval;
        }

        /// <summary>
        /// Writes the grid up to the last row and column reported by
        /// CMiscellaneous.getDataGridViewRowCol as .dax XML. Column names are checked first.
        /// Returns true only when the file was written completely.
        /// </summary>
        private bool saveData(object sender)
        {
            bool iSuccess = false;
            try
            {
                // Commits any cell being edited, so its text is saved too.
                dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);
                dataGridView1.Invalidate();

                int nrow, ncol, nlrow, nlcol;
                // The current cell is remembered and put back after writing.
                DataGridViewCell gridCell = dataGridView1.CurrentCell;
                DataGridViewCell cell = dataGridView1.CurrentCell;
                nlrow = nlcol = 0;

                Dictionary<string, DataGridViewColumn> dicCol = new Dictionary<string, DataGridViewColumn>();
                char[] sIllegalChars = new char[] { '(', ')', '[', ']', '{', '}', '~', '`', '@', '#', '$', '%', '^', '&', '*', ' ', '\\', '/', '<', '>', '?', '+', '\"', '=', ',', ':', ';', '\'' };

                try
                {
                    CMiscellaneous.getDataGridViewRowCol(dataGridView1, out nlrow, out nlcol);
                    for (ncol = 0; ncol <= nlcol; ncol++)
                    {
                        // Names are read through row 0, so at least one row must exist.
                        cell = dataGridView1.Rows[0].Cells[ncol];
                        for (int iSchar = 0 ; iSchar < sIllegalChars.Length; ++iSchar)
                        {
                            // Column names become XML element names, so spaces, brackets, quotes
                            // and the other listed characters stop the save with a message.
                            if (cell.OwningColumn.Name.IndexOf(sIllegalChars[iSchar]) > -1)
                            {
                                if (sIllegalChars[iSchar] == ' ')
                                { MessageBox.Show(String.Format("Column name \"{0}\" contains illegal space character, please rename.", cell.OwningColumn.Name), "Illegal Column Name", MessageBoxButtons.OK, MessageBoxIcon.Error); }
                                else
                                { MessageBox.Show(String.Format("Column name \"{0}\" contains illegal character \"{1}\", please rename.", cell.OwningColumn.Name, sIllegalChars[iSchar]), "Illegal Column Name", MessageBoxButtons.OK, MessageBoxIcon.Error); }
                                return false;
                            }
                            else if (cell.OwningColumn.Name.Length > 50)
                            {
                                // A name longer than 50 characters also stops the save.
                                MessageBox.Show(String.Format("Column name \"{0}\" is longer that 50 characters allowed, please shorten.", cell.OwningColumn.Name), "Long Column Name", MessageBoxButtons.OK, MessageBoxIcon.Error); 
                                return false;
                            }
                        }
                    }

                    // CreateText replaces any existing file with the same name.
                    StreamWriter sw = File.CreateText(sDataFile);

                    sw.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                    sw.WriteLine("<BMDSdata>");
                    for (nrow = 0; nrow <= nlrow; nrow++)
                    {
                        sw.WriteLine("\t<Datarows>");
                        for (int nlcol2 = 0; nlcol2 <= nlcol; nlcol2++)
                        {
                            // Each cell becomes an element named after its column, so the loader
                            // can read the headers back from the first Datarows element.
                            cell = dataGridView1.Rows[nrow].Cells[nlcol2];
                            // Cell values are escaped so that XmlDocument.Load can read the file
                            // back.
                            sw.WriteLine("\t\t<{0}>{1}</{0}>", cell.OwningColumn.Name.Trim(), System.Security.SecurityElement.Escape(Convert.ToString(cell.Value)));
                        }
                        sw.WriteLine("\t</Datarows>");
                    }
                    sw.WriteLine("</BMDSdata>");

                    sw.Flush();
                    sw.Close();
                    iSuccess = true;
                }
                catch (Exception exc)
                {
                    MessageBox.Show(String.Format("Error: {0}", exc.Message), "Error File");
                    mMainToolStripStatusLabel.ForeColor = Color.Red;
                    mMainToolStripStatusLabel.Text = "Failed saving file!";
                    return iSuccess;
                }

                // Only reached after a full write; the earlier returns leave the current cell
                // alone.
                dataGridView1.CurrentCell = gridCell;
            }
            catch (Exception exc)
            {
                // The outer handler catches errors from the steps before the column loop, such as
                // committing the edit.
                MessageBox.Show(exc.Message, "File Save Error");
                mMainToolStripStatusLabel.ForeColor = Color.Red;
                mMainToolStripStatusLabel.Text = "Failed saving file!";
                return iSuccess;
            }

            if (iSuccess)
            {
                // After a successful save the title shows the path, both flags are cleared and the
                // group combo is enabled.
                this.Text = this.sDataFile;
                mbDataChanged = false;
                mbNewData = false;
                mMainToolStripStatusLabel.ForeColor = Color.Black;
                mMainToolStripStatusLabel.Text = sDataFile + " successfully saved!";
                toolStripGroupComboBox.Enabled = true;

                // The folder part becomes the remembered .dax folder, for example "C:\data" for
                // "C:\data\a.dax".
                if (sDataFile.LastIndexOf("\\") > -1)
                {
                    CMiscellaneous.setPath4Type(eFileTypes.daxFile, sDataFile.Substring(0, sDataFile.LastIndexOf("\\")));
                }

                // A toolbar button's ToString gives its text, so this matches the Proceed button.
                if (sender.ToString() == "Proceed")
                {
                    mbNewData = false;
                }
            }
            return iSuccess;
        }

        /// <summary>
        /// An untouched new dataset named exactly UNTITLEDDATA.DAX (any case) loses its name, so
        /// DataForm_Closing skips the save prompt. A full path does not match.
        /// </summary>
        private void closeDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (mbNewData)
            {
                if (sDataFile.ToUpper() == "UNTITLEDDATA.DAX")
                    sDataFile = "";
            }

            this.Close();
        }

        /// <summary>
        /// Asks to save changed data before closing. Returning with e.Cancel set keeps the form
        /// open.
        /// </summary>
        private void DataForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Read-only datasets never prompt.
            if (bReadOnly)
                return;

            // A new untitled dataset with no edits is treated as if the user had already closed
            // it.
            if (mbNewData)
            {
                //user already closed dataForm and the dataset has no data entry (unchanged)
                if (sDataFile.ToUpper() == "UNTITLEDDATA.DAX" && !mbDataChanged)
                    sDataFile = "";
            }

            //only proceed if user did not closed yet
            if (!string.IsNullOrEmpty(sDataFile) || !string.IsNullOrEmpty(sDataGroup))
            {
                //prompt if data has changed
                if (mbDataChanged)
                {
                    // No closes without saving, Yes saves, and Cancel keeps the form open.
                    DialogResult dr = MessageBox.Show("Data may have been changed.\n\nDo you want to save the changes?", "File Save Prompt", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    if (dr == DialogResult.Cancel)
                    {
                        e.Cancel = true; return;
                    }
                    else if (dr == DialogResult.Yes)
                    {
                        // Data without a real file name goes through Save As, which reports
                        // failure through bCancel.
                        if (string.IsNullOrEmpty(sDataFile) || Path.GetFileName(sDataFile).ToUpper() == "UNTITLEDDATA.DAX")
                        {
                            saveDataAsToolStripMenuItem_Click(sender, e);
                            e.Cancel = bCancel;
                            bCancel = false;
                        }
                        else
                        { e.Cancel = !saveData(sender); }
                    }

                    // The MDI child count that InitFields raised is lowered only on this path,
                    // that is, when changed data was handled and the close goes ahead.
                    if (!e.Cancel)
                    { mainForm.miMdiKidCount--; }
                }
            }
        }

        /// <summary>
        /// Inserts one blank row through insertRow, renumbers the headers from the row above the
        /// current one and selects that row's first cell.
        /// </summary>
        private void insertRowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            insertRow(1, "insertRowToolStripMenuItem");
            StringBuilder rowIndex = new StringBuilder("");

            int nCol = dataGridView1.CurrentCell.RowIndex - 1;
            doRowHeaderNumbering(nCol);
            dataGridView1.CurrentCell = dataGridView1.Rows[nCol].Cells[0];
        }


        /// <summary>
        /// Inserts one column at the current column after the naming dialog, then repaints.
        /// </summary>
        private void insertColumnToolStripMenuItem_Click(object sender, EventArgs e)
        {
            insertColumn(1, "insertColumnToolStripMenuItem");
            dataGridView1.Invalidate();
        }

        /// <summary>
        /// Records what was clicked for later handlers.
        /// </summary>
        private void dataGridView1_MouseDown(object sender, MouseEventArgs e)
        {
            DataGridView.HitTestInfo hInfo = dataGridView1.HitTest(e.X, e.Y);

            // Column index -1 means the row header area. That row index is kept for paste, and
            // nothing else is recorded.
            if (hInfo.ColumnIndex == -1)
            {
                mLastRowClicked = hInfo.RowIndex;
                return;
            }

            if (e.Button == MouseButtons.Right)
            {
                if (hInfo.Type == DataGridViewHitTestType.Cell)
                {
                    // A right-click on a cell records that cell, so the cut and paste menu and
                    // transform act on its column.
                    mCellClicked = dataGridView1.Rows[hInfo.RowIndex].Cells[hInfo.ColumnIndex];
                }
                else if (hInfo.Type == DataGridViewHitTestType.ColumnHeader)
                {
                    // A header click is mapped to row 0 of that column, which needs at least one
                    // row.
                    mCellClicked = dataGridView1.Rows[0].Cells[hInfo.ColumnIndex];
                }
            }
            else if (e.Button == MouseButtons.Left)
            {
                if (hInfo.Type == DataGridViewHitTestType.ColumnHeader)
                {
                    mCellClicked = dataGridView1.Rows[0].Cells[hInfo.ColumnIndex];
                }
                else
                { mCellClicked = dataGridView1.Rows[hInfo.RowIndex].Cells[hInfo.ColumnIndex]; }
            }
        }

        private void dataGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
        }

        /// <summary>
        /// Renames the column of the last clicked cell through a varForm dialog. Renaming one of
        /// the standard headers needs a confirmation first.
        /// </summary>
        private void renameColumnToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (mCellClicked != null)
            {
                string sTxt = mCellClicked.OwningColumn.HeaderText;
                DialogResult dr;

                // The warning is shown only when the header appears in the standard list;
                // otherwise dr stays No and the rename goes ahead.
                if (stdHeaderLst != null && stdHeaderLst.Count > 0)
                {
                    dr = System.Windows.Forms.DialogResult.No;
                    if (stdHeaderLst.Contains(sTxt))
                    {
                        sTxt = "The Session Files provided with BMDS expect standard column header names (e.g., \"Dose\", \"N\", etc.) in dataset (.dax) files.  If a dataset column header is changed, a corresponding change needs to be made to all Option Files used in the Session Files provided by BMDS, to run properly with this dataset.\n\nDo you wish to continue?";

                        dr = MessageBox.Show(sTxt, "Warning: Renaming standard column name", MessageBoxButtons.YesNo);
                        if (dr == System.Windows.Forms.DialogResult.No)
                        { return; }
                    }
                }

                // One CVars entry whose label is the old header plus " To", prefilled with the old
                // header.
                CVars[] arrVars = new CVars[1];
                CVars var = new CVars();
                var.InitVariables("textBox1", mCellClicked.OwningColumn.HeaderText + " To", "", mCellClicked.OwningColumn.HeaderText, 
                    "String", "TextBox", "");
                arrVars[0] = var;

                varForm dlgVar = new varForm(ref arrVars);
                if (dlgVar.InitVariables(true))
                {
                    dlgVar.Text = "Rename";
                    dlgVar.ShowDialog(this);
                }

                var = arrVars[0];

                // A cancelled dialog, an empty name or an unchanged value leaves the column as it
                // was.
                if (var == null || var.sValue == null || var.sValue == "" || (!dlgVar.isModified()))
                { return; }

                DataGridViewColumn dgvc = mCellClicked.OwningColumn;

                //chnage name w/out breaking bound columns
                dgvc.Name = var.sValue.Replace(" ", "_");
                // The header matches the name, underscores included, so what the user sees is what
                // saveData writes.
                dgvc.HeaderText = var.sValue.Replace(" ", "_");

                // A name starting with "Col" counts as a placeholder and keeps its sort mode.
                if (!dgvc.HeaderText.StartsWith("Col"))
                {
                    int rowCount = 0;

                    for (int i = 0; i < dataGridView1.RowCount; i++)
                    {
                        // Null cells in this column become "", and cells with text are counted.
                        if (dataGridView1.Rows[i].Cells[mCellClicked.ColumnIndex].Value == null)
                            dataGridView1.Rows[i].Cells[mCellClicked.ColumnIndex].Value = "";
                        else if(!string.IsNullOrEmpty(dataGridView1.Rows[i].Cells[mCellClicked.ColumnIndex].Value.ToString()))
                            rowCount++;
                    }

                    // MJT04112
                    if (bReadOnly == false)
                    {
                        // The column is sortable only when it holds data and the dataset can be
                        // edited.
                        if (rowCount > 0)
                        {
                            dgvc.SortMode = DataGridViewColumnSortMode.Automatic;
                        }
                        else
                        {
                            dgvc.SortMode = DataGridViewColumnSortMode.NotSortable;
                        }
                    }
                    else
                    {
                        dgvc.SortMode = DataGridViewColumnSortMode.NotSortable;
                    }
                }
            }
        }

        /// <summary>
        /// Opens the transform dialog on the grid for the column of the last clicked cell;
        /// mCellClicked must be set.
        /// </summary>
        private void transformColumnToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TransForm frmTrans = new TransForm();
            if (frmTrans.InitVariables(ref dataGridView1, mCellClicked.ColumnIndex))
            { frmTrans.ShowDialog(); }
        }

        /// <summary>
        /// A format error shows a hint to press Esc when msArrayList is null, and is silenced
        /// otherwise. Any other error shows its own message.
        /// </summary>
        private void dataGridView1_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            if (e.Exception.GetType().FullName == "System.FormatException")
            {
                if (msArrayList == null)
                {
                    MessageBox.Show("Numeric input expected.\n\nClick \"OK\" and press \"Esc\" to continue.", "Data Input Error");
                }
                else
                { e.ThrowException = false; }
            }
            else
            {
                MessageBox.Show(e.Exception.Message, "Error Encountered");
            }
        }

        /// <summary>
        /// Every cell of a row the grid creates on demand starts as "0".
        /// </summary>
        private void dataGridView1_DefaultValuesNeeded(object sender, DataGridViewRowEventArgs e)
        {
            for (int i = 0; i < e.Row.Cells.Count; i++)
            { e.Row.Cells[i].Value = "0"; }
        }

        /// <summary>
        /// Row items need at least one column, and delete and insert row need at least one row.
        /// </summary>
        private void dataGridToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            addRowsToolStripMenuItem.Enabled = dataGridView1.Columns.Count > 0;
            rowToolStripComboBox.Enabled = dataGridView1.Columns.Count > 0;
            deleteColumnToolStripMenuItem.Enabled = dataGridView1.Columns.Count > 0;
            deleteRowToolStripMenuItem.Enabled = dataGridView1.Rows.Count > 0;
            insertRowToolStripMenuItem.Enabled = dataGridView1.Rows.Count > 0;
        }

        /// <summary>
        /// Writes the header names and every row up to the reported last row and column, joined by
        /// sDelimiter. Nothing is written unless there is at least one column and more than one
        /// row. Returns whether the last line written held text.
        /// </summary>
        private bool writeTextFile(SaveFileDialog sf, string sDelimiter)
        {
            string str = "";
            if (sf.ShowDialog() == DialogResult.OK)
            {
                if (dataGridView1.Columns.Count > 0 && dataGridView1.Rows.Count > 1)
                {
                    using (StreamWriter sw = new StreamWriter(sf.FileName))
                    {
                        int nLCol, nLRow;
                        nLCol = nLRow = 0;

                        // Negative bounds mean no data; returning inside the using block still
                        // closes the file.
                        CMiscellaneous.getDataGridViewRowCol(dataGridView1, out nLRow, out nLCol);

                        //abort if there's no data available
                        if (nLCol < 0 | nLRow < 0)
                            return false;

                        for (int ncol = 0; ncol <= nLCol; ncol++)
                        {
                            // For example, columns Dose and N with "," give the line "Dose,N".
                            str += ((str == "") ? "" : sDelimiter) + dataGridView1.Columns[ncol].Name;
                        }
                        sw.WriteLine(str);
                        for (int nrow = 0; nrow <= nLRow; nrow++)
                        {
                            str = "";
                            for (int ncol = 0; ncol <= nLCol; ncol++)
                            {
                                // Cell values must not be null here; loading, imports and
                                // insertRow fill blanks with "".
                                str += ((str == "") ? "" : sDelimiter) + dataGridView1.Rows[nrow].Cells[ncol].Value.ToString();
                            }
                            sw.WriteLine(str);
                        }
                    }
                }
            }

            return !string.IsNullOrEmpty(str);
        }

        private void tabDelimitedTextFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The tab, space and comma handlers differ only in filter, extension and delimiter.
            SaveFileDialog sf = saveTextFile("Tab Delimited Text File (*.txt)|*.txt", ".txt");
            writeTextFile(sf, "\t");
        }

        private void spaceDelimitedTextFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog sf = saveTextFile("Space Delimited Text File (*.txt)|*.txt", ".txt");
            writeTextFile(sf, " ");
        }

        private void commaSeparatedValuesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog sf = saveTextFile("Comma Separated Values Text File (*.csv)|*.csv", ".csv");
            writeTextFile(sf, ",");
        }
        /// <summary>
        /// Builds, but does not show, a save dialog in the Data folder under the home folder
        /// CMiscellaneous returns, suggesting the dataset name without its extension.
        /// </summary>
        private SaveFileDialog saveTextFile(string sfilter, string sDefExtension)
        {
            SaveFileDialog sf = new SaveFileDialog();
            sf.Filter = sfilter;
            sf.OverwritePrompt = true;
            sf.InitialDirectory = CMiscellaneous.getBMDS_HOME() + "Data";
            sf.FileName = Path.GetFileNameWithoutExtension(sDataFile);
            sf.DefaultExt = sDefExtension;

            return sf;
        }

        /// <summary>
        /// Builds an open dialog in the same Data folder with the given filter.
        /// </summary>
        private OpenFileDialog openImpTextFile(string sfilter)
        {
            OpenFileDialog op = new OpenFileDialog();
            op.Filter = sfilter;
            op.InitialDirectory = CMiscellaneous.getBMDS_HOME() + "Data";

            return op;
        }

        /// <summary>
        /// Replaces the grid with a delimited file. The first line gives the column names and every
        /// later line is a row. Tab, comma and space all act as delimiters, whichever import is
        /// chosen. After loading, the grid is padded to the default size with blank cells.
        /// A successful import sets mbDataChanged.
        /// Given trData (the Excel import's sheet as text), it reads that instead of asking for a file.
        /// </summary>
        private bool importTextFile(OpenFileDialog op, TextReader trData = null)
        {
            bool success = false;
            // Text passed in directly skips the dialog.
            if (trData != null || op.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // Rows are removed from RowCount - 2 downwards, and then every column is
                    // removed, so the import starts from an empty grid.
                    if (dataGridView1.ColumnCount > 0 || dataGridView1.RowCount > 0)
                    {
                        for (int rows = dataGridView1.RowCount - 2; rows > -1; rows--)
                        {
                            dataGridView1.Rows.Remove(dataGridView1.Rows[rows]);
                            dataGridView1.Rows[rows].Dispose();
                        }

                        for (int cols = dataGridView1.ColumnCount - 1; cols > -1; cols--)
                        {
                            dataGridView1.Columns.Remove(dataGridView1.Columns[cols]);
                        }
                    }

                    dataGridView1.Invalidate();

                    using (TextReader sr = trData ?? new StreamReader(op.FileName))
                    {
                        string sTmp = "";
                        string[] sVal;
                        int count = 0;
                        object[] valRow;
                        // All three delimiters split every line. Two spaces in a row give an empty
                        // field, so "a  b" becomes "a", "", "b".
                        char[] sDelim = new char[] { '\t', ',', ' ' };

                        DataGridViewColumnCollection dgvcol = dataGridView1.Columns;
                        DataGridViewRowCollection dgvrow = dataGridView1.Rows;
                        while ((sTmp = sr.ReadLine()) != null)
                        {
                            // An empty line splits into one empty field, so it adds a row, or for
                            // the first line a single unnamed column.
                            sVal = sTmp.Split(sDelim);

                            if (sVal.Length > 0)
                            {
                                // Quotes are only removed; a comma inside quotes still splits the
                                // field.
                                for (int i = 0; i < sVal.Length; i++)
                                { sVal[i] = sVal[i].Replace("\"", ""); } //remove unnecessary quotes

                                // A string array is accepted as object[], so the row's fields are
                                // added as they are.
                                valRow = sVal;

                                // The first line read becomes the columns, and every later line
                                // becomes a row.
                                if (count == 0)
                                {
                                    DataGridViewColumn dgvc;
                                    for (int ncol = 0; ncol < sVal.Length; ncol++)
                                    {
                                        dgvc = new DataGridViewTextBoxColumn();
                                        dgvc.Name = sVal[ncol];
                                        dgvc.HeaderText = sVal[ncol];
                                        dgvc.ContextMenuStrip = cutPasteContextMenuStrip;
                                        dgvc.ValueType = typeof(object);
                                        dgvc.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                                        // MJT04112
                                        if (bReadOnly)
                                        {
                                            dgvc.SortMode = DataGridViewColumnSortMode.NotSortable;
                                        }
                                        else
                                        {
                                            dgvc.SortMode = DataGridViewColumnSortMode.Automatic;
                                        }
                                        dgvcol.Add(dgvc);
                                    }
                                    count++;
                                }
                                else
                                    dgvrow.Add(valRow);
                            }

                        }
                    }

                    dataGridView1.Invalidate();

                    // Padding columns get no naming dialog, as with a loaded .dax file.
                    if (NDEFAULTCOLS > dataGridView1.ColumnCount)
                    { insertColumn(NDEFAULTCOLS - dataGridView1.Columns.Count, "addColumnsToExistingData"); }

                    // One row more than the difference is added. For example, NDEFAULTROWS = 50
                    // and 10 imported rows give 41 more, 51 in all.
                    if (NDEFAULTROWS > dataGridView1.RowCount)
                    { insertRow(NDEFAULTROWS - dataGridView1.Rows.Count + 1, "InitVariables"); }

                    doRowHeaderNumbering(0);

                    success = true;

                }
                catch (Exception exc)
                { MessageBox.Show(exc.Message, exc.Source); }
            }
            // A failed import keeps the earlier flag, and a successful one marks the data as
            // changed.
            mbDataChanged = mbDataChanged || success;
            return success;
        }

        private void impTabDelimitedTextFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog op = openImpTextFile("Tab Delimited Text File (*.txt)|*.txt|All Files (*.*)|*.*");
            if (importTextFile(op))
            {
                // The dataset takes the imported file's folder and name with a .dax extension, for
                // example C:\d\dose.txt becomes C:\d\dose.dax. mbNewData is left as it was.
                sDataFile = System.IO.Path.GetDirectoryName(op.FileName) + "\\" + System.IO.Path.GetFileNameWithoutExtension(op.FileName) + ".dax";
                this.Text = sDataFile;
            }
        }

        private void impSpaceDelimitedTextFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog op = openImpTextFile("Space Delimited Text File (*.txt)|*.txt|All Files (*.*)|*.*");
            if (importTextFile(op))
            {
                sDataFile = System.IO.Path.GetDirectoryName(op.FileName) + "\\" + System.IO.Path.GetFileNameWithoutExtension(op.FileName) + ".dax";
                this.Text = sDataFile;
            }
        }

        private void impCommaSeparatedValuesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog op = openImpTextFile("Comma Separated Values Text File (*.csv)|*.csv|All Files (*.*)|*.*");
            if (importTextFile(op))
            {
                 sDataFile = System.IO.Path.GetDirectoryName(op.FileName) + "\\" + System.IO.Path.GetFileNameWithoutExtension(op.FileName) + ".dax";
                this.Text = sDataFile;
            }
        }

        /// <summary>
        /// Saving and exporting need at least one column and one row.
        /// </summary>
        private void fileToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            saveDataAsToolStripMenuItem.Enabled = dataGridView1.Columns.Count > 0 && dataGridView1.Rows.Count > 0;
            saveDataToolStripMenuItem.Enabled = dataGridView1.Columns.Count > 0 && dataGridView1.Rows.Count > 0;
            exportDataToToolStripMenuItem.Enabled = dataGridView1.Columns.Count > 0 && dataGridView1.Rows.Count > 0;
        }

        /// <summary>
        /// Ignored for read-only data. Any edit marks the data changed, and a non-empty value makes
        /// its column sortable.
        /// </summary>
        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (bReadOnly)
                return;

            if (e.RowIndex > -1 && e.ColumnIndex > -1)
            {
                // MJT04112
                // If the column has data in it, it can be sorted.
                if ((dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value != null) && (dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString() != ""))
                {
                    // A column created unsortable, such as a ColN placeholder, becomes sortable
                    // once one of its cells has text.
                    this.dataGridView1.Columns[e.ColumnIndex].SortMode = DataGridViewColumnSortMode.Automatic;
                }

                dataGridView1.Invalidate();
            }

            if (!mbDataChanged)
            { this.mbDataChanged = true; }
        }

        /// <summary>
        /// Column used to break ties and to order rows whose sorted cells are empty. It stays set
        /// across the comparisons of one sort and is reset to -1 by dataGridView1_Sorted.
        /// </summary>
        int nNextCol = -1;
        /// <summary>
        /// Numbers compare as numbers, text compares as text, and a value containing a comma counts
        /// as text. Ties and pairs of empty cells are decided by column nNextCol.
        /// </summary>
        private void dataGridView1_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            // Both indices -1 leaves the comparison to the grid.
            if (e.RowIndex1 == -1 && e.RowIndex2 == -1)
            {
                return;
            }

            bool? rowCurCellEmpty1 = null;
            bool? rowCurCellEmpty2 = null;
            bool? rowLfCellEmpty1 = null;
            bool? rowLfCellEmpty2 = null;
            bool? rowRtCellEmpty1 = null;
            bool? rowRtCellEmpty2 = null;

            int ncol = -1;
            // Convert.ToString turns null into "", so null and "" both count as empty.
            rowCurCellEmpty1 = string.IsNullOrEmpty(Convert.ToString(e.CellValue1));
            rowCurCellEmpty2 = string.IsNullOrEmpty(Convert.ToString(e.CellValue2));
            int index = e.Column.Index;
            //1. find the first row whose cell in the sorted column is empty
            int i = 0;
            // Scans at most the first NDEFAULTROWS rows; a null Value counts as empty.
            for (i = 0; i < NDEFAULTROWS && i < dataGridView1.RowCount; i++)
            {
                // The variable ncol actually holds a row index: the first row, within
                // NDEFAULTROWS, whose cell in the sorted column is empty.
                if (string.IsNullOrEmpty(Convert.ToString(dataGridView1.Rows[i].Cells[index].Value)))
                { ncol = i; break; }
            }

            //2. find another column with a value in that row to compare against
            List<int> ndataRow = new List<int>();

            // Uses the first empty row found above. If no empty row exists, ncol stays -1 and
            // this search is skipped.
            for (i = 0; ncol != -1 && i < NDEFAULTCOLS; i++)
            {
                // In that row, the first other column with a value becomes nNextCol.
                if (!string.IsNullOrEmpty(Convert.ToString(dataGridView1.Rows[ncol].Cells[i].Value)) && i != index)
                {
                    this.nNextCol = i;
                    break;
                }
            }

            // If nothing was found, column 0 is used, or column 1 when column 0 is the one being
            // sorted.
            if(nNextCol == -1 )
            {
                nNextCol = 0;
                while (index == nNextCol)
                { ++nNextCol; }
            }

            //try to determine if the cell with gray background (no value) has those neighbors of which the one w/ greater/lesser values than neighbors 
            if (index >= 0)
            {
                // Left and right neighbours are read only when they exist. Each flag stays null
                // for a missing side, and a right neighbour counts only below NDEFAULTCOLS.
                if (index > 0)
                {
                    rowLfCellEmpty1 = string.IsNullOrEmpty(Convert.ToString(dataGridView1.Rows[e.RowIndex1].Cells[index - 1].Value));
                    rowLfCellEmpty2 = string.IsNullOrEmpty(Convert.ToString(dataGridView1.Rows[e.RowIndex2].Cells[index - 1].Value));
                }
                if (index + 1 < NDEFAULTCOLS)
                {
                    rowRtCellEmpty1 = string.IsNullOrEmpty(Convert.ToString(dataGridView1.Rows[e.RowIndex1].Cells[index + 1].Value));
                    rowRtCellEmpty2 = string.IsNullOrEmpty(Convert.ToString(dataGridView1.Rows[e.RowIndex2].Cells[index + 1].Value));
                }
            }
            double cellVal1;
            double cellVal2;
            object objNext1;
            object objNext2;

            // Both sorted cells are empty.
            if (rowCurCellEmpty1 == true && rowCurCellEmpty2 == true)
            {
                e.Handled = true;
                e.SortResult = 0;

                // Both neighbours known: a row with an empty neighbour gets -1 against a row whose
                // neighbours are both filled, and the reverse gives 1.
                if (rowLfCellEmpty1.HasValue && rowRtCellEmpty1.HasValue && rowLfCellEmpty2.HasValue && rowRtCellEmpty2.HasValue)
                {
                    //determine greater/lesser btw left & right cells
                    if (rowLfCellEmpty1 == true && rowRtCellEmpty1 == true && rowLfCellEmpty2 == true && rowRtCellEmpty2 == true)
                    {
                        // All four neighbours are empty, so Handled is set false and the grid uses
                        // its own comparison; the return below leaves it that way.
                        e.SortResult = 0;
                        e.Handled = false; // let the grid compare the values
                    }
                    else if ((rowLfCellEmpty1 == true || rowRtCellEmpty1 == true) && (rowLfCellEmpty2 == true || rowRtCellEmpty2 == true))
                    {
                        e.SortResult = 0;
                    }
                    else if ((rowLfCellEmpty1 == true || rowRtCellEmpty1 == true) && (rowLfCellEmpty2 == false && rowRtCellEmpty2 == false))
                    {
                        e.SortResult = -1;
                    }
                    else
                        if ((rowLfCellEmpty2 == true || rowRtCellEmpty2 == true) && (rowLfCellEmpty1 == false && rowRtCellEmpty1 == false))
                        {
                            e.SortResult = 1;
                        }
                }
                else
                {
                    // A sorted column at an edge has only one neighbour, and an empty neighbour in
                    // row 1 is tested first.
                    if ((rowLfCellEmpty1.HasValue && rowLfCellEmpty1 == true) || (rowRtCellEmpty1.HasValue && rowRtCellEmpty1 == true))
                    {
                        e.SortResult = -1; //row1 empty neighbor lesser 
                    }
                    else if ((rowLfCellEmpty2.HasValue && rowLfCellEmpty2 == true) || (rowRtCellEmpty2.HasValue && rowRtCellEmpty2 == true))
                    {
                        e.SortResult = 1; //row1 empty neighbor greater 
                    }
                }
                //try to determine if the cell with gray background (no value) has next cell wih value for comparison of greater/lesser
                rowCurCellEmpty1 = double.TryParse(Convert.ToString(e.CellValue1), out cellVal1);
                rowCurCellEmpty2 = double.TryParse(Convert.ToString(e.CellValue2), out cellVal2);

                objNext1 = dataGridView1.Rows[e.RowIndex1].Cells[this.nNextCol].Value;
                objNext2 = dataGridView1.Rows[e.RowIndex2].Cells[this.nNextCol].Value;

                // Null, empty or comma-containing values count as not numeric.
                if (objNext1 == null || string.IsNullOrEmpty(objNext1.ToString()) || objNext1.ToString().Contains(","))
                {
                    rowCurCellEmpty1 = false;
                }
                else
                    rowCurCellEmpty1 = double.TryParse(objNext1.ToString(), out cellVal1);

                if (objNext2 == null || string.IsNullOrEmpty(objNext2.ToString()) || objNext2.ToString().Contains(","))
                {
                    rowCurCellEmpty2 = false;
                }
                else
                    rowCurCellEmpty2 = double.TryParse(objNext2.ToString(), out cellVal2);

                // Two numbers compare numerically, for example 2 against 10 gives -1.
                if (rowCurCellEmpty1.HasValue && rowCurCellEmpty1 == true && rowCurCellEmpty2.HasValue && rowCurCellEmpty2 == true)
                { e.SortResult = cellVal1 < cellVal2 ? -1 : cellVal1 == cellVal2 ? 0 : 1; }
                else if ((rowCurCellEmpty1.HasValue && rowCurCellEmpty1 == true) && (rowCurCellEmpty2.HasValue && rowCurCellEmpty2 == false))
                {
                    // Only row 1 has a number: -1 in an ascending sort and 1 otherwise.
                    e.SortResult = dataGridView1.SortOrder == SortOrder.Ascending ? -1 : 1;
                }
                else if ((rowCurCellEmpty2.HasValue && rowCurCellEmpty2 == true) && (rowCurCellEmpty1.HasValue && rowCurCellEmpty1 == false))
                {
                    // Only row 2 has a number: 1 in a descending sort and -1 otherwise.
                    e.SortResult = dataGridView1.SortOrder == SortOrder.Descending ? 1 : -1;
                }
                else
                    e.SortResult = 0;
                return;
            }
            else
            {
                // At least one sorted cell has text.
                cellVal1 = cellVal2 = 0;
                // A comma marks the value as text, so "1,000" is not read as a number.
                if(Convert.ToString(e.CellValue1).Contains(",") )
                { rowCurCellEmpty1 = false; }
                else
                    rowCurCellEmpty1 = double.TryParse(Convert.ToString(e.CellValue1), out cellVal1);

                if (Convert.ToString(e.CellValue2).Contains(","))
                { rowCurCellEmpty2 = false; }
                else
                    rowCurCellEmpty2 = double.TryParse(Convert.ToString(e.CellValue2), out cellVal2);

                if (rowCurCellEmpty1 == true && rowCurCellEmpty2 == true)
                {

                    // For example, "5" against "10" gives -1, where a text comparison would give
                    // 1.
                    if (cellVal1 == cellVal2)
                        e.SortResult = 0;
                    else
                    // no need to get greater/lesser from neighbors for this branch since value comparison doesn't involve those steps
                        e.SortResult = cellVal1 < cellVal2 ? -1 : cellVal1 == cellVal2 ? 0 : 1;

                    // equal values: compare the values of the next column
                    if (e.SortResult == 0)
                    {
                        // Equal numbers are ordered by their values in column nNextCol.
                        objNext1 = dataGridView1.Rows[e.RowIndex1].Cells[this.nNextCol].Value;
                        objNext2 = dataGridView1.Rows[e.RowIndex2].Cells[this.nNextCol].Value;

                        if (objNext1 == null || string.IsNullOrEmpty(objNext1.ToString()) || objNext1.ToString().Contains(","))
                        {
                            rowCurCellEmpty1 = false;
                        }
                        else
                            rowCurCellEmpty1 = double.TryParse(objNext1.ToString(), out cellVal1);

                        if (objNext2 == null || string.IsNullOrEmpty(objNext2.ToString()) || objNext2.ToString().Contains(","))
                        {
                            rowCurCellEmpty2 = false;
                        }
                        else
                            rowCurCellEmpty2 = double.TryParse(objNext2.ToString(), out cellVal2);

                        if ((rowCurCellEmpty1.HasValue && rowCurCellEmpty1.Value) && (rowCurCellEmpty2.HasValue && rowCurCellEmpty2.Value))
                        {
                            e.SortResult = cellVal1 < cellVal2 ? -1 : cellVal1 == cellVal2 ? 0 : 1;
                        }
                        else if (rowCurCellEmpty1.HasValue && rowCurCellEmpty1 == true)
                        { e.SortResult = dataGridView1.SortOrder == SortOrder.Ascending ? -1 : 1; }
                        else
                            e.SortResult = dataGridView1.SortOrder == SortOrder.Descending ? 1 : -1;
                    }
                }
                else if (rowCurCellEmpty1 == false && rowCurCellEmpty2 == false)
                {
                    // Two non-numeric values, including empty ones, use a culture-sensitive
                    // comparison of their text.
                    e.SortResult = string.Compare(Convert.ToString(e.CellValue1), Convert.ToString(e.CellValue2));
                }
                else if (rowCurCellEmpty1 == true)
                {
                    // Only row 1 is numeric. In an ascending sort an empty or text cell goes after
                    // a number, for example "" against "5" gives 1.
                    e.SortResult = dataGridView1.SortOrder == SortOrder.Ascending ? -1 : 1;
                }
                else
                {
                    e.SortResult = dataGridView1.SortOrder == SortOrder.Ascending ? 1 : -1;
                }
            }
            // The grid uses SortResult instead of its own comparison.
            e.Handled = true;
        }

        /// <summary>
        /// Copies the selection to the clipboard and then sets every selected cell to "".
        /// </summary>
        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dataGridView1.GetClipboardContent() != null)
            {
                Clipboard.SetDataObject(dataGridView1.GetClipboardContent());

                int nrow, ncol;
                // The selected count is taken again here, so the loop covers exactly the cells
                // that were copied.
                int iCount = dataGridView1.GetCellCount(DataGridViewElementStates.Selected);
                if (iCount > 0)
                {
                    for (int i = 0; i < iCount; i++)
                    {
                        nrow = dataGridView1.SelectedCells[i].RowIndex;
                        ncol = dataGridView1.SelectedCells[i].ColumnIndex;
                        dataGridView1.Rows[nrow].Cells[ncol].Value = "";
                    }
                }
            }
        }

        /// <summary>
        /// Copies the selection only when the grid reports clipboard content.
        /// </summary>
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dataGridView1.GetClipboardContent() != null)
            {
                Clipboard.SetDataObject(dataGridView1.GetClipboardContent());
            }
        }

        /// <summary>
        /// Clears the selected cells to "" and keeps the rows and columns.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int nrow, ncol;
            int iCount = this.dataGridView1.GetCellCount(DataGridViewElementStates.Selected);
            if (iCount > 0)
            {
                for (int i = 0; i < iCount; i++)
                {
                    nrow = dataGridView1.SelectedCells[i].RowIndex;
                    ncol = dataGridView1.SelectedCells[i].ColumnIndex;
                    dataGridView1.Rows[nrow].Cells[ncol].Value = "";
                }
            }
        }

        /// <summary>
        /// Pastes tab-separated clipboard lines starting at the current cell. A leading row-number
        /// field is skipped, and text outside the grid is dropped.
        /// </summary>
        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {

            if (Clipboard.ContainsText(TextDataFormat.Text))
            {
                string sVal;
                int ncol, iTabMoveAdjust;
                int maxRow = dataGridView1.Rows.Count;
                int maxCol = dataGridView1.Columns.Count;
                int iRow = dataGridView1.CurrentCell.RowIndex;
                int iCol = dataGridView1.CurrentCell.ColumnIndex;
                int iRowPaste = iRow;

                string sClipboard = Clipboard.GetText();
                // Lines split on '\n'; any '\r' is removed from each line before use.
                string[] arrRow = sClipboard.Split('\n');

                iTabMoveAdjust = 0;

                // When the clipboard has as many lines as the grid has rows and the last line
                // starts with that row count, the first field is taken to be a row number and
                // skipped.
                if (arrRow.Length == maxRow)    // clipboard is the size of datagrid
                {
                    sVal = arrRow[maxRow - 1];
                    sVal = sVal.Replace("\r", "");
                    if (sVal.StartsWith("\t"))
                    {
                        sVal = sVal.Substring(1);
                    }
                    string[] arrCol = sVal.Split('\t');
                    int nFirstField;
                    // For example, 50 lines whose last one is "50\t0\t10" give an adjustment of 1,
                    // so only 0 and 10 are pasted.
                    iTabMoveAdjust = (int.TryParse(arrCol[0], out nFirstField) && nFirstField == maxRow) ? 1 : 0;
                }
                else if (mLastRowClicked != -1)       // clipboard is not the size of datagrid, but they right-clicked before pasting
                {
                    // After a row-header click, the last line is checked against that row's header
                    // number instead. For example, a header "7" and the line "7\t1\t2" skip the 7.
                    sVal = arrRow[arrRow.Length - 1];
                    sVal = sVal.Replace("\r", "");
                    if (sVal.StartsWith("\t"))
                    {
                        sVal = sVal.Substring(1);
                    }
                    string[] arrCol = sVal.Split('\t');
                    int nFirstField;
                    // The header value is converted with Convert.ToInt32, so it must hold a
                    // number; doRowHeaderNumbering writes one.
                    iTabMoveAdjust = (int.TryParse(arrCol[0], out nFirstField) && nFirstField == Convert.ToInt32(dataGridView1.Rows[mLastRowClicked].HeaderCell.Value)) ? 1 : 0;

                    mLastRowClicked = -1;
                }

                for (int nrow = 0; nrow < arrRow.Length; nrow++)
                {
                    sVal = arrRow[nrow];
                    // An empty line ends the paste, which also drops the empty text after a
                    // trailing newline.
                    if (string.IsNullOrEmpty(sVal))
                        return;

                    // Lines past the last grid row are skipped, but iRowPaste still moves on.
                    if (iRowPaste < maxRow)
                    {
                        sVal = sVal.Replace("\r", "");
                        if (sVal.StartsWith("\t"))
                        { sVal = sVal.Substring(1); }
                        ncol = iCol; // start pasting at column of cell selected for paste

                        string[] arrCol = sVal.Split('\t');
                        // Fields start at the adjustment index, so a row-number field is not
                        // written into the grid.
                        for (int i = iTabMoveAdjust; i < arrCol.Length; i++)
                        {
                            if (ncol < maxCol)
                                dataGridView1.Rows[iRowPaste].Cells[ncol].Value = arrCol[i];

                            ncol++;
                        }
                    }
                    iRowPaste++;
                }
            }
        }

        /// <summary>
        /// Cut and Copy need a selection, and Paste needs clipboard text and at least one column.
        /// </summary>
        private void editToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            cutToolStripMenuItem.Enabled = dataGridView1.GetCellCount(DataGridViewElementStates.Selected) > 0;
            copyToolStripMenuItem.Enabled = dataGridView1.GetCellCount(DataGridViewElementStates.Selected) > 0;
            pasteToolStripMenuItem.Enabled = Clipboard.ContainsText(TextDataFormat.Text) && dataGridView1.Columns.Count > 0;
            selectAllToolStripMenuItem.Enabled = dataGridView1.Columns.Count > 0 && dataGridView1.Rows.Count > 0;

        }

        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataGridView1.SelectAll();
        }
        /// <summary>
        /// The .set import uses the same delimited reader and naming as the text imports.
        /// </summary>
        private void bMDS1xxDatasetsetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog op = openImpTextFile("BMDS 1.x Dataset(*.set)|*.set|All Files (*.*)|*.*");
            if (importTextFile(op))
            {
                sDataFile = System.IO.Path.GetDirectoryName(op.FileName) + "\\" + System.IO.Path.GetFileNameWithoutExtension(op.FileName) + ".dax";
                this.Text = sDataFile;
            }
        }

        #region toolstrip menu

        /// <summary>
        /// Fills the group combo from the model list, adds an empty choice at the end, starts with
        /// nothing selected and attaches the model menu to the drop-down button.
        /// </summary>
        private void InitObjectArrays()
        {
            maGroup = CMiscellaneous.getObjectArrFromModels("Group", "");


            int nLen = maGroup.Length;
            // The extra empty entry lets the user clear the group, which
            // toolStripGroupComboBox_SelectedIndexChanged handles by disabling the model controls.
            Array.Resize(ref maGroup, nLen + 1);
            maGroup[nLen] = "";

            toolStripGroupComboBox.Items.AddRange(maGroup);
            toolStripGroupComboBox.SelectedItem = null;
            toolModelStripDropDownButton.DropDown = modelContextMenuStrip;
        }

        /// <summary>
        /// Runs at each paint, so the combo box turns on as soon as the grid has rows.
        /// </summary>
        private void toolStripGroupComboBox_Paint(object sender, PaintEventArgs e)
        {
            toolStripGroupComboBox.Enabled = dataGridView1.RowCount > 0;
        }

        /// <summary>
        /// Rebuilds the model menu, picks a default model and turns Trend Test on or off for the
        /// chosen group.
        /// </summary>
        private void toolStripGroupComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            setModelContextMenuTo();
            // SelectedItem must not be null here; an empty entry disables the model button.
            toolModelStripDropDownButton.Enabled = !string.IsNullOrEmpty(toolStripGroupComboBox.SelectedItem.ToString());
            if (toolModelStripDropDownButton.Enabled)
            {
                if (toolStripGroupComboBox.SelectedItem.ToString().Contains("Continuous"))
                {
                    // default continuous should be the hill model
                    toolModelStripDropDownButton.Text = CMiscellaneous.getObjectArrFromModels(toolStripGroupComboBox.SelectedItem.ToString(), "")[1].ToString();
                }
                else
                {
                    // The first entry of the group's model list is the default, except for
                    // Continuous groups, which take the second.
                    toolModelStripDropDownButton.Text = CMiscellaneous.getObjectArrFromModels(toolStripGroupComboBox.SelectedItem.ToString(), "")[0].ToString();
                }

                // Trend Test is available for Dichotomous and Continuous groups, but not for
                // Nested ones.
                toolStripTestTrendButton.Enabled = (toolStripGroupComboBox.Text.Contains("Dichotomous") || toolStripGroupComboBox.Text.Contains("Continuous")) && !toolStripGroupComboBox.Text.Contains("Nested");

            }
            else
            {
                toolModelStripDropDownButton.Text = "";
                toolModelStripDropDownButton.Enabled = false;
                toolStripProceedButton.Enabled = false;
                // Clearing the group also clears sDataGroup.
                sDataGroup = "";
            }
            toolStrip1.Invalidate();
        }

        /// <summary>
        /// Shows the Name of the clicked item, which holds a model name and not the item's display
        /// text.
        /// </summary>
        private void modelContextMenuStrip_Click(object sender, EventArgs e)
        {
            Type type = sender.GetType();
            string sselItem = "";
            if (type.ToString() == "System.Windows.Forms.ToolStripMenuItem")
            {
                ToolStripMenuItem ti = (ToolStripMenuItem)sender;
                sselItem = ti.Name;
            }
            else
            {
                ContextMenuStrip ctx = ((ContextMenuStrip)sender);
                sselItem = ctx.Name;
            }

            toolModelStripDropDownButton.Text = sselItem;
        }

        /// <summary>
        /// Rebuilds modelContextMenuStrip for the selected group, once per change of group. Each
        /// model attribute becomes one item and extra models become sub-items.
        /// </summary>
        private void setModelContextMenuTo()
        {
            string sModelGrp = toolStripGroupComboBox.SelectedItem.ToString();
            int iLen = 0;
            // An empty group or the group already shown leaves the menu as it is.
            if (!string.IsNullOrEmpty(sModelGrp) && sModelGrp != msPrevModelGrp)
            {
                msPrevModelGrp = sModelGrp;
                if (modelContextMenuStrip.Items.Count > 0)
                {
                    modelContextMenuStrip.Items.Clear();
                }

                object[] arrAttr = CMiscellaneous.getObjectArrFromModels(sModelGrp, "Attribute");
                iLen = arrAttr.Length;
                for (int i = 0; i < iLen; i++)
                {
                    // Only entries of type CModelAttr<string> become menu items.
                    if (arrAttr[i] is CModelAttr<string>)
                    {
                        CModelAttr<string> attr = (CModelAttr<string>)arrAttr[i];

                        CModels<string, CModelAttr<string>> mdl = (CModels<string, CModelAttr<string>>)CMiscellaneous.getObjectFromModels(sModelGrp, attr.Name);

                        object[] maModelName = mdl.getNames();

                        ToolStripMenuItem nestedItem = new ToolStripMenuItem();
                        nestedItem.Text = attr.Desc;
                        // The top item is named after the first model, so clicking it selects that
                        // model even when it has sub-items.
                        nestedItem.Name = maModelName[0].ToString();
                        nestedItem.Click += new System.EventHandler(modelContextMenuStrip_Click);

                        // Further models become sub-items, with their description as text and
                        // their name as Name.
                        if (mdl.getLength() > 1)
                        {
                            for (int j = 1; j < maModelName.Length; j++)
                            {
                                CModelAttr<string> attr2 = mdl.getModel(maModelName[j].ToString());
                                ToolStripMenuItem nestedItem2 = new ToolStripMenuItem();
                                nestedItem2.Text = attr2.Desc;
                                nestedItem2.Name = attr2.Name;
                                nestedItem2.Click += new System.EventHandler(modelContextMenuStrip_Click);
                                nestedItem.DropDownItems.Add(nestedItem2);

                                // Sub-items whose name contains "Slope" are shown but disabled.
                                if (nestedItem2.Name.Contains("Slope")) //slope is not available for continuous; no way to know this at runtime
                                { nestedItem2.Enabled = false; }
                            }
                        }
                        modelContextMenuStrip.Items.Add(nestedItem);
                    }
                }
            }
        }

        /// <summary>
        /// Proceed follows the model button and the group combo; it turns on only when both are
        /// enabled.
        /// </summary>
        private void toolStripProceedButton_Paint(object sender, PaintEventArgs e)
        {
            toolStripProceedButton.Enabled = toolModelStripDropDownButton.Enabled && toolStripGroupComboBox.Enabled;
        }

        /// <summary>
        /// Copies the grid into a dictionary, picks the option form that matches the model name and
        /// shows it. tenBerge models go to TenBergeFrm instead.
        /// </summary>
        private void toolStripProceedButton_Click(object sender, EventArgs e)
        {
            int nRow, nCol;
            nRow = nCol = 0;

            dataGridView1.Invalidate();
            // The dictionary covers rows and columns only up to the last indices reported here.
            CMiscellaneous.getDataGridViewRowCol(dataGridView1, out nRow, out nCol);

            bool bContinuous = toolStripGroupComboBox.SelectedItem.ToString().Contains("Continuous");
            Dictionary<string, List<string>> gridData = new Dictionary<string, List<string>>();
            gridData.Clear();

            //build data for header
            List<string> lstData = new List<string>();
            int ncols, nrows;
            // The "Header" key holds the header texts. The rows follow under "1", "2" and so on,
            // for example keys Header, 1, 2, 3 for three rows.
            for (ncols = 0; ncols <= nCol; ncols++)
            { lstData.Add(dataGridView1.Columns[ncols].HeaderText); }

            gridData.Add("Header", lstData);

            for (nrows = 0; nrows <= nRow; nrows++)
            {
                lstData = new List<string>();
                for (ncols = 0; ncols <= nCol; ncols++)
                {
                    if (dataGridView1.Rows[nrows].Cells[ncols].Value == null)
                    { lstData.Add(""); }
                    else
                    { lstData.Add(dataGridView1.Rows[nrows].Cells[ncols].Value.ToString().Trim()); }
                }

                // Null cells become "" and the other values are trimmed.
                gridData.Add((nrows + 1).ToString(), lstData);
            }

            optionBaseFrm optFrm = null;
            CRunParams rParam = new CRunParams(eToDo.run, this.toolModelStripDropDownButton.Text, toolStripGroupComboBox.SelectedItem.ToString(), this.sDataFile, null, gridData);
            string sModel = toolModelStripDropDownButton.Text;
            // ToxicoDiffusion and Exponential models use optionFrm, and every other model except
            // tenBerge uses optionsFrm with the grid. For the untitled form MdiParent was never
            // set, so the cast yields null.
            if(( sModel.Contains("ToxicoDiffusion") || sModel.Contains("Exponential"))) 
                optFrm = new optionFrm((mainForm)this.MdiParent, ref rParam);
            else if (!sModel.Contains("tenBerge"))
                optFrm = new optionsFrm((mainForm)this.MdiParent, ref rParam, dataGridView1);

            if (sModel.Contains("tenBerge"))
            {
               
                // Added column limit for tenBerge. Column limit is 7
                if ((nCol + 1) > 7)
                {
                    // More than 7 columns stops tenBerge with a message.
                    MessageBox.Show("tenBerge could not process data with more than 7 columns at this time.", "Columns Over 7");
                }
                else
                {

                    // TenBergeFrm reads the grid itself and is shown only when its InitVariables
                    // succeeds.
                    TenBergeFrm frmTB = new TenBergeFrm(mParentForm, this.sDataFile, dataGridView1);
                    if (frmTB.InitVariables(false))
                    {
                        frmTB.Show();
                    }
                }
            }

            else
            {
                // The option form and its model both get the dataset path before InitVariables
                // runs.
                optFrm.DataFile = this.sDataFile;
                if(optFrm.moModel != null)
                { optFrm.moModel.DataFile = this.sDataFile; }

                if (optFrm.InitVariables(false))
                {
                    optFrm.Show();
                }
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Runs CMiscellaneous.pop_adGroups each time the form loads.
        /// </summary>
        private void DataForm_Load(object sender, EventArgs e)
        {
            CMiscellaneous.pop_adGroups();
        }

        private void dataGridView1_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.CommaSeparatedValue))
            {
                MemoryStream ms = (MemoryStream)e.Data.GetData(DataFormats.CommaSeparatedValue);
                ms.Seek(0, SeekOrigin.Begin);
                ms.Flush();
                ms.Close();
            }
        }

        /// <summary>
        /// Only comma-separated data shows a copy cursor; anything else is refused.
        /// </summary>
        private void dataGridView1_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.CommaSeparatedValue))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Both context menus use this handler; they stay closed while a cell has uncommitted
        /// edits.
        /// </summary>
        private void cutPasteContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            if (dataGridView1.IsCurrentCellDirty)
                e.Cancel = true;
        }

        /// <summary>
        /// Commits each edit as soon as the cell becomes dirty, so CellValueChanged fires and marks
        /// the data changed without leaving the cell.
        /// </summary>
        private void dataGridView1_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (dataGridView1.IsCurrentCellDirty)
                dataGridView1.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        /// <summary>
        /// Checks the column count, then creates the trend test on the grid, computes it if its
        /// setup succeeds and shows it.
        /// </summary>
        private void toolStripTestTrendButton_Click(object sender, EventArgs e)
        {
            int nRow, nCol;
            nRow = nCol = 0;
            CMiscellaneous.getDataGridViewRowCol(dataGridView1, out nRow, out nCol);
            // Continuous groups need 2 columns and other groups need 3, counted up to the last
            // column reported above.
            int nReq = toolStripGroupComboBox.SelectedItem.ToString().Contains("Continuous") ? 2 : 3;
            if ((nCol + 1) < nReq ) 
            {
                MessageBox.Show(string.Format("Insufficient data to proceed.\n(At least 2 rows and {0} columns are needed).", nReq), "Process Stopped", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return; 
            }
            
            // The window is shown even when InitVariables fails; computeTrend runs only on
            // success.
            TrendTest tt = new TrendTest(dataGridView1, mParentForm);
            if (tt.InitVariables(false))
            {
                tt.computeTrend();
            }
            tt.Show();
        }
    }

    #endregion
}
