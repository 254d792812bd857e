/*
 * Child window that shows one or more plot images, each in a labelPicBoxCtrl built from one row of
 * a string table whose second column is the image file path. Several rows go into a scrolling flow
 * panel and a single row fills the window. InitVariables raises the main form's child counter and
 * FormClosing lowers it. FormClosed disposes every picture control, its image and the panels.
 */
using System;
using System.Windows.Forms;
using System.IO;
using BMDS20;

namespace BMDS20
{
    public class sumryGraphForm : BMDS.BMDSForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;

        public sumryGraphForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Uses the session name as the window caption.
        /// </summary>
        public sumryGraphForm(String sSession) 
        {
            InitializeComponent();
            Text = sSession;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(sumryGraphForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(8);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(2);
            this.panel1.Size = new System.Drawing.Size(870, 268);
            this.panel1.TabIndex = 0;
            // 
            // sumryGraphForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.ClientSize = new System.Drawing.Size(870, 268);
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "sumryGraphForm";
            this.Text = "sumryGraphForm";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.sumryGraphForm_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.sumryGraphForm_FormClosing);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Returns false after showing the exception message; otherwise true, even when no picture
        /// control was added.
        /// </summary>
        public Boolean InitVariables(String[,] asLabelPicNames)
        {
            Boolean bStatus = true;
            // Counted before any work, so a failed setup still raises the counter, which
            // FormClosing lowers again.
            mainForm.miMdiKidCount++;
            Int32 iPicWidth = 0, iPicHeight = 0;
            try
            {
                SuspendLayout();
                Int32 iEndr = asLabelPicNames.GetLength(0);
                // This first control is used only to read the default picture size for sizing the
                // window.
                labelPicBoxCtrl sumryPicCtrl = new labelPicBoxCtrl();
                iPicWidth = sumryPicCtrl.Width;
                iPicHeight = sumryPicCtrl.Height;
                
                // With two or more rows, each row whose file exists gets a control in a scrolling
                // flow panel; rows with missing files are skipped.
                if (iEndr > 1)
                {
                    // display graphs flow layouts
                    this.flowLayoutPanel1 = new FlowLayoutPanel();
                    flowLayoutPanel1.AutoScroll = true;
                    flowLayoutPanel1.BorderStyle = BorderStyle.Fixed3D;
                    flowLayoutPanel1.Dock = DockStyle.Fill;
                    flowLayoutPanel1.Location = new System.Drawing.Point(2, 2);
                    flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
                    flowLayoutPanel1.Name = "flowLayoutPanel1";
                    flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(3);
                    flowLayoutPanel1.Size = new System.Drawing.Size(866, 264);
                    flowLayoutPanel1.TabIndex = 1;

                    for (Int32 i = 0; i < iEndr; i++)
                    {
                        if (File.Exists(asLabelPicNames[i, 1]))
                        {
                            sumryPicCtrl = new labelPicBoxCtrl();
                            sumryPicCtrl.Parent = this;
                            if (sumryPicCtrl.InitVariables(asLabelPicNames[i, 1], asLabelPicNames[i, 0], asLabelPicNames[i, 2], false))
                            {
                                flowLayoutPanel1.Controls.Add((Control)sumryPicCtrl);
                            }
                        }
                    }

                    panel1.Controls.Add((Control)flowLayoutPanel1);
                    // Width is 2.45 picture widths, so a 400-pixel picture gives 980; height
                    // changes only for three or more rows, to 2.5 picture heights.
                    Width = (Int32)(iPicWidth * 2.45);

                    if (iEndr > 2)
                    {
                        Height = (Int32)((Double)iPicHeight * 2.50);
                    }
                }
                else
                {
                    // single plot view
                    this.flowLayoutPanel1 = null;
                    // A single row is loaded without the file-exists check and docked to fill the
                    // panel.
                    sumryPicCtrl = new labelPicBoxCtrl();
                    sumryPicCtrl.Parent = this;

                    // fill picturecontrol with image
                    sumryPicCtrl.Dock = DockStyle.Fill;
                    if (sumryPicCtrl.InitVariables(asLabelPicNames[0, 1], asLabelPicNames[0, 0], asLabelPicNames[0, 2], false))
                    {
                        panel1.Controls.Add((Control)sumryPicCtrl);
                    }

                    // A 400-pixel picture gives a 500-pixel window.
                    Width = (Int32)((Double)iPicWidth * 1.25);
                }

                ResumeLayout(false);
                PerformLayout();


            }
            catch (Exception err)
            {
                System.Windows.Forms.MessageBox.Show(err.Message, err.Source);
                return false;
            }


            return bStatus;
        }

        private void sumryGraphForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            mainForm.miMdiKidCount--;
        }

        /// <summary>
        /// on close dispose the pictures and panels
        /// </summary>
        private void sumryGraphForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            Control.ControlCollection ctlWheres;
            // Picks the container that holds the pictures: the flow panel when one was built,
            // otherwise the plain panel.
            if ((flowLayoutPanel1 != null) && (!flowLayoutPanel1.IsDisposed))
            {
                ctlWheres = flowLayoutPanel1.Controls;
            }
            else
            {
                ctlWheres = panel1.Controls; 
            }
            labelPicBoxCtrl thePic;

            // Walks backwards because disposing a control removes it from its parent's collection,
            // which shifts the indexes of later items.
            for (Int32 i = ctlWheres.Count - 1; i >= 0; i--)
            {
                if (ctlWheres[i] is labelPicBoxCtrl)
                {
                    thePic = (labelPicBoxCtrl)ctlWheres[i];
                    // Disposing a picture box does not dispose its image, so the bitmap is
                    // released first.
                    thePic.pictureBox1.Image.Dispose();
                    thePic.pictureBox1.Dispose();
                    thePic.Dispose();
                }
            }

            if ((flowLayoutPanel1 != null) && (!flowLayoutPanel1.IsDisposed))
            {
                flowLayoutPanel1.Dispose();
            }


            if (!panel1.IsDisposed)
            {
                panel1.Dispose();
            }
        }

    }
}
