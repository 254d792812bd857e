/*
 * Writes the dichotomous-model input file and fills dose/response tables from either the in-memory
 * data map or the XML data document. DoDFile writes, in order: header lines (skipped when
 * appending to an alternate file), the observation count, one option line chosen by model name,
 * the BMR line, three parameter rows and one dose/positive/negative row per observation. Option
 * values come through getVarValue, and each per-parameter setting is a string whose part before
 * the last colon names its kind (Specified or Initialized) and whose part after it is the value.
 * Both popArrayFromData overloads use one five-column layout: dose, positive, negative, subject
 * count and percent. In both, -9999 marks a missing value, and negatives are derived as subject
 * count minus positives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Xml.Linq;

namespace BMDS20
{
    /// <summary>
    /// Every constructor shown sets GroupName to Dichotomous; the model-specific output in DoDFile
    /// is chosen by testing ModelName text such as Multistage, Probit, Logistic, Weibull or
    /// Dichotomous-Hill.
    /// </summary>
    public class CDichotomous : CBMDSModel
    {
        /// <summary>
        /// When true, DoDFile writes MS_Combo in place of the model name and the tumor count in
        /// place of the output file. For Multistage it also adds the data file name to the
        /// observation line.
        /// </summary>
        private bool bMultiTumor;
        /// <summary>
        /// Written by DoDFile as the fourth header line when isMultiTumor is set.
        /// </summary>
        private int nTumors;
        private int nRun;
        /// <summary>
        /// Empty means DoDFile writes a fresh file at DFilePath. Any other value makes it append
        /// to, or create, this path and skip the four header lines.
        /// </summary>
        string sAltDFile = "";
        /// <summary>
        /// Values match the column indices the popArrayFromData overloads fill: dose 0, positive 1,
        /// negative 2, subject count 3, percent 4.
        /// </summary>
        enum eDicho { Dose = 0, Pos_Resp = 1, Neg_Resp = 2, Total = 3, Perc_Pos = 4 };

        public int NRun
        {
            get { return nRun; }
            set { nRun = value; }
        }

        public CDichotomous()
        {
            GroupName = "Dichotomous";
        }

        /// <summary>
        /// Sets only SettingFile and the group name, relying on the base default constructor rather
        /// than passing anything to the base.
        /// </summary>
        private CDichotomous(string sSetFile)
        {
            SettingFile = sSetFile;

            GroupName = "Dichotomous";
        }
        public CDichotomous(string sDat, string sSet)
            : base(sDat, sSet)
        {
            GroupName = "Dichotomous";
        }
        public CDichotomous(DataGridView dataGridView1)
            : base(dataGridView1)
        {
            GroupName = "Dichotomous";
        }
        public CDichotomous(Dictionary<string, List<string>> dMap) : base(dMap)
        {
            GroupName = "Dichotomous";
        }


        ~CDichotomous()
        {
        }

        public int Tumors
        {
            get
            {
                return nTumors;
            }
            set
            {
                nTumors = value;
            }
        }
        public string AltDFile //probit only for now
        {
            get
            {
                return sAltDFile;
            }
            set
            {
                sAltDFile = value;
            }
        }

        public bool isAltDFile
        {
            get { return !String.IsNullOrEmpty(sAltDFile); }
        }

        public bool isMultiTumor
        {
            get { return bMultiTumor; }
            set { bMultiTumor = value; }
        }


        /// <summary>
        /// Returns false after showing a message box when validation fails or any exception is
        /// caught, otherwise true. The data document and loadXmlOptionDoc are handled first, so
        /// later getVarValue calls and DataFile-based lines are written after both.
        /// </summary>
        public override bool DoDFile()
        {
            bool bBar = true;
            try
            {
                //DAX
                if (xDocDataFile == null)
                {
                    // Loaded once and kept in xDocDataFile, which the popArrayFromData overloads
                    // also reuse.
                    xDocDataFile = new XmlDocument();
                    xDocDataFile.Load(DataFile);
                }
                loadXmlOptionDoc();

                StringBuilder sBuild = new StringBuilder("");
                string[] tFile;
                char[] delimiterChar = { ' ', '~' };

                StreamWriter fileWrite;

                // An existing alternate file is appended to, so its earlier contents are kept;
                // DFilePath is always overwritten by CreateText.
                if (isAltDFile) //probit...
                {
                    if(File.Exists(AltDFile))
                        fileWrite = File.AppendText(AltDFile);
                    else
                        fileWrite = File.CreateText(AltDFile);
                }
                else
                {
                    fileWrite = File.CreateText(DFilePath);
                }
                
                // The inner try lets finally close the writer on success, on the validation return
                // and after an exception.
                try
                {
                    // Header lines are written only for the main file: model name, notes, data
                    // file path, then output file or tumor count.
                    if (!isAltDFile)
                    {
                        if (isMultiTumor)
                        {
                            sBuild.Append("MS_Combo");
                        }
                        else
                        {
                            sBuild.Append(ModelName);
                        }
                        fileWrite.WriteLine(sBuild.ToString());

                        // Empty user notes become the fixed label BMDS_Model_Run; otherwise spaces
                        // are replaced with underscores.
                        if (String.IsNullOrEmpty(getVarValue("USERNOTES")))
                        {
                            fileWrite.WriteLine("BMDS_Model_Run");
                        }
                        else
                        {
                            fileWrite.WriteLine(CMiscellaneous.replSpaceWithUnderscore(getVarValue("USERNOTES")));
                        }

                        sBuild.Remove(0, sBuild.Length);
                        // Splitting on space and '~' and joining the pieces drops those
                        // characters; e.g. "my data~1.dax" becomes "mydata1.dax".
                        tFile = DataFile.Split(delimiterChar);
                        for (int jj = 0; jj < tFile.Length; jj++)
                        {
                            sBuild.Append(tFile[jj]);
                        }
                        fileWrite.WriteLine(String.IsNullOrEmpty(DataFile) ? "NoDataFile" : CMiscellaneous.replSpaceWithUnderscore(sBuild.ToString()));

                        if (isMultiTumor)
                        {
                            fileWrite.WriteLine(Tumors);
                        }
                        else
                        {
                            fileWrite.WriteLine(CMiscellaneous.replSpaceWithUnderscore(OutFile));
                        }
                    }

                    #region dmap
                    // Validation runs only when no validated map exists yet. A non-empty error
                    // text stops the write and returns false, leaving any header lines already
                    // written in the file.
                    if (this.validDMap == null || this.validDMap.Count == 0)
                    {
                        StringBuilder valErr = this.validateDMap();
                        if (valErr.Length > 0)
                        {
                            MessageBox.Show(valErr.ToString(), "Issue(s) Encountered", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }

                    // Multistage lines carry DEGP, which also sets how many coefficient parameters
                    // follow below, and for multi-tumor runs the data file name without its
                    // directory; other models write only the observation count.
                    if (ModelName.Contains("Multistage"))
                    {
                        fileWrite.WriteLine("{0} {1} {2}",
                            mnObservations, getVarValue("DEGP"), isMultiTumor ? Path.GetFileName(DataFile) : "");
                    }
                    else
                    {
                        fileWrite.WriteLine("{0}", mnObservations);
                    }
                    //3rd line of .d file changes based on model run...

                    if (ModelName.Contains("Probit") || ModelName.Contains("Logistic") || ModelName == "Dichotomous-Hill")
                    {
                        // Option lines differ by model: Hill writes six values, while Logistic and
                        // Probit add LOGDOS as the fifth value. Each line ends with two literal
                        // zeros.
                        if (ModelName == "Dichotomous-Hill")
                        {
                            fileWrite.WriteLine("{0} {1} {2} {3} {4} {5} 0 0",
                                getVarValue("ITER"), getVarValue("RELF"), getVarValue("PARM"),
                                getVarValue("BMDLC"), getVarValue("SLREST"), getVarValue("BMDC"));
                        } 
                        else if (ModelName.Contains("Logistic") || ModelName.Contains("Probit"))
                        {
                            fileWrite.WriteLine("{0} {1} {2} {3} {4} {5} {6} 0 0",
                                getVarValue("ITER"), getVarValue("RELF"), getVarValue("PARM"),
                                getVarValue("BMDLC"), getVarValue("LOGDOS"),
                                getVarValue("SLREST"), getVarValue("BMDC"));
                        }
                        else
                        {
                            fileWrite.WriteLine("{0} {1} {2} {3} {4} {5} {6} 0 0",
                                getVarValue("ITER"), getVarValue("RELF"), getVarValue("PARM"),
                                getVarValue("BMDLC"), getVarValue("LGIV"), getVarValue("SLREST"), getVarValue("BMDC"));
                        }
                    }
                    else if (ModelName.Contains("Multistage"))
                    {
                        // Multistage puts BEREST in the fifth slot; its trailing zeros are passed
                        // as arguments rather than literals but print the same.
                        fileWrite.WriteLine("{0} {1} {2} {3} {4} {5} {6} {7}",
                            getVarValue("ITER"), getVarValue("RELF"), getVarValue("PARM"),
                            getVarValue("BMDLC"), getVarValue("BEREST"), getVarValue("BMDC"), 0, 0);
                    }
                    else
                    {
                        // For Weibull models without BgDose in the name, the fifth slot is 1 when
                        // PWREST is 1 and LOBPWR otherwise; e.g. PWREST 0 and LOBPWR 0.5 writes
                        // 0.5. Every other model here writes PWREST directly.
                        fileWrite.WriteLine("{0} {1} {2} {3} {4} {5} 0 0",
                            getVarValue("ITER"), getVarValue("RELF"), getVarValue("PARM"),
                            getVarValue("BMDLC"),
                            ModelName.Contains("Weibull") && !ModelName.Contains("BgDose") ?
                                getVarValue("PWREST") == "1" ? "1" : getVarValue("LOBPWR") : getVarValue("PWREST"),
                            getVarValue("BMDC"));
                    }

                    // Risk type is coded 0 for Extra and 1 for any other value.
                    fileWrite.WriteLine("{0} {1} {2}",
                        getVarValue("BMR"),
                        getVarValue("RISK") == "Extra" ? "0" : "1",
                        getVarValue("COLEV"));

                    // These variables first hold option keys and then, after lookup, the stored
                    // "Kind:value" strings.
                    String sBKPA = null, sSLPA = null, sPOPA = null, bBPA = null, sGPAR = null;
                    // Gamma, Weibull and Quantal-Linear use BKPA, SLPA and POPA. Logistic and
                    // Probit replace the third key with INPA. Hill maps four keys and keeps SLPA's
                    // setting in bBPA.
                    if (ModelName.Contains("Gamma") || ModelName.Contains("Weibull") || ModelName == "Quantal-Linear")
                    {
                        //the multistage models are included below this so keep in mind with .exe that don't have the DEGP row
                        // other than array is in a different format
                        sBKPA = "BKPA";
                        sSLPA = "SLPA";
                        sPOPA = "POPA";
                    }
                    else if (ModelName.Contains("Logistic") || ModelName.Contains("Probit") || ModelName == "Dichotomous-Hill")
                    {
                        if (ModelName == "Dichotomous-Hill")
                        {
                            sBKPA = "VPAR";
                            sSLPA = "GPAR";
                            sPOPA = "INPA";
                            bBPA = "SLPA";
                        }
                        else
                        {
                            sBKPA = "BKPA";
                            sSLPA = "SLPA";
                            sPOPA = "INPA";
                        }
                    }

                    if (!ModelName.Contains("Multistage"))
                    {
                        sBKPA = getVarValue(sBKPA);
                        sSLPA = getVarValue(sSLPA);
                        sPOPA = getVarValue(sPOPA);

                        // The text before the last colon names the setting kind; e.g.
                        // "Specified:0.25" gives kind Specified and value 0.25. A string with no
                        // colon makes LastIndexOf return -1, so Substring throws and the inner
                        // catch reports it.
                        string strBKPA = sBKPA.Substring(0, sBKPA.LastIndexOf(":"));
                        string strSLPA = sSLPA.Substring(0, sSLPA.LastIndexOf(":"));
                        string strPOPA = sPOPA.Substring(0, sPOPA.LastIndexOf(":"));
                        if (ModelName == "Dichotomous-Hill")
                        {
                            bBPA = getVarValue(bBPA);
                            // sGPAR holds the kind of the SLPA setting looked up through bBPA and
                            // is compared alongside the other three below.
                            sGPAR = bBPA.Substring(0, bBPA.LastIndexOf(":"));
                        }

                        //not a great solution
                        //logit, probit and dicho-hill use a different format in the datarows...
                        if (ModelName == "Dichotomous-Hill")
                        {
                            // First parameter row: specified values, with -9999 for each parameter
                            // that is not fixed.
                            fileWrite.WriteLine("{0} {1} {2} {3}", strBKPA == "Specified" ? sBKPA.Substring(sBKPA.LastIndexOf(":") + 1) : "-9999",
                                                                    strSLPA == "Specified" ? sSLPA.Substring(sSLPA.LastIndexOf(":") + 1) : "-9999",
                                                                    strPOPA == "Specified" ? sPOPA.Substring(sPOPA.LastIndexOf(":") + 1) : "-9999",
                                                                    sGPAR == "Specified" ? bBPA.Substring(bBPA.LastIndexOf(":") + 1) : "-9999");
                        }
                        else
                        {
                            // Quantal-Linear always writes 1 in the third specified slot, whatever
                            // POPA holds.
                            fileWrite.WriteLine("{0} {1} {2}", strBKPA == "Specified" ? sBKPA.Substring(sBKPA.LastIndexOf(":") + 1) : "-9999",
                                                            strSLPA == "Specified" ? sSLPA.Substring(sSLPA.LastIndexOf(":") + 1) : "-9999",
                                                            ModelName == "Quantal-Linear" ? "1" : (strPOPA == "Specified" ? sPOPA.Substring(sPOPA.LastIndexOf(":") + 1) : "-9999"));
                        }

                        if (ModelName == "Dichotomous-Hill")
                        {
                            // Flag row: 1 when at least one parameter has an initial value, else
                            // 0.
                            fileWrite.WriteLine("{0}", (strBKPA == "Initialized" || strSLPA == "Initialized" || strPOPA == "Initialized" || sGPAR == "Initialized") ? "1" : "0");
                        }
                        else
                        {
                            fileWrite.WriteLine("{0}", (strBKPA == "Initialized" || strSLPA == "Initialized" || strPOPA == "Initialized") ? "1" : "0");
                        }

                        if (ModelName == "Dichotomous-Hill")
                        {
                            // Third row: initial values, with -9999 where a parameter was not
                            // initialized. A setting of any other kind appears as -9999 in both
                            // value rows.
                            fileWrite.WriteLine("{0} {1} {2} {3}", strBKPA == "Initialized" ? sBKPA.Substring(sBKPA.LastIndexOf(":") + 1) : "-9999",
                                                        strSLPA == "Initialized" ? sSLPA.Substring(sSLPA.LastIndexOf(":") + 1) : "-9999",
                                                        strPOPA == "Initialized" ? sPOPA.Substring(sPOPA.LastIndexOf(":") + 1) : "-9999",
                                                        sGPAR == "Initialized" ? bBPA.Substring(bBPA.LastIndexOf(":") + 1) : "-9999");
                        }
                        else
                        {
                            fileWrite.WriteLine("{0} {1} {2}", strBKPA == "Initialized" ? sBKPA.Substring(sBKPA.LastIndexOf(":") + 1) : "-9999",
                                                        strSLPA == "Initialized" ? sSLPA.Substring(sSLPA.LastIndexOf(":") + 1) : "-9999",
                                                        strPOPA == "Initialized" ? sPOPA.Substring(sPOPA.LastIndexOf(":") + 1) : "-9999");
                        }
                    }
                    else
                    {
                        // Multistage builds the same three rows from BKPA followed by B1PA through
                        // BnPA, where n is DEGP; e.g. DEGP 2 yields three entries per row. sBuild
                        // collects specified values and sPrev collects initial ones.
                        String sBKPA1;
                        int nInitializedCount = 0;
                        StringBuilder sPrev = new StringBuilder("");
                        sBuild.Remove(0, sBuild.Length);

                        sBKPA = getVarValue("BKPA");
                        sBKPA1 = sBKPA.Substring(0, sBKPA.LastIndexOf(":"));
                        nInitializedCount += sBKPA1 == "Initialized" ? 1 : 0;
                        sBuild.Append(sBKPA1 == "Specified" ? sBKPA.Substring(sBKPA.LastIndexOf(":") + 1) : "-9999");
                        sPrev.Append(sBKPA1 == "Initialized" ? sBKPA.Substring(sBKPA.LastIndexOf(":") + 1) : "-9999");

                        sBKPA = getVarValue("DEGP");
                        // int.Parse throws when DEGP is not an integer, and the inner catch
                        // reports it.
                        int nDegP = int.Parse(sBKPA);
                        for (int jj = 0; jj < nDegP; jj++)
                        {
                            sSLPA = String.Format("B{0}PA", jj + 1);
                            sPOPA = getVarValue(sSLPA);
                            sBKPA1 = sPOPA.Substring(0, sPOPA.LastIndexOf(":"));
                            nInitializedCount += sBKPA1 == "Initialized" ? 1 : 0;
                            sBuild.Append(" ");
                            sPrev.Append(" ");
                            sBuild.Append(sBKPA1 == "Specified" ? sPOPA.Substring(sPOPA.LastIndexOf(":") + 1) : "-9999");
                            sPrev.Append(sBKPA1 == "Initialized" ? sPOPA.Substring(sPOPA.LastIndexOf(":") + 1) : "-9999");
                        }

                        fileWrite.WriteLine(sBuild.ToString());
                        // Any initialized entry, the background included, sets the flag to 1.
                        fileWrite.WriteLine(nInitializedCount > 0 ? 1 : 0);
                        fileWrite.WriteLine(sPrev.ToString());
                    }
                    //This section guarantees that the percent or proportion available to the .exe is consistent with that
                    //found in the data table. 
                    bool isLevelPpos = String.IsNullOrEmpty(getVarValue("PPOS"));
                    // isLevelPpos is read before calculateDoseGroups runs; it is true when no
                    // percent column is assigned, meaning the response column already holds
                    // counts.
                    calculateDoseGroups();
                    // Column header line: the dose and response column names, then the fixed label
                    // NEGATIVE_RESPONSE.
                    fileWrite.WriteLine("{0} {1} {2}", getVarValue("DOSE"),
                                                        String.IsNullOrEmpty(getVarValue("PPOS")) ? getVarValue("INCD") : getVarValue("PPOS"),
                                                        "NEGATIVE_RESPONSE");

                    // Column names used as keys into validDMap, in the order dose, response,
                    // subject count; getColumnAssignments puts the count second instead.
                    string[] aChoices = { getVarValue("DOSE"), 
                                        String.IsNullOrEmpty(getVarValue("PPOS")) ? getVarValue("INCD") : getVarValue("PPOS"), 
                                        getVarValue("NSUB")
                                    };
                    // Each row writes dose, positive count and negative count. For example, 50
                    // subjects at 20 percent gives 10 and 40, and 50 subjects with incidence 12
                    // gives 12 and 38. The arguments are strings, so the F format does not change
                    // them.
                    for (int i = 0; i < mnObservations; i++)
                    {
                        fileWrite.WriteLine("{0:F} {1:F} {2:F}", validDMap[aChoices[0]][i], 
                            computePPos(isLevelPpos, validDMap[aChoices[2]][i], validDMap[aChoices[1]][i]),
                            computeNegResp(isLevelPpos, validDMap[aChoices[2]][i], validDMap[aChoices[1]][i])
                        );
                    }

                    #endregion


                }
                catch (Exception err)
                {
                    // Any failure while writing, including a parse error in the row helpers, is
                    // reported here and makes the method return false.
                    bBar = false;
                    MessageBox.Show("File could not be opened or read.\r\n" +
                    "Please verify that the filename is correct, and that you have read permissions for the desired " +
                    "directory.\r\n\r\nException: " + err.Message,
                    "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    // Closing here releases the file on every path through the inner try.
                    if (fileWrite != null)
                    {
                        fileWrite.Close();
                    }
                }

            }
            catch (IOException ioErr)
            {
                // Reached for I/O errors outside the inner try, such as loading the data document
                // or opening the output file.
                bBar = false;
                MessageBox.Show("File could not be opened or read (Probit).\r\n" +
                "Please verify that the filename is correct, and that you have read permissions for the desired " +
                "directory.\r\n\r\nException: " + ioErr.Message,
                "File Access Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ouch)
            {
                bBar = false;
                MessageBox.Show(ouch.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return bBar;
        }


        #region PoorMansSetter
        #region Dichotomous .d file population/manipulation
        /// <summary>
        /// When bIncd is true, IncdPPos is already a count and negatives are N minus it; otherwise
        /// IncdPPos is a percent of N. Parsing follows the current culture and throws on
        /// non-numeric text.
        /// </summary>
        private string computeNegResp(bool bIncd, string N, string IncdPPos)
        {
            double negResp = 0;
            double dN = double.Parse(N);
            double dIncdPPos = double.Parse(IncdPPos);
            if (bIncd)
            {
                negResp = dN - dIncdPPos;
            }
            else
            {
                //percent positive responses
                negResp = dN - ((dN * dIncdPPos) / 100);
            }

            return negResp.ToString();
        }
        /// <summary>
        /// Counterpart of computeNegResp: it returns the count itself, or N times the percent over
        /// 100; e.g. N 40 and 25 percent gives 10.
        /// </summary>
        private string computePPos(bool bIncd, string N, string IncdPPos)
        {
            double posResp = 0;
            double dN = double.Parse(N);
            double dIncdPPos = double.Parse(IncdPPos);
            if (bIncd)
            {
                posResp = dIncdPPos;
            }
            else
            {
                //percent positive responses
                posResp = (dN * dIncdPPos) / 100;
            }

            return posResp.ToString();
        }
        /// <summary>
        /// Fills one array row per Datarows element of the XML data document, matching child
        /// element names against the column assignments. The array needs at least as many rows as
        /// there are elements, and five columns.
        /// </summary>
        public override void popArrayFromData(double[,] aDouble)
        {
            string[] aChoices = {getVarValue("DOSE"), getVarValue("NSUB"), 
                                    String.IsNullOrEmpty(getVarValue("PPOS")) ? getVarValue("INCD") : getVarValue("PPOS")};

            bool bLevelPpos = String.IsNullOrEmpty(getVarValue("PPOS"));
			if (xDocDataFile == null) {xDocDataFile = new XmlDocument(); xDocDataFile.Load(DataFile);}

            int nIndex, nLevel, nRow, jj;
            XmlNodeList xDataRows;
            XmlNode xRow, xNode;
            XmlElement evRoot = xDocDataFile.DocumentElement;
            xDataRows = evRoot.GetElementsByTagName("Datarows");
            for (nRow = 0; nRow < xDataRows.Count; nRow++)
            {
                xRow = xDataRows.Item(nRow);

                for (jj = 0; jj < xRow.ChildNodes.Count; jj++)
                {
                    xNode = xRow.ChildNodes.Item(jj);

                    //far easier to do this in a loop while memory isn't an issue
                    nIndex = Array.IndexOf(aChoices, xNode.Name);
                    // Array.IndexOf returns the first match, so if two assignments share a name,
                    // only the first slot is filled.
                    if (nIndex > -1)
                    {
                        switch (nIndex)
                        {
                            // Column 1 is reset to -9999, then the dose is stored in column 0
                            // below.
                            case 0:
                                //assure dichotomous doesn't use the specified dose group
                                aDouble[nRow, 1] = double.Parse("-9999");
                                break;
                            // The subject count is stored in column 3.
                            case 1:
                                nIndex = 3;
                                break;
                            // Incidence goes to column 1 and clears column 4; a percent goes to
                            // column 4 and clears column 1.
                            case 2:
                                nIndex = bLevelPpos ? 1 : 4;
                                nLevel = bLevelPpos ? 4 : 1;
                                aDouble[nRow, nLevel] = double.Parse("-9999");
                                break;
                        }
                        // Empty elements become -9999.
                        aDouble[nRow, nIndex] = double.Parse(String.IsNullOrEmpty(xNode.InnerText) ? "-9999" : xNode.InnerText);
                    }
                }
            }

            // Second pass: a percent row gets its positive count as N times percent over 100, then
            // negatives are computed as N minus positives; e.g. N 40 at 25 percent gives 10 and
            // 30.
            for (nRow = 0; nRow < xDataRows.Count; nRow++)
            {
                //positive responses
                if (!bLevelPpos)
                {
                    aDouble[nRow, 1] = ((aDouble[nRow, 3] * aDouble[nRow, 4]) / 100);
                }
                //negative responses
                aDouble[nRow, 2] = aDouble[nRow, 3] - aDouble[nRow, 1];
            }

        }

        private string getIncdPpos(bool isIncd, string sNsub, string sIncdPpos)
        {
            StringBuilder result = new StringBuilder();
            
            double nSub_result = 0;
            if (!double.TryParse(sNsub, out nSub_result))
            {//default
                nSub_result = -9999;
            }
            double ipp_result = double.Parse(sIncdPpos);

            return result.ToString();
        }

        /// <summary>
        /// Order is dose, subject count, then the percent column name when PPOS is set, else the
        /// incidence name.
        /// </summary>
        public override string[] getColumnAssignments() { return new string[] { getVarValue("DOSE"), getVarValue("NSUB"),
                                                            String.IsNullOrEmpty(getVarValue("PPOS")) ? getVarValue("INCD") : getVarValue("PPOS") }; }


        /// <summary>
        /// Returns null when there is no data map. It returns a message when fewer than three
        /// column names are assigned, and otherwise whatever validateData reports.
        /// </summary>
        public override StringBuilder validateDMap()
        {
            StringBuilder sError = null;
            int nValid = 0;
            if (dataMap == null || dataMap.Count == 0)
            {
                return sError;
            }

            string[] aChoices = getColumnAssignments();
            for (int i = 0; i < aChoices.Length; i++)
            {
                // This test passes only for a null name; an empty name is caught by the count
                // check below.
                if (aChoices[i] == null && String.IsNullOrEmpty(aChoices[i]))
                {//big issue....
                    return new StringBuilder("Incomplete column assignment in option file.\nPlease review and fix the option file.");
                }
                if (!String.IsNullOrEmpty(aChoices[i])) { nValid++; }
            }

            // For example, if neither PPOS nor INCD is assigned, only two names are counted and
            // this check fails.
            if (nValid != 3)//incidence or percent as well...
            {//big issue....
                return new StringBuilder("Incomplete column assignment in option file.\nPlease review and fix the option file.");
            }

            sError = validateData(aChoices);
            return sError;
        }

        #endregion
        #region scratch that, try to be more genric (for now)
        /// <summary>
        /// Fills a string table from the in-memory dataMap when it holds a Header entry plus at
        /// least one row, else from the XML Datarows elements. Map rows are keyed by their index as
        /// text, starting at "0".
        /// </summary>
        public void popArrayFromData(string[,] aDouble)
        {
            string[] aChoices = {getVarValue("DOSE"), getVarValue("NSUB"), 
                                    String.IsNullOrEmpty(getVarValue("PPOS")) ? getVarValue("INCD") : getVarValue("PPOS")};

            for (int ii = 0; ii < aChoices.Length; ii++)
            {
                if (aChoices[ii] == null && String.IsNullOrEmpty(aChoices[ii]))
                {//big issue....
                    MessageBox.Show("Incomplete column assignment in option file.\nPlease review and fix the option file.",
                        "Option File Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            bool bLevelPpos = String.IsNullOrEmpty(getVarValue("PPOS"));

            // The Header entry is not a data row, so it is left out of the count; e.g. a map with
            // Header, 0 and 1 gives two rows.
            int _maxRows = dataMap.Count - 1;
            bool bFromMem = _maxRows > 0;
            int colCnt = 0;
            string sData = "";
            int nIndex, nRow, jj, kk;
            XmlNodeList xDataRows = null;
            XmlNode xRow = null;
            List<string> lVal = null;
            string[] _heading = null;
            // In the XML path, the row count is the number of Datarows elements.
            if (!bFromMem)
            {
                //DAX
                if (xDocDataFile == null) { xDocDataFile = new XmlDocument(); xDocDataFile.Load(DataFile); }
                XmlElement evRoot = xDocDataFile.DocumentElement;
                xDataRows = evRoot.GetElementsByTagName("Datarows");
                if (xDataRows == null) { return;}
                _maxRows = xDataRows.Count;
            }
            else
            {
                // Header names are copied so that cell kk of each row is matched by the name at
                // the same position. Each row list must be no longer than the header.
                lVal = dataMap["Header"];
                _heading = new string[lVal.Count];
                for (kk = 0; kk < lVal.Count; kk++) { _heading[kk] = lVal[kk]; }
            }

            // Every cell starts as -9999, so unassigned or unfilled columns read as missing.
            for (nRow = 0; nRow < _maxRows; nRow++)
            {
                for (jj = 0; jj < 5; jj++)
                {
                    aDouble[nRow, jj] = "-9999";
                }
            }

            XmlNode xNode = null;
            for (nRow = 0; nRow < _maxRows; nRow++)
            {
                if(bFromMem)
                {
                    lVal = dataMap[nRow.ToString()];
                    colCnt = lVal.Count;
                }
                else
                {
                    xRow = xDataRows.Item(nRow);
                    colCnt = xRow.ChildNodes.Count;
                }

                for (kk = 0; kk < colCnt; kk++)
                {
                    if (bFromMem)
                    {
                        sData = _heading[kk];
                    }
                    else
                    {
                        xNode = xRow.ChildNodes.Item(kk);
                        sData = xNode.Name;
                    }

                    //far easier to do this in a loop while memory isn't an issue
                    nIndex = Array.IndexOf(aChoices, sData);
                    // From the map, values are copied inside the switch; from XML, the switch only
                    // picks the target column and the copy happens below.
                    if (nIndex > -1)
                    {
                        switch (nIndex)
                        {
                            case 0:
                                //assure dichotomous doesn't use the specified dose group
                                if(bFromMem) { aDouble[nRow, 0] = lVal[kk];}
                                break;
                            case 1:
                                if (bFromMem) { aDouble[nRow, 3] = lVal[kk];}
                                nIndex = 3;
                                break;
                            case 2:
                                if (bLevelPpos)
                                {
                                    // Empty incidence cells from the map are skipped, leaving
                                    // -9999 in column 1.
                                    if (bFromMem && lVal[kk] != null && lVal[kk] != "")
                                    { aDouble[nRow, 1] = lVal[kk]; }
                                    nIndex = 1;
                                }
                                else
                                {
                                    if (bFromMem) { aDouble[nRow, 4] = lVal[kk]; }
                                    nIndex = 4;
                                }
                                break;
                        }

                        if (!bFromMem)
                        {
                            aDouble[nRow, nIndex] = String.IsNullOrEmpty(xNode.InnerText) ? "-9999" : xNode.InnerText;
                        }
                    }
                }
            }

            StringBuilder sBatFile = new StringBuilder();
            StringBuilder sPos = new StringBuilder();
            for (nRow = 0; nRow < _maxRows; nRow++)
            {
                //positive responses
                if (!bLevelPpos)
                {
                    aDouble[nRow, 1] = System.Convert.ToString((double.Parse(aDouble[nRow, 3]) * double.Parse(aDouble[nRow, 4])) / 100);
                }
                //negative responses..."-9999"
                sBatFile.Remove(0, sBatFile.Length);
                sBatFile.Append(aDouble[nRow, 3]);
                sPos.Remove(0, sPos.Length);
                sPos.Append(aDouble[nRow, 1]);

                // Negatives are computed only when both the count and positives are present; e.g.
                // "50" and "12" give "38", and -9999 in either gives -9999.
                if ((sBatFile.ToString() != "-9999") && (sPos.ToString() != "-9999"))
                {
                    aDouble[nRow, 2] = System.Convert.ToString(double.Parse(aDouble[nRow, 3]) - double.Parse(aDouble[nRow, 1]));
                }
                else
                {
                    aDouble[nRow, 2] = "-9999";
                }
            }

        }
        #endregion
        #endregion
    }
}
