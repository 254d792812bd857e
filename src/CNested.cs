/*
 * Writes the input file for the nested dichotomous models and builds dose-response tables from
 * their data. DoDFile loads the XML data file if needed and reads option values through
 * getVarValue. It checks the column options through validateDMap and validateData. It then writes
 * header lines, option lines, two parameter blocks and one row per observation taken from
 * validDMap. Both popDArrayFromData overloads map the columns named by the DOSE, LITS, INCD and
 * LITC options into five-column rows, and turn column 2 into LITS minus INCD.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Text;

namespace BMDS20
{
    public class CNested : CBMDSModel
    {
        #region Constructors
        public CNested()
        {
            GroupName = "Nested_Dichotomous";
        }
        private CNested(string sSetFile)
        {
            SettingFile = sSetFile;
            GroupName = "Nested_Dichotomous";
        }
        public CNested(DataGridView dataGridView1)
            : base(dataGridView1)
        {
            GroupName = "Nested_Dichotomous";
        }
        public CNested(Dictionary<string, List<string>> dMap)
            : base(dMap)
        {
            GroupName = "Nested_Dichotomous";
        }
        ~CNested()
        {
        }
        #endregion

        #region CBMDSModel Abstract Method Overrides
        /// <summary>
        /// Returns false when validation fails or any step inside the try throws, and true
        /// otherwise. The StreamWriter is created before the try, so a failure to create DFilePath
        /// reaches the caller instead of the message box below. Each step writes the next lines of
        /// the file, so their order is fixed. The finally block closes the writer on every path,
        /// including the early validation return, which leaves the lines already written in the
        /// file.
        /// </summary>
        public override bool DoDFile()
        {
            bool bFileWritten = true;
            // The XML document is loaded once and kept in xDocDataFile, where the
            // popDArrayFromData overloads also look for it.
            if (xDocDataFile == null)
            {
                xDocDataFile = new XmlDocument();
                xDocDataFile.Load(DataFile);
            }
            loadXmlOptionDoc();

            StringBuilder sHold = new StringBuilder("");
            int nDosedObs = 0,mnObs,mnArrRows;
            int nInitialized = 0, nSpecified = 0;
            int intpatch = 0;
            string holdVal = null;
            string useBG = getVarValue("ULSC");
            string useIP = getVarValue("ILTC");
            string[] arrOptions;
            char[] delim = new char[] { ' ', '~' };

            StreamWriter sw = File.CreateText(DFilePath);
            try
            {
                sHold.Append(ModelName);
                sw.WriteLine(sHold.ToString());
                sw.WriteLine(getVarValue("USERNOTES"));
                sHold.Remove(0, sHold.Length);
                // The path is split on space and '~' and the pieces joined again, which drops
                // every space and tilde, so 'a b~c' becomes 'abc'.
                arrOptions = DataFile.Split(delim);
                foreach (string s in arrOptions)
                {
                    sHold.Append(s);
                }
                sw.WriteLine(String.IsNullOrEmpty(DataFile) ? "NoDataFile" : CMiscellaneous.replSpaceWithUnderscore(sHold.ToString()));
                sw.WriteLine(CMiscellaneous.replSpaceWithUnderscore(OutFile));
  
                // This dose-group count sizes the parameter table below, which gets five rows more
                // than there are groups.
                nDosedObs = calculateDoseGroups();
                // Validation runs only while validDMap is still empty. Any message text is shown
                // to the user and the write stops with false.
                if (validDMap == null || validDMap.Count == 0)
                {
                    StringBuilder validOption = validateDMap();
                    if (validOption.Length > 0)
                    {
                        MessageBox.Show(validOption.ToString(), "Issue(s) Encountered",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
                sw.WriteLine(String.Format("{0} {1}", mnObservations, nDosedObs));
                // Option line: the six values from ITER through BMDC, then 0 when FLTS is 'Overall
                // Mean' and 1 for any other text, then two literal zeros.
                sw.WriteLine(String.Format("{0} {1} {2} {3} {4} {5} {6} 0 0",
                                        getVarValue("ITER"), getVarValue("RELF"), getVarValue("PARM"), getVarValue("BMDLC"),
                                        getVarValue("PWREST"), getVarValue("BMDC"), (getVarValue("FLTS")  == "Overall Mean" ? "0" : "1")));
                // Benchmark line: RISK becomes 0 for 'Extra' and 1 for any other text, followed by
                // the COLEV value.
                sw.WriteLine(String.Format("{0} {1} {2}",
                    getVarValue("BMR"), (getVarValue("RISK") == "Extra" ? "0" : "1"), getVarValue("COLEV")));

                // Each row holds a setting name, its value and its kind. With nDosedObs = 3 the
                // table has 8 rows, indices 0 to 7.
                string[,] arrModelSettings = new string[nDosedObs + 5, 3];
                string[,] arrDefaults = CMiscellaneous.popStrArrayFromDefaults(ModelName, "Advanced");

                mnArrRows = 0;
                // Copies default setting names in order, skipping ITER, RELF and PARM, which the
                // option line already carries. The break stops at capacity: with 8 rows, copying
                // ends once mnArrRows reaches 8. If there are fewer defaults than rows, the
                // remaining name cells stay null.
                for (mnObs = 0; mnObs < arrDefaults.GetLength(0); mnObs++)
                {
                    if (arrDefaults[mnObs, 0] == "ITER" 
                        || arrDefaults[mnObs, 0] == "RELF"
                        || arrDefaults[mnObs, 0] == "PARM")
                            continue;

                    if (mnArrRows > nDosedObs + 4)
                        break;
                    
                    arrModelSettings[mnArrRows, 0] = arrDefaults[mnObs, 0];
                    mnArrRows++;
                }
                intpatch = arrModelSettings.GetLength(0);
                for (mnObs = 0; mnObs < intpatch; mnObs++)
                {
                    holdVal = getVarValue(arrModelSettings[mnObs, 0]);
                    // Setting values have the form 'kind:value'. The text after the last colon is
                    // the value and the text before it is the kind. A value without a colon makes
                    // Substring throw, which ends in the catch block and a false result.
                    arrModelSettings[mnObs, 1] = holdVal.Substring(holdVal.LastIndexOf(":") + 1);
                    arrModelSettings[mnObs, 2] = holdVal.Substring(0,holdVal.LastIndexOf(":"));
                    // Only the kinds 'Initialized' and 'Specified' are counted, and these two
                    // counts choose the layout of both parameter blocks.
                    if (arrModelSettings[mnObs, 2] == "Initialized")
                            nInitialized++;

                    if (arrModelSettings[mnObs, 2] == "Specified")
                            nSpecified++;
                }   
                mnArrRows = 0; sHold.Remove(0, sHold.Length);
                // First block, the specified values. When any setting is Initialized or Specified,
                // each row gives its value if it is Specified and -9999 otherwise. Rows 0 to 5
                // share the first line, and every later row is written on a line of its own.
                for (mnObs = 0; mnObs < intpatch; mnObs++)
                {
                    if (nInitialized > 0 || nSpecified > 0)
                    {
                        sHold.Append(sHold.Length > 0 ? " " : "");
                        sHold.Append(arrModelSettings[mnObs, 2] == "Specified" ? arrModelSettings[mnObs, 1] : "-9999");
                        
                        if(mnObs > 4)
                        {
						    sw.WriteLine(sHold.ToString());
						    sHold.Remove(0, sHold.Length);
                        }
                    }
                    else
                    {
                        // This is the layout when no setting is Initialized or Specified. Rows 0
                        // to 2 get -9999, and rows 3 and 4 get -9999 if ULSC is 'Use' and 0
                        // otherwise; this line of five is written at row 4. Rows 5 onward collect
                        // on one line, -9999 if ILTC is 'Estimate' and 0 otherwise. With 8 rows,
                        // ULSC not 'Use' and ILTC 'Estimate', the lines are '-9999 -9999 -9999 0
                        // 0' and '-9999 -9999 -9999'.
                        sHold.Append(sHold.Length > 0 ? " " : "");
                        if (mnObs < 3)
                        {
                            sHold.Append("-9999");
                        }
                        else if (mnObs < 5)
                        {
                            sHold.Append(useBG == "Use" ? "-9999" : "0");

                            if (mnObs == 4)
                            {
                                sw.WriteLine(sHold.ToString());
                                sHold.Remove(0, sHold.Length);
                            }
                        }

                        if (mnObs > 4)
                        {
                            sHold.Append(useIP == "Estimate" ? "-9999" : "0");
                        }
                    }
                }	
		
		        // Writes what the loop left in sHold. That is the per-group line in the default
		        // layout, or an empty string after the last row in the other layout.
		        sw.WriteLine(sHold.ToString());
                // Flag line: 1 when at least one setting is Initialized, 0 otherwise.
                sw.WriteLine(nInitialized > 0 ? "1" : "0");
                mnArrRows = 0; sHold.Remove(0, sHold.Length);
                // Second block, the initial values. It is laid out exactly like the first block,
                // but a row gives its value only when its kind is 'Initialized'.
                for (mnObs = 0; mnObs < intpatch; mnObs++)
                {
                    if (nInitialized > 0 || nSpecified > 0)
                    {
                        sHold.Append(sHold.Length > 0 ? " " : "");
                        sHold.Append(arrModelSettings[mnObs, 2] == "Initialized" ? arrModelSettings[mnObs, 1] : "-9999");
                        if(mnObs > 4)
                        {
						    sw.WriteLine(sHold.ToString());
						    sHold.Remove(0, sHold.Length);
                        }
                    }
                    else
                    {
                        sHold.Append(sHold.Length > 0 ? " " : "");
                        if (mnObs < 3)
                        {
                            sHold.Append("-9999");
                        }
                        else if (mnObs < 5)
                        {
                            sHold.Append(useBG == "Use" ? "-9999" : "0");

                            if (mnObs == 4)
                            {
                                sw.WriteLine(sHold.ToString());
                                sHold.Remove(0, sHold.Length);
                            }
                        }

                        if (mnObs > 4)
                        {
                            sHold.Append(useIP == "Estimate" ? "-9999" : "0");
                        }
                    }
                }

                sw.WriteLine(sHold.ToString());
		
                // Column names in the order DOSE, LITS, INCD, LITC; the indices 0 to 3 below
                // follow this order.
                string[] arrColAssign = getColumnAssignments();
                sw.WriteLine(String.Format("{0} {1} {2} {3} {4}",getVarValue("DOSE"),getVarValue("INCD"),"Negative_Resp",getVarValue("LITC"),"Dose_Group"));
                // One row per observation: dose, INCD value, LITS minus INCD, the LITC value and
                // -9999. The cells are strings, so the F format specifier leaves them as stored in
                // validDMap. For LITS 10 and INCD 4 the third field is 6.
                for (mnObs = 0; mnObs < mnObservations; mnObs++)
                {
                    sw.WriteLine(String.Format("{0:F} {1:F} {2:F} {3:F} {4}", 
                        validDMap[arrColAssign[0]][mnObs],validDMap[arrColAssign[2]][mnObs], 
                        computeNegResp(validDMap[arrColAssign[1]][mnObs], validDMap[arrColAssign[2]][mnObs]),
                        validDMap[arrColAssign[3]][mnObs],"-9999"));
                }
            }
            catch (Exception ex)
            {
                bFileWritten = false;
                MessageBox.Show("File could not be opened or read.\r\nPlease verify that the filename is correct, and that you have read permissions for the desired directory." + "\r\n\r\nException: " + ex.Message, "File Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (sw != null) sw.Close();
            }
            return bFileWritten;
        }
        private string computeNegResp(string N, string IP)
        {
            // Returns N minus IP as text, so '10' and '4' give '6'. Double.Parse uses the current
            // culture and throws on empty or non-numeric text, which in DoDFile ends in its catch
            // block.
            double dResp = Double.Parse(N);
            double dIP = Double.Parse(IP);
            double dNResp = dResp - dIP;
            return dNResp.ToString();
        }
        /// <summary>
        /// DoDFile and the validateData call in validateDMap rely on this order: index 0 DOSE, 1
        /// LITS, 2 INCD, 3 LITC.
        /// </summary>
        public override string[] getColumnAssignments()
        {
            return new string[] { getVarValue("DOSE"), 
                                  getVarValue("LITS"),
                                  getVarValue("INCD"), 
                                  getVarValue("LITC") };
        }
        /// <summary>
        /// Returns null when there is no data map. It returns a message when any of the four column
        /// options is empty. Otherwise it returns whatever validateData gives for the four names,
        /// and DoDFile treats an empty result as success.
        /// </summary>
        public override System.Text.StringBuilder validateDMap()
        {
            StringBuilder validOptions = null;
            int ndxTrue = 0;
            if (dataMap == null || dataMap.Count == 0)
            {
                return validOptions;
            }
 
            string[] ColAssign = getColumnAssignments();
            for (int ctr = 0; ctr < ColAssign.Length;ctr++)
            {
                if (ColAssign[ctr] == null & String.IsNullOrEmpty(ColAssign[ctr]))
                {
                    return new StringBuilder("Incomplete column assignment in option file.\nPlease review and fix the option file.");
                }

                if(!String.IsNullOrEmpty(ColAssign[ctr]))
                    ndxTrue++;
            }

            if (ndxTrue != 4)
            {
                return new StringBuilder("Incomplete column assignment in option file.\nPlease review and fix the option file.");
            }

            validOptions = validateData(ColAssign);

            return validOptions;
        }
	/// <summary>
	/// Builds the data table as strings, either from dataMap or from the XML data file. Output
	/// columns are 0 dose, 1 INCD value, 2 LITS minus INCD, 3 LITC value and 4 the constant -9999.
	/// Empty source cells become '-9999'.
	/// </summary>
	public string[,] popDArrayFromData(int x)
        {
            string[] ycols = new string[4];
            ycols[0] = getVarValue("DOSE");
            ycols[1] = getVarValue("LITS");
            ycols[2] = getVarValue("INCD");
            ycols[3] = getVarValue("LITC");
            int ctr = 0;
            for (;ctr < ycols.Length;ctr++)
            {
                if (ycols[ctr] == null & String.IsNullOrEmpty(ycols[ctr]))
                {
                    MessageBox.Show("Incomplete column assignment in option file.\nPlease review and fix the option file.", "Option File Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return new string[0, 0];
                }
            }

            // A data map with more than one entry is read as a 'Header' list of column names plus
            // one list of cell values per row under the keys '0', '1' and so on. The row count
            // therefore leaves out the header entry. With one entry the XML Datarows elements are
            // used instead.
            int rowCtr = dataMap.Count - 1;
            bool bDict = rowCtr > 0 ? true : false;     
            int colCtr = 0;
            string sKeywd = "";
            XmlNodeList nl = null;
            XmlNode childNode = null;
            XmlElement xRoot = null;
            List<string> dictRows = null;
            List<string> dictKeys = null;

            if (bDict) //Some data files have rows with varying columns.
                dictRows = dataMap["Header"];
            else
            {
                if (xDocDataFile == null)
                {
                    xDocDataFile = new XmlDocument();
                    xDocDataFile.Load(DataFile);
                }
                xRoot = xDocDataFile.DocumentElement;
                nl = xRoot.GetElementsByTagName("Datarows");
                if (nl == null)
                    return new string[1, 1];
                rowCtr = nl.Count;
            }
            string[,] dArray = new string[rowCtr, 5];
            try
            {
                XmlNode currNode = null;
                for (ctr = 0; ctr < rowCtr; ctr++)
                {
                    if (bDict)
                    {
                        dictKeys = dataMap[ctr.ToString()];
                        colCtr = dictKeys.Count;
                    }
                    else
                    {
                        childNode = nl.Item(ctr);
                        colCtr = childNode.ChildNodes.Count;
                    }
                    // Cells are matched to the four column names by name, so their order within a
                    // row does not matter. Cells under any other name are ignored.
                    for (int irow = 0; irow < colCtr; irow++)
                    {
                        if (bDict)
                            sKeywd = dictRows[irow];
                        else
                        {
                            currNode = childNode.ChildNodes.Item(irow);
                            sKeywd = currNode.Name;
                        }

                        int ndx;
                        ndx= Array.IndexOf(ycols, sKeywd);
                        if (ndx > -1)
                        {
					        // INCD (index 2) goes to column 1 and LITS (index 1) goes to column 2;
					        // DOSE and LITC keep their indices 0 and 3.
					        switch(ndx)
					        {
						        case 2://Response
                                    if(bDict)
                                        dArray[ctr, 1] = String.IsNullOrEmpty(dictKeys[irow]) ? "-9999" : dictKeys[irow];
						            else
                                        dArray[ctr, 1] = String.IsNullOrEmpty(currNode.InnerText) ? "-9999" : currNode.InnerText;
                                break;
					        case 1:
                                    if(bDict)
                                        dArray[ctr, 2] = String.IsNullOrEmpty(dictKeys[irow]) ? "-9999" : dictKeys[irow];
						            else
                                        dArray[ctr, 2] = String.IsNullOrEmpty(currNode.InnerText) ? "-9999" : currNode.InnerText;
                                break;
					        default:
						            if(bDict)
                                        dArray[ctr, ndx] = String.IsNullOrEmpty(dictKeys[irow]) ? "-9999" : dictKeys[irow];
						            else
                                        dArray[ctr, ndx] = String.IsNullOrEmpty(currNode.InnerText) ? "-9999" : currNode.InnerText;
                                break;
					        }
                           
                        }
                    }
                }
                // Turns column 2 into LITS minus INCD, so '10' and '4' give '6'. A row without one
                // of these cells holds null there, and double.Parse(null) throws
                // ArgumentNullException, which the ArgumentException handler catches; the partly
                // filled array is still returned. Non-numeric text throws FormatException, which
                // this method does not catch.
                for (ctr = 0; ctr < rowCtr; ctr++)
                {
                    dArray[ctr,2] = Convert.ToString(double.Parse(dArray[ctr, 2]) - double.Parse(dArray[ctr, 1]));
                    dArray[ctr,4] = "-9999";
                }
                   
            }
            catch (ArgumentException)
            {
                MessageBox.Show(string.Format("Invalid data ({0}) for option file ({1}), please verify column assignments in option file.",
                    Path.GetFileName(DataFile),Path.GetFileName(SettingFile)),"Invalid Argument");
            }
            return dArray;
        }
        /// <summary>
        /// Numeric form of the string overload. It reads only the XML Datarows elements and keeps
        /// the same column layout. A cell absent from a row stays 0.0, so the subtraction still
        /// runs for that row. Text that does not parse throws FormatException, which this method
        /// does not catch.
        /// </summary>
        public override double[,] popDArrayFromData()
        {
            string[] arrColAssign = new string[4];
            arrColAssign[0] = getVarValue("DOSE");
            arrColAssign[1] = getVarValue("LITS");
            arrColAssign[2] = getVarValue("INCD");
            arrColAssign[3] = getVarValue("LITC");
            if (xDocDataFile == null)
            {
                xDocDataFile = new XmlDocument();
                xDocDataFile.Load(DataFile);
            }
  
            XmlElement xRoot = xDocDataFile.DocumentElement;
            XmlNodeList nl = xRoot.GetElementsByTagName("Datarows");
            if (nl == null)
                return new double[1, 1];

            double[,] dArray = new double[nl.Count, 5];
            try
            {
                for (int irow = 0; irow < nl.Count; irow++)
                {
                    XmlNode childNode = nl.Item(irow);
                    for (int icol = 0; icol < childNode.ChildNodes.Count; icol++)
                    {
						   XmlNode currNode = childNode.ChildNodes.Item(icol);
						   int ndx;
						   ndx= Array.IndexOf(arrColAssign,currNode.Name);
						   if (ndx > -1)
						   {
								switch(ndx)
								{
									case 2://Response
                                        dArray[irow, 1] = double.Parse(String.IsNullOrEmpty(currNode.InnerText) ? "-9999" : currNode.InnerText);
                                        break;
									case 1:
                                        dArray[irow, 2] = double.Parse(String.IsNullOrEmpty(currNode.InnerText) ? "-9999" : currNode.InnerText);
                                        break;
									default:
                                        dArray[irow, ndx] = double.Parse(String.IsNullOrEmpty(currNode.InnerText) ? "-9999" : currNode.InnerText);
										break;
								}
                           }
					}
                }
                for (int irow = 0; irow < nl.Count; irow++)
                {
						dArray[irow,2] = dArray[irow,2] - dArray[irow,1];
                        dArray[irow,4] = double.Parse("-9999");
                }
                   
            }
            catch (ArgumentException)
            {
                MessageBox.Show("Invalid data for this option, please verify option file against the data.","Invalid Argument");
            }
            return dArray;
        }
        #endregion
    }
}
