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

        /// <summary>
        /// A read-only text box in a fixed-width font that fills its window: the program's text
        /// windows show their text in one.
        /// </summary>
        internal static TextBox readOnlyTextBox(string sName)
        {
            TextBox textBox = new TextBox();
            textBox.Multiline = true;
            textBox.ReadOnly = true;
            textBox.ScrollBars = ScrollBars.Both;
            textBox.WordWrap = false;
            textBox.BackColor = SystemColors.Window;
            textBox.Font = new Font(FontFamily.GenericMonospace, 9F);
            textBox.Dock = DockStyle.Fill;
            textBox.Name = sName;
            return textBox;
        }

        private void InitializeComponent()
        {
            textBox1 = readOnlyTextBox("textBox1");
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
