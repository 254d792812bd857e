/*
 * Loads option settings from an XML document into records keyed by element name, checks those
 * options section by section, writes them together with tabular data into a plain-text control
 * file, saves edited values back to the XML, and fills an Excel template from a results file. The
 * constructors call InitVariables, which reads seven section tags through popStrArray into
 * optionVars. dataMap is public and filled by callers: DoDFile and doExcelTemplate expect a
 * "Header" list of column names plus row lists keyed "0", "1" and so on. getVarValue is the shared
 * accessor for option values. isRunnable reports failures through SbNotice, and DFile and OutFile
 * derive the paths the writers use.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using System.Text;
using Microsoft.CSharp;
using Microsoft.Office;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Win32;

namespace BMDS20
{
    /// <summary>
    /// Each instance owns one loaded settings document and its two public dictionaries. Callers
    /// change optionVars and dataMap directly, and every method reads them back at call time, so
    /// results depend on the state at the moment of the call.
    /// </summary>
    public class CTenBerge
    {
        #region variables
        /// <summary>
        /// The loaded settings document. InitVariables replaces it, and saveTenBerge copies
        /// optionVars values back into it before saving, so edits to optionVars reach disk only
        /// through saveTenBerge.
        /// </summary>
        private XmlDocument TBXmlDoc;
        /// <summary>
        /// Set by saveTenBerge just before it calls setXmlValue, which uses it without a null
        /// check, so setXmlValue works only inside that sequence.
        /// </summary>
        private XPathNavigator navigator;

        /// <summary>
        /// The NObservations getter overwrites this on every read, so a value assigned through the
        /// setter is lost at the next get.
        /// </summary>
        private int nObservations;
        private string tenBergeFile = "";
        /// <summary>
        /// Keyed by XML element name across all seven sections. Entries are added with Add, so the
        /// same element name appearing in two sections, or a second InitVariables call on the same
        /// instance, throws ArgumentException.
        /// </summary>
        public Dictionary<string, varInfo> optionVars = new Dictionary<string, varInfo>();
        /// <summary>
        /// NObservations takes Count minus one, which assumes exactly one non-row key ("Header")
        /// besides the row keys "0" to "N-1".
        /// </summary>
        public Dictionary<string, List<string>> dataMap = new Dictionary<string, List<string>>();
        private string dataFile = "";
        private string outFile = "";
        /// <summary>
        /// There is no setter and nothing in this class changes it, so DoDFile's ratio line always
        /// writes 2.
        /// </summary>
        private int nVarsSelected = 2;
        /// <summary>
        /// Cache behind the DFile property. Once it is set, DFile returns it unless an OUTFILE
        /// option is present.
        /// </summary>
        private string dFile = "";
        /// <summary>
        /// Holds the last validation message from isRunnable. It is replaced rather than appended
        /// to through the SbNotice setter.
        /// </summary>
        private StringBuilder sbNotice = new StringBuilder();
        #endregion

        #region Constructors
        /// <summary>
        /// tenBergeFile is still empty here, so InitVariables loads the default document under the
        /// BMDS home SysData folder.
        /// </summary>
        public CTenBerge()
        {
            InitVariables();
        }

        /// <summary>
        /// The path must be stored before InitVariables runs, because InitVariables picks its
        /// source from TenBergeFile. XmlDocument.Load errors propagate out of the constructor.
        /// </summary>
        public CTenBerge(string TBFile)
        {
            tenBergeFile = TBFile;
            InitVariables();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Assigning clears the builder and appends the new text, so assigning "" empties the
        /// message, which isRunnable does when bValidateAll is false.
        /// </summary>
        public string SbNotice
        {
            get
            {
                return sbNotice.ToString();
            }
            set
            {
                sbNotice.Remove(0, sbNotice.Length);
                sbNotice.Append(value);
            }
        }

        #endregion

        #region methods

        /// <summary>
        /// Builds the document path, loads it, then turns each child element of every section tag
        /// into a varInfo and stores it under its element name. For example, a Columns child
        /// &lt;NSUB Caption="..."&gt;n&lt;/NSUB&gt; becomes optionVars["NSUB"] with Value "n" and
        /// Location "Columns".
        /// </summary>
        public bool InitVariables()
        {
            bool isgood = true;
            int i, j, k;
            StringBuilder sb = new StringBuilder();

            if (string.IsNullOrEmpty(TenBergeFile))
            {
                sb.Append(CMiscellaneous.getBMDS_HOME() + "SysData\\tenBerge.xml");
            }
            else
            {
                sb.Append(TenBergeFile);
            }
            TBXmlDoc = new XmlDocument();
            TBXmlDoc.Load(sb.ToString());

            // Every one of these tags must exist. A missing one makes popStrArray return a 1-by-1
            // array, and reading column 2 of it below throws IndexOutOfRangeException.
            string[] arrTag = { "Misc", "Columns", "Transformations", "Products", "CalcDoses", "CalcResponses", "PRatios" };
            // Sized to the number of VarNdx members, so each slot can be addressed by an enum
            // value. The array is reused for every row, and varInfo receives it at construction.
            string[] arrVar = new string[Enum.GetValues(typeof(VarNdx)).Length];
            for (j = 0; j < arrTag.Length; j++)
            {
                sb.Remove(0, sb.Length);
                sb.Append(arrTag[j]);
                object[,] arrVars = popStrArray(sb.ToString());
                for (i = 0; i < arrVars.GetLength(0); i++)
                {
                    // Clears every slot first so that any VarNdx position not assigned below
                    // reaches varInfo as "" rather than as the previous row's value.
                    for (k = 0; k < arrVar.Length; k++)
                    {
                        arrVar[k] = "";
                    }
                    // These fixed numeric columns must match the VarNdx positions popStrArray
                    // writes into; reordering VarNdx changes which attribute lands in which field.
                    arrVar[(int)VarNdx.XMLColID] = arrVars[i, 2].ToString();
                    arrVar[(int)VarNdx.Value] = arrVars[i, 1].ToString();
                    arrVar[(int)VarNdx.State] = arrVars[i, 6].ToString();
                    arrVar[(int)VarNdx.DataType] = arrVars[i, 3].ToString();
                    arrVar[(int)VarNdx.Caption] = arrVars[i, 0].ToString();
                    arrVar[(int)VarNdx.SelectOpt] = arrVars[i, 5].ToString();
                    arrVar[(int)VarNdx.Selected] = arrVars[i, 4].ToString();
                    // The section tag is recorded as Location, and getVarValue tests it with
                    // Contains("Columns") to decide whether the Selected prefix applies.
                    arrVar[(int)VarNdx.Location] = sb.ToString();

                    varInfo myvar = new varInfo(arrVar);
                    // The dictionary key is the element name, the same name setXmlValue later
                    // searches for with XPath when saving.
                    optionVars.Add(arrVars[i, 2].ToString(), myvar);
                }
            }

            //reset the dataset value to the DATASET
            DataFile = optionVars["DATASET"].Value;
            // The flag is never set to false. Load failures, a missing DATASET entry in the lookup
            // above, and duplicate names all surface as exceptions instead.
            return isgood;
        }

        /// <summary>
        /// Copies every optionVars value into the matching element of the loaded document and saves
        /// it. The save target is TenBergeFile, not the default path InitVariables loaded from when
        /// TenBergeFile was empty, so callers using the default constructor must set TenBergeFile
        /// first.
        /// </summary>
        public bool saveTenBerge()
        {
            bool isgood = true;
            try
            {
                // setXmlValue depends on this navigator, so it must be created before the loop.
                navigator = TBXmlDoc.CreateNavigator();

                foreach (string value in optionVars.Keys)
                {
                    setXmlValue(value);
                }

                if (TBXmlDoc != null)
                {
                    TBXmlDoc.Save(TenBergeFile);
                }

            }
            catch (Exception)
            {
                // Exceptions are rethrown unchanged, so a true return means every value was
                // written and the save completed.
                throw;
            }

            return isgood;
        }

        /// <summary>
        /// Looks up the first element named sName anywhere in the document and replaces its content
        /// with the current value. Names without a matching element are skipped silently.
        /// </summary>
        private void setXmlValue(string sName)
        {
            XPathNavigator nav = null;

            // sName comes from element names read by popStrArray, so it forms a valid XPath step.
            // Because "//" searches the whole document, the first element with that name wins.
            nav = navigator.SelectSingleNode("//" + sName);
            if (nav != null)
            {
                // For DATASET, a non-empty DataFile takes priority over the stored option value,
                // so a data file chosen after loading is what gets saved.
                if (sName.Equals("DATASET") && !string.IsNullOrEmpty(DataFile))
                {
                    nav.SetValue(DataFile);
                }
                else
                {
                    nav.SetValue(optionVars[sName].Value);
                }
            }
        }

        #endregion
        #region set and get
        /// <summary>
        /// The getter follows this order: while the cache is empty it derives the name from DFile
        /// by swapping ".(d)" for ".out"; after that, a non-empty OUTFILE option that differs from
        /// the cache replaces it. For example, with OUTFILE "C:\r\a.txt" the first read gives
        /// "C:\r\a.out" and the next read gives "C:\r\a.txt".
        /// </summary>
        public string OutFile
        {
            get {
                if (string.IsNullOrEmpty(outFile))
                {
                    // Replace swaps every ".(d)" occurrence in the path, not only the extension.
                    outFile = DFile.Replace(".(d)", ".out");
                }
                else if (!string.IsNullOrEmpty(getVarValue("OUTFILE").Trim()) && outFile != getVarValue("OUTFILE").Trim())
                {
                    outFile = getVarValue("OUTFILE").Trim();
                }

                return outFile;
            }
            set { outFile = value; }
        }

        /// <summary>
        /// True only when a path is set and the file exists on disk at the time of the call.
        /// </summary>
        public bool isDataFile()
        {
            return (!string.IsNullOrEmpty(DataFile) && File.Exists(DataFile));
        }

        /// <summary>
        /// Throws KeyNotFoundException when callers have not stored a "Header" entry in dataMap.
        /// </summary>
        public List<string> getHeaderList()
        {
            return dataMap["Header"];
        }

        public string TenBergeFile
        {
            get { return tenBergeFile; }
            set { tenBergeFile = value; }
        }

        public string DataFile
        {
            get { return dataFile; }
            set { dataFile = value; }
        }

        /// <summary>
        /// Recomputed from dataMap on every read. For example, a Header entry plus rows "0", "1"
        /// and "2" gives 3.
        /// </summary>
        public int NObservations
        {
            get
            {
                //exclude header
                nObservations = dataMap.Count - 1;
                return nObservations;
            }
            set { nObservations = value; }
        }

        /// <summary>
        /// Read-only and always 2 within this class.
        /// </summary>
        public int NVarsSelected
        {
            get { return nVarsSelected; }
        }

        /// <summary>
        /// Resolves the control-file path in priority order: a non-empty OUTFILE option, the cached
        /// value, a name derived from TenBergeFile, a temporary name when there is no DataFile or
        /// DataFile contains a space, and otherwise a short name placed next to DataFile. The first
        /// three branches return before any file is touched.
        /// </summary>
        public string DFile
        {
            get
            {
                string path;
                StringBuilder sb = new StringBuilder();
                sb.Remove(0, sb.Length);
                sb.Append(getVarValue("OUTFILE").Trim());
                if (!string.IsNullOrEmpty(sb.ToString()))
                {              
                    // This branch is recomputed on every read and overrides the cache and the
                    // setter. For example, OUTFILE "C:\r\a.txt" gives "C:\r\a.(d)".
                    dFile = Path.GetDirectoryName(sb.ToString()) + "\\" + Path.GetFileNameWithoutExtension(sb.ToString()) + ".(d)";
                    return dFile;
                }

                if (!string.IsNullOrEmpty(dFile)) { return dFile; }
                if (!string.IsNullOrEmpty(TenBergeFile))
                {
                    // For example, TenBergeFile "C:\w\set.xml" gives "C:\w\tbgset.(d)".
                    dFile = Path.GetDirectoryName(TenBergeFile) + "\\" + "tbg" + Path.GetFileNameWithoutExtension(TenBergeFile) + ".(d)";
                    return dFile;
                }

                // sb still holds the OUTFILE text, which is empty here because the first branch
                // did not return.
                if (string.IsNullOrEmpty(DataFile))
                {
                    if (string.IsNullOrEmpty(dFile))
                    {
                        sb.Append(CMiscellaneous.getTempFile());
                        sb.Append(".(d)");
                        dFile = "tbg" + sb.ToString();
                        // An existing file with the generated temporary name is deleted, so the
                        // writer starts with no stale content.
                        if (File.Exists(dFile))
                        {
                            File.Delete(dFile);
                        }
                    }
                    return dFile;
                }

                sb.Remove(0,sb.Length);
                // A space anywhere in the data path sends it to the temporary-name branch instead
                // of the branch beside the data file.
                if (DataFile.IndexOf(" ") > -1)
                {
                    sb.Append(CMiscellaneous.getTempFile());
                    sb.Append(".(d)");
                    dFile = "tbg" + sb.ToString();
                    if (File.Exists(dFile))
                    {
                        File.Delete(dFile);
                    }
                       return dFile;
                }

                string sName = new string(DataFile.ToCharArray()); ;

                path = "ten";
                if (string.IsNullOrEmpty(dFile))
                {
                    sb.Append(path);
                    path = new string(DataFile.ToCharArray());

                    // Builds "ten" + the first three characters of the file name + "Brg.(d)" in
                    // the data file's folder. For example, "C:\d\mydata.csv" gives
                    // "C:\d\tenmydBrg.(d)". A file name shorter than three characters makes
                    // Substring throw ArgumentOutOfRangeException.
                    sName = sName.Substring(sName.LastIndexOf("\\") + 1);
                    sb.Append(sName.Substring(0, 3));
                    sb.Append("Brg");
                    sb.Append(".(d)");
                    // When the path has no backslash, LastIndexOf returns -1, the folder part
                    // becomes "", and the result is a bare relative name.
                    dFile = new string((path.Substring(0, path.LastIndexOf("\\") + 1) + sb.ToString()).ToCharArray());
                }
                return dFile;
            }
            set { dFile = value; }
        }
        #endregion

        /// <summary>
        /// Entries from the Columns section return Value as is. Entries from other sections return
        /// Value when Selected is empty, and otherwise "Selected:Value". For example, Selected "1"
        /// with Value "0.95" returns "1:0.95".
        /// </summary>
        public string getVarValue(string sVarCode)
        {
            string value;
            try
            {
                if (optionVars[sVarCode].Location.Contains("Columns"))
                {
                    return optionVars[sVarCode].Value;
                }
                else
                {
                    if (string.IsNullOrEmpty(optionVars[sVarCode].Selected))
                    {
                        return optionVars[sVarCode].Value; 
                    }
                    else
                    {
                        value = optionVars[sVarCode].Selected + ":" + optionVars[sVarCode].Value;
                        return value;
                    }
                }
            }
            catch (Exception ex)
            {
                // An unknown code raises KeyNotFoundException here, which shows a dialog and
                // yields "". Callers therefore see an empty value after the user dismisses the
                // message, and their empty-value checks treat it as unset.
                MessageBox.Show(sVarCode + " " + ex.Message, "Error Reading Value");
                return "";
            }
        }

        /// <summary>
        /// Returns one row per child of the first element named strTag below the root, with columns
        /// placed at VarNdx positions. Attributes are read under the VarNdx member names, and
        /// absent ones come back as "". When no such element exists, the result is a 1-by-1 array
        /// whose only cell is null.
        /// </summary>
        public string[,] popStrArray(string strTag)
        {
            int nChild = 1;
            string[,] arrCopy = new string[1, 1];

            XmlNodeList xmlNodeList;
            XmlNode xmlNode, xmlNode2;
            XmlElement xmlE;
            XmlElement xmlEElement = TBXmlDoc.DocumentElement;

            // GetElementsByTagName searches all descendants of the root, but only the first match
            // is used because the loop returns inside its first pass.
            xmlNodeList = xmlEElement.GetElementsByTagName(strTag);
            for (int k = 0; k < xmlNodeList.Count; k++)
            {
                xmlNode = xmlNodeList.Item(k);

                xmlE = (XmlElement)xmlNode;
                if (xmlNode != null)
                {
                    nChild = xmlNode.ChildNodes.Count;
                    if (xmlNode != null)
                    {
                        String[,] arrRef = new String[nChild, Enum.GetValues(typeof(VarNdx)).Length];

                        // Every child must be an element. A comment or text node among the
                        // children fails the XmlElement cast and throws InvalidCastException.
                        for (int i = 0; i < xmlNode.ChildNodes.Count; i++)
                        {
                            xmlNode2 = xmlNode.ChildNodes.Item(i);
                            xmlE = (XmlElement)xmlNode2;

                            arrRef[i, (int)VarNdx.XMLColID] = xmlNode2.Name;
                            // InnerText joins the text of all descendants, so nested markup inside
                            // a value collapses into plain text.
                            arrRef[i, (int)VarNdx.Value] = xmlNode2.InnerText;                                                                  // text within <name> tag
                            arrRef[i, (int)VarNdx.Caption] = xmlE.GetAttribute(VarNdx.Caption.ToString());
                            arrRef[i, (int)VarNdx.State] = xmlE.GetAttribute(VarNdx.State.ToString());                                          // State
                            arrRef[i, (int)VarNdx.DataType] = xmlE.GetAttribute(VarNdx.DataType.ToString());                                    // dataType
                            arrRef[i, (int)VarNdx.SelectOpt] = xmlE.GetAttribute(VarNdx.SelectOpt.ToString());

                            // Selected is the only attribute with an explicit presence test. When
                            // the attribute is absent it becomes "", the value getVarValue treats
                            // as "no prefix".
                            if (xmlE.HasAttribute(VarNdx.Selected.ToString()))
                            {
                                arrRef[i, (int)VarNdx.Selected] = xmlE.GetAttribute(VarNdx.Selected.ToString());
                            }
                            else { arrRef[i, (int)VarNdx.Selected] = ""; }
                        }
                        return arrRef;
                    }
                    else { arrCopy[0, 0] = ""; }
                }
            }
            return arrCopy;
        }
 
        /// <summary>
        /// Writes the control file at DFile in this order: counts, column names, data rows, then a
        /// modeling section, an optional dose, response and ratio section each, a graph section and
        /// "end". It returns false only when the catch below runs; the warning dialogs inside do
        /// not change the result.
        /// </summary>
        public bool DoDFile()
        {
            bool isDone = true;
            int i, n, ncols, nVarCount;
            StringBuilder sb1 = new StringBuilder();
            StringBuilder sb2 = new StringBuilder();
            List<string> hList;
            // Creating the file and looking up Header happen before the try, so their exceptions
            // propagate to the caller instead of reaching the catch below. CreateText also
            // truncates any existing file at that path.
            StreamWriter sDFile = File.CreateText(DFile);
            List<int> indexList = new List<int>();
            hList = dataMap["Header"];
            Dictionary<string, int> colIndDict = new Dictionary<string, int>();
            try
            {
                nVarCount = 0;
                ncols = 0;
                // Walks VAR1 to VAR5. ncols counts filled slots, and nVarCount counts those whose
                // EFFECT is exactly "1". The dose and response sections size their weight lists
                // from nVarCount.
                for (i = 1; i < 6; i++)
                {
                    sb1.Remove(0, sb1.Length);
                    sb1.Append("VAR" + i);
                    if (!string.IsNullOrEmpty(optionVars[sb1.ToString()].Value))
                    {
                        ncols++;
                        if (getVarValue("EFFECT" + i.ToString()).Equals("1"))
                        {
                            nVarCount++;
                        }
                    }
                }

                //number of explanatory variables selected
                sDFile.WriteLine(ncols);
                //number of observations
                sDFile.WriteLine(NObservations);

                //write the column names separated by one space
                for (i = 1; i < 6; i++)
                {
                    // Each filled VARi name gets its own line. Its header position joins indexList
                    // only when the name is found in the header, so unmatched names are written as
                    // names but contribute no data column.
                    sb1.Remove(0, sb1.Length);
                    sb1.Append("VAR" + i);
                    sb2.Clear();
                    sb2.Append(optionVars[sb1.ToString()].Value);
                    if (!string.IsNullOrEmpty(optionVars[sb1.ToString()].Value))
                    {
                        sDFile.WriteLine(optionVars[sb1.ToString()].Value);
                        if (hList.IndexOf(sb2.ToString()) > -1)
                        {
                            indexList.Add(hList.IndexOf(sb2.ToString()));
                        }
                    }
                }

                // NSUB and INCD are appended after the VAR columns. For example, VAR1 "dose", VAR2
                // "time" and header [dose, time, n, inc] with NSUB "n" and INCD "inc" give
                // indexList [0, 1, 2, 3].
                sb2.Clear();
                sb2.Append(getVarValue("NSUB"));
                if (hList.IndexOf(sb2.ToString()) > -1)
                {
                    indexList.Add(hList.IndexOf(sb2.ToString()));
                }
                sDFile.WriteLine(sb2.ToString());

                sb2.Clear();
                sb2.Append(getVarValue("INCD"));
                if (hList.IndexOf(sb2.ToString()) > -1)
                {
                    indexList.Add(hList.IndexOf(sb2.ToString()));
                }
                
                sDFile.WriteLine(sb2.ToString());

                List<string> rowData = new List<string>();
                // Rows are fetched by string key "0" to "Count-2". A missing key throws into the
                // catch. An empty indexList writes nothing for any row.
                for (i = 0; i < dataMap.Count - 1; i++)
                {
                    rowData = dataMap[i.ToString()];
                    // Only the assigned columns are written, in indexList's order.
                    for (n = 0; n < indexList.Count; n++)
                    {
                        if (n == indexList.Count - 1)
                        {
                            sDFile.WriteLine("{0}", rowData[indexList[n]]);
                        }
                        else
                        {
                            sDFile.Write("{0} ", rowData[indexList[n]]);
                        }
                    }
                }

                // The blank line separates the data block from the modeling section. Note that the
                // model code and BDCOR below are written without a newline, so the transformation
                // codes continue the same line.
                sDFile.WriteLine("");
                sDFile.WriteLine("modeling");

                //Model Type (1 = Probit, 2 = Weibull), Background Treatment (1 = Control Lumping,2 = Calibration)
                sDFile.Write("{0} {1} ", (getVarValue("MODEL") == "Probit" ? 1 : 2), getVarValue("BDCOR"));

                //transformations
                int count = 0;
                //1 = logarithmic; 2 = reciprocal; 3 = none
                for (i = 1; i <= ncols; i++)
                {
                    // Only slots 1 to ncols are visited, and the line ends at i == ncols. Any
                    // TRANS value other than "none" or "reciprocal", including "", becomes 1. For
                    // example, Weibull, BDCOR "1" and transforms none/logarithmic give "2 1 3 1".
                    sb1.Remove(0, sb1.Length);
                    sb1.Append("VAR" + i);
                    if (!string.IsNullOrEmpty(optionVars[sb1.ToString()].Value))
                    {
                        sb2.Remove(0, sb2.Length);
                        sb2.Append("TRANS" + i);
                        sb1.Remove(0, sb1.Length);
                        sb1.Append(getVarValue(sb2.ToString()));
                        if (getVarValue("EFFECT" + i) == "1")
                        {
                            count++;
                        }
                        if (sb1.ToString().Equals("none")) { n = 3; }
                        else if (sb1.ToString().Equals("reciprocal")) { n = 2; }
                        else { n = 1; }

                        if (i == ncols) { sDFile.WriteLine(n); }
                        else { sDFile.Write("{0} ", n); }
                    }
                }

                //number of columns with main effect
                sDFile.WriteLine(count);

                //write the index of the columns with selected main effects separated by one space
                //index = column index + 1
                int nc = 0;
                // Writes the 1-based header position of each filled VAR whose EFFECT is "1" and
                // records it in colIndDict under the column name. A name missing from the header
                // gives 0. The same column in two VAR slots makes colIndDict.Add throw into the
                // catch.
                for (i = 1; i <= ncols; i++)
                {
                    sb1.Remove(0, sb1.Length);
                    sb1.Append("VAR" + i);
                    sb2.Remove(0, sb2.Length);
                    sb2.Append(optionVars[sb1.ToString()].Value);
                    if (!string.IsNullOrEmpty(sb2.ToString()) && getVarValue("EFFECT" + i) == "1")
                    {
                        nc++;
                        n = hList.IndexOf(getVarValue(sb1.ToString())) + 1;
                        colIndDict.Add(sb2.ToString(), n);
                        if (nc == count)
                        {
                            sDFile.WriteLine("{0}", n);
                        }
                        else
                        {
                            sDFile.Write("{0} ", n);
                        }
                    }
                }

                // Counts PRODUCTi/TERMi pairs where both values are non-empty. The count line is
                // written before the pair indices.
                n = 0;
                for (i = 1; i < 4; i++)
                {
                    sb1.Remove(0, sb1.Length);
                    sb2.Remove(0, sb2.Length);
                    sb1.Append("PRODUCT" + i);
                    sb2.Append("TERM" + i);
                    if (!string.IsNullOrEmpty(getVarValue(sb1.ToString())) && !string.IsNullOrEmpty(getVarValue(sb2.ToString())))
                    {
                        n++;
                    }
                }

                sDFile.WriteLine(n);
                // Visits slots 1 to n only. With slots 1 and 2 complete, n is 2 and the line reads
                // "p1 t1 p2 t2" as 1-based header positions; with only slots 2 and 3 complete, n
                // is also 2 and slot 3 is not visited.
                for (i = 1; i <= n; i++)
                {
                    sb1.Remove(0, sb1.Length);
                    sb2.Remove(0, sb2.Length);
                    sb1.Append("PRODUCT" + i);
                    sb2.Append("TERM" + i);
                    if (!string.IsNullOrEmpty(getVarValue(sb1.ToString())) && !string.IsNullOrEmpty(getVarValue(sb2.ToString())))
                    {
                        sDFile.Write("{0} ", hList.IndexOf(getVarValue(sb1.ToString())) + 1);
                        if (i == n) { sDFile.WriteLine("{0}", hList.IndexOf(getVarValue(sb2.ToString())) + 1); }
                        else        { sDFile.Write("{0} ", hList.IndexOf(getVarValue(sb2.ToString())) + 1); }
                    }
                }
                //number of datasets
                sDFile.WriteLine("1 {0}", NObservations);
                #region if Dose selected
                // Writes CCINDOSE, SDEVCDOSE, PERRIDOSE and the 1-based header position of
                // CORRVALDOSE (0 when it is not found), then nVarCount - 1 values taken from VDOSE
                // options.
                if (getVarValue("DOSERUN").Equals("1"))
                {
                    sDFile.WriteLine("dose");
                    sDFile.Write("{0} {1} {2} {3} ",
                        getVarValue("CCINDOSE"), getVarValue("SDEVCDOSE"),
                        getVarValue("PERRIDOSE"), hList.IndexOf(getVarValue("CORRVALDOSE")) + 1);

                    // With one main effect or none there are no dose weights, so the line ends
                    // right after the four leading values.
                    if (nVarCount <= 1) { sDFile.WriteLine(""); }
                    else
                    {
                        for (i = 1; i <= nVarCount - 1; i++)
                        {
                            sb1.Remove(0, sb1.Length);
                            sb1.Append("WDOSE" + i);
                            sb2.Remove(0, sb2.Length);
                            sb2.Append(getVarValue(sb1.ToString()));
                            if (string.IsNullOrEmpty(sb2.ToString()))
                            {
                                // An empty WDOSE slot only warns. Nothing is written for that slot
                                // and the loop moves on, so the file is still produced.
                                MessageBox.Show("There are some empty assignments in " + '"' + "Dose Calculation" + '"' + ", " + '\n' + "computation may not return the right result", "Incomplete Assignment", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            else
                            {
                               // colIndDict holds only main-effect columns. A WDOSE naming any
                               // other column throws KeyNotFoundException, which reaches the catch
                               // and returns false. After the decrement, n is the column's 0-based
                               // header position; for example, colIndDict["time"] = 2 reads
                               // VDOSE1.
                               n = colIndDict[sb2.ToString()]; 

                                sb1.Remove(0, sb1.Length);
                                if (i == nVarCount - 1)
                                {
                                    n--;
                                    sb1.Append("VDOSE" + n.ToString());
                                    sb2.Remove(0, sb2.Length);
                                    sb2.Append(getVarValue(sb1.ToString()));
                                    sDFile.WriteLine(sb2.ToString());
                                }
                                else
                                {
                                    n--;
                                    sb1.Append("VDOSE" + n.ToString());
                                    sb2.Remove(0, sb2.Length);
                                    sb2.Append(getVarValue(sb1.ToString()));
                                    sDFile.Write("{0} ", sb2.ToString());
                                }
                            }
                        }
                    }
                }
                #endregion
                #region if Response selected
                // Writes CCINRESP and SDEVCRESP, then nVarCount values. The VRESP key uses the
                // 1-based header position directly, with no decrement; for example, WRESP1 "dose"
                // with colIndDict["dose"] = 1 reads VRESP1.
                if (getVarValue("RESPRUN").Equals("1"))
                {
                    sDFile.WriteLine("response");
                    sDFile.Write("{0} {1} ", getVarValue("CCINRESP"), getVarValue("SDEVCRESP"));

                    if (nVarCount == 0) { sDFile.WriteLine(""); }
                    else
                    {
                        for (i = 1; i <= nVarCount; i++)
                        {
                            sb1.Remove(0, sb1.Length);
                            sb1.Append("WRESP" + i);
                            sb2.Remove(0, sb2.Length);
                            sb2.Append(getVarValue(sb1.ToString()));
                            if (string.IsNullOrEmpty(sb2.ToString()))
                            {
                                MessageBox.Show("There are some empty assignments in " + '"' + "Response Calculation" + '"' + ", " + '\n' + "computation may not return the right result", "Incomplete Assignment", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            else
                            {
                                // As in the dose section, a WRESP naming a column without a main
                                // effect throws here into the catch.
                                n = colIndDict[sb2.ToString()];

                                sb1.Remove(0, sb1.Length);
                                sb1.Append("VRESP" + n);
                                sb2.Remove(0, sb2.Length);
                                sb2.Append(getVarValue(sb1.ToString()));
                                if (i == nVarCount)
                                {
                                    sDFile.WriteLine(sb2.ToString());
                                }
                                else
                                {
                                    sDFile.Write("{0} ", sb2.ToString());
                                }
                            }
                        }
                    }
                }
                #endregion
                // After the two confidence settings comes NVarsSelected (always 2 here), then the
                // 1-based header positions of the two ratio columns, each 0 when not found.
                if (getVarValue("RATIORUN").Equals("1"))
                {
                    sDFile.WriteLine("ratio");
                    sDFile.Write("{0} {1} {2} ", getVarValue("CCINRATIO"), getVarValue("SDEVCRATIO"), NVarsSelected);
                    sDFile.WriteLine("{0} {1}", hList.IndexOf(getVarValue("RATIOPARA1")) + 1, hList.IndexOf(getVarValue("RATIOPARA2"))+1);
                }
                // This section is written whether or not RESPRUN is "1". It reuses the response
                // confidence settings, and the seven numbers after them are literals that no
                // option controls.
                sDFile.WriteLine("graph/response");
                sDFile.Write("{0} {1} ",getVarValue("CCINRESP"), getVarValue("SDEVCRESP"));
                sDFile.WriteLine("{0} {1} {2} {3} {4} {5} {6}", 1, 0, 1000, 2, 20, 3, 200);
                sDFile.WriteLine("end");
            }
            catch (Exception e)
            {
                // The message text talks about opening or reading the file whatever the cause;
                // lookup and index errors raised while writing also land here.
                isDone = false;
                MessageBox.Show("File could not be opened or read.\r\n" +
                                "Please verify that the filename is correct, and that you have read permissions for the desired directory.\r\n" +
                                "\r\nException: " + e.Message, "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Close flushes and releases the writer on both paths. After a failure, the partly
                // written file stays on disk.
                if (sDFile != null) sDFile.Close();
            }
            return isDone;
        }
        /// <summary>
        /// sValidateWhat lists section names separated by ':', which are checked in that order. The
        /// first failing section returns false, with a message in SbNotice when bValidateAll is
        /// true and an empty one otherwise. Names matching no case are ignored, and a null
        /// sValidateWhat throws at Contains.
        /// </summary>
        public bool isRunnable(bool bValidateAll, string sValidateWhat)
        {
            bool rtnValue = true;
            bool flag = true;
            string sRtn = "";
            int count = 0;
            int miss = 0;
            int i;
            StringBuilder sb1 = new StringBuilder();
            StringBuilder sb2 = new StringBuilder();

            char[] aDelim = new char[] { ':' };
            string[] strLocation = new string[0];
            if (sValidateWhat.Contains(":"))
            {
                strLocation = sValidateWhat.Split(aDelim);
            }
            else
            {
                strLocation = new string[1];
                strLocation[0] = sValidateWhat;
            }
            for (int irow = 0; irow < strLocation.Length; irow++)
            {
                #region before run check
                switch (strLocation[irow])
                {
                    #region check Columns
                    // NSUB and INCD must both be non-empty before the VAR slots are examined.
                    // Columns is the only case that leaves through continue on success; every
                    // failure inside it ends at the return false below.
                    case "Columns":
                        if (string.IsNullOrEmpty(getVarValue("NSUB")))
                        {
                            flag = false;
                        }
                        else if (string.IsNullOrEmpty(getVarValue("INCD")))
                        {
                            flag = false;
                        }
                        if (!flag)
                        {
                            if (bValidateAll)
                            {
                                SbNotice = "# of Subject and Incidence should not be empty.";
                            }
                            else
                            {
                                SbNotice = "";
                            }
                            return false;
                        }
                        // The loop stops at the first empty VARi, so count holds only the leading
                        // filled slots. The rule miss > 1 rejects an empty VAR1; miss stays 0 when
                        // all five are filled.
                        for (i = 1; i < 6; i++)
                        {
                            sb1.Remove(0, sb1.Length);
                            sb1.Append(getVarValue("VAR" + i.ToString()));
                            if (string.IsNullOrEmpty(sb1.ToString()))
                            {
                                if (miss == 0)
                                {
                                    miss = i;
                                    break;
                                }
                            }
                            else
                            {
                                count++;
                            }
                        }

                        // For example, VAR1 and VAR2 filled with VAR3 empty gives count 2 and miss
                        // 3, which passes. An empty VAR1 gives miss 1 and count 0, which fails
                        // with the explanatory-variable message.
                        if (count >= 2 && (miss > 1 || miss == 0))
                        {
                            count = 0;
                            miss = 0;
                            for (i = 1; i < 6; i++)
                            {
                                sb1.Remove(0, sb1.Length);
                                sb1.Append(getVarValue("EFFECT" + i.ToString()));
                                // Only the exact text "0" counts as unchecked here. Any other
                                // EFFECT value, including "", is counted as set.
                                if (sb1.ToString().Equals("0"))
                                {
                                    if (miss == 0)
                                    {
                                        miss = i;
                                        break;
                                    }
                                }
                                else
                                {
                                    count++;
                                }
                            }
                            // This passes when at least two leading EFFECTs are set, whether one is
                            // "0" later or all five are non-zero (miss stays 0).
                            if (count >= 2 && (miss > count || miss == 0))
                            {
                                flag = true;
                                continue;
                            }
                            else
                            {
                                count = 0;
                                miss = 0;
                                for (i = 1; i < 4; i++)
                                {
                                    sb1.Remove(0, sb1.Length);
                                    sb1.Append(getVarValue("PRODUCT" + i.ToString()));
                                    sb2.Remove(0, sb2.Length);
                                    sb2.Append(getVarValue("TERM" + i.ToString()));
                                    if (string.IsNullOrEmpty(sb1.ToString()) || string.IsNullOrEmpty(sb2.ToString()))
                                    {
                                        if (miss == 0)
                                        {
                                            miss = i;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        count++;
                                    }
                                }
                                // Passing needs at least one leading complete PRODUCT/TERM pair,
                                // followed by an incomplete slot or by none (all three complete).
                                if (count > 0 && (miss > count || miss == 0))
                                {
                                    flag = true;
                                    continue;
                                }
                                else
                                {
                                    // This message is reached only when neither two leading main
                                    // effects nor a leading complete product pair is present.
                                    if (bValidateAll)
                                    {
                                        SbNotice = "At least two " + '"' + "Main Effect(s)" + '"' + " should be checked " + "OR " + '\n' + " one " + '"' + "Product Terms" + '"' + " selected.";
                                    }
                                    else
                                    {
                                        SbNotice = "";
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (bValidateAll)
                            {
                                SbNotice = "Explanatory Variable should not be empty.";
                            }
                            else
                            {
                                SbNotice = "";
                            }
                        }
                        // Every path through Columns that did not continue reaches this return,
                        // whether or not a message was set.
                        return false;
                    #endregion
                    #region Check Model section
                    // MODEL and BDCOR must both be non-empty. Either one being empty gives the
                    // same message.
                    case "Model":
                        sb1.Remove(0, sb1.Length);
                        sb1.Append(getVarValue("MODEL"));

                        sb2.Remove(0, sb2.Length);
                        sb2.Append(getVarValue("BDCOR"));

                        if (string.IsNullOrEmpty(sb1.ToString()))
                        {
                            rtnValue = false;
                        }
                        else if (string.IsNullOrEmpty(sb2.ToString()))
                        {
                            rtnValue = false;
                        }
                        if (!rtnValue)
                        {
                            if (bValidateAll)
                            {
                                SbNotice = "Model should not be Empty.";
                            }
                            else
                            {
                                SbNotice = "";
                            }
                            return false;
                        }
                        break;
                    #endregion
                    #region CalcDose check
                    // Checked only when DOSERUN is exactly "1". CORRVALDOSE is required, then
                    // WDOSE1 to WDOSE4 are scanned until the first empty slot or the first slot
                    // whose VDOSE with the same number is empty.
                    case "CalculatedDose":
                        if (getVarValue("DOSERUN") == "1")
                        {
                            sb1.Remove(0, sb1.Length);
                            sb1.Append(getVarValue("CORRVALDOSE"));
                            if (string.IsNullOrEmpty(sb1.ToString()))
                            {
                                if (bValidateAll)
                                {
                                    SbNotice = "Find Corr. Value For: " + "should not be empty.";
                                    return false;
                                }
                                else
                                {
                                    SbNotice = "";
                                    return false;
                                }
                            }
                            else
                            {
                                count = 0;
                                miss = 0;
                                for (i = 1; i < 5; i++)
                                {
                                    sb1.Remove(0, sb1.Length);
                                    sb1.Append(getVarValue("WDOSE"+i.ToString()));
                                    if (string.IsNullOrEmpty(sb1.ToString()))
                                    {
                                        if (miss == 0)
                                        {
                                            miss = i;
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        // sRtn keeps the WDOSE value that lacks its VDOSE, so the
                                        // message can quote it. For example, WDOSE1 "dose" with
                                        // VDOSE1 empty produces a message naming "dose".
                                        if (string.IsNullOrEmpty(getVarValue("VDOSE" + i.ToString())))
                                        {
                                            sRtn = sb1.ToString();
                                            break;
                                        }
                                        else { count++; }
                                    }
                                }
                                // For example, WDOSE1 "dose" with VDOSE1 "0.5" and WDOSE2 empty
                                // gives count 1 and miss 2, which passes. An empty WDOSE1 gives
                                // count 0, which fails.
                                if (count > 0 && (miss > count || miss == 0) && string.IsNullOrEmpty(sRtn))
                                {
                                    rtnValue = true;
                                    // This break leaves the switch, not the loop, so validation
                                    // continues with the next listed section.
                                    break;
                                }
                                else
                                {
                                    if (bValidateAll)
                                    {
                                        if (!string.IsNullOrEmpty(sRtn))
                                        {
                                            SbNotice = "Calculated Dose parameter " + '"' + sRtn + '"' + " should have a value.";
                                        }
                                        else
                                        {
                                            SbNotice = "Calculated Dose parameter should not be empty.";
                                        }
                                    }
                                    else
                                    {
                                        SbNotice = "";
                                    }
                                    return false;
                                }
                            }
                        }
                        break;
                    #endregion
                    #region CalcResp check
                    // Checked only when RESPRUN is exactly "1", and scanned like the dose check
                    // but over WRESP1 to WRESP4 and VRESP1 to VRESP4.
                    case "CalculatedResponse":
                        if (getVarValue("RESPRUN") == "1")
                        {
                            count = 0;
                            miss = 0;
                            for (i = 1; i < 5; i++)
                            {
                                sb1.Remove(0, sb1.Length);
                                sb1.Append(getVarValue("WRESP" + i.ToString()));
                                if (string.IsNullOrEmpty(sb1.ToString()))
                                {
                                    if (miss == 0)
                                    {
                                        // A pass needs at least one filled pair before the first
                                        // empty WRESP, or all four filled (miss stays 0).
                                        miss = i;
                                    }
                                    break;
                                }
                                else
                                {
                                    // A filled WRESP whose VRESP with the same number is empty
                                    // stops the scan, and its value is quoted in the message.
                                    if (string.IsNullOrEmpty(getVarValue("VRESP" + i.ToString())))
                                    {
                                        sRtn = sb1.ToString();
                                        break;
                                    }
                                    else { count++; }
                                }
                            }
                            if (count > 0 && (miss > count || miss == 0) && string.IsNullOrEmpty(sRtn))
                            {
                                rtnValue = true;
                                break;
                            }
                            else
                            {
                                if (bValidateAll)
                                {
                                    if (!string.IsNullOrEmpty(sRtn))
                                    {
                                        SbNotice = "Calculated Response parameter " + '"' + sRtn + '"' + " should have a value.";
                                    }
                                    else
                                    {
                                        SbNotice = "Calculated Response parameter should not be empty.";
                                    }
                                }
                                else
                                {
                                    SbNotice = "";
                                }
                                return false;
                            }
                        }
                        break;
                    #endregion
                    #region check Ratio
                    // When RATIORUN is "1", both ratio columns must be set and must differ. The
                    // comparison is exact and case-sensitive.
                    case "RatioParameters":
                        if (getVarValue("RATIORUN") == "1")
                        {
                            sb1.Remove(0, sb1.Length);
                            sb1.Append(getVarValue("RATIOPARA1"));
                            sb2.Remove(0, sb2.Length);
                            sb2.Append(getVarValue("RATIOPARA2"));
                            if (!(string.IsNullOrEmpty(sb1.ToString()) || string.IsNullOrEmpty(sb2.ToString())))
                            {
                                if (sb1.ToString().Equals(sb2.ToString()))
                                {
                                    if (bValidateAll)
                                    {
                                        SbNotice = "Ratio for Parameters should not have the same values.";
                                    }
                                    else
                                    {
                                        SbNotice = "";
                                    }
                                    return false;
                                }
                                else
                                {
                                    rtnValue = true;
                                    break;
                                }
                            }
                            else
                            {
                                if (bValidateAll)
                                {
                                    SbNotice = "Ratio for Parameters should not be empty.";
                                }
                                else
                                {
                                    SbNotice = "";
                                }
                                return false;
                            }
                        }
                        break;
                        #endregion
                }
                #endregion
            }
            // Every failure returns earlier, so reaching here means each listed section passed or
            // did not apply, and the result is true.
            return rtnValue;
        }

        /// <summary>
        /// Fills the plot template from the results file: up to nine values parsed from OutFile go
        /// into C3 to C11, the transform and effect flags for slots 1 to 5 into rows 4 to 8, the
        /// model code into K2 and product pairs into rows 9 to 11, and then chart axes are set to
        /// log scale. The workbook is left open and visible and is not saved here.
        /// </summary>
        public bool doExcelTemplate()
        {
            RegistryKey reg = Registry.ClassesRoot;
            RegistryKey reg2 = reg.OpenSubKey("Excel.Application");

            // A missing Excel.Application key under HKEY_CLASSES_ROOT returns false before any COM
            // object is created. This is the only path that returns false.
            if (reg.OpenSubKey("Excel.Application") == null)
            {
                MessageBox.Show("Could not find Excel application...aborting process.", 
                    "Excel Not Found", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
            else
            {
                reg2.Close();
            }

            bool isDone = true;

            StringBuilder sbCellPos = new StringBuilder();
            StringBuilder sbOut = new StringBuilder();
            string filePath = CMiscellaneous.getBMDS_HOME() + "Sysdata\\tenBergePlotTemplate.xls";
            Excel.Application xlApp = null;
            Excel.Workbook xlWorkBook = null;
            Excel.Worksheet xlWorkSheet = null;
            Excel.Range rg;
            object misValue = System.Reflection.Missing.Value;
            // The COM object is created from a fixed class ID rather than from the ProgID checked
            // above, and the result is cast to Excel.Application.
            Type typeExcel = Type.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046"));

            xlApp = (Excel.Application)Activator.CreateInstance(typeExcel);

            // Alerts stay off while cells are written and are switched back on only at the end of
            // the successful path below.
            xlApp.DisplayAlerts = false;
            xlApp.Visible = true;
            try
            {
                xlWorkBook = xlApp.Workbooks.Open(filePath, 0, false, 5, "", "", true,
                    Microsoft.Office.Interop.Excel.XlPlatform.xlWindows, "\t", misValue,
                    false, misValue, false, misValue, misValue);
                // If opening fails, the message is shown and execution continues with xlWorkSheet
                // null. The first worksheet access below then throws into the later catch.
                xlWorkSheet = (Excel.Worksheet)xlWorkBook.ActiveSheet;
            }
            catch (Exception exp)
            {
                MessageBox.Show(OutFile + "\nMessage: " + exp.Message + "\nTargetSite: " + exp.TargetSite + "\nStart Trace: " + exp.StackTrace, exp.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            StreamReader sReadOut = null;
            
            // When OutFile does not exist, nothing is written and Excel is left showing the
            // template as opened.
            if (File.Exists(OutFile))
            {
                int i, j, k, n;
                IDictionary<string, string> dictCellPos = new Dictionary<string, string>();
                // Pre-seeds keys B0 to B8 with a zero in scientific notation, so a key with no
                // matching line still parses and writes 0 to its cell.
                for (i = 0; i < 9; i++)
                {
                    sbOut.Remove(0, sbOut.Length);
                    sbOut.Append("B" + i);
                    dictCellPos.Add(sbOut.ToString(), "0.00E+00");
                }
                try
                {
                    sReadOut = new StreamReader(OutFile);
                    string sReadLine;
                    j = 0;
                    while ((sReadLine = sReadOut.ReadLine()) != null)
                    {
                        sbOut.Remove(0, sbOut.Length);
                        sbOut.Append(sReadLine.Trim());
                        if (!string.IsNullOrEmpty(sbOut.ToString()))
                        {
                            // A trimmed line must start with a two-character key followed by " =
                            // ", and up to twelve characters after that become the value. For
                            // example, "B3 = 1.2345E-02 x" stores "1.2345E-02". A later line with
                            // the same key overwrites an earlier one.
                            if (dictCellPos.ContainsKey(sbOut.ToString().Substring(0, 2)))
                            {
                                // A non-empty trimmed line shorter than five characters makes
                                // Substring throw ArgumentOutOfRangeException, which ends the fill
                                // in the catch.
                                if (sbOut.ToString().Substring(2, 3) == " = ")
                                {
                                    dictCellPos[sbOut.ToString().Substring(0, 2)] = sbOut.ToString().Substring(5, Math.Min(12, sbOut.Length - 5)).Trim();
                                }
                            }
                        }
                    }

                    //copy over data from out to new spreadsheet
                    //move .out output to the cell positions recorded above
                    string tempCell;
                    double newVal = 0;
                    StringBuilder sbTmp = new StringBuilder();
                    StringBuilder sbCell = new StringBuilder();
                    StringBuilder sb1 = new StringBuilder();
                    StringBuilder sb2 = new StringBuilder();
                    j = 0;
                    k = 3;                     // row number for .out values
                    // The loop uses the keys only to run once per entry; cells are addressed by
                    // counters instead. B0 goes to C3 and so on up to B8 in C11. A value that
                    // fails double.TryParse under the current culture leaves its cell unchanged.
                    foreach (string key in dictCellPos.Keys)
                    {
                        sbCell.Remove(0, sbCell.Length);
                        sbCell.Append("B" + j);
                        sbTmp.Remove(0, sbTmp.Length);
                        sbTmp.Append(dictCellPos[sbCell.ToString()]);
                        sbCellPos.Remove(0, sbCellPos.Length);
                        sbCellPos.Append("C" + k);
                        if (double.TryParse(sbTmp.ToString(), out newVal))
                        {
                            //wait  a bit while App start
                            for (i = 0; i < 50000; i++) { }

                            rg = (Excel.Range)xlWorkSheet.Range[sbCellPos.ToString()];
                            rg.Value2 = newVal;
                        }
                        j++;
                        k++;
                    }
                    // Rows 4 to 8 correspond to slots 1 to 5. G and H receive the text "TRUE" or
                    // "FALSE", and K receives 1 or 0. For example, TRANS2 "reciprocal" gives G5
                    // "FALSE" and H5 "TRUE".
                    k = 4;                                  // row in .xls file for the transformation
                    for (i = 1; i < 6; i++)
                    {
                        sb1.Remove(0, sb1.Length);
                        sb1.Append("TRANS" + i);
                        sb2.Remove(0, sb2.Length);
                        sb2.Append(getVarValue(sb1.ToString()));
                        sbCell.Remove(0, sbCell.Length);
                        sbCell.Append("G" + k);
                        rg = (Excel.Range)xlWorkSheet.Range[sbCell.ToString()];
                        for (n = 0; n < 50000; n++) { }

                        if (sb2.ToString().Contains("logarithmic"))
                        {
                            rg.Value2 = "TRUE";
                        }
                        else
                        {
                            rg.Value2 = "FALSE";
                        }
                        tempCell = "H" + k;
                        rg = (Excel.Range)xlWorkSheet.Range[tempCell];
                        for (n = 0; n < 50000; n++) { }
                        if (sb2.ToString().Contains("reciprocal"))
                        {
                            rg.Value2 = "TRUE";
                        }
                        else
                        {
                            rg.Value2 = "FALSE";
                        }
                        sb1.Remove(0, sb1.Length);
                        sb1.Append("EFFECT" + i);
                        sbCell.Remove(0, sbCell.Length);
                        sbCell.Append("K" + k);
                        rg = (Excel.Range)xlWorkSheet.Range[sbCell.ToString()];
                        for (n = 0; n < 50000; n++) { }
                        // Any EFFECT value containing "1" sets K to 1, which is a looser test than
                        // the exact "1" comparison DoDFile uses.
                        if (getVarValue(sb1.ToString()).Contains("1"))
                        {
                            rg.Value2 = 1;
                        }
                        else
                        {
                            rg.Value2 = 0;
                        }
                        k++;
                    }
                    sb2.Remove(0,sb2.Length);
                    sb2.Append(getVarValue("MODEL"));
                    sbCell.Remove(0, sbCell.Length);
                    sbCell.Append("K2");
                    rg = (Excel.Range)xlWorkSheet.Range[sbCell.ToString()];
                    // Here Probit maps to 2 and anything else to 1, whereas DoDFile's model code
                    // writes 1 for Probit.
                    if (sb2.ToString().Contains("Probit"))
                    {
                        rg.Value2 = 2;
                    }
                    else
                    {
                        rg.Value2 = 1;
                    }
                    List<string> hList;
                    hList = dataMap["Header"];
                    // k is incremented before use, so pairs 1 to 3 land in rows 9 to 11. An
                    // incomplete pair leaves its row untouched, and a name missing from the header
                    // writes 0.
                    k = 8;
                    for (i = 1; i < 4; i++)
                    {
                        k++;
                        sb1.Remove(0, sb1.Length);
                        sb1.Append(getVarValue("PRODUCT" + i));
                        sb2.Remove(0, sb2.Length);
                        sb2.Append(getVarValue("TERM" + i));
                        if (!(string.IsNullOrEmpty(sb1.ToString()) || string.IsNullOrEmpty(sb2.ToString())))
                        {
                            j = hList.IndexOf(sb1.ToString());
                            sbCell.Remove(0, sbCell.Length);
                            sbCell.Append("K" + k);
                            rg = (Excel.Range)xlWorkSheet.Range[sbCell.ToString()];
                            rg.Value2 = j + 1;
                            n = hList.IndexOf(sb2.ToString());
                            sbCell.Remove(0, sbCell.Length);
                            sbCell.Append("L" + k);
                            rg = (Excel.Range)xlWorkSheet.Range[sbCell.ToString()];
                            rg.Value2 = n + 1;
                        }
                    }

                    // The template must contain at least two chart objects. The first gets both
                    // primary axes on a log scale, the second only its category axis.
                    Excel.ChartObjects xlCharts = (Excel.ChartObjects)xlWorkSheet.ChartObjects(misValue);
                    Excel.ChartObject myChart = (Excel.ChartObject)xlCharts.Item(1);
                    Excel.Chart chartPage = myChart.Chart;
                    Excel.Axis xlAxis = (Excel.Axis)chartPage.Axes(Excel.XlAxisType.xlValue, Excel.XlAxisGroup.xlPrimary);
                    xlAxis.ScaleType = Excel.XlScaleType.xlScaleLogarithmic;
                    Excel.Axis xlAxis2 = (Excel.Axis)chartPage.Axes(Excel.XlAxisType.xlCategory, Excel.XlAxisGroup.xlPrimary);
                    xlAxis2.ScaleType = Excel.XlScaleType.xlScaleLogarithmic;
                    myChart = (Excel.ChartObject)xlCharts.Item(2);
                    chartPage = myChart.Chart;
                    xlAxis2 = (Excel.Axis)chartPage.Axes(Excel.XlAxisType.xlCategory, Excel.XlAxisGroup.xlPrimary);
                    xlAxis2.ScaleType = Excel.XlScaleType.xlScaleLogarithmic;

                    xlApp.DisplayAlerts = true;
                    if (sReadOut != null) sReadOut.Close();
                }
                catch (Exception ex)
                {
                    // Two dialogs appear in turn: the first with file name and trace, the second
                    // with only the message.
                    MessageBox.Show(OutFile + "\nMessage: " + ex.Message + "\nTargetSite: " + ex.TargetSite + "\nStart Trace: " + ex.StackTrace, ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error
                        );
                    MessageBox.Show(ex.Message, ex.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    if (sReadOut != null) sReadOut.Close();
                }
            }
            // isDone is never changed, so the method returns true even when the workbook could not
            // be opened, OutFile was missing or filling failed.
            return isDone;
        }
    }
}
