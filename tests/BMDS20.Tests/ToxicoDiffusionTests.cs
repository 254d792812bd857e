using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using Xunit;

namespace BMDS20.Tests
{
    /// <summary>
    /// The ToxicoDiffusion run in R: the model writes its R files and RScripting runs Rscript (found
    /// through the registry) on the engine stand-ins copied to the home folder.
    /// </summary>
    public class ToxicoDiffusionTests : Home
    {
        private static readonly string Dir = Home.Folder("ToxicoDiffusionTest");

        /// <summary>
        /// Writes a .dax of animal, dose, [day,] response rows and an option file from
        /// SysData\Setting.xml whose columns name them (time left empty when there is no day).
        /// </summary>
        private static CBMDSModel Model(string name, bool bTime)
        {
            string s = "<BMDSdata>";
            foreach (int id in new[] { 1, 2, 3, 4 })
                foreach (int day in new[] { 1, 2, 4 })
                {
                    int dose = id <= 2 ? 0 : 10;
                    // Response grows by 2 a day at dose 0 and by 0.5 a day at dose 10.
                    double resp = id + (dose == 0 ? 2.0 : 0.5) * day;
                    s += string.Format(CultureInfo.InvariantCulture, "<Datarows><Animal>{0}</Animal><Dose>{1}</Dose>{2}<Weight>{3}</Weight></Datarows>",
                        id, dose, bTime ? "<Day>" + day + "</Day>" : "", resp);
                }
            string dax = Path.Combine(Dir, name + ".dax");
            File.WriteAllText(dax, s + "</BMDSdata>");

            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(CMiscellaneous.getBMDS_HOME(), "SysData", "Setting.xml"));
            doc.SelectSingleNode("//ANID").InnerText = "Animal";
            doc.SelectSingleNode("//DOSE").InnerText = "Dose";
            doc.SelectSingleNode("//TIME").InnerText = bTime ? "Day" : "";
            doc.SelectSingleNode("//RESP").InnerText = "Weight";
            string opt = Path.Combine(Dir, name + ".opt");
            doc.Save(opt);

            CBMDSModel model = CMiscellaneous.createModel("ToxicoDiffusion_beta", dax, opt);
            model.GroupName = "Rptd_Resp_Measures";
            Assert.True(model.InitVariables(new ErrorLogStringWriter()));
            return model;
        }

        [Fact]
        public void RunWritesTheOutFileWithEachDoseGroupsSlopeAndFiveGraphs()
        {
            CBMDSModel model = Model("rm", true);

            Assert.True(model.DoDFile());
            Assert.True(new RScripting(model).executeScript());

            // The engine writes <data>.out and the graphs <data>OT, ResGBD, Res, FT and BStrap.
            string sBase = Path.Combine(Dir, "rm");
            // Table rows: dose animals obs intercept se.intercept slope ...
            string[][] rows = File.ReadAllLines(sBase + ".out").Select(l => l.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries))
                .Where(f => f.Length > 6 && (f[0] == "0" || f[0] == "10")).ToArray();
            Assert.Equal(2.0, double.Parse(rows.Single(f => f[0] == "0")[5], CultureInfo.InvariantCulture), 6);
            Assert.Equal(0.5, double.Parse(rows.Single(f => f[0] == "10")[5], CultureInfo.InvariantCulture), 6);
            foreach (string graph in new[] { "OT", "ResGBD", "Res", "FT", "BStrap" })
                using (Image image = Image.FromFile(sBase + graph))
                    Assert.True(image.Width > 0);
        }

        [Fact]
        public void DataWithoutATimeColumnIsStoppedByTheColumnCheck()
        {
            CBMDSModel model = Model("notime", false);

            Assert.Contains("Incomplete column assignment", model.validateDMap().ToString());
        }
    }
}
