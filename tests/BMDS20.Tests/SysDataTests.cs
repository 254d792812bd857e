/*
 * Loads the program's SysData files through the classes a session uses. These are the model
 * catalogue in CMiscellaneous, CBMDSModel option and (d) files, the options window, CoutParser,
 * CSumryLookUp, CRemember, DataForm, the session and tumor readers, option revision and CTenBerge
 * defaults. Helpers write a .dax file from the per-group tables in aData into a fresh folder, and
 * the header words there line up position by position with the option codes in aColumns. Calls
 * that may raise a message box run on a separate STA thread with a time limit. Each test that
 * makes a folder deletes it once its checks pass.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace BMDS20.Tests
{
    /// <summary>
    /// The data files under SysData, each loaded through the program code that reads it.
    /// </summary>
    public class SysDataTests : Home
    {
        /// <summary>A small data set per group: column headers, then rows.</summary>
        static readonly Dictionary<string, string[]> aData = new Dictionary<string, string[]>
        {
            { "Dichotomous", new[] { "Dose N Incidence", "0 50 1", "10 50 5", "50 50 20", "150 50 40" } },
            { "Continuous", new[] { "Dose N Mean StdDev", "0 10 5.1 1.2", "10 10 5.9 1.3", "50 10 7.2 1.1", "150 10 9.8 1.5" } },
            { "Nested_Dichotomous", new[] { "Dose LitterSize Incidence LitterCovariate", "0 10 1 10", "0 12 0 12",
                "25 11 2 11", "25 9 3 9", "50 10 4 10", "50 12 6 12" } },
            { "Rptd_Resp_Measures", new[] { "AnimalID Dose Time Response", "1 0 1 5.0", "1 0 2 5.2", "2 10 1 5.5",
                "2 10 2 6.3", "3 50 1 6.0", "3 50 2 8.1" } },
        };

        /// <summary>Option code of each column, per group, as the option window would assign them.</summary>
        static readonly Dictionary<string, string[]> aColumns = new Dictionary<string, string[]>
        {
            { "Dichotomous", new[] { "DOSE", "NSUB", "INCD" } },
            { "Continuous", new[] { "DOSE", "NSUB", "MEAN", "SDEV" } },
            { "Nested_Dichotomous", new[] { "DOSE", "LITS", "INCD", "LITC" } },
            { "Rptd_Resp_Measures", new[] { "ANID", "DOSE", "TIME", "RESP" } },
        };

        /// <summary>
        /// The folder name carries a GUID in N format (32 hex digits, no dashes), so repeated or
        /// parallel runs do not share a folder.
        /// </summary>
        static string newFolder()
        {
            return Folder("sysdata-" + Guid.NewGuid().ToString("N"));
        }

        static string writeDax(string sDir, string sGroup)
        {
            // Groups ending in _Alternative reuse their base group's rows, so
            // Dichotomous_Alternative writes the Dichotomous data.
            string[] aLines = aData[sGroup.Replace("_Alternative", "")];
            // Header words become XML element names, so each must be a valid name without spaces;
            // the single words in aData are.
            string[] aHeader = aLines[0].Split(' ');
            StringWriter sw = new StringWriter();
            sw.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            sw.WriteLine("<BMDSdata>");
            // Row 0 is the header, so data rows start at index 1. Each becomes one Datarows
            // element with a child per header column, e.g. Dichotomous row "0 50 1" gives
            // <Datarows><Dose>0</Dose><N>50</N><Incidence>1</Incidence></Datarows>.
            for (int r = 1; r < aLines.Length; r++)
            {
                sw.Write("<Datarows>");
                string[] aCells = aLines[r].Split(' ');
                for (int c = 0; c < aHeader.Length; c++)
                    sw.Write("<{0}>{1}</{0}>", aHeader[c], aCells[c]);
                sw.WriteLine("</Datarows>");
            }
            sw.WriteLine("</BMDSdata>");
            // The file is always named data.dax inside sDir, so a second call for the same folder
            // overwrites the first.
            string sDax = Path.Combine(sDir, "data.dax");
            File.WriteAllText(sDax, sw.ToString());
            return sDax;
        }

        /// <summary>Runs f on its own thread, so that a message box from the code fails the test instead of blocking it.</summary>
        static bool within(Func<bool> f)
        {
            // bResult is captured by the lambda and set only when f returns.
            bool bResult = false;
            Thread t = new Thread(() => bResult = f());
            // A background thread does not keep the test process alive if it is still blocked
            // after the timeout.
            t.IsBackground = true;
            // Windows Forms message boxes and dialogs need a single-threaded apartment, so the
            // thread is set to STA before it starts.
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            // Join waits at most 30000 ms (30 s). On timeout the result is false while the thread
            // keeps running, and bResult is read only after a completed Join, so it holds f's
            // return.
            return t.Join(30000) && bResult;
        }

        [Fact]
        public void CatalogueNamesEveryModelWithItsPrograms()
        {
            // The test pins both the six group names and their order as the catalogue returns
            // them.
            string[] aGroups = CMiscellaneous.getModelsByGroup("Group", "");
            Assert.Equal(new[] { "Dichotomous", "Dichotomous_Alternative", "Continuous", "Nested_Dichotomous",
                "Rptd_Resp_Measures", "Conc_x_Time" }, aGroups);
            int nModels = 0;
            foreach (string sGroup in aGroups)
            {
                foreach (object oName in CMiscellaneous.getObjectArrFromModels(sGroup, ""))
                {
                    // Conc_x_Time models run under tenberge.exe and every other group's models
                    // under bmdsmodel.exe, while all of them share bmdsplot.exe as the plotter.
                    string sExe = sGroup == "Conc_x_Time" ? "tenberge.exe" : "bmdsmodel.exe";
                    Assert.Equal(sExe, CMiscellaneous.getObjectPropModels(sGroup, oName.ToString(), "Exec"));
                    Assert.Equal("bmdsplot.exe", CMiscellaneous.getObjectPropModels(sGroup, oName.ToString(), "Plotter"));
                    nModels++;
                }
                // Each group's column table (the group name plus Col) must have at least four
                // rows, counted by the first dimension of the returned 2-D array.
                Assert.True(CMiscellaneous.popStrArrayFromModel(sGroup + "Col", "", "").GetLength(0) >= 4);
            }
            // 27 is the total over all six groups, so adding or removing a catalogue model changes
            // this count.
            Assert.Equal(27, nModels);
        }

        /// <summary>
        /// A new option file per model family (each writes its own model input), as the option window makes it (Setting.xml with the model's
        /// Defaults.xml values and the data columns), then the model input file a session run writes from it.
        /// </summary>
        [Theory]
        [InlineData("Dichotomous", "Gamma"), InlineData("Dichotomous", "Logistic"), InlineData("Dichotomous", "Multistage")]
        [InlineData("Dichotomous", "Weibull"), InlineData("Dichotomous", "Quantal-Linear"), InlineData("Dichotomous", "Dichotomous-Hill")]
        [InlineData("Dichotomous_Alternative", "Weibull-BgDose"), InlineData("Continuous", "Exponential"), InlineData("Continuous", "Hill")]
        [InlineData("Continuous", "Linear"), InlineData("Continuous", "Polynomial"), InlineData("Continuous", "Power")]
        [InlineData("Nested_Dichotomous", "NLogistic"), InlineData("Rptd_Resp_Measures", "ToxicoDiffusion_beta")]
        public void NewOptionFileRunsTheModelInputOfEachModel(string sGroup, string sModel)
        {
            string sDir = newFolder();
            string sDax = writeDax(sDir, sGroup);
            string sOpt = Path.Combine(sDir, "model.opt");

            // The empty third argument creates the model with no option file; the values below are
            // then set by code, as the option window would set them.
            CBMDSModel oModel = CMiscellaneous.createModel(sModel, sDax, "");
            oModel.GroupName = sGroup;
            Assert.True(oModel.InitVariables(new ErrorLogStringWriter()));
            // Each row of the defaults array holds an option code in column 0 and its value in
            // column 1, and both the Standard and Advanced parts are applied.
            foreach (string sPart in new[] { "Standard", "Advanced" })
            {
                string[,] aDefaults = CMiscellaneous.popStrArrayFromDefaults(sModel, sPart);
                for (int i = 0; i < aDefaults.GetLength(0); i++)
                    oModel.optionVars[aDefaults[i, 0]].Value = aDefaults[i, 1];
            }
            // Codes get header names by position, e.g. Continuous sets DOSE=Dose, NSUB=N,
            // MEAN=Mean and SDEV=StdDev.
            string[] aHeader = aData[sGroup.Replace("_Alternative", "")][0].Split(' ');
            string[] aCodes = aColumns[sGroup.Replace("_Alternative", "")];
            for (int c = 0; c < aCodes.Length; c++)
                oModel.optionVars[aCodes[c]].Value = aHeader[c];
            // SaveSetFile returns the path it wrote, and equality with sOpt confirms it saved
            // where asked.
            Assert.Equal(sOpt, oModel.SaveSetFile(sOpt));

            // A second model reads the option file back from disk, as a session run does, so the
            // whole round trip through the file is exercised.
            CBMDSModel oRun = CMiscellaneous.createModel(sModel, sDax, sOpt);
            oRun.GroupName = sGroup;
            Assert.True(oRun.InitVariables(new ErrorLogStringWriter()));
            Assert.True(oRun.validateSetfileVsData());
            // The (d) and .out paths are set by hand inside the test folder, so DoDFile writes
            // only there.
            oRun.DFilePath = Path.Combine(sDir, "model.(d)");
            oRun.OutFile = Path.Combine(sDir, "model.out");
            // DoDFile runs through within, so a message box makes the test fail after 30 s instead
            // of hanging the run.
            Assert.True(within(oRun.DoDFile));
            // ToxicoDiffusion models are checked through data.rdat in the data folder, which must
            // hold the SPRL=0.01 entry; for every other model the first line of the (d) file must
            // be the model name.
            if (sModel.Contains("ToxicoDiffusion"))
                Assert.Contains("SPRL=0.01", File.ReadAllText(Path.Combine(sDir, "data.rdat")));
            else
                Assert.Equal(sModel, File.ReadAllLines(oRun.DFilePath)[0]);
            Directory.Delete(sDir, true);
        }

        /// <summary>
        /// A session row's Option > New: the option window builds its controls from these files,
        /// takes the column choices and saves the option file.
        /// </summary>
        [Theory]
        [InlineData("Dichotomous", "Multistage"), InlineData("Dichotomous_Alternative", "Weibull-BgDose")]
        [InlineData("Continuous", "Polynomial"), InlineData("Nested_Dichotomous", "NLogistic")]
        public void OptionWindowOfEachGroupSavesANewOptionFile(string sGroup, string sModel)
        {
            string sDir = newFolder();
            string sDax = writeDax(sDir, sGroup);
            string sOpt = Path.Combine(sDir, "new.opt");
            using (mainForm oMain = new mainForm())
            {
                // eToDo.create with an empty option path sets the window up for a new option file
                // on this data file.
                CRunParams oParams = new CRunParams(eToDo.create, sModel, sGroup, sDax, "", null);
                optionsFrm oForm = new optionsFrm(oMain, ref oParams, null);
                Assert.True(oForm.InitVariables(false));
                // The window is shown before its column controls are filled, as a user would see
                // it.
                oForm.Show();
                string[] aHeader = aData[sGroup.Replace("_Alternative", "")][0].Split(' ');
                string[] aCodes = aColumns[sGroup.Replace("_Alternative", "")];
                // Setting each column control's Text by code acts as the user's column choice,
                // with header words assigned in aColumns order.
                for (int c = 0; c < aCodes.Length; c++)
                    oForm.aColCtrl[aCodes[c]].Text = aHeader[c];
                // saveAllDGV2Xml is private, so it is reached through reflection and its bool
                // result is unboxed.
                Assert.True((bool)typeof(optionsFrm).GetMethod("saveAllDGV2Xml", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(oForm, new object[] { sOpt }));
                oForm.bDataChanged = false;
                oForm.Close();
            }
            // The saved file is read back through CBMDSModel. DOSE must hold the first header
            // word, which is Dose for all four groups used here.
            CBMDSModel oModel = CMiscellaneous.createModel(sModel, sDax, sOpt);
            oModel.GroupName = sGroup;
            Assert.True(oModel.InitVariables(new ErrorLogStringWriter()));
            Assert.Equal(aData[sGroup.Replace("_Alternative", "")][0].Split(' ')[0], oModel.getVarValue("DOSE"));
            Directory.Delete(sDir, true);
        }

        [Fact]
        public void OutputLabelsAreParsed()
        {
            string sOut = Path.Combine(newFolder(), "run.out");
            // The lines are joined with \n only. Labels come both as "Name = value" and as "Data
            // File: value", so both forms are exercised.
            File.WriteAllText(sOut, string.Join("\n", new[] {
                "Model = Exponential", "Data File: /data/run.(d)", "Log-likelihood = -12.5", "AIC = 31.0",
                "", "Parameter Estimates", "Variable  Estimate", "a  5.01", "b  0.0123", "",
                "Goodness of Fit", "Dose  N  Obs Mean  Est Mean  Obs Std Dev  Scaled Residual",
                "0  10  5.1  5.0  1.2  0.26", "150  10  9.8  9.9  1.5  -0.21", "",
                "Likelihoods of Interest", "Model  Log(likelihood)  # Param's  AIC",
                "2  -12.5  3  31.0", "3  -12.1  4  32.2", "",
                "BMR = 1", "BMD = 42.7", "BMDL = 30.1", "Chi-square p-value = 0.41" }));
            CoutParser oParser = new CoutParser();
            oParser.sOutFile = sOut;
            oParser.sModel = "Exponential";
            Assert.True(oParser.getOutData2Array());
            // Each label lands in adOutVar under a short code: Model under MODEL, Data File under
            // DATAFILE, Log-likelihood under LL and Chi-square p-value under PVAL.
            Assert.Equal("Exponential", oParser.adOutVar["MODEL"].Value);
            Assert.Equal("/data/run.(d)", oParser.adOutVar["DATAFILE"].Value);
            Assert.Equal("-12.5", oParser.adOutVar["LL"].Value);
            Assert.Equal("42.7", oParser.adOutVar["BMD"].Value);
            Assert.Equal("30.1", oParser.adOutVar["BMDL"].Value);
            Assert.Equal("0.41", oParser.adOutVar["PVAL"].Value);
            // The count of 3 covers the Variable/Estimate line plus the a and b rows.
            Assert.Equal(3, oParser.getArrVars("Parameter Estimates").Count);
            // Index 2 is the second data row, after the column header line at index 0.
            Assert.Equal(new[] { "150", "10", "9.8", "9.9", "1.5", "-0.21" }, oParser.getArrVars("Goodness of Fit")[2]);
            // The Likelihoods of Interest block is stored under the model name plus AICs, keeping
            // only each row's model number and AIC. Row "3 -12.1 4 32.2" becomes {"3", "32.2"} at
            // index 2.
            Assert.Equal(new[] { "3", "32.2" }, oParser.getArrVars("Exponential AICs")[2]);
            Directory.Delete(Path.GetDirectoryName(sOut), true);
        }

        [Fact]
        public void SummaryLookupsLoadForEachSessionGroup()
        {
            // Only these four groups are checked. Each lookup must load, mark BMD as selected and
            // map the label Goodness of Fit to the sheet name GoodnessOfFit, without spaces.
            foreach (string sGroup in new[] { "Dichotomous", "Dichotomous_Alternative", "Continuous", "Nested_Dichotomous" })
            {
                CSumryLookUp oLookUp = new CSumryLookUp();
                Assert.True(oLookUp.initVars(sGroup));
                Assert.True(oLookUp.getLocRow("BMD").Selected);
                Assert.Equal("GoodnessOfFit", oLookUp.SheetName("Goodness of Fit"));
            }
        }

        [Fact]
        public void ColumnChoicesAreRememberedPerDataFile()
        {
            // A unique data file name keeps this test's remembered choices apart from those of
            // other runs, and the file itself is never written here.
            string sDax = "remember-" + Guid.NewGuid().ToString("N") + ".dax";
            Dictionary<string, Control> aCtrl = new Dictionary<string, Control>();
            // PPOS is left empty, so a blank choice is saved alongside the filled ones; the others
            // hold lower-case codes, e.g. NSUB holds nsub.
            foreach (string sCode in new[] { "DOSE", "NSUB", "INCD", "PPOS" })
                aCtrl.Add(sCode, new ComboBox { Name = sCode, Text = sCode == "PPOS" ? "" : sCode.ToLower() });
            // Success is judged by a return value greater than zero, both for the save and for the
            // read below.
            Assert.True(new CRemember(sDax, aCtrl).doRemember(CRemember.remind.save) > 0);

            // Clearing every control's text makes the read below take its values from what was
            // saved, not from the controls.
            foreach (Control oCtrl in aCtrl.Values)
                oCtrl.Text = "";
            CRemember oRead = new CRemember(sDax, aCtrl);
            Assert.True(oRead.doRemember(CRemember.remind.read) > 0);
            Assert.Equal("nsub", oRead.getColumnValue("NSUB"));
            // The test expects incd, the text of INCD; PPOS, added after INCD, is the only empty
            // control.
            Assert.Equal("incd", oRead.getLastValidNameValue("Value"));
        }

        [Fact]
        public void NewDatasetOfEachGroupGetsItsStandardHeaders()
        {
            Assert.Equal(new List<string> { "Dose", "N", "Incidence" }, CMiscellaneous.getLstGrpHeaders("Dichotomous"));
            using (mainForm oMain = new mainForm())
            {
                foreach (string sGroup in CMiscellaneous.getModelsByGroup("Group", ""))
                {
                    // Every catalogue group, Conc_x_Time included, gets a new data window, and
                    // InitVariables(true) is called for each.
                    DataForm oForm = new DataForm(sGroup, oMain);
                    Assert.True(oForm.InitVariables(true));
                    // dataGridView1 is a private field reached through reflection. A first header
                    // of Col1 would mean the group's standard headers were not applied.
                    DataGridView oGrid = (DataGridView)typeof(DataForm).GetField("dataGridView1",
                        BindingFlags.NonPublic | BindingFlags.Instance).GetValue(oForm);
                    Assert.NotEqual("Col1", oGrid.Columns[0].HeaderText);
                }
            }
        }

        [Fact]
        public void SessionAndMultiTumorFilesLoadWithTheirSchemas()
        {
            string sDir = newFolder();
            string sSsn = Path.Combine(sDir, "a.ssn");
            // The session file holds one runnable Continuous Hill row that refers to a.dax and
            // a.opt. The tumor file names its output in an OutFile attribute on the root element.
            File.WriteAllText(sSsn, "<!DOCTYPE BMDSDataSession>\n<BMDSDataSession>\n<BMDSDataModel Id=\"0\"><Group>Continuous</Group>" +
                "<Name>Hill</Name><Runnable>1</Runnable><OutFile></OutFile><DataPath>a.dax</DataPath><Setting>a.opt</Setting></BMDSDataModel>\n</BMDSDataSession>");
            string sTum = Path.Combine(sDir, "a.tum");
            File.WriteAllText(sTum, "<!DOCTYPE BMDSTumorSession>\n<BMDSTumorSession OutFile=\"a.out\">\n<BMDSTumorModel Id=\"0\">" +
                "<runCol>True</runCol><datFullCol>a.dax</datFullCol><optFullCol>a.opt</optFullCol></BMDSTumorModel>\n</BMDSTumorSession>");
            BindingFlags bf = BindingFlags.NonPublic | BindingFlags.Static;
            // readSsnFile and readTumFile are private static, so both are invoked through
            // reflection with a null target.
            DataTable dtSsn = (DataTable)typeof(CMiscellaneous).GetMethod("readSsnFile", bf).Invoke(null, new object[] { sSsn, new ErrorLog() });
            Assert.Equal("Hill", dtSsn.Rows[0]["Name"]);
            // readTumFile's second parameter is passed by reference. Invoke writes the new value
            // back into aArgs, which is how the OutFile attribute a.out comes out.
            object[] aArgs = { sTum, "", new ErrorLog() };
            DataTable dtTum = (DataTable)typeof(CMiscellaneous).GetMethod("readTumFile", bf).Invoke(null, aArgs);
            Assert.Equal("a.out", aArgs[1]);
            // The text True in runCol must load as a bool, so the cell equals true, not the string
            // "True".
            Assert.Equal(true, dtTum.Rows[0]["runCol"]);
            Directory.Delete(sDir, true);
        }

        [Fact]
        public void OptionFileIsRevisedToTheModelDefaults()
        {
            string sOpt = Path.Combine(newFolder(), "a.opt");
            // The test starts from the Setting.xml shipped under the install's SysData folder,
            // copied so the original stays untouched.
            File.Copy(Path.Combine(CMiscellaneous.getBMDS_HOME(), "SysData", "Setting.xml"), sOpt);
            // reviseOptionFile changes the copy in place, and the checks reload it as XML to read
            // DEGP and the Selected attribute of B2PA.
            CMiscellaneous.reviseOptionFile("Polynomial", sOpt);
            System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();
            xDoc.Load(sOpt);
            Assert.Equal("2", xDoc.SelectSingleNode("//DEGP").InnerText);
            Assert.Equal("Default", xDoc.SelectSingleNode("//B2PA/@Selected").Value);
            Directory.Delete(Path.GetDirectoryName(sOpt), true);
        }

        [Fact]
        public void TenBergeDefaultsAreRunnableOnceColumnsAreChosen()
        {
            CTenBerge oTB = new CTenBerge();
            Assert.Equal("Probit", oTB.getVarValue("MODEL"));
            Assert.Equal("logarithmic", oTB.getVarValue("TRANS1"));
            // Codes and headers pair by position: VAR1 with Concentration, VAR2 with Time, NSUB
            // with N and INCD with Incidence.
            string[] aCols = { "VAR1", "VAR2", "NSUB", "INCD" };
            string[] aHeaders = { "Concentration", "Time", "N", "Incidence" };
            for (int i = 0; i < aCols.Length; i++)
                oTB.optionVars[aCols[i]].Value = aHeaders[i];
            // The second argument is a colon-separated list of the parts to check. SbNotice
            // supplies the failure message if isRunnable returns false.
            Assert.True(oTB.isRunnable(true, "Columns:Model:CalculatedDose:CalculatedResponse:RatioParameters"), oTB.SbNotice);
        }
    }
}
