/*
 * Shows a model's results in two tabs. The constructor only stores the graph, output and plot file
 * paths, and InitVariables must then be called to fill the tabs it is asked for. A missing file
 * leaves its tab blank without a message, while a graph file that can't be read as an image shows
 * an error naming the plot file.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace BMDS20
{
    /// <summary>
    /// A model's result window: an Output tab with the .out text and a Graph tab with the EMF
    /// graph that the plotter made.
    /// </summary>
    public class graphOutForm : BMDS.BMDSForm
    {
        private TabControl tabControl1;
        private TabPage outputPage;
        private TabPage graphPage;
        private TextBox outTextBox;
        private PictureBox graphPictureBox;
        private string msGraphFile;
        private string msOutFile;
        private string msPltFile;

        public graphOutForm(string sGraphFile, string sOutFile, string sPltFile)
        {
            msGraphFile = sGraphFile;
            msOutFile = sOutFile;
            msPltFile = sPltFile;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            tabControl1 = new TabControl();
            outputPage = new TabPage("Output");
            graphPage = new TabPage("Graph");
            outTextBox = TextIOForm.readOnlyTextBox("outTextBox");
            graphPictureBox = new PictureBox();
            graphPictureBox.Name = "graphPictureBox";
            graphPictureBox.Dock = DockStyle.Fill;
            graphPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
            graphPictureBox.BackColor = Color.White;
            outputPage.Controls.Add(outTextBox);
            graphPage.Controls.Add(graphPictureBox);
            tabControl1.TabPages.Add(outputPage);
            tabControl1.TabPages.Add(graphPage);
            tabControl1.Dock = DockStyle.Fill;
            ClientSize = new Size(760, 560);
            Controls.Add(tabControl1);
            Name = "graphOutForm";
        }

        /// <summary>
        /// Loads the Output tab from the .out file and the Graph tab from the EMF file; the flags
        /// select the tabs. False when no requested tab could be loaded.
        /// </summary>
        public bool InitVariables(bool bOutput, bool bGraph)
        {
            bool bLoaded = false;
            if (bOutput && File.Exists(msOutFile))
            {
                outTextBox.Text = File.ReadAllText(msOutFile).Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
                outTextBox.Select(0, 0);
                bLoaded = true;
            }
            if (bGraph && File.Exists(msGraphFile))
            {
                try
                {
                    using (FileStream fs = File.OpenRead(msGraphFile))
                    {
                        // Image.FromStream needs its stream open for the image's life, so the
                        // image is copied into a Bitmap that outlives the using block.
                        graphPictureBox.Image = new Bitmap(Image.FromStream(fs));
                    }
                    // When both tabs load, the Graph tab is the one shown first.
                    tabControl1.SelectedTab = graphPage;
                    bLoaded = true;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format("Plt file {0} generated an invalid image file.\n{1}", msPltFile, ex.Message),
                        "Graph", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            // One loaded tab is enough: with both tabs requested and only the output found, the
            // window still counts as initialized.
            bInitialized = bLoaded;
            return bLoaded;
        }
    }
}
