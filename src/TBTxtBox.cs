/*
 * A text box for option values on the TenBerge form. On validation it checks the entry and shows
 * an error through the form's error provider. After validation it writes the text into the option
 * variable named after the control and revalidates related columns. Each text change also updates
 * the variable, but enables weight combo boxes and refreshes control states only after the form
 * has finished initializing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BMDS20
{
	public class TBTxtBox: TextBox
	{
		private TenBergeFrm Frm;
		private string errorMessage = "";

		public TBTxtBox(string sName, string sValue, string sAccessName, string sAccessDesc, string sTag, string sState, Form oFrm)
		{
			Frm = (TenBergeFrm)oFrm;
			this.Name = sName;
			this.AccessibleName = sAccessName;
			this.AccessibleDescription = sAccessDesc;
			// sValue must not be null, because Trim is called on it before the emptiness check.
			this.Text = (!string.IsNullOrEmpty(sValue.Trim())) ? sValue.Trim() : "";
			this.Tag = sTag;
			if (sState.Contains("ReadOnly"))
			{
				this.Enabled = false;
			}

			this.InitializeComponent();
		}

		private void InitializeComponent()
		{
			if (this.Tag.ToString() != "String")
			{
				this.TextAlign = HorizontalAlignment.Right;
			}
			else
			{
				this.TextAlign = HorizontalAlignment.Left;
			}
			this.Dock = DockStyle.Fill;
			this.BorderStyle = BorderStyle.None;
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		}

		protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
		{
			// Controls whose name contains OUTFILE skip all checks, so an empty output file name
			// passes validation.
			if (this.Name.Contains("OUTFILE"))
			{
				e.Cancel = false;
			}
			else
			{
				double test;
				// Only codes 3 and 4 are assigned below. Code 4 (empty text) falls to the default
				// branch, whose message depends on the Tag.
				int err = 99;
				bool bConvertible = true;
				if (!string.IsNullOrEmpty(this.Text))
				{
					// A Tag of "String" accepts any non-empty text. Any other Tag requires text
					// that double.TryParse accepts, such as "0.5" or "1e-3".
					bConvertible = this.Tag.ToString() == "String" || double.TryParse(this.Text, out test);
					if (!bConvertible)
					{
						e.Cancel = true;
						err = 3;
					}
				}
				else
				{
					e.Cancel = true;
					err = 4;
				}
				// Without a form there is no error provider, so the edit is cancelled with no
				// visible message.
				if (e.Cancel && Frm != null)
				{
					errorMessage = "";
					switch (err)
					{
						case 1:
							errorMessage = "Value should be equal to zero or equal to one.";
							break;
						case 2:
							errorMessage = "Value should be greater than or equal to zero and less than one.";
							break;
						case 3:
							errorMessage = "Value should be a number.";
							break;
						case 5:
							errorMessage = "Value should be an integer greater than 0.";
							break;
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
					if (Frm.errorProvider1 != null)
					{
						Frm.errorProvider1.SetIconAlignment(this, ErrorIconAlignment.MiddleLeft);
						Frm.errorProvider1.SetError(this, errorMessage);
					}
				}
			}

			base.OnValidating(e);
		}

		protected override void OnValidated(EventArgs e)
		{
			Frm.errorProvider1.SetError(this, "");
			Frm.tenBerge.optionVars[this.Name].Value = this.Text;
			if (Frm != null)
			{
				Frm.bDataChanged = true;
				// These checks are separate ifs, so a name matching more than one pattern
				// revalidates every matching column group.
				if (this.Name.Contains("VDOSE"))
				{
					Frm.validateTB(false, "Columns:Model:CalculatedDose");
				}
				if (this.Name.Contains("VRESP"))
				{
					Frm.validateTB(false, "Columns:Model:CalculatedResponse");
				}
				if (this.Name.Contains("SDEVCRATIO"))
				{
					Frm.validateTB(false, "Columns:Model:RatioParameters");
				}
			}
			base.OnValidated(e);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			Frm.bDataChanged = true;
			if (Frm.tenBerge.optionVars.ContainsKey(this.Name))
			{
				Frm.tenBerge.optionVars[this.Name].Value = this.Text;
			}
			// Before initialization only the option value is stored, so filling the form does not
			// enable combo boxes or change control states.
			if (Frm.bInitialized)
			{
				if (Frm.tenBerge.optionVars[this.Name].Location.Equals("CalcDoses") &&
						this.Name.Contains("VDOSE"))
				{
					int i = 0;
					// The last character of the name is read as the index. For example, VDOSE2
					// gives i = 2 and enables WDOSE3, while VDOSE4 fails i < 4 and enables
					// nothing.
					if (int.TryParse(this.Name.Substring(this.Name.Length - 1), out i) && i < 4)
					{
						TBcboBox tbcbo = (TBcboBox)Frm.aCalcDoseCtrl["WDOSE" + (i + 1).ToString()];
						tbcbo.Enabled = true;
					}
				}
				if (Frm.tenBerge.optionVars[this.Name].Location.Equals("CalcResponses") &&
					 this.Name.Contains("VRESP"))
				{
					int i = 0;
					if (int.TryParse(this.Name.Substring(this.Name.Length - 1), out i) && i < 4)
					{
						TBcboBox tbcbo = (TBcboBox)Frm.aCalcRespCtrl["WRESP" + (i + 1).ToString()];
						tbcbo.Enabled = true;
					}
				}
				Frm.bDataChanged = true;
				Frm.enDisableControls(false);
			}

			base.OnTextChanged(e);
		}
	}
}
