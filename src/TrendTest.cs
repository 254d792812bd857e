using System.Windows.Forms;

namespace BMDS20
{
    // IN PROGRESS (issue 5): Trend Test window; being written.
    public class TrendTest : BMDS.BMDSForm
    {
        public TrendTest(DataGridView dgv, mainForm oParent)
        {
        }

        public override bool InitVariables(bool bOpen)
        {
            return false;
        }

        public void computeTrend()
        {
        }
    }
}
