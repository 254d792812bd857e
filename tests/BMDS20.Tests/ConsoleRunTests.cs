using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace BMDS20.Tests
{
    /// <summary>The console run of a session file, with the model-engine, plotter and gnuplot stand-ins.</summary>
    [Collection("Console run")]
    public class ConsoleRunTests : Home
    {
        private static string session(string sDir, params string[] aRows)
        {
            string s = "<!DOCTYPE BMDSDataSession>\n<BMDSDataSession>\n";
            for (int i = 0; i < aRows.Length; i++)
            {
                string[] a = aRows[i].Split(' ');
                s += string.Format("<BMDSDataModel Id=\"{0}\"><Group>{1}</Group><Name>{2}</Name><Runnable>1</Runnable><OutFile>{3}</OutFile>" +
                    "<DataPath>{4}</DataPath><Setting>{5}</Setting></BMDSDataModel>\n",
                    i, a[0], a[1], Path.Combine(sDir, a[1] + ".out"), Path.Combine(sDir, a[2]), Path.Combine(sDir, a[3]));
            }
            string sSsn = Path.Combine(sDir, "run.ssn");
            File.WriteAllText(sSsn, s + "</BMDSDataSession>\n");
            return sSsn;
        }

        private static double value(string sOutFile, string sLabel)
        {
            return double.Parse(Regex.Match(File.ReadAllText(sOutFile), "(?m)^" + sLabel + " = (\\S+)").Groups[1].Value, CultureInfo.InvariantCulture);
        }

        [Fact]
        public void SessionRunWritesEachRowsOutputAndGraph()
        {
            string sDir = Folder("ConsoleRun");
            WriteDax(Path.Combine(sDir, "dich.dax"), "Dose N Inc", "0 50 2", "50 50 8", "100 50 19", "200 50 33");
            WriteOpt(Path.Combine(sDir, "dich.opt"), "DOSE=Dose", "NSUB=N", "INCD=Inc");
            WriteDax(Path.Combine(sDir, "cont.dax"), "Dose N Mean SD", "0 10 5.0 1.0", "50 10 5.8 1.1", "100 10 7.1 1.2", "200 10 9.9 1.3");
            WriteOpt(Path.Combine(sDir, "cont.opt"), "DOSE=Dose", "NSUB=N", "MEAN=Mean", "SDEV=SD");
            WriteDax(Path.Combine(sDir, "nest.dax"), "Dose Litter Inc Cov", "0 10 1 10", "0 12 0 12", "50 11 3 11", "50 9 4 9", "100 10 6 10", "100 12 8 12");
            WriteOpt(Path.Combine(sDir, "nest.opt"), "DOSE=Dose", "LITS=Litter", "INCD=Inc", "LITC=Cov");
            string sSsn = session(sDir, "Dichotomous Logistic dich.dax dich.opt", "Continuous Linear cont.dax cont.opt",
                "Continuous Exponential cont.dax cont.opt", "Nested_Dichotomous NLogistic nest.dax nest.opt");

            Assert.Equal(0, CMiscellaneous.doConsoleRun(sSsn));
            foreach (string sModel in new[] { "Logistic", "Linear", "NLogistic" })
            {
                string sOut = Path.Combine(sDir, sModel + ".out");
                // The BMD lies within the doses, and the BMDL below it.
                Assert.InRange(value(sOut, "BMD"), 1.0, 200.0);
                Assert.InRange(value(sOut, "BMDL"), 0.0, value(sOut, "BMD"));
                Assert.True(File.Exists(Path.Combine(CMiscellaneous.getPath4Type(eFileTypes.tempFile), sModel + ".emf")));
            }
            Assert.True(File.Exists(Path.Combine(sDir, "M2Exponential.out")) || File.Exists(Path.Combine(sDir, "Exponential.out")));
        }

        [Fact]
        public void DataWithoutTheDoseColumnEndsInTheProgramsOwnError()
        {
            string sDir = Folder("ConsoleRunNoDose");
            WriteDax(Path.Combine(sDir, "nodose.dax"), "Conc N Inc", "0 50 2", "50 50 8", "100 50 19");
            WriteOpt(Path.Combine(sDir, "dich.opt"), "DOSE=Dose", "NSUB=N", "INCD=Inc");
            CBMDSModel model = CMiscellaneous.createModel("Logistic", Path.Combine(sDir, "nodose.dax"), Path.Combine(sDir, "dich.opt"));
            model.GroupName = "Dichotomous";
            Assert.True(model.InitVariables(new ErrorLogStringWriter()));

            // The check the model input writer makes before it writes; the run stops with its message.
            Assert.Contains("Incomplete column assignment", model.validateDMap().ToString());
        }
    }
}
