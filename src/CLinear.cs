using System;
using System.Collections.Generic;

using BMDS;

namespace BMDS20 {
    #region CLinear Subclass

    /// <summary>
    ///     CLinear inherits CContinuous and implements the Linear model.
    /// </summary>
    public class CLinear : CContinuous
    {
        #region Constructors

        public CLinear() 
        {
            // ModelName is set before InitLinear, and ToString uses it as the prefix, as in
            // "Linear->".
            ModelName = "Linear";
            InitLinear();
        }

        public CLinear(String sDataFile) 
        {
            ModelName = "Linear";
            DataFile = sDataFile;
            // The data is read only if the base constructor left dataMap null or empty, and
            // DataFile is set first.
            if ( dataMap == null || dataMap.Count == 0 ) 
            {
                readDax2Datamap();
            }
            InitLinear();
        }

        /// <summary>
        /// The grid and map constructors skip InitLinear, so m_naOptionsRow keeps the base value.
        /// </summary>
        public CLinear(System.Windows.Forms.DataGridView dataGridView1) : base(dataGridView1)
        {
            ModelName = "Linear";
        } 

        public CLinear(Dictionary<String, List<String>> dMap) : base(dMap)
        {
            ModelName = "Linear";
        } 

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sDataFile">data file</param>
        /// <param name="sSetFile">settings file</param>
        public CLinear(String sDataFile, String sSetFile) 
        {
            // SettingFile and DataFile are both set before readDax2Datamap is called.
            ModelName = "Linear";
            SettingFile = sSetFile;
            DataFile = sDataFile;
            if ( dataMap == null || dataMap.Count == 0 ) 
            {
                readDax2Datamap();
            }
            InitLinear();
        }

        #endregion  // Constructors

        #region Methods

        /// <summary>
        ///     Outputs the Linear object as a string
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
        public Boolean InitLinear()
        {
            Boolean bResult = true;

            // For Linear the options area starts at row 7 of the settings file, compared with row
            // 5 for Probit.
            this.m_naOptionsRow = 7;
 
            return bResult;
        }

        #endregion // Methods

    } // End CLinear methods
    #endregion // End CLinear subclass
}
