/*
 * Defines a dichotomous dose-response model named "Multistage" on top of CDichotomous. The
 * file-based constructors set DataFile (and SettingFile), fill dataMap from the file when it is
 * still empty, and then call InitMultiStage. The grid and map constructors hand their input to the
 * base class and only set the name.
 */
using System.Windows.Forms;
using System.Collections.Generic;

namespace BMDS20
{
    public class CMultiStage : CDichotomous
    {
       public CMultiStage()
        {
            ModelName = "Multistage";
            InitMultiStage();
        }

        public CMultiStage(string sDataFile)
        {
            ModelName = "Multistage";
            DataFile = sDataFile;
            // readDax2Datamap runs only when dataMap is null or empty, so a map already filled is
            // kept as is.
            if (dataMap == null || dataMap.Count == 0)
            {
                readDax2Datamap();
            }
            InitMultiStage();

        }

        public CMultiStage(DataGridView dataGridView1)
            : base(dataGridView1)
        {
            ModelName = "Multistage";
        }

        public CMultiStage(Dictionary<string, List<string>> dMap): base(dMap)
        {
            ModelName = "Multistage";
        }
        public CMultiStage(string sDataFile, string sSetFile)
        {
            ModelName = "Multistage";
            SettingFile = sSetFile;
            DataFile = sDataFile;
            if (dataMap == null || dataMap.Count == 0)
            {
                readDax2Datamap();
            }
            InitMultiStage();
        }

        public override string ToString()
        {
            // Prefixes the base text with the model name, e.g. "Multistage->" followed by
            // base.ToString().
            return ModelName + "->" + base.ToString();
        }

        /// <summary>
        /// Always returns true; its only effect is setting m_naOptionsRow to 11.
        /// </summary>
        public bool InitMultiStage()
        {
            bool bGood = true;
            m_naOptionsRow = 11;

            return bGood;
        }
    }

}
