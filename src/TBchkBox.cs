/*
 * A check box for a 0/1 option on the TenBerge form. After the form is initialized, each change
 * writes "1" or "0" to the option variable named after the box. RUN boxes revalidate their column
 * group and enable or disable the matching control groups. EFFECT boxes revalidate all columns and
 * rebuild the calculation selections.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BMDS20
{
	public class TBchkBox : CheckBox
	{
		private TenBergeFrm Frm;

		public TBchkBox(string sName, string sValue, string sAccessName, string sAccessDesc, string sTag, string sState, Form oFrm)
		{
			Frm = (TenBergeFrm)oFrm;
			this.Name = sName;
			// Any value that contains the character 1 checks the box, so "10" and "0.1" both check
			// it.
			this.Checked = bool.Parse((sValue.Contains("1")) ? "True" : "False");
			this.AccessibleName = sAccessName;
			this.AccessibleDescription = sAccessDesc;
			this.Tag = sTag;
			if (sState.Contains("ReadOnly"))
			{
				this.Enabled = false;
			}

			this.InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.AutoSize = true;
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Dock = DockStyle.Fill;
		}

		protected override void OnCheckedChanged(EventArgs e)
		{
			if (Frm.bInitialized)
			{
				Frm.tenBerge.optionVars[this.Name].Value = (this.Checked) ? "1" : "0";
				Frm.bDataChanged = true;
				if (this.Name.Contains("RUN"))
				{
					// Any RUN box other than DOSERUN or RESPRUN revalidates the ratio parameter
					// columns.
					switch (this.Name)
					{
						case "DOSERUN":
							Frm.validateTB(false, "Columns:CalculatedDose");
							break;
						case "RESPRUN":
							Frm.validateTB(false, "Columns:CalculatedResponse");
							break;
						default:
							Frm.validateTB(false, "Columns:Model:RatioParameters");
							break;
					}

					// The groups tied to this box follow its new checked state.
					Frm.enDisableGroups(this.Name, this.Checked);
				}
				else if (this.Name.Contains("EFFECT"))
				{
					Frm.validateTB(false, "Columns");
					Frm.rePopCalcSelections();
				}

			}

			base.OnCheckedChanged(e);
		}
	}
}
