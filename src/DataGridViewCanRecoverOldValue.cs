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
