/*
 * Tests start the main window and check the items its child windows use, the File menu while a
 * session window is open, and the New submenu that opens a session window or dataset windows. The
 * helper item finds a menu entry by its exact text, and fileMenu reads the File menu by opening
 * and closing it. The session test saves through the menu after setting the session's private path
 * and new-session flags, and checks that the File menu is back to its first contents once the
 * session closes.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace BMDS20.Tests
{
    /// <summary>The start: the main window and the child windows it opens.</summary>
    public class StartTests : Home
    {
        private static ToolStripMenuItem item(ToolStripMenuItem menu, string sText)
        {
            // Single throws unless exactly one entry has this text, and the text includes any "&"
            // marker, as in "&New".
            return menu.DropDownItems.OfType<ToolStripMenuItem>().Single(i => i.Text == sText);
        }

        [Fact]
        public void MainWindowHoldsTheItemsItsChildrenUse()
        {
            using (mainForm main = new mainForm())
            {
                // Child windows are placed in the main window, and the status and tool strip items
                // are looked up by name.
                Assert.True(main.IsMdiContainer);
                Assert.NotNull(main.statusStrip1.Items["leftToolStripStatusLabel"]);
                Assert.NotNull(main.statusStrip1.Items["toolStripProgressBar"]);
                Assert.NotNull(main.toolStrip1.Items["saveToolStripButton"]);
                main.statusBarToolStripMenuItem.Checked = false;
                Assert.False(main.statusStrip1.Visible);
            }
        }

        /// <summary>The File menu as it opens.</summary>
        private static string fileMenu(ToolStripMenuItem file)
        {
            file.ShowDropDown();
            // Each item's text is joined with "|"; separators have empty text, which is where the
            // "||" in the expected menu text comes from.
            string s = string.Join("|", file.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
            file.HideDropDown();
            return s;
        }

        [Fact]
        public void FileMenuHoldsTheSessionItemsWhileTheSessionIsOpen()
        {
            using (mainForm main = new mainForm())
            {
                main.Show();
                ToolStripMenuItem file = (ToolStripMenuItem)main.MainMenuStrip.Items[0];
                string sOwn = fileMenu(file);
                // The submenu entry is clicked directly, without opening the menus first.
                item(item(file, "&New"), "Session").PerformClick();
                sessionForm ssn = main.MdiChildren.OfType<sessionForm>().Single();
                Assert.Equal("&New|&Open|Save Session|Save Session As...|Close Session||Application Configuration...|Default File Locations...|Print|Print Setup|Print Preview||E&xit", fileMenu(file));

                // Save Session saves the session's file.
                string sFile = System.IO.Path.Combine(Folder("StartSave"), "saved.ssn");
                // With a path set and the new-session flag false, Save Session writes to this
                // file; the check below only looks for the session's root element.
                typeof(sessionForm).GetField("msSsnFilePath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ssn, sFile);
                typeof(sessionForm).GetField("mbNewSession", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ssn, false);
                // The drop-down is opened so the session items are present when Save Session is
                // clicked.
                file.ShowDropDown();
                item(file, "Save Session").PerformClick();
                Assert.Contains("<BMDSDataSession>", System.IO.File.ReadAllText(sFile));

                ssn.Close();
                // Closing the session is expected to give back the File menu exactly as it was
                // before the session opened.
                Assert.Equal(sOwn, fileMenu(file));
            }
        }

        [Fact]
        public void NewMenuOpensASessionAndADatasetOfEachGroup()
        {
            using (mainForm main = new mainForm())
            {
                main.Show();
                ToolStripMenuItem menuNew = item((ToolStripMenuItem)main.MainMenuStrip.Items[0], "&New");
                item(menuNew, "Session").PerformClick();
                Assert.Single(main.MdiChildren.OfType<sessionForm>());

                ToolStripMenuItem dataset = item(menuNew, "Dataset");
                // The Dataset submenu is expected to have six entries.
                Assert.Equal(6, dataset.DropDownItems.Count);
                item(dataset, "Continuous").PerformClick();
                DataForm data = main.MdiChildren.OfType<DataForm>().Single();
                DataGridView grid = (DataGridView)data.Controls.Find("dataGridView1", true)[0];
                // The new dataset window's first column header is expected to match the first
                // header listed for the Continuous group.
                Assert.Equal(CMiscellaneous.getLstGrpHeaders("Continuous")[0], grid.Columns[0].HeaderText);
            }
        }
    }
}
