/*
 * Turns a continuous-response model's option settings and dose-response data into the
 * line-oriented D file that a BMDS run reads, and supplies the column-mapping, validation and
 * data-import helpers this depends on. DoDFile writes the lines in a fixed sequence: header lines,
 * option lines, parameter lines, the column names, and then one row per observation taken from
 * validDMap. The option lines' fields and codes depend on whether ModelName is exactly Linear,
 * Polynomial or Power, or contains Exponential. getColumnAssignments fixes the column order: dose
 * first, then either the response column or the count, mean and standard deviation columns.
 * validateDMap, DoDFile and the array-filling overload all use that same order. Every option value
 * is read through getVarValue, and DoDFile calls validateDMap itself when validDMap is still
 * empty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace BMDS20
{
    /// <summary>
    /// Base for the continuous-response models; subclasses set ModelName, which DoDFile matches by
    /// exact name (Linear, Polynomial, Power) or by containing Exponential to choose line formats.
    /// </summary>
    public class CContinuous : CBMDSModel
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public CContinuous()
        {
            // Every constructor sets GroupName to Continuous; the model name itself is left to
            // subclasses.
            this.GroupName = "Continuous";
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sSetFile"></param>
        private CContinuous(string sSetFile)
        {
            // Stores only the setting file path; being private, it can be called only from within
            // this class.
            this.SettingFile = sSetFile;
            this.GroupName = "Continuous";
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dataGridView1"></param>
        public CContinuous(DataGridView dataGridView1)
            : base(dataGridView1)
        {
            // The grid goes to the base constructor; only the group name is set here.
            this.GroupName = "Continuous";
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="dMap"></param>
        public CContinuous(Dictionary<string, List<string>> dMap)
            : base(dMap)
        {
            // The name-to-values map goes to the base constructor; only the group name is set
            // here.
            this.GroupName = "Continuous";
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~CContinuous()
        {
        }

        /// <summary>
        /// set up the d file for running bmds
        /// </summary>
        /// <returns>{true:false} if successful.</returns>
        public override bool DoDFile()
        {
            // bRval stays true unless the catch block runs, while the validation failure path
            // returns false directly; modelCount and iPolyOffset are counters reused by several
            // sections below.
            bool bRval = true;
            int modelCount = 0, iPolyOffset = 0;

            // Loads the data file XML only once and only when a DataFile path is set; with no path
            // nothing is loaded here.
            if (this.xDocDataFile == null && !String.IsNullOrEmpty(DataFile))
            {
                this.xDocDataFile = new XmlDocument();
                this.xDocDataFile.Load(DataFile);
            }

            // Called before the first getVarValue lookup, since every line below is built from
            // option values.
            this.loadXmlOptionDoc();
                        
            // output the written d file
            StringBuilder sDesc = new StringBuilder("");
            StringBuilder sDir = new StringBuilder("");

            string[] caHolder;
            // Splitting on space and '~' and joining the pieces back removes both characters, e.g.
            // C:\My Data~1.dax becomes C:\MyData1.dax.
            char[] cDelim = { ' ', '~' };            

            // create and write the variables on the different lines
            StreamWriter dFileSTreamW = File.CreateText(DFilePath);
            System.Diagnostics.Debug.WriteLine("*** NEW CONTINUOUS SESSION ***", "");
            // Any exception from here on, such as a malformed option value, a missing column or a
            // write failure, lands in the catch, which closes the stream and returns false.
            try
            {
                string sOptVal = null;
                string sLeft = null;
                string sRight = null;

                // 1st line
                /* description of the
                 * header - either user said or the model letter from the frame choices
                 */
                sDesc.Append(this.ModelName);
                // The model name and the USERNOTES value are written as two separate lines at the
                // head of the file.
                dFileSTreamW.WriteLine(sDesc.ToString());
                dFileSTreamW.WriteLine(this.getVarValue("USERNOTES"));

                // 2nd line - name of the data file full path (where some spaces replaced with '_')
                sDesc.Remove(0, sDesc.Length);
                // Without a data file path the placeholder UnsavedData is written on the data file
                // line.
                if (String.IsNullOrEmpty(DataFile))
                {
                    sDesc.Append("UnsavedData");
                }
                else
                {
                    // drop spaces and '~' from the path
                    caHolder = DataFile.Split(cDelim);
                    // The pieces are appended with no separator, which is what drops the
                    // delimiters.
                    for (int i = 0; i < caHolder.Length; i++)
                    {
                        sDesc.Append(caHolder[i]);
                    }
                    
                }
                dFileSTreamW.WriteLine(CMiscellaneous.replSpaceWithUnderscore(sDesc.ToString()));

                // 3rd line - frame's Result field
                dFileSTreamW.WriteLine(CMiscellaneous.replSpaceWithUnderscore(this.OutFile));

                // 4th line - polynomial degree (only linear and polynomial)
                if (this.ModelName.Equals("Linear") || this.ModelName.Equals("Polynomial"))
                {
                    // The degree line exists only for models named exactly Linear or Polynomial,
                    // so for all other models every later line sits one line higher.
                    dFileSTreamW.WriteLine("{0}", this.getVarValue("DEGP"));
                }

                // 5th line - variance
                sDesc.Remove(0, sDesc.Length);
                // ADVD picks the variance code, kept in sDesc until the sixth line: Up gives 1 and
                // anything other than Automatic or Up gives -1 for every model, while Automatic
                // gives 1 for Exponential models and 0 for the rest.
                sOptVal = this.getVarValue("ADVD");
                if (this.ModelName.Contains("Exponential"))
                {
                    sDesc.Append((sOptVal.CompareTo("Automatic") == 0) ? "1" : (sOptVal.CompareTo("Up") == 0) ? "1" : "-1");
                }
                else
                {
                    sDesc.Append((sOptVal.CompareTo("Automatic") == 0) ? "0" : (sOptVal.CompareTo("Up") == 0) ? "1" : "-1");
                }

                // Data validation ...
                if (this.validDMap == null || this.validDMap.Count == 0)
                {
                    // Validation runs only while validDMap is empty; a non-empty message aborts
                    // the method, leaving only the header lines already written in the file.
                    StringBuilder colMap = this.validateDMap();

                    if (colMap != null && colMap.Length > 0)
                    {
                        // The message overwrites the variance code in sDesc, which no longer
                        // matters because the method returns right after.
                        sDesc.Clear();

                        if (!String.IsNullOrEmpty(DataFile))
                            sDesc.Append(String.Format("For dataset {0}\n\n", DataFile));

                        sDesc.Append(colMap.ToString());
                        MessageBox.Show(sDesc.ToString(), "Issue(s) Encountered", MessageBoxButtons.OK, MessageBoxIcon.Error);

                        // The stream is closed here because returning from inside the try skips
                        // the close in the catch block.
                        dFileSTreamW.Close();
                        return false;
                    }
                }

                // for exponential only:
                if(this.ModelName.Contains("Exponential"))
                {
                    // One flag per exponential variant: slot i stands for option MOD(i+2), so MOD2
                    // to MOD5 fill slots 0 to 3.
                    string[] caModelOpt = { "0", "0", "0", "0" };

                    modelCount = 0;
                    for (int i = 0; i < caModelOpt.Length; i++)
                    {
                        sDir.Remove(0, sDir.Length);
                        sDir.Append("MOD" + (i + 2).ToString());
                        if (getVarValue(sDir.ToString()) == "1")
                        {
                            caModelOpt[i] = "1";
                            // modelCount ends as the slot number of the highest selected variant,
                            // not as a count of selections.
                            modelCount = i + 1;
                        }
                    }

                    // going lengthy way for readability ...
                    sDir.Remove(0, sDir.Length);
                    // sDir becomes the slot number of the lowest selected variant followed by
                    // modelCount; with MOD3 and MOD5 selected the flags read 0101 and sDir is 24,
                    // and with none selected sDir is 0.
                    for (int i = 0; i < caModelOpt.Length; i++)
                        if (caModelOpt[i] == "1")
                        {
                            sDir.Append((i + 1));
                            break;
                        }
                    sDir.Append(modelCount);

                    // GRPD equal to 1 appends g (e.g. 24g); the sixth line then carries 1 when
                    // RESP is unassigned else 0, the observation count, the variance code, the
                    // four flags run together, sDir, and 1 or 0 for LOGNORM containing Log and
                    // SOLUTION containing Exact.
                    if (this.getVarValue("GRPD") == "1")
                        sDir.Append("g");

                    // write 6th line - number of data groups, num observeations, model choice, group size, legacy output directory, log-likelihood model
                    dFileSTreamW.WriteLine("{0} {1} {2} {3}{4}{5}{6} {7} {8} {9}"
                        , String.IsNullOrEmpty(this.getVarValue("RESP")) ? "1" : "0"
                        , this.mnObservations, sDesc.ToString()
                        , caModelOpt[0], caModelOpt[1], caModelOpt[2], caModelOpt[3]
                        , sDir.ToString()
                        , this.getVarValue("LOGNORM").Contains("Log") ? "1" : "0"
                        , this.getVarValue("SOLUTION").Contains("Exact") ? "1" : "0" );
                }
                else
                    // 6th line - number of data groups, number of observations, model choice
                    dFileSTreamW.WriteLine("{0} {1} {2}", String.IsNullOrEmpty(this.getVarValue("RESP")) ? "1" : "0", this.mnObservations, sDesc.ToString());

                // 7th line - restriction
                sDesc.Remove(0, sDesc.Length);
                // Restriction code: Exponential models always get 1; Linear and Polynomial map
                // REST None to 0, Non-positive to -1 and anything else to 1; Power writes PWREST
                // and every other name writes NREST as stored.
                if (this.ModelName.Equals("Linear") || this.ModelName.Equals("Polynomial") || this.ModelName.Contains("Exponential"))
                {
                    if (this.ModelName.Contains("Exponential"))
                        sDesc.Append("1");
                    else
                    {
                        sOptVal = this.getVarValue("REST");
                        sDesc.Append((sOptVal.CompareTo("None") == 0) ? "0" : (sOptVal.CompareTo("Non-positive") == 0) ? "-1" : "1");
                    }
                }
                else if (this.ModelName.Equals("Power"))
                    sDesc.Append(this.getVarValue("PWREST"));
                else
                    sDesc.Append(this.getVarValue("NREST"));

                // Exponential models end the eighth line with one trailing 0 and the others with
                // two; the six leading fields are ITER, RELF, PARM, BMDLC, the restriction code
                // and BMDC, in that order.
                if (this.ModelName.Contains("Exponential"))
                {
                    // write 8th line - max iter, degrees of freedom, param limit, bmdl accuracy, restriction, bmd accuracy, prior cols
                    dFileSTreamW.WriteLine("{0} {1} {2} {3} {4} {5} 0"
                        , this.getVarValue("ITER")
                        , this.getVarValue("RELF")
                        , this.getVarValue("PARM")
                        , this.getVarValue("BMDLC")
                        , sDesc.ToString()
                        , this.getVarValue("BMDC"));
                }
                else
                // write 8th line - max iter, degrees of freedom, param limit, bmdl accuracy, restriction, bmd accuracy, prior cols, cut-pts
                    dFileSTreamW.WriteLine("{0} {1} {2} {3} {4} {5} 0 0"
                        , this.getVarValue("ITER")
                        , this.getVarValue("RELF")
                        , this.getVarValue("PARM")
                        , this.getVarValue("BMDLC")
                        , sDesc.ToString()
                        , this.getVarValue("BMDC"));


                // get BMD TYPE
                sDesc.Remove(0, sDesc.Length);
                // BMRT maps to the BMD type code: Abs. Dev. 0, Std. Dev. 1, Rel. Dev. 2, Point 3,
                // Extra 4; any other text leaves that field empty on the ninth line.
                sOptVal = this.getVarValue("BMRT");
                if (sOptVal == "Std. Dev.")
                    sDesc.Append("1");
                else if (sOptVal == "Abs. Dev.")
                    sDesc.Append("0");
                else if (sOptVal == "Rel. Dev.")
                    sDesc.Append("2");
                else if (sOptVal == "Point")
                    sDesc.Append("3");
                else if (sOptVal == "Extra")
                    sDesc.Append("4");

                // write 9th line - BMD TYPE [1:4], BMR, variance model, alpha
                if (this.ModelName.Contains("Exponential"))
                {
                    // Ninth line: the type code, BMR, CVAR and COLEV, in the same order for every
                    // model.
                    dFileSTreamW.WriteLine("{0} {1} {2} {3}"
                        , sDesc.ToString()
                        , this.getVarValue("BMR")
                        , this.getVarValue("CVAR")
                        , this.getVarValue("COLEV"));
                }
                else
                    dFileSTreamW.WriteLine("{0} {1} {2} {3}"
                        , sDesc.ToString()
                        , this.getVarValue("BMR")
                        , this.getVarValue("CVAR")
                        , this.getVarValue("COLEV"));

                // Codes occurring in this string are skipped on the parameter lines, since these
                // options were already written on the eighth line.
                string sType = "ITER:RELF:PARM";
                // Parameter lines are written in two passes, first values whose state is Specified
                // and then values whose state is Initialized; a value in any other state is
                // written as -9999.
                string sOrien = "Specified";

                // Column 0 of this defaults table supplies the option codes, in the order the
                // parameters are written.
                string[,] caHolder1 = CMiscellaneous.popStrArrayFromDefaults(this.ModelName, "Advanced");
                iPolyOffset = 0;

                // get the powers, and loop through
                if (!this.ModelName.Contains("Exponential"))
                {
                    // For Polynomial, iGrabPower is how many parameter entries are kept, the
                    // degree plus 3, so DEGP 2 keeps five; int.Parse throws on a non-numeric DEGP,
                    // which ends in the catch.
                    sOptVal = this.getVarValue("DEGP");
                    int iGrabPower = int.Parse(sOptVal);

                    // +2 for power model, +3 for linear and polynomial models
                    iGrabPower += (this.ModelName.Equals("Power")) ? 2 : 3;

                    // Pass 0 writes the specified-value line and then the initialization flag
                    // line; pass 1 writes the initialized-value line.
                    for (int idx = 0; idx < 2; idx++)   // write 10th, 11th lines
                    {
                        modelCount = 0;
                        sDesc.Remove(0, sDesc.Length);

                        for (int j = 0; j < caHolder1.GetLength(0); j++)    // loop
                        {
                            if (!sType.Contains(caHolder1[j, 0])) // exclude ITER, RELF, PARM
                            {
                                // Each option value has the form state:value split at its last
                                // colon, e.g. Specified:0.5 gives Specified and 0.5; a value with
                                // no colon makes Substring throw.
                                sOptVal = this.getVarValue(caHolder1[j, 0]);
                                sLeft = sOptVal.Substring(0, sOptVal.LastIndexOf(":"));
                                sRight = sOptVal.Substring(sOptVal.LastIndexOf(":") + 1);

                                // On the specified pass, RHO is written as 0 whenever CVAR is 1,
                                // whatever its stored state.
                                if (idx == 0
                                    && caHolder1[j, 0].CompareTo("RHO") == 0
                                    && this.getVarValue("CVAR").CompareTo("1") == 0)
                                {
                                    sDesc.Append("0 ");
                                }
                                else
                                    sDesc.Append((sLeft == sOrien) ? sRight + " " : "-9999 ");
                                // iPolyOffset counts Initialized parameters; only the count
                                // reached after the first pass is used, for the flag line written
                                // right after it.
                                if (sLeft.CompareTo("Initialized") == 0) iPolyOffset++;
                                ++modelCount;
                            }

                            // The cut-off is tested after every table row, skipped codes included,
                            // and stops once iGrabPower entries have been written.
                            if (this.ModelName == "Polynomial"
                                && modelCount > iGrabPower - 1)
                                break;
                        }
                        dFileSTreamW.WriteLine(sDesc.ToString().Trim());

                        if (idx == 0)   // do between 10th, 11th lines
                        {
                            // The flag is 1 when at least one parameter is in the Initialized
                            // state, else 0.
                            dFileSTreamW.WriteLine((iPolyOffset > 0) ? "1" : "0");
                            sOrien = "Initialized";
                        }
                    }
                }
                // for Exponential ...
                else
                {
                    // Exponential models write parameter blocks for all four variants, whichever
                    // MOD options were selected.
                    StringBuilder sPara = new StringBuilder();
                    StringBuilder sComp = new StringBuilder();
                    StringBuilder sDescr = new StringBuilder();
                    // Option codes are these names with the variant number appended, e.g. APAR3.
                    string[] caBigList = { "LALP", "RHO", "APAR", "BPAR", "CPAR", "DPAR" };

                    // i from 1 to 4 gives suffixes 2 to 5, matching MOD2 to MOD5.
                    for (int i = 1; i < 5; i++)
                    {
                        sOrien = "Specified";
                        modelCount = 0;
                        sDesc.Remove(0, sDesc.Length);
                        // Each variant gets three lines: specified values, the 1 or 0
                        // initialization flag, then initialized values.
                        for (int ki = 0; ki < 2; ki++)
                        {
                            for (int j = 0; j < caBigList.Length; j++)
                            {
                                sPara.Remove(0, sPara.Length);
                                sPara.Append(caBigList[j] + (i + 1).ToString());
                                sDir.Remove(0, sDir.Length);
                                sDir.Append(this.getVarValue(sPara.ToString()));
                                sComp.Remove(0, sComp.Length);
                                // Same state:value split at the last colon as in the other branch;
                                // a value without a colon throws.
                                sComp.Append(sDir.ToString().Substring(0, sDir.ToString().LastIndexOf(":")));
                                sDescr.Remove(0, sDescr.Length);
                                sDescr.Append(sDir.ToString().Substring(sDir.ToString().LastIndexOf(":") + 1));
                                // The state must equal sOrien exactly for its value to be printed;
                                // otherwise -9999 fills the slot.
                                sDesc.Append(((sComp.ToString() == sOrien) ? sDescr.ToString() : "-9999") + " ");

                                // The flag count uses Contains rather than equality, and it is
                                // reset for each variant, so each flag covers only that variant's
                                // first pass.
                                if (sComp.ToString().Contains("Initialized"))
                                    modelCount++;
                            }
                            dFileSTreamW.WriteLine(sDesc.ToString().Trim());
                            
                            if (ki == 0)
                            {
                                sOrien = "Initialized";
                                dFileSTreamW.WriteLine((modelCount > 0) ? "1" : "0");
                            }
                            // Cleared so the initialized-value line starts empty.
                            sDesc.Remove(0, sDesc.Length);
                        }
                    }
                }

                // A non-empty RESP assignment means individual responses with two columns (DOSE,
                // RESP); otherwise summary data with four (DOSE, NSUB, MEAN, SDEV). The first
                // field of the sixth line came from the same test.
                bool bIsAdjust = !String.IsNullOrEmpty(this.getVarValue("RESP"));
                if (bIsAdjust)
                {
                    dFileSTreamW.WriteLine("{0} {1}"
                        , this.getVarValue("DOSE")
                        , this.getVarValue("RESP"));
                }
                else
                {
                    dFileSTreamW.WriteLine("{0} {1} {2} {3}"
                        , this.getVarValue("DOSE")
                        , this.getVarValue("NSUB")
                        , this.getVarValue("MEAN")
                        , this.getVarValue("SDEV"));
                }

                // check if to plug all the values into the data1 section of the dfile
                string[] caTemp = null;

                // caTemp holds the same names in the same order as getColumnAssignments and serves
                // as the keys into validDMap.
                if (bIsAdjust)
                {
                    caTemp = new string[2];
                    caTemp[0] = this.getVarValue("DOSE");
                    caTemp[1] = this.getVarValue("RESP");
                }
                else
                {
                    caTemp = new string[4];
                    caTemp[0] = this.getVarValue("DOSE");
                    caTemp[1] = this.getVarValue("NSUB");
                    caTemp[2] = this.getVarValue("MEAN");
                    caTemp[3] = this.getVarValue("SDEV");
                }

                // Row ndx is taken from each assigned column of validDMap by name; a missing key
                // or a column shorter than mnObservations throws into the catch.
                for (int ndx = 0; ndx < this.mnObservations; ndx++)
                {
                    if (bIsAdjust)
                    {
                        dFileSTreamW.WriteLine("{0:F} {1:F}"
                            , this.validDMap[caTemp[0]][ndx]                                
                            , this.validDMap[caTemp[1]][ndx]
                            );
                    }
                    else
                    {
                        dFileSTreamW.WriteLine("{0:F} {1:F} {2:F} {3:F}"
                            , this.validDMap[caTemp[0]][ndx]
                            , this.validDMap[caTemp[1]][ndx]
                            , this.validDMap[caTemp[2]][ndx]
                            , this.validDMap[caTemp[3]][ndx]
                            );
                    }     
                }

                // close out
                if (dFileSTreamW != null)
                    dFileSTreamW.Close();
            } // end of try block
            catch (Exception exWrite)
            {
                // The file created above is left on disk with whatever lines were written, and the
                // exception message is shown before false is returned.
                bRval = false;
                if (dFileSTreamW != null)
                    dFileSTreamW.Close();
                MessageBox.Show("File could not be opened or read.\r\nPlease verify that the filename is correct, and that you have read permissions for the desired directory."
                    + "\r\n\r\nException: " + exWrite.Message, "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // return success
            return bRval;
        }

        /// <summary>
        /// Since the data file can hold more than these values, we need a more reliable way to know what values
        /// to pull
        /// </summary>
        /// <returns>Array of column names for data</returns>
        public override string[] getColumnAssignments()
        {
            // returns an array of columns name being used
            bool bIsAdjust = !String.IsNullOrEmpty(this.getVarValue("RESP"));

            // Same RESP test as DoDFile: two names for individual-response data, four for summary
            // data. Entries are null or empty when an option is unassigned, which validateDMap
            // checks.
            int iStepSize = (bIsAdjust) ? 2 : 4;
            string[] caCopyDir = new string[iStepSize];

            caCopyDir[0] = this.getVarValue("DOSE");
            if (bIsAdjust)
            {
                caCopyDir[1] = this.getVarValue("RESP");
            }
            else
            {
                caCopyDir[1] = this.getVarValue("NSUB");
                caCopyDir[2] = this.getVarValue("MEAN");
                caCopyDir[3] = this.getVarValue("SDEV");
            }

            return caCopyDir;
        }

        /// <summary>
        /// Try popping a 2d array from imported data
        /// </summary>
        public override void popArrayFromData(double[,] aDouble)
        {
            // check if there are data stream vars assigned first
            /*
             * 0: DOSE
             * 1: RESP
             * --or for Poly--
             * 1: NSUB
             * 2: MEAN
             * 3: SDEV
             */
            bool bIsAdjust = !String.IsNullOrEmpty(this.getVarValue("RESP"));

            // Positions follow getColumnAssignments, so column k of aDouble receives the values of
            // element caCopyDir[k].
            int iStepSize = (bIsAdjust) ? 2 : 4;
            string[] caCopyDir = new string[iStepSize];

            caCopyDir[0] = this.getVarValue("DOSE");
            if (bIsAdjust)
            {
                caCopyDir[1] = this.getVarValue("RESP");
            }
            else
            {
                caCopyDir[1] = this.getVarValue("NSUB");
                caCopyDir[2] = this.getVarValue("MEAN");
                caCopyDir[3] = this.getVarValue("SDEV");
            }

            // Loads the data file only if it is not already loaded.
            if (this.xDocDataFile == null)
            {
                this.xDocDataFile = new XmlDocument();
                this.xDocDataFile.Load(DataFile);
            }

            // load try
            // general xml navigation routine
            XmlElement rootNode = xDocDataFile.DocumentElement;
            // Each Datarows element is one data row and its index i is the row index in aDouble,
            // so the caller must size aDouble to at least that many rows and 2 or 4 columns.
            XmlNodeList nodeList = rootNode.GetElementsByTagName("Datarows");

            int pos;
            for (int i = 0; i < nodeList.Count; i++)
            {
                // load try
                XmlNode node = nodeList.Item(i);
                for (int j = 0; j < node.ChildNodes.Count; j++)
                {
                    // making a string call with frame's name?
                    XmlNode node1 = node.ChildNodes.Item(j);
                    // A child element whose tag name equals an assigned column name fills that
                    // column; other children are ignored.
                    int keyPos = System.Array.IndexOf(caCopyDir, node1.Name);

                    // key it in ...
                    if (keyPos > -1)
                    {
                        // An empty element becomes -9999; non-numeric text makes double.Parse
                        // throw, and nothing in this method catches it.
                        aDouble[i, keyPos] = double.Parse(
                                    (String.IsNullOrEmpty(node1.InnerText))
                                        ? "-9999" : node1.InnerText);
                    }
                }
            }
        }

        /// <summary>
        /// check integrity of the datamap
        /// </summary>
        /// <returns></returns>
        public override StringBuilder validateDMap()
        {
            StringBuilder sbRval = null;
            int itemNoAssign = 0;
            
            // A null or empty data map returns null, which DoDFile treats the same as no problem.
            if (dataMap == null || dataMap.Count == 0)
                return sbRval;

            string[] caColumn = this.getColumnAssignments();
            for (int j = 0; j < caColumn.Length; j++)
            {
                // This branch is taken only for a null entry; an empty string is simply not
                // counted.
                if (caColumn[j] == null && String.IsNullOrEmpty(caColumn[j]))
                {
                    return new StringBuilder("Incomplete column assignment in option file.\nPlease review and fix the option file.");
                }
                else if (!String.IsNullOrEmpty(caColumn[j]))
                    itemNoAssign += 1;

            }

            // extra caution here - there a boundary values w/o a z-irt reference
            switch (itemNoAssign)
            {
                // Only the number of assigned names is checked: 2 or 4 go on to validateData, and
                // any other count returns the message. With RESP empty and three of DOSE, NSUB,
                // MEAN, SDEV set, the count is 3 and the message is returned.
                case 2:
                case 4:
                    sbRval = this.validateData(caColumn);
                    break;

                default:
                    return new StringBuilder("Incomplete column assignment in option file.\nPlease review and fix the option file.");
            }

            // Either null or validateData's result; DoDFile treats null or an empty builder as
            // success.
            return sbRval;
        }

        /// <summary>
        /// basically a casting method from GetDblFromDataMap()
        /// </summary>
        public void popArrayFromData()
        {
            // check if a valid datamap first
            StringBuilder sbCheck = this.validateDMap();
            // Returns early whenever validation reports a problem.
            if (sbCheck != null && sbCheck.Length > 0)
                return;

            string[] caTemp = this.getColumnAssignments();
        }

        private enum defaultVarNdx : int { codename, value, datatype, state };
    }
}
