using System;
using System.Windows.Forms;

namespace BMDS20
{
    /// <summary>
    /// combo box used to replace the standard combo box in the optionFrm object
    /// </summary>
    public class optCboBox : ComboBox
    {
        private optionFrm Frm;

        public optCboBox(String sName, String sValue,
            String sAccessName, String sAccessDesc, String sTag, String sState, Form oFrm) : base()
        {
            // The owning form must be an optionFrm; any other form throws an invalid cast here.
            Frm = (optionFrm)oFrm;
            Name = sName;
            this.Text = sValue;
            this.AccessibleName = sAccessName;
            this.AccessibleDescription = sAccessDesc;
            this.Tag = sTag;
            if (sState.Contains("ReadOnly") || sState.Contains("Disable"))
            {
                this.Enabled = false;
            }
            DropDownStyle = ComboBoxStyle.DropDownList;
            Font = new System.Drawing.Font("Microsoft Sans Serif", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            Dock = DockStyle.Fill;
        }

        /// <summary>
        /// Writes the choice to the model: Value for ordinary options, Selected for the parameter
        /// combos paired with a value box in aAdv2Ctrl; then applies the column and option rules
        /// of the model group.
        /// </summary>
        protected override void OnSelectedValueChanged(EventArgs e)
        {
            if (Frm.bInitialized && Frm.moModel.optionVars.ContainsKey(Name) && !Frm.aAdv2CboCtrl.ContainsKey(Name))
            {
                Frm.moModel.optionVars[Name].Value = this.Text;
                // A new dose column changes the number of dose groups shown in DGRPS.
                if (Name == "DOSE" && Frm.aOtherCtrl.ContainsKey("DGRPS"))
                {
                    Frm.aOtherCtrl["DGRPS"].Text = Frm.moModel.calculateDoseGroups().ToString();
                }
            }
            if (Frm.aAdv2CboCtrl.ContainsKey(Name))
            {
                Frm.moModel.optionVars[Name].Selected = this.Text;
                // Choosing a non-default setting moves focus to its value box; Default clears it.
                if (Frm.aAdv2Ctrl.ContainsKey(Name))
                {
                    if (this.Text != "Default") { Frm.aAdv2Ctrl[Name].Focus(); }
                    else { Frm.aAdv2Ctrl[Name].Text = ""; }
                }
            }
            else if (Frm.moModel.GroupName.ToLower() == "dichotomous" && !String.IsNullOrEmpty(this.Text)
                && (Name == "INCD" || Name == "PPOS") && Frm.aColCtrl.ContainsKey("INCD") && Frm.aColCtrl.ContainsKey("PPOS"))
            {
                // Incidence and positive prevalence are mutually exclusive: setting one clears the other.
                Frm.aColCtrl[Name == "INCD" ? "PPOS" : "INCD"].Text = "";
            }
            else if (Frm.moModel.GroupName.ToLower() == "continuous")
            {
                // A single response column replaces the summary columns, so those are cleared and
                // disabled while RESP is set.
                if (Name == "RESP" && Frm.aColCtrl.ContainsKey("NSUB") && Frm.aColCtrl.ContainsKey("MEAN") && Frm.aColCtrl.ContainsKey("SDEV"))
                {
                    foreach (String sKey in new String[] { "NSUB", "MEAN", "SDEV" })
                    {
                        Frm.aColCtrl[sKey].Text = "";
                        Frm.aColCtrl[sKey].Enabled = String.IsNullOrEmpty(this.Text);
                    }
                }
                // SOLUTION applies only to individual responses that are lognormal.
                if ((Name == "RESP" || Name == "LOGNORM") && Frm.aColCtrl.ContainsKey("RESP")
                    && Frm.aOtherCtrl.ContainsKey("SOLUTION") && Frm.aOtherCtrl.ContainsKey("LOGNORM"))
                {
                    Frm.aOtherCtrl["SOLUTION"].Enabled = !Frm.bReadOnly && !String.IsNullOrEmpty(Frm.aColCtrl["RESP"].Text)
                        && Frm.aOtherCtrl["LOGNORM"].Text == "Lognormal";
                }
            }

            if (Frm.bInitialized)
            {
                Frm.bDataChanged = true;
            }
            base.OnSelectedValueChanged(e);
        }
    }
}
