/*
 * Base class for repeated-measures models that sets the group name in every constructor and checks
 * the option file's column assignments. validateDMap fetches the four assignments from
 * getColumnAssignments, requires all four to be filled, and only then hands them to validateData.
 */
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BMDS20
{
    internal class CRepeatedMeasures : CBMDSModel
    {
        public CRepeatedMeasures()
        {
            GroupName = "Rptd_Resp_Measures";
        }
        private CRepeatedMeasures(string sSetFile)
        {
            SettingFile = sSetFile;
            GroupName = "Rptd_Resp_Measures";
        }
        public CRepeatedMeasures(string sDat, string sSet) : base(sDat, sSet) 
        {
            GroupName = "Rptd_Resp_Measures";
        }
        public CRepeatedMeasures(DataGridView dataGridView1) : base(dataGridView1)
        {
            GroupName = "Rptd_Resp_Measures";
        }
        public CRepeatedMeasures(Dictionary<string, List<string>> dMap) : base(dMap) 
        {
            GroupName = "Rptd_Resp_Measures";
        }
        ~CRepeatedMeasures()
        {
        }

        public enum eRepMeasures
        {
            Dose,
            Time,
            Response
        }
        public override StringBuilder validateDMap()
        {
            StringBuilder sb = null;
            int nIDX;

            // With no data loaded the result is null, which callers treat as no issues found.
            if ((dataMap == null) || (dataMap.Count == 0))
                return sb;

            string[] sAssigns = getColumnAssignments();

            int nAssigns = 0;
            for (nIDX = 0; nIDX < sAssigns.Length; nIDX++)
            {
                // The & condition is true only for a null entry, and a null entry fails at once.
                // An empty string is only left uncounted, so the count check below catches it.
                if ((sAssigns[nIDX] == null) & string.IsNullOrEmpty(sAssigns[nIDX]))
                    return new StringBuilder("Incomplete column assignment in option file.\nPlease review and fix the option file.");
                else if (!string.IsNullOrEmpty(sAssigns[nIDX]))
                    nAssigns++;
            }

            // All four assignments must be non-empty. For example, an option file without a RESP
            // value gives a count of 3 and the same message.
            if (nAssigns != 4)
            {
                return new StringBuilder("Incomplete column assignment in option file.\nPlease review and fix the option file.");
            }

            sb = validateData(sAssigns);

            return sb;
        }
        public override string[] getColumnAssignments()
        {
            // Slots 0 to 3 hold the ANID, DOSE, TIME and RESP values in that order. Response + 1
            // reaches index 3 because the enum has only three members.
            string[] sOption = new string[4];
            sOption[(int)eRepMeasures.Dose] = getVarValue("ANID");
            sOption[(int)eRepMeasures.Time] = getVarValue("DOSE");
            sOption[(int)eRepMeasures.Response] = getVarValue("TIME");
            sOption[(int)(eRepMeasures.Response + 1)] = getVarValue("RESP");

            return sOption;
        }
    }
}
