/*
 * Parses a model's text output file into two stores. adOutVar maps lookup codes to COutVars
 * entries that hold single values, and adArrVars maps normalized section titles to table rows.
 * getOutData2Array reads the file line by line and matches text against the description-to-code
 * table in ClookOut.adLookUp through doLookUp, doSubstrKey and getDescFromKey. A matched entry
 * whose DataType is 'Array' switches the parser into table mode until another section heading
 * closes it. For Exponential models an 'Exponential AICs' table is then derived from the
 * 'Likelihoods of Interest' rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace BMDS20
{
    public class CoutParser
    {
        /// <summary>
        /// Set to the model's observation count plus one by the model constructor; getOutData2Array
        /// replaces 0 with 6.
        /// </summary>
        private int mnDose;
        private bool bExpoGrouped;
        private string msGraphFile = "";
        private string msDataFile = "";
        private string msModel = "";
        private string msOutFile = "";
        private string msOptionFile = "";
        private string msGroupName = "";
        /// <summary>
        /// Reader for the output file, opened and closed inside getOutData2Array.
        /// </summary>
        private StreamReader msr;
        /// <summary>
        /// Current trimmed line of the output file. getDescFromKey reads it, so that method is only
        /// meaningful while a file is being parsed.
        /// </summary>
        private string msLine1;
        /// <summary>
        /// Four slots read and written by index through getExpoModelRun and setExpoModelRun; an
        /// index outside 0 to 3 throws IndexOutOfRangeException.
        /// </summary>
        private int[] aExpoModelRun = new int[4];
        /// <summary>
        /// Maps a section title, after massageLine and with '~' turned into spaces, to the rows
        /// collected for that section. addToiArrVars creates and extends the entries.
        /// </summary>
        IDictionary<string, List<List<string>>> adArrVars = new Dictionary<string, List<List<string>>>();
        /// <summary>
        /// Scratch table for lines holding several name-and-value pairs: one row per pair, column 0
        /// for the name and column 1 for the value, indexed by eReg. Its five rows cap how many
        /// parts a line may have.
        /// </summary>
        string[,] regexArr = new string[5,2];

		public CoutParser()
        {
            mnDose = 0;
            msOutFile = "";
            msModel = "";
            msGraphFile = "";
            msDataFile = "";
            msOptionFile = "";
            // The adOutVar field initializer has already run at this point, so initVars receives
            // the newly created dictionary.
            ClookOut.initVars(ref adOutVar);
        }

        public CoutParser(CBMDSModel oModel)
        {
            mnDose = oModel.mnObservations + 1;
            msModel = oModel.ModelName;
            msOutFile = oModel.OutFile;
            msGraphFile = oModel.GraphFile;
            msDataFile = oModel.DataFile;
            msOptionFile = oModel.SettingFile;
            msGroupName = oModel.GroupName;
            ClookOut.initVars(ref adOutVar);
        }

		public void setExpoModelRun(int index, int nVal)
		{
				aExpoModelRun[index] = nVal;
		}
        
        public int getExpoModelRun(int index)
        {
            return aExpoModelRun[index];
        }

        public int getArrVarsLen()
        {
            return adArrVars.Count;
        }
        /// <summary>
        /// Returns null, not an empty list, when no section was stored under sKey. Keys are the
        /// normalized titles built by addToiArrVars, such as 'Likelihoods of Interest'.
        /// </summary>
        public List< List<string>> getArrVars(string sKey)
        {
            if (adArrVars.ContainsKey(sKey))
            {
                return adArrVars[sKey];
            }

            return null;
        }

		
		#region Public Properties

        public bool ExpoGrouped
        {
            get { return bExpoGrouped; }
            set { bExpoGrouped = value; }
        }

        public string sGroupName
        {
            get { return msGroupName; }
            set { msGroupName = value; }
        }

        public string sOptionFile
        {
            get { return msOptionFile;}
            set { msOptionFile = value;}
        }

		public string sDataFile
        {
            get { return msDataFile; }
            set { msDataFile = value; }
        }
        
        public int nDose
        {
            get { return mnDose; }
            set { mnDose = value; }
        }

        public string sOutFile
        {
            get { return msOutFile;}
            set { msOutFile = value;}
        }
 
        public string sModel
        {
            get { return msModel;}
            set { msModel = value;}
        }

        public string sGraphFile
        {
            get { return msGraphFile; }
            set { msGraphFile = value; }
        }
        public int getOutVarLen()
        {
            return adOutVar.Count;
        }
        #endregion
        
        /// <summary>
        /// Matches the whole text exactly against the description table and returns the code, or an
        /// empty string.
        /// </summary>
        private string doLookUp(string sLook)
        {
            string sHold = "";

            if(ClookOut.adLookUp.ContainsKey(sLook))
            {
                return ClookOut.adLookUp[sLook];
            }

            return sHold;
        }
        
        //try to find a matching key within a string
        private string doSubstrKey(string sSearch)
        {

            // Returns the code of the first description, in the table's enumeration order, that
            // starts sSearch. When sSearch contains '=', the text before the first '=' must be
            // exactly as long as the description. With the description 'AB', 'AB= 3' matches,
            // while 'AB = 3' and 'ABC = 3' do not, since 'AB ' and 'ABC ' are longer.
            if (!String.IsNullOrEmpty(sSearch))
            {
                foreach (string key in ClookOut.adLookUp.Keys)
                {
                    if (sSearch.Contains(key) && sSearch.IndexOf(key) == 0)
                    {
                        if (sSearch.IndexOf('=') > -1)
			{
                        if (sSearch.Substring(0, sSearch.IndexOf('=')).Length == key.Length)
                            return ClookOut.adLookUp[key];
                        }
                        else
			{
                        return ClookOut.adLookUp[key];
			}
                    }
                }

            }

            return "";
        }
	
	/// <summary>
	/// Reverse lookup: returns the first description whose code equals sKey and that also occurs
	/// somewhere in msLine1, or an empty string.
	/// </summary>
	private string getDescFromKey(string sKey)
        {

            if (!String.IsNullOrEmpty(sKey))
            {
                foreach (string key in ClookOut.adLookUp.Keys)
                {
                    if (ClookOut.adLookUp[key] == sKey 
                        && msLine1.Contains(key))
                    {
                        return key;
                    }
                }

            }

            return "";
        }
        public enum varNdx
        {
            DESC,
            VALUE,
            DATATYPE,
            CODENAME,
            SMARKS
        }
        /// <summary>
        /// Indexes the name and value parts of a split line and the two columns of regexArr.
        /// </summary>
        private enum eReg
        {
            name,
            value
        }
        /// <summary>
        /// Maps each code to its parsed entry. getOutData2Array indexes it with every code the
        /// lookups return, so a code without an entry here throws KeyNotFoundException, and parsing
        /// ends with false.
        /// </summary>
        public IDictionary<string, COutVars<string>> adOutVar = new Dictionary<string, COutVars<string>>();
        /// <summary>
        /// Returns false when the output file is unset or absent, when reading throws, or when
        /// adOutVar is empty, and true otherwise. Each line is tried in turn as a single 'name =
        /// value' or 'name: value' pair, then as a line of several pairs. It is then tried as a row
        /// of the open table, as the heading of a new table, and finally as a line that starts with
        /// a known description.
        /// </summary>
        public bool getOutData2Array()
        {

            if (String.IsNullOrEmpty(msOutFile))
                return false;

            if (!File.Exists(msOutFile))
                return false;

            if (mnDose == 0)
                mnDose = 6;

            int nBIDRowCols = 0, nCNTRow = 0;
            int nBIDColRows = 0,nBIDMainCol=0,nFlagCol = 0,nLineCount=0;
	        int nVNames = 0;
            int nBIDIdentifier = 0;
            bool bArr = false;
            bool bIdFound = false;
            string sMainIdentifier = "";
            string sBIDIdentifier = "";
            string sBIDIdentifiers = "";
            string sHoldVal = "";
            string sArrKey = "";
            double dSdevTest = 0.0;
            List<string> aCmpLine;
            char[] delim = new char[] { '~' };
            char[] delimReg = new char[] { '=', ':' };
            COutVars<string> oOutVar  = new COutVars<string>();

           
            StringBuilder sMassage,sModHolderKey;
            try
            {
                int nLen = 0;
                // nLen is the number of blank lines after which rows of the open table are
                // ignored: 2 for Exponential models and 3 for all others.
                if (msModel.Contains("Exponential"))
                    nLen = 2;
                else
                    nLen = 3;
                
                sMassage = new StringBuilder();
                sModHolderKey = new StringBuilder();
                msr = new StreamReader(msOutFile);
                while ((msLine1 = msr.ReadLine()) != null)
                {
                    nLineCount += 1;
                    msLine1 = msLine1.Trim();

                    // Blank lines are skipped, but inside a table they are counted; a stored row
                    // resets the count.
                    if (String.IsNullOrEmpty(msLine1))
                    {
                        if (bArr) nBIDRowCols += 1;
                        continue;
                    }

                    //One-Line Key=Value
                    sModHolderKey.Remove(0, sModHolderKey.Length);

                    // The split is on both '=' and ':'. A line with exactly one separator gives
                    // two parts and is treated as a single pair; a second '=' or ':' anywhere adds
                    // a part and sends the line to the multi-pair branch.
                    string[] oln = msLine1.Split(delimReg);
                    if (oln.Length == 2)
                    {
                        sModHolderKey.Append(doLookUp(oln[(int)eReg.name].Trim()));
                        if (String.IsNullOrEmpty(sModHolderKey.ToString()))
                        {
                           // A name ending in '<' or '>' is matched by prefix instead. Its value
                           // is then re-read from the whole line, starting one character after the
                           // matched entry's description.
                           if (oln[(int)eReg.name].Trim().EndsWith(">") || oln[(int)eReg.name].Trim().EndsWith("<"))
			   {
                            sModHolderKey.Append(doSubstrKey(oln[(int)eReg.name].Trim()));
                            if(sModHolderKey.Length > 0)
                                oln[(int)eReg.value] = msLine1.Substring(adOutVar[sModHolderKey.ToString()].Desc.Length + 1);
                           }
                        }
 
                        if (!String.IsNullOrEmpty(sModHolderKey.ToString()))
					    {
                           // Only the first value seen for a code is stored. When the entry
                           // already has one, the line goes on to the later checks. Storing a
                           // value also ends table mode.
                           if (String.IsNullOrEmpty(adOutVar[sModHolderKey.ToString()].Value))
						   {
						     // For RISK, a value mentioning 'Estimated standard deviations' is
						     // stored as 'SD'.
						     if (sModHolderKey.ToString() == "RISK" 
						         && oln[(int)eReg.value].Trim().Contains("Estimated standard deviations"))
						     {
						         adOutVar[sModHolderKey.ToString()].Value = "SD";
						     }
						     else
						     {
						         adOutVar[sModHolderKey.ToString()].Value = oln[(int)eReg.value].Trim();
						     }
                             if(bArr)
                                bArr = false;
                             continue;
						    }
					    }
                    }
                    //Table or other data structure
                    else if (oln.Length > 2)
                    {
                        // Lines with more than five fields are skipped. regexArr only holds five
                        // name and value pairs.
                        if (oln.Length > regexArr.GetLength(0))
                            continue;

                        // Clears every row of regexArr so that no name or value from the previous
                        // line survives.
                        int h = 0;
                        for (; h < regexArr.GetLength(0); h++)
						{
                            regexArr[h, (int)eReg.value] = null;
                            regexArr[h, (int)eReg.name] = null;
                        }

                        // Each middle part holds the previous pair's value followed by the next
                        // pair's name. When massageLine's result splits on '~' into exactly two
                        // tokens, the tokens are stored in that order, and the last part is the
                        // value of the last name. For example 'A = 1 B = 2 C = 3' splits into 'A
                        // ', ' 1 B ', ' 2 C ' and ' 3'. If the middle parts give '1','B' and
                        // '2','C', the pairs become A=1, B=2 and C=3.
                        for (h = 0; h < oln.Length; h++)
                        {
                            if (h == 0)
                            {
                                regexArr[h, (int)eReg.name] = oln[h].Trim();
                            }
                            else
                            {
                                sMassage.Remove(0, sMassage.Length);
                                sMassage.Append(CMiscellaneous.massageLine(oln[h].Trim()));
                                string[] sCmp = sMassage.ToString().Split(delim);
                                if (sCmp.Length == 2)
                                {
                                    regexArr[h - 1, (int)eReg.value] = sCmp[(int)eReg.name].Trim();
                                    regexArr[h, (int)eReg.name] = sCmp[(int)eReg.value].Trim();
                                }
                            }

                            if (oln.Length - h == 1)
                            {
                                regexArr[h - 1, (int)eReg.value] = oln[h].Trim();
                            }
                        }
                        // A row without a name counts as empty, and any empty row finishes the
                        // line after the lookups, so a line with fewer than five names never
                        // reaches the later checks. A line that stores at least one value is also
                        // finished here.
                        int nZeroItems = 0;
                        nCNTRow = 0;
                        nBIDColRows = 0;
                        for (h = 0; h < regexArr.GetLength(0); h++)
                        {
                            if (regexArr[h, (int)eReg.name] == null
                                && String.IsNullOrEmpty(regexArr[h, (int)eReg.name]))
                            {
                                nZeroItems += 1;
                                continue;
                            }

                            sModHolderKey.Remove(0, sModHolderKey.Length);
                            sModHolderKey.Append(doLookUp(regexArr[h, (int)eReg.name]));

							
                            if (!String.IsNullOrEmpty(sModHolderKey.ToString()))
                            {
								if (String.IsNullOrEmpty(adOutVar[sModHolderKey.ToString()].Value) && regexArr[h, (int)eReg.value] != null)
								{
									adOutVar[sModHolderKey.ToString()].Value = regexArr[h, (int)eReg.value].Trim();
									nCNTRow += 1;
                                    if(bArr)
                                        bArr = false;
								}
                            }
                                
                        }

                        if (nZeroItems > 0)
                            continue;
                        if (nCNTRow > 0)
                        {
                            nCNTRow = 0;
                            continue;
                        }
                    }

                    //adjust for trailing content
                    sMassage.Remove(0, sMassage.Length);
                    // The whole line, with massageLine's '~' separators turned into single spaces,
                    // is looked up as a section heading. The code found is appended to whatever
                    // sModHolderKey already holds.
                    sMassage.Append(CMiscellaneous.massageLine(msLine1));
                    sMassage.Replace("~ ", " ");
                    sMassage.Replace(" ~", " ");
                    sMassage.Replace("~", " ");
                    sModHolderKey.Append(doLookUp(sMassage.ToString()));

                    // While a table is open, a recognized heading closes it and clears its title,
                    // but only once the open table has at least one stored row.
                    if (bArr && nBIDMainCol > 0 && adOutVar.ContainsKey(sModHolderKey.ToString()))
                    {
                        sArrKey = CMiscellaneous.massageLine(sMainIdentifier);
                        sArrKey = sArrKey.Replace("~", " ");
                        if (adArrVars.ContainsKey(sArrKey) && adArrVars[sArrKey].Count > 0)
                        {
                            bArr = false;
                            sMainIdentifier = string.Empty;
                        }
                    }

                    // ARRAY
                    if (bArr)
                    {
                        // Table mode. nBIDMainCol counts the lines seen in the table, and lines
                        // are skipped until one contains a marker from the '~'-separated Marks
                        // list. The markers are compared with the upper-cased line, and a line
                        // containing '**' never counts as the marker line.
                        nVNames = 0;
                        sBIDIdentifiers = msLine1.ToUpper();
						nBIDMainCol += 1; 
                        if(!bIdFound)
                        {
                        nBIDIdentifier = 0;
                        string[] oTokArray = (sBIDIdentifier).Split('~');
                        
                        if(!String.IsNullOrEmpty(oTokArray[0]))
					    {
						    if (oTokArray.Length > 0)
						    {
							   for (int itok = 0; itok < oTokArray.Length; itok++)
							   {
								   if ((sBIDIdentifiers.Contains(oTokArray[itok])) && !sBIDIdentifiers.Contains("**"))
									   nBIDIdentifier += 1;
							   } 
						    }
					    }
                        bIdFound = nBIDIdentifier > 0 ? true : false;
                        }
                        // After the marker line, rows stop being read once nLen blank lines have
                        // been counted since the last stored row.
                        if(!bIdFound || nBIDRowCols >= nLen )
                            continue;

                        sHoldVal= CMiscellaneous.massageLine(msLine1);
                        string[] iarrToks = sHoldVal.Split('~');
                        int iarrTokLen = iarrToks.Length;
                        // A line of fewer than four tokens that itself contains 'Tests of
                        // Interest', seen right after one blank line, is counted as another blank
                        // line instead of a row.
                        if (iarrTokLen < 4 && nBIDRowCols == 1
                            && sMassage.ToString().Contains("Tests of Interest"))
                        {
                            nBIDRowCols += 1;
                            continue;
                        }

                        if (!String.IsNullOrEmpty(iarrToks[0]) && iarrTokLen >= 1)
                        {
                            // For 'Estimated Values of Interest' the widest row so far is tracked.
                            // A narrower row gets an empty first cell so its values line up, so
                            // after a 5-token header, a 4-token row gets 5 cells.
                            if (sMainIdentifier == "Estimated Values of Interest")
                            {
                                nBIDColRows = Math.Max(nBIDColRows, iarrTokLen);
                            }
                            aCmpLine = new List<string>();

                            for (int iarr = 0; iarr < iarrTokLen; iarr++)
                            {
                                // nBIDIdentifier is non-zero only on the line where the markers
                                // were found. Only that header row of an 'Asymptotic' section gets
                                // 'Parameters' as its first cell.
                                if (sMainIdentifier.Contains("Asymptotic") && iarr == 0 && nBIDIdentifier > 0)
                                {
                                    aCmpLine.Add("Parameters");
                                }

								// A token counts as a label when it holds '-' and is not a number,
								// or holds '=' or '_'; '-1.5' parses and is not counted. A line
								// made only of labels, such as a rule of dashes, is not stored.
								if ((iarrToks[iarr].Contains("-")  && !Double.TryParse(iarrToks[iarr], out dSdevTest))
                                    || (iarrToks[iarr].Contains("=")
                                    || (iarrToks[iarr].Contains("_"))))
                                {
                                    nVNames += 1;
                                }

                                if (nBIDColRows > iarrTokLen && iarr == 0)
                                    aCmpLine.Add("");

                                aCmpLine.Add(iarrToks[iarr]);
                            }

                            // nFlagCol holds the width of the first row, and later of the last
                            // stored row. It is set before the all-label check, so a skipped label
                            // line can still set it.
                            if (nFlagCol == 0)
							{
                              nFlagCol = aCmpLine.Count;
							}
							
                            if (iarrTokLen == nVNames)
                            {
                                nVNames = 0;
                                continue;
                            }

							if (aCmpLine.Count > 0)
							{
							  nBIDRowCols = 0;
							}
							
                            // A one-cell row narrower than the recorded width is dropped. In the
                            // 'Tests of Interest' and 'Likelihoods of Interest' sections, any row
                            // whose width differs from the recorded width is dropped.
                            if ((nFlagCol > aCmpLine.Count && aCmpLine.Count == 1) 
                                || (nFlagCol != aCmpLine.Count && (CMiscellaneous.massageLine(sMainIdentifier).Contains("Tests of Interest") || CMiscellaneous.massageLine(sMainIdentifier).Contains("Likelihoods of Interest"))))
                               continue;

                            // sMainIdentifier is the table's description; addToiArrVars turns it
                            // into the section key.
                            addToiArrVars(sMainIdentifier, aCmpLine);
                            nFlagCol = aCmpLine.Count;
                        }
							nBIDIdentifier = 0;
							continue;
                    }
                   
                    // A heading whose entry has DataType 'Array' opens a table. The entry's value
                    // becomes 'Array', its Marks and Desc become the marker list and title, and
                    // every per-table counter restarts.
                    if (sModHolderKey.Length > 0)
                    {
                        oOutVar = adOutVar[sModHolderKey.ToString()];
					   if(oOutVar != null && oOutVar.DataType == "Array")  
					   {
                            oOutVar.Value = "Array";
                            sBIDIdentifier = oOutVar.Marks;
                            sMainIdentifier = oOutVar.Desc;
                            bArr = true;
                            sBIDIdentifiers = "";
                            sHoldVal = "";
                            dSdevTest = 0;
							nVNames = 0;
							nBIDMainCol = 0;
							nBIDRowCols = 0;
                            nBIDColRows = 0;
                            nBIDIdentifier = 0;
                            nFlagCol = 0;
                            bIdFound = false;
						}
                    }
                    else
                    {
                        sModHolderKey.Remove(0, sModHolderKey.Length);
                        // Last attempt: a description at the start of the raw line. For the
                        // Dichotomous-Hill model, a VPAR match in the first 21 lines is ignored.
                        sModHolderKey.Append(doSubstrKey(msLine1));
                        if (msModel == "Dichotomous-Hill" && sModHolderKey.ToString() == "VPAR" && nLineCount < 22)
                            continue;
                        if (!String.IsNullOrEmpty(sModHolderKey.ToString()))
                        {
                            oOutVar = null;
                            oOutVar = adOutVar[sModHolderKey.ToString()];

                            if (oOutVar != null && !String.IsNullOrEmpty(oOutVar.Desc))
                            {
								// When the description is followed by whitespace, the value is the
								// text after it. Otherwise, if the description is absent from the
								// line, getDescFromKey finds another description of the same code
								// that the line contains. The text from the position equal to that
								// description's length is then stored untrimmed.
								if(String.IsNullOrEmpty(oOutVar.Value) && oOutVar.Desc.Length < msLine1.Length 
									&& String.IsNullOrEmpty(msLine1.Substring(oOutVar.Desc.Length,1).Trim())) 
								{
									oOutVar.Value = msLine1.Substring(oOutVar.Desc.Length).Trim();
								}
								else if(String.IsNullOrEmpty(oOutVar.Value) && msLine1.IndexOf(oOutVar.Desc) == -1)
								{
									sMassage.Remove(0, sMassage.Length);
									sMassage.Append(getDescFromKey(sModHolderKey.ToString()));
									
									if(sMassage.Length > 0)
										oOutVar.Value = msLine1.Substring(sMassage.Length);
								}
                            }
                        }                   
                    }
                }
            }
            catch (Exception ioe)
            {
                // Any exception, including KeyNotFoundException for a code without an entry in
                // adOutVar, is shown to the user and ends parsing with false. Values stored before
                // the failure remain in adOutVar and adArrVars.
                if (msr != null) msr.Close();

                MessageBox.Show(ioe.Message, ioe.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (msr != null) msr.Close();
            }
            
            if (adOutVar.Count == 0)
                return false;

            // Exponential pass: the first 'Likelihoods of Interest' row is the header, and the
            // last header cell containing 'AIC' fixes which column is copied.
            if (msModel.Contains("Exponential"))
            {
                int nAICNdx = 0;
                int nExpoCtr = 0;
                List<List<string>> nColList;
                List<List<string>> nExpo = getArrVars("Likelihoods of Interest");
				List<string> aTmp = null;
                
                List<string> nExpoGrp = null;
                int nExpoValHolder = 0;
                StringBuilder sb = null;
                if(nExpo != null && nExpo.Count > 0)
                {
                    sb = new StringBuilder();
                    for(int i = 0; i < nExpo.Count; i++)
                    {
                        aTmp = nExpo[i];
                        if(i == 0)
                        {
                            for(int ndx2 = 0; ndx2 < aTmp.Count; ndx2++)
                            {
                                if(aTmp[ndx2].Contains("AIC"))
                                    nAICNdx = ndx2;
                            }
                        }
                        else
                        {
                            sb.Remove(0, sb.Length);
                            sb.Append(msModel.Substring(msModel.Length-1,1));
                            // Rows whose first cell is an integer are copied only when the model
                            // name does not end in a digit.
                            if(int.TryParse(aTmp[0], out nExpoValHolder)
                                && !int.TryParse(sb.ToString(), out nExpoValHolder))
                            {
                                try
                                {
                                    // The first Add creates the table with its header row. Each
                                    // row's Add then finds the key present and throws
                                    // ArgumentException, and the handler appends the row to the
                                    // existing list. A header with two copied rows leaves the
                                    // table holding three lists.
                                    if(nExpoCtr == 0)
                                    {
                                        //Add Headers
                                        nExpoGrp = new List<string>();
                                        nExpoGrp.Add("Model");
                                        nExpoGrp.Add("AIC");
                                        nColList = new List<List<string>>();
                                        nColList.Add(nExpoGrp);
                                        adArrVars.Add("Exponential AICs", nColList);
                                        nExpoCtr++;
                                    }
                                     //Add Rows
                                    nExpoGrp = new List<string>();
                                    nExpoGrp.Add(aTmp[0]);
                                    nExpoGrp.Add(aTmp[nAICNdx]);
                                    nColList = new List<List<string>>();
                                    nColList.Add(nExpoGrp);
                                    adArrVars.Add("Exponential AICs", nColList);
                                }
                                catch (ArgumentException)
                                {
                                    nColList = adArrVars["Exponential AICs"];
                                    nColList.Add(nExpoGrp);
                                }
                            }
                        }
                    }
                    // ExpoGrouped becomes true only when at least one row was copied.
                    if(nExpoCtr > 0)
                        ExpoGrouped = true;
                }
            }

            return true;
        }

        //ADD Items
        public int addToiArrVars(string sKey,List<string> iarrList)
        {
            // The key is the title after massageLine, with '~' turned into spaces. A new key gets
            // a list holding this row; for a key already present, Add throws ArgumentException and
            // the row is appended instead. Returns the number of sections, not rows.
            string sbHold = CMiscellaneous.massageLine(sKey);
			sbHold = sbHold.Replace("~", " ");
            List<List<string>> nValHold;
            try
            {
                nValHold = new List<List<string>>();
                nValHold.Add(iarrList);
                adArrVars.Add(sbHold, nValHold);
            }
            catch (ArgumentException)
            {
                nValHold = adArrVars[sbHold];
                nValHold.Add(iarrList);
            }

            return adArrVars.Count;
        } 
    }
}
