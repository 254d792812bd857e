using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;

using BMDS;

namespace BMDS20
{
    /// <summary>
    /// Form to configure a few items relating to the output report.
    /// Summary report -- on/off
    /// Report grouping -- End Points or Data File
    /// </summary>
    public partial class AppConfig : BMDSForm
    {
        #region Data Fields

        /// <summary>
        /// Data changed variable
        /// </summary>
        private bool bChanged;
        #endregion // Data Fields

        #region Constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        public AppConfig()
        {
            // The designer code runs first and attaches the TextChanged and CheckedChanged
            // handlers, so any later change to control text from code raises them.
            InitializeComponent(); // load in .Designer.cs

            bChanged = false;

            // set controls to saved values
            summaryReportChkBox.Checked = Properties.Settings.Default.bSummaryReportToolStripMenuItemChecked;
            nDefRowsTxtBox.Text = Convert.ToString( Properties.Settings.Default.nDefRows );
            nDefColsTxtBox.Text = Convert.ToString( Properties.Settings.Default.nDefCols );
            groupingCboBox.Text = Properties.Settings.Default.sReportGrouping;

            CMiscellaneous.setFolderDirs2Default();

            // This handler runs on every close. Save and Cancel clear bChanged before calling
            // Close, so the prompt appears only when the window is closed some other way, such as
            // the title bar.
            this.FormClosing += new FormClosingEventHandler(AppConfig_FrmClosing);

        }

        private void AppConfig_FrmClosing(object sender, FormClosingEventArgs e)
        {
            // bChanged is set by any edit since the form opened, even an edit that puts back the
            // original value.
            if ( bChanged )
            {
                // Button2 makes No the default, so pressing Enter closes without saving. The close
                // is never cancelled from here.
                DialogResult dr = System.Windows.Forms.MessageBox.Show("Data has changed.\nDo you want to save changes?"
                , "Save?"
                , System.Windows.Forms.MessageBoxButtons.YesNo
                , System.Windows.Forms.MessageBoxIcon.Question
                , System.Windows.Forms.MessageBoxDefaultButton.Button2);

                if ( dr == System.Windows.Forms.DialogResult.Yes )
                {
                    saveInfo();
                }
            }
        }
        #endregion // Constructors

        #region Methods


        /// <summary>
        /// Save the information if different
        /// </summary>
        private void saveInfo()
        {
            // Cleared before the values are written so that the Close that follows does not ask
            // again.
            bChanged = false;
            Properties.Settings.Default.bSummaryReportToolStripMenuItemChecked = summaryReportChkBox.Checked;
            // Convert.ToUInt16 throws on text that is not a number or is outside 0 to 65535.
            // MaxLength 4 on the box keeps the digits at 9999 or less.
            Properties.Settings.Default.nDefRows = Convert.ToUInt16( nDefRowsTxtBox.Text );
            Properties.Settings.Default.nDefCols = Convert.ToUInt16( nDefColsTxtBox.Text );
            Properties.Settings.Default.sReportGrouping = groupingCboBox.Text;
        }

        /// <summary>
        /// Save button onClick method
        /// </summary>
        /// <param name="sender">source</param>
        /// <param name="e">arguments</param>
        private void saveBtn_Click(object sender, EventArgs e)
        {
            // Do something when Save is clicked
            saveInfo();
            // Close raises FormClosing, which finds bChanged already false.
            this.Close();
        }

        /// <summary>
        /// Cancel button onClick method
        /// </summary>
        /// <param name="sender">source</param>
        /// <param name="e">arguments</param>
        private void cancelBtn_Click(object sender, EventArgs e)
        {
            // Do something when User Cancels Edit
            bChanged = false;
            this.Close();
        }

        /// <summary>
        /// These four handlers are wired in the designer. Each one only marks the form as changed.
        /// </summary>
        private void summryChanged(object sender, EventArgs e)
        {
            bChanged = true;
        }

        private void groupChanged(object sender, EventArgs e)
        {
            bChanged = true;
        }

        private void rowsChanged(object sender, EventArgs e)
        {
            bChanged = true;
        }

        private void colsChanged(object sender, EventArgs e)
        {
            bChanged = true;
        }

        /// <summary>
        /// Check for validity of data row and columns
        /// </summary>
        /// <param name="sender">object calling this method</param>
        /// <param name="e">cancel type</param>
        private void TxtBox_Validating(object sender, CancelEventArgs e)
        {
            // One handler serves both the rows box and the columns box. The control name selects
            // the message.
            if (sender is TextBox)
            {
                Int32 nNum = 0;
                bool bOK = false;
                StringBuilder sb = new StringBuilder();
                TextBox tbox = (TextBox)sender;

                if (tbox.Name.Contains("nDefRowsTxtBox"))
                {
                    sb.Append("Number of rows should be a number greater than zero.");
                }
                else if (tbox.Name.Contains("nDefColsTxtBox"))
                {
                    sb.Append("Number of columns should be a number greater than zero.");
                }

                if (tbox.Name.Contains("nDefRowsTxtBox") || tbox.Name.Contains("nDefColsTxtBox"))
                {
                    // Int32.TryParse accepts surrounding whitespace and a leading sign. So "0" and
                    // "-5" parse, and the nNum check below rejects them.
                    bOK = (tbox.Text != null && !String.IsNullOrEmpty(tbox.Text)) ? Int32.TryParse(tbox.Text, out nNum) : false;
                    if (!bOK || nNum <= 0)
                    {
                        System.Windows.Forms.MessageBox.Show(sb.ToString(), "Invalid Entry"
                            , System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                        // Cancelling keeps focus in the box until it holds a positive integer.
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the chosen path, or an empty string when the dialog is dismissed without OK.
        /// </summary>
        private string getFilesFolder(string sDesc)
        {
            FolderBrowserDialog dlgFolder = new FolderBrowserDialog();
            dlgFolder.Description = sDesc;
            // Browsing starts at My Computer, so every drive can be reached.
            dlgFolder.RootFolder = Environment.SpecialFolder.MyComputer;
            dlgFolder.ShowNewFolderButton = true;

            string sFolder = "";

            if (dlgFolder.ShowDialog() == DialogResult.OK)
            {
                sFolder = dlgFolder.SelectedPath;
            }

            return sFolder;
        }


        #region Event Handlers
        private void btnSessionFiles_Click(object sender, EventArgs e)
        {
            getFilesFolder("Select directory for session files (as default).)");
        }

        /// <summary>
        /// Shows a folder browser dialog to allow user to select the folder for 
        /// Options File storage.
        /// </summary>
        /// <param name="sender">source</param>
        /// <param name="e">arguments</param>
        private void btnOptionFiles_Click(object sender, EventArgs e)
        {
            getFilesFolder("Select directory for option files (as default).)");
        }

        /// <summary>
        /// Shows a folder browser dialog to allow user to select the folder for 
        /// Data File storage.
        /// </summary>
        /// <param name="sender">source</param>
        /// <param name="e">arguments</param>
        private void btnDataFiles_Click(object sender, EventArgs e)
        {
            getFilesFolder("Select directory for data files (as default).)");
        }

        /// <summary>
        /// Shows a folder browser dialog to allow user to select the folder for 
        /// Output files.
        /// </summary>
        /// <param name="sender">source</param>
        /// <param name="e">arguments</param>
        private void btnOutputFiles_Click(object sender, EventArgs e)
        {
            getFilesFolder("Select directory for output files (as default).)");
        }

        /// <summary>
        /// Shows a folder browser dialog to allow user to select the folder for 
        /// temporary files storage.
        /// </summary>
        /// <param name="sender">source</param>
        /// <param name="e">arguments</param>
        private void btnTemporaryFiles_Click(object sender, EventArgs e)
        {
            getFilesFolder("Select directory for temporary files (as default).)");
        }

        private void tBoxDataFiles_TextChanged(object sender, EventArgs e)
        {
            
        }
        #endregion // Event Handlers

        #endregion // Methods
    }
}
