/*
 * Check box for optionsFrm that writes its state as "1" or "0" into the model option variable
 * named by the control and marks the form as changed once it is initialized. It also disables the
 * output file box when GRPD is unchecked and ties LOBPWR to PWREST.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using BMDS20;

namespace BMDS20
{
    /// <summary>
    /// checkbox used to replace the standard checkbox in the optionsFrm object
    /// </summary>
    public class optsChkBox : CheckBox
    {

        private optionsFrm Frm;


        public optsChkBox(String sName, String sValue,
            String sAccessName, String sAccessDesc, String sTag, String sState, Form oFrm) : base()
        {

            // The owning form must be an optionsFrm, otherwise this cast throws.
            Frm = (optionsFrm)oFrm;

            Name = sName;
            // Any value containing "1", such as "1" or "10", checks the box; anything else leaves
            // it unchecked.
            Checked = Boolean.Parse(sValue.Contains("1") ? "True": "False");

            this.AccessibleName = sAccessName ;
            this.AccessibleDescription = sAccessDesc ;
            this.Tag = sTag ;

            if (sState.Contains ("ReadOnly"))
            {
                this.Enabled = false;
            }
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            AutoSize = true;
            Font = new Font("Microsoft Sans Serif", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            this.Margin.Bottom.Equals(1);
            this.Margin.Top.Equals(1);
            this.Margin.Left.Equals(10);
            this.Margin.Right.Equals(1);
            this.Dock = DockStyle.Fill;
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            Frm.moModel.optionVars[Name].Value = (Checked ? "1" : "0");
            // The changed flag is raised only after initialization, so loading saved values does
            // not mark the form as edited.
            if (Frm.bInitialized)
            {
                Frm.bDataChanged = true;
            }
            if (!Checked && Name == "GRPD")
            {
                Frm.outFileTBox.Enabled = false;
            }

            // Checking PWREST disables LOBPWR and sets it to "1"; unchecking re-enables it with
            // "0".
            if ((Frm.bInitialized) && (Name == "PWREST") && (Frm.aOtherCtrl.ContainsKey("LOBPWR")))
            {
                ((optsTxtBox)(Frm.aOtherCtrl["LOBPWR"])).Enabled = (!Checked);
                ((optsTxtBox)(Frm.aOtherCtrl["LOBPWR"])).Text = (Checked ? "1" : "0");
            }
            base.OnCheckedChanged(e);
        }
    }
}
