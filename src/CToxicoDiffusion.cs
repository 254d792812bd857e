/*
 * Prepares and presents a toxico-diffusion run over repeated-measures data. It writes the dataset
 * as tab-separated text, an R list file of options and output paths, and an R script that loads
 * that list and sources two R programs from the BMDS home folder. Afterwards it shows the run's
 * text output and five graphs. Every output path comes from one base .dax path in TheFile, either
 * by replacing ".dax" or by appending a suffix, and each path is cached on first read. DoDFile and
 * executeModel both need that base path resolved, and showFiles looks for files under those same
 * names.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;

namespace BMDS20
{
    internal class CToxicoDiffusion : CRepeatedMeasures
    {
        public CToxicoDiffusion()
        {
            ModelName = "ToxicoDiffusion_beta";
        }
        /// <summary>
        /// readDax2Datamap runs only when dataMap is null or empty, so a map that is already loaded
        /// is kept.
        /// </summary>
        public CToxicoDiffusion(string sDataFile) 
        {
            DataFile = sDataFile;
            ModelName = "ToxicoDiffusion_beta";
            if ((dataMap == null) || (dataMap.Count == 0))
                readDax2Datamap();
        }
        public CToxicoDiffusion(DataGridView dataGridView1)
            : base(dataGridView1)
        {
            ModelName = "ToxicoDiffusion_beta";
        }
        public CToxicoDiffusion(Dictionary<string, List<string>> dMap)
            : base(dMap)
        {
            ModelName = "ToxicoDiffusion_beta";
        }
        /// <summary>
        /// The base constructor already receives both files; DataFile is assigned again and the map
        /// is read only if it is still empty.
        /// </summary>
        public CToxicoDiffusion(string sDataFile, string sSetFile)
            : base(sDataFile, sSetFile) 
        {
            ModelName = "ToxicoDiffusion_beta";
            DataFile = sDataFile;
            if ((dataMap == null) || (dataMap.Count == 0))
                readDax2Datamap();
        }

        /// <summary>
        /// Cached paths, where an empty string means not yet derived. Setting one of them to empty
        /// makes its getter rebuild it on the next read.
        /// </summary>
        private string sObserved_Trajectory = "";
        private string sFitted_Trajectory = "";
        private string sResidual = "";
        private string sResidual_Grouped_By_Dose = "";
        private string sBootstrap = "";
        private string sBootStrapResult = "";
        private string sTextFile = "";
        private string sRData = "";
        private string theFile = "";
        private string sToxOut = "";
        private string sError = "";
        private string sRscript = "";


        public string SError
        {
            get { return sError; }
            set { sError = value; }
        }
        public string SRscript
        {
            get
            {
                // Derived from TheFile: for example, /tmp/run.dax gives /tmp/run.R. Replace
                // changes every ".dax" in the path, not only the extension.
                if (string.IsNullOrEmpty(sRscript))
                    sRscript = TheFile.Replace(".dax", ".R");
                return sRscript;
            }
            set { sRscript = value; }
        }
        public string TheFile
        {
            get
            {
                // Chosen once and then cached: DataFile when it is set, otherwise a freshly
                // generated temporary name.
                if (string.IsNullOrEmpty(theFile))
                {
                    char[] cc = { Path.DirectorySeparatorChar };
                    if (string.IsNullOrEmpty(DataFile))
                    {
                        // Without a data file, the folder is the system temp path, unless the
                        // sTemporaryPath setting holds a value other than "empty".
                        string t = Path.GetTempPath();
                        if (BMDS20.Properties.Settings.Default.sTemporaryPath != "empty" && !string.IsNullOrEmpty(BMDS20.Properties.Settings.Default.sTemporaryPath))
                        {
                            t = BMDS20.Properties.Settings.Default.sTemporaryPath;
                        }
                        // A backslash is appended when missing so that the file name below joins
                        // onto the folder.
                        if (!t.EndsWith("\\"))
                        {
                            t += "\\";
                        }
                        // Path.GetTempFileName creates a uniquely named empty file in the system
                        // temp folder. Only its name is kept, placed in the chosen folder and
                        // given the .dax extension; for example, tmpA1.tmp becomes tmpA1.dax in
                        // that folder.
                        theFile = Path.ChangeExtension(t + Path.GetFileName(Path.GetTempFileName()), ".dax");
                        theFile = CMiscellaneous.convBS2Slash(theFile, cc);
                    }
                    else
                        theFile = CMiscellaneous.convBS2Slash(DataFile, cc);
                }
                return theFile;
            }
            set { theFile = value; }
        }
        public string RData
        {
            get
            {
                // Reading RData reads TheFile, so the first RData read also fills theFile for the
                // getters below that use the field directly.
                if (!string.IsNullOrEmpty(sRData))
                    return sRData;

                sRData = TheFile.Replace(".dax", ".rdat"); ;

                return sRData;
            }
            set { sRData = value; }
        }
        public string ToxOut
        {
            get
            {
                // This getter reads the theFile field, not TheFile, so it depends on an earlier
                // read of TheFile, RData or SRscript. If theFile is still empty, the replaced
                // result is empty and is rebuilt on the next read.
                if (string.IsNullOrEmpty(sToxOut))
                {
                    sToxOut = theFile.Replace(".dax", ".out");
                }
                return sToxOut;
            }
            set { sToxOut = value; }
        }
        public string TextFile
        {
            get
            {
                if (string.IsNullOrEmpty(sTextFile))
                {
                    // For example, /tmp/run.dax gives /tmp/run.txt; writeTextFile writes the data
                    // here.
                    sTextFile = theFile.Replace(".dax", ".txt");
                }
                return sTextFile;
            }
            set { sTextFile = value; }
        }
        public string Observed_Trajectory
        {
            get
            {
                if (string.IsNullOrEmpty(sObserved_Trajectory))
                {
                    // Graph base names drop ".dax" and append a suffix with no extension; for
                    // example, /tmp/run.dax gives /tmp/runOT. If theFile is still empty, the
                    // cached name is just "OT". showFiles later adds .emf.
                    sObserved_Trajectory = theFile.Replace(".dax", "") + "OT";
                }
                return sObserved_Trajectory;
            }
            set { sObserved_Trajectory = value; }
        }
        public string Fitted_Trajectory
        {
            get
            {
                if (string.IsNullOrEmpty(sFitted_Trajectory))
                {
                    // For example, /tmp/run.dax gives /tmp/runFT.
                    sFitted_Trajectory = theFile.Replace(".dax", "") + "FT";
                }
                return sFitted_Trajectory;
            }
            set { sFitted_Trajectory = value; }
        }
        public string Residual
        {
            get
            {
                if (string.IsNullOrEmpty(sResidual))
                {
                    // For example, /tmp/run.dax gives /tmp/runRes.
                    sResidual = theFile.Replace(".dax", "") + "Res";
                }
                return sResidual;
            }
            set { sResidual = value; }
        }
        public string Residual_Grouped_By_Dose
        {
            get
            {
                if (string.IsNullOrEmpty(sResidual_Grouped_By_Dose))
                {
                    // For example, /tmp/run.dax gives /tmp/runResGBD.
                    sResidual_Grouped_By_Dose = theFile.Replace(".dax", "") + "ResGBD";
                }
                return sResidual_Grouped_By_Dose;
            }
            set { sResidual_Grouped_By_Dose = value; }
        }
        public string Bootstrap
        {
            get
            {
                if (string.IsNullOrEmpty(sBootstrap))
                {
                    // For example, /tmp/run.dax gives /tmp/runBStrap.
                    sBootstrap = theFile.Replace(".dax", "") + "BStrap";
                }
                return sBootstrap;
            }
            set { sBootstrap = value; }
        }
        public string BootStrapResult
        {
            get
            {
                if (string.IsNullOrEmpty(sBootStrapResult))
                {
                    // Unlike the graph paths, this one is neither cleared by executeModel nor read
                    // by showFiles.
                    sBootStrapResult = theFile.Replace(".dax", "") + "BStrapRes";
                }
                return sBootStrapResult;
            }
            set { sBootStrapResult = value; }
        }

        /// <summary>
        /// Writes only the four assigned columns, as tab-separated ASCII text, to TextFile. Header
        /// names have their spaces turned into underscores, while cell values are written as
        /// stored.
        /// </summary>
        private void writeTextFromDatamap()
        {
            int nIDX;
            string[] sDcs = new string[4];
            // Each value names a header column; these are the same four lookups as
            // getColumnAssignments, so the output column order is ANID, DOSE, TIME, RESP.
            sDcs[0] = getVarValue("ANID");
            sDcs[1] = getVarValue("DOSE");
            sDcs[2] = getVarValue("TIME");
            sDcs[3] = getVarValue("RESP");

            int[] nAssng = new int[4];
            List<string> dMap = dataMap["Header"];
            for (nIDX = 0; nIDX < sDcs.Length; nIDX++)
            {
                // IndexOf gives each chosen column's position in the header list. A name missing
                // from the header gives -1, and indexing with -1 throws
                // ArgumentOutOfRangeException, which the catch below does not take.
                nAssng[nIDX] = dMap.IndexOf(sDcs[nIDX]);
            }

            int nSize = nAssng.GetLength(0);
            StreamWriter sw = null;
            try
            {
                sw = new StreamWriter(TextFile, false, Encoding.ASCII);
                // The last column ends the line and every other column is followed by a tab; for
                // example, Animal ID, Dose, Time, Resp become Animal_ID, Dose, Time and Resp
                // separated by tabs.
                for (nIDX = 0; nIDX < nSize; nIDX++)
                {
                    if (nIDX == (nSize - 1))
                        sw.WriteLine("{0}", dMap[nAssng[nIDX]].Replace(" ", "_"));
                    else
                        sw.Write("{0}\t", dMap[nAssng[nIDX]].Replace(" ", "_"));
                }

                int nCnt = dataMap.Count;
                List<string> lst;
                // The loop expects the Header entry plus row entries keyed "1", "2" and so on, so
                // Count entries mean Count - 1 data rows. A missing row key throws
                // KeyNotFoundException.
                for (int i = 1; i < nCnt; i++)
                {
                    lst = dataMap[i.ToString()];
                    for (nIDX = 0; nIDX < nSize; nIDX++)
                    {
                        if (nIDX == (nSize - 1))
                            sw.WriteLine("{0}", lst[nAssng[nIDX]]);
                        else
                            sw.Write("{0}\t", lst[nAssng[nIDX]]);
                    }
                }
            }
            catch (FileNotFoundException fe)
            {
                MessageBox.Show(fe.Message, "File Not Found");
            }
            finally
            {
                // The writer is closed whether or not writing failed, so the file handle is
                // released.
                if (sw != null)
                    sw.Close();
            }
        }
        /// <summary>
        /// Chooses the source: the data map when it has entries, otherwise the XML in DataFile. The
        /// returned count is dataMap.Count, which includes the Header entry, in the first case. In
        /// the second case it is 0, because nCnt is never raised.
        /// </summary>
        public int writeTextFile()
        {
            if (dataMap.Count > 0)
            {
                writeTextFromDatamap();
                return dataMap.Count;
            }

            int nCnt = 0;
            try
            {
                //the DataTable has nothing but the data
                StreamWriter sw = new StreamWriter(TextFile, false, Encoding.ASCII);

                // DataFile is read as an XML DataSet. Every table is written in full, each with
                // its own header line listing all of its columns, not only the four assigned ones.
                DataSet dSet = new DataSet();
                dSet.ReadXml(DataFile);
                DataTableCollection dTables = dSet.Tables;
                StringBuilder sb = new StringBuilder();
                DataTable dTable;
                DataColumnCollection dCol;
                for (int i = 0; i < dTables.Count; i++)
                {
                    // The builder is cleared before each line so that each WriteLine holds exactly
                    // one line.
                    sb.Remove(0, sb.Length);
                    dTable = dTables[i];

                    dCol = dTable.Columns;
                    for (int nIDX = 0; nIDX < dCol.Count; nIDX++)
                    {
                        if (nIDX == (dCol.Count - 1))
                            sb.Append(string.Format("{0}", dCol[nIDX].ColumnName.Replace(" ", "_")));
                        else
                            sb.Append(string.Format("{0}\t", dCol[nIDX].ColumnName.Replace(" ", "_")));
                    }
                    sw.WriteLine(sb.ToString());

                    object[] oV = new object[dCol.Count];
                    DataRowCollection dRows = dTable.Rows;
                    for (int j = 0; j < dRows.Count; j++)
                    {
                        sb.Remove(0, sb.Length);
                        // Values are written with ToString, so a DBNull field becomes an empty
                        // string between tabs.
                        oV = dRows[j].ItemArray;
                        for (int nIDX = 0; nIDX < oV.GetLength(0); nIDX++)
                        {
                            if (nIDX == (oV.GetLength(0) - 1))
                                sb.Append(string.Format("{0}", oV[nIDX].ToString()));
                            else
                                sb.Append(string.Format("{0}\t", oV[nIDX].ToString()));
                        }
                        sw.WriteLine(sb.ToString());
                    }
                }
                sw.Flush();
                sw.Close();
            }
            catch (IOException)
            {
                // Only IOException is caught; a parse failure from ReadXml, which is not an
                // IOException, propagates to the caller.
                MessageBox.Show("Could not create data file.");
            }
            return nCnt;
        }
        /// <summary>
        /// Writes the R list file at RData that the R script loads with dget: working folder,
        /// options and output paths. Returns false without writing anything when validation reports
        /// problems.
        /// </summary>
        public override bool DoDFile()
        {
            string sRFile = RData;
            StringBuilder sb;
            // Validation runs only while validDMap is empty. A null or empty message from
            // validateDMap counts as success.
            if ((validDMap == null) || (validDMap.Count == 0))
            {
                sb = validateDMap();
                if ((sb != null) && (sb.Length > 0))
                {
                    MessageBox.Show(sb.ToString(), "Issue(s) Encountered", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            char[] cc = { Path.DirectorySeparatorChar };
            // sWorkDir is the folder of the .rdat file; it is written as workDir here and again as
            // DataDir when the list closes.
            string sWorkDir = CMiscellaneous.convBS2Slash(System.IO.Path.GetDirectoryName(sRFile), cc);

            C2R wtR = new C2R();
            wtR.open_r_file(sRFile, 0, 0, 2);
            wtR.open_r_info_list("info");
            wtR.wrt_r_info_item("workDir", sWorkDir, null);
            wtR.wrt_r_info_item("DebugFile", "", null);

            varInfo vInfo = null;

            // Each option is written according to its Location. Col entries get the "Header."
            // prefix, Std booleans become TRUE or FALSE, and Adv values are written as given or as
            // -9999. Any other Location is left out.
            foreach (string sKey in optionVars.Keys)
            {
                vInfo = optionVars[sKey];

                switch (vInfo.Location)
                {
                    case "Col":
                        wtR.wrt_r_info_item("Header." + vInfo.Name, vInfo.Value, vInfo.DataType);
                        break;
                    case "Std":
                        if (vInfo.DataType.Contains("Boolean"))
                        {
                            // Only the exact string "1" gives TRUE; "0", "true" or an empty value
                            // all give FALSE.
                            if (vInfo.Value.ToString() == "1")
                                wtR.wrt_r_info_item(vInfo.Name, "TRUE", vInfo.DataType);
                            else
                                wtR.wrt_r_info_item(vInfo.Name, "FALSE", vInfo.DataType);
                        }
                        else 
                            wtR.wrt_r_info_item(vInfo.Name, vInfo.Value, vInfo.DataType);
                        break;
                    case "Adv":
                        // Both branches give the same outcome: a Selected of "Default" writes
                        // -9999, and anything else, including an empty Selected, writes Value. For
                        // example, Selected "Default" with Value 0.95 writes -9999.
                        if (string.IsNullOrEmpty(vInfo.Selected) || vInfo.DataType == "String")
                        {
                            if (!string.IsNullOrEmpty(vInfo.Selected) && (vInfo.Selected == "Default"))
                                wtR.wrt_r_info_item(vInfo.Name, "-9999", vInfo.DataType);
                            else 
                                wtR.wrt_r_info_item(vInfo.Name, vInfo.Value, vInfo.DataType);
                        }
                        else 
                            
                        if (vInfo.Selected == "Default")
                            wtR.wrt_r_info_item(vInfo.Name, "-9999", vInfo.DataType);
                        else
                            wtR.wrt_r_info_item(vInfo.Name, vInfo.Value, vInfo.DataType);
                        break;
                    default:
                        break;
                }
            }
            // The output paths are passed in the list so the R side receives the same names that
            // executeModel clears and showFiles reads.
            wtR.wrt_r_info_item("Observed_Trajectory", Observed_Trajectory, null);
            wtR.wrt_r_info_item("Fitted_Trajectory", Fitted_Trajectory, null);
            wtR.wrt_r_info_item("Residual", Residual, null);
            wtR.wrt_r_info_item("Residual_Grouped_By_Dose", Residual_Grouped_By_Dose, null);
            wtR.wrt_r_info_item("Bootstrap", Bootstrap, null);
            wtR.wrt_r_info_item("OutFile", ToxOut, null);
            wtR.wrt_r_info_item("BStrapResult", BootStrapResult, null);
            wtR.wrt_r_info_item("DataText", TextFile, null);
            wtR.close_r_info_list("DataDir", sWorkDir, "String");
            wtR.close_r_file();

            return true;
        }

        /// <summary>
        /// Prepares a run but does not start R. It writes the data text, removes outputs left by an
        /// earlier run, then writes the R script at SRscript. IO errors are logged to errSW
        /// together with the partial script text; the returned local string stays empty.
        /// </summary>
        public string executeModel(ref ErrorLogStringWriter errSW)
        {
            string sError = "";
            StringBuilder sbRScript = new StringBuilder();
            try
            {
                // writeTextFile runs before RData is read here, so its TextFile path relies on
                // theFile having been filled earlier, for example by DoDFile.
                int nDat = writeTextFile();
                string sRFile = RData;

                // Old outputs are deleted, both the bare graph files and their .emf forms, so that
                // showFiles cannot take a previous run's files for this run's.
                if (File.Exists(ToxOut))
                    File.Delete(ToxOut);

                if (File.Exists(Observed_Trajectory))
                    File.Delete(Observed_Trajectory);
                if (File.Exists(Observed_Trajectory + ".emf"))
                    File.Delete(Observed_Trajectory + ".emf");

                if (File.Exists(Fitted_Trajectory))
                    File.Delete(Fitted_Trajectory);
                if (File.Exists(Fitted_Trajectory + ".emf"))
                    File.Delete(Fitted_Trajectory + ".emf");

                if (File.Exists(Residual))
                    File.Delete(Residual);
                if (File.Exists(Residual + ".emf"))
                    File.Delete(Residual + ".emf");

                if (File.Exists(Residual_Grouped_By_Dose))
                    File.Delete(Residual_Grouped_By_Dose);
                if (File.Exists(Residual_Grouped_By_Dose + ".emf"))
                    File.Delete(Residual_Grouped_By_Dose + ".emf");

                if (File.Exists(Bootstrap))
                    File.Delete(Bootstrap);
                if (File.Exists(Bootstrap + ".emf"))
                    File.Delete(Bootstrap + ".emf");

                // The script has three lines: source ToxicoDiffFunction.R, load the list file into
                // rVars with dget, then source ToxicoDiffProgram.R. This order defines the
                // functions and rVars before the program file is sourced.
                StreamWriter sw = new StreamWriter(SRscript, false, Encoding.ASCII);

                char[] cc = { Path.DirectorySeparatorChar };
                sbRScript.Remove(0, sbRScript.Length);
                sbRScript.Append("source(\"");
                sbRScript.Append(CMiscellaneous.convBS2Slash(CMiscellaneous.getBMDS_HOME(), cc));
                sbRScript.Append("/ToxicoDiffFunction.R");
                sbRScript.Append("\")");
                sw.WriteLine(sbRScript.ToString());

                sbRScript.Remove(0, sbRScript.Length);
                sbRScript.Append("rVars=dget(\"");
                sbRScript.Append(RData);
                sbRScript.Append("\")");
                sw.WriteLine(sbRScript.ToString());

                sbRScript.Remove(0, sbRScript.Length);
                sbRScript.Append("source(\"");
                sbRScript.Append(CMiscellaneous.convBS2Slash(CMiscellaneous.getBMDS_HOME(), cc));
                sbRScript.Append("/ToxicoDiffProgram.R");
                sbRScript.Append("\")");
                sw.WriteLine(sbRScript.ToString());
                sw.Flush();
                sw.Close();

            }
            catch (IOException e)
            {
                errSW.WriteString(string.Format("Error Message:\n{0}\n\nError Trace:\n{1}\n\nSB:{2}\n",
                    e.Message, e.StackTrace, sbRScript.ToString()));
            }

            return sError;
        }
        /// <summary>
        /// Shows the run's results: the .out file in a text window and, when all five graphs exist,
        /// a summary graph window. Any missing piece brings a message that the run ended
        /// abnormally.
        /// </summary>
        public void showFiles(Form parentFrm)
        {
            int cnt = 0;
            if (File.Exists(ToxOut))
            {
                TextIOForm theTIOForm = new TextIOForm(ToxOut);
                theTIOForm.MdiParent = parentFrm;
                theTIOForm.InitVariables(false);
                theTIOForm.Show();

                // Each sMIME row holds a graph's number, caption and file, indexed by
                // TabularPlotForm.eGraphParam. Row order is Observed_Trajectory,
                // Residual_Grouped_By_Dose, Residual, Fitted_Trajectory, Bootstrap.
                string[,] sMIME = new string[5, 3];

                for (int nIDX = 0; nIDX < 5; nIDX++)
                {
                    // Character code nIDX + 49 gives the numbers "1" to "5".
                    sMIME[nIDX, (int)TabularPlotForm.eGraphParam.eNo] = ((char)(nIDX + 49)).ToString();
                    sMIME[nIDX, (int)TabularPlotForm.eGraphParam.eCap] = "";

                    switch (nIDX)
                    {
                        case 0:
                            // A graph file without extension that has no .emf form yet is renamed
                            // to add .emf; Directory.Move also moves files. If an .emf already
                            // exists, it is used and the bare file is left in place.
                            if (File.Exists(Observed_Trajectory) && !File.Exists(Observed_Trajectory + ".emf"))
                                Directory.Move(Observed_Trajectory, Observed_Trajectory + ".emf");

                            if (File.Exists(Observed_Trajectory + ".emf"))
                                sMIME[nIDX, (int)TabularPlotForm.eGraphParam.eFile] = (Observed_Trajectory + ".emf");
                            else
                            {
                                sMIME[nIDX, (int)TabularPlotForm.eGraphParam.eFile] = "";
                                // cnt counts missing graphs; a single missing graph suppresses the
                                // whole graph window.
                                cnt++;
                            }
                            break;
                        case 1:
                            if (File.Exists(Residual_Grouped_By_Dose) && !File.Exists(Residual_Grouped_By_Dose + ".emf"))
                                Directory.Move(Residual_Grouped_By_Dose, Residual_Grouped_By_Dose + ".emf");

                            if (File.Exists(Residual_Grouped_By_Dose + ".emf"))
                                sMIME[nIDX, (int)TabularPlotForm.eGraphParam.eFile] = (Residual_Grouped_By_Dose + ".emf");
                            else
                            {
                                sMIME[nIDX, (int)TabularPlotForm.eGraphParam.eFile] = "";
                                cnt++;
                            }
                            break;
                        case 2:
                            if (File.Exists(Residual) && !File.Exists(Residual + ".emf"))
                                Directory.Move(Residual, Residual + ".emf");

                            if (File.Exists(Residual + ".emf"))
                                sMIME[nIDX, (int)TabularPlotForm.eGraphParam.eFile] = (Residual + ".emf");
                            else
                            {
                                sMIME[nIDX, (int)TabularPlotForm.eGraphParam.eFile] = "";
                                cnt++;
                            }
                            break;
                        case 3:
                            if (File.Exists(Fitted_Trajectory) && !File.Exists(Fitted_Trajectory + ".emf"))
                                Directory.Move(Fitted_Trajectory, Fitted_Trajectory + ".emf");

                            if (File.Exists(Fitted_Trajectory + ".emf"))
                                sMIME[nIDX, (int)TabularPlotForm.eGraphParam.eFile] = (Fitted_Trajectory + ".emf");
                            else
                            {
                                sMIME[nIDX, (int)TabularPlotForm.eGraphParam.eFile] = "";
                                cnt++;
                            }
                            break;
                        default:
                            if (File.Exists(Bootstrap) && !File.Exists(Bootstrap + ".emf"))
                                Directory.Move(Bootstrap, Bootstrap + ".emf");

                            if (File.Exists(Bootstrap + ".emf"))
                                sMIME[nIDX, (int)TabularPlotForm.eGraphParam.eFile] = (Bootstrap + ".emf");
                            else
                            {
                                sMIME[nIDX, (int)TabularPlotForm.eGraphParam.eFile] = "";
                                cnt++;
                            }
                            break;
                    }
                }

                if (cnt == 0)
                {
                    sumryGraphForm sGraphFrm = new sumryGraphForm("ToxicoDiffusion Output Graphs");
                    sGraphFrm.MdiParent = parentFrm;
                    // The graph window is shown only when InitVariables accepts the table.
                    if (sGraphFrm.InitVariables(sMIME))
                        sGraphFrm.Show();
                }
            }
            // The message is also shown when ToxOut is missing; in that case no window was opened.
            if (!File.Exists(ToxOut) || (cnt > 0))
            {
                MessageBox.Show(string.Format("ToxicoDiffusion run for data {0} has abnormally ended.", DataFile), "Problem Encountered");
            }
        }

        public void showDFile(Form parentFrm)
        {
            // The file is opened in a text window only if it exists; otherwise nothing happens.
            if (File.Exists(RData))
            {
                TextIOForm theForm = new TextIOForm(RData);
                theForm.MdiParent = parentFrm;
                theForm.InitVariables(false);
                theForm.Show();
            }
        }

    
        public override string ToString()
        {
            return (ModelName + "->" + base.ToString());
        }
    }
}
