/*
 * A user control that shows an image file under a short label and reports the result in the main
 * window's status bar. Its context menu copies the image to the clipboard as an enhanced metafile.
 * InitVariables must run after the control is placed on a BMDSForm whose MDI parent is a mainForm,
 * because it casts both to reach the status label.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.IO;
using BMDS;

namespace BMDS20
{
	public partial class labelPicBoxCtrl : UserControl
	{
		/// <summary>
		/// Holds the image path with forward slashes, set by InitVariables and later read by the
		/// copy command.
		/// </summary>
		public string msPicFile;

		public labelPicBoxCtrl()
		{
			InitializeComponent();
		}

		public bool InitVariables(string sPicFile, string sLabel, string sPltFile, bool bNoErrorPrompt)
		{
			bool theFlag = true;
			string message = "";
			BMDSForm oForm = (BMDSForm)this.Parent;
			mainForm mForm = (mainForm)oForm.MdiParent;
			ToolStripStatusLabel tsLabel = (ToolStripStatusLabel)mForm.statusStrip1.Items["leftToolStripStatusLabel"];
			// The status text turns red while loading. It returns to black on success or after a
			// prompted failure. When bNoErrorPrompt is true, a failure leaves it red.
			tsLabel.ForeColor = Color.Red;

			try
			{
				msPicFile = new string(sPicFile.Replace('\\', '/').ToCharArray());
				label1.Text = new string(sLabel.ToCharArray());
				FileInfo fInfo = new FileInfo(msPicFile);

				if (File.Exists(msPicFile))
				{
					// Setting WaitOnLoad before LoadAsync makes the load synchronous, so load
					// errors are raised inside this try block.
					this.pictureBox1.WaitOnLoad = true;
					this.pictureBox1.LoadAsync(msPicFile);
					this.pictureBox1.WaitOnLoad = false;
				}
				else
				{
					// A missing file returns false without any message box, even when prompts are
					// allowed.
					tsLabel.Text = "Drawing image aborted...image file does not exist!";
					return false;
				}
			}
			catch (OutOfMemoryException oex)
			{
				if (!bNoErrorPrompt)
				{
					// An invalid image surfaces as OutOfMemoryException, and the user may open the
					// source plt file in a text window.
					message = string.Format("Plt file {0} generated an invalid image file.", sPltFile) + "\n\nDo you want to display the erroneous plt file?";
					if (MessageBox.Show(message, oex.Message, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						TextIOForm tForm = new TextIOForm(sPltFile);
						tForm.MdiParent = mForm;
						if (tForm.InitVariables(false))
						{
							tForm.Show();
						}
					}
					tsLabel.Text = "Drawing image aborted...invalid image file format or file does not exist!";
					tsLabel.ForeColor = Color.Black;
				}
				return false;
			}
			catch (Exception ex)
			{
				if (!bNoErrorPrompt)
				{
					MessageBox.Show(ex.Message, ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
					tsLabel.Text = "Drawing image aborted...invalid image file format or file does not exist!";
					tsLabel.ForeColor = Color.Black;
				}
				return false;
			}

			tsLabel.ForeColor = Color.Black;
			tsLabel.Text = "Image file successfully drawn!";

			return theFlag;
		}

		private void copyToClipboardToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The stored path is opened as a metafile, so copying works only after InitVariables
			// has set msPicFile to a metafile.
			Metafile mf = new Metafile(msPicFile);
			ClipboardMetafileHelper.PutEnhMetafileOnClipboard(this.Handle, mf);
		}
	}
}
