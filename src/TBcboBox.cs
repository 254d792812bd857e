/*
 * A drop-down list for a TenBergeFrm that keeps the form's option values and control states in
 * step with each choice. Each box is keyed by its name into the form's optionVars, whose Location
 * places it in a group: columns, products, calculated doses, calculated responses or ratio
 * parameters. Once the form is initialized, a new selection is written into optionVars. It then
 * enables or disables the next control in its group's chain, clears linked text boxes and asks the
 * form to revalidate. On leaving a box, a value already picked by an earlier box of the same group
 * cancels validation and shows a message.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace BMDS20
{
    public class TBcboBox : System.Windows.Forms.ComboBox
    {
        private TenBergeFrm Frm;
        public TBcboBox(string sName, string sValue, string sAccessName, string sAccessDesc, string sTag, string sState, Form oFrm)
        {
            // A form that is not a TenBergeFrm throws InvalidCastException here.
            this.Frm = (TenBergeFrm)oFrm;
            this.Name = sName;
            this.Text = sValue;
            // sValue must not be null, since Trim is called on it; sState below must not be null
            // either.
            SelectedItem = (!String.IsNullOrEmpty(sValue.Trim()) ? sValue.Trim() : "");
            this.AccessibleName = sAccessName;
            this.AccessibleDescription = sAccessDesc;
            this.Tag = sTag;

            // A substring match, so any state text that contains ReadOnly or Disable disables the
            // box.
            if (sState.Contains("ReadOnly") || sState.Contains("Disable"))
                this.Enabled = false;

            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.DropDownStyle = ComboBoxStyle.DropDownList;
            this.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            
            Padding m = this.Margin;
            (m.Bottom).Equals(2);

            Padding r = this.Margin;
            (r.Top).Equals(0);

            Padding p = this.Margin;
            (p.Left).Equals(1);
            (this.Margin.Right).Equals(1);

            this.Dock = System.Windows.Forms.DockStyle.Fill;
        }

        protected override void OnSelectedValueChanged(EventArgs e)
        {
            if ((this != null) && (this.SelectedItem != null) && (Frm.bInitialized))
            {
                // True when the chosen item has non-empty text; an empty choice disables the next
                // control in the chain instead of enabling it.
                bool bRetVal = !string.IsNullOrEmpty(this.SelectedItem.ToString());                                
                Frm.tenBerge.optionVars[this.Name].Value = this.SelectedItem.ToString();

                // The column chain applies only while Frm.bNewFile is set. NSUB enables INCD, INCD
                // enables VAR1 and calls updateCboSelections, and so on up to VAR5, with VAR2 also
                // enabling PRODUCT1.
                if (Frm.tenBerge.optionVars[this.Name].Location.Equals("Columns") && Frm.bNewFile)
                {
                    if (this.Name.Equals("NSUB"))
                    {
                        ((TBcboBox)Frm.aColCtrl["INCD"]).Enabled = bRetVal;
                    }
                    else if (this.Name.Equals("INCD"))
                    {
                        ((TBcboBox)Frm.aColCtrl["VAR1"]).Enabled = bRetVal;
                        Frm.updateCboSelections();
                    }
                    else if (this.Name.Equals("VAR1"))
                    {
                        ((TBcboBox)Frm.aColCtrl["VAR2"]).Enabled = bRetVal;
                    }
                    else if (this.Name.Equals("VAR2"))
                    {
                        ((TBcboBox)Frm.aColCtrl["VAR3"]).Enabled = bRetVal;
                        ((TBcboBox)Frm.aProductCtrl["PRODUCT1"]).Enabled = bRetVal;
                    }
                    else if (this.Name.Equals("VAR3"))
                    {
                        ((TBcboBox)Frm.aColCtrl["VAR4"]).Enabled = bRetVal;
                    }
                    else if (this.Name.Equals("VAR4"))
                    {
                        ((TBcboBox)Frm.aColCtrl["VAR5"]).Enabled = bRetVal;
                    }
                }
                else if (Frm.tenBerge.optionVars[this.Name].Location.Equals("Products"))
                {
                    // The group number is the name's last character, so PRODUCT2 and TERM2 both
                    // give 2; Int32.Parse throws if that character is not a digit.
                    int nNum = Int32.Parse(this.Name.Substring(this.Name.Length - 1));

                    if (this.Name.Contains("PRODUCT"))
                    {
                        ((TBcboBox)Frm.aProductCtrl["TERM" + nNum.ToString()]).Enabled = bRetVal;
                    }
                    else
                    {
                        // The next product box is enabled only if it exists: TERM3 looks up
                        // PRODUCT4 and skips it when there is none.
                        if (Frm.aProductCtrl.ContainsKey("PRODUCT" + (nNum + 1).ToString()))
                            ((TBcboBox)Frm.aProductCtrl["PRODUCT" + (nNum + 1).ToString()]).Enabled = bRetVal;
                        if (this.Name.Contains("TERM"))
                            Frm.validateTB (false,"Columns");
                    }

                    Frm.findProductVarInCols (this.SelectedItem.ToString());
                }
                else if (Frm.tenBerge.optionVars[this.Name].Location.Equals("CalcDoses"))
                {
                    int nNum = 0;

                    // The CORRVAL test comes first because CORRVALDOSE ends in a letter and would
                    // fail the number parse. A WDOSEn change enables VDOSEn and clears it, so an
                    // old dose value does not outlive a new selection.
                    if (this.Name.Contains("CORRVAL"))
                    {
                        ((TBcboBox)Frm.aCalcDoseCtrl["WDOSE1"]).Enabled = bRetVal;
                    }
                    else if (Int32.TryParse(this.Name.Substring(this.Name.Length - 1), out nNum) && this.Name.Contains("WDOSE") )
                    {
                        ((TBTxtBox)Frm.aCalcDoseCtrl["VDOSE" + nNum.ToString()]).Enabled = bRetVal;
                        ((TBTxtBox)Frm.aCalcDoseCtrl["VDOSE" + nNum.ToString()]).Clear();
                    }

                    Frm.validateTB(false, "CalculatedDose");
                }
                else if (Frm.tenBerge.optionVars[this.Name].Location.Equals("CalcResponses"))
                {
                    int nNum = 0;                    

                    // Same pattern as the doses: WRESPn enables and clears the text box VRESPn.
                    if (Int32.TryParse(this.Name.Substring(this.Name.Length - 1), out nNum) && 
                        this.Name.Contains("WRESP"))
                    {
                        ((TBTxtBox)Frm.aCalcRespCtrl["VRESP" + nNum.ToString()]).Enabled = bRetVal;
                        ((TBTxtBox)Frm.aCalcRespCtrl["VRESP" + nNum.ToString()]).Clear();
                    }

                    Frm.validateTB(false, "CalculatedResponse");
                }
                else if (Frm.tenBerge.optionVars[this.Name].Location.Equals("PRatios"))
                {                    
                    if (this.Name.Contains("RATIOPARA1"))
                    {
                        ((TBcboBox)Frm.aMiscCtrl["RATIOPARA2"]).Enabled = bRetVal;
                    }
                    else if (this.Name.Contains("RATIOPARA2"))
                    {
                        Frm.enDisableControls(false);
                    }

                    Frm.validateTB(false, "RatioParameters");
                }

                // Runs after the group handling: a non-empty pick on MODEL, NSUB, INCD or any name
                // containing VAR re-evaluates the form's control states, and MODEL also
                // revalidates the model section.
                if (bRetVal)
                {
                    if (this.Name.Equals("MODEL") || this.Name.Equals("NSUB") || this.Name.Equals("INCD") || this.Name.Contains("VAR"))
                    {
                        Frm.enDisableControls(false);
                        if (this.Name.EndsWith("MODEL"))
                            Frm.validateTB(false, "Model");
                    }
                }
            }
            // Called whether or not the form is initialized, so handlers of SelectedValueChanged
            // still run.
            base.OnSelectedValueChanged(e);
        }

        protected override void OnValidated(EventArgs e)
        {
            if (Frm != null)
            {
                if (Frm.bInitialized)
                {
                    // Any validation after initialization marks the form data as changed, even if
                    // the value stayed the same.
                    Frm.bDataChanged = true;

                    if ((this != null) && (this.SelectedItem != null) && (!string.IsNullOrEmpty(this.SelectedItem.ToString())))
                    {
                        if (this.Name.Equals("MODEL") || this.Name.Equals("NSUB") || this.Name.Equals("INCD") || this.Name.Equals("VAR1"))
                        {
                            Frm.enDisableControls(false);
                        }
                    }
                }
            }

            base.OnValidated(e);
        }

        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            string strValue = "";
            string[] strColParameters = { "NSUB", "INCD", "VAR1", "VAR2", "VAR3", "VAR4", "VAR5" };
            string[] strProdParameters = { "PRODUCT1", "TERM1", "PRODUCT2", "TERM2", "PRODUCT3", "TERM3" };
            string[] strCalcDoseParameters = { "CORRVALDOSE", "WDOSE1", "WDOSE2", "WDOSE3", "WDOSE4" };
            string[] strCalcRespParameters = { "WRESP1", "WRESP2", "WRESP3", "WRESP4" };
            string[] strPRatioParameters = { "RATIOPARA1", "RATIOPARA2" };
            int nLen = 0;

            // nLen is this box's position in its group's list, and only boxes before it are
            // compared: VAR2 at index 3 checks NSUB, INCD and VAR1. A name missing from the list
            // gives -1, and an unknown Location keeps 0, so in both cases the loop is skipped.
            if (Frm.tenBerge.optionVars[this.Name].Location.Equals("Columns"))
            {
                nLen = Array.IndexOf(strColParameters, this.Name);
            }
            else if (Frm.tenBerge.optionVars[this.Name].Location.Equals("Products"))
            {
                nLen = Array.IndexOf(strProdParameters, this.Name);
            }
            else if (Frm.tenBerge.optionVars[this.Name].Location.Equals("CalcDoses"))
            {
                nLen = Array.IndexOf(strCalcDoseParameters, this.Name);
            }
            else if (Frm.tenBerge.optionVars[this.Name].Location.Equals("CalcResponses"))
            {
                nLen = Array.IndexOf(strCalcRespParameters, this.Name);
            }
            else if (Frm.tenBerge.optionVars[this.Name].Location.Equals("PRatios"))
            {
                nLen = Array.IndexOf(strPRatioParameters, this.Name);
            }

            if ((this != null) && (this.SelectedItem != null) && (!string.IsNullOrEmpty(this.SelectedItem.ToString())))
            {
                strValue = this.SelectedItem.ToString();

                for (int nIdx = 0; nIdx < nLen; nIdx++)
                {
                    if (Frm.tenBerge.optionVars[this.Name].Location.Equals("Columns") &&
                        ((TBcboBox)Frm.aColCtrl[strColParameters[nIdx]]).SelectedItem.ToString() == strValue)
                    {
                        // Setting Cancel keeps focus in this box, so the user must choose another
                        // value before leaving it.
                        e.Cancel = true;
                    }
                    else if (Frm.tenBerge.optionVars[this.Name].Location.Equals("Products") &&
                        ((TBcboBox)Frm.aProductCtrl[strProdParameters[nIdx]]).SelectedItem.ToString() == strValue)
                    {
                        e.Cancel = true;
                    }
                    else if (Frm.tenBerge.optionVars[this.Name].Location.Equals("CalcDoses") &&
                        ((TBcboBox)Frm.aCalcDoseCtrl[strCalcDoseParameters[nIdx]]).SelectedItem.ToString() == strValue)
                    {
                        e.Cancel = true;
                    }
                    else if (Frm.tenBerge.optionVars[this.Name].Location.Equals("CalcResponses") &&
                        ((TBcboBox)Frm.aCalcRespCtrl[strCalcRespParameters[nIdx]]).SelectedItem.ToString() == strValue)
                    {
                        e.Cancel = true;
                    }
                    else if (Frm.tenBerge.optionVars[this.Name].Location.Equals("PRatios") &&
                        ((TBcboBox)Frm.aMiscCtrl[strPRatioParameters[nIdx]]).SelectedItem.ToString() == strValue)
                    {
                        e.Cancel = true;
                    }

                    if (e.Cancel)
                        break;
                }
            }

            if (e.Cancel)
            {
                if (Frm.tenBerge.optionVars[this.Name].Location.Equals("Columns"))
                {
                    MessageBox.Show("Column name has already been assigned", "Column Assigned");
                }
                else
                {
                    MessageBox.Show("Parameter has already been assigned", "Parameter Assigned");
                }
            }

            // Subscribers to Validating receive e.Cancel as already decided here.
            base.OnValidating(e);
        }
    }
}
