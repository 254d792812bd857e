using System;

namespace BMDS20
{
    // IN PROGRESS (issue 5): Excel import; being written.
    public partial class DataForm
    {
        private void impExcelFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }
    }
}
