using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace BMDS20
{
    /// <summary>
    /// Grid that commits each cell edit as soon as the cell is validated, so the bound value is
    /// updated before the current cell changes.
    /// </summary>
    public class DataGridViewCanRecoverOldValue : DataGridView
    {
        public DataGridViewCanRecoverOldValue(ref ToolStripStatusLabel tsLbl)
        {
            this.tsLabel = tsLbl;
        }

        protected override void OnCellValidated(DataGridViewCellEventArgs e)
        {
            base.OnCellValidated(e);
            // Commit after base validation so only a value that passed validation reaches the data
            // source. Only a dirty cell is committed: Mono validates again inside CommitEdit.
            if (this.IsCurrentCellDirty)
                this.CommitEdit(DataGridViewDataErrorContexts.CurrentCellChange);
        }

        /// <summary>
        /// Mono's grid shows no column or header context menus, so a right click shows them here.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            HitTestInfo hit = HitTest(e.X, e.Y);
            if (e.Button == MouseButtons.Right && hit.ColumnIndex > -1 && System.Type.GetType("Mono.Runtime") != null)
            {
                ContextMenuStrip cms = hit.Type == DataGridViewHitTestType.ColumnHeader ? Columns[hit.ColumnIndex].HeaderCell.ContextMenuStrip : Columns[hit.ColumnIndex].ContextMenuStrip;
                if (cms != null) cms.Show(this, e.Location);
            }
        }

        /// <summary>
        /// Mono's grid sorts a column as text and raises no SortCompare, so on Mono the rows are
        /// put again in the order that SortCompare gives, as .NET's sort does: its result counts
        /// when Handled and is reversed for a descending sort. An insertion sort, as SortCompare
        /// may answer inconsistently, which Array.Sort refuses.
        /// </summary>
        public override void Sort(DataGridViewColumn dataGridViewColumn, ListSortDirection direction)
        {
            base.Sort(dataGridViewColumn, direction);
            if (System.Type.GetType("Mono.Runtime") == null || Rows.Count == 0)
                return;
            System.Func<DataGridViewRow, DataGridViewRow, int> compare = (r1, r2) =>
            {
                DataGridViewSortCompareEventArgs e = new DataGridViewSortCompareEventArgs(dataGridViewColumn,
                    r1.Cells[dataGridViewColumn.Index].Value, r2.Cells[dataGridViewColumn.Index].Value, r1.Index, r2.Index);
                OnSortCompare(e);
                int n = e.Handled ? e.SortResult : string.Compare(System.Convert.ToString(e.CellValue1), System.Convert.ToString(e.CellValue2));
                return direction == ListSortDirection.Ascending ? n : -n;
            };
            List<DataGridViewRow> rows = new List<DataGridViewRow>();
            foreach (DataGridViewRow row in Rows)
            {
                int i = rows.Count;
                while (i > 0 && compare(rows[i - 1], row) > 0) i--;
                rows.Insert(i, row);
            }
            Rows.Clear();
            Rows.AddRange(rows.ToArray());
            OnSorted(System.EventArgs.Empty);
        }

        private ToolStripStatusLabel tsLabel;

    }
    public class CnDxRowCnt
    {
        public CnDxRowCnt(int x, int r)
        {
            nDx = x;
            nRows = r;
        }
        public CnDxRowCnt()
        {
        }
        public int NDx
        {
            get { return nDx; }
            set { nDx = value; }
        }
        /// <summary>
        /// -1 marks an index that has not been set; the parameterless constructor leaves it there.
        /// </summary>
        private int nDx = -1;

        public int NRows
        {
            get { return nRows; }
            set { nRows = value; }
        }
        private int nRows;
    }
}
