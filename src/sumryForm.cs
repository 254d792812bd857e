using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace BMDS20
{
    /// <summary>
    /// Summary report for the parsed outputs of one group of a session run: the models sharing an
    /// endpoint or a data file (Settings.sReportGrouping). The upper grid has one row per model with
    /// the values selected in SysData\&lt;group&gt;.xml "Exports"; the lower grid is the array sheet,
    /// one block per selected table, titled from SysData\ArrayNames.xml, holding each model's rows.
    /// </summary>
    public class sumryForm : BMDS.BMDSForm
    {
        /// <summary>One row per model: the model name and its selected values.</summary>
        public DataGridView valuesGridView;
        /// <summary>The array sheet: per table a title row, its header row and each model's rows.</summary>
        public DataGridView tablesGridView;

        public sumryForm(string sSession, string sGroupKey)
        {
            SplitContainer splitContainer1 = new SplitContainer();
            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.Orientation = Orientation.Horizontal;
            valuesGridView = newGridView();
            tablesGridView = newGridView();
            tablesGridView.ColumnHeadersVisible = false;
            splitContainer1.Panel1.Controls.Add(valuesGridView);
            splitContainer1.Panel2.Controls.Add(tablesGridView);
            Controls.Add(splitContainer1);
            ClientSize = new Size(870, 420);
            splitContainer1.SplitterDistance = 140;
            Text = "Summary Report->" + Path.GetFileName(sSession)
                + (Properties.Settings.Default.sReportGrouping.Contains("End Points") ? " [Endpoint: " : " [Datafile: ")
                + sGroupKey + "]";
            FormClosing += delegate { mainForm.miMdiKidCount--; };
        }

        private static DataGridView newGridView()
        {
            DataGridView aGridView = new DataGridView();
            aGridView.Dock = DockStyle.Fill;
            aGridView.ReadOnly = true;
            aGridView.AllowUserToAddRows = false;
            aGridView.AllowUserToDeleteRows = false;
            aGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            return aGridView;
        }

        /// <summary>
        /// Fills both grids from the group's parsers. The codes shown are those selected in the
        /// "Exports" of each parser's group, in outVars.xml order. Returns false, so that the caller
        /// does not show the window, when a group's selections or ArrayNames.xml cannot be read.
        /// </summary>
        public bool InitVariables(List<CoutParser> lstParsed)
        {
            Dictionary<string, CSumryLookUp> adLookUps = new Dictionary<string, CSumryLookUp>();
            List<string> lstCodes = new List<string>();
            foreach (CoutParser aParser in lstParsed)
            {
                if (adLookUps.ContainsKey(aParser.sGroupName))
                    continue;
                CSumryLookUp lookUp = new CSumryLookUp();
                if (!lookUp.initVars(aParser.sGroupName))
                    return false;
                adLookUps.Add(aParser.sGroupName, lookUp);
                foreach (string sCode in aParser.adOutVar.Keys)
                {
                    locateRow rowItem = lookUp.getLocRow(sCode);
                    if (rowItem != null && rowItem.Selected && !lstCodes.Contains(sCode))
                        lstCodes.Add(sCode);
                }
            }

            valuesGridView.Columns.Add("modelCol", "Model");
            foreach (string sCode in lstCodes)
            {
                if (lstParsed[0].adOutVar[sCode].DataType != "Array")
                    valuesGridView.Columns.Add(sCode, lstParsed[0].adOutVar[sCode].Desc);
            }

            // Each table's block in the array sheet: SrcRowXL is its title row, SrcColXL the first
            // column of its cells (column 0 names the model), LastRowXL its last row so far.
            Dictionary<string, arrOrientation> adSheets = new Dictionary<string, arrOrientation>();
            for (int nDx = 0; nDx < lstParsed.Count; nDx++)
            {
                CoutParser aParser = lstParsed[nDx];
                // Rows are lettered like the summary graphs: parser 0 is A, parser 1 is B.
                string sLetter = Char.ToString((Char)(65 + nDx));
                int nRow = valuesGridView.Rows.Add();
                valuesGridView.Rows[nRow].HeaderCell.Value = sLetter;
                valuesGridView.Rows[nRow].Cells[0].Value = aParser.sModel;
                for (int nCol = 1; nCol < valuesGridView.Columns.Count; nCol++)
                    valuesGridView.Rows[nRow].Cells[nCol].Value = aParser.adOutVar[valuesGridView.Columns[nCol].Name].Value;

                foreach (string sCode in lstCodes)
                {
                    if (aParser.adOutVar[sCode].DataType == "Array")
                        addTable(aParser, sLetter, aParser.adOutVar[sCode].Desc, adLookUps[aParser.sGroupName], adSheets);
                }
                // The parser builds this table only for grouped Exponential runs.
                addTable(aParser, sLetter, "Exponential AICs", adLookUps[aParser.sGroupName], adSheets);
            }
            valuesGridView.AutoResizeRowHeadersWidth(DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders);
            tablesGridView.AutoResizeRowHeadersWidth(DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders);
            mainForm.miMdiKidCount++;
            return true;
        }

        /// <summary>
        /// Adds the parser's rows of one table, headed by its letter, at the end of the table's
        /// block, starting the block (title from ArrayNames.xml and the table's header row) below
        /// the others when it is new. The blocks below move down.
        /// </summary>
        private void addTable(CoutParser aParser, string sLetter, string sTitle, CSumryLookUp lookUp, Dictionary<string, arrOrientation> adSheets)
        {
            List<List<string>> lstRows = aParser.getArrVars(sTitle);
            if (lstRows == null || lstRows.Count == 0)
                return;
            arrOrientation aOrient;
            if (!adSheets.TryGetValue(sTitle, out aOrient))
            {
                aOrient = new arrOrientation();
                aOrient.SrcRowXL = tablesGridView.Rows.Count;
                aOrient.SrcColXL = 1;
                string sSheet = lookUp.SheetName(sTitle);
                setRow(aOrient.SrcRowXL, 0, new List<string>(new string[] { sSheet.Length > 0 ? sSheet : sTitle }));
                tablesGridView.Rows[aOrient.SrcRowXL].DefaultCellStyle.Font = new Font(tablesGridView.Font, FontStyle.Bold);
                setRow(aOrient.SrcRowXL + 1, aOrient.SrcColXL, lstRows[0]);
                aOrient.LastRowXL = aOrient.SrcRowXL + 1;
                adSheets.Add(sTitle, aOrient);
            }
            for (int i = 1; i < lstRows.Count; i++)
            {
                aOrient.LastRowXL++;
                setRow(aOrient.LastRowXL, aOrient.SrcColXL, lstRows[i]);
                tablesGridView.Rows[aOrient.LastRowXL].HeaderCell.Value = sLetter;
                tablesGridView.Rows[aOrient.LastRowXL].Cells[0].Value = aParser.sModel;
                foreach (arrOrientation aBelow in adSheets.Values)
                {
                    if (aBelow.SrcRowXL > aOrient.SrcRowXL)
                    {
                        aBelow.SrcRowXL++;
                        aBelow.LastRowXL++;
                    }
                }
            }
        }

        /// <summary>
        /// Inserts a row at nRow holding the cells from column nCol on, adding columns as needed.
        /// </summary>
        private void setRow(int nRow, int nCol, List<string> lstCells)
        {
            while (tablesGridView.Columns.Count < nCol + lstCells.Count)
                tablesGridView.Columns.Add("col" + tablesGridView.Columns.Count, "");
            tablesGridView.Rows.Insert(nRow, 1);
            for (int i = 0; i < lstCells.Count; i++)
                tablesGridView.Rows[nRow].Cells[nCol + i].Value = lstCells[i];
        }
    }
}
