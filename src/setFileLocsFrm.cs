/*
 * Lets the user pick a default directory for each of seven file kinds and stores the choices in
 * the application settings. On Load, each text box is filled from its settings value; each "..."
 * button opens a folder picker and, unless it is cancelled, replaces the matching box's text. Ok
 * copies every box back into Settings.Default and closes, while Cancel closes without writing, so
 * edits made in the form are dropped. Editing the data path also overwrites the output path box.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Windows.Forms;
using BMDS20.Properties;

#endregion

namespace BMDS20
{
    public partial class setFileLocsFrm : Form
    {

        # region Default new file region
        public setFileLocsFrm()
        {
            InitializeComponent();
        }
        # endregion Default new file region

        # region Default new file set region
        /// <summary>
        /// Writes all seven boxes to Settings.Default as they stand, including empty text, so a
        /// cleared box clears that setting.
        /// </summary>
        private void saveInfo()
        {
                Settings.Default.sSessionPath = this.tBoxSessionFiles.Text;
                Settings.Default.sOptionPath = this.tBoxOptionFiles.Text;
                Settings.Default.sDataPath = this.tBoxDataFiles.Text;
                Settings.Default.sOutputPath = this.tBoxOutputFiles.Text;
                Settings.Default.sTemporaryPath = this.tBoxTemporaryFiles.Text;
                Settings.Default.sPlotPath = this.tBoxPlotFiles.Text;
                Settings.Default.sTenPath = this.tBoxTenBerge.Text;
        }
        # endregion

        /// <summary>
        /// Runs when the form is first shown, so the boxes always start from the current settings
        /// rather than from earlier edits.
        /// </summary>
        private void setFileLocsFrm_Load(object sender, EventArgs e)
        {
            this.tBoxSessionFiles.Text = Settings.Default.sSessionPath;
            this.tBoxOptionFiles.Text = Settings.Default.sOptionPath;
            this.tBoxDataFiles.Text = Settings.Default.sDataPath;
            // Must come after the data path line: setting the data box fires
            // tBoxDataFiles_TextChanged, which copies the data path into the output box, and this
            // line then restores the stored output path.
            this.tBoxOutputFiles.Text = Settings.Default.sOutputPath;
            this.tBoxTemporaryFiles.Text = Settings.Default.sTemporaryPath;
            this.tBoxPlotFiles.Text = Settings.Default.sPlotPath;
            this.tBoxTenBerge.Text = Settings.Default.sTenPath;
        }

        /// <summary>
        /// Saves before closing, because the boxes are no longer read once the form is closed.
        /// </summary>
        private void saveBtn_Click(object sender, EventArgs e)
        {
            saveInfo();
            this.Close();
        }

        private void cancelBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Returns the chosen folder's full path, or "" when the dialog is closed without OK, so
        /// callers can tell a cancel apart from a selection.
        /// </summary>
        private string getFilesFolder(string sDesc)
        {
            FolderBrowserDialog folderDlg = new FolderBrowserDialog();
            folderDlg.Description = sDesc;
            // Starting at MyComputer lets the user browse every drive from the top of the tree.
            folderDlg.RootFolder = Environment.SpecialFolder.MyComputer;
            folderDlg.ShowNewFolderButton = true;
            string sFilePath = "";

            if (folderDlg.ShowDialog() == DialogResult.OK)
            {
                sFilePath = folderDlg.SelectedPath;
            }
            return sFilePath;
        }

        private void btnSessionFiles_Click(object sender, EventArgs e)
        {
            string sFilePath = getFilesFolder("Select directory for session files (as default).)");
            // Skips the update on cancel, so the box keeps its old path instead of being blanked.
            if (!string.IsNullOrEmpty(sFilePath))
                  this.tBoxSessionFiles.Text = sFilePath;
        }

        private void btnOptionFiles_Click(object sender, EventArgs e)
        {
            string sFilePath = getFilesFolder("Select directory for option files (as default).)");
            if (!string.IsNullOrEmpty(sFilePath))
                  this.tBoxOptionFiles.Text = sFilePath;
        }

        private void btnDataFiles_Click(object sender, EventArgs e)
        {
            string sFilePath = getFilesFolder("Select directory for data files (as default).)");
            if (!string.IsNullOrEmpty(sFilePath))
                  this.tBoxDataFiles.Text = sFilePath;
        }

        private void btnOutputFiles_Click(object sender, EventArgs e)
        {
            string sFilePath = getFilesFolder("Select directory for output files (as default).)");
            if (!string.IsNullOrEmpty(sFilePath))
                this.tBoxOutputFiles.Text = sFilePath;
        }

        private void btnTemporaryFiles_Click(object sender, EventArgs e)
        {
            string sFilePath = getFilesFolder("Select directory for temporary files (as default).)");
            if (!string.IsNullOrEmpty(sFilePath))
                this.tBoxTemporaryFiles.Text = sFilePath;
        }

        private void btnPlotFiles_Click(object sender, EventArgs e)
        {
            string sFilePath = getFilesFolder("Select directory for plot files (as default).)");
            if (!string.IsNullOrEmpty(sFilePath))
                this.tBoxPlotFiles.Text = sFilePath;

        }

        private void btnTenBerge_Click(object sender, EventArgs e)
        {
            string sFilePath = getFilesFolder("Select directory for tenBerge files (as default).)");
            if (!string.IsNullOrEmpty(sFilePath))
                this.tBoxTenBerge.Text = sFilePath;
        }

        private void tBoxDataFiles_TextChanged(object sender, EventArgs e)
        {
            // Mirrors every change, typed or browsed, into the output box; for example, choosing a
            // data folder replaces whatever output folder was there before.
            this.tBoxOutputFiles.Text = ((TextBox)sender).Text;
        }
    }
}
