using System.Windows.Forms;

namespace BMDS20
{
    // IN PROGRESS (issue 6): optionFrm's check box; being written.
    public class optChkBox : CheckBox
    {
        public optChkBox(string sName, string sValue, string sAccessName, string sAccessDesc, string sTag, string sState, Form oFrm)
        {
            Name = sName;
        }
    }
}
