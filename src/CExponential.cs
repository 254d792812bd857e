/*
 * Declares the exponential continuous model: each constructor sets ModelName to Exponential, which
 * the inherited D-file writer uses to pick its exponential formats. The file-path constructors
 * read the data file into the data map when it is empty and then call InitPower.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace BMDS20
{
    class CExponential : CContinuous
    {
        public CExponential()
        {
            this.ModelName = "Exponential";
            this.InitPower();
        }

        public CExponential(string sDataFile)
        {
            this.ModelName = "Exponential";
            this.DataFile = sDataFile;
            // The data file is read only when no data map exists yet; the grid and dictionary
            // constructors skip this and InitPower.
            if (this.dataMap == null || this.dataMap.Count == 0)
                this.readDax2Datamap();
            this.InitPower();
        }

        public CExponential(DataGridView dataGridView1)
            : base(dataGridView1)
        {
            this.ModelName = "Exponential";
        }

        public CExponential(System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> dMap)
            : base(dMap)
        {
            this.ModelName = "Exponential";
        }

        public CExponential(string sDataFile, string sSetFile)
        {
            this.ModelName = "Exponential";
            this.SettingFile = sSetFile;
            this.DataFile = sDataFile;
            if (this.dataMap == null || this.dataMap.Count == 0)
                this.readDax2Datamap();
            this.InitPower();
        }

        public override string ToString()
        {
            return (this.ModelName + "->" + base.ToString());
        }

        public bool InitPower()
        {
            bool bRval = true;
            // Sets m_naOptionsRow to 7; the method always returns true.
            this.m_naOptionsRow = 7;

            return bRval;
        }
    }
}
