/*
 * Records option values as key-to-text maps and gives every options form a shared base that holds
 * the run parameters, the maps from option keys to their controls, and the reference assignments
 * colAss and varAss. chk4ColumnChanges compares each control's current text with those reference
 * values, collecting column changes and other-variable changes separately. Right after a save it
 * asks the user whether to push them to the session's other option files. When the user agrees, it
 * applies each set through CchgColAssignment and lists any option files that could not be changed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using BMDS20;
using System.Text;
using sbsCbo;

namespace BMDS20
{
    /// <summary>
    /// class used to define column assignments user made for options; class also keeps track of variables 
    /// </summary>
    public class CcolAssignment
    {
        /// <summary>
        /// Holds one text value per key; the first value added for a key is the one kept.
        /// </summary>
        Dictionary<String, String> colAssValue = new Dictionary<string, string>();

        /// <summary>
        /// default constructor
        /// </summary>
        public CcolAssignment()
        { 
        }
        /// <summary>
        /// A later add for a key already present is ignored without notice, so values cannot be
        /// overwritten here.
        /// </summary>
        public void addColAss(String sKey, String sValue)
        {
            if (!colAssValue.ContainsKey(sKey))
            {
                colAssValue.Add(sKey, sValue);
            }
        }

        /// <summary>
        /// Returns an empty string for an unknown key, so an empty control and a missing assignment
        /// compare equal in chk4ColumnChanges.
        /// </summary>
        public String getColAss(String sKey)
        {
            if  (colAssValue.ContainsKey(sKey)) { return colAssValue[sKey] ;}
            return "";
        }
        public Int32 getCount()
        {
            return colAssValue.Count;
        }
        /// <summary>
        /// Returns the dictionary's own key collection rather than a copy, so adding while a caller
        /// enumerates it throws.
        /// </summary>
        public Dictionary<string,string>.KeyCollection getKeys()
        {
            return colAssValue.Keys;
        }
    }

    /// <summary>
    /// Base form used by all the different options forms to implement common functionality.
    /// </summary>
    public class optionBaseFrm : BMDS.BMDSForm
    {
        /// <summary>
        /// Supplies the data file, last action, model group, model name and option file; the
        /// DataFile and LastAct getters fall back when it is null, but their setters need it to be
        /// set.
        /// </summary>
        protected CRunParams runParms;
        protected Int32 nErrNo = 0;
        protected Int32 nDoseGroups = 0;
        protected CRemember mItsMe;
        protected BackgroundWorker backgroundWorker1;
        public CBMDSModel moModel = null;
        public mainForm mParentForm;

        private List<CsessionItem> sessionItems;
        /// <summary>
        /// Reference column assignments that chk4ColumnChanges compares the column controls in
        /// aColCtrl against.
        /// </summary>
        public CcolAssignment colAss;
        /// <summary>
        /// Reference values for the non-column controls in aOtherCtrl; check boxes are held as "1"
        /// or "0".
        /// </summary>
        public CcolAssignment varAss;
        private System.ComponentModel.IContainer components;
        protected String msSsnCaption = "";
        protected String msSettingFile = "";
        /// <summary>
        /// Column controls keyed by option key; each control's AccessibleDescription is the label
        /// shown in the apply-changes prompt.
        /// </summary>
        public Dictionary<String, Control> aColCtrl = new Dictionary<String, Control>();
        /// <summary>
        /// Other option controls keyed by option key, read as check box, combo box or text box when
        /// looking for changes.
        /// </summary>
        public Dictionary<String, Control> aOtherCtrl = new Dictionary<String, Control>();


        public List<CsessionItem> SessionItems
        {
            get { return sessionItems; }
            set { sessionItems = value; }
        }

        /// <summary>
        /// default constructor
        /// </summary>
        public optionBaseFrm(): base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// stores or returns the setting file name
        /// </summary>
        public String SettingFile
        {
            get {return  msSettingFile ;}
            set {msSettingFile = value ;}
        }


        /// <summary>
        /// Available in all models, property that returns the selected input file
        /// </summary>
        public String DataFile
        {
            get
            {
                if (runParms != null)
                {
                    return runParms.DaxFile;
                }
                else
                {
                    // An empty string stands for no selected file when no run parameters are
                    // loaded.
                    return "";
                }
            }
            set { runParms.DaxFile = value; }
        }

        /// <summary>
        /// stores or returns variable that shows  what is the last operation done by user
        /// </summary>
        public eLastAct LastAct
        {
            get {
                // With no run parameters the last action reads as none, so chk4ColumnChanges never
                // reaches its save prompt.
                if (runParms == null) { return eLastAct.none; }
                return runParms.DoneWhat; 
            }
            set { runParms.DoneWhat = value; }
        }

        /// <summary>
        /// Function called to find out what columns that were changed and if wish to apply changes
        /// to other options files
        /// </summary>
        protected void chk4ColumnChanges()
        {
            // If no session items do not bother checking to see if changes, 
            // since means option file not used
            if (SessionItems == null || SessionItems.Count == 0 ) { return; }

            // Either assignment set may be null here. colAss is made whenever there are column
            // controls, and varAss is read only when it was made.
            if (colAss != null || varAss != null)
            {
                // Collects each column control whose text now differs from its reference
                // assignment, keyed by option key.
                CcolAssignment colAssModified = new CcolAssignment();
            
                // did user make any change to column assignment
                foreach (String sValue in aColCtrl.Keys)
                {
                    // For example, if colAss maps "DOSE" to "Dose" and that control now shows
                    // "Conc", the entry "DOSE" with "Conc" is recorded.
                    if (aColCtrl[sValue].Text != colAss.getColAss(sValue) )
                        colAssModified.addColAss(sValue, aColCtrl[sValue].Text); ;
                }
                // Reused in turn as scratch space for one control's value, then for the list of
                // changed names, then for the list of failed files, so each use clears it first.
                StringBuilder sColChanged = new StringBuilder();
                // check other variables to see if any are modified too
                CcolAssignment otherVarModified = new CcolAssignment();
                // Only keys present both in varAss and in aOtherCtrl are checked; a control of any
                // other type yields an empty string.
                if (varAss != null)
                foreach(String sKey in varAss.getKeys() )
                {
                    if (aOtherCtrl.ContainsKey(sKey))
                    {
                        
                        sColChanged.Clear();
                        // Encodes a check box as "1" or "0", the same encoding optsChkBox writes
                        // into the option variables.
                        if (aOtherCtrl[sKey] is CheckBox) { sColChanged.Append(((CheckBox)(aOtherCtrl[sKey])).Checked ? "1":"0") ;}
                        else if (aOtherCtrl[sKey] is ComboBox) { sColChanged.Append( ((ComboBox)(aOtherCtrl[sKey] )).Text); }
                        else if (aOtherCtrl[sKey] is TextBox) { sColChanged.Append(((TextBox)(aOtherCtrl[sKey])).Text); }
                        if (sColChanged.ToString() != varAss.getColAss(sKey))
                        {
                            otherVarModified.addColAss(sKey, sColChanged.ToString());
                        }
                    }
                }
                // The prompt appears only when the last action was a save; otherwise the detected
                // changes are dropped.
                if (LastAct == eLastAct.saved)
                {
                    // Both sets were created above, so only their counts decide whether anything
                    // changed.
                    if ((colAssModified != null && colAssModified.getCount() > 0) ||
                            (otherVarModified != null && otherVarModified.getCount() > 0))
                    {
                        sColChanged.Clear();
                        if (colAssModified != null && colAssModified.getCount() > 0)
                        {
                            foreach (String sValue in colAssModified.getKeys())
                            {
                                if (aColCtrl.ContainsKey(sValue))
                                {
                                    if (sColChanged.Length > 0) { sColChanged.Append(", "); }
                                    // Builds a readable list from the controls' descriptions, for
                                    // example "Dose, Mean" followed once by " column".
                                    sColChanged.Append(aColCtrl[sValue].AccessibleDescription);
                                }
                            }
                        }
                        if (sColChanged.Length > 0) { sColChanged.Append(" column");}
                        
                        if (otherVarModified != null && otherVarModified.getCount() > 0)
                        {
                            foreach (String sValue in otherVarModified.getKeys())
                            {
                                if (aOtherCtrl.ContainsKey(sValue))
                                {
                                    if (sColChanged.Length > 0) { sColChanged.Append(", "); }
                                    // For a continuous model the BMR entry is shown as BMRF
                                    // instead of its control description.
                                    if (sValue == "BMR" && moModel.GroupName.Contains("Continuous"))
                                    {
                                        sColChanged.Append("BMRF");
                                    }
                                    else
                                    {
                                        sColChanged.Append(aOtherCtrl[sValue].AccessibleDescription);
                                    }
                                }
                            }
                        }

                        if (MessageBox.Show(string.Format("Do you wish to apply the modified value(s) for\n{0} to the other option files within this session?\n" + 
                            "(Note: any other changes will not be applied to the other option files.)\n\n" + 
                            "Warning: changing these option files may affect the way that other sessions and data files work.",
                            sColChanged.ToString()), "Warning: Changes Affecting Option Files", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                        {
                            // Describes the current model, data file and option file; it is passed
                            // with the session list to each CchgColAssignment.
                            CsessionItem ssnItem = new CsessionItem(runParms.ModelGroup, runParms.ModelName, runParms.DaxFile, runParms.OptionFile);
                            CchgColAssignment colAssChanges = new CchgColAssignment(colAssModified, SessionItems, ssnItem);
                            // The last action is set before the changes are applied, so it stays
                            // savedChgCol even if some files fail.
                            LastAct = eLastAct.savedChgCol;
                            List<String> badFile = null;
                            if (colAssModified.getCount() > 0)
                            {
                                // Returns the option files that could not be changed, listed one
                                // per line in the error message.
                                badFile = colAssChanges.implementChanges2OptionFiles();
                                if (badFile.Count > 0)
                                {
                                    sColChanged.Clear();
                                    for (Int32 i = 0; i < badFile.Count; i++)
                                    {
                                        sColChanged.Append(badFile[i] + "\n");
                                    }
                                    MessageBox.Show(string.Format("Unable to make changes to the following option file(s):\n {0}", sColChanged.ToString()),
                                        "Error: Making changes to option files", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                
                            }
                            if (otherVarModified.getCount() > 0)
                            {
                                // Other variables go through a separate pass with their own
                                // failure message, so a column failure does not stop them.
                                CchgColAssignment chgVar = new CchgColAssignment(otherVarModified, SessionItems, ssnItem);
                                badFile = chgVar.implementChanges2OptionFiles();
                                if (badFile.Count > 0)
                                {
                                    sColChanged.Clear();
                                    for (Int32 i = 0; i < badFile.Count; i++)
                                    {
                                        sColChanged.Append(badFile[i] + "\n");
                                    }
                                    MessageBox.Show(string.Format("Unable to make changes to the following option file(s):\n {0}", sColChanged.ToString()),
                                        "Error: Making changes to option files", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases designer components only on explicit disposal, then lets the base form
            // clean up.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // ***********************************************************
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();  

            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.BackColor = System.Drawing.Color.DarkBlue;
            this.ClientSize = new Size(689, 258);
            this.Name = "optionBaseFrm";
            this.Text = "Option";

            this.ResumeLayout(false); 

        }
        #endregion
    }
}
