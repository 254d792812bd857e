/*
 * Builds a continuous model named "Polynomial" from a data file, a grid, a key-to-values map, or a
 * data file plus a settings file. The parameterless and file-based constructors call
 * InitPolynomial, which sets the options row to 14 and returns true. The grid and map constructors
 * rely on the base class for that field.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace BMDS20
{
    internal class CPolynomial : CContinuous
    {
        public CPolynomial()
        {
            base.ModelName = "Polynomial";
            InitPolynomial();
        }

        public CPolynomial(string sDataFile)
        {
            base.ModelName = "Polynomial";
            base.DataFile = sDataFile;
            if ((base.dataMap == null) || (base.dataMap.Count == 0))
            {
                base.readDax2Datamap();
            }
            InitPolynomial();
        }

        public CPolynomial(DataGridView dataGridView1)
            : base(dataGridView1)
        {
            base.ModelName = "Polynomial";
        }

        public CPolynomial(Dictionary<string, List<string>> dMap)
            : base(dMap)
        {
            base.ModelName = "Polynomial";
        }

        /// <summary>
        /// Uses the parameterless base constructor and stores both paths itself, SettingFile before
        /// DataFile. It then reads the data only when dataMap is still empty.
        /// </summary>
        public CPolynomial(string sDataFile, string sSetFile)
        {
            base.ModelName = "Polynomial";
            base.SettingFile = sSetFile;
            base.DataFile = sDataFile;
            if ((base.dataMap == null) || (base.dataMap.Count == 0))
            {
                base.readDax2Datamap();
            }
            InitPolynomial();
        }

        public override string ToString()
        {
            return (this.ModelName + "->" + base.ToString());
        }

        public bool InitPolynomial()
        {
            bool flag = true;
            base.m_naOptionsRow = 14;
            return flag;
        }
    }
}
