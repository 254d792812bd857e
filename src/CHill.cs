/*
 * Model class for the Hill continuous model, which only sets its model name and an option row. The
 * constructors that take a data file load the data through readDax2Datamap when none is present,
 * then call InitHill, which sets m_naOptionsRow to 8.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace BMDS20
{
    internal class CHill : CContinuous
    {
        public CHill()
        {
            ModelName = "Hill";
            InitHill();
        }
        public CHill(string sDataFile)
        {
            ModelName = "Hill";
            DataFile = sDataFile;
            // The data file is read only when dataMap is null or empty, so data already present is
            // not read again.
            if ((dataMap == null) || (dataMap.Count == 0))
                readDax2Datamap();
            InitHill();
        }

        /// <summary>
        /// The grid and dictionary constructors do not call InitHill, so m_naOptionsRow is not set
        /// to 8 on these paths.
        /// </summary>
        public CHill(DataGridView dataGridView1) : base(dataGridView1) 
        {
            ModelName = "Hill";
        }
        public CHill(Dictionary<string, List<string>> dMap) : base(dMap) 
        {
            ModelName = "Hill";
        }
        public CHill(string sDataFile, string sSetFile)
        {
            ModelName = "Hill";
            SettingFile = sSetFile;
            DataFile = sDataFile;
            if ((dataMap == null) || (dataMap.Count == 0))
                readDax2Datamap();
            InitHill();
        }

        public override string ToString()
        {
            return (ModelName + "->" + base.ToString());
        }
        /// <summary>
        /// Always returns true.
        /// </summary>
        public bool InitHill()
        {
            bool bSuccess = true;
            m_naOptionsRow = 8;

            return bSuccess;
        }
    }
}
