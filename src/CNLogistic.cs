/*
 * Defines the NLogistic variant of CNested, which sets the model name and puts 15 in
 * m_naOptionsRow through InitNLogistic. The constructors that take a data file path call
 * readDax2Datamap only when the data map is still empty. The grid and dictionary constructors do
 * not call InitNLogistic.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace BMDS20
{
    public class CNLogistic : CNested
    {
        public CNLogistic()
        {
            ModelName = "NLogistic";
            InitNLogistic();
        }
        public CNLogistic(DataGridView dataGridView1)
            :base(dataGridView1)
        {
            ModelName = "NLogistic";
        }
        public CNLogistic(Dictionary<string, List<string>> dMap)
            : base(dMap)
        {
            ModelName = "NLogistic";
        }
        public CNLogistic(string sDataFile)
        {
            ModelName = "NLogistic";
            DataFile = sDataFile;
            if (dataMap == null || dataMap.Count == 0)
            {
                readDax2Datamap();
            }
            InitNLogistic();
        }
        /// <summary>
        /// Chaining to this() already runs InitNLogistic once, so it runs twice here. The second
        /// call stores the same value.
        /// </summary>
        public CNLogistic(string sDataFile,string sSetFile)
            : this()
        {
            ModelName = "NLogistic";
            SettingFile = sSetFile;
            DataFile = sDataFile;
            if (dataMap == null || dataMap.Count == 0)
            {
                readDax2Datamap();
            }
            InitNLogistic();
        }
        
        public override string ToString()
        {
            return ModelName + "->" + base.ToString();
        }

        public void InitNLogistic()
        {
            m_naOptionsRow = 15;
        }
    }
}
