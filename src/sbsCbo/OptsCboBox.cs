/*
 * Combo box for optionsFrm that, on each selection, writes its text into the model's option
 * variables and reacts to the option it represents. A DOSE choice recalculates dose groups and
 * refreshes DGRPS. A combo paired with an advanced entry box sets that option's Selected field and
 * moves focus to or clears the box. Column combos keep mutually exclusive assignments apart for
 * dichotomous and continuous models. getNBetas counts specified beta parameters for Polynomial and
 * Multistage models and shows or hides the form's message box from that count.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using BMDS20;


namespace sbsCbo
{
    /// <summary>
    /// object is used to combo box used to replace the standard combo box in the optionsFrm object
    /// </summary>
    public class optsCboBox : ComboBox
    {
        
		private optionsFrm Frm;

        public optsCboBox(String sName, String sValue,
        String sAccessName, String sAccessDesc, String sTag, String sState, Form oFrm) : base()
        {

            // The owning form must be an optionsFrm, otherwise this cast throws.
            Frm = (optionsFrm)oFrm;
            Name = sName;
            this.Text = sValue;
            this.AccessibleName = sAccessName;
            this.AccessibleDescription = sAccessDesc;
            this.Tag = sTag;
            // A state containing either ReadOnly or Disable leaves the combo disabled.
            if (sState.Contains("ReadOnly") || sState.Contains("Disable"))
            {
                this.Enabled = false;
            }
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.DropDownStyle = ComboBoxStyle.DropDownList;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            this.Margin.Bottom.Equals(2);
            this.Margin.Top.Equals(0);
            this.Margin.Left.Equals(1);
            this.Margin.Right.Equals(1);
            this.Dock = DockStyle.Fill;
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
        }

        protected override void OnSelectedValueChanged(EventArgs e)
        {
            Double dPriorBetas = 0.0, dNBetas = 0.0,  dTmp = 0.0;
            // Before the form is initialized, and for names without an option variable, nothing is
            // written to the model.
            if (Frm.bInitialized && Frm.moModel.optionVars.ContainsKey(Name))
            {
                Frm.moModel.optionVars[Name].Value = (String)this.Text;
                if (Name == "DOSE")
                {
                    // After the dose column changes, the recalculated DGRPS option value is copied
                    // into its text box; a non-numeric value shows as 0.
                    Frm.moModel.calculateDoseGroups();

                    if ((Frm.aOtherCtrl.ContainsKey("DGRPS")) && (!Double.TryParse(Frm.moModel.optionVars["DGRPS"].Value, out dTmp)))
                    {
                        dTmp = 0.0;
                    }
                    if (Frm.aOtherCtrl.ContainsKey("DGRPS")) { ((optsTxtBox)(Frm.aOtherCtrl["DGRPS"])).Text = dTmp.ToString(); }

                    // Only DEGP is read here; getNBetas reads both boxes again itself.
                    if ((Frm.aOtherCtrl.ContainsKey("DEGP")) && (!Double.TryParse(((optsTxtBox)(Frm.aOtherCtrl["DEGP"])).Text, out dPriorBetas)))
                    {
                        dPriorBetas = 0.0;
                    }
                    getNBetas();
                }
            }
            // Combos paired with an advanced entry store their choice in Selected rather than
            // Value, and skip the column-assignment rules below.
            if (Frm.aAdv2CboCtrl.ContainsKey(Name))
            {

                Frm.moModel.optionVars[Name].Selected = (String)this.Text;

                if (Frm.moModel.ModelName.Contains("Polynomial") || Frm.moModel.ModelName.Contains("Multistage"))
                {
                    if (Frm.aAdv2Ctrl.ContainsKey(Name))
                    {
                        // Only entries whose description mentions Beta or Background affect the
                        // beta count.
                        if (Frm.aAdv2Ctrl[Name].AccessibleDescription.Contains("Beta") || Frm.aAdv2Ctrl[Name].AccessibleDescription.Contains("Background"))
                        {
                            dNBetas = 0.0;
                            Boolean bConvert = Double.TryParse(((optsTxtBox)(Frm.aOtherCtrl["DEGP"])).Text, out dPriorBetas);
                            if (bConvert)
                            {
                                bConvert = Double.TryParse(((optsTxtBox)(Frm.aOtherCtrl["DGRPS"])).Text, out dNBetas);
                                if (!bConvert)
                                {
                                    dNBetas = 0.0;
                                }
                            }
                            getNBetas();
                        }
                    }
                }

                // Any choice other than Default moves focus to the paired entry so a value can be
                // typed; Default empties a paired text box.
                if (this.Text != "Default")
                {
                    if (Frm.aAdv2Ctrl.ContainsKey(Name)) { Frm.aAdv2Ctrl[Name].Focus(); }
                }
                else
                {
                    if (Frm.aAdv2Ctrl.ContainsKey(Name))
                    {
                        if (Frm.aAdv2Ctrl[Name] is optsTxtBox)
                        {
                            Frm.aAdv2Ctrl[Name].Text = "";
                        }
                    }
                }

            }
            else
            {
                // see if need to take action if combo box has column assignments 
                // and one is set and this originally already has one selected also
                // if so, it must be cleared if the other is set (i.e. dichotomous = either incidence or prevalence)

                switch (Frm.moModel.GroupName.ToLower())
                {
                    case "dichotomous":
                    {
                        // Dichotomous data uses either the INCD or the PPOS column; choosing a
                        // non-empty value in one clears the other, and an empty choice changes
                        // nothing.
                        if ((Frm.aColCtrl.ContainsKey("INCD")) &&  (Frm.aColCtrl.ContainsKey("PPOS"))) 
                            {
                            if ((!String.IsNullOrEmpty (this.Text)) && ((this.Name.Contains("INCD")) || (this.Name.Contains("PPOS"))))
                            {
                                if (this.Name.Contains("INCD"))
                                {
                                    if (String.IsNullOrEmpty (((optsCboBox)(Frm.aColCtrl["PPOS"])).Text)) {  ;} else { ((optsCboBox)(Frm.aColCtrl["PPOS"])).Text = "";}
                                }
                                else
                                {
                                    if (String.IsNullOrEmpty (((optsCboBox)(Frm.aColCtrl["INCD"])).Text)) { ;} else { ((optsCboBox)(Frm.aColCtrl["INCD"])).Text = ""; }
                                }
                            }
                        }
                        break;
                    }
                    case "continuous":
                    {
                        // For continuous data, all four column combos must exist before RESP is
                        // coupled with the summary columns.
                        if ((Frm.aColCtrl.ContainsKey("RESP")) && (Frm.aColCtrl.ContainsKey("NSUB")) &&
                            (Frm.aColCtrl.ContainsKey("MEAN")) && (Frm.aColCtrl.ContainsKey("SDEV")))
                        {
                            switch (this.Name)
                            {

                                // Choosing RESP clears NSUB, MEAN and SDEV and disables them while
                                // RESP has a value; clearing RESP enables them again.
                                case "RESP":
                                    {
                                        ((optsCboBox)(Frm.aColCtrl["NSUB"])).Text = "";
                                        ((optsCboBox)(Frm.aColCtrl["MEAN"])).Text = "";
                                        ((optsCboBox)(Frm.aColCtrl["SDEV"])).Text = "";

                                        ((optsCboBox)(Frm.aColCtrl["NSUB"])).Enabled = String.IsNullOrEmpty(this.Text);
                                        ((optsCboBox)(Frm.aColCtrl["MEAN"])).Enabled = String.IsNullOrEmpty(this.Text);
                                        ((optsCboBox)(Frm.aColCtrl["SDEV"])).Enabled = String.IsNullOrEmpty(this.Text);
                                        break;
                                    }                                    
                                default: { ;}
                                break;
                            }
                        }
                        break;
                    }
                }
            }

            // The changed flag is set for every selection after initialization, whichever branch
            // ran.
            if (Frm.bInitialized)
            {
                Frm.bDataChanged = true;
            }
            base.OnSelectedValueChanged(e);
        }

        /// <summary>
        /// Counts Beta entries set to Specified with non-empty text for Polynomial and Multistage
        /// models, adding one for a specified Multistage BKPA, and returns 0 for other models.
        /// Every key in aAdv2CboCtrl must also exist in aAdv2Ctrl.
        /// </summary>
        private Int32 getNBetas()
        {
            if (!Frm.moModel.ModelName.Contains("Multistage") && !Frm.moModel.ModelName.Contains("Polynomial"))
            {
                return 0;
            }
            Int32 iBetas = 0;
            Double dPriorBetas = 0, dNBetas = 0;

            // Missing or non-numeric DGRPS and DEGP boxes count as 0.
            if ((Frm.aOtherCtrl.ContainsKey("DGRPS")) && (!Double.TryParse(((optsTxtBox)(Frm.aOtherCtrl["DGRPS"])).Text, out dNBetas)))
            {
                dNBetas = 0.0;
            }
            if ((Frm.aOtherCtrl.ContainsKey("DEGP")) && (!Double.TryParse(((optsTxtBox)(Frm.aOtherCtrl["DEGP"])).Text, out dPriorBetas)))
            {
                dPriorBetas = 0.0;
            }

            foreach (String sKey in Frm.aAdv2CboCtrl.Keys)
            {
                if (Frm.aAdv2Ctrl[sKey].AccessibleDescription.Contains("Beta"))
                {
                    // The test runs before the increment, so the count can reach one more than
                    // DEGP.
                    if ((((optsCboBox)(Frm.aAdv2CboCtrl[sKey])).Text == "Specified") 
                        && ((!String.IsNullOrEmpty(((optsTxtBox)(Frm.aAdv2Ctrl[sKey])).Text)) && (iBetas <= (Int32)dPriorBetas)))
                    {
                        iBetas++;
                    }

                }
            }
            if ((Frm.moModel.ModelName.Contains("Multistage")) && (Frm.aAdv2CboCtrl.ContainsKey("BKPA")) && (((optsCboBox)(Frm.aAdv2CboCtrl["BKPA"])).Text == "Specified") 
                && ((!String.IsNullOrEmpty(((optsTxtBox)(Frm.aAdv2Ctrl["BKPA"])).Text))))
            {
                iBetas++;
            }

            // For example, DEGP 3, DGRPS 2 and one specified beta give 3 - 1 = 2, which is at
            // least 2, so the message is shown.
            Frm.msgRichTextBox.Visible = ((Int32)dPriorBetas - iBetas >= dNBetas);
            return iBetas;
        }
    }
}
