/*
 * Defines the Rai_and_Van_Ryzin variant of CNested, which sets the model name and puts 15 in
 * m_naOptionsRow through InitRaiVR. The constructors that take a data file path call
 * readDax2Datamap only when the data map is still empty. The grid and dictionary constructors do
 * not call InitRaiVR.
 */
using System.Windows.Forms;
using System.Collections.Generic;

namespace BMDS20
{
    public class CRaiVR : CNested
    {
        public CRaiVR()
        {
            ModelName = "Rai_and_Van_Ryzin";
            InitRaiVR();
        }
        public CRaiVR(string sDataFile)
        {
            DataFile = sDataFile;
            ModelName = "Rai_and_Van_Ryzin";
            if (dataMap == null || dataMap.Count == 0)
            {
                readDax2Datamap();
            }
            InitRaiVR();
        }
        public CRaiVR(DataGridView dataGridView1) : base(dataGridView1)
        {
            ModelName = "Rai_and_Van_Ryzin";
        }
        public CRaiVR(Dictionary<string, List<string>> dMap)
            : base(dMap)
        {
            ModelName = "Rai_and_Van_Ryzin";
        }
        
        /// <summary>
        /// Chaining to this() already runs InitRaiVR once, so it runs twice here. The second call
        /// stores the same value.
        /// </summary>
        public CRaiVR(string sDataFile,string sSetFile)
            : this()
        {
            SettingFile = sSetFile;
            DataFile = sDataFile;
            ModelName = "Rai_and_Van_Ryzin";
            if (dataMap == null || dataMap.Count == 0)
            {
                readDax2Datamap();
            }
            InitRaiVR();
        }
          
        public override string ToString()
        {
            return ModelName + "->" + base.ToString();
        }
        
        public void InitRaiVR()
        {
            m_naOptionsRow = 15;
        }
    }
}
