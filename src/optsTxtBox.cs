/*
 * Implements the text-box used on the options form. The constructor copies a name, value,
 * accessibility text, a type tag and a state string into the box and keeps a reference to the
 * owning optionsFrm. OnValidating checks the entered text against rules chosen by the box's name
 * and by the model's group and model name, then shows an error icon and a modal message built from
 * a numeric category code. OnTextChanged and getNBetas keep a degree-versus-dose-groups warning up
 * to date for Polynomial and Multistage models. OnTextChanged and OnValidated copy the text into
 * the model's optionVars entry.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using sbsCbo;

namespace BMDS20
{
    /// <summary>
    /// Every rule here reads sibling controls through the owner's dictionaries (aAdv1Ctrl,
    /// aAdv2Ctrl, aAdv2CboCtrl, aOtherCtrl), so a field's name must match the keys used there.
    /// </summary>
    public class optsTxtBox : TextBox
    {
        /// <summary>
        /// Set once in the constructor by casting the passed form, so any other form type throws
        /// there. OnValidating checks it for null, but OnValidated, OnTextChanged and getNBetas use
        /// it directly, so the owner must be an optionsFrm.
        /// </summary>
        private optionsFrm Frm = null;
        /// <summary>
        /// Cleared before each message is built; after OnValidating it holds the text shown in the
        /// last message box, with "Value" already replaced.
        /// </summary>
        private string errorMessage = "";

        /// <summary>
        /// sValue and sTag must not be null, since sValue is trimmed and Tag.ToString() is called.
        /// A tag of exactly "String" marks a free-text field; any other tag is treated as numeric.
        /// </summary>
        public
        optsTxtBox(string sName, string sValue, string sAccessName, string sAccessDesc, string sTag, string sState, Form oFrm)
        {
            // Runs first so the dock and font are in place before the text is assigned.
            InitializeComponent();
            // Frm and Name are assigned before Text because setting Text raises OnTextChanged,
            // which reads both.
            Frm = (optionsFrm)oFrm;
            Name = sName;
            // Leading and trailing blanks are dropped, so a value of "  5 " is shown and stored as
            // "5".
            Text = sValue.Trim();
            AccessibleName = sAccessName;
            AccessibleDescription = sAccessDesc;
            Tag = sTag;
            // Numeric fields are right-aligned so their digits line up; "String" fields stay
            // left-aligned.
            if (Tag.ToString() != "String")
            {
                TextAlign = HorizontalAlignment.Right;
            }
            else
            {
                TextAlign = HorizontalAlignment.Left;
            }

            // Only the LOBPWR field gets a hint, shown for three seconds, about what a lower bound
            // of zero means.
            if (Name == "LOBPWR")
            {
                ToolTip oToolTip = new ToolTip();
                oToolTip.AutoPopDelay = 3000;
                oToolTip.SetToolTip(this, "A lower bound of zero here corresponds to " +
                            "an 'unrestricted' model run.");
            }
            // a Read Only or Disabled option - disable the control
            if (sState.Contains("ReadOnly") || sState.Contains("Disable"))
            {
                // The check is a substring match, so any state containing "ReadOnly" or "Disable"
                // (for example "Disabled") turns the box off.
                Enabled = false;
            }
        } // End optsTxtBox()

        /// <summary>
        /// Fills the control's table cell and sets a fixed 9-point font.
        /// </summary>
        private void InitializeComponent()
        {
            Dock = DockStyle.Fill;
            Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Margin.Bottom.Equals(0);
            Margin.Top.Equals(2);
            Margin.Left.Equals(1);
            Margin.Right.Equals(2);
        }//  End InitializeComponent()

        /// <summary>
        /// Runs when focus leaves the box. The first part only decides e.Cancel and a category code
        /// in iMin. The second part, reached only when e.Cancel is true, turns that code and the
        /// field name into a message, sets the error icon and shows a modal box. Setting e.Cancel
        /// to true keeps focus in the box until the value passes.
        /// </summary>
        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            // Holds the parsed number; later also used when recomputing the polynomial degree
            // check in the message part.
            double fValue = 0;
            // Receives the DGRPS (dose groups) count in the DEGP rule and is read again in the
            // DEGP message branch; it stays 0 if that text is not an integer.
            int iError = 0;
            // Counts specified Beta values for the DEGP rule; at most one more than the entered
            // degree.
            int iNBetas = 0;
            // Message category: 1 and 2 are range messages, 3 is not a number, 4 is empty, 5 is
            // integer greater than zero, 7 is a bad polynomial degree. 99 and any other value fall
            // to the default branch, which picks a message by field name.
            int iMin = 99;
            e.Cancel = false;
            // if no value is entered, will check to see if Default is chosen in Adv2-CBO
            bool isOkay = true;
            
            // Non-empty text is range-checked; empty text is handled in the else branch near the
            // end.
            if (!string.IsNullOrEmpty(Text))
            {
                // Fields tagged "String" accept any non-empty text, so none of the numeric rules
                // apply to them.
                if (Tag.ToString() != "String")
                {
                    // Parsing uses the current culture, so the decimal separator follows the
                    // user's regional settings.
                    isOkay = double.TryParse(this.Text, out fValue);
                    if (!isOkay)
                    {
                        // number entered is not valid
                        e.Cancel = true;
                        // A parse failure maps to "Value should be a number." and skips every
                        // range rule.
                        iMin = 3;
                    }
                    else
                    {
                        // Without an owning form no sibling controls can be read, so only the
                        // parse check applies.
                        if (Frm != null)
                        {
                            // Range rules for Advanced 2 fields apply only when the field's paired
                            // combo box says something other than "Default". Looking up
                            // aAdv2CboCtrl by this name assumes both dictionaries hold the same
                            // keys. When the combo reads "Default", control falls to the else
                            // branch, which checks aAdv1Ctrl and aOtherCtrl instead.
                            if (Frm.aAdv2Ctrl.ContainsKey(this.Name) && ((optsCboBox)Frm.aAdv2CboCtrl[this.Name]).Text != "Default")
                            {
                                switch (this.Name)
                                {
                                    // Allowed range is greater than 0 and at most 1: 1 passes, 0
                                    // fails.
                                    case "VPAR":
                                        if (fValue <= 0 || fValue > 1)
                                            e.Cancel = true;
                                        break;
                                    // Allowed range is at least 0 and below 1: 0 passes, 1 fails.
                                    case "GPAR":
                                        if (fValue < 0 || fValue >= 1)
                                            e.Cancel = true;
                                        break;
                                    // Only Dichotomous groups are checked. With the SLREST box
                                    // ticked the slope must be at least 1; otherwise it must be
                                    // greater than 0. Example: 0.5 passes when unrestricted and
                                    // fails when restricted.
                                    case "SLPA":
                                        if (Frm.moModel.GroupName.Contains("Dichotomous"))
                                        {
                                            if (Frm.aOtherCtrl.ContainsKey("SLREST"))
                                            {
                                                if (((optsChkBox)Frm.aOtherCtrl["SLREST"]).Checked)
                                                {
                                                    if (fValue < 1)
                                                        e.Cancel = true;
                                                }
                                                else
                                                {
                                                    if (fValue <= 0)
                                                        e.Cancel = true;
                                                }
                                            }
                                            else
                                            {
                                                if (fValue <= 0)
                                                    e.Cancel = true;
                                            }
                                        }
                                        break;
                                    // Only Dichotomous groups are checked and the range is 0 to 1
                                    // inclusive. In groups whose name also contains "Alternative",
                                    // the check runs only when the model name contains
                                    // "BgResponse".
                                    case "BKPA":
                                        if (Frm.moModel.GroupName.Contains("Dichotomous"))
                                        {
                                            if (Frm.moModel.GroupName.Contains("Alternative"))
                                            {
                                                if (Frm.moModel.ModelName.Contains("BgResponse") && (fValue < 0 || fValue > 1))
                                                {
                                                    e.Cancel = true;
                                                }
                                            }
                                            else if (fValue < 0 || fValue > 1)
                                            {
                                                e.Cancel = true;
                                            }
                                        }
                                        break;
                                    // The ten P parameters are bounded to 0 to 1 inclusive, and
                                    // only for the Nested_Dichotomous group.
                                    case "P1PA":
                                    case "P2PA":
                                    case "P3PA":
                                    case "P4PA":
                                    case "P5PA":
                                    case "P6PA":
                                    case "P7PA":
                                    case "P8PA":
                                    case "P9PA":
                                    case "P10PA":
                                        if (Frm.moModel.GroupName == "Nested_Dichotomous")
                                        {
                                            if (fValue < 0 || fValue > 1)
                                                e.Cancel = true;
                                        }
                                        break;
                                    // Continuous group: checked only for the Power model, and only
                                    // when a PWREST box exists. Ticked means 1 to 18 inclusive;
                                    // unticked means above 0 and at most 18.
                                    case "POPA":
                                        if (Frm.moModel.GroupName == "Continuous")
                                        {
                                            if (Frm.moModel.ModelName == "Power")
                                            {
                                                if (Frm.aOtherCtrl.ContainsKey("PWREST"))
                                                {
                                                    if (((optsChkBox)Frm.aOtherCtrl["PWREST"]).Checked)
                                                    {
                                                        if (fValue < 1 || fValue > 18)
                                                            e.Cancel = true;
                                                    }
                                                    else if (fValue <= 0 || fValue > 18)
                                                        e.Cancel = true;
                                                }
                                            }
                                        }
                                        else if (Frm.moModel.GroupName.Contains("Dichotomous"))
                                        {
                                            // Dichotomous groups use the same restricted range.
                                            // When unrestricted, the value must also respect the
                                            // LOBPWR lower bound. Nothing is checked if no PWREST
                                            // box exists.
                                            if (Frm.aOtherCtrl.ContainsKey("PWREST"))
                                            {
                                                if (((optsChkBox)Frm.aOtherCtrl["PWREST"]).Checked)
                                                {
                                                    if (fValue < 1 || fValue > 18)
                                                        e.Cancel = true;
                                                }
                                                else
                                                {
                                                    // A LOBPWR bound of 0 requires a value strictly
                                                    // above 0; any other bound requires a value at or
                                                    // above it. Example: with a bound of 0.5, 0.3 fails
                                                    // and 0.5 passes. A bound that does not parse is
                                                    // ignored.
                                                    double fTemp = 0;
                                                    if (Frm.aOtherCtrl.ContainsKey("LOBPWR") &&
                                                            double.TryParse(((optsTxtBox)Frm.aOtherCtrl["LOBPWR"]).Text, out fTemp))
                                                    {
                                                        // legal fValue default can be > 0 and <= 18
                                                        if(fTemp == 0)
                                                        {
                                                            if (fValue <= fTemp)
                                                                e.Cancel = true;
                                                        }
                                                        else if (fValue < fTemp)
                                                            e.Cancel = true;
                                                    }
                                                    // The overall (0, 18] limit still applies on top of
                                                    // the lower bound, so with a bound of 2, a value of
                                                    // 20 is rejected here.
                                                    if(!e.Cancel && (fValue <= 0 || fValue > 18))
                                                        e.Cancel = true;
                                                }
                                            }
                                        }
                                        break;
                                    // Checked only for the Hill model: k must be strictly
                                    // positive.
                                    case "KPAR":
                                        if(Frm.moModel.ModelName == "Hill")
                                        {
                                            if (fValue <= 0)
                                                e.Cancel = true;
                                        }
                                        break;
                                    // Checked only for the Hill model and only when an NREST box
                                    // exists. Ticked means 1 to 18 inclusive; unticked means above
                                    // 0 and at most 18.
                                    case "NPAR":
                                        if (Frm.moModel.ModelName == "Hill")
                                        {
                                            if (Frm.aOtherCtrl.ContainsKey("NREST"))
                                            {
                                                if (((optsChkBox)Frm.aOtherCtrl["NREST"]).Checked)
                                                {
                                                    if (fValue < 1 || fValue > 18)
                                                        e.Cancel = true;
                                                }
                                                else if (fValue <= 0 || fValue > 18)
                                                    e.Cancel = true;
                                            }
                                        }
                                        break;
                                }
                            }
                            else
                            {
                                // Advanced> 1
                                if (Frm.aAdv1Ctrl.ContainsKey(this.Name))
                                {
                                    switch (this.Name)
                                    {
                                        // These fields fail at zero or below with category 5. Only
                                        // the sign is tested here, so a positive fraction passes.
                                        case "ITER":
                                        case "DEGP":
                                        case "RELF":
                                        case "PARM":
                                        case "BKV":
                                        case "SLV":
                                        case "POV":
                                        case "NTPT":
                                            if (fValue <= 0)
                                            {
                                                //Value should be an integer > 0.
                                                iMin = 5;
                                                e.Cancel = true;
                                            }
                                            break;
                                        // Axis limits accept 0 and any positive value, plus
                                        // exactly -9999; every other negative value fails with
                                        // category 5.
                                        case "XAMI":
                                        case "XAMX":
                                        case "YAMI":
                                        case "YAMX":
                                            if (fValue < 0 && fValue != -9999)
                                            {
                                                //Value should be an integer > 0.
                                                iMin = 5;
                                                e.Cancel = true;
                                            }
                                            break;
                                        // Any other Advanced 1 field must be above 0. Category 99
                                        // sends the message to the name-based default, which reads
                                        // "Value should be a number."
                                        default:
                                            if (fValue <= 0)
                                            {
                                                //Value should be a number > 0.
                                                iMin = 99;
                                                e.Cancel = true;
                                            }
                                            break;
                                    }
                                }
                                else if (Frm.aOtherCtrl.ContainsKey(this.Name))
                                {
                                    // Fields outside both Advanced groups are checked by name;
                                    // names not listed here accept any number.
                                    switch (this.Name)
                                    {
                                        // For Polynomial and Multistage models, the degree must be
                                        // a whole number and must leave fewer estimated betas than
                                        // there are dose groups. Estimated betas are the degree
                                        // minus the betas the user has specified.
                                        case "DEGP":
                                            if (Frm.moModel.ModelName == "Polynomial" ||
                                                     Frm.moModel.ModelName.Contains("Multistage"))
                                            {
                                                // Counts Beta fields whose combo reads "Specified"
                                                // and whose text is not empty. The increment stops
                                                // once the count passes the degree. Example: with
                                                // degree 2, four specified betas count 1, 2, 3 and
                                                // then stay at 3. Each combo key is assumed to also
                                                // exist in aAdv2Ctrl.
                                                foreach (var key in Frm.aAdv2CboCtrl.Keys)
                                                {
                                                    if (Frm.aAdv2Ctrl[key].AccessibleDescription.Contains("Beta"))
                                                    {
                                                        if (((optsCboBox)Frm.aAdv2CboCtrl[key]).Text == "Specified")
                                                        {
                                                            if (!string.IsNullOrEmpty(((optsTxtBox)Frm.aAdv2Ctrl[key]).Text))
                                                            {
                                                                if (iNBetas <= (int)fValue) iNBetas++; // allow last legal value
                                                            }
                                                        }

                                                    }
                                                }
                                                // For Multistage models a specified, non-empty
                                                // background value also counts toward the fixed
                                                // parameters.
                                                if (Frm.moModel.ModelName.Contains("Multistage"))
                                                {
                                                    if (Frm.aAdv2CboCtrl.ContainsKey("BKPA") &&
                                                            ((optsCboBox)Frm.aAdv2CboCtrl["BKPA"]).Text == "Specified")
                                                    {
                                                        if (!string.IsNullOrEmpty(((optsTxtBox)Frm.aAdv2Ctrl["BKPA"]).Text))
                                                        {
                                                            iNBetas++;
                                                        }
                                                    }
                                                }
                                                // A fraction such as 2.5 fails with category 7, the
                                                // degree message.
                                                if (fValue % 1 != 0)
                                                {
                                                    e.Cancel = true;
                                                    iMin = 7;
                                                }
                                                else if (Frm.aOtherCtrl.ContainsKey("DGRPS"))
                                                {
                                                    // Example: degree 4, one specified beta and 3 dose
                                                    // groups give 4 - 1 = 3 estimated, and 3 >= 3
                                                    // cancels. That cancel keeps category 99, and the
                                                    // DEGP message branch later turns it into the red
                                                    // warning instead of a blocking error.
                                                    if (int.TryParse(Frm.aOtherCtrl["DGRPS"].Text, out iError))
                                                    {
                                                        int iTotalBetas = (int)fValue;
                                                        int iNEstimated = iTotalBetas - iNBetas;
                                                        if (iNEstimated >= iError)
                                                        {
                                                            e.Cancel = true;
                                                        }
                                                        else if (iTotalBetas < 1)
                                                        {
                                                            e.Cancel = true;
                                                            iMin = 7;
                                                        }
                                                    }
                                                }
                                            }
                                            break;
                                        // Continuous group: checked only when a BMRT combo exists.
                                        // The "Extra" type needs a value strictly between 0 and 1;
                                        // any other type only rejects negatives. All other groups
                                        // need strictly between 0 and 1.
                                        case "BMR":
                                            if (Frm.moModel.GroupName == "Continuous")
                                            {
                                                if (Frm.aOtherCtrl.ContainsKey("BMRT"))
                                                {
                                                    if (((optsCboBox)Frm.aOtherCtrl["BMRT"]).Text == "Extra")
                                                    {
                                                        if (fValue <= 0 || fValue >= 1)
                                                            e.Cancel = true;
                                                    }
                                                    else if (fValue < 0)
                                                        e.Cancel = true;
                                                }
                                            }
                                            else if (fValue <= 0 || fValue >= 1)
                                                e.Cancel = true;
                                            break;
                                        // Confidence level must lie strictly between 0 and 1, so
                                        // 0.95 passes and 1 fails.
                                        case "COLEV":
                                            if (fValue >= 1 || fValue <= 0)
                                                e.Cancel = true;
                                            break;
                                        // Both accept zero and up, so a LOBPWR of 0 is valid;
                                        // negatives fail with category 2.
                                        case "EXPT":
                                        case "LOBPWR":
                                            if (fValue < 0)
                                            {
                                                iMin = 2;
                                                e.Cancel = true;
                                            }
                                            break;
                                        // Accepted range is 0 to 1 inclusive; values outside it
                                        // fail with category 1.
                                        case "BGDEG":
                                            if (fValue < 0 || fValue > 1)
                                            {
                                                iMin = 1;
                                                e.Cancel = true;
                                            }
                                            break;
                                    }
                                }                                
                            }
                        }
                    }
                }
            }
            else
            {
                // Empty text: an Advanced 2 field is accepted only while its combo reads
                // "Default". Any other numeric field is rejected, and an empty "String" field
                // passes. Without a form, empty text is accepted.
                if (Frm != null)
                {
                    if (Frm.aAdv2CboCtrl.ContainsKey(this.Name))
                    {
                        // if Default is not selected, show error message
                        e.Cancel = ((optsCboBox)Frm.aAdv2CboCtrl[this.Name]).Text != "Default";
                    }
                    else if (this.Tag.ToString() != "String")
                    {
                        // A number is required
                        e.Cancel = true;
                    }
                }
                // Empty-field failures use category 4, which falls to the default message branch
                // and is resolved by name.
                if (e.Cancel)
                {
                    // if Default is not selected, then
                    // string should not be empty (must be chosen).
                    iMin = 4;
                }
            }
            if (e.Cancel)
            {
                // Messages need the form for its error provider and model, so without a form the
                // cancel stands with no message.
                if (Frm != null)
                {
                    errorMessage = "";
                    // Categories 1, 2, 3 and 5 have fixed texts, with 1 and 2 split by field name.
                    // Every other category, including 4, 7 and 99, takes the name-based texts
                    // under default.
                    switch (iMin)
                    {
                        case 1:  // Background Value =zero or =1
                            if (this.Name.Contains("BGDEG"))
                            {
                                errorMessage = "Value should be a number = zero or = 1.";
                            }
                            else
                            {
                                errorMessage = "Value should be a number > 0 and <= 1.";
                            }
                            break;
                        case 2:  // Exponent >= Zero
                            if (this.Name.Contains("EXPT") || this.Name.Contains("LOBPWR"))
                            {
                                errorMessage = "Value should be a number >= zero.";
                            }
                            else
                            {
                                errorMessage = "Value should be number >= 0 and < 1.";
                            }
                            break;
                        case 3:  // Numeric
                            errorMessage = "Value should be a number.";
                            break;
                        case 5:  // Integer > 0
                            errorMessage = "Value should be an integer > 0.";
                            break;
                        // For listed names whose model or group condition does not match,
                        // errorMessage stays empty, so no box is shown.
                        default:
                            switch (this.Name)
                            {
                                case "VPAR":
                                    errorMessage = "The parameter Value must be a number > 0 " +
                                                        "and <= 1.";
                                    break;
                                case "GPAR":
                                    errorMessage = "The parameter Value must be a number >= 0 " +
                                                        "and < 1.";
                                    break;
                                case "SLPA":
                                    if (Frm.moModel.GroupName.Contains("Dichotomous"))
                                    {
                                        errorMessage = "The Slope parameter must be a number > 0. " +
                                                        "If Slope is restricted, " +
                                                        "the number must be >= 1.";
                                    }
                                    break;
                                case "BKPA":
                                    if (Frm.moModel.GroupName.Contains("Dichotomous"))
                                    {
                                        errorMessage = "The Value parameter must be a number >= 0 " +
                                                        "and <= 1.";
                                    }
                                    break;
                                case "P1PA":
                                case "P2PA":
                                case "P3PA":
                                case "P4PA":
                                case "P5PA":
                                case "P6PA":
                                case "P7PA":
                                case "P8PA":
                                case "P9PA":
                                case "P10PA":
                                    if (Frm.moModel.GroupName == "Nested_Dichotomous")
                                    {
                                        errorMessage = "Value must be a number >= 0 " +
                                                        "and <= 1.";
                                    }
                                    break;
                                case "POPA":
                                    if (Frm.moModel.GroupName == "Continuous")
                                    {
                                        if(Frm.moModel.ModelName == "Power")
                                            errorMessage = "The Value parameter must be a positive " +
                                                        "number <= 18. If Power is restricted, " +
                                                        "the number must be >= 1.";
                                    }
                                    else if (Frm.moModel.GroupName.Contains("Dichotomous"))
                                    {
                                        if (Frm.moModel.ModelName == "Weibull")
                                        {
                                            errorMessage = "The Power parameter must be a positive " +
                                                        "number <= 18. If Power is restricted, " +
                                                        "the number must be >= 1. If Power is " +
                                                        "unrestricted, the number must be " +
                                                        "greater than or equal to the value " +
                                                        "entered for the Lower Bound on Power " +
                                                        "(strictly greater than that bound if it is 0).";
                                        }
                                        else
                                        {
                                            errorMessage = "The Power parameter must be a positive " +
                                                        "number <= 18. If Power is restricted, " +
                                                        "the number must be >= 1.";
                                        }
                                    }
                                    break;
                                // Category 7 gives the positive-integer text. Otherwise the cancel
                                // came from the dose-group limit and is recomputed from fValue,
                                // iNBetas and iError.
                                case "DEGP":
                                    if (Frm.moModel.ModelName == "Polynomial" ||
                                             Frm.moModel.ModelName.Contains("Multistage"))
                                    {
                                        if (iMin == 7)
                                        {
                                            errorMessage = "The degree of polynomial must be a positive integer " +
                                                            "(typically less than the number of dose groups).";
                                        }
                                        else
                                        {
                                            // An empty message clears the error icon below and
                                            // suppresses the message box for this case.
                                            errorMessage = "";
                                            int iNEstimated = (int)fValue - iNBetas;
                                            if (iNEstimated >= iError)
                                            {
                                                // upper bound detected
                                                Frm.msgRichTextBox.Visible = true;
                                                // The dose-group limit is reported through the
                                                // form's red text box, not by trapping focus, so the
                                                // cancel is lifted here. Example: degree 4, one
                                                // specified beta, 3 groups gives 3 >= 3, so the
                                                // warning shows and focus may leave.
                                                e.Cancel = false;
                                            }
                                            else
                                            {
                                                // This path means the estimate is under the limit,
                                                // so the red warning is hidden.
                                                Frm.msgRichTextBox.Visible = false;
                                            }
                                        }
                                    }
                                    break;
                                case "KPAR":
                                    if (Frm.moModel.ModelName == "Hill")
                                    {
                                        errorMessage = "The parameter k must be a positive number.";
                                    }
                                    break;
                                case "NPAR":
                                    if (Frm.moModel.ModelName == "Hill")
                                    {
                                        errorMessage = "The parameter n must be a positive number " +
                                                "<= 18. If n is restricted, " + 
                                                "the number must be >= 1.";
                                    }
                                    break;
                                case "COLEV":
                                    errorMessage = "Value must be a number > 0 and < 1.";
                                    break;
                                case "BMR":
                                    if (Frm.moModel.GroupName == "Continuous")
                                    {
                                        errorMessage = "BMRF must be a positive number.  " +
                            "If the BMR Type is ‘Extra’, BMRF must also be > 0 and < 1.";
                                    }
                                    else
                                    {
                                        errorMessage = "BMR must be a number > 0 and < 1.";
                                    }
                                    break;
                                // For names without their own text, numeric fields get "Value
                                // should be a number." and "String" fields get "Value should not
                                // be empty."
                                default:
                                    if (string.IsNullOrEmpty(errorMessage))
                                    {
                                        if (this.Tag.ToString() != "String")
                                        {
                                            errorMessage = "Value should be a number.";
                                        }
                                        else
                                        {
                                            errorMessage = "Value should not be empty.";
                                        }
                                    }
                                    break;
                            }
                            break;
                    }
                    // The icon tooltip gets the raw message, still containing the word "Value".
                    // The substitution below affects only the popup text.
                    if (Frm.errorProvider1 != null)
                    {
                        Frm.errorProvider1.SetIconAlignment(this, ErrorIconAlignment.MiddleLeft);
                        Frm.errorProvider1.SetError(this, errorMessage);

                        // Every "Value" in the message is replaced with the AccessibleDescription
                        // of this field's entry in whichever dictionary holds it, checked in the
                        // order Advanced 1, Advanced 2, then other. For example, "Value should be
                        // an integer > 0." then starts with the field's description.
                        if (Frm.aAdv1Ctrl.ContainsKey(this.Name))
                        {
                            if (iMin != 6)
                            {
                                errorMessage = errorMessage.Replace("Value", Frm.aAdv1Ctrl[this.Name].AccessibleDescription);
                            }
                        }
                        else if (Frm.aAdv2Ctrl.ContainsKey(this.Name))
                        {
                            if (iMin != 6)
                            {
                                errorMessage = errorMessage.Replace("Value", Frm.aAdv2Ctrl[this.Name].AccessibleDescription);
                            }
                        }
                        else if (Frm.aOtherCtrl.ContainsKey(this.Name))
                        {
                            if (iMin != 6)
                            {
                                errorMessage = errorMessage.Replace("Value", Frm.aOtherCtrl[this.Name].AccessibleDescription);
                            }
                        }
                        // The modal Stop box makes the user acknowledge the error; focus stays in
                        // the box for as long as e.Cancel is true.
                        if (!string.IsNullOrEmpty(errorMessage))
                        {
                            MessageBox.Show(errorMessage + "\n\nYou must enter a correct value to proceed.", "Invalid Value",
                                                MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        }
                    }
                }
            }
            // Calls the base method last, so Validating event subscribers see the e.Cancel this
            // override decided and can still change it.
            base.OnValidating(e);
        } // End OnValidating()

        /// <summary>
        /// Returns how many Beta values (plus the background value for Multistage) are specified
        /// and non-empty, capped the same way as in OnValidating. As a side effect it shows or
        /// hides the form's red message. Non-Polynomial, non-Multistage models return 0 and leave
        /// that message alone.
        /// </summary>
        private int
        getNBetas()
        {
            // Count the number of specified Betas
            int iNBetas = 0;
            double fDegP = 0;
            double fMaxValue = 0;

            // only Polynomial and Multistage have valid Betas checks
            if (!Frm.moModel.ModelName.Contains("Multistage") && !Frm.moModel.ModelName.Contains("Polynomial"))
            {
                return 0;
            }
            // A missing or non-numeric dose-group count becomes 0, so the limit check below then
            // shows the message whenever degree minus fixed betas is zero or more.
            if (Frm.aOtherCtrl.ContainsKey("DGRPS"))
            {
                if (!double.TryParse(((optsTxtBox)Frm.aOtherCtrl["DGRPS"]).Text, out fMaxValue))
                {
                    fMaxValue = 0;
                }
            }
            // A missing or non-numeric degree becomes 0, so at most one Beta is counted.
            if (Frm.aOtherCtrl.ContainsKey("DEGP"))
            {
                if (!double.TryParse(((optsTxtBox)Frm.aOtherCtrl["DEGP"]).Text, out fDegP))
                {
                    fDegP = 0;
                }
            }
            foreach (var key in Frm.aAdv2CboCtrl.Keys)
            {
                if (Frm.aAdv2Ctrl[key].AccessibleDescription.Contains("Beta"))
                {
                    if (((optsCboBox)Frm.aAdv2CboCtrl[key]).Text == "Specified")
                    {
                        if (!string.IsNullOrEmpty(((optsTxtBox)Frm.aAdv2Ctrl[key]).Text))
                        {
                            // The count may exceed the degree by one. Example: degree 1 with three
                            // specified betas counts 1, then 2, then stops at 2.
                            if (iNBetas <= (int)fDegP) iNBetas++; // allow last legal value
                        }
                    }

                }
            }
            if (Frm.moModel.ModelName.Contains("Multistage"))
            {
                if (Frm.aAdv2CboCtrl.ContainsKey("BKPA") &&
                        ((optsCboBox)Frm.aAdv2CboCtrl["BKPA"]).Text == "Specified")
                {
                    if (!string.IsNullOrEmpty(((optsTxtBox)Frm.aAdv2Ctrl["BKPA"]).Text))
                    {
                        iNBetas++;
                    }
                }
            }
            // Example: degree 3, one fixed beta and 3 dose groups give 2 >= 3, false, so the
            // message is hidden. Degree 4 gives 3 >= 3, so it is shown.
            if ((int)fDegP - iNBetas >= fMaxValue)
            {
                Frm.msgRichTextBox.Visible = true;
            }
            else
            {
                Frm.msgRichTextBox.Visible = false;
            }
            return iNBetas;
        }//  End getNBetas()

        /// <summary>
        /// Runs only after validation passes. Clears the icon and stores the text in the model. The
        /// optionVars indexer throws if this name has no entry, whereas OnTextChanged checks the
        /// key first.
        /// </summary>
        protected override void OnValidated(EventArgs e)
        {
            // This condition is false only when the model name contains both "Polynomial" and
            // "Multistage"; for every other model name the icon is cleared.
            if (!Frm.moModel.ModelName.Contains("Polynomial") ||
                    !Frm.moModel.ModelName.Contains("Multistage"))
            {
                Frm.errorProvider1.SetError(this, "");
            }
            Frm.moModel.optionVars[this.Name].Value = Text;
            base.OnValidated(e);
        }//  End OnValidated()

        /// <summary>
        /// Runs on every text change, including the assignment in the constructor. Marks the form
        /// as changed and, for the degree, Beta and background fields of Polynomial and Multistage
        /// models, re-evaluates the dose-group limit as the user types.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            Frm.bDataChanged = true;
            if (this.Name == "DEGP" ||
                (Frm.aAdv2Ctrl.ContainsKey(this.Name) &&
                 Frm.aAdv2Ctrl[this.Name].AccessibleDescription.Contains("Beta")) ||
                this.Name =="BKPA")
            {
                if (Frm.moModel.ModelName.Contains("Polynomial") ||
                    Frm.moModel.ModelName.Contains("Multistage"))
                {
                    // Skipped until the form reports it is initialized, so sibling controls that
                    // may not exist yet are not read while the form is being built.
                    if (Frm.bInitialized)
                    {
                        if (Frm.aOtherCtrl.ContainsKey("DGRPS"))
                        {
                            double fTotalBetas = 0;
                            // Parses the degree first and the dose-group count only if that
                            // succeeds. A DEGP entry must exist in aOtherCtrl, since only DGRPS is
                            // checked with ContainsKey.
                            double fDegrees = -9999;
                            int iRestrictedBetas = 0;
                            bool isOkay;
                            isOkay = double.TryParse(((optsTxtBox)Frm.aOtherCtrl["DEGP"]).Text, out fDegrees);
                            if (isOkay)
                            {
                                isOkay = double.TryParse(((optsTxtBox)Frm.aOtherCtrl["DGRPS"]).Text, out fTotalBetas);
                            }
                            // Called whether or not parsing succeeded, so the red message
                            // visibility is refreshed on every qualifying edit.
                            iRestrictedBetas = getNBetas();
                            // Example: degree 5, two specified betas and 3 groups give 3 >= 3, so
                            // the limit is reached; degree 4 gives 2 and the else branch clears
                            // the warning.
                            if (isOkay && (fDegrees - iRestrictedBetas) >= fTotalBetas)
                            {
                                // upper bound detected
                                // show errorMessage
                                if (Frm.errorProvider1 != null && this.Name == "DEGP")
                                {
                                    Frm.errorProvider1.SetIconAlignment(this, ErrorIconAlignment.MiddleLeft);
                                    Frm.errorProvider1.SetError(this, "See message in red.");
                                }
                            }
                            else
                            {
                                // Below the limit the warning is hidden. The degree box's icon is
                                // cleared whether the edit came from it or from a Beta or
                                // background box.
                                Frm.msgRichTextBox.Visible = false;

                                if (this.Name == "DEGP")
                                {
                                    Frm.errorProvider1.SetError(this, "");
                                }
                                else
                                {
                                    if (Frm.aOtherCtrl.ContainsKey("DEGP"))
                                    {
                                        Frm.errorProvider1.SetError(((optsTxtBox)Frm.aOtherCtrl["DEGP"]), "");
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Keeps the model in step on each keystroke, before validation runs. Names without an
            // optionVars entry are skipped here.
            if (Frm.moModel.optionVars.ContainsKey(this.Name))
            {
                Frm.moModel.optionVars[this.Name].Value = Text;
            }
            // Sets the changed flag again only once the form is initialized; the unconditional
            // assignment at the top has already set it on every change.
            if (Frm.bInitialized)
            {
                Frm.bDataChanged = true;
            }
            base.OnTextChanged(e);
        } // End OnTextChanged
    }//End class optsTxtBox
}
