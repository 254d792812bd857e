using System;
using System.Collections.Generic;

using BMDS;


namespace BMDS20 
{
    /// <summary>
    ///     CProbit inherits CDichotomous and implements the Probit model.
    /// </summary>
    public class CProbit : CDichotomous
    {
        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public CProbit() 
        {
            // ModelName is set before InitProbit, and ToString uses it as the prefix, as in
            // "Probit->".
            ModelName = "Probit";
            InitProbit();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sDataFile">input data file</param>
        public CProbit(String sDataFile)
        {
            ModelName = "Probit";
            DataFile = sDataFile;
            // dataMap comes from the base constructor that has already run. The data is read only
            // if that left it null or empty, and DataFile is assigned before the read.
            if (dataMap == null || dataMap.Count == 0 )
            {
                readDax2Datamap();
            }
            InitProbit();
        }

        /// <summary>
        ///  Constructor
        /// </summary>
        /// <param name="dataGridView1">source of input data</param>
        public CProbit(System.Windows.Forms.DataGridView dataGridView1) : base(dataGridView1) 
        {
            // The grid and map constructors do not call InitProbit, so m_naOptionsRow keeps
            // whatever the base sets.
            ModelName = "Probit";
        } 

        /// <summary>
        ///  Constructor
        /// </summary>
        /// <param name="dMap">input data</param>
        public CProbit(Dictionary<String, List<String>> dMap)
            : base(dMap)
        {
            ModelName = "Probit";
        } 

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sDataFile">data</param>
        /// <param name="sSetFile">settings</param>
        public CProbit(String sDataFile, String sSetFile)
        {
            ModelName = "Probit";
            // Both file names are assigned before readDax2Datamap is called.
            SettingFile = sSetFile;
            DataFile = sDataFile;
            if (dataMap == null || dataMap.Count == 0 )
                    {
                        readDax2Datamap();

                    }
            InitProbit();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        ///     Outputs the Probit object as a string
        /// </summary>
        /// <returns></returns>
        public override String ToString()
        {
            return ModelName + "->" + base.ToString();
        }

        /// <summary>
        /// Initialize row that starts the model options area in settings file.
        /// </summary>
        /// <returns>success</returns>
        public Boolean InitProbit()
        {
            // Always returns true.
            Boolean bResult = true;

            // For Probit the model options area starts at row 5 of the settings file. Linear uses
            // 7.
            this.m_naOptionsRow = 5;
                        
            return bResult;
        }

        #endregion
    }
}
