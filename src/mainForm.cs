using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BMDS20.Properties;

namespace BMDS20
{
    /// <summary>
    /// The main window: an MDI container that opens the session, data, multi-tumor and settings
    /// windows, and holds the status bar and toolbar the child windows use.
    /// </summary>
    public class mainForm : Form
    {
        /// <summary>Number of open MDI child windows, kept by the children.</summary>
        public static int miMdiKidCount = 0;

        /// <summary>
        /// Its visibility follows the check state of the View &gt; Status Bar item.
        /// </summary>
        public StatusStrip statusStrip1;
        public ToolStrip toolStrip1;
        public ToolStripMenuItem statusBarToolStripMenuItem;
        private MenuStrip menuStrip1;
        /// <summary>
        /// Its sub-items are added in mainForm_Load rather than here, one per group.
        /// </summary>
        private ToolStripMenuItem newDatasetToolStripMenuItem;

        public mainForm()
        {
            // Folder settings still "empty" get the folders under the home.
            CMiscellaneous.setFolderDirs2Default();
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            menuStrip1 = new MenuStrip();
            toolStrip1 = new ToolStrip();
            statusStrip1 = new StatusStrip();
            SuspendLayout();

            ToolStripMenuItem newToolStripMenuItem = new ToolStripMenuItem("&New");
            newToolStripMenuItem.DropDownItems.Add(new ToolStripMenuItem("Session", null, newSessionToolStripMenuItem_Click));
            newDatasetToolStripMenuItem = new ToolStripMenuItem("Dataset");
            newToolStripMenuItem.DropDownItems.Add(newDatasetToolStripMenuItem);
            newToolStripMenuItem.DropDownItems.Add(new ToolStripMenuItem("Multi-tumor", null, newMultiTumorToolStripMenuItem_Click));
            ToolStripMenuItem openToolStripMenuItem = new ToolStripMenuItem("&Open");
            openToolStripMenuItem.DropDownItems.Add(new ToolStripMenuItem("Session", null, openSessionToolStripMenuItem_Click));
            openToolStripMenuItem.DropDownItems.Add(new ToolStripMenuItem("Dataset", null, openDatasetToolStripMenuItem_Click));
            openToolStripMenuItem.DropDownItems.Add(new ToolStripMenuItem("Multi-tumor", null, openMultiTumorToolStripMenuItem_Click));

            // The session window replaces "Save Session", "Save Session As..." and "Print", and
            // inserts "Close Session" at 4, "Print Setup" at 9 and "Print Preview" at 10.
            ToolStripMenuItem fileToolStripMenuItem = new ToolStripMenuItem("&File");
            fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                newToolStripMenuItem,
                openToolStripMenuItem,
                new ToolStripMenuItem("Save Session") { Enabled = false },
                new ToolStripMenuItem("Save Session As...") { Enabled = false },
                new ToolStripSeparator(),
                new ToolStripMenuItem("Application Configuration...", null, appConfigToolStripMenuItem_Click),
                new ToolStripMenuItem("Default File Locations...", null, fileLocationsToolStripMenuItem_Click),
                new ToolStripMenuItem("Print") { Enabled = false },
                new ToolStripSeparator(),
                new ToolStripMenuItem("E&xit", null, exitToolStripMenuItem_Click)});
            // Mono's merge drops a submenu's Replace items and never gives back what they replaced:
            // on Mono the File menu takes the active child's File items as it opens.
            if (Type.GetType("Mono.Runtime") != null)
            {
                ToolStripItem[] aOwnItems = fileToolStripMenuItem.DropDownItems.Cast<ToolStripItem>().ToArray();
                fileToolStripMenuItem.DropDown.AllowMerge = false;
                fileToolStripMenuItem.DropDownOpening += delegate { mergeFileMenu(fileToolStripMenuItem, aOwnItems); };
            }
            ToolStripMenuItem editToolStripMenuItem = new ToolStripMenuItem("&Edit");
            statusBarToolStripMenuItem = new ToolStripMenuItem("&Status Bar");
            statusBarToolStripMenuItem.Name = "statusBarToolStripMenuItem";
            statusBarToolStripMenuItem.Checked = true;
            statusBarToolStripMenuItem.CheckOnClick = true;
            statusBarToolStripMenuItem.CheckedChanged += new EventHandler(statusBarToolStripMenuItem_CheckedChanged);
            ToolStripMenuItem viewToolStripMenuItem = new ToolStripMenuItem("&View");
            viewToolStripMenuItem.DropDownItems.Add(statusBarToolStripMenuItem);
            menuStrip1.Items.AddRange(new ToolStripItem[] { fileToolStripMenuItem, editToolStripMenuItem, viewToolStripMenuItem });
            menuStrip1.Name = "menuStrip1";

            // The session window replaces these two buttons with its own (matched by Text).
            ToolStripButton saveToolStripButton = new ToolStripButton("saveToolStripButton", Resources.Save);
            saveToolStripButton.Name = "saveToolStripButton";
            saveToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            saveToolStripButton.Enabled = false;
            ToolStripButton printToolStripButton = new ToolStripButton("printToolStripButton", Resources.Print);
            printToolStripButton.Name = "printToolStripButton";
            printToolStripButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            printToolStripButton.Enabled = false;
            toolStrip1.Items.AddRange(new ToolStripItem[] { saveToolStripButton, printToolStripButton });
            toolStrip1.Name = "toolStrip1";

            ToolStripStatusLabel leftToolStripStatusLabel = new ToolStripStatusLabel();
            leftToolStripStatusLabel.Name = "leftToolStripStatusLabel";
            leftToolStripStatusLabel.Spring = true;
            leftToolStripStatusLabel.TextAlign = ContentAlignment.MiddleLeft;
            ToolStripProgressBar toolStripProgressBar = new ToolStripProgressBar();
            toolStripProgressBar.Name = "toolStripProgressBar";
            ToolStripStatusLabel capsLockToolStripStatusLabel = new ToolStripStatusLabel("CAPS");
            capsLockToolStripStatusLabel.Name = "capsLockToolStripStatusLabel";
            capsLockToolStripStatusLabel.Visible = IsKeyLocked(Keys.CapsLock);
            ToolStripStatusLabel numLockToolStripStatusLabel = new ToolStripStatusLabel("NUM");
            numLockToolStripStatusLabel.Name = "numLockToolStripStatusLabel";
            numLockToolStripStatusLabel.Visible = IsKeyLocked(Keys.NumLock);
            statusStrip1.Items.AddRange(new ToolStripItem[] {
                leftToolStripStatusLabel, toolStripProgressBar, capsLockToolStripStatusLabel, numLockToolStripStatusLabel });
            statusStrip1.Name = "statusStrip1";

            Controls.Add(toolStrip1);
            Controls.Add(menuStrip1);
            Controls.Add(statusStrip1);
            MainMenuStrip = menuStrip1;
            IsMdiContainer = true;
            BackgroundImageLayout = ImageLayout.Center;
            Icon = Resources.ixdezo;
            ClientSize = new Size(1000, 700);
            Name = "mainForm";
            Text = Resources.sAppName;
            Load += new EventHandler(mainForm_Load);
            FormClosed += new FormClosedEventHandler(mainForm_FormClosed);
            ResumeLayout(false);
            PerformLayout();
        }

        private void mainForm_Load(object sender, EventArgs e)
        {
            // One New Dataset entry per data group of the model catalogue.
            foreach (object oGroup in CMiscellaneous.getObjectArrFromModels("Group", ""))
            {
                // Every group item shares one handler, which reads the group name back from the
                // clicked item's Text.
                newDatasetToolStripMenuItem.DropDownItems.Add(
                    new ToolStripMenuItem(oGroup.ToString(), null, newDatasetToolStripMenuItem_Click));
            }
            SplashScreen splash = new SplashScreen(this);
            // Centres the splash over the main window. For example, with Left 100, Width 1000 and
            // a splash 400 wide, x = 100 + (1000 - 400) / 2 = 400.
            splash.Location = new Point(Left + (Width - splash.Width) / 2, Top + (Height - splash.Height) / 2);
            splash.Show(this);
        }

        /// <summary>
        /// Mono only: the File menu gets its own items again, then the active child's File items
        /// as .NET merges them: a Replace item takes the place of the item of its text, an Insert
        /// item stands at its MergeIndex. Each stands in as an item that clicks the child's.
        /// </summary>
        private void mergeFileMenu(ToolStripMenuItem file, ToolStripItem[] aOwnItems)
        {
            file.DropDownItems.Clear();
            file.DropDownItems.AddRange(aOwnItems);
            MenuStrip childMenu = ActiveMdiChild == null ? null : ActiveMdiChild.MainMenuStrip;
            if (childMenu == null || !childMenu.AllowMerge)
                return;
            // Only the child's top-level items whose Text equals this menu's Text exactly
            // ("&File") are merged.
            foreach (ToolStripMenuItem childFile in childMenu.Items.OfType<ToolStripMenuItem>().Where(i => i.Text == file.Text))
            {
                foreach (ToolStripItem item in childFile.DropDownItems)
                {
                    ToolStripItem proxy = new ToolStripMenuItem(item.Text, item.Image, delegate { item.PerformClick(); }) { Enabled = item.Enabled };
                    ToolStripItem match = file.DropDownItems.Cast<ToolStripItem>().FirstOrDefault(i => i.Text == item.Text);
                    // A Replace item with no same-text match is dropped, as is any item with
                    // another action. An Insert index past the end is clamped: MergeIndex 10 with
                    // 9 items goes in at 9.
                    if (item.MergeAction == MergeAction.Replace && match != null)
                    {
                        file.DropDownItems.Insert(file.DropDownItems.IndexOf(match), proxy);
                        file.DropDownItems.Remove(match);
                    }
                    else if (item.MergeAction == MergeAction.Insert && item.MergeIndex > -1)
                        file.DropDownItems.Insert(Math.Min(item.MergeIndex, file.DropDownItems.Count), proxy);
                }
            }
        }

        private void mainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Persists settings changed during the run, including the folder defaults set in the
            // constructor.
            Settings.Default.Save();
        }

        /// <summary>
        /// Shows a child window when its InitVariables returns true.
        /// </summary>
        private void showChild(BMDS.BMDSForm oChild, bool bOpen)
        {
            oChild.MdiParent = this;
            // MdiParent is set before InitVariables runs. A child that returns false is never
            // shown.
            if (oChild.InitVariables(bOpen))
            {
                oChild.Show();
            }
        }

        private void newSessionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            showChild(new sessionForm(), false);
        }

        private void openSessionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            showChild(new sessionForm(), true);
        }

        private void newDatasetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The clicked item's Text is one of the group names added in mainForm_Load.
            showChild(new DataForm(((ToolStripItem)sender).Text, this), true);
        }

        private void openDatasetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            showChild(new DataForm(this), false);
        }

        private void newMultiTumorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Create mode with empty path arguments and no file.
            CRunParams runParams = new CRunParams(eToDo.create, "", "", "", "", null);
            showChild(new multiTumorForm(this, ref runParams), false);
        }

        private void openMultiTumorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFile = new OpenFileDialog();
            openFile.Filter = "Multi-tumor File (*.tum)|*.tum";
            // The dialog starts in the folder configured for .tum files.
            openFile.InitialDirectory = CMiscellaneous.getPath4Type(eFileTypes.tumFile);
            if (openFile.ShowDialog() == DialogResult.OK)
            {
                // Edit mode passes the chosen .tum path in the fourth argument.
                CRunParams runParams = new CRunParams(eToDo.edit, "", "", openFile.FileName, "", null);
                showChild(new multiTumorForm(this, ref runParams), false);
            }
        }

        private void appConfigToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new AppConfig().ShowDialog(this);
        }

        private void fileLocationsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new setFileLocsFrm().ShowDialog(this);
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void statusBarToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            // CheckOnClick toggles Checked, and this mirrors the new state onto the status strip.
            statusStrip1.Visible = statusBarToolStripMenuItem.Checked;
        }
    }
}
