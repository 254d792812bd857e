using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace BMDS20
{
    /// <summary>
    /// Read-only text window for a model's .out, its (d) input file, a .plt or an R data file, or
    /// for the error log of a run.
    /// </summary>
    public class TextIOForm : BMDS.BMDSForm
    {
        private TextBox textBox1;
        private string msFile = "";

        public TextIOForm(string sFile)
        {
            InitializeComponent();
            msFile = sFile;
            Text = sFile;
        }

        /// <summary>
        /// Shows the text of a run's error log; callers show this window without InitVariables.
        /// </summary>
        public TextIOForm(ErrorLogStringWriter errLog)
        {
            InitializeComponent();
            Text = "Warning/Error Log";
            textBox1.Text = errLog.StrWriter.ToString().Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
            bInitialized = true;
        }

        private void InitializeComponent()
        {
            textBox1 = new TextBox();
            textBox1.Multiline = true;
            textBox1.ReadOnly = true;
            textBox1.ScrollBars = ScrollBars.Both;
            textBox1.WordWrap = false;
            textBox1.BackColor = SystemColors.Window;
            textBox1.Font = new Font(FontFamily.GenericMonospace, 9F);
            textBox1.Dock = DockStyle.Fill;
            textBox1.Name = "textBox1";
            ClientSize = new Size(700, 500);
            Controls.Add(textBox1);
            Name = "TextIOForm";
        }

        /// <summary>
        /// Loads the file; false when it can't be read, and the window should not be shown.
        /// </summary>
        public override bool InitVariables(bool bOpen)
        {
            try
            {
                string sText = File.ReadAllText(msFile);
                textBox1.Text = sText.Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
                textBox1.Select(0, 0);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Display File", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            bInitialized = true;
            return true;
        }
    }
}
