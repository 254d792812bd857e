using System;

namespace BMDS20
{
    /// <summary>
    /// Holds seven strings that describe one control. All of them are null until one of the
    /// InitVariables overloads runs.
    /// </summary>
    public class CVars
    {
        #region data fields

        /// <summary>
        ///     The string variable for control name.
        /// </summary>
        private String msControlName;

        /// <summary>
        ///     The string variable for control label.
        /// </summary>
        private String msLabel;

        /// <summary>
        ///     The string variable for control value.
        /// </summary>
        private String msValue;

        /// <summary>
        ///     The string variable for control default value.
        /// </summary>
        private String msDefault;

        /// <summary>
        ///     The string variable for control type.
        /// </summary>
        private String msType;

        /// <summary>
        ///     The string variable for control.
        /// </summary>
        private String msControl;

        /// <summary>
        ///     The string variable for control selection.
        /// </summary>
        private String msSelection;

        #endregion

        #region Methods

        /// <summary>
        ///     Initializes the variables to empty
        /// </summary>
        /// <returns>true or false</returns>
        public Boolean InitVariables()
        {
            // Empty strings rather than null, so callers can call string methods on any field.
            msControlName = "";
            msLabel = "";
            msValue = "";
            msDefault = "";
            msType = "";
            msControl = "";
            msSelection = "";

            // Always returns true. There is no failure path.
            return true;
        }

        /// <summary>
        ///     Initializes the variables
        /// </summary>
        /// <param name="spControlName"></param>
        /// <param name="spLabel"></param>
        /// <param name="spValue"></param>
        /// <param name="spDefault"></param>
        /// <param name="spType"></param>
        /// <param name="spControl"></param>
        /// <param name="spSelection"></param>
        /// <returns>true or false</returns>
        public Boolean InitVariables(String spControlName, String spLabel,
                                    String spValue, String spDefault,
                                    String spType, String spControl, String spSelection)
        {
            // Fields are assigned in order, and a null argument throws at ToCharArray. For
            // example, a null spValue leaves the control name and label already replaced and the
            // rest unchanged.
            msControlName = new string(spControlName.ToCharArray());
            msLabel = new string(spLabel.ToCharArray());
            msValue = new string(spValue.ToCharArray());
            msDefault = new string(spDefault.ToCharArray());
            msType = new string(spType.ToCharArray());
            msControl = new string(spControl.ToCharArray());
            msSelection = new string(spSelection.ToCharArray());

            return true;
        }

        #endregion

        #region Properties
        /// <summary>
        ///     The string variable for control name.
        /// </summary>
        public String sControlName
        {
            // The setters store the reference as given, and null is allowed.
            get { return msControlName; }
            set { msControlName = value; }
        }

        /// <summary>
        ///     The string variable for control label.
        /// </summary>
        public String sLabel
        {
            get { return msLabel; }
            set { msLabel = value; }
        }

        /// <summary>
        ///     The string variable for control value.
        /// </summary>
        public String sValue
        {
            get { return msValue; }
            set { msValue = value; }
        }

        /// <summary>
        ///     The string variable for control default value.
        /// </summary>
        public String sDefault
        {
            get { return msDefault; }
            set { msDefault = value; }
        }

        /// <summary>
        ///     The string variable for control type.
        /// </summary>
        public String sType
        {
            get { return msType; }
            set { msType = value; }
        }

        /// <summary>
        ///     The string variable for control.
        /// </summary>
        public String sControl
        {
            get { return msControl; }
            set { msControl = value; }
        }

        /// <summary>
        ///     The string variable for control selection.
        /// </summary>
        public String sSelection
        {
            get { return msSelection; }
            set { msSelection = value; }
        }

        #endregion
    }
}
