using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace BMDS20
{
    /// <summary>
    /// The data window's Transform Column dialog. It replaces the numbers of one grid column by
    /// their natural logarithm or their reciprocal, the transformations the ten Berge model offers
    /// (TRANS1..TRANS5). Blank cells are skipped. A cell that can't be transformed keeps its value
    /// and its row is reported.
    /// </summary>
    public class TransForm : BMDS.BMDSForm
    {
        private Label colLabel;
        private ComboBox transComboBox;
        private Button okButton;
        private Button cancelButton;

        private DataGridViewCanRecoverOldValue mGrid;
        private int mnColumn = -1;

        public TransForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            colLabel = new Label();
            colLabel.AutoSize = true;
            colLabel.Location = new Point(12, 15);
            transComboBox = new ComboBox();
            transComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            transComboBox.Items.AddRange(new object[] { "logarithmic", "reciprocal" });
            transComboBox.Location = new Point(12, 40);
            transComboBox.Size = new Size(260, 23);
            transComboBox.Name = "transComboBox";
            okButton = new Button();
            okButton.Text = "OK";
            okButton.Location = new Point(116, 78);
            okButton.Click += new EventHandler(okButton_Click);
            cancelButton = new Button();
            cancelButton.Text = "Cancel";
            cancelButton.Location = new Point(197, 78);
            cancelButton.DialogResult = DialogResult.Cancel;

            AcceptButton = okButton;
            CancelButton = cancelButton;
            ClientSize = new Size(284, 113);
            Controls.AddRange(new Control[] { colLabel, transComboBox, okButton, cancelButton });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "TransForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Transform Column";
        }

        /// <summary>
        /// Takes the grid and the index of the column to transform; false when there is no such
        /// column.
        /// </summary>
        public bool InitVariables(ref DataGridViewCanRecoverOldValue dgv, int nColumn)
        {
            if (dgv == null || nColumn < 0 || nColumn >= dgv.ColumnCount)
            { return false; }

            mGrid = dgv;
            mnColumn = nColumn;
            colLabel.Text = string.Format("Transform the values of column \"{0}\" to:", dgv.Columns[nColumn].HeaderText);
            transComboBox.SelectedIndex = 0;
            bInitialized = true;
            return true;
        }

        /// <summary>
        /// Transforms the column's cells in place with "logarithmic" (natural logarithm) or
        /// "reciprocal". Returns the row numbers of the cells left as they were: a logarithm needs
        /// a number above 0, a reciprocal a number other than 0.
        /// </summary>
        public List<int> transformColumn(string sTrans)
        {
            List<int> lstLeft = new List<int>();
            bool bLog = sTrans == "logarithmic";
            double dVal;

            foreach (DataGridViewRow row in mGrid.Rows)
            {
                DataGridViewCell cell = row.Cells[mnColumn];
                string sVal = cell.Value == null ? "" : cell.Value.ToString().Trim();
                if (sVal == "")
                { continue; }

                if (double.TryParse(sVal, out dVal) && (bLog ? dVal > 0 : dVal != 0))
                { cell.Value = (bLog ? Math.Log(dVal) : 1.0 / dVal).ToString(); }
                else
                { lstLeft.Add(row.Index + 1); }
            }
            return lstLeft;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            string sTrans = transComboBox.SelectedItem.ToString();
            List<int> lstLeft = transformColumn(sTrans);
            if (lstLeft.Count > 0)
            {
                MessageBox.Show(string.Format("These rows were left as they were, since a {0} transform needs {1}:\n{2}",
                    sTrans, sTrans == "logarithmic" ? "a number above 0" : "a number other than 0",
                    string.Join(", ", lstLeft)), "Transform Column", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
