/*
 * CNCTR is a CNested model variant tagged "NCTR" whose constructors can load a data file into
 * dataMap and fix the options row at 15. CModelAttr<T> keeps a model's name, description, exec and
 * plotter values in one array, with each property indexed by a modelAttr enum value.
 */
using System.Collections.Generic;
using System.Windows.Forms;
namespace BMDS20
{
    public class CNCTR : CNested
    {
        public CNCTR()
        {
            ModelName = "NCTR";
            InitNCTR();
        }
        /// <summary>
        /// The data file is read only when dataMap is still null or empty, so a map filled earlier
        /// is kept.
        /// </summary>
        public CNCTR(string sDataFile)
        {
            ModelName = "NCTR";
            DataFile = sDataFile;
            if (dataMap == null || dataMap.Count == 0)
            {
                readDax2Datamap();
            }
            InitNCTR();
        }
        /// <summary>
        /// These two constructors skip InitNCTR, so m_naOptionsRow stays at whatever the base
        /// constructor leaves.
        /// </summary>
        public CNCTR(DataGridView dataGridView1)
            : base(dataGridView1)
        {
            ModelName = "NCTR";
        }
        public CNCTR(Dictionary<string, List<string>> dMap) : base(dMap)
        {
            ModelName = "NCTR";
        }
        /// <summary>
        /// this() has already run InitNCTR; it runs again after the possible data read.
        /// </summary>
        public CNCTR(string sDataFile, string sSetFile) : this()
        {
            SettingFile = sSetFile;
            DataFile = sDataFile;
            ModelName = "NCTR";
            if (dataMap == null || dataMap.Count == 0)
            {
                readDax2Datamap();
            }
            InitNCTR();
        }
        public override string ToString()
        {
            return ModelName + "->" + base.ToString();
        }
        public void InitNCTR()
        {
            m_naOptionsRow = 15;
        }
    }

    public class CModelAttr<T>
    {
        private T[] aModelAttr;
        public CModelAttr()
        {
            aModelAttr = new T[5];
        }
        /// <summary>
        /// The array length equals the argument count, so passing fewer than four values makes the
        /// later properties throw IndexOutOfRangeException.
        /// </summary>
        public CModelAttr(params T[] asAttr)
        {
            int ixLen = asAttr.Length;
            aModelAttr = new T[ixLen];
            for (int ix = 0; ix < ixLen; ix++)
            {
                aModelAttr[ix] = asAttr[ix];
            }
        }
        public T Name
        {
            get { return aModelAttr[(int)modelAttr.Name]; }
            set { aModelAttr[(int)modelAttr.Name] = value; }
        }
        public T Desc
        {
            get { return aModelAttr[(int)modelAttr.Desc]; }
            set { aModelAttr[(int)modelAttr.Desc] = value; }
        }
        public T Exec
        {
            get { return aModelAttr[(int)modelAttr.Exec]; }
            set { aModelAttr[(int)modelAttr.Exec] = value; }
        }
        /// <summary>
        /// Plotter is stored at index 3 (modelAttr.Plot).
        /// </summary>
        public T Plotter
        {
            get { return aModelAttr[(int)modelAttr.Plot]; }
            set { aModelAttr[(int)modelAttr.Plot] = value; }
        }

        public enum modelAttr { Name, Desc, Exec, Plot }
    }
}
