using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace BMDS20.Tests
{
    /// <summary>
    /// Console runs of sessions (.ssn) through the model-engine, plotter and wgnuplot stand-ins.
    /// Console runs share the static error count, so they run in one collection.
    /// </summary>
    [Collection("Console run")]
    public class ModelRunTests : Home
    {
        /// <summary>Writes a one-row session file for the model on the data and option files.</summary>
        private static string WriteSsn(string sDir, string sGroup, string sModel, string sDax, string sOpt, string sOut = "run.out")
        {
            string sSsn = Path.Combine(sDir, "run.ssn");
            File.WriteAllText(sSsn, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<!DOCTYPE BMDSDataSession>\n<BMDSDataSession>" +
                string.Format("<BMDSDataModel Id=\"1\"><Group>{0}</Group><Name>{1}</Name><Runnable>1</Runnable><OutFile>{2}</OutFile>" +
                    "<DataPath>{3}</DataPath><Setting>{4}</Setting></BMDSDataModel>", sGroup, sModel, Path.Combine(sDir, sOut), sDax, sOpt) +
                "</BMDSDataSession>\n");
            return sSsn;
        }

        private static double Value(string sText, string sLabel)
        {
            return double.Parse(Regex.Match(sText, "(?m)^" + sLabel + " = (\\S+)").Groups[1].Value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Each row's .out and graph are written, and the BMD lies between the doses whose observed
        /// change is below and above the BMR (10% extra risk, or one control standard deviation).
        /// </summary>
        [Theory]
        [InlineData("Dichotomous", "Gamma", "Dose N Inc", "0 50 1|50 50 4|100 50 11|200 50 20", "DOSE=Dose NSUB=N INCD=Inc", 50, 100)]
        [InlineData("Continuous", "Hill", "Dose N Mean Sd", "0 10 5.1 1.2|10 10 5.9 1.3|50 10 7.2 1.1|150 10 9.8 1.5", "DOSE=Dose NSUB=N MEAN=Mean SDEV=Sd BMR=1", 10, 50)]
        [InlineData("Continuous", "Exponential", "Dose N Mean Sd", "0 10 5.1 1.2|10 10 5.9 1.3|50 10 7.2 1.1|150 10 9.8 1.5", "DOSE=Dose NSUB=N MEAN=Mean SDEV=Sd BMR=1", 10, 150)]
        [InlineData("Nested_Dichotomous", "NLogistic", "Dose Lit Inc Cov", "0 10 1 10|0 12 0 12|0 11 1 11|25 11 2 11|25 9 3 9|25 10 2 10|50 10 4 10|50 12 6 12|50 11 5 11",
            "DOSE=Dose LITS=Lit INCD=Inc LITC=Cov DGRPS=3", 0, 25)]
        public void ConsoleRunWritesOutputAndGraphWithAPlausibleBmd(string sGroup, string sModel, string sColumns, string sRows, string sOptions,
            double dBelow, double dAbove)
        {
            string sDir = Folder("ModelRun" + sModel);
            string sDax = WriteDax(Path.Combine(sDir, "data.dax"), sColumns, sRows.Split('|'));
            string sOpt = WriteOpt(Path.Combine(sDir, "model.opt"), sOptions.Split(' '));

            Assert.Equal(0, CMiscellaneous.doConsoleRun(WriteSsn(sDir, sGroup, sModel, sDax, sOpt)));

            string sOut = File.ReadAllText(Path.Combine(sDir, "run.out"));
            Assert.Contains("Model = " + sModel, sOut);
            string sTemp = CMiscellaneous.getPath4Type(eFileTypes.tempFile);
            string[] aGraphs = sModel == "Exponential" ? new[] { "M2run.emf", "M3run.emf", "M4run.emf", "M5run.emf" } : new[] { "run.emf" };
            foreach (string sGraph in aGraphs)
                Assert.True(new FileInfo(Path.Combine(sTemp, sGraph)).Length > 0, sGraph);
            double dBmd = Value(sOut, "BMD"), dBmdl = Value(sOut, "BMDL");
            Assert.InRange(dBmd, dBelow, dAbove);
            Assert.InRange(dBmdl, 0, dBmd);
        }

        /// <summary>The (d) file takes the out file's name with its own extension, whatever the out extension's case.</summary>
        [Fact]
        public void ConsoleRunWithAnUpperCaseOutExtension()
        {
            string sDir = Folder("ModelRunUpperOut");
            string sDax = WriteDax(Path.Combine(sDir, "data.dax"), "Dose N Inc", "0 50 1", "50 50 4", "100 50 11", "200 50 20");
            string sOpt = WriteOpt(Path.Combine(sDir, "model.opt"), "DOSE=Dose", "NSUB=N", "INCD=Inc");
            using (Timer t = new Timer { Interval = 200 })
            {
                // A dialog here means a lost file; it is closed, so that the run ends and the test fails.
                t.Tick += (s, e) => { foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name.Contains("MessageBox")).ToList()) box.Close(); };
                t.Start();
                Assert.Equal(0, CMiscellaneous.doConsoleRun(WriteSsn(sDir, "Dichotomous", "Gamma", sDax, sOpt, "RUN.OUT")));
            }
            Assert.Contains("Model = Gamma", File.ReadAllText(Path.Combine(sDir, "RUN.OUT")));
            Assert.Equal("Gamma", File.ReadAllLines(Path.Combine(sDir, "RUN.(d)"))[0]);
        }

        /// <summary>A data file without the option file's dose column stops the row with the program's own message.</summary>
        [Fact]
        public void MissingDoseColumnEndsInTheProgramsMessage()
        {
            string sDir = Folder("ModelRunNoDose");
            string sDax = WriteDax(Path.Combine(sDir, "data.dax"), "Amount N Inc", "0 50 1", "50 50 4", "100 50 11", "200 50 20");
            string sOpt = WriteOpt(Path.Combine(sDir, "model.opt"), "DOSE=Dose", "NSUB=N", "INCD=Inc");
            string sMessage = null;
            using (Timer t = new Timer { Interval = 200 })
            {
                // The console run shows the column message in a dialog; read and close it.
                t.Tick += (s, e) =>
                {
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name.Contains("MessageBox"));
                    if (box == null) return;
                    sMessage = box.Text;
                    box.Close();
                };
                t.Start();
                Assert.Equal(1, CMiscellaneous.doConsoleRun(WriteSsn(sDir, "Dichotomous", "Gamma", sDax, sOpt)));
            }
            Assert.Equal("Issue(s) Encountered", sMessage);
            Assert.False(File.Exists(Path.Combine(sDir, "run.out")));
        }
    }
}
