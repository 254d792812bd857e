/*
 * Sets up a dichotomous model object labelled "Dichotomous-Hill" on top of CDichotomous. The
 * constructors that take file paths set the model and group names and the files. They read the
 * data file into dataMap when that map is still null or empty, then call InitLogistic, which sets
 * m_naOptionsRow to 5. The grid and dictionary constructors defer to the base class and only set
 * the group name, so InitLogistic is not run for them.
 */
using System.Collections.Generic;

namespace BMDS20
{
    /// <summary>
    /// CDichoHill class for Dichotomous Hill model information
    /// </summary>
    public class CDichoHill : CDichotomous
    {
        public CDichoHill() 
        {
            ModelName = "Dichotomous-Hill";
            GroupName = "Dichotomous";

            InitLogistic();
        }
        public CDichoHill(string sDataFile)
        {
            ModelName = "Dichotomous-Hill";
            GroupName = "Dichotomous";

            DataFile = sDataFile;

            // The data file is read only when dataMap holds no entries, so a map the base class
            // has already filled is kept as it is.
            if (dataMap == null || dataMap.Count == 0)
            {
                readDax2Datamap();
            }

            InitLogistic();
        }
        public CDichoHill(string sDataFile, string sSetFile)
        {
            ModelName = "Dichotomous-Hill";
            GroupName = "Dichotomous";

            SettingFile = sSetFile;

            DataFile = sDataFile;

            if (dataMap == null || dataMap.Count == 0)
            {
                readDax2Datamap();
            }
            InitLogistic();
        }

        public CDichoHill(System.Windows.Forms.DataGridView dataGridView1) :
            base(dataGridView1)
        {
            GroupName = "Dichotomous";
        }

        public CDichoHill(Dictionary<string, List<string>> dMap):
            base(dMap)
        {
            GroupName = "Dichotomous";
        }
        public override string ToString()
        {
            // Produces the model name, an arrow, then the base text, e.g. "Dichotomous-Hill->"
            // followed by whatever CDichotomous.ToString returns.
            return (this.ModelName + "->" + base.ToString());
        }
        /// <summary>
        /// Always returns true, and it stores the row value 5 without any check.
        /// </summary>
        public bool InitLogistic()
        {
            bool flag = true;
            m_naOptionsRow = 5;
            return flag;
        }
    }
}
