/*
 * Tests drive the multi-tumor window by reflection instead of through mouse and keyboard: the
 * private helpers invoke its non-public handlers and read or write its private fields by name.
 * Open builds the window for a create or edit run and requires its initialisation to succeed.
 * TwoRows then adds a second grid row, fills both rows with data and option files written under
 * Dir, and points the out file into Dir. The save/reopen, display, run and copy tests all start
 * from that two-row window and check the files, clipboard text or MDI child windows that result.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace BMDS20.Tests
{
    /// <summary>
    /// The multi-tumor window (multiTumorForm), as the main window's File > New / Open > Multi-tumor
    /// opens it; its handlers are called as the menus and buttons call them.
    /// </summary>
    public class MultiTumorWindowTests : Home
    {
        /// <summary>
        /// All files of these tests are written under this one folder, so the file names used below
        /// must differ from test to test.
        /// </summary>
        private static readonly string Dir = Home.Folder("MultiTumorWindow");

        /// <summary>
        /// Looks the method up by name alone, so an overloaded name throws an ambiguity error and a
        /// missing name fails with a null reference; exceptions raised by the handler arrive
        /// wrapped in TargetInvocationException, and the return value comes back boxed (saveTumor's
        /// bool, for example).
        /// </summary>
        private static object Call(object o, string name, params object[] args)
        {
            return typeof(multiTumorForm).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);
        }

        /// <summary>
        /// Reads a private instance field and casts it to T; a wrong name or type fails the test
        /// here rather than giving a default value.
        /// </summary>
        private static T Get<T>(multiTumorForm frm, string name)
        {
            return (T)typeof(multiTumorForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(frm);
        }

        private static void Set(multiTumorForm frm, string name, object value)
        {
            typeof(multiTumorForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(frm, value);
        }

        /// <summary>
        /// The tum path goes in the fourth CRunParams slot and is empty for a new window; a false
        /// return from InitVariables stops the test at this assert.
        /// </summary>
        private static multiTumorForm Open(mainForm main, eToDo doWhat, string tum)
        {
            CRunParams rp = new CRunParams(doWhat, "", "", tum, "", null);
            multiTumorForm frm = new multiTumorForm(main, ref rp);
            Assert.True(frm.InitVariables(false));
            return frm;
        }

        /// <summary>Fills a row as Data > Change and Option > Change do, with Run? checked.</summary>
        private static void Fill(multiTumorForm frm, int row, string dax, string opt)
        {
            // Both the full-path column and the short-name column are set, because the tests below
            // read the short name from datCol and the full path from optFullCol.
            DataGridViewCellCollection cells = Get<DataGridView>(frm, "dataGridView1").Rows[row].Cells;
            cells["datFullCol"].Value = dax;
            cells["datCol"].Value = Path.GetFileName(dax);
            cells["optFullCol"].Value = opt;
            cells["optCol"].Value = Path.GetFileName(opt);
            cells["runCol"].Value = true;
        }

        /// <summary>A new window with two filled rows and its out file in the test folder.</summary>
        private static multiTumorForm TwoRows(mainForm main, string outName)
        {
            multiTumorForm frm = Open(main, eToDo.create, "");
            // A new window starts with one row (asserted at the top of the next test), so adding
            // one gives rows 0 and 1 to fill.
            Call(frm, "addNewRecord", 1);
            // Each data file has four dose lines, and the option files set DEGP to 2 and 1; the
            // display test expects these back as "4 2 t1.dax" and "4 1 t2.dax".
            Fill(frm, 0, WriteDax(Path.Combine(Dir, "t1.dax"), "Dose N Inc", "0 50 1", "50 50 5", "100 50 12", "200 50 25"), WriteOpt(Path.Combine(Dir, "deg2.opt"), "DOSE=Dose", "NSUB=N", "INCD=Inc", "DEGP=2"));
            Fill(frm, 1, WriteDax(Path.Combine(Dir, "t2.dax"), "Dose N Inc", "0 50 0", "50 50 2", "100 50 6", "200 50 9"), WriteOpt(Path.Combine(Dir, "deg1.opt"), "DOSE=Dose", "NSUB=N", "INCD=Inc", "DEGP=1"));
            // The show and run handlers name their files from this text box: "show.out" leads to
            // "show.(d)" in the display test.
            Get<TextBox>(frm, "outFileTextBox").Text = Path.Combine(Dir, outName);
            return frm;
        }

        private static TextIOForm Shown(mainForm main, string file)
        {
            // LastOrDefault returns the most recently added matching child, or null when none has
            // that title, which the run test uses to check that no d-file window was opened.
            return main.MdiChildren.OfType<TextIOForm>().LastOrDefault(t => t.Text == file);
        }

        [Fact]
        public void NewWindowShowsTheDataMenuOnARightClick()
        {
            using (mainForm main = new mainForm())
            {
                main.Show();
                multiTumorForm frm = Open(main, eToDo.create, "");
                frm.Show();
                DataGridView grid = Get<DataGridView>(frm, "dataGridView1");
                Assert.Equal(1, grid.RowCount);
                Assert.EndsWith("New.out", Get<TextBox>(frm, "outFileTextBox").Text);
                Assert.False(Get<Button>(frm, "runBtn").Enabled);

                // The main window and this window are shown first, because a grid that is not
                // displayed returns an empty display rectangle; the point 5 pixels inside cell
                // (0,0) makes the handler's hit test land on the first row.
                Rectangle r = grid.GetCellDisplayRectangle(0, 0, false);
                Call(frm, "dataGridView1_MouseDown", grid, new MouseEventArgs(MouseButtons.Right, 1, r.X + 5, r.Y + 5, 0));
                ContextMenuStrip menu = Get<ContextMenuStrip>(frm, "dataContextMenuStrip");
                Assert.True(menu.Visible);
                Assert.True(menu.Items[0].Enabled);     // New Data File
                // This row has no data file yet, so viewing is expected to be disabled while New
                // stays enabled.
                Assert.False(menu.Items[1].Enabled);    // View Data File: the row has none yet
                // Closes the menu so it does not stay open after the window is disposed.
                menu.Close();
            }
        }

        [Fact]
        public void SavedFileOpensAgainWithItsRows()
        {
            string tum = Path.Combine(Dir, "two.tum");
            using (mainForm main = new mainForm())
            {
                multiTumorForm frm = TwoRows(main, "save.out");
                // A saved file is saved in place, without the file prompt of a new one.
                frm.bNewFile = false;
                // The file name is private, so it is set by reflection; together with bNewFile
                // false, the save goes straight to this path.
                Set(frm, "TumorFileName", tum);
                Assert.True((bool)Call(frm, "saveTumor", ""));
                Assert.False(frm.bDataChanged);

                // Reopening in edit mode reads the file back, so every assert below compares what
                // was saved with what was loaded.
                multiTumorForm again = Open(main, eToDo.edit, tum);
                DataGridView grid = Get<DataGridView>(again, "dataGridView1");
                Assert.Equal(2, grid.RowCount);
                Assert.Equal("t2.dax", grid.Rows[1].Cells["datCol"].Value);
                Assert.Equal(Path.Combine(Dir, "deg1.opt"), grid.Rows[1].Cells["optFullCol"].Value);
                // FormattedValue is compared because the Run? cell's raw value after loading may
                // not be a bool.
                Assert.Equal(true, grid.Rows[0].Cells["runCol"].FormattedValue);
                Assert.Equal(Path.Combine(Dir, "save.out"), Get<TextBox>(again, "outFileTextBox").Text);
            }
        }

        [Fact]
        public void DisplayShowsTheCombinedDFile()
        {
            using (mainForm main = new mainForm())
            {
                multiTumorForm frm = TwoRows(main, "show.out");
                Call(frm, "showDFile_Click", Get<Button>(frm, "showDFileBtn"), EventArgs.Empty);
                // The d-file takes the out file's name with "(d)" in place of "out".
                string dFile = Path.Combine(Dir, "show.(d)");
                string[] lines = File.ReadAllLines(dFile);
                Assert.Equal("MS_Combo", lines[0]);
                Assert.Equal("2", lines[3]);
                Assert.Equal("4 2 t1.dax", lines[4]);
                Assert.Contains("4 1 t2.dax", lines);
                Assert.NotNull(Shown(main, dFile));
            }
        }

        [Fact]
        public void RunShowsTheOutFile()
        {
            string outFile = Path.Combine(Dir, "run.out");
            using (mainForm main = new mainForm())
            {
                multiTumorForm frm = TwoRows(main, "run.out");
                Call(frm, "runButton_Click", Get<Button>(frm, "runBtn"), EventArgs.Empty);
                Assert.Contains("Combined BMDL = ", File.ReadAllText(outFile));
                Assert.NotNull(Shown(main, outFile));
                // A run shows only the out file; the d-file it uses is not opened as a window.
                Assert.Null(Shown(main, Path.Combine(Dir, "run.(d)")));
            }
        }

        [Fact]
        public void CopyPutsTheFullPathsOnTheClipboard()
        {
            using (mainForm main = new mainForm())
            {
                multiTumorForm frm = TwoRows(main, "copy.out");
                DataGridView grid = Get<DataGridView>(frm, "dataGridView1");
                // Selection is cleared first so that only the two cells set below are copied.
                grid.ClearSelection();
                grid.Rows[0].Cells["datCol"].Selected = true;
                grid.Rows[1].Cells["datCol"].Selected = true;
                Call(frm, "copyToolStripMenuItem_Click", null, EventArgs.Empty);
                // The full paths are copied, not the short names in the column; the paths are
                // joined by "\r\n" and the text ends with a lone "\n".
                Assert.Equal(Path.Combine(Dir, "t1.dax") + "\r\n" + Path.Combine(Dir, "t2.dax") + "\n", Clipboard.GetText());

                grid.ClearSelection();
                grid.Rows[0].Cells["optCol"].Selected = true;
                grid.Rows[1].Cells["optCol"].Selected = true;
                Call(frm, "copyToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal(Path.Combine(Dir, "deg2.opt") + "\r\n" + Path.Combine(Dir, "deg1.opt") + "\n", Clipboard.GetText());
            }
        }
    }
}
