/*
 * A text box for one option on an options form: it shows the option value, checks the typed text
 * when focus leaves, and writes accepted text back into the form's model. The constructor sets
 * alignment, a tooltip and the enabled state from its arguments. OnValidating parses numeric
 * fields and applies range rules chosen by which of the form's control tables holds this box's
 * name. Failures cancel validation, set an error icon and show a message box. OnValidated and
 * OnTextChanged copy the text into moModel.optionVars and mark the form as changed.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;


namespace BMDS20
{
    public class optTxtBox : TextBox
    {
        /// <summary>
        /// The owning options form. Validation, validated and text-changed handling all read its
        /// control tables, error provider and model from here.
        /// </summary>
        private optionFrm Frm;
        /// <summary>
        /// Holds the message text for the current failed validation. It is reset before each use.
        /// </summary>
        private string errorMessage = "";

        /// <summary>
        /// sTag selects the field kind: "String" means free text, and any other tag means the text
        /// must parse as a number. sState disables the box when it contains "ReadOnly" or
        /// "Disable".
        /// </summary>
        public optTxtBox(string sName, string sValue, string sAccessName, string sAccessDesc, string sTag, string sState, Form oFrm)
        {
            InitializeComponent();
            // Frm is assigned before Text is set, because setting Text can raise OnTextChanged,
            // which reads Frm.
            Frm = (optionFrm)oFrm;
            this.Name = sName;
            this.Text = sValue.Trim();
            this.AccessibleName = sAccessName;
            this.AccessibleDescription = sAccessDesc;
            this.Tag = sTag;
            // Numeric fields are right-aligned and text fields are left-aligned, following the
            // same "String" test that OnValidating uses.
            if (!(this.Tag.ToString() == "String"))
            {
                this.TextAlign = HorizontalAlignment.Right;
            }
            else
            {
                this.TextAlign = HorizontalAlignment.Left;
            }
            //add tooltip text for LOBPWR
            if (this.Name == "LOBPWR")
            {
                ToolTip oToolTip = new ToolTip() { AutoPopDelay = 3000 };
                oToolTip.SetToolTip(this, "A lower bound of zero here corresponds to an 'unrestricted' model run.");
            }
            //Disable the variable if the state is "ReadOnly" or "Disable"
            if (sState.Contains("ReadOnly") || sState.Contains("Disable"))
            {
                this.Enabled = false;
            }

        }

        /// <summary>
        /// Makes the box fill its layout cell and fixes its font size.
        /// </summary>
        void InitializeComponent()
        {
            Dock = System.Windows.Forms.DockStyle.Fill;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F,
                System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            int i = this.Margin.Bottom;
            i.Equals(0);
            int i2 = this.Margin.Top;
            i2.Equals(2);
            int i3 = this.Margin.Left;
            i3.Equals(1);
            int i4 = this.Margin.Right;
            i4.Equals(2);
        }

        /// <summary>
        /// Runs the checks in stages: parse, then range rules by table and name, then mapping an
        /// error code to a message. Setting e.Cancel keeps focus in the box until a valid value is
        /// entered.
        /// </summary>
        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
 	        string sName = this.Name;
            double num = 0.0;
            // An iError of 99 means no specific code was set. It falls to the default message
            // case, which picks a message by name or field kind.
            int iError = 99;
            e.Cancel = false;
            Boolean bOK = true;
            if (!string.IsNullOrEmpty(this.Text))
            {
                if (this.Tag.ToString() != "String")
                {
                    //check for numeric or alpha
                    bOK = double.TryParse(this.Text, out num);

                    // A failed parse cancels validation. COLEV keeps code 99 so that it gets its
                    // own message: for example, typing "abc" gives "Value must be a number > 0 and
                    // < 1."
                    if (!bOK)
                    {
                        e.Cancel = true;
                        switch (sName)
                        {
                            case "COLEV":
                                break;
                            default:
                                iError = 3;
                                break;
                        }
                    }
                    else if (Frm != null)
                    {
                        // Rules for VPAR and GPAR apply only when the matching combo box is not
                        // set to "Default". Otherwise control passes to the aAdv1Ctrl and
                        // aOtherCtrl checks. For example, VPAR = 0 gives code 1, and GPAR = 1
                        // gives code 2.
                        if (Frm.aAdv2Ctrl.ContainsKey(this.Name) && ((optCboBox)Frm.aAdv2CboCtrl[this.Name]).Text != "Default")
                        {
                            switch (this.Name)
                            {
                                case "VPAR":
                                    if (num <= 0 || num > 1)
                                    {
                                        e.Cancel = true;
                                        iError = 1;
                                    }
                                    break;
                                case "GPAR":
                                    if (num < 0 || num >= 1)
                                    {
                                        iError = 2;
                                        e.Cancel = true;
                                    }
                                    break;
                            }
                        }
                        else
                        {
                            // Listed names must be greater than zero (code 5). Any other name in
                            // this table fails with code 6 when the value is zero or below.
                            if (Frm.aAdv1Ctrl.ContainsKey(this.Name))
                            {
                                switch (this.Name)
                                {
                                    case ("ITER"):
                                    case ("DEGP"):
                                    case ("RELF"):
                                    case ("PARM"):
                                    case ("BKV"):
                                    case ("SLV"):
                                    case ("POV"):
                                    case ("NTPT"):
                                        if (num <= 0)
                                        {
                                            iError = 5;
                                            e.Cancel = true;
                                        }
                                        break;
                                    case ("XAMI"):
                                    case ("XAMX"):
                                    case ("YAMI"):
                                    case ("YAMX"):
                                        // The axis limits accept any value of zero or more, plus
                                        // the single negative value -9999. For example, -9999
                                        // passes and -1 gives code 5.
                                        if (num < 0 && num != -9999)
                                        {
                                            iError = 5;
                                            e.Cancel = true;
                                        }
                                        break;
                                    default:
                                        if (num <= 0)
                                        {
                                            iError = 6;
                                            e.Cancel = true;
                                        }
                                        break;
                                }
                            }
                            else if (Frm.aOtherCtrl.ContainsKey(this.Name))
                            {
                                switch (this.Name)
                                {
                                    case "EXPT":
                                        if (num < 0)
                                        {
                                            iError = 2;
                                            e.Cancel = true;
                                        }
                                        break;
                                    case "BGDEG":
                                        if (num < 0 || num > 1)
                                        {
                                            iError = 1;
                                            e.Cancel = true;
                                        }
                                        break;
                                    case "COLEV":
                                        if (!(num < 1 && num > 0))
                                            e.Cancel = true;
                                        break;
                                    case "BMR":
                                        if (num < 0)
                                            e.Cancel = true;
                                        break;
                                }
                                // These tests match any name that contains EXPT, BGDEG or COLEV,
                                // so they also cover names that only include those words.
                                if (this.Name.Contains("EXPT"))
                                {
                                    if (num < 0)
                                    {
                                        iError = 2;
                                        e.Cancel = true;
                                    }
                                }
                                else if (this.Name.Contains("BGDEG"))
                                {
                                    if (num < 0 || num > 1)
                                    {
                                        iError = 1;
                                        e.Cancel = true;
                                    }
                                }
                                else if (this.Name.Contains("COLEV"))
                                {
                                    if (!(num < 1 && num > 0))
                                        e.Cancel = true;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // The text is empty here. A box with an entry in aAdv2CboCtrl fails only when its
                // combo box is not "Default". Any other numeric field fails. Empty text fields
                // pass. Without a form, empty text is always accepted.
                if (Frm != null)
                {
                    if (Frm.aAdv2CboCtrl.ContainsKey(this.Name))
                        e.Cancel = (((optCboBox)Frm.aAdv2CboCtrl[this.Name]).Text != "Default");
                    else if (this.Tag.ToString() != "String")
                        e.Cancel = true;
                }
                if (e.Cancel)
                    iError = 4;
            }
            // Messages are shown only when a form is present. Without one, a parse failure still
            // cancels validation but shows nothing.
            if (e.Cancel && Frm != null)
            {
                errorMessage = "";
                int i = iError;
                switch (i)
                {
                    case 1:
                        if (this.Name.Contains("BGDEG"))
                            errorMessage = "Value should be equal to zero or equal to one.";
                        else
                            errorMessage = "Value should be greater than zero and less than or equal to one.";
                        break;
                    case 2:
                        if (this.Name.Contains("EXPT"))
                            errorMessage = "Value should be greater than or equal to zero.";
                        else
                            errorMessage = "Value should be greater than or equal to zero and less than one.";
                        break;
                    case 3:
                        errorMessage = "Value should be a number.";
                        break;
                    case 5:
                        errorMessage = "Value should be an integer greater than 0.";
                        break;
                    // This case handles code 4 (empty), code 6 and the code-99 cases. For example,
                    // an empty numeric field gives "Value should be a number.", and a blocked
                    // empty text field gives "Value should not be empty."
                    default:
                        switch (this.Name)
                        {
                            case "COLEV":
                                errorMessage = "Value must be a number > 0 and < 1.";
                                break;
                            case "BMR":
                                errorMessage = "Value must be a positive number.";
                                break;
                        }
                        if (string.IsNullOrEmpty(errorMessage))
                        {
                            if (this.Tag.ToString() != "String")
                                errorMessage = "Value should be a number.";
                            else
                                errorMessage = "Value should not be empty.";
                        }
                        break;

                }
                if (Frm.errorProvider1 != null)
                {
                    // The error icon takes the message while it still starts with "Value". The
                    // replacement below changes only the message box text.
                    Frm.errorProvider1.SetIconAlignment(this, ErrorIconAlignment.MiddleLeft);
                    Frm.errorProvider1.SetError(this, errorMessage);
                    // "Value" is replaced with the field's description. BMR uses "BMRF". Names in
                    // aOtherCtrl use that entry's AccessibleDescription, and all other names use
                    // this box's own.
                    errorMessage = errorMessage.Replace("Value", ((this.Name == "BMR") ? "BMRF" : (Frm.aOtherCtrl.ContainsKey(this.Name) ? Frm.aOtherCtrl[this.Name].AccessibleDescription : this.AccessibleDescription)));
                    if (!string.IsNullOrEmpty(errorMessage))
                    {
                        MessageBox.Show(errorMessage + "\n\nYou must enter a correct value to proceed.",
                            "Invalid Value", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }


            base.OnValidating(e);
        }

        /// <summary>
        /// Runs only after validation passes. It clears the error icon and stores the accepted text
        /// in the model entry named after this box.
        /// </summary>
        protected override void OnValidated(EventArgs e)
        {
            this.Frm.errorProvider1.SetError(this, "");
            this.Frm.moModel.optionVars[this.Name].Value = this.Text;
            base.OnValidated(e);
        }

        /// <summary>
        /// Every edit marks the form as changed. The model entry is updated only when optionVars
        /// has a key for this name.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            Frm.bDataChanged = true;
            if (Frm.moModel.optionVars.ContainsKey(this.Name))
            {
                Frm.moModel.optionVars[this.Name].Value = this.Text;
            }

            //if the data was changed after the form was initialized, the data has changed
            if (Frm.bInitialized)
            {
                Frm.bDataChanged = true;
            }
            base.OnTextChanged(e);
        }
    }
}
