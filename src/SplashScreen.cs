/*
 * Shows a borderless splash form with magenta as its transparency key, playing an animated GIF
 * from the BMDS home SysData folder. Animation starts on the first paint. Each paint draws the
 * current frame and counts it, and frame-change events from the animator ask for repaints until 17
 * have been drawn. Then, on the window's thread, the animator is stopped, the image is disposed,
 * the main form gets its logo background and the splash closes. Without the GIF file, or with the
 * parameterless constructor, there is no image and the first paint closes the form.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;


namespace BMDS20
{
    public class SplashScreen : Form
    {
        private Bitmap animatedImage;
        private bool currentlyAnimating = false;
        private int nFrameCount;
        private int nNumberOfFrame;
        /// <summary>
        /// volatile because the animator's thread sets and reads this flag while paints read it on
        /// the window's thread.
        /// </summary>
        private volatile bool bClosing = false;
        private mainForm mMainForm;

        public SplashScreen(mainForm mForm)
        {
            this.mMainForm = mForm;
            this.nFrameCount = 0;

            if (!System.IO.File.Exists(CMiscellaneous.getBMDS_HOME() + @"SysData\IXDEZOSealAni.gif"))
                return;

            InitializeComponent();
            animatedImage = new Bitmap(System.IO.File.OpenRead(CMiscellaneous.getBMDS_HOME() + @"SysData\IXDEZOSealAni.gif"));
        }

        public SplashScreen()
        {
            nFrameCount = 0;
            InitializeComponent();
        }

        public void AnimateImage()
        {
            // OnPaint calls this on every paint; the flag keeps the frame handler from being
            // registered more than once.
            if (!this.currentlyAnimating)
            {
                // The limit counts paints, not GIF frames: after the 17th paint nFrameCount is 17,
                // and the next frame change starts the close.
                this.nNumberOfFrame = 17;
                if (animatedImage == null)
                {
                    this.Close();
                    return;
                }
                ImageAnimator.Animate(animatedImage,
                        new EventHandler(this.OnFrameChanged));
                this.currentlyAnimating = true;
            }
        }

        private void OnFrameChanged(object o, EventArgs e)
        {
            // Frame changes arrive on the animator's thread: each asks, on the window's thread,
            // for a repaint until the limit is reached.
            if (nFrameCount < nNumberOfFrame)
            {
                BeginInvoke(new MethodInvoker(Invalidate));
            }
            else if (!bClosing)
            {
                // At or past the limit, the splash is stopped and closed once, on the window's
                // thread.
                bClosing = true;
                BeginInvoke(new MethodInvoker(delegate { StopAnimate(); this.Close(); }));
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Once the close is asked, StopAnimate may have disposed the image: nothing is drawn.
            if (bClosing)
                return;
            AnimateImage();
            if (animatedImage == null)
                return;
            ImageAnimator.UpdateFrames();
            e.Graphics.DrawImage(animatedImage, new Point(0, 0));
            nFrameCount++;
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

        private void StopAnimate()
        {
            // Stopping first ends frame-change callbacks for the image before the image is freed.
            ImageAnimator.StopAnimate(this.animatedImage,
                   new EventHandler(this.OnFrameChanged));
            animatedImage.Dispose();
            mMainForm.BackgroundImage = BMDS20.Properties.Resources.epalogo;
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = Color.Magenta;
            ClientSize = new System.Drawing.Size(500, 500);
            ControlBox = false;
            DoubleBuffered = true;
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SplashScreen";
            ShowIcon = false;
            ShowInTaskbar = false;
            SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            TransparencyKey = Color.Magenta;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
