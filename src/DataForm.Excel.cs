using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ExcelDataReader;

namespace BMDS20
{
    public partial class DataForm
    {
        /// <summary>
        /// Import Data From > Excel File (*.xls): the first worksheet replaces the grid, its first
        /// row giving the column names, as the text imports do.
        /// </summary>
        private void impExcelFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog op = openImpTextFile("Excel File (*.xls)|*.xls|All Files (*.*)|*.*");
            if (op.ShowDialog() == DialogResult.OK)
            { importExcelFile(op); }
        }

        /// <summary>
        /// Reads the first worksheet of op.FileName and loads it through importTextFile as
        /// tab-separated lines. On success the dataset is named after the file, with .dax.
        /// </summary>
        public bool importExcelFile(OpenFileDialog op)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                using (FileStream fs = File.Open(op.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(fs))
                {
                    while (reader.Read())
                    {
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            object oVal = reader.GetValue(i);
                            // The text import splits at tabs, commas and spaces, so those within a
                            // cell become '_', as in column names the grid makes.
                            sb.Append(i == 0 ? "" : "\t").Append(oVal == null ? "" : Regex.Replace(oVal.ToString().Trim(), "[\t, ]+", "_"));
                        }
                        sb.AppendLine();
                    }
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Excel Import");
                return false;
            }

            if (!importTextFile(op, new StringReader(sb.ToString())))
            { return false; }

            sDataFile = System.IO.Path.GetDirectoryName(op.FileName) + "\\" + System.IO.Path.GetFileNameWithoutExtension(op.FileName) + ".dax";
            this.Text = sDataFile;
            return true;
        }
    }
}
