/*
 * Builds a dichotomous model named "Logistic" from a data file, a grid, a key-to-values map, or a
 * data file plus a settings file. The parameterless and file-based constructors end by calling
 * InitLogistic, which sets the options row to 5. The grid and map constructors leave that field to
 * the base class.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace BMDS20
{
    public class CLogistic : CDichotomous
    {
        public CLogistic()
        {
            ModelName = "Logistic";
            InitLogistic();
        }

        public CLogistic(string sDataFile)
        {
            ModelName = "Logistic";
            DataFile = sDataFile;
            // The data file is read into dataMap only when nothing is loaded yet, so data that is
            // already present is not replaced.
            if ((dataMap == null) || (dataMap.Count == 0))
            {
                readDax2Datamap();
            }
            InitLogistic();
        }

        public CLogistic(DataGridView dataGridView1)
            : base(dataGridView1)
        {
            ModelName = "Logistic";
        }

        public CLogistic(Dictionary<string, List<string>> dMap)
            : base(dMap)
        {
            ModelName = "Logistic";
        }

        public CLogistic(string sDataFile, string sSetFile)
            : base(sDataFile, sSetFile)
        {
            ModelName = "Logistic";
            DataFile = sDataFile;
            if ((dataMap == null) || (dataMap.Count == 0))
            {
                readDax2Datamap();
            }
            InitLogistic();
        }

        public override string ToString()
        {
            return (ModelName + "->" + base.ToString());
        }

        /// <summary>
        /// Always returns true.
        /// </summary>
        public bool InitLogistic()
        {
            bool flag = true;
            m_naOptionsRow = 5;
            return flag;
        }
    }
}
