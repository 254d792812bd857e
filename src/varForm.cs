/*
 * Builds a settings dialog from an array of CVars. Each entry becomes a label on the left and an
 * editor on the right, chosen by its sControl text. The chosen editor is a TextBox, ComboBox,
 * CheckBox or NumericUpDown, seeded from sDefault and, for the last two kinds, from sSelection.
 * Change events on the editors set the bModified and bChanged flags. Save copies each editor's
 * value back into the matching entry's sValue as a string. When closing with unsaved edits, the
 * form asks whether to save, discard or stay open.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace BMDS20
{
    public class varForm : BMDS.BMDSForm
    {
        /// <summary>
        /// Designer container. Dispose releases it only when it was created.
        /// </summary>
        private IContainer components = null;

        private FlowLayoutPanel flowLayoutPanel1;
        private Button saveExitButton;
        private Button cancelButton;
        private Panel panel1;
        private SplitContainer splitContainer1;
        private FlowLayoutPanel leftFlowLayoutPanel;
        private FlowLayoutPanel rightFlowLayoutPanel;

        /// <summary>
        /// True once any editor changed, and still true after a save. isModified reports it to
        /// callers; only Cancel resets it to false.
        /// </summary>
        bool bModified = false;
        /// <summary>
        /// True while edits are unsaved. Save clears it, so closing after a save does not prompt.
        /// </summary>
        bool bChanged = false;
        /// <summary>
        /// The caller's array, shared by reference. Writes to its elements, such as sValue or
        /// nulling entry 0, are seen by the caller.
        /// </summary>
        public CVars[] moVars;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// The button bar docks at the bottom and flows right to left, so Save sits at the right
        /// edge. The panel above holds a split container: labels go on the left side, editors on
        /// the right. AcceptButton makes Enter trigger Save.
        /// </summary>
        private void InitializeComponent()
        {
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.saveExitButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.leftFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.rightFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.Add(this.saveExitButton);
            this.flowLayoutPanel1.Controls.Add(this.cancelButton);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 31);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(8, 2, 8, 8);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(242, 36);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // saveExitButton
            // 
            this.saveExitButton.AutoSize = true;
            this.saveExitButton.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.saveExitButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.saveExitButton.Location = new System.Drawing.Point(130, 3);
            this.saveExitButton.Margin = new System.Windows.Forms.Padding(3, 3, 8, 8);
            this.saveExitButton.Name = "saveExitButton";
            this.saveExitButton.Size = new System.Drawing.Size(104, 25);
            this.saveExitButton.TabIndex = 0;
            this.saveExitButton.Text = "Save and Exit";
            this.saveExitButton.UseVisualStyleBackColor = true;
            this.saveExitButton.Click += new System.EventHandler(this.saveExitButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.AutoSize = true;
            this.cancelButton.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.cancelButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cancelButton.Location = new System.Drawing.Point(49, 3);
            this.cancelButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 8);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 25);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.splitContainer1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(8, 8, 8, 2);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(2);
            this.panel1.Size = new System.Drawing.Size(242, 31);
            this.panel1.TabIndex = 1;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(2, 2);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(5, 5, 5, 2);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.leftFlowLayoutPanel);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.rightFlowLayoutPanel);
            this.splitContainer1.Size = new System.Drawing.Size(238, 27);
            this.splitContainer1.SplitterDistance = 104;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 0;
            // 
            // leftFlowLayoutPanel
            // 
            this.leftFlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.leftFlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.leftFlowLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.leftFlowLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.leftFlowLayoutPanel.Name = "leftFlowLayoutPanel";
            this.leftFlowLayoutPanel.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.leftFlowLayoutPanel.Size = new System.Drawing.Size(104, 27);
            this.leftFlowLayoutPanel.TabIndex = 0;
            // 
            // rightFlowLayoutPanel
            // 
            this.rightFlowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rightFlowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.rightFlowLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.rightFlowLayoutPanel.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.rightFlowLayoutPanel.Name = "rightFlowLayoutPanel";
            this.rightFlowLayoutPanel.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.rightFlowLayoutPanel.Size = new System.Drawing.Size(133, 27);
            this.rightFlowLayoutPanel.TabIndex = 0;
            this.rightFlowLayoutPanel.TabStop = true;
            // 
            // varForm
            // 
            this.AcceptButton = this.saveExitButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.ClientSize = new System.Drawing.Size(242, 67);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "varForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Set Values";
            this.TopMost = true;
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public varForm()
        {
            InitializeComponent();
            Closing += new CancelEventHandler(formClosing);
        }

        /// <summary>
        /// Only the array reference is stored. The parameter is never reassigned, so the ref
        /// matters only in that both sides share the same array.
        /// </summary>
        public varForm(ref CVars[] cvars)
        {
            InitializeComponent();
            moVars = cvars;
            Closing += new CancelEventHandler(formClosing);

        }

        private void saveExitButton_Click(object sender, EventArgs e)
        {
            // Editors are matched to moVars by position i, then fetched by their sControlName key.
            // Values are written as strings: for example, a checked CheckBox gives "True" and a
            // NumericUpDown at 5 gives "5".
            Control.ControlCollection fPanelControls = rightFlowLayoutPanel.Controls;

            for (int i = 0; i < fPanelControls.Count; i++)
            {
                if (moVars[i] != null)
                {

                    if (moVars[i].sControl == "TextBox")
                    {
                        TextBox thisTxtBox = (TextBox)fPanelControls[moVars[i].sControlName];
                        moVars[i].sValue = thisTxtBox.Text;
                    }
                    else if (moVars[i].sControl == "ComboBox")
                    {
                        ComboBox thisComboBox = (ComboBox)fPanelControls[moVars[i].sControlName];  
                        moVars[i].sValue = thisComboBox.SelectedItem.ToString();
                    }
                    else if (moVars[i].sControl == "CheckBox")
                    {
                        CheckBox thisCheckBox = (CheckBox)fPanelControls[moVars[i].sControlName];
                        moVars[i].sValue = thisCheckBox.Checked ? "True" : "False";
                    }
                    else if (moVars[i].sControl == "NumericUpDown")
                    {
                        NumericUpDown thisNumUpDwn = (NumericUpDown)fPanelControls[moVars[i].sControlName];
                        moVars[i].sValue = thisNumUpDwn.Value.ToString();
                    }
                }
            }

            // Cleared before Close so that formClosing sees no pending edits and closes without
            // asking.
            bChanged = false;

            Close();
        }

        public bool isModified()
        {
            return bModified;
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // bChanged is left as it was, so formClosing still prompts if edits were made before
            // Cancel.
            bModified = false;
            Close();
        }

        /// <summary>
        /// Returns false when there are no entries or entry 0 is null, which is the state a
        /// discarded close leaves behind. Otherwise it returns bPromptOpen unchanged. The child
        /// counter is incremented even on the false paths.
        /// </summary>
        public override bool InitVariables(bool bPromptOpen)
        {
            int iHeight = Height;
            mainForm.miMdiKidCount++;

            bool bReturnVal = bPromptOpen;


            if (!(moVars != null && moVars.Length > 0))
            {
                return false;
            }
            if (moVars[0] == null)
            {
                return false;
            }

            // Each entry past the first adds 29 pixels, and fewer than three entries adds 5 more.
            // For example, 2 entries add 29 + 5 = 34, and 4 entries add 87.
            Height = iHeight + ((moVars.Length - 1) * 29) + (moVars.Length < 3 ? 5 : 0);

            SuspendLayout();

            Label thisLabel;
            TextBox thisTxtBox;
            ComboBox thisComboBox;
            CheckBox thisCheckBox;
            NumericUpDown thisNumUpDwn;
            CVars v;
            int i;
            for (i = 0; i < moVars.Length; i++)
            {
                v = moVars[i];
                thisLabel = BMDSControls.getLabel(v.sLabel);
                // Labels take tab indexes after every editor, so tabbing visits the editors first.
                thisLabel.TabIndex = moVars.Length + 2 + i;
                leftFlowLayoutPanel.Controls.Add(thisLabel);


                if (v.sControl == "TextBox")
                {
                    thisTxtBox = BMDSControls.getTextBox(v.sDefault, v.sControlName);
                    thisTxtBox.ModifiedChanged += new EventHandler(tbox_ModifiedChanged);
                    thisTxtBox.TabIndex = i + 2;
                    thisTxtBox.TabStop = true;
                    thisTxtBox.Visible = true;
                    thisTxtBox.Enabled = true;
                    rightFlowLayoutPanel.Controls.Add(thisTxtBox);
                }
                else if (v.sControl == "ComboBox")
                {
                    thisComboBox = BMDSControls.getComboBox(v.sDefault, v.sSelection, v.sControlName);
                    thisComboBox.SelectedIndexChanged += new EventHandler(cbobox_SelectedIndexChanged);
                    thisComboBox.TabIndex = i + 2;
                    thisComboBox.TabStop = true;
                    thisComboBox.Visible = true;
                    thisComboBox.Enabled = true;
                    rightFlowLayoutPanel.Controls.Add(thisComboBox);
                }
                else if (v.sControl == "CheckBox")
                {
                    // bool.Parse accepts "True" or "False" in any case, which matches what Save
                    // writes back.
                    thisCheckBox = BMDSControls.getCheckBox(bool.Parse(v.sDefault), v.sControlName);
                    thisCheckBox.CheckStateChanged += new EventHandler(chkbox_CheckStateChanged);
                    thisCheckBox.TabIndex = i + 2;
                    thisCheckBox.TabStop = true;
                    thisCheckBox.Visible = true;
                    thisCheckBox.Enabled = true;
                    rightFlowLayoutPanel.Controls.Add(thisCheckBox);
                }
                else if (v.sControl == "NumericUpDown")
                {
                    // sSelection holds "min:max". For example, "1:10" gives a range of 1 to 10,
                    // with sDefault parsed as the starting value.
                    string[] vals = v.sSelection.Split(':');
                    thisNumUpDwn = BMDSControls.getNumuricUpDown(
                        int.Parse(v.sDefault),
                        int.Parse(vals[0]),
                        int.Parse(vals[1]),
                        v.sControlName);
                    thisNumUpDwn.ValueChanged += new EventHandler(numUpDown_ValueChanged);
                    thisNumUpDwn.TabIndex = i + 2;
                    thisNumUpDwn.TabStop = true;
                    thisNumUpDwn.Visible = true;
                    thisNumUpDwn.Enabled = true;
                    rightFlowLayoutPanel.Controls.Add(thisNumUpDwn);
                }
            }

        
            ResumeLayout(false);
            PerformLayout();

            // Finds the lowest TabIndex below 100 among the editors, which is the first editor at
            // index 2. Each new lowest control takes focus, so the last one taken keeps it.
            int iTabVal = 100;
            foreach (Control crtl in rightFlowLayoutPanel.Controls)
            {
                if (crtl.TabIndex < iTabVal)
                {
                    iTabVal = crtl.TabIndex;
                    crtl.Focus();
                    crtl.Select();
                }
            }

            return bReturnVal;
        }

        /// <summary>
        /// This and the three handlers below only raise the flags. None of them record which
        /// control changed.
        /// </summary>
        private void numUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (!bModified)
            {
                bModified = true;
                bChanged = bModified;
            }
        }

        private void chkbox_CheckStateChanged(object sender, EventArgs e)
        {
            if (!bModified)
            {
                bModified = true;
                bChanged = bModified;
            }
        }

        private void cbobox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!bModified)
            {
                bModified = true;
                bChanged = bModified;
            }
        }

        private void tbox_ModifiedChanged(object sender, EventArgs e)
        {
            TextBox thisTextBox = (TextBox)sender;

            // ModifiedChanged also fires when Modified turns false, so only a true value counts as
            // an edit.
            if (thisTextBox.Modified)
            {
                if (!bModified)
                {
                    bModified = true;
                    bChanged = bModified;
                }
            }
        }

        /// <summary>
        /// Prompts only while bChanged is set. Closes made after Save, or with no edits, pass
        /// straight through.
        /// </summary>
        private void formClosing(object sender, CancelEventArgs e)
        {
            DialogResult answer = DialogResult.No;

            if (bChanged)
            {
                answer = MessageBox.Show(
                    "Changes were made.\n\n" +
                    "Do you want to save them?",
                    "Close",
                    MessageBoxButtons.YesNoCancel,
                    System.Windows.Forms.MessageBoxIcon.Question);

                if (answer == DialogResult.Yes)
                {
                    // Yes copies the editors into moVars, and setting bModified makes isModified
                    // report the saved edits.
                    saveExitButton_Click(sender, e);
                    bModified = true;
                    e.Cancel = false;
                }
                else if (answer == DialogResult.Cancel)
                {
                    // Keeps the form open, with the unsaved edits still counted.
                    bModified = true;
                    e.Cancel = true;
                }
                else
                {
                    if (moVars != null)
                    {
                        // On No, nulling entry 0 marks the shared array as discarded.
                        // InitVariables then returns false for it.
                        this.moVars[0] = null;
                    }
                    e.Cancel = false;
                }
            }
        }
    }
}
