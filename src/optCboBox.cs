using System.Windows.Forms;

namespace BMDS20
{
    // IN PROGRESS (issue 6): optionFrm's combo box; being written.
    public class optCboBox : ComboBox
    {
        public optCboBox(string sName, string sValue, string sAccessName, string sAccessDesc, string sTag, string sState, Form oFrm)
        {
            Name = sName;
        }
    }
}
