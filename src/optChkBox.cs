using System;
using System.Windows.Forms;

namespace BMDS20
{
    /// <summary>
    /// checkbox used to replace the standard checkbox in the optionFrm object
    /// </summary>
    public class optChkBox : CheckBox
    {
        private optionFrm Frm;

        public optChkBox(String sName, String sValue,
            String sAccessName, String sAccessDesc, String sTag, String sState, Form oFrm) : base()
        {
            // The owning form must be an optionFrm; any other form throws an invalid cast here.
            Frm = (optionFrm)oFrm;
            Name = sName;
            // Any value containing "1" counts as checked.
            Checked = sValue.Contains("1");
            this.AccessibleName = sAccessName;
            this.AccessibleDescription = sAccessDesc;
            this.Tag = sTag;
            // Read-only settings are shown but cannot be changed.
            if (sState.Contains("ReadOnly"))
            {
                this.Enabled = false;
            }
            AutoSize = true;
            Font = new System.Drawing.Font("Microsoft Sans Serif", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, System.Convert.ToByte(0));
            Dock = DockStyle.Fill;
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            // Writes straight to the model option as "1" or "0".
            Frm.moModel.optionVars[Name].Value = (Checked ? "1" : "0");
            if (Frm.bInitialized)
            {
                Frm.bDataChanged = true;
            }
            if (!Checked && Name == "GRPD")
            {
                Frm.outFileTBox.Enabled = false;
            }
            // When PWREST is checked, LOBPWR is forced to "1" and locked; unchecking sets "0" and
            // unlocks it.
            if (Frm.bInitialized && Name == "PWREST" && Frm.aOtherCtrl.ContainsKey("LOBPWR"))
            {
                Frm.aOtherCtrl["LOBPWR"].Enabled = !Checked;
                Frm.aOtherCtrl["LOBPWR"].Text = (Checked ? "1" : "0");
            }
            base.OnCheckedChanged(e);
        }
    }
}
