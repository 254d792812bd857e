/*
 * Holds eight string attributes describing one output variable, filled by position in the
 * constructor and read or replaced through matching properties. createOptSelections splits the
 * select-option text on colons into separate option names.
 */
using System;

namespace BMDS20
{
    /// <summary>
    /// Create Var Infomation
    /// sCaption : 
    /// sValue : 
    /// sName : Anova_Name etc
    /// sDataType : S, D, F
    /// sSelected : 1== on by default, 0==off by default
    /// sSelectOpt : GOF:Parms_Est
    /// sState : setting for 2,3, 3_3 degree variables [4 Dgree?]s
    /// sLocation : Hard coded location
    /// </summary>
    public class varInfo
    {
        
        /// <summary>
        /// Every field starts as an empty string, so any position the constructor does not receive
        /// stays empty rather than null.
        /// </summary>
        private string sCaption = "";
        private string sValue = "";
        private string sName = "";
        private string sDataType = "";
        private string sSelected = "";
        private string sSelectOpt =""; 
        private string sState = "";
        private string sLocation = "";

        /// <summary>
        /// Arguments are assigned by position: index 0 caption, 1 value, 2 name, 3 data type, 4
        /// selected, 5 select option, 6 state. For example, varInfo("A", "B") sets only Caption and
        /// Value, and a call with no arguments leaves every field empty.
        /// </summary>
        public varInfo(params string[] sList)
        {
            for (int nLoop = 0; nLoop < sList.Length; nLoop++)
            {
                switch (nLoop)
                {
                    case 0:
                        sCaption = sList[nLoop];
                        break;
                    case 1:
                        sValue = sList[nLoop];
                        break;
                    case 2:
                        sName = sList[nLoop];
                        break;
                    case 3:
                        sDataType = sList[nLoop];
                        break;
                    case 4:
                        sSelected = sList[nLoop];
                        break;
                    case 5:
                        sSelectOpt = sList[nLoop];
                        break;
                    case 6:
                        sState = sList[nLoop];
                        break;
                    // Index 7 and every later index land here, so with more than eight arguments
                    // Location ends up holding the last one.
                    default :
                        sLocation = sList[nLoop];
                        break;
                }
            }
        }
        /// <summary>
        /// get/set Caption
        /// </summary>
        public string Caption
        {
            get
            {
                return this.sCaption;
            }
            set
            {
                this.sCaption = value;
            }
        }
        /// <summary>
        /// get/set Value
        /// </summary>
        public string Value
        {
            get
            {
                return this.sValue;
            }
            set
            {
                this.sValue = value;
            }
        }
        /// <summary>
        /// get/set Name
        /// </summary>
        public string Name
        {
            get
            {
                return this.sName;
            }
            set
            {
                this.sName = value;
            }
        }
        /// <summary>
        /// get/set DataType
        /// </summary>
        public string DataType
        {
            get
            {
                return this.sDataType;
            }
            set
            {
                this.sDataType = value;
            }
        }
        /// <summary>
        /// get/set Selected
        /// </summary>
        public string Selected
        {
            // Unlike locateRow.Selected, this flag is kept as text, and the setter stores whatever
            // string it is given.
            get
            {
                return this.sSelected;
            }
            set
            {
                
                this.sSelected = value;
            }
        }
        /// <summary>
        /// get/set SelectOpt
        /// </summary>
        public string SelectOpt
        {
            get
            {
                return this.sSelectOpt;
            }
            set
            {
                this.sSelectOpt = value;
            }
        }
        /// <summary>
        /// get/set State
        /// </summary>
        public string State
        {
            get
            {
                return this.sState;
            }
            set
            {
                this.sState = value;
            }
        }
        /// <summary>
        /// get/set Location
        /// </summary>
        public string Location
        {
            get
            {
                return this.sLocation;
            }
            set
            {
                this.sLocation = value;
            }
        }
        /// <summary>
        /// This method split sSelectOpt
        /// </summary>
        /// <returns>string []</returns>
        public string[] createOptSelections()
        {
            // Splitting "GOF:Parms_Est" gives {"GOF", "Parms_Est"}. An empty SelectOpt gives a
            // one-element array holding an empty string, and a null assigned through the property
            // makes this call throw NullReferenceException.
            return this.sSelectOpt.Split(':');
        }
    }
}
