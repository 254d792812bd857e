using System.Collections.Generic;

namespace BMDS20
{
    // IN PROGRESS (issue 4): summary report window; being written.
    public class sumryForm : BMDS.BMDSForm
    {
        public sumryForm(string sSession, string sGroupKey)
        {
            Text = sSession + " - " + sGroupKey;
        }

        public bool InitVariables(List<CoutParser> lstParsed)
        {
            return false;
        }
    }
}
