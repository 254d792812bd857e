/*
 * Shows a small borderless progress bar that stays on top and is centred on the screen. A caller
 * creates it, optionally choosing a bar style, and shows it through an InitVariables overload. It
 * then advances the bar with doStep and finally hides it with stopIt or closes it with closeIt. A
 * Marquee bar animates by itself, so it keeps its designer colours and stepping is skipped.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BMDS20
{
    public class pBarForm : Form
    {
        private IContainer components;
        private Panel panel1;
        private ProgressBar progressBar1;

        public pBarForm()
        {
            InitializeComponent();
        }

        public pBarForm(ProgressBarStyle pBarStyle)
        {
            InitializeComponent();
            progressBar1.Style = pBarStyle;
        }

        /// <summary>
        /// 初始化变量
        /// </summary>
        public void InitVariables()
        {
            if (progressBar1.Style != ProgressBarStyle.Marquee)
            {
                progressBar1.ForeColor = Color.DarkBlue;
                panel1.BorderStyle = BorderStyle.FixedSingle;
            }
            progressBar1.Visible = true;
            Visible = true;
            Show();
        }
        /// <summary>
        /// 初始化变量
        /// </summary>
        public void InitVariables(int nstep, int nvalue, int nmini, int nmaxi)
        {
            if (progressBar1.Style != ProgressBarStyle.Marquee)
            {
                progressBar1.ForeColor = Color.DarkBlue;
                panel1.BorderStyle = BorderStyle.FixedSingle;
            }
            progressBar1.Visible = true;
            // Value is set after Minimum and Maximum, so nvalue is checked against the new range.
            progressBar1.Step = nstep;
            progressBar1.Minimum = nmini;
            progressBar1.Maximum = nmaxi;
            // For example, nstep 1, nmini 0, nmaxi 10 and nvalue 0 take ten doStep calls to fill
            // the bar. A value outside 0..10 throws.
            progressBar1.Value = nvalue;
            Visible = true;
            Show();
        }

        public void doStep()
        {
            if (progressBar1.Style != ProgressBarStyle.Marquee)
            {
                // PerformStep adds Step to Value and stops at Maximum instead of going past it.
                progressBar1.PerformStep();
            }
        }

        public void stopIt()
        {
            progressBar1.Visible = false;
            Visible = false;
        }

        public void closeIt()
        {
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            panel1 = new Panel();
            progressBar1 = new ProgressBar();
            panel1.SuspendLayout();
            SuspendLayout();
            panel1.BackColor = Color.Transparent;
            panel1.Controls.Add(progressBar1);
            panel1.Dock = DockStyle.Fill;
            panel1.ForeColor = Color.Yellow;
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(500, 30);
            panel1.TabIndex = 0;
            panel1.UseWaitCursor = true;
            progressBar1.BackColor = SystemColors.AppWorkspace;
            progressBar1.Dock = DockStyle.Fill;
            progressBar1.ForeColor = SystemColors.GradientActiveCaption;
            progressBar1.Location = new Point(0, 0);
            progressBar1.Name = "progressBar1";
            progressBar1.Size = new Size(500, 30);
            progressBar1.Step = 1;
            progressBar1.TabIndex = 0;
            progressBar1.UseWaitCursor = true;
            AutoScaleMode = AutoScaleMode.None;
            BackColor = SystemColors.AppWorkspace;
            ClientSize = new Size(500, 30);
            ControlBox = false;
            Controls.Add(panel1);
            ForeColor = SystemColors.Desktop;
            FormBorderStyle = FormBorderStyle.None;
            Name = "pBarForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "pBarForm";
            TopMost = true;
            TransparencyKey = Color.White;
            UseWaitCursor = true;
            panel1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
