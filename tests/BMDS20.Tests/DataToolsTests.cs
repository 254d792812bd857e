/*
 * Tests the data window's tools by building a DataForm in memory under a mainForm, typing
 * space-separated rows into its grid, and then driving one tool per test. The tools covered are
 * saving through the private saveData method, column transforms, the trend test, the header menu
 * and header clicks, and Excel import. openGrid, getGrid and runTrend are the shared setup, and
 * each test disposes its mainForm through a using block. Tests that need menus or mouse handling
 * show the form first. answerNameDialog arms a timer before a menu click so that it can fill in
 * the name dialog that click opens.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace BMDS20.Tests
{
    /// <summary>The data window's tools: Transform Column, Trend Test, the column-name dialog, Excel import.</summary>
    public class DataToolsTests : Home
    {
        /// <summary>A new dataset of the group, as File > New > Dataset opens it, with the rows typed in.</summary>
        private static DataForm openGrid(mainForm main, string sGroup, params string[] aRows)
        {
            DataForm frm = new DataForm(sGroup, main);
            // Asserting here makes a failed setup fail the test at once, instead of failing later
            // at a missing grid row.
            Assert.True(frm.InitVariables(true));
            DataGridView grid = getGrid(frm);
            // The loop adds no rows, so it relies on InitVariables having created at least as many
            // grid rows as strings given.
            for (int r = 0; r < aRows.Length; r++)
            {
                // Splitting on single spaces means no value can contain a space; "10 50 4" fills
                // columns 0, 1 and 2 with the strings "10", "50" and "4".
                string[] aVal = aRows[r].Split(' ');
                for (int c = 0; c < aVal.Length; c++)
                { grid.Rows[r].Cells[c].Value = aVal[c]; }
            }
            return frm;
        }

        private static DataGridViewCanRecoverOldValue getGrid(DataForm frm)
        {
            // Searches all child controls and takes the first match named dataGridView1.
            return (DataGridViewCanRecoverOldValue)frm.Controls.Find("dataGridView1", true)[0];
        }

        private static TrendTest runTrend(DataForm frm)
        {
            TrendTest tt = new TrendTest(getGrid(frm), null);
            // computeTrend runs only when InitVariables(false) accepts the grid, so for a rejected
            // grid callers read Report to see why.
            if (tt.InitVariables(false))
            { tt.computeTrend(); }
            return tt;
        }

        [Fact]
        public void SavedTextWithAnAmpersandReadsBack()
        {
            // Folder deletes and recreates the directory, so the file written below is the only
            // one there.
            string sPath = Path.Combine(Folder("DataSave"), "notes.dax");
            using (mainForm main = new mainForm())
            {
                DataForm frm = openGrid(main, "Dichotomous", "0 50 1", "10 50 4");
                // The ampersand checks that saving escapes XML special characters and that reading
                // decodes them back.
                getGrid(frm).Rows[1].Cells[0].Value = "10 & up";
                frm.sDataFile = sPath;
                // saveData is non-public and is called by reflection with the argument "Save"; its
                // bool result must be true.
                Assert.True((bool)typeof(DataForm).GetMethod("saveData", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frm, new object[] { "Save" }));
            }
            // The file is read only after the using block has disposed the main form.
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.Load(sPath);
            // ChildNodes[1] is the second saved row and FirstChild is its first column; InnerText
            // turns the escaped entity back into "&".
            Assert.Equal("10 & up", doc.DocumentElement.ChildNodes[1].FirstChild.InnerText);
        }

        [Fact]
        public void LogTransformLeavesAndReportsCellsItCannotTransform()
        {
            using (mainForm main = new mainForm())
            {
                // The dose column holds 0, 10, "abc" and 2.5, so only the first and third cells
                // cannot take a logarithm.
                DataForm frm = openGrid(main, "Dichotomous", "0 50 1", "10 40 4", "abc 25 8", "2.5 0 17");
                DataGridViewCanRecoverOldValue grid = getGrid(frm);
                TransForm trans = new TransForm();
                Assert.True(trans.InitVariables(ref grid, 0));
                // transformColumn returns the 1-based rows it skipped: row 1 (log of 0) and row 3
                // (not a number).
                Assert.Equal(new List<int> { 1, 3 }, trans.transformColumn("logarithmic"));
                // Skipped cells keep their original text.
                Assert.Equal("0", grid.Rows[0].Cells[0].Value);
                // Transformed values are written back as strings of the computed double.
                Assert.Equal(Math.Log(10).ToString(), grid.Rows[1].Cells[0].Value);
                Assert.Equal("abc", grid.Rows[2].Cells[0].Value);
                Assert.Equal(Math.Log(2.5).ToString(), grid.Rows[3].Cells[0].Value);

                Assert.True(trans.InitVariables(ref grid, 1));
                // Column 1 holds 50, 40, 25 and 0, so only row 4 fails the reciprocal; row 2
                // becomes 1/40 = 0.025.
                Assert.Equal(new List<int> { 4 }, trans.transformColumn("reciprocal"));
                Assert.Equal(0.025, double.Parse((string)grid.Rows[1].Cells[1].Value), 12);
            }
        }

        /// <summary>
        /// By hand: N = 200, p = 30/200 = 0.15, mean dose 52.5, sum x(d - 52.5) = 1415,
        /// sum n(d - 52.5)^2 = 703750, Z = 1415 / sqrt(0.15 * 0.85 * 703750) = 4.723807.
        /// </summary>
        [Fact]
        public void TrendTestOnDichotomousGridIsCochranArmitage()
        {
            using (mainForm main = new mainForm())
            {
                TrendTest tt = runTrend(openGrid(main, "Dichotomous", "0 50 1", "10 50 4", "50 50 8", "150 50 17"));
                Assert.Equal(TrendTest.eLayout.Dichotomous, tt.Layout);
                Assert.Equal(4.723807, tt.Statistic, 5);
                // The two-sided p is twice the increasing tail: 2 × 1.1573506e-06 = 2.3147012e-06.
                Assert.Equal(1.1573506e-06, tt.PValueIncreasing, 10);
                Assert.Equal(2.3147012e-06, tt.PValueTwoSided, 10);
                Assert.Contains("4.7238", tt.Report);

                // With no responders p = 0, so the variance term is zero and Z cannot be formed;
                // the statistic is NaN and Report says the test was not done.
                tt = runTrend(openGrid(main, "Dichotomous", "0 50 0", "10 50 0", "50 50 0"));
                Assert.True(double.IsNaN(tt.Statistic));
                Assert.Contains("not done", tt.Report);

                // The second row has 60 responders out of 50, so InitVariables rejects the grid
                // and names row 2; computeTrend is never reached.
                tt = new TrendTest(getGrid(openGrid(main, "Dichotomous", "0 50 1", "10 50 60")), null);
                Assert.False(tt.InitVariables(false));
                Assert.Contains("Row 2", tt.Report);
            }
        }

        /// <summary>
        /// The same nine animals as rows (Dose, Response) and as group summaries (Dose, N, Mean,
        /// StdDev): lm(y ~ dose) gives slope t = 3.751595 on 7 d.f., two-sided p = 0.0071531852.
        /// </summary>
        [Fact]
        public void TrendTestOnContinuousGridTestsTheSlope()
        {
            using (mainForm main = new mainForm())
            {
                // Two columns (dose, response) select the per-animal layout.
                TrendTest tt = runTrend(openGrid(main, "Continuous", "0 5.1", "0 4.8", "0 5.6", "1 5.9", "1 5.2", "1 6.4", "2 6.1", "2 7.0", "2 6.6"));
                Assert.Equal(TrendTest.eLayout.ContinuousResponse, tt.Layout);
                Assert.Equal(3.751595, tt.Statistic, 5);
                // Nine animals less two fitted parameters gives 7 degrees of freedom.
                Assert.Equal(7, tt.DF);
                Assert.Equal(0.0071531852, tt.PValueTwoSided, 8);
                // With a positive t the increasing tail is half the two-sided p: 0.0071531852 / 2
                // = 0.0035765926.
                Assert.Equal(0.0035765926, tt.PValueIncreasing, 8);

                // Four columns select the summary layout; each row summarises one dose group
                // above, e.g. dose 0 mean (5.1 + 4.8 + 5.6) / 3 = 5.1667, so the same t is
                // expected.
                tt = runTrend(openGrid(main, "Continuous", "0 3 5.1666666667 0.40414518843", "1 3 5.8333333333 0.60277137733", "2 3 6.5666666667 0.45092497528"));
                Assert.Equal(TrendTest.eLayout.ContinuousSummary, tt.Layout);
                Assert.Equal(3.751595, tt.Statistic, 5);
                Assert.Equal(0.0071531852, tt.PValueTwoSided, 8);
            }
        }

        /// <summary>Tails checked against R: pt(2.5, 3), pt(-1.2, 30), pnorm(-3) upper tails.</summary>
        [Fact]
        public void TrendTestTailsMatchReferenceValues()
        {
            Assert.Equal(0.0438533235, TrendTest.tUpper(2.5, 3), 9);
            Assert.Equal(0.8802348246, TrendTest.tUpper(-1.2, 30), 9);
            // Upper tail of the normal at -3 is 1 - 0.0013499 = 0.99865.
            Assert.Equal(0.998650102, TrendTest.normalUpper(-3), 7);
        }

        /// <summary>Answers the next name dialog (varForm): types the name into its box and saves.</summary>
        private static void answerNameDialog(string sBox, string sName)
        {
            // A Windows Forms timer ticks on the UI thread, so it keeps firing while a modal
            // dialog runs its message loop.
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f is varForm && f.Visible)
                    {
                        // Stopping first makes the timer answer only one dialog.
                        timer.Stop();
                        TextBox tb = (TextBox)f.Controls.Find(sBox, true)[0];
                        tb.Text = sName;
                        // Setting Text from code leaves Modified false, so it is set by hand to
                        // look like typed input.
                        tb.Modified = true;
                        ((Button)f.Controls.Find("saveExitButton", true)[0]).PerformClick();
                        return;
                    }
                }
            };
            // The timer must already be running before the click that opens the dialog.
            timer.Start();
        }

        [Fact]
        public void AddAndRenameColumnThroughTheNameDialog()
        {
            using (mainForm main = new mainForm())
            {
                DataForm frm = openGrid(main, "Dichotomous", "0 50 1");
                frm.Show();
                DataGridViewCanRecoverOldValue grid = getGrid(frm);
                int nCols = grid.ColumnCount;
                // The header context menu is taken from column 0, but it is clicked after the
                // right-click on column 1's header, which selects the column that Rename acts on.
                ContextMenuStrip menu = grid.Columns[0].HeaderCell.ContextMenuStrip;

                // Rename: a right click on the header of a column with a name of our own (a
                // standard name asks first), then Rename Column.
                grid.Columns[1].HeaderText = grid.Columns[1].Name = "Animals";
                // Row index -1 gives the header cell's rectangle; the click lands 5 pixels inside
                // it.
                Rectangle rc = grid.GetCellDisplayRectangle(1, -1, false);
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Right, 1, rc.X + 5, rc.Y + 5, 0) });
                answerNameDialog("textBox1", "Total N");
                menu.Items["renameColumnToolStripMenuItem"].PerformClick();
                // The typed "Total N" comes back with its space replaced by an underscore.
                Assert.Equal("Total_N", grid.Columns[1].HeaderText);

                // Add Column(s) with "1 Column" picked: the dialog names it.
                answerNameDialog("textBox" + (nCols + 1), "Litter");
                ((ToolStripMenuItem)frm.MainMenuStrip.Items["dataGridToolStripMenuItem"]).DropDownItems["addColumnsToolStripMenuItem"].PerformClick();
                Assert.Equal(nCols + 1, grid.ColumnCount);
                // The new column sits at the old column count, at the end.
                Assert.Equal("Litter", grid.Columns[nCols].HeaderText);
                // The form was shown, so it is disposed explicitly.
                frm.Dispose();
            }
        }

        /// <summary>A click on the Dose header sorts whole rows by number, then the other way.</summary>
        [Fact]
        public void HeaderClickSortsRowsNumerically()
        {
            using (mainForm main = new mainForm())
            {
                // The doses are out of order, and a text sort would put "150" before "25".
                DataForm frm = openGrid(main, "Dichotomous", "0 50 1", "10 40 4", "150 50 20", "25 50 5", "400 50 30", "50 50 9");
                frm.Show();
                DataGridViewCanRecoverOldValue grid = getGrid(frm);
                MethodInfo click = typeof(DataGridView).GetMethod("OnColumnHeaderMouseClick", BindingFlags.NonPublic | BindingFlags.Instance);
                // Lists dose and N of the first six rows, so each check shows whole rows moving
                // together.
                Func<string> rows = () => string.Join(",", new[] { 0, 1, 2, 3, 4, 5 }.Select(r => grid.Rows[r].Cells[0].Value + " " + grid.Rows[r].Cells[1].Value));

                click.Invoke(grid, new object[] { new DataGridViewCellMouseEventArgs(0, -1, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)) });
                // The order 25 before 150 shows a numeric sort.
                Assert.Equal("0 50,10 40,25 50,50 50,150 50,400 50", rows());
                // Row header numbers are rewritten after the sort.
                Assert.Equal("1", grid.Rows[0].HeaderCell.Value);

                click.Invoke(grid, new object[] { new DataGridViewCellMouseEventArgs(0, -1, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)) });
                Assert.Equal("400 50,150 50,50 50,25 50,10 40,0 50", rows());
                // The empty seventh row stays below the data in descending order too.
                Assert.Equal("", grid.Rows[6].Cells[0].Value);
                frm.Dispose();
            }
        }

        [Fact]
        public void ExcelImportFillsTheGridFromTheFirstSheet()
        {
            string sFile = Path.Combine(Folder("DataToolsTest"), "DataToolsTest.xls");
            // HSSF writes the older binary .xls format.
            HSSFWorkbook wb = new HSSFWorkbook();
            ISheet sheet = wb.CreateSheet("Data");
            string[] aHdr = { "Dose", "N", "Std Dev" };
            double[,] aVal = { { 0, 50, 1 }, { 10.5, 49, 4 } };
            IRow row = sheet.CreateRow(0);
            for (int c = 0; c < 3; c++)
            { row.CreateCell(c).SetCellValue(aHdr[c]); }
            for (int r = 0; r < 2; r++)
            {
                row = sheet.CreateRow(r + 1);
                for (int c = 0; c < 3; c++)
                { row.CreateCell(c).SetCellValue(aVal[r, c]); }
            }
            // A second sheet checks that only the first sheet is imported.
            wb.CreateSheet("Other").CreateRow(0).CreateCell(0).SetCellValue("x");
            using (FileStream fs = File.Create(sFile))
            { wb.Write(fs); }

            using (mainForm main = new mainForm())
            {
                // The grid starts with one row, which the import must replace.
                DataForm frm = openGrid(main, "Continuous", "1 2 3 4");
                OpenFileDialog op = new OpenFileDialog();
                op.FileName = sFile;
                Assert.True(frm.importExcelFile(op));
                DataGridViewCanRecoverOldValue grid = getGrid(frm);
                // Header names come from the sheet's first row, with the space in "Std Dev" turned
                // into an underscore.
                Assert.Equal(new[] { "Dose", "N", "Std_Dev" }, new[] { grid.Columns[0].HeaderText, grid.Columns[1].HeaderText, grid.Columns[2].HeaderText });
                // Numeric cells arrive as strings; 4.0 reads back as "4".
                Assert.Equal("10.5", grid.Rows[1].Cells[0].Value);
                Assert.Equal("4", grid.Rows[1].Cells[2].Value);
                // The third row is empty, so nothing is left of the grid's earlier contents beyond
                // the two imported rows.
                Assert.Equal("", grid.Rows[2].Cells[0].Value.ToString());
                // After import the data file name is the workbook's name with a .dax extension.
                Assert.EndsWith("DataToolsTest.dax", frm.sDataFile);
            }
            File.Delete(sFile);
        }
    }
}
