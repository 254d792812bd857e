/*
 * Sets up the Power continuous model. Each constructor names it Power, and those given a data file
 * path load the data map from that file when none exists yet, then call InitPower.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace BMDS20
{
    class CPower : CContinuous
    {
        public CPower()
        {
            ModelName = "Power";

            InitPower();
        }

        public CPower(string sDataFile)
        {
            ModelName = "Power";
            DataFile = sDataFile;

            if (dataMap == null || dataMap.Count == 0)
            {
                readDax2Datamap();
            }

            InitPower();
        }
        public CPower(DataGridView dataGridView1)
            : base(dataGridView1)
        {
            ModelName = "Power";
        }
        public CPower(Dictionary<string, List<string>> dMap)
            : base(dMap)
        {
            ModelName = "Power";
        }

        public CPower(string sDataFile, string sSetFile)
        {
            ModelName = "Power";
            SettingFile = sSetFile;
            DataFile = sDataFile;
            if (dataMap == null || dataMap.Count == 0)
            {
                readDax2Datamap();
            }

            InitPower();
        }

        public override string ToString()
        {
            return ModelName + "->" + base.ToString();
        }

        /// <summary>
        /// Sets the options row index to 7 and always returns true; the grid and dictionary
        /// constructors do not call it.
        /// </summary>
        public bool InitPower()
        {
            bool foo = true;

            m_naOptionsRow = 7;

            return foo;
        }
    }
}
