/*
 * Locates the install root, reads model, header and default settings from XML files under it, and
 * drives the external model and plot programs. Models.xml is parsed into a cached tree in adGroups
 * by pop_adGroups, which getObjectArrFromModels calls first; findGroup, getModel and
 * getObjectFromModels read that cache without filling it, so one of those two must have run before
 * them. A model run goes createModel, the model's own setup and input-file writing, executeModel,
 * plotModel, createEmfPlotfile and createEmf, and showGraphOutForm then opens the result in the
 * GUI. doConsoleRun drives the same chain from a session or multi-tumor XML file and counts
 * failures in the shared static nError. The remaining methods validate file names and fill default
 * folder settings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Security;
using System.Security.Cryptography;
using System.Diagnostics;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace BMDS20
{
    public class CMiscellaneous
    {
        public static int iCellSelect;

        /// <summary>
        /// Column positions in the rows returned by getsArrModels and searched by getModelRow: 0
        /// holds the model name, 1 the executable and 2 the plotter.
        /// </summary>
        public enum modelNdx
        {
            NAME,EXEC,PLOTTER
        }

        /// <summary>
        /// Column positions for popStrArrayFromModel, which fills Name and Value (Value holding the
        /// State attribute), and for popStrArrayFromDefaults, which fills all four.
        /// </summary>
        public enum varEnumNdx
        {
            Name,Value,DataType,State
        }

        public enum SsnDataNdx
        {
            groupCol, modelNameCol, dataCol, runCol, setCol, endCol, outCol,
            outFullPathCol, idCol, datFullPathCol, setFullPathCol
        }
        //====================================================================
        public static int nError = 0;   //  Error number to report back to the command-line calling program
        //====================================================================

        // Static structure to store all relevant BMD models
        // Information created here includes Model Name, Model Program Name, DefaultPlotter
        private static CGroups<string, CModelsNGroup<string, CModels<string, CModelAttr<string>>>>
            adGroups = new CGroups<string, CModelsNGroup<string, CModels<string, CModelAttr<string>>>>();

        /// <summary>
        /// Resets the shared static nError, so creating any instance clears the failure count that
        /// the console run reports.
        /// </summary>
        public CMiscellaneous()
        {
            nError = 0;
        }
        /// <summary>
        /// Derives the install root from the application base folder by cutting out a bin\Debug\ or
        /// bin\Release\ segment, so C:\app\bin\Debug\ becomes C:\app\. Callers append relative
        /// paths such as SysData\Models.xml straight onto the result, so they depend on it ending
        /// with a separator; a few callers add one when it is missing.
        /// </summary>
        public static String getBMDS_HOME()
        {
            String _BMDS_HOME;
            String sAppBase = System.AppDomain.CurrentDomain.SetupInformation.ApplicationBase;
            // The test is a plain substring check, but only the exact segment with its backslashes
            // is removed, so a base path that contains the word elsewhere and not that segment
            // comes back unchanged.
            if (sAppBase.Contains("Debug"))
            {
                sAppBase = sAppBase.Replace("bin\\Debug\\", "");
            }
            else if (sAppBase.Contains("Release"))
            {
                sAppBase = sAppBase.Replace("bin\\Release\\", "");
            }
            _BMDS_HOME = new String(sAppBase.ToCharArray());

            return _BMDS_HOME;
        }
        String mSBMDS_HOME;
        /// <summary>
        /// Per-instance cached root: the first read computes it with getBMDS_HOME, and assigning
        /// null or an empty string makes the next read compute it again.
        /// </summary>
        public String BMDS_HOME
        {
            get
            {
                if (String.IsNullOrEmpty(mSBMDS_HOME))
                {
                    mSBMDS_HOME = getBMDS_HOME();
                }
                return mSBMDS_HOME;
            }
            set
            {
                mSBMDS_HOME = value; 
            }
        }

        /// <summary>
        /// Builds, but does not show, a save dialog for session-style files; the caller shows it
        /// and reads the result. An empty extension falls back to ssn, and the same extension fills
        /// both halves of the filter, so "ssn" gives "Session file (*.ssn)|*.ssn".
        /// </summary>
        public static SaveFileDialog savePrompt(string sExtension, string sFileName)
        {
            if (string.IsNullOrEmpty(sExtension))
            {
                sExtension = "ssn";
            }
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.OverwritePrompt = true;
            sfd.DefaultExt = sExtension;
            sfd.Filter = String.Format("Session file (*.{0})|*.{1}", sExtension, sExtension);
            // Starting folder when no file name is given; it relies on the install root ending
            // with a separator.
            sfd.InitialDirectory = getBMDS_HOME() + "Data\\SessionFiles";

            // With a name, the dialog is seeded from it: C:\runs\a.ssn gives FileName a.ssn and
            // folder C:\runs. Any other string is used whole as the starting folder while its last
            // segment still goes into FileName. The .ssn test lowercases the name first, so .SSN
            // counts too.
            if (!String.IsNullOrEmpty(sFileName))
            {
                sfd.FileName = Path.GetFileName(sFileName);
                sfd.InitialDirectory = (sFileName.ToLower().EndsWith(".ssn")) ? Path.GetDirectoryName(sFileName): sFileName; 
            }
           return sfd;
        }

        
        /// <summary>
        /// Linear search of the name column for an exact, case-sensitive match; returns the first
        /// matching row index or -1. For a table from getsArrModels the index is also the document
        /// order of the Model element.
        /// </summary>
        public static int getModelRow(string[,] asModels, string modelName)
        {
            int nLNrows = asModels.GetLength(0);

            for (int i = 0; i < nLNrows; i++)
            {
                if (asModels[i, (int)modelNdx.NAME] == modelName)
                {
                    return i;
                }
            }
            return -1;
        }

        //========================================================
        public static String[,] getsArrModels()
        {
            // load the BMDS Model file to get the titles of all models in the specified data group
            XmlDocument xDoc = new XmlDocument();
            // Reads every Model element at any depth of SysData\Models.xml, one row each: its
            // inner text as the name, and its ModelExe and Plotter attributes, which come back as
            // empty strings when absent.
            xDoc.Load(getBMDS_HOME() + "SysData\\Models.xml");

            XmlNodeList xnList = null;
            XmlNode xModelRow = null;
            XmlElement xEle = null;

            XmlElement root = xDoc.DocumentElement;
            xnList = root.GetElementsByTagName("Model");
            // The array is sized to the node count before the loop, so each element gets exactly
            // one row, in document order.
            string[,] sArrModels = new String[xnList.Count, 3];
            if (xnList.Count < 0)
            {
                sArrModels[0, 0] = "";
                return sArrModels;
            }
            for (int i = 0; i < xnList.Count; ++i)
            {
                xModelRow = xnList.Item(i);
                sArrModels[i, (int)modelNdx.NAME] = xModelRow.InnerText.ToString();
                xEle = (XmlElement)xModelRow;
                sArrModels[i, (int)modelNdx.EXEC] = xEle.GetAttribute("ModelExe");
                sArrModels[i, (int)modelNdx.PLOTTER] = xEle.GetAttribute("Plotter");
            }
            return sArrModels;
        }
        /// <summary>
        /// Returns the Header texts from SysData\GroupHeaders.xml. With a group name it takes the
        /// Header elements under each Group whose Name attribute matches exactly, in document order
        /// with repeats kept; without one it takes every Header in the file and keeps only the
        /// first copy of each text.
        /// </summary>
        public static List<string> getLstGrpHeaders(string sGroup)
        {
            // load the BMDS Options file to get the titles of all option in the specified group
            XDocument xDoc = XDocument.Load(getBMDS_HOME() + "SysData\\GroupHeaders.xml");

            List<string> aListGrpHeaders = new List<string>();

            if (!String.IsNullOrEmpty(sGroup))
            {
                // Descendants searches at any depth, so Header elements nested deeper inside a
                // matching Group are included as well.
                var grp = from header in xDoc.Descendants("Group") where header.Attribute("Name").Value == sGroup select header;
                var groupHder = from hdr in grp.Descendants("Header") select hdr;

                foreach (XElement hd in groupHder)
                {
                    // The string cast yields the element's concatenated text content, including
                    // text of any child elements.
                    string h = (string)hd;
                    aListGrpHeaders.Add(h);
                }
            }
            else
            {
                var groupHder = from hdr in xDoc.Descendants("Header") select hdr;
                foreach (XElement hd in groupHder)
                {
                    string h = (string)hd;
                    // The comparison is case-sensitive, so "Dose" and "dose" are kept as two
                    // entries.
                    if (!aListGrpHeaders.Contains(h))
                    {
                        aListGrpHeaders.Add(h);
                    }
                }
            }
            return aListGrpHeaders;
        }
        /// <summary>
        /// Looks up one model by the inner text of its Model element, case-sensitively, and returns
        /// a single row with name, ModelExe and Plotter. When nothing matches the row is left all
        /// null, so the length is 1 either way and only a null name cell shows the miss.
        /// </summary>
        public static String[,] getsArrModels(string sModelName)
        {
            // load the BMDS Model file to get the titles of all models in the specified data group
            XmlDocument xDoc = new XmlDocument();
            xDoc.Load(getBMDS_HOME() + "SysData\\Models.xml");

            XmlNodeList xnList  = null;
            XmlNode xModelRow   = null;
            XmlElement xEle     = null;

            XmlElement root = xDoc.DocumentElement;
            xnList          = root.GetElementsByTagName("Model");
            // A single row is allocated up front and never replaced, so the result always has
            // length 1.
            string[,] sArrModels = new String[1,3];
            if (xnList.Count < 0)
            {
                sArrModels[0, 0] = "";
                return sArrModels;
            }
            for (int i = 0; i < xnList.Count; ++i)
            {
                xModelRow = xnList.Item(i);
                // The first match in document order wins; later elements with the same text are
                // not read.
                if (xModelRow !=null && xModelRow.InnerText.ToString() == sModelName)
                {
                    sArrModels[0, (int)modelNdx.NAME] = xModelRow.InnerText.ToString();
                    xEle = (XmlElement)xModelRow;
                    sArrModels[0, (int)modelNdx.EXEC] = xEle.GetAttribute("ModelExe");
                    sArrModels[0, (int)modelNdx.PLOTTER] = xEle.GetAttribute("Plotter");
                    break;
                }
            }
            return sArrModels;
        }
        /// <summary>
        /// Finds the first strTag element in SysData\Models.xml whose chosen attribute (Models when
        /// sAttribute is empty) contains strAttrValue, and returns one row per child node: the
        /// child's inner text and its State attribute. An empty strAttrValue accepts the first
        /// strTag element. When nothing qualifies the result is a 1x1 array holding null.
        /// </summary>
        public static string[,] popStrArrayFromModel(string strTag, string sAttribute, string strAttrValue)
        {
            // load the BMDS Model file to get the titles of all models in the specified data group
            String strAttrib = "Models";
            if (!String.IsNullOrEmpty(sAttribute))
            {
                strAttrib = sAttribute;
            }
            XmlDocument xDoc = new XmlDocument();
            xDoc.Load(getBMDS_HOME() + "SysData\\Models.xml");

            Int32 nrows  = 1;
            

            // This 1x1 default survives only when no element qualifies; a match replaces it with a
            // two-column array sized to that element's children.
            string[,] sArrModels = new String[1,1];

            XmlNodeList xnList  = null;
            XmlNode xModelRow   = null;
            XmlNode xOptionRow  = null;
            XmlElement xEle     = null;
            
            //Set root element for xml document
            XmlElement root = xDoc.DocumentElement;
            xnList = root.GetElementsByTagName(strTag);
            for (int j = 0; j < xnList.Count; ++j)
            {
                xModelRow = xnList.Item(j);
                xEle = (XmlElement)xModelRow;
                // Contains is a substring test, so a value such as Hill also matches an attribute
                // that reads Dichotomous-Hill; the first element in document order that passes is
                // used.
                if (xModelRow != null && 
                    (String.IsNullOrEmpty(strAttrValue) || 
                    xEle.GetAttribute(strAttrib).Contains(strAttrValue)))
                {
                    // The row count comes from ChildNodes, so every child node takes a row; each
                    // child is then cast to XmlElement to read its State attribute.
                    nrows = xModelRow.ChildNodes.Count;
                    // start reading the options and default files
                    if (xModelRow != null)
                    {
                        sArrModels = new String[nrows, 2];
                        for (int i = 0; i < xModelRow.ChildNodes.Count; ++i)
                        {
                            // Name comes from the child's text and Value from its State attribute,
                            // so a child <M State="1">Gamma</M> gives the row Gamma, 1.
                            xOptionRow = xModelRow.ChildNodes.Item(i);
                            xEle = (XmlElement)xOptionRow;
                            // Use attribute State for including dichotomous models
                            sArrModels[i, (int)varEnumNdx.Name] = xOptionRow.InnerText;
                            sArrModels[i, (int)varEnumNdx.Value] = xEle.GetAttribute("State");

                        }   // for (int i = 0; i < xModelRow.ChildNode: ...
                        // Returns on the first accepted element, so later matching elements are
                        // never read.
                        return sArrModels;
                    }
                    else
                    {
                        sArrModels[0, 0] = "";
                    }
                }
            }   // for (int j = 0; j < xnList.Count; ++j)

            return sArrModels;
        }

        /// <summary>
        /// Reads SysData\Defaults.xml: among the strTag elements, finds the first child named
        /// subtag that has children, and returns one row per grandchild as name, text, DataType and
        /// State, in varEnumNdx order. A 1x1 array comes back when no such node exists.
        /// </summary>
        public static string[,] popStrArrayFromDefaults(string strTag, string subtag)
        {
            // load the BMDS Model file to get the titles of all models in the specified data group
            XmlDocument xDoc = new XmlDocument();
            xDoc.Load(getBMDS_HOME() + "SysData\\Defaults.xml");

            string[,] sArrModels = new String[1, 1];

            XmlNodeList xnList = null;
            XmlNode xModelRow = null;
            XmlNode xOptionRow = null;
            XmlElement xEle1 = null;

            //Set root element for xml document
            XmlElement root = xDoc.DocumentElement;
            xnList = root.GetElementsByTagName(strTag);
            for (int j = 0; j < xnList.Count; ++j)
            {
                xModelRow = xnList.Item(j);
                if (xModelRow != null && xModelRow.HasChildNodes)
                {
                    for (int k = 0; k < xModelRow.ChildNodes.Count; ++k)
                    {
                        xOptionRow = xModelRow.ChildNodes.Item(k);
                        // The subtag match is exact and case-sensitive on the element name; a
                        // subtag element with no children is passed over and the search continues.
                        if ((xOptionRow != null) && xOptionRow.Name == subtag && 
                            xOptionRow.HasChildNodes)
                        {
                            // The result is replaced by an array sized to the subtag's children,
                            // four columns each.
                            sArrModels = new String[xOptionRow.ChildNodes.Count, 4];
                            for (int i = 0; i < xOptionRow.ChildNodes.Count; ++i)
                            {
                                XmlNode xTxtRow = xOptionRow.ChildNodes.Item(i);
                                xEle1 = (XmlElement)xTxtRow;
                                // Column 0 holds the element name itself, not an attribute: a
                                // child <Alpha DataType="d">0.1</Alpha> gives Alpha, 0.1, d and an
                                // empty State.
                                sArrModels[i, (int)varEnumNdx.Name] = xTxtRow.Name;
                                sArrModels[i, (int)varEnumNdx.Value] = xTxtRow.InnerText;
                                sArrModels[i, (int)varEnumNdx.DataType] = xEle1.GetAttribute("DataType");
                                sArrModels[i, (int)varEnumNdx.State] = xEle1.GetAttribute("State");

                            }   // for (int i = 0; i < xModelRow.ChildNode: ...
                            return sArrModels;
                        }
                    }
                }
                else
                {
                    // A strTag element with no children resets the result to a 1x1 array holding
                    // an empty string, which stays the result unless a later element supplies
                    // rows.
                    sArrModels = new String[1, 1];
                    sArrModels[0, 0] = "";
                }
            }   // for (int j = 0; j < xnList.Count; ++j)
            return sArrModels;
        }

        /// <summary>
        /// Reads the ModelGroup elements of SysData\Models.xml and returns colon-joined text in
        /// three modes. Passing "Group" lists every group's Group attribute. A group name with an
        /// empty model name lists that group's Model children as "Name:Desc". Both together return
        /// the named model's nested children as "Name:Desc:ModelExe:Plotter", or the model itself
        /// in that form when it has none. The array starts with one null slot that the first result
        /// fills, so a search that finds nothing returns length 1 holding null.
        /// </summary>
        public static string[] getModelsByGroup(string strModelGrpName, string sModelName)
        {
            // load the BMDS Models file to get the titles of all models in the specified data group
            XmlDocument xDoc = new XmlDocument();
            xDoc.Load(getBMDS_HOME() + "SysData\\Models.xml");
            
            int nrows               = 1;
            string[] sArrModels     = new String[nrows];
            StringBuilder sbDetail  = new StringBuilder();

            //Set root element for xml document
            XmlNode xModelRow, xModelOfGrp;
            XmlNode xOptionRow;
            XmlElement xEle, xEle1;
            XmlElement root         = xDoc.DocumentElement;

            // Only ModelGroup elements are visited, at any depth of the file.
            XmlNodeList xnList      = root.GetElementsByTagName("ModelGroup");
            for (int j = 0; j < xnList.Count; ++j)
            {
                xModelOfGrp = xnList.Item(j);
                xEle = (XmlElement)xModelOfGrp;
                // A group whose Group attribute equals the requested name falls through to the
                // child scan below; the other branches move on to the next ModelGroup. The exact
                // match is tested first, so a group whose attribute is literally Group is scanned
                // rather than listed.
                if (xModelOfGrp != null && 
                    (xEle.GetAttribute("Group")== strModelGrpName))
                {
                    nrows = xModelOfGrp.ChildNodes.Count;
                }
                else if ((xModelOfGrp != null) && strModelGrpName.Equals("Group"))
                {
                    // The null in slot 0 marks an empty result: the first value fills it and every
                    // later one grows the array by one, so n results give length n.
                    if ((sArrModels.Length == 1) && (sArrModels[0] == null))
                    {
                        sArrModels[0] = xEle.GetAttribute("Group");
                    }
                    else
                    {
                        Array.Resize<String>(ref sArrModels, sArrModels.Length + 1);
                        sArrModels[sArrModels.Length - 1] = xEle.GetAttribute("Group");
                    }
                    continue;
                }
                else
                {
                    continue;
                }
                if (xModelOfGrp != null)
                {
                    for (int i = 0; i < xModelOfGrp.ChildNodes.Count; ++i)
                    {
                        xModelRow   = xModelOfGrp.ChildNodes.Item(i);
                        xEle1       = (XmlElement)xModelRow;
                        // Only children named Model are considered.
                        if (xModelRow != null && xModelRow.Name=="Model")
                        {
                            // A named model is answered from the first Model child whose Name
                            // attribute matches; the method returns from inside this branch, so
                            // later groups are not searched.
                            if (!String.IsNullOrEmpty(sModelName) && 
                                (xEle1.GetAttribute("Name") == sModelName))
                            {
                                if (xModelRow.HasChildNodes)
                                {
                                    // get any nested child modles that we need also.
                                    for (int k = 0; k < xModelRow.ChildNodes.Count; k++)
                                    {
                                        xOptionRow  = xModelRow.ChildNodes.Item(k);
                                        xEle        = (XmlElement)xOptionRow;
                                        if (xOptionRow != null)
                                        {
                                            // Fields are joined with ':' and pop_adGroups splits
                                            // them on ':' again, giving index 0 name, 1
                                            // description, 2 executable and 3 plotter.
                                            sbDetail.Remove(0, sbDetail.Length);
                                            sbDetail.Append(xEle.GetAttribute("Name") + ":");       // 1
                                            sbDetail.Append(xEle.GetAttribute("Desc") + ":");	    // 2
                                            sbDetail.Append(xEle.GetAttribute("ModelExe") + ":");   // 3
                                            sbDetail.Append(xEle.GetAttribute("Plotter"));	        // 4

                                            if ((sArrModels.Length == 1) && (sArrModels[0] == null))
                                            {
                                                sArrModels[0] = sbDetail.ToString();
                                            }
                                            else
                                            {
                                                Array.Resize<String>(ref sArrModels, sArrModels.Length + 1);
                                                sArrModels[sArrModels.Length - 1] = sbDetail.ToString();
                                            }
                                        }
                                    }
                                    // Returns after the nested children, so a model with children
                                    // A and B yields two entries, "A:descA:exeA:plotA" and
                                    // "B:descB:exeB:plotB".
                                    return sArrModels;
                                }
                                else
                                {
                                    // A model with no child nodes is returned as a single entry
                                    // written straight into slot 0.
                                    sbDetail.Remove(0, sbDetail.Length);
                                    sbDetail.Append(xEle1.GetAttribute("Name") + ":");       // 1
                                    sbDetail.Append(xEle1.GetAttribute("Desc") + ":");	     // 2
                                    sbDetail.Append(xEle1.GetAttribute("ModelExe") + ":");   // 3
                                    sbDetail.Append(xEle1.GetAttribute("Plotter"));	         // 4
                                    sArrModels[0] = sbDetail.ToString();
                                    return sArrModels;
                                }
                            }
                            else if (String.IsNullOrEmpty(sModelName) || xEle1.GetAttribute("Name") == sModelName)
                            {
                                    sbDetail.Remove(0, sbDetail.Length);
                                    sbDetail.Append(xEle1.GetAttribute("Name") + ":");       // 1
                                    sbDetail.Append(xEle1.GetAttribute("Desc"));	         // 2

                                    if ((sArrModels.Length == 1) && (sArrModels[0] == null))
                                    {
                                        sArrModels[0] = sbDetail.ToString();
                                    }
                                    else
                                    {
                                        Array.Resize<String>(ref sArrModels, sArrModels.Length + 1);
                                        sArrModels[sArrModels.Length - 1] = sbDetail.ToString();
                                    }
                            }   // 
                        }   // if (xModelRow.Name == "Model") ...
                    }   // for (int i = 0; i < xnList...
                }   //  if (xModelOfGrp != null) ...
            }    // for (int j = 0; j < xnList.Count; ...
            return sArrModels;
        }

        /// <summary>
        /// Splits the string on any of the given characters, drops empty pieces and rejoins the
        /// rest with '/'. "C:\data\\run\a.(d)" splits into "C:", "data", "", "run", "a.(d)" and
        /// becomes "C:/data/run/a.(d)". A trailing separator disappears, while a leading one,
        /// single or doubled, becomes one '/', so "\a\b" gives "/a/b". The external programs
        /// receive their path arguments in this form.
        /// </summary>
        public static string convBS2Slash(string strBackslash, char[] chars)
        {
           string strSlash = strBackslash;
           string[] sCharArray = strSlash.Split(chars);

           System.Collections.IEnumerator xX = sCharArray.GetEnumerator();
           strSlash = "";
           int count = 0;
           while (xX.MoveNext())
           {
               string strChars = (string) xX.Current;
               strChars.Trim();
               // count advances for empty pieces too, which is why a leading separator still
               // produces a '/' in front of the first kept piece.
               if (!strChars.Equals(""))
               {
                   if (count == 0)
                   {
                       strSlash = strChars;
                   }
                   else
                   {
                       strSlash = strSlash + "/" + strChars;
                   }
               }
               count = count + 1;
           }

           return strSlash;
        }        

       //====================================================================
        public static string replSpaceWithUnderscore(String sLine)
        {
            // Every single space becomes an underscore, so "a b  c" gives "a_b__c"; the input must
            // not be null, since it is copied through ToCharArray.
            String _sLine = new String(sLine.ToCharArray());

            _sLine = _sLine.Replace(" ", "_");

            while (_sLine.IndexOf(" ")>-1)
            {
                _sLine = _sLine.Replace(" ", "_");
            }
            return _sLine;
        }
        //====================================================================
        //====================================================================
        public static string massageLine(String sLine)
        {
            // Turns runs of two or more spaces into a single '~' while single spaces stay: pairs
            // are replaced left to right, then repeated '~' collapse. Four spaces become "~~" and
            // then "~", three spaces become "~ ", and "a b" is unchanged. Any '~' already in the
            // line is merged the same way, so the result cannot tell an original tilde from a
            // space run.
            String _sLine = new String(sLine.ToCharArray());

            _sLine = _sLine.Replace("  ", "~");
            
            while (_sLine.IndexOf("~~") > -1)
            {
                _sLine = _sLine.Replace("~~", "~");
            }

            return _sLine;
        }        //====================================================================
        
        /// <summary>
        /// Busy-waits by re-reading the clock until it passes the start time plus the given
        /// milliseconds, keeping the calling thread and one CPU core busy the whole time; on a UI
        /// thread the window does not repaint meanwhile. Returns the clock reading taken after the
        /// loop. A negative value returns at once because the target already lies before the start.
        /// </summary>
        public static DateTime PauseForMilliSeconds(Int32 MilliSecondsToPauseFor)
        {
            System.DateTime ThisMoment = System.DateTime.Now;
            // The TimeSpan takes the value as milliseconds, so 1500 means one and a half seconds.
            System.TimeSpan duration = new System.TimeSpan(0, 0, 0, 0, MilliSecondsToPauseFor);
            DateTime AfterWards = ThisMoment.Add(duration);

            while (AfterWards >= ThisMoment)
            {
                ThisMoment = System.DateTime.Now;
            }
            return System.DateTime.Now;
        }

            /// <summary>
            /// Measure the number of iterations before the process exits.
            /// Kill the process when we reach the watermark.
            /// </summary>
            /// <param name="nDelay">number of iterations it takes to wait for the process to exit.</param>
            /// <param name="sProcessName">BMDS Model program name.</param>
        public static int induceDelay(int nDelay, string sProcessName)
        {

            // The name must contain a dot; everything before the last dot is the process name
            // looked up, so "wgnuplot.exe" searches for "wgnuplot".
            string sPath = sProcessName.Substring(0, sProcessName.LastIndexOf("."));

            // All processes with that name are returned, including instances this program did not
            // start.
            Process[] oProcesses = Process.GetProcessesByName(sPath);

            int nLen = oProcesses.GetLength(0);
            int nWatermark = 0;

            // One counter is shared across all matching processes, so nDelay is a total budget of
            // polling iterations, not a per-process one, and the wall time it covers depends on
            // how fast the loop spins. Once the count passes nDelay the inner loop breaks, and
            // each later process still running adds one more before its own loop breaks.
            for (int i = 0; i < nLen; i++)
            {
                while (oProcesses[i] != null && !oProcesses[i].HasExited)
                {
                    nWatermark++;
                    if (nWatermark > nDelay)
                    {
                        // watermark has been reached.  Terminate the process
                        break;
                    }
                }
            }

            // When the budget ran out, the first process in the list is killed; a return value
            // above nDelay is what tells executeModel the model timed out. With no matching
            // process the count stays 0 and nothing is killed.
            if (nWatermark > nDelay)
            {
                // Program has terminated by system
                oProcesses[0].Kill();
            }

            return nWatermark;
        }
        /// <summary>
        /// Returns true when GetProcessesByName lists at least one process for the given name;
        /// createEmf uses the result to decide whether to try a second spelling of the name.
        /// </summary>
        public static bool killProceses(string sProcess)
        {
            Process[] oProcesses = Process.GetProcessesByName(sProcess);

            int nLen = oProcesses.GetLength(0);

            int i = 0;
            for (; i < nLen; i++)
            {
                if (oProcesses[i] != null && !oProcesses[i].HasExited)
                {
                    string sPath = oProcesses[i].ProcessName;
                }
            }

            return (i > 0);
        }

        //====================================================================
        // centralized file validation
        //====================================================================
        public static eErrors validFile(string sFileName)
        {
            // Checks a file before it is handed to a plotter: FileNotFound_err if missing,
            // FileEmpty_err if zero bytes, Exception_err after showing the exception text in a
            // message box if it cannot be opened for reading, otherwise None. Only the first
            // failing check is reported.
            eErrors bufNeedsNewFile = eErrors.None;
            // guarantee file exists
            FileInfo fileInfo = new FileInfo(sFileName);
            if (!fileInfo.Exists)
            {
                return eErrors.FileNotFound_err;
            }
            if (fileInfo.Length == 0)
            {
                return eErrors.FileEmpty_err;
            }

            // check file is readable
            FileStream fileStr = null;
            try
            {
                // FileShare.ReadWrite lets the open succeed while another process still has the
                // file open for writing, so readability is tested without demanding exclusive
                // access.
                using (fileStr = new FileStream(sFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    // The length is read again through the open stream, so a file emptied between
                    // the two checks is still reported as empty.
                    if (fileStr.Length == 0)
                    {
                        bufNeedsNewFile = eErrors.FileEmpty_err;
                    }
                    fileStr.Flush();
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
                return eErrors.Exception_err;
            }
            finally
            {
                if (fileStr != null)
                {
                    fileStr.Close();
                }
            }
            return bufNeedsNewFile;
        }

        //====================================================================
        //====================================================================
        public static string stripChars(string str, string[] aChars2Strip)
        {
            // Removes every occurrence of each string in aChars2Strip, in array order. The while
            // loop repeats because a removal can join neighbours into a new match: stripping "ab"
            // from "aabb" first gives "ab" and then "". An empty entry makes Replace throw
            // ArgumentException.
            string sLine = str;
            for (int i = 0; i < aChars2Strip.Length; i++)
            {
                while (sLine.Contains(aChars2Strip[i]))
                {
                    sLine = sLine.Replace(aChars2Strip[i], "");
                }
            }
            return sLine;
        }
        //====================================================================
        //====================================================================
        // Populate Global Group Array for gui
        // Use it wherever uniquely group names are required.
        public static void pop_adGroups()
        {
            // Fills the adGroups cache once; every later call returns at once, so edits to
            // Models.xml after the first fill are not seen while the program runs.
            if (adGroups.getLength() > 0)
            {
                return;
            }
            else
            {
                // The first call lists group names, then each group's "Name:Desc" lines, then each
                // model's detail lines; every getModelsByGroup call loads Models.xml from disk
                // again.
                string[] sArrLnModels = getModelsByGroup("Group", "");

                for (int j = 0; j < sArrLnModels.Length; ++j)
                {
                    char[] delimited1 = { ':' };
                    string[] sArrModel = getModelsByGroup(sArrLnModels[j], "");
                    // **** define the attribute of a model
                    CModels<string, CModelAttr<string>> oModel= null;
                    // ****  define the relationship btn a model and a set of related models
                    CModelsNGroup <string, CModels<string,CModelAttr<string>>> oModelNGrp =
                        new CModelsNGroup<string, CModels<string, CModelAttr<string>>>();
                    for (int i = 0; i < sArrModel.Length; i++)
                    {
                        string sLine = sArrModel[i];
                        // asTmp[0] is the model name and asTmp[1] its description from the
                        // "Name:Desc" line.
                        string[] asTmp = sLine.Split(delimited1);
                        // For a model with nested children this returns one line per child;
                        // otherwise it returns the model's own "Name:Desc:ModelExe:Plotter" line.
                        string[] sArrMdl = getModelsByGroup(sArrLnModels[j], asTmp[0]);
                        // **** define the relationship btn a model and a set of related models
                        oModel = new CModels<string, CModelAttr<string>>();
                        // More than one detail line means a parent with several children: the
                        // parent is added first, keyed by its own name, with empty executable and
                        // plotter. getObjectPropModels and getObjectArrFromModels start at index 1
                        // of getNames when reading children, skipping that first entry. A model
                        // with exactly one line gets only that entry.
                        if (sArrMdl.Length > 1)
                        {
                            CModelAttr<string> oModelAttr = new CModelAttr<string>(new String[] { asTmp[0], asTmp[1], "", "" });
                            oModel.addModel(asTmp[0], oModelAttr);
                        }
                        for (int k = 0; k < sArrMdl.Length; k++)
                        {
                            sLine = sArrMdl[k];
                            string[] asTmp1 = sLine.Split(delimited1);
                            // Each detail line is split into its colon fields and stored under the
                            // resulting Name.
                            CModelAttr<string> oModelAttr = new CModelAttr<string>(asTmp1);
                            oModel.addModel(oModelAttr.Name, oModelAttr);
                        }
                        // The CModels set is keyed by the top-level model name within the group,
                        // and the group is then stored in adGroups under its Group attribute.
                        oModelNGrp.addModelNGroup(asTmp[0], oModel);
                    }
                    adGroups.addGroup(sArrLnModels[j], oModelNGrp);
                }
            }
        }

        /// <summary>
        /// Compares the group findGroup reports for the model with sGroup, case-sensitively;
        /// adGroups must already be filled.
        /// </summary>
        public static Boolean isModelInGroup(String sModel, String sGroup)
        {
            return (sGroup == findGroup(sModel));
        }

        /// <summary>
        /// Walks the cached groups in the order getGroupNames gives and returns the first one whose
        /// top-level model keys include sModel; child names stored inside a model's CModels set are
        /// not searched. Reads adGroups without filling it.
        /// </summary>
        public static String findGroup(String sModel)
        {
            // ***** get the group that sModel belongs to
            String sGrp = "";

            foreach (object strGrp in adGroups.getGroupNames())
            {
                sGrp = strGrp.ToString();
                CModelsNGroup<string, CModels<string, CModelAttr<string>>> oModelNGrp =
                    adGroups.getGroup(sGrp);
                if (oModelNGrp.getModelNGroup(sModel) != null)
                {
                    return sGrp;
                }
            }
            return sGrp;
        }
        //========================================================
        public static String getModel(string sGroup, Int32 nIndex)
        {
            // Returns the top-level model name at position nIndex within a cached group, or ""
            // when the group is empty or the index is past the end; the group must already be in
            // adGroups.
            CModelsNGroup<string, CModels<string, CModelAttr<string>>> oModelNGrp =
                adGroups.getGroup(sGroup);
            if (oModelNGrp.getLength() > 0)
            {
                object[] asModel = oModelNGrp.getNames();
                if (asModel.Length > 0)
                {
                    if (nIndex < asModel.Length)
                    {
                        return asModel[nIndex].ToString();
                    }
                }
            }
            return "";
        }

        public static Object getObjectPropModels(string sModelGrp, string sModelName, string sProperty)
        {
            // ****** Use property to get respective values from 
            // ****** CModelAttr object of CModels
            Boolean bFound = false;

            // Searches a group for a model name among both top-level entries and their children,
            // then returns the requested property: "Desc", "Exec" or "Plotter", with any other
            // value giving Name. Returns null when the name is not found.
            CModelAttr<string> oModelAttr = null;
            // Each top-level attribute is checked first; if it does not match, that model's
            // children are checked from index 1, skipping the parent entry pop_adGroups stores
            // first.
            foreach (object oObj in getObjectArrFromModels(sModelGrp, "Attribute"))
            {
                oModelAttr = (CModelAttr<string>)oObj;
                if (sModelName.Equals(oModelAttr.Name))
                {
                    bFound = true;
                    break;
                }
                CModels<string, CModelAttr<string>> oModel = 
                                (CModels<string, CModelAttr<string>>)
                                getObjectFromModels(sModelGrp, oModelAttr.Name);
                object[] asKeys = oModel.getNames();
                if (oModel.getLength() > 1)
                {
                    for (int i = 1; i < oModel.getLength(); i++)
                    {
                        oModelAttr = oModel.getModel(asKeys[i].ToString());
                        if (sModelName.Equals(oModelAttr.Name))
                        {
                            bFound = true;
                            break;
                        }
                    }
                }
                // bFound stops the outer loop as soon as the inner loop has matched; oModelAttr
                // still holds the match for the switch below.
                if (bFound) break;
            }
            if (!bFound) return null;
            switch (sProperty)
            {
                case "Desc":
                    return oModelAttr.Desc;
                case "Exec":
                    return oModelAttr.Exec;
                case "Plotter":
                    return oModelAttr.Plotter;
                default:
                    return oModelAttr.Name;
            }
        }

        // get data objects from models
        public static Object getObjectFromModels(string sModelGrp, string sModelName)
        {
            // Returns the CModels set stored for a top-level model name as an object, which
            // callers cast back; it reads adGroups without filling it.
            return adGroups.getGroup(sModelGrp).getModelNGroup(sModelName);
        }

        /// <summary>
        /// Queries the cache, filling it first. "Group" returns all group names. Otherwise strWhat
        /// names a group: an empty sSubSearch returns its top-level model names; "Name", "Desc",
        /// "Exec", "Plot" and "Attribute" give, per top-level model, that field or the whole
        /// CModelAttr; "Drowdown" returns the entry names inside the first model's set; any other
        /// value returns a flat list in which each parent is replaced by its children.
        /// </summary>
        public static Object[] getObjectArrFromModels(string strWhat, string sSubSearch)
        {
            pop_adGroups();
            Object[] oObjsAscending;
            if (strWhat == "Group")
            {
                oObjsAscending = adGroups.getGroupNames();
                return oObjsAscending;
            }
            Object[] oObjs = adGroups.getGroup(strWhat).getNames();
            // An empty group with an empty sSubSearch falls to the else branch, where the
            // zero-length array is returned unchanged.
            if ((oObjs.Length > 0) && String.IsNullOrEmpty(sSubSearch))
            {
                return oObjs;
            }
            else
            {
                // Objs is sized to the top-level count so the field cases fill one slot per model.
                Object[] Objs = new Object[oObjs.Length];
                for (int i = 0; i < oObjs.Length; i++)
                {
                    switch (sSubSearch)
                    {
                        case "Name":
                            // Each field is read from the entry keyed by the model's own name
                            // inside its set.
                            Objs[i] = 
                            adGroups.getGroup(strWhat).getModelNGroup(oObjs[i].ToString()).getModel(oObjs[i].ToString()).Name;
                            continue;
                        case "Desc":
                            Objs[i] =
                            adGroups.getGroup(strWhat).getModelNGroup(oObjs[i].ToString()).getModel(oObjs[i].ToString()).Desc;
                            continue;
                        case "Exec":
                            Objs[i] =
                            adGroups.getGroup(strWhat).getModelNGroup(oObjs[i].ToString()).getModel(oObjs[i].ToString()).Exec;
                            continue;
                        case "Plot":
                            Objs[i] =
                            adGroups.getGroup(strWhat).getModelNGroup(oObjs[i].ToString()).getModel(oObjs[i].ToString()).Plotter;
                            continue;
                        // Returns on the first pass, so only the set of the first top-level model
                        // is listed.
                        case "Drowdown":
                            // for selecting models by groups
                            Object[] oTemp = adGroups.getGroup(strWhat).
                                    getModelNGroup(oObjs[i].ToString()).getNames();
                            return oTemp;
                        case "Attribute":
                            CModelAttr<string> oModelAttr = adGroups.getGroup(strWhat).
                                    getModelNGroup(oObjs[i].ToString()).getModel(oObjs[i].ToString());
                            Objs[i] = oModelAttr;
                            continue;
                        // Flattening: each top-level model contributes its own name when its set
                        // holds one entry, or the names of its children from index 1 on. Objs
                        // starts at the top-level count and grows one slot whenever nAdvance
                        // passes it. Models A (one entry) and B (parent plus B1 and B2) give a
                        // length-2 array filled as A, B1, then grown to A, B1, B2.
                        default:
                            CModelAttr<string> oModelAttr1 = null;
                            // The recursive call with "Attribute" supplies the top-level
                            // CModelAttr objects in group order.
                            object[] osSubProp = getObjectArrFromModels(strWhat, "Attribute");
                            int nLen = Objs.Length;
                            // start advancing at some later record
                            int nAdvance = 0;
                            for (int l = 0; l < osSubProp.Length; l++)
                            {
                                oModelAttr1 = (CModelAttr<string>)osSubProp[l];
                                CModels<string, CModelAttr<string>> oModels1 =
                                    (CModels<string, CModelAttr<string>>)getObjectFromModels(strWhat, oModelAttr1.Name);
                                object[] asKeys1 = oModels1.getNames();
                                if (oModels1.getLength() > 1)
                                {
                                    for (int n = 1; n < oModels1.getLength(); n++)
                                    {
                                        oModelAttr1 = oModels1.getModel(asKeys1[n].ToString());
                                        if (nAdvance + 1 > nLen)
                                        {
                                            Array.Resize<Object>(ref Objs, Objs.Length + 1);
                                            Objs[Objs.Length - 1] = oModelAttr1.Name;
                                        }
                                        else
                                        {
                                            Objs[nAdvance] = oModelAttr1.Name;
                                        }
                                        nAdvance++;
                                    }
                                }
                                else
                                {
                                    if (nAdvance + 1 > nLen)
                                    {
                                        Array.Resize<Object>(ref Objs, Objs.Length + 1);
                                        Objs[Objs.Length - 1] = oModelAttr1.Name;
                                    }
                                    else
                                    {
                                        Objs[nAdvance] = oModelAttr1.Name;
                                    }
                                    nAdvance++;
                                }
                            }
                            // Returns inside the first pass of the outer loop, so the outer loop
                            // does not run a second time on this path.
                            return Objs;
                    }   // switch (sSubSearch)
                } // for (int i = 0; i < oObjs.Length; i++)
                return Objs;
            }   // else 
        }
        //========================================================
        //====================================================================
        // preset before the stored procedure
        //====================================================================
        public static bool executeModel(CBMDSModel oBMDSModel, 
            ref ErrorLogStringWriter errLog)
        {
            // Starts the model's executable under the install root with its input file as the only
            // argument and waits for it. A missing executable name is reported and returns false
            // before anything starts. Otherwise the result is true when the process finished
            // within its limit; standard error text is reported but does not change the return
            // value.
            char[] delimiters = new char[] { '\\' };

            bool bExited = true;
            // Iteration budget handed to induceDelay for the Hill model; it counts loop passes,
            // not milliseconds.
            Int32 limit = 15000000;
            ProcessStartInfo processExeInfo = new ProcessStartInfo();
            if (String.IsNullOrEmpty(oBMDSModel.ModelExecutable))
            {
                // Reports go to errLog when one is given and its ProcessCount is above -1,
                // otherwise to a message box; the same choice is made for every message below.
                if (errLog != null && errLog.ProcessCount > -1)
                {
                    errLog.WriteString(
                        String.Format("{0} executable does not exist.", oBMDSModel.ModelName));
                }
                else
                {
                    MessageBox.Show(
                    String.Format("{0} executable does not exist.", oBMDSModel.ModelName),
                        "Execution Problem",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                }
                return false;
            }
            // Standard error is redirected so the model's error text can be read after it exits;
            // redirection needs UseShellExecute false, and CreateNoWindow keeps the model from
            // opening a console window.
            processExeInfo.RedirectStandardError = true;
            // ModelExecutable is relative to the install root, which is expected to end with a
            // separator.
            processExeInfo.FileName = getBMDS_HOME() + oBMDSModel.ModelExecutable;
            // The input-file path is passed in the forward-slash form produced by convBS2Slash.
            processExeInfo.Arguments = convBS2Slash(oBMDSModel.DFilePath, delimiters);
            processExeInfo.WindowStyle = ProcessWindowStyle.Hidden;
            processExeInfo.UseShellExecute = false;
            processExeInfo.CreateNoWindow = true;
            Process processExe = new Process();
            processExe.StartInfo = processExeInfo;
            processExe.Start();

                

            // Wait limits differ by model: Hill polls through induceDelay and counts as finished
            // when the count stays within the budget; Exponential gets 1,100,000 ms, about 18
            // minutes 20 seconds; every other model gets 30,000 ms.
            if ((oBMDSModel.ModelName == "Exponential") || (oBMDSModel.ModelName=="Hill"))
            {
                if (oBMDSModel.ModelName == "Hill")
                {
                    // ModelExecutable doubles as the process name for induceDelay, which strips
                    // its extension before the lookup.
                    int iCount = induceDelay(limit, oBMDSModel.ModelExecutable);
                    bExited = (iCount <= limit);
                }
                else
                    bExited = processExe.WaitForExit(1100000);   // wait more for BIGMODELS
            }
            else
                bExited = processExe.WaitForExit(30000);

            // Standard error is read only once the model has exited, so a timeout ends the wait.
            string strLineError = bExited ? processExe.StandardError.ReadToEnd().Trim() : "";
            // A timeout or any error text leads to a report unless the text contains "Observation
            // #" or "GAMMP:  status from cdfgam is", or the model name contains Multistage; those
            // cases stay silent.
            if (!string.IsNullOrEmpty(strLineError) || bExited==false)
            {
                if (!strLineError.Contains("Observation #") &&
                    !oBMDSModel.ModelName.Contains("Multistage") &&
                    !strLineError.Contains("GAMMP:  status from cdfgam is"))
                {
                    if (errLog != null && errLog.ProcessCount > -1)
                    {
                        // Error text, when present, is quoted along with the data file name; a
                        // timeout with no text gets a generic failure message instead.
                        if (!String.IsNullOrEmpty(strLineError))
                        {
                            errLog.WriteString(
                                String.Format("{0} Error: {1}\ton data {2}.",
                                    oBMDSModel.ModelName, strLineError, oBMDSModel.DataFile));
                        }
                        else
                        {
                            errLog.WriteString(
                                String.Format("{0} executable failed to process the data\n\t{1}.",
                                    oBMDSModel.ModelName, oBMDSModel.DataFile));
                        }
                    }
                    else
                    {
                        if (!String.IsNullOrEmpty(strLineError))
                        {
                            MessageBox.Show(strLineError,
                                oBMDSModel.ModelName + " Execution Error",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                        }
                        else
                        {
                            MessageBox.Show(
                                String.Format("{0} executable failed to process the data\n\t{1}.",
                                    oBMDSModel.ModelName, oBMDSModel.DataFile),
                                "Execution Problem",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                        }
                    }
                }
            }
            return bExited;
        }

        #region  BMDS to Plotter wrappers
        //====================================================================
        // Make a temp file
        //====================================================================
        public static String getTempFile()
        {

            // Builds a fresh path inside the temporary folder setting: getPath4Type supplies the
            // folder, a separator is ensured, and a random name from Path.GetRandomFileName is
            // added without its extension. Only the folder is created when missing; the file
            // itself is not created, so the caller must create it. A folder creation error is
            // shown in a message box and the path is still returned.
            String sTmp = getPath4Type(eFileTypes.tempFile);

            if (!sTmp.EndsWith("\\"))
            {
                sTmp = sTmp + "\\";
            }


            String sFile = sTmp + Path.GetFileNameWithoutExtension(Path.GetRandomFileName());
            if (Path.GetFileName(sFile).LastIndexOf(".") > -1)
            {
                sFile = sFile.Substring(0, sFile.LastIndexOf("."));
            }
            StringBuilder str = new StringBuilder(sFile);

            try
            {
                if (!Directory.Exists(sTmp))
                {
                    Directory.CreateDirectory(sTmp);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    String.Format("The process failed: {0}", ex.ToString()), "Temporary File Creation Error");
 
            }
            return str.ToString();
        }
        //====================================================================
        // Model then Output then Plot                    

        public static bool plotModel(
            CBMDSModel oBMDSModel,
            ErrorLogStringWriter errLog)
        {
            // Runs the model's plotter on the 002 output after the model has finished. exited ends
            // true when the plotter finished in time or no plotter was started, and false on a
            // missing input, a timeout or, for Exponential, any error text. exitedMsg carries the
            // reason shown to the user and stays empty for a timeout.
            bool exited = true;
            String exitedMsg = "";

            FileInfo fileInfo = new FileInfo(oBMDSModel.File002);

            // Models other than Exponential use the single 002 file named in File002.
            if (!oBMDSModel.ModelName.Contains("Exponential"))
            {
                // A missing or empty 002 file fails with a message and no plotter starts; a file
                // that exists but fails validFile also starts nothing and leaves exited true.
                if (!fileInfo.Exists || (fileInfo.Length <= 0))
                {
                    exited = false;
                    exitedMsg = "002 file input for plotter " + oBMDSModel.ModelPlotter +
                                " does not exist...\nplease check your data or option selection.";
                }
                else if (validFile(oBMDSModel.File002) == eErrors.None)
                {
                    ProcessStartInfo processPltInfo = new ProcessStartInfo();
                    // The plotter path, like the model executable, is relative to the install
                    // root.
                    processPltInfo.FileName = getBMDS_HOME() + oBMDSModel.ModelPlotter;
                    processPltInfo.Arguments = convBS2Slash(oBMDSModel.File002, new char[] { '\\' });
                    processPltInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    processPltInfo.UseShellExecute = false;
                    processPltInfo.CreateNoWindow = true;
                    Process processPlt = new Process();
                    processPlt.StartInfo = processPltInfo;
                    processPlt.Start();
                    // Hill plots get 600,000 ms (10 minutes), others 30,000 ms. Standard error is
                    // not redirected on this path, so no error text is read here.
                    if (oBMDSModel.ModelName == "Hill")
                    {
                        exited = processPlt.WaitForExit(600000);
                    }
                    else
                        exited = processPlt.WaitForExit(30000);
                }
            }
            else
            {
                // Exponential produces up to four 002 files with an M2 to M5 prefix in the same
                // folder: C:\r\exp.002 leads to C:\r\M2exp.002 through C:\r\M5exp.002. Each one
                // present is plotted in turn, absent ones are skipped, and the first failure stops
                // the loop.
                ProcessStartInfo processPltInfo = new ProcessStartInfo();
                processPltInfo.FileName = getBMDS_HOME() + oBMDSModel.ModelPlotter;
                processPltInfo.WindowStyle = ProcessWindowStyle.Hidden;
                processPltInfo.UseShellExecute = false;
                processPltInfo.CreateNoWindow = true;
                processPltInfo.RedirectStandardError = true;
                // sPlotAttSrc keeps the folder with a trailing separator so the prefixed name can
                // be appended directly.
                String sPlotAttSrc = Path.GetDirectoryName(oBMDSModel.File002) + "\\",
                    sFile002 = Path.GetFileName(oBMDSModel.File002);
                StringBuilder sFileName = new StringBuilder();
                StringBuilder sFilePath = new StringBuilder();
                for (int i = 2; i < 6; i++)
                {
                    sFileName.Remove(0, sFileName.Length);
                    sFileName.Append("M" + i.ToString() + sFile002);

                    sFilePath.Remove(0, sFilePath.Length);
                    sFilePath.Append(sPlotAttSrc + sFileName.ToString());
                    if (File.Exists(sFilePath.ToString()))
                    {
                        fileInfo = new FileInfo(sFilePath.ToString());
                        if (!fileInfo.Exists || (fileInfo.Length <= 0))
                        {
                            exited = false;
                            exitedMsg = "002 file input for plotter " + oBMDSModel.ModelPlotter +
                                        " does not exist...\nplease check your data or option selection.";
                            break;
                        }
                        else
                        {
                            // Each run gets its prefixed 002 path in forward-slash form; the same
                            // start info is reused for every run.
                            processPltInfo.Arguments = convBS2Slash(sFilePath.ToString(), new char[] { '\\' });
                            Process processPlt = new Process();
                            processPlt.StartInfo = processPltInfo;
                            processPlt.Start();
                            exited = processPlt.WaitForExit(600000);
                            // Any standard error output from the plotter counts as a failure even
                            // if the plotter exited in time. It is read only after the exit.
                            exitedMsg = exited ? processPlt.StandardError.ReadToEnd().Trim() : "";
                            if (!String.IsNullOrEmpty(exitedMsg))
                            {
                                exited = false;
                            }
                            if (!exited)
                                break;
                        }
                    }
                }
            }

            // An empty exitedMsg means a timeout and gets the fixed timeout text; otherwise the
            // collected message is shown. The sink follows the same errLog rule as executeModel.
            if (!exited)
            {
                if (errLog != null && errLog.ProcessCount > -1)
                {
                    if (String.IsNullOrEmpty(exitedMsg))
                    {
                        errLog.WriteString(
                            String.Format("BMDS timed out waiting for more than {0} for the {1} model plots to be created.",
                                (oBMDSModel.ModelName == "Exponential" ? "1 second" : "40 milliseconds"),
                                oBMDSModel.ModelName));
                    }
                    else
                    {
                        errLog.WriteString(
                            String.Format("{0} plotter encountered some problem...\n{1}.",
                                oBMDSModel.ModelName, exitedMsg));
                    }
                }
                else
                {
                    if (String.IsNullOrEmpty(exitedMsg))
                    {
                        MessageBox.Show(
                            String.Format("BMDS timed out waiting for more than {0} for the {1} model plots to be created.",
                                (oBMDSModel.ModelName == "Exponential" ? "1 second" : "40 milliseconds"),
                                oBMDSModel.ModelName),
                            "Execution Problem",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                    }
                    else
                    {
                        MessageBox.Show(
                            String.Format("{0} plotter encountered some problem...\n{1}.",
                                oBMDSModel.ModelName, exitedMsg),
                            "Execution Problem",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                    }
                }
            }
            return exited;
        }

        //====================================================================
        // Create a temp file then Plot with Plotter       
        //====================================================================
        public static string createEmfPlotfile(string sPltFile, string withPlotter)
        {
            // Writes a copy of a plot script into the temporary folder with its terminal and
            // output lines replaced, and returns the path of the .emf image the copy names. For a
            // plotter tag containing "BMDS" the copy starts with an emf colour terminal and a set
            // output line for that image; for any other tag it starts with a windows terminal and
            // a reset so the script draws on screen. The source script is only read.
            int nLine;
            string sLine = new String(sPltFile.ToCharArray());
            // The temporary folder setting wins over the system temp path unless it is empty or
            // holds the "empty" placeholder.
            string tempdir = System.IO.Path.GetTempPath();

            if (!(Properties.Settings.Default.sTemporaryPath == "empty") &&
                (!String.IsNullOrEmpty(Properties.Settings.Default.sTemporaryPath)))
            {
                tempdir = Properties.Settings.Default.sTemporaryPath;
            }
            if (!tempdir.EndsWith("\\"))
            {
                tempdir = tempdir + "\\";
            }
            // The copy keeps the source file name, so a second call for a script with the same
            // name overwrites the first copy.
            tempdir = tempdir + Path.GetFileName(sLine);

            // The image path swaps each ".plt" in the copy's path for ".emf": with temp folder
            // C:\t\ and source run.plt the copy is C:\t\run.plt and the image C:\t\run.emf.
            string sEmfGraphFile = tempdir.Replace(".plt", ".emf");

            FileInfo f = new FileInfo(tempdir);
            // An earlier copy is deleted before the new one is created.
            if (f.Exists)
            {
                f.Delete();
            }
            // create an empty temp file to store new plot file settings
            //*******************************************

            StreamWriter writer = File.CreateText(tempdir);
            // The source is opened before the try; the finally block closes both streams.
            StreamReader reader = System.IO.File.OpenText(sPltFile);
            try
            {
                char[] delimiters = new char[] { '\\' };
                // The image path is written into the script with forward slashes.
                sLine = convBS2Slash(sEmfGraphFile, delimiters);
                if (withPlotter.Contains("BMDS"))
                {
                    writer.WriteLine("set term emf color");
                    sLine = String.Format("set output \"{0}\"", sLine);
                    writer.WriteLine(sLine);
                }
                else
                {
                    writer.WriteLine("set terminal windows");
                    writer.WriteLine("reset");
                }
                nLine = 0;
                while ((sLine = reader.ReadLine()) != null)
                {
                    if (withPlotter.Contains("BMDS"))
                    {
                        // In "BMDS" mode, lines holding "set terminal windows", "set term emf" or
                        // "set output " are dropped because the header already sets terminal and
                        // output; nLine stays 0 throughout, so the first-line test applies to
                        // every line.
                        if (((nLine == 0) &&
                                (sLine.Contains("set terminal windows")))
                                || sLine.Contains("set term emf"))
                        {
                            continue;
                        }
                        else if (sLine.Contains("set output "))
                        {
                            continue;
                        }
                    }
                    else if (sLine.Contains("set term emf") ||
                        sLine.Contains("reset") ||
                        sLine.Contains("set output "))
                    {
                        // For the screen mode, lines that set an emf terminal, an output file or
                        // contain "reset" anywhere are dropped, so drawing goes to the window set
                        // in the header.
                        continue;
                    }
                    writer.WriteLine(sLine);
                }
            }

            catch (System.Exception e2)
            {
                System.Windows.Forms.MessageBox.Show(
                                 string.Format("Error: {0}.",
                                    e2.Message),
                                "Error Processing PNG File");
                // An empty return tells the caller the copy failed.
                sEmfGraphFile = "";
            }
            finally
            {
                // The writer is closed before returning, so the copy is complete on disk when the
                // caller runs the plotter on it.
                if (writer != null)
                {
                    writer.Close();
                }

                if (reader != null)
                {
                    reader.Close();
                }
            }
            return sEmfGraphFile;
        }
        //====================================================================
        //====================================================================
        public static bool createEmfPlotfile(CBMDSModel oBMDSModel)
        {

            // Rewrites the model's plot script in place so that running it produces an emf image.
            // For most models it waits for PltFile to appear, writes a temporary copy with an emf
            // terminal and an output line naming GraphFile, and copies that over PltFile. For
            // Exponential it does the same for each M2 to M5 script beside File002, each pointed
            // at its own image. Returns false when the user stops waiting or a read or write
            // fails.
            int nLine;
            string sLine = new String(oBMDSModel.PltFile.ToCharArray());
            // This branch uses the system temp folder for the working copy, which is deleted again
            // in the finally block.
            string tempdir = System.IO.Path.GetTempPath();
            tempdir = tempdir + Path.GetFileName(sLine);

            // Any earlier working copy with the same name is removed first.
            FileInfo f = new FileInfo(tempdir);
            if (f.Exists)
            {
                f.Delete();
            }
            // create an empty temp file to store new plot file settings
            //*******************************************

            StreamWriter writer = null;
            StreamReader reader = null;
            //**
            char[] delimiters;
            string sLineOut;
            //
            int counter, nCnt;
            //** Graph File section
            if (!oBMDSModel.ModelName.Contains("Exponential"))
            {
                // Polling for the script: each round spins through an empty loop of one million
                // iterations and checks again. Once more than ten rounds have been counted the
                // user is asked whether to keep waiting; Yes resets the count for another series
                // of rounds, No returns false.
                if (!System.IO.File.Exists(oBMDSModel.PltFile))
                {
                    counter = 0; 
                    for (; ; )
                    {
                        while (System.IO.File.Exists(oBMDSModel.PltFile) == false)
                        {
                            for (nCnt = 0; nCnt < 1000000; nCnt++ )
                            { }
                            if (counter > 10)
                            {
                                if (MessageBox.Show(
                                    String.Format("Plot file {0} does not exist yet.\r\n\nDo you want to wait a little while?",
                                    oBMDSModel.PltFile),
                                    "Plot File",
                                    MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    counter = 0;
                                    continue;
                                }
                                return false;
                            }
                            counter++;
                        }
                        break;
                    }
                }
                
                bool bComplete = false;
                try
                {
                    // The rewritten script is written as ASCII, so any non-ASCII character from
                    // the source becomes '?'.
                    writer = new StreamWriter(tempdir, false, Encoding.ASCII);
                    // set graph plotter for EMF files
                    writer.WriteLine("set term emf color");
                    // set graph output file
                    sLine = oBMDSModel.GraphFile;
                    delimiters = new char[] { '\\' };
                    sLine = convBS2Slash(sLine, delimiters);
                    // GraphFile, converted to forward slashes, becomes the quoted output path.
                    writer.WriteLine("set output \"{0}\"", sLine);

                    reader = new StreamReader(oBMDSModel.PltFile);

                    nLine = 0;
                    while ((sLine = reader.ReadLine()) != null)
                    {
                        // Lines setting a windows or postscript terminal, an emf terminal or an
                        // output file are dropped so only the header's terminal and output apply;
                        // nLine is not advanced, so the first-line test holds on every line.
                        if ((nLine == 0) &&
                            (sLine.Contains("set terminal windows")))
                        {
                            continue;
                        }
                        else if (sLine.Contains("set terminal postscript") ||
                                    sLine.Contains("set term emf") ||
                                    sLine.Contains("set output "))
                        {
                            continue;
                        }
                        writer.WriteLine(sLine);
                    }
                    // bComplete is set only after the whole source has been copied and flushed.
                    writer.Flush(); 
                    bComplete = true;
                }
                catch (System.Exception e2)
                {
                   System.Windows.Forms.MessageBox.Show(
                                    string.Format("Error: {0}.",
                                       e2.Message),
                                   "Error Processing PNG File");
                   
                   return false;
                   // Failed to open master temp file
                }
                finally 
                {
                    if (writer != null)
                    {
                        writer.Close();
                    }

                    if (reader != null)
                    {
                        reader.Close();
                    }
                    // This runs on both the success and the exception path. Only a temp copy
                    // read to the end replaces the original .plt; the temp file is removed.
                    if (System.IO.File.Exists(tempdir))
                    {
                        if (bComplete)
                            System.IO.File.Copy(tempdir, oBMDSModel.PltFile, true);
                        System.IO.File.Delete(tempdir);
                    }
                }
            }
            else
            {
                // ****** Exponential
                // Output file was not created now.
                string tempdir1 = System.IO.Path.GetTempPath();
                // The image folder follows the temporary folder setting and is created if missing;
                // the working copies still go to the system temp folder.
                if (!(Properties.Settings.Default.sTemporaryPath == "empty") &&
                (!String.IsNullOrEmpty(Properties.Settings.Default.sTemporaryPath)))
                {
                    tempdir1 = Properties.Settings.Default.sTemporaryPath;
                }
                if (!System.IO.Directory.Exists(tempdir1))
                {
                    System.IO.Directory.CreateDirectory(tempdir1);
                }
                // Script names come from File002: C:\r\exp.002 gives base exp.plt, so the scripts
                // read are C:\r\M2exp.plt through C:\r\M5exp.plt.
                string sCurrentPath = Path.GetDirectoryName(oBMDSModel.File002) + "\\";
                string sPltFile = Path.GetFileNameWithoutExtension(oBMDSModel.File002) + ".plt";
                StringBuilder sFileName = new StringBuilder();
                StringBuilder sFilePath = new StringBuilder();
                StringBuilder sOOFilePath = new StringBuilder();
                // The four prefixes are handled in turn; a failure on one returns false and leaves
                // the remaining scripts as they were.
                for (int i = 2; i < 6; i++)
                {
                    sFileName.Remove(0, sFileName.Length);
                    sFileName.Append("M" + i.ToString() + sPltFile);

                    sFilePath.Remove(0, sFilePath.Length);
                    sFilePath.Append(sCurrentPath + sFileName.ToString());
                   
                    sOOFilePath.Remove(0, sOOFilePath.Length);
                    sOOFilePath.Append(System.IO.Path.GetTempPath() + sFileName.ToString());
                    try
                    {
                        // Each working copy goes to the system temp folder under the same prefixed
                        // name, such as M2exp.plt.
                        using (writer = new StreamWriter(sOOFilePath.ToString(), false, Encoding.ASCII))
                        {
                            if (System.IO.File.Exists(sFilePath.ToString()))
                            {
                                using (reader = System.IO.File.OpenText(sFilePath.ToString()))
                                {
                                    // set graph plotter for EMF files
                                    writer.WriteLine("set term emf color");
                                    // Each script gets its own image named after it, so M3exp.plt
                                    // writes M3exp.emf in the image folder. The built path may
                                    // hold a doubled separator, which convBS2Slash collapses by
                                    // dropping empty pieces: C:\t\\M3exp.emf becomes
                                    // C:/t/M3exp.emf.
                                    sLineOut = Path.GetFileNameWithoutExtension(sFileName.ToString()) + ".emf";
                                    sLineOut = tempdir1 + "\\" + sLineOut;
                                    // set graph output file
                                    delimiters = new char[] { '\\' };
                                    sLineOut = convBS2Slash(sLineOut, delimiters);
                                    writer.WriteLine("set output \"{0}\"", sLineOut);
                                    nLine = 0;
                                    while ((sLine = reader.ReadLine()) != null)
                                    {
                                        // Here every occurrence of the four terminal and output
                                        // commands is filtered, with no first-line special case.
                                        if (!sLine.Contains("set terminal windows") &&
                                                    !sLine.Contains("set terminal postscript") &&
                                                    !sLine.Contains("set term emf") &&
                                                    !sLine.Contains("set output "))
                                        {
                                            writer.WriteLine(sLine);
                                        }
                                    }
                                    writer.Flush();
                                }
                            }   // if
                        }
                    }   // try
                    catch (System.Exception e2)
                    {
                        System.Windows.Forms.MessageBox.Show(
                                         string.Format("Error: {0}.",
                                            e2.Message),
                                        "Error Processing PNG File");

                        return false;
                        // Failed to open master temp file
                    }   // catch
                    if (writer != null)
                    {
                        writer.Close();
                    }

                    if (reader != null)
                    {
                        reader.Close();
                    }
                    // The working copy replaces the prefixed script beside File002 and is then
                    // deleted.
                    if (System.IO.File.Exists(sOOFilePath.ToString()))
                    {
                        System.IO.File.Copy(sOOFilePath.ToString(), sFilePath.ToString(), true);
                        System.IO.File.Delete(sOOFilePath.ToString());
                    }
                } // for (int i = 2; i < 6; i++)
            }
            return true;
        }

        //====================================================================
        // Create an .emf plot by passing an .plt file to the plotter.
        public static string createEmf(params String[] plotAttrList)
        {
            // Runs the plotter on a script to produce an emf image and returns the image path.
            // Entries: [0] the script, [1] the image path, [2] an optional plotter tag defaulting
            // to "BMDS"; at least two are required. The returned path is not checked for existence
            // afterwards; it is empty when no image path was given and none could be read from the
            // script.
            string sFile002 = plotAttrList[0];
            string sEmfGraphFile = plotAttrList[1];
            string sWithPlotter = "BMDS";
            if (plotAttrList.Length > 2)
            {
                sWithPlotter = plotAttrList[2];
            }
            if (string.IsNullOrEmpty(sEmfGraphFile))
            {
                sEmfGraphFile = "";
            }
            Int32 limit = 1000000;
            try
            {
                // In "BMDS" mode with no image path given, the path is taken from the first "set
                // output " line of the script, as createEmfPlotfile writes it.
                if (sWithPlotter.Contains("BMDS") && string.IsNullOrEmpty(sEmfGraphFile) &&
                    System.IO.File.Exists(sFile002))
                {
                    StreamReader reader = System.IO.File.OpenText(sFile002);
                    try
                    {
                        // The loop stops at the first matching line; when none matches, ReadLine
                        // leaves null, and the exception path below turns that into "".
                        while ((sEmfGraphFile = reader.ReadLine()) != null)
                        {
                            if (sEmfGraphFile.Contains("set output "))
                            {
                                break;
                            }
                        }
                        if (!string.IsNullOrEmpty(sEmfGraphFile) && sEmfGraphFile.Contains("set output "))
                        {
                            // For the line set output "C:/t/a.emf" this leaves "C:/t/a.emf" with
                            // its quotes, which the next step strips to C:/t/a.emf.
                            sEmfGraphFile = sEmfGraphFile.Replace("set output ", "");
                            // This drops the first and the final character of the line, the quotes
                            // written by createEmfPlotfile.
                            sEmfGraphFile = sEmfGraphFile.Substring(1, (sEmfGraphFile.Length - 2));
                        }
                        else
                        {
                            throw new System.Exception("Emf file not found.");
                        }
                    }
                    catch (System.Exception)
                    {
                        sEmfGraphFile = "";
                    }
                    finally
                    {
                        // The reader is closed on every path before the plotter is started.
                        reader.Close();
                    }
                    if (String.IsNullOrEmpty(sEmfGraphFile))
                    {
                        return sEmfGraphFile;
                    }
                }
                // Any old image is removed so a stale file is not left at the output path. When
                // the delete fails, the plotter is looked up by name under two spellings, and the
                // finally block tries the delete once more.
                try
                {
                    if (System.IO.File.Exists(sEmfGraphFile))
                    {
                        System.IO.File.Delete(sEmfGraphFile);
                    }
                }
                catch (Exception)
                {
                    if (!killProceses("wgnuplot"))
                    {
                        killProceses("wgnuplot.exe");
                    }
                }
                finally
                {
                    if (System.IO.File.Exists(sEmfGraphFile))
                    {
                        System.IO.File.Delete(sEmfGraphFile);
                    }
                
                }

                char[] delimiters = new char[] { '\\' };
                string sBmdsHome = getBMDS_HOME();
                // The executable path is built by plain concatenation, so a separator is ensured
                // here.
                if (!sBmdsHome.EndsWith("\\"))
                {
                    sBmdsHome = sBmdsHome + "\\";
                }
                ProcessStartInfo startInfo;
                // The "BMDS" tag runs wgnuplot.exe with a hidden window style and the quoted
                // forward-slash script path. Any other tag runs wgnupl32.exe in a normal window
                // with the script path followed by "-", and that process is not waited for.
                if (sWithPlotter.Contains("BMDS"))
                {
                    startInfo = new ProcessStartInfo(sBmdsHome +
                        "wgnuplot.exe");
                    startInfo.UseShellExecute = false;
                    startInfo.Verb = "open";
                    startInfo.CreateNoWindow = false;
                    startInfo.WindowStyle = ProcessWindowStyle.Hidden;

                    // The quotes keep a script path containing spaces together as one argument.
                    startInfo.Arguments = 
                        "\"" +
                        convBS2Slash(sFile002, delimiters)
                    + "\"";
                }
                else
                {
                    startInfo = new ProcessStartInfo(sBmdsHome +
                        "wgnupl32.exe");
                    startInfo.UseShellExecute = false;
                    startInfo.Verb = "open";
                    startInfo.CreateNoWindow = false;
                    startInfo.WindowStyle = ProcessWindowStyle.Normal;

                    startInfo.Arguments = string.Format("{0} ", convBS2Slash(sFile002, delimiters));
                    startInfo.Arguments = startInfo.Arguments + "-";
                }

                // The credential fields are cleared and the encodings left at their defaults, so
                // the process starts as the current user; with UseShellExecute false, the Verb set
                // above has no effect.
                startInfo.Domain = "";
                startInfo.LoadUserProfile = false;
                startInfo.Password = null;
                startInfo.StandardErrorEncoding = null;
                startInfo.StandardOutputEncoding = null;
                startInfo.UserName = "";

                Process exeProcess = new Process();
                exeProcess.StartInfo = startInfo;

                // Start throws when the executable is missing; the outer catch handles that.
                exeProcess.Start();

                // For "BMDS" the call waits through induceDelay's iteration budget of 1,000,000
                // for all wgnuplot processes, and the first one is killed when the budget runs
                // out.
                if (sWithPlotter.Contains("BMDS"))
                {
                    induceDelay(1000000, "wgnuplot.exe");
                }
            }
            catch (System.Exception)
            {
                // On any failure the plotter is looked up by the name matching the tag, and the
                // image path is returned as it stands.
                if (sWithPlotter.Contains("BMDS"))
                {
                    killProceses("wgnuplot.exe");
                }
                else
                {
                    killProceses("wgnupl32.exe");
                }
                return sEmfGraphFile;
            }
            return sEmfGraphFile;
        }

        public static bool createEmf(CBMDSModel oBMDSModel)
        {
            // Produces the model's image by calling the string overload on the right script, and
            // reports success as a non-empty return from it. For Exponential it runs each M2 to M5
            // script beside PltFile; for other models it runs PltFile itself or a same-named copy
            // in the temporary folder.
            string sPltFile = null;

            if (oBMDSModel.ModelName.Contains("Exponential"))
            {
                bool bSuccess = true;

                string sCurrentPath = Path.GetFileName(oBMDSModel.PltFile);
                if (String.IsNullOrEmpty(sCurrentPath))
                {
                    return false;
                }
                StringBuilder sFileName = new StringBuilder();

                char[] delimiters = new char[] { '\\' };
                for (int i = 2; i < 6; i++)
                {
                    sFileName.Remove(0, sFileName.Length);
                    // Paths are formed as forward-slash text, so PltFile C:\r\exp.plt gives
                    // C:/r/M2exp.plt; the file checks accept forward slashes on Windows.
                    sFileName.Append(convBS2Slash(Path.GetDirectoryName(
                                                        oBMDSModel.PltFile) +
                                                    "\\" + "M" + i.ToString() + sCurrentPath,
                                                  delimiters));
                    if (System.IO.File.Exists(sFileName.ToString()))
                    {
                        // GraphFile is passed as the image path, so the string overload deletes
                        // any existing file at that path and returns it without reading a set
                        // output line, while the scripts still write to the names they contain.
                        // bSuccess keeps its previous value when a prefixed script is missing, and
                        // the first failure returns at once.
                        bSuccess = !String.IsNullOrEmpty(
                                        createEmf(sFileName.ToString(),
                                                   oBMDSModel.GraphFile
                                        ));
                    }

                    if (!bSuccess)
                    {
                        return bSuccess;
                    }
                }

                return bSuccess;
            }
            else
            if (!System.IO.File.Exists(oBMDSModel.PltFile))
            {
                // When PltFile is missing beside the output, a same-named script in the temporary
                // folder is used instead, taken from the setting or the system temp path as in the
                // string overload of createEmfPlotfile.
                sPltFile = System.IO.Path.GetTempPath();
                if (!(Properties.Settings.Default.sTemporaryPath == "empty") &&
                (!String.IsNullOrEmpty(Properties.Settings.Default.sTemporaryPath)))
                {
                    sPltFile = Properties.Settings.Default.sTemporaryPath;
                }
                if (!sPltFile.EndsWith("\\"))
                { 
                    sPltFile = sPltFile + "\\"; 
                }
                sPltFile = sPltFile + Path.GetFileName(oBMDSModel.PltFile);
            }
            else
            {
                sPltFile = oBMDSModel.PltFile;
            }
            // A script found in neither place gives false without running the plotter.
            if (!System.IO.File.Exists(sPltFile))
            {
                return false;
            }
            else
            {
                return !String.IsNullOrEmpty(
                        createEmf(sPltFile,
                                   oBMDSModel.GraphFile
                        ));
            }
        }

        /// <summary>
        /// Opens an MDI child window with the image and output text when GraphFile exists. A
        /// missing image gets one spin of a million empty iterations before the second check. The
        /// return value only says whether GraphFile is non-empty and exists; a form whose
        /// InitVariables call fails is not shown, yet the result can still be true.
        /// </summary>
        public static bool showGraphOutForm(CBMDSModel oBMDSModel, mainForm oMainForm)
        {
            // Generate a new graphOutForm

            if (!System.IO.File.Exists(oBMDSModel.GraphFile))
            {
                for (int nCnt = 0; nCnt < 1000000; nCnt++)
                { }
            }
            if (System.IO.File.Exists(oBMDSModel.GraphFile))
            {
                graphOutForm graphViewer =
                    new graphOutForm(oBMDSModel.GraphFile, oBMDSModel.OutFile, oBMDSModel.PltFile);
                // The caller's main form becomes the MDI parent, so it has to be an MDI container.
                graphViewer.MdiParent = oMainForm;
                graphViewer.Text = Path.GetFileName(oBMDSModel.GraphFile);

                // Load the Output tab and the Graph tab passing in the output file and emf graph file
                if (graphViewer.InitVariables(true, true))
                {
                    graphViewer.Show();
                }
            }
            return (!String.IsNullOrEmpty(oBMDSModel.GraphFile) && 
                    System.IO.File.Exists(oBMDSModel.GraphFile)) ? true : false;
        }
        #endregion

        #region  Dataset and files low level calls
        //====================================================================
        public static CBMDSModel createModel(string sModelName, DataGridView dataGridView1)
        {
            //*******************************************************
            CBMDSModel oModel = null;
            // create the different data/session files that can be run with BMDS.
            // based on the type of model the user has selected
            //*******************************************************
            if (string.IsNullOrEmpty(sModelName) || (dataGridView1 == null))
            {
                // Returns null at once for an empty model name or a null grid.
                return oModel;
            }
            // Picks the model class from the name: exact names first, then substring tests in the
            // fixed order Gamma, Logistic, Multistage, Probit, Weibull, where the first hit wins.
            // Because exact names come first, NLogistic maps to CNLogistic rather than CLogistic,
            // and Quantal-Linear maps to CWeibull.
            switch (sModelName)
            {
                case "Exponential":
                    oModel = new CExponential(dataGridView1);
                    break;
                case "Hill":
                    oModel = new CHill(dataGridView1);
                    break;
                case "Linear":
                    oModel = new CLinear(dataGridView1);
                    break;
                case "Polynomial":
                    oModel = new CPolynomial(dataGridView1);
                    break;
                case "Power":
                    oModel = new CPower(dataGridView1);
                    break;
                case "Dichotomous-Hill":
                    oModel = new CDichoHill(dataGridView1);
                    break;
                case "Quantal-Linear":
                    oModel = new CWeibull(dataGridView1);
                    break;
                case "NLogistic":
                    oModel = new CNLogistic(dataGridView1);
                    break;
                case "NCTR":
                    oModel = new CNCTR(dataGridView1);
                    break;
                case "Rai_and_Van_Ryzin":
                    oModel = new CRaiVR(dataGridView1);
                    break;
                case "ToxicoDiffusion_beta":
                    oModel = new CToxicoDiffusion(dataGridView1);
                    break;
                default:
                    if (sModelName.Contains("Gamma"))
                    {
                        oModel = new CGamma(dataGridView1);
                    }
                    else if (sModelName.Contains("Logistic"))
                    {
                        oModel = new CLogistic(dataGridView1);
                    }
                    else if (sModelName.Contains("Multistage"))
                    {
                        oModel = new CMultiStage(dataGridView1);
                    }
                    else if (sModelName.Contains("Probit"))
                    {
                        oModel = new CProbit(dataGridView1);
                    }
                    else if (sModelName.Contains("Weibull"))
                    {
                        oModel = new CWeibull(dataGridView1);
                    }
                    // ***** This can be done once for all models
                    if (sModelName.ToLower().Contains("dose") ||
                        sModelName.ToLower().Contains("response") ||
                        sModelName.ToLower().Contains("slope") ||
                        sModelName.ToLower().Contains("dichotomous-hill"))
                    {
                        // Names that reached the substring tests and contain dose, response, slope
                        // or dichotomous-hill in any letter case are placed in the
                        // Dichotomous_Alternative group; a name containing both Logistic and Slope
                        // becomes a CLogistic in that group.
                        oModel.GroupName = "Dichotomous_Alternative";
                    }
                    break;
            }
            if (oModel != null)
            {
                // The name passed in is stored on the model afterwards, whatever the constructor
                // chose.
                oModel.ModelName = sModelName;
            }
            return oModel;
        }
        //====================================================================
        public static CBMDSModel createModel(CRunParams rPar)
        {
            // Same name-to-class mapping as the grid overload, fed from run parameters. The data
            // source is chosen in order: the in-memory Datamap when present and non-empty,
            // otherwise the dax file when it is non-empty and exists; with neither, null is
            // returned. A null rPar or empty ModelName also gives null.
            CBMDSModel oModel = null;
            // create the different data/session files that can be run with BMDS.
            // based on the type of model the user has selected
            //*******************************************************
            if (rPar == null || string.IsNullOrEmpty(rPar.ModelName))
            {
                return oModel;
            }

            // *** Name change here
            if (rPar.Datamap != null && rPar.DMCount() > 0)
            {
                // Exact names are matched first; the substring tests in the default branch follow
                // the same order as the grid overload.
                switch (rPar.ModelName)
                {
                    case "Exponential":
                        oModel = new CExponential(rPar.Datamap);
                        break;
                    case "Hill":
                        oModel = new CHill(rPar.Datamap);
                        break;
                    case "Linear":
                        oModel = new CLinear(rPar.Datamap);
                        break;
                    case "Polynomial":
                        oModel = new CPolynomial(rPar.Datamap);
                        break;
                    case "Power":
                        oModel = new CPower(rPar.Datamap);
                        break;
                    case "Dichotomous-Hill":
                        oModel = new CDichoHill(rPar.Datamap);
                        break;
                    case "Quantal-Linear":
                        oModel = new CWeibull(rPar.Datamap);
                        break;
                    case "NLogistic":
                        oModel = new CNLogistic(rPar.Datamap);
                        break;
                    case "NCTR":
                        oModel = new CNCTR(rPar.Datamap);
                        break;
                    case "Rai_and_Van_Ryzin":
                        oModel = new CRaiVR(rPar.Datamap);
                        break;
                    case "ToxicoDiffusion_beta":
                        oModel = new CToxicoDiffusion(rPar.Datamap);
                        break;
                    default:
                        if (rPar.ModelName.Contains("Gamma"))
                        {
                            oModel = new CGamma(rPar.Datamap);
                        }
                        else if (rPar.ModelName.Contains("Logistic"))
                        {
                            oModel = new CLogistic(rPar.Datamap);
                        }
                        else if (rPar.ModelName.Contains("Multistage"))
                        {
                            oModel = new CMultiStage(rPar.Datamap);
                        }
                        else if (rPar.ModelName.Contains("Probit"))
                        {
                            oModel = new CProbit(rPar.Datamap);
                        }
                        else if (rPar.ModelName.Contains("Weibull"))
                        {
                            oModel = new CWeibull(rPar.Datamap);
                        }
                        // ***** This can be done once for all models
                        if (rPar.ModelName.ToLower().Contains("dose") ||
                            rPar.ModelName.ToLower().Contains("response") ||
                            rPar.ModelName.ToLower().Contains("slope") ||
                            rPar.ModelName.ToLower().Contains("dichotomous-hill"))
                        {
                            oModel.GroupName = "Dichotomous_Alternative";
                        }
                        break;
                }
            }
            else if (!rPar.isEmptyDataFile() && rPar.daxExist())
            {
                // The dax file is used only when no in-memory data map is available.
                switch (rPar.ModelName)
                {
                    case "Exponential":
                        oModel = new CExponential(rPar.DaxFile);
                        break;
                    case "Hill":
                        oModel = new CHill(rPar.DaxFile);
                        break;
                    case "Linear":
                        oModel = new CLinear(rPar.DaxFile);
                        break;
                    case "Polynomial":
                        oModel = new CPolynomial(rPar.DaxFile);
                        break;
                    case "Power":
                        oModel = new CPower(rPar.DaxFile);
                        break;
                    case "Dichotomous-Hill":
                        oModel = new CDichoHill(rPar.DaxFile);
                        break;
                    case "Quantal-Linear":
                        oModel = new CWeibull(rPar.DaxFile);
                        break;
                    case "NLogistic":
                        oModel = new CNLogistic(rPar.DaxFile);
                        break;
                    case "NCTR":
                        oModel = new CNCTR(rPar.DaxFile);
                        break;
                    case "Rai_and_Van_Ryzin":
                        oModel = new CRaiVR(rPar.DaxFile);
                        break;
                    case "ToxicoDiffusion_beta":
                        oModel = new CToxicoDiffusion(rPar.DaxFile);
                        break;
                    default:
                        if (rPar.ModelName.Contains("Gamma"))
                        {
                            oModel = new CGamma(rPar.DaxFile);
                        }
                        else if (rPar.ModelName.Contains("Logistic"))
                        {
                            oModel = new CLogistic(rPar.DaxFile);
                        }
                        else if (rPar.ModelName.Contains("Multistage"))
                        {
                            oModel = new CMultiStage(rPar.DaxFile);
                        }
                        else if (rPar.ModelName.Contains("Probit"))
                        {
                            oModel = new CProbit(rPar.DaxFile);
                        }
                        else if (rPar.ModelName.Contains("Weibull"))
                        {
                            oModel = new CWeibull(rPar.DaxFile);
                        }
                        // ***** This can be done once for all models
                        if (rPar.ModelName.ToLower().Contains("dose") ||
                            rPar.ModelName.ToLower().Contains("response") ||
                            rPar.ModelName.ToLower().Contains("slope") ||
                            rPar.ModelName.ToLower().Contains("dichotomous-hill"))
                        {
                            oModel.GroupName = "Dichotomous_Alternative";
                        }
                        break;
                }
            }

            if (oModel != null)
            {
                oModel.ModelName = rPar.ModelName;
            }
            return oModel;
        }
        //====================================================================
        // overload for command line parsing of 
        // a session file.  datamap will not persist 
        // because we have a datafile and option(setting)
        // file passed to the model.
        public static CBMDSModel createModel(string sModelName, string sDatFile, string sSetFile)
        {
            // Command-line overload in which the model reads its data and settings from files.
            // Returns null when the name or data path is empty or the data file does not exist;
            // the settings path is passed on as given, even when empty.
            CBMDSModel oModel = null;
            // create the different data/session files that can be run with BMDS.
            // based on the type of model the user has selected
            //*******************************************************
            if (string.IsNullOrEmpty(sModelName) || string.IsNullOrEmpty(sDatFile))
            {
                return oModel;
            }
            if (!System.IO.File.Exists(sDatFile))
            {
                return oModel;
            }

            // Any name containing Exponential and longer than the 11 characters of "Exponential"
            // is folded to plain Exponential, so Exponential-M3 becomes Exponential; the folded
            // name is what ends up in ModelName.
            if (sModelName.Contains("Exponential")
                && (sModelName.Length > 11))
            {
                // *** just quick patch for now.
                sModelName = "Exponential";
            }
            switch (sModelName)
            {
                    
                case "Exponential":
                    oModel = new CExponential(sDatFile, sSetFile);
                    break;
                case "Hill":
                    oModel = new CHill(sDatFile, sSetFile);
                    break;
                case "Linear":
                    oModel = new CLinear(sDatFile, sSetFile);
                    break;
                case "Polynomial":
                    oModel = new CPolynomial(sDatFile, sSetFile);
                    break;
                case "Power":
                    oModel = new CPower(sDatFile, sSetFile);
                    break;
                case "Dichotomous-Hill":
                    oModel = new CDichoHill(sDatFile, sSetFile);
                    break;
                case "Quantal-Linear":
                    oModel = new CWeibull(sDatFile, sSetFile);
                    break;
                case "NLogistic":
                    oModel = new CNLogistic(sDatFile, sSetFile);
                    break;
                case "NCTR":
                    oModel = new CNCTR(sDatFile, sSetFile);
                    break;
                case "Rai_and_Van_Ryzin":
                    oModel = new CRaiVR(sDatFile, sSetFile);
                    break;
                case "ToxicoDiffusion_beta":
                    oModel = new CToxicoDiffusion(sDatFile, sSetFile);
                    break;
                default:
                    if (sModelName.Contains("Gamma"))
                    {
                        oModel = new CGamma(sDatFile, sSetFile);
                    }
                    else if (sModelName.Contains("Logistic"))
                    {
                        oModel = new CLogistic(sDatFile, sSetFile);
                    }
                    else if (sModelName.Contains("Multistage"))
                    {
                        oModel = new CMultiStage(sDatFile, sSetFile);
                    }
                    else if (sModelName.Contains("Probit"))
                    {
                        oModel = new CProbit(sDatFile, sSetFile);
                    }
                    else if (sModelName.Contains("Weibull"))
                    {
                        oModel = new CWeibull(sDatFile, sSetFile);
                    }
                    if (sModelName.ToLower().Contains("dose") ||
                        sModelName.ToLower().Contains("response") ||
                        sModelName.ToLower().Contains("slope") ||
                        sModelName.ToLower().Contains("dichotomous-hill"))
                    {
                        oModel.GroupName = "Dichotomous_Alternative";
                    }
                    break;
            }

            if (oModel != null)
            {
                oModel.ModelName = sModelName;
                // readDax2Datamap is called last, after the model's name is final.
                oModel.readDax2Datamap();
            }
            return oModel;
        }
        #endregion

        #region  Delete/Update ~opt.xml file
        //====================================================================
        public static void reviseOptionFile(string sModel, string sOptFile)
        {
            // Rewrites an option file in place with the Standard defaults for a model from
            // SysData\Defaults.xml. For each default, the first element anywhere in the file with
            // that element name gets the default text; defaults with empty text and names that do
            // not occur are left alone. The document is then saved tab-indented over the original.
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.Reset();
            // DTDs are parsed with no resolver, so external entities are not fetched; comments,
            // processing instructions and insignificant whitespace are dropped on reading and
            // therefore vanish from the rewritten file.
            settings.DtdProcessing = DtdProcessing.Parse;
            settings.XmlResolver = null;
            settings.IgnoreComments = true;
            settings.IgnoreProcessingInstructions = true;
            settings.IgnoreWhitespace = true;
            settings.Schemas.Add("", getBMDS_HOME() + "Sysdata\\Setting.xsd");
            // ******
            XmlReader reader = XmlReader.Create(sOptFile, settings);
           
            XmlDocument xDoc = new XmlDocument();
            xDoc.Load(reader);
            System.Xml.XPath.XPathNavigator nav, rootNav = xDoc.CreateNavigator();
            object[,] sArrOpt;
            // The Standard subtag under the model's tag supplies the defaults, read as name in
            // column 0 and value in column 1.
            sArrOpt = popStrArrayFromDefaults(sModel, "Standard");
            int nCnt = sArrOpt.GetLength(0);
            for (int i = 0; i < nCnt; ++i)
            {
                // The default's name becomes an XPath "//name" query, so it must be a valid
                // element name; only the first match in document order is changed.
                nav = rootNav.SelectSingleNode("//" + sArrOpt[i, 0]);
                if (nav != null)
                {
                    if (!String.IsNullOrEmpty(sArrOpt[i, 1].ToString()))
                        nav.SetValue(sArrOpt[i, 1].ToString());
                }
            }
            // The reader holds the file open, so it is closed before the writer reopens the same
            // path for overwriting.
            reader.Close();
            // A null encoding makes XmlTextWriter write UTF-8.
            XmlTextWriter writer = new XmlTextWriter((sOptFile), null);
            writer.Formatting = System.Xml.Formatting.Indented;
            writer.Indentation = 1;
            writer.IndentChar = '\t';
            xDoc.Save(writer);
            writer.Close();
        }
        #endregion

        #region  High level functions
        //====================================================================
        public static void getDataGridViewRowCol(DataGridView dataGridView1, 
            out Int32 nLastRow, out Int32 nLastCol)
        {
            // Finds the highest row index and, separately, the highest column index holding a
            // non-empty value; the two need not come from the same cell. Values at (0,3) and (5,1)
            // give row 5, column 3. An empty grid and a grid with only cell (0,0) filled both give
            // 0 and 0.
            nLastRow = 0;
            nLastCol = 0;
            // get last row
            for (int nRow = 0; nRow < dataGridView1.RowCount; nRow++)
            {
                for (int nCol = 0; nCol < dataGridView1.ColumnCount; nCol++)
                {
                    // A cell counts when its value is non-null and its text is non-empty;
                    // whitespace-only text counts as filled.
                    if ((dataGridView1.Rows[nRow].Cells[nCol].Value != null) &&
                        !String.IsNullOrEmpty(dataGridView1.Rows[nRow].Cells[nCol].Value.ToString()))
                    {
                        nLastCol = Math.Max(nLastCol, nCol);
                        nLastRow = Math.Max(nLastRow, nRow);
                    }
                }
            }
        }
        //====================================================================
        public static Int32 countEmptyCellInRow(DataGridViewRow inRow, Int32 nCol)
        {
            // Counts null or empty-text cells among the first nCol cells of the row. It returns -1
            // when nCol is 0 or less, since nRow only moves from -1 to 0 on the first pass; nCol 3
            // with cells "5", "" and null gives 2. nCol must not exceed the row's cell count.
            Int32 nRow = -1;

            for (int i = 0; i < nCol; i++)
            {
                if (i == 0)
                {
                    nRow = 0;
                }
                DataGridViewCell inCell = inRow.Cells[i];
                if (inCell.Value == null ||
                    (String.IsNullOrEmpty(inCell.Value.ToString())))
                {
                    nRow++;
                }
            }
            return nRow;
        }
        /// <summary>
        /// Loads an XML data file through DataSet.ReadXml and appends its contents to the grid: one
        /// text column per data column of every table, then the rows; existing columns and rows are
        /// kept. Returns the number of tables read, or 0 for a null or empty path, a null grid, or
        /// a read failure, which is also shown in a message box.
        /// </summary>
        public static int fillGridFromDataset(string sDax, DataGridView dGridView)
        {
            if (sDax == null || dGridView == null)
                return 0;

            //=======================================================
            // no file validation in this function
            // gui has already done it.
            //=======================================================

            if (String.IsNullOrEmpty(sDax))
                return 0;

            try
            {
                DataSet dLastDataSet = new DataSet();
                // ReadXml infers tables and columns from the XML, or uses an inline schema when
                // the file carries one.
                dLastDataSet.ReadXml(sDax);

                DataColumn dCol;
                DataGridViewColumn dvCol;
                DataGridViewTextBoxCell dvTemplate = new DataGridViewTextBoxCell();
                DataTableCollection dtC = dLastDataSet.Tables;
                DataColumnCollection dcC;
                DataGridViewColumnCollection dvC;
                DataRowCollection drC;
                DataGridViewRowCollection dvrC;
                // All tables add to the same grid, so a second table's columns land to the right
                // of the first's while its rows still fill from the leftmost columns.
                for (int i=0; i<dtC.Count; i++)
                {
                    DataTable dDataTable = dtC[i];
                    dcC = dDataTable.Columns;
                    dvC = dGridView.Columns;
                    // add columns
                    for (int j = 0; j < dcC.Count; j++)
                    {
                        dCol = dcC[j];
                        dvCol = new DataGridViewTextBoxColumn();
                        // Every column shares the one cell template built above.
                        dvCol.CellTemplate = dvTemplate;

                        dvCol.HeaderText = dCol.ColumnName;
                        dvCol.Name = dCol.ColumnName;
                        // set the value type of the column !!!
                        dvCol.ValueType = typeof(object);
                        dvCol.SortMode = DataGridViewColumnSortMode.Automatic;
                        dvC.Add(dvCol);
                    }

                    drC = dDataTable.Rows;
                    dvrC = dGridView.Rows;
                    // add rows

                    for (int k = 0; k < drC.Count; k++)
                    {
                        object[] row = new object[dcC.Count];
                        row = (object[])drC[k].ItemArray;
                        // Rows are added from ItemArray in the table's column order, so values
                        // line up with their headers only while the grid's columns start with this
                        // table's columns.
                        dvrC.Add(row);
                    }
                }
                return dtC.Count;
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Error Reading Data File");
                return 0;
            }
        }
        //====================================================================
        public static void setFolderDirs2Default()
        {
            // Gives each folder setting a default under the install root when it is empty or holds
            // the "empty" placeholder: sessions in Data\SessionFiles, options in Data\OptionFiles,
            // data and output in Data, temporary files in Temp; other values are kept. The plot,
            // ten and tum folder settings are not touched here; getPath4Type fills those on
            // demand. Nothing here saves the settings.
            String strBmdsHome = getBMDS_HOME();
            if (!strBmdsHome.EndsWith("\\"))
            {
                strBmdsHome = strBmdsHome + "\\";
            }
            if (String.IsNullOrEmpty(
                Properties.Settings.Default.sSessionPath) ||
                (Properties.Settings.Default.sSessionPath == "empty"))
            {
                Properties.Settings.Default.sSessionPath =
                        strBmdsHome + "Data\\SessionFiles";
            }
            else
            {
                // Assigning a setting its own value leaves it unchanged.
                Properties.Settings.Default.sSessionPath =
                            Properties.Settings.Default.sSessionPath;
            }
            // optionpath
            if (String.IsNullOrEmpty(
                Properties.Settings.Default.sOptionPath) ||
                (Properties.Settings.Default.sOptionPath == "empty"))
            {
                Properties.Settings.Default.sOptionPath =
                        strBmdsHome + "Data\\OptionFiles";
            }
            else
            {
                Properties.Settings.Default.sOptionPath =
                            Properties.Settings.Default.sOptionPath;
            }

            // data path
            if (String.IsNullOrEmpty(
                Properties.Settings.Default.sDataPath) ||
                (Properties.Settings.Default.sDataPath == "empty"))
            {
                Properties.Settings.Default.sDataPath =
                        strBmdsHome + "Data";
            }
            else
            {
                Properties.Settings.Default.sDataPath =
                            Properties.Settings.Default.sDataPath;
            }
            // temp path
            if (String.IsNullOrEmpty(
                Properties.Settings.Default.sTemporaryPath) ||
                (Properties.Settings.Default.sTemporaryPath == "empty"))
            {
                Properties.Settings.Default.sTemporaryPath =
                        strBmdsHome + "Temp";
            }
            else
            {
                Properties.Settings.Default.sTemporaryPath =
                            Properties.Settings.Default.sTemporaryPath;
            }
            // output path
            if (String.IsNullOrEmpty(
                Properties.Settings.Default.sOutputPath) ||
                (Properties.Settings.Default.sOutputPath == "empty"))
            {
                Properties.Settings.Default.sOutputPath =
                        strBmdsHome + "Data";
            }
        }

        /// <summary>
        /// Returns the offending characters as a comma-separated list, or an empty builder when
        /// none are found. The file-name part is checked first against the characters Windows
        /// forbids in names; if any occur, only those are reported. Otherwise the whole path is
        /// checked against a broader set of punctuation that leaves out ':' and '\', so drive
        /// letters and separators pass: C:\d(1)\a.out passes the first test and returns "(, )".
        /// </summary>
        public static StringBuilder checkFile4IllegalChar(String sFile)
        {
            StringBuilder sbHidden = new StringBuilder();
            string[] invalidChars = new string[] { "(", ")", "[", "]", "{", "}",
                                                    "~", "`", "@", "#", "$", "^", "&",
                                                    "%", "*", "<", ">", "?", "+", "\"", "=", ",", ";", "|" };
            string[] invalidPathChars = { "<", ">", ":", "\"", "/", "\\", "|", "?", "*" };
            string sFileName = Path.GetFileName(sFile);
            foreach (string IC in invalidPathChars)
            {
                if (sFileName.IndexOf(IC) > -1)
                {
                    sbHidden.Append(IC + ", ");
                }
            }
            if (sbHidden.Length > 0)
            {
                // The final ", " is trimmed off the list.
                sbHidden.Remove(sbHidden.Length - 2, 2);
                return sbHidden;
            }
            foreach (string IC in invalidChars)
            {
                // This test runs on the full path, so a character in a folder name is reported as
                // well.
                if (sFile.IndexOf(IC) > -1)
                {
                    sbHidden.Append(IC + ", ");
                }
            }
            if (sbHidden.Length > 0)
            {
                sbHidden.Remove(sbHidden.Length - 2, 2);
                return sbHidden;
            }

            return sbHidden;
        }

        public static eErrors validateFilename(String sFilename, ErrorLogStringWriter errLogSW,
            eFileTypes eFtype, RegError eReg)
        {
            // Checks a file path before use and returns all problems found as combined eErrors
            // flags. Some flags are only warnings: space and bmdsLenOver_Err leave
            // checkEvalFileResult true, and PrepAndRunSession reacts to the latter by switching
            // the model to short names. For a path within the length limit whose file does not yet
            // exist, it also creates, reads back and deletes a probe file. Messages go to errLogSW
            // when given, otherwise to a message box.
            Boolean bInvalidFlag = true;
            System.Text.StringBuilder sEvalMsg = new System.Text.StringBuilder();
            // check for hidden path chars
            System.Text.StringBuilder sIegalChar = new System.Text.StringBuilder();
            String sAttFil = "";
            eErrors eVar = eErrors.None;
            eVar = eErrors.None;
            try
            {
                try
                {
                    // Illegal characters open the evaluation message and set IllegalChar_err,
                    // which checkEvalFileResult treats as a hard error.
                    sIegalChar = checkFile4IllegalChar(sFilename);
                    if (sIegalChar.Length > 0)
                    {
                        sEvalMsg.Append(String.Format("Illegal character(s) [{0}] in directory or file name.",
                            sIegalChar.ToString()));
                        eVar |= eErrors.IllegalChar_err;
                    }
                    // A space is recorded as a flag but is not an error for checkEvalFileResult.
                    if (sFilename.IndexOf(" ") > -1)
                    {
                        eVar |= eErrors.space;
                    }
                    // The goto leaves the try, so the finally block still runs, and may report,
                    // before Exit_Here is reached.
                    if (String.IsNullOrEmpty(sFilename))
                    {
                        eVar |= eErrors.FileEmpty_err;
                        goto Exit_Here;
                    }

                    // Two limits come from the settings: the file-name part may be at most
                    // NFILELENGTH + 1 characters before bmdsLenOver_Err is set, and the whole path
                    // at most MAX_LENGTH + 1 before maxLenOver_Err. With NFILELENGTH 20, a
                    // 22-character name sets the flag and a 21-character one does not.
                    if (Path.GetFileName(sFilename).Length >
                        (Properties.Settings.Default.NFILELENGTH + 1))
                    {
                        eVar |= eErrors.bmdsLenOver_Err;
                    }
                    if (sFilename.Length > Properties.Settings.Default.MAX_LENGTH + 1)
                    {
                        if (eVar == eErrors.bmdsLenOver_Err)
                        {
                            eVar |= eErrors.maxLenOver_Err;
                        }
                        else
                        {
                            eVar |= eErrors.maxLenOver_Err;
                        }
                    }

                    // This fixed sentence is appended to any illegal characters found, and
                    // together they form the tail of the too-long messages below; the builder is
                    // cleared right after.
                    sIegalChar.Append("The fully qualified file name must be less than 255 characters (folder + file name).");

                    // Output and (d) files are judged by the file-name limit, all other types by
                    // the full-path limit; the label comes from the type, giving a message such as
                    // "Output file is too long (N characters)." where N is the full path length.
                    if (((short)eFtype & (short)eFileTypes.outFile) == (short)eFileTypes.outFile ||
                        ((short)eFtype & (short)eFileTypes.orgFile) == (short)eFileTypes.orgFile)
                    {
                        if ((eVar & eErrors.bmdsLenOver_Err) == eErrors.bmdsLenOver_Err)
                        {
                            if (((eFileTypes)eFtype).ToString().Contains(eFileTypes.outFile.ToString()))
                            {
                                sAttFil = "Output file";
                            }
                            else if (((short)eFtype & (short)eFileTypes.orgFile) == (short)eFileTypes.orgFile)
                            {
                                sAttFil = "(d) file";
                            }
                            else if (((short)eFtype & (short)eFileTypes.pltFile) == (short)eFileTypes.pltFile)
                            {
                                sAttFil = "Plot file";
                            }
                            sEvalMsg.Append(String.Format("{0} is too long ({1} characters). {2}",
                                                            sAttFil, sFilename.Length, sIegalChar.ToString()));
                        }
                    }
                    else
                    {
                        if ((eVar & eErrors.maxLenOver_Err) == eErrors.maxLenOver_Err)
                        {
                            if (((eFileTypes)eFtype).ToString().Contains(eFileTypes.daxFile.ToString()))
                            {
                                sAttFil = "Data file";
                            }
                            else if (((eFileTypes)eFtype).ToString().Contains(eFileTypes.optFile.ToString()))
                            {
                                sAttFil = "Option file";
                            }
                            else if (((short)eFtype & (short)eFileTypes.pltFile) == (short)eFileTypes.pltFile)
                            {
                                sAttFil = "Plot file";
                            }
                            else
                            {
                                sAttFil = "Session file";
                            }
                            sEvalMsg.Append(String.Format("{0} is too long ({1} characters).  {2}.",
                                                            sAttFil, sFilename.Length, sIegalChar.ToString()));
                        }
                    }
                    sIegalChar.Remove(0, sIegalChar.Length);
                    // The existence and writability checks run only when the full path is within
                    // its limit.
                    if ((eVar & eErrors.maxLenOver_Err) != eErrors.maxLenOver_Err)
                    {
                        // Path and Filename is OK
                        //****************************
                        // Checks whether the path exists
                        //************************************
                        if (!Directory.Exists(Path.GetDirectoryName(sFilename)))
                        {
                            bInvalidFlag = false;
                            eVar |= eErrors.DirectoryNotFound_err;
                        }


                        //********************************
                        // Checks whether the file can be written
                        //********************************

                        if (!File.Exists(sFilename))
                        {
                            // Create file to write 
                            using (FileStream fs = File.Create(sFilename))
                            {
                                // The probe writes a short text, reads a line back and deletes the
                                // file, so a path that cannot be created, read or removed turns
                                // into an exception flag below. An existing file is not probed and
                                // is left as it is.
                                byte[] info = new UTF8Encoding(true).GetBytes("This is a test text in the file.");

                                // Add some information to the file.
                                fs.Write(info, 0, info.Length);
                            }

                            using (StreamReader sr = File.OpenText(sFilename))
                            {
                                String str = sr.ReadLine();
                            }
                            File.Delete(sFilename);
                        }
                    }

                }
                catch (PathTooLongException ex)
                {
                    // Each handler adds its flag and appends the exception message to sIegalChar,
                    // the text the finally block reports.
                    eVar |= eErrors.PathTooLongException_err;
                    sIegalChar.Append(ex.Message);
                    sIegalChar.Append("  Try to shorten the output(.out), option(.opt), or data(.dax) file name(s).");

                    sIegalChar.Append("\n\nReferences:\n\n\thttp://msdn2.microsoft.com/en-us/library/aa365247.aspx");
                    sIegalChar.Append("\n\thttp://blog.example/archive/2006/12/13/1275292.aspx");
                }
                catch (IOException ex)
                {
                    eVar |= eErrors.IOException_err;
                    sIegalChar.Append(ex.Message);
                }
                catch (UnauthorizedAccessException ex)
                {
                    eVar |= eErrors.UnauthorizedAccess_err;
                    sIegalChar.Append(ex.Message);
                }
                catch (Exception ex)
                {
                    eVar |= eErrors.Exception_err;
                    sIegalChar.Append(ex.Message);
                    sIegalChar.Append("  Try to shorten the output(.out), option(.opt), or data(.dax) file name(s).");
                }
            }
            finally
            {
                // bInvalidFlag is true when no hard-error flag is set. A report is made on a hard
                // error, or when the name is over the file-name limit and eReg carries the yes
                // bit. If sIegalChar is empty it takes the evaluation message; if it already holds
                // text, only a blank-line separator is added.
                bInvalidFlag = checkEvalFileResult(eVar);
                if (!bInvalidFlag || (((eVar & eErrors.bmdsLenOver_Err) == eErrors.bmdsLenOver_Err) &&
                    ((eReg & RegError.yes) == RegError.yes)))
                {
                    if (sEvalMsg.Length > 0)
                    {
                        sIegalChar.Append((sIegalChar.Length > 0) ? "\n\n" : sEvalMsg.ToString());
                    }
                    if (sIegalChar.Length > 0)
                    {
                        // With errLogSW given the text goes to that log; otherwise an over-long
                        // name gets a warning icon and everything else an error icon.
                        if (!bInvalidFlag || eReg == RegError.yes)
                        {
                            if (errLogSW != null)
                            {
                                errLogSW.WriteString(sIegalChar.ToString());
                            }
                            else
                            {
                                if ((eVar & eErrors.bmdsLenOver_Err) == eErrors.bmdsLenOver_Err)
                                {
                                    MessageBox.Show(sIegalChar.ToString(), "File Error",
                                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                }
                                else
                                {
                                    MessageBox.Show(sIegalChar.ToString(), "File Error",
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }
                        }
                    }
                }
            }
            // Reached both after the finally block and through the goto; eVar is returned as
            // built.
            Exit_Here:

            if (eVar == eErrors.None)
            {
                if (bInvalidFlag) eVar = eErrors.None;
            }
            return eVar;
        }
        //====================================================================
        public static int countEvalFileResContent(eErrors eVar)
        {
            // Counts the eErrors member names that occur, as substrings, in the ToString text of
            // the value.
            int nCnt = 0;
            string sFileResult = ((eErrors)eVar).ToString();
            foreach (string sError in Enum.GetNames(typeof(eErrors)))
            {
                if (sFileResult.Contains(sError))
                {
                    nCnt++;
                }
            }
            return nCnt;
        }

        #region Store Evaluated Results and Error Message
        //====================================================================
        public static Boolean checkEvalFileResult(eErrors eRes)
        {
            // Returns false when any hard-error flag is set: missing folder, empty file, any of
            // the exception flags, full path too long, or illegal characters. Other flags, such as
            // space, bmdsLenOver_Err and FileNotFound_err, leave the result true.
            Boolean isvalid = true;
            if (((eRes & eErrors.DirectoryNotFound_err) == eErrors.DirectoryNotFound_err) ||
                ((eRes & eErrors.FileEmpty_err) == eErrors.FileEmpty_err) ||
                ((eRes & eErrors.Exception_err) == eErrors.Exception_err) ||
                ((eRes & eErrors.IOException_err) == eErrors.IOException_err) ||
                ((eRes & eErrors.PathTooLongException_err) == eErrors.PathTooLongException_err) ||
                ((eRes & eErrors.UnauthorizedAccess_err) == eErrors.UnauthorizedAccess_err) ||
                ((eRes & eErrors.maxLenOver_Err) == eErrors.maxLenOver_Err) ||
                ((eRes & eErrors.IllegalChar_err) == eErrors.IllegalChar_err))
            {
                isvalid = false;
            }
            return isvalid;
        }
        #endregion

        //====================================================================
        public static void setPath4Type(eFileTypes eType, string sPath)
        {
            // Stores a folder as the default for one file type, but only when the folder already
            // exists; an empty or missing folder is ignored without notice. Types without their
            // own case, tumFile among them, set the data folder. Nothing here saves the settings.
            if (String.IsNullOrEmpty(sPath))
                return ;

            if (!Directory.Exists(sPath))
                return ;

            switch (eType)
            {
                case eFileTypes.ssnFile:
                    Properties.Settings.Default.sSessionPath = sPath;
                    break;

                case eFileTypes.optFile:
                    Properties.Settings.Default.sOptionPath = sPath;
                    break;

                case eFileTypes.pltFile:
                    Properties.Settings.Default.sPlotPath = sPath;
                    break;

                case eFileTypes.outFile:
                    Properties.Settings.Default.sOutputPath = sPath;
                    break;

                case eFileTypes.dFile:
                    Properties.Settings.Default.sDataPath = sPath;
                    break;
                
                case eFileTypes.tempFile:
                    Properties.Settings.Default.sTemporaryPath = sPath;
                    break;
                
                case eFileTypes.tenFile:
                    Properties.Settings.Default.sTenPath = sPath;
                    break;

                default:
                    Properties.Settings.Default.sDataPath = sPath;
                    break;
            }
        }
        //====================================================================
        public static string getPath4Type(eFileTypes eType)
        {
            // Returns the folder setting for a file type, first replacing the "empty" placeholder
            // with a default under the install root and storing it back into the settings. Only
            // the tum folder also treats a null or empty setting as unset; for other types an
            // empty value falls through to the final fallback, Data under the install root,
            // without being stored. Types without their own case use the data folder.
            StringBuilder sb = new StringBuilder(string.Empty);
            switch (eType)
            {
                case eFileTypes.ssnFile:
                    if (Properties.Settings.Default.sSessionPath == "empty")
                    {
                        Properties.Settings.Default.sSessionPath = getBMDS_HOME() + "Data\\SessionFiles";
                    }
                    sb.Append(Properties.Settings.Default.sSessionPath);
                    break;

                case eFileTypes.optFile:
                    if (Properties.Settings.Default.sOptionPath == "empty")
                    {
                        Properties.Settings.Default.sOptionPath = getBMDS_HOME() + "Data\\OptionFiles";
                    }
                    sb.Append(Properties.Settings.Default.sOptionPath);
                    break;

                case eFileTypes.pltFile:
                    if (Properties.Settings.Default.sPlotPath == "empty")
                    {
                        Properties.Settings.Default.sPlotPath = getBMDS_HOME() + "Data";
                    }
                    sb.Append(Properties.Settings.Default.sPlotPath);
                    break;

                case eFileTypes.outFile:
                    if (Properties.Settings.Default.sOutputPath == "empty")
                    {
                        Properties.Settings.Default.sOutputPath = getBMDS_HOME() + "Data";
                    }
                    sb.Append(Properties.Settings.Default.sOutputPath);
                    break;

                case eFileTypes.dFile:
                    if (Properties.Settings.Default.sDataPath == "empty")
                    {
                        Properties.Settings.Default.sDataPath = getBMDS_HOME() + "Data";
                    }
                    sb.Append(Properties.Settings.Default.sDataPath);
                    break;

                case eFileTypes.tempFile:
                    if (Properties.Settings.Default.sTemporaryPath == "empty")
                    {
                        Properties.Settings.Default.sTemporaryPath = getBMDS_HOME() + "Temp";
                    }
                    sb.Append(Properties.Settings.Default.sTemporaryPath);
                    break;
                
                case eFileTypes.tenFile:
                    if (Properties.Settings.Default.sTenPath == "empty")
                    {
                        Properties.Settings.Default.sTenPath = getBMDS_HOME() + "Data";
                    }
                    sb.Append(Properties.Settings.Default.sTenPath);
                    break;

                case eFileTypes.tumFile:
                   if (String.IsNullOrEmpty(Properties.Settings.Default.sTumPath) ||
                        Properties.Settings.Default.sTumPath == "empty")
                    {
                        Properties.Settings.Default.sTumPath = getBMDS_HOME() + "Data\\SessionFiles";
                    }
                    sb.Append(Properties.Settings.Default.sTumPath);
                    break;

                default:
                    if (Properties.Settings.Default.sDataPath == "empty")
                    {
                        Properties.Settings.Default.sDataPath = getBMDS_HOME() + "Data";
                    }
                    sb.Append(Properties.Settings.Default.sDataPath);
                    break;
            }
            if (String.IsNullOrEmpty(sb.ToString()))
            {
                sb.Append(getBMDS_HOME() + "Data");
            }
            return sb.ToString();
        }
        #endregion
        /***************************************************************************
         * 
         * During console call, the following codes will be called to run software
         * 
         * ***********************
         */
        //====================================================================
        // console run
        //====================================================================
        public static int doConsoleRun(string sInputFile)
        {
            // Command-line entry: resets the shared error count, returns -1 for a missing input
            // file, and otherwise dispatches on the name. The return value is nError, the number
            // of failures the run recorded, which a parse error in the file readers can also have
            // set to 1 or 2.
            ErrorLog ErrLog = new ErrorLog();

            nError = 0;

            // A missing input file is logged and not parsed.
            if (!File.Exists(sInputFile))
            {
                ErrLog.LogMsg(String.Format("File \"{0}\" does not exit.", sInputFile));
                nError = -1;
                return nError;
            }

            // The pattern needs any one character followed by tum in any letter case at the very
            // end, so run.tum and RUN.TUM take the multi-tumor path and every other file is read
            // as a session file.
            if (Regex.IsMatch(sInputFile, @".[tT][uU][mM]\z"))
            {
                PrepAndRunMultiTumor(sInputFile, ErrLog);
            }
            else
            {
                PrepAndRunSession(sInputFile, ErrLog);
            }
            return nError;
        }
        /// <summary>
        /// Runs each runnable row of a session file through the full chain: build the model from
        /// its data and settings files, check it against its settings, validate and derive the
        /// output-related paths, write the model input, run the model, plot, copy files back, and
        /// make the emf image. A failed step logs a message, adds one to nError and moves to the
        /// next row, except a failed model run, which ends the session with false. Rows whose setup
        /// or settings check fails are skipped without a log entry.
        /// </summary>
        private static bool PrepAndRunSession(string sInputFile, ErrorLog errLog)
        {
            // Parse and validate
            nError = 0;
            bool bRunMw = false;
            CBMDSModel oModel = null;
            // readSsnFile may return a partial or empty table after a parse error; its error code
            // stays in nError and later failures add to it.
            System.Data.DataTable dt = readSsnFile(sInputFile, errLog);
            ErrorLogStringWriter errlog;
            foreach (System.Data.DataRow dr in dt.Rows)
            {
                eErrors eVar;
                // A row without a Runnable value holds DBNull, whose empty text fails TryParse, so
                // the row is skipped.
                if (Boolean.TryParse(dr["Runnable"].ToString(), out bRunMw))
                {
                    if (bRunMw)
                    {
                        // The row's DataPath and Setting serve as data and settings files;
                        // createModel returns null when the data file is missing, which counts as
                        // a failure.
                        oModel = createModel(dr["Name"].ToString(), dr["DataPath"].ToString(), dr["Setting"].ToString());
                        if (oModel ==  null)
                        {
                            errLog.LogMsg(String.Format("{0} could not be processed.", dr["Name"].ToString()));
                            nError = nError + 1;
                            continue;
                        }
                        // The group from the session row overrides whatever group createModel set,
                        // including Dichotomous_Alternative.
                        oModel.GroupName = dr["Group"].ToString();
                        errlog = new ErrorLogStringWriter();
                        
                        // errlog is a fresh writer for each row; InitVariables, the name checks
                        // and the run and plot steps all write into it.
                        if (oModel.InitVariables(errlog) && oModel.validateSetfileVsData())
                        {
                            if (!String.IsNullOrEmpty(dr["OutFile"].ToString()))
                            {
                                // The output path is checked with RegError.no, so an over-long
                                // name is only flagged, not reported; a hard error skips the row.
                                eVar = validateFilename(dr["OutFile"].ToString(), errlog, eFileTypes.outFile, RegError.no);
                                if (!checkEvalFileResult(eVar))
                                {
                                    errLog.LogMsg(String.Format("Output file name \"{0}\" failed validation. Errno={1}",
                                        dr["OutFile"].ToString(), eVar));
                                    nError = nError + 1;
                                    continue;
                                }
                                // An over-long name switches the model to short file names;
                                // isShortName later decides how files are copied back.
                                if ((eVar & eErrors.bmdsLenOver_Err) == eErrors.bmdsLenOver_Err)
                                {
                                    oModel.doShortName();
                                }

                                oModel.OutFile = dr["OutFile"].ToString();
                                // The file names are derived from the output name. For example,
                                // "C:\run\a.out" gives "C:\run\a.(d)", "C:\run\a.002" and
                                // "C:\run\a.plt". Only the extension changes.
                                oModel.DFilePath = Path.ChangeExtension(oModel.OutFile, ".(d)");
                                oModel.File002 = Path.ChangeExtension(oModel.OutFile, ".002");
                                oModel.PltFile = Path.ChangeExtension(oModel.OutFile, ".plt");

                                // The data path goes through the same checks, typed as an output
                                // file, before the model is told to use it.
                                eVar = validateFilename(dr["DataPath"].ToString(), errlog, eFileTypes.outFile, RegError.no);
                                if (checkEvalFileResult(eVar))
                                {
                                    oModel.doUseData(dr["DataPath"].ToString());
                                }
                                else
                                {
                                    errLog.LogMsg(String.Format("Data file name \"{0}\" failed validation. Errno={1}",
                                       dr["DataPath"].ToString(), eVar));
                                    nError = nError + 1;
                                    continue;
                                }
                            }
                            // executeModel passes DFilePath to the model executable, so the input
                            // has to be written successfully first.
                            if (!oModel.DoDFile())
                            {
                                errLog.LogMsg("Error creating model run input file.");
                                nError = nError + 1;
                                continue;
                            }
                            // An output file left from an earlier run is deleted so that what the
                            // plot and copy steps read comes from this run.
                            if (File.Exists(oModel.OutFile))
                            {
                                File.Delete(oModel.OutFile);
                            }
                            if (!executeModel(oModel, ref errlog))
                            {
                                errLog.LogMsg(String.Format("Failed to run {0} model. Program path={1}",
                                    oModel.ModelName, oModel.ModelExecutable));
                                nError = nError + 1;
                                return false;
                            }
                            if (oModel.ModelName.Contains("Exponential"))
                            {
                                if (oModel.getVarValue("GRPD") != "1")
                                {
                                    // Remove the output file if the exponential is not in the detailed output mode
                                    if (File.Exists(oModel.OutFile))
                                    {
                                        File.Delete(oModel.OutFile);
                                    }
                                }
                            }
                            // A plot failure is counted, and the copy and image steps are skipped
                            // for this row.
                            if (!plotModel(oModel, errlog))
                            {
                                nError = nError + 1;
                                continue;
                            }
                            if (oModel.isShortName())
                            {
                                // rename is now copy all short
                                oModel.copyAllShort();
                                oModel.IsBMDSFiles = true;
                            }
                            else
                            {
                                oModel.copyShort2Long(eFileTypes.oo2File);
                            }
                            // The image step runs only when the plot script was rewritten; a
                            // failed rewrite is not counted in nError, a failed image is.
                            if (createEmfPlotfile(oModel))
                            {
                                if (!createEmf(oModel))
                                {
                                    nError = nError + 1;
                                }
                            }
                        }
                    }
                }
            }  // foreach (System.Data.DataRow dr in dt.Rows)
            return true;
        }
        /// <summary>
        /// Runs several data sets through one combined model run. Each runnable row of the
        /// multi-tumor file builds a Multistage model; the first one initialised gets the total
        /// number of runnable rows and the shared output, 002, plot and (d) paths, and each later
        /// one gets the combined (d) file as its AltDFile. The combined file is then passed to
        /// MS_Combo.exe under the install root, which gets 5,000 ms. Returns false on a missing
        /// model, a failed input write, a missing combined file or error text from MS_Combo.exe.
        /// </summary>
        private static bool PrepAndRunMultiTumor(string sInputFile, ErrorLog errLog)
        {
            string sOutFile = null;
            System.Data.DataTable dt = readTumFile(sInputFile, ref sOutFile, errLog);
            
            // The combined input path is the output path with its extension changed, so
            // C:\r\multi.out gives C:\r\multi.(d); a file left there from an earlier run is
            // deleted first.
            string sOutFileDfile = Path.ChangeExtension(sOutFile, ".(d)");
            if (File.Exists(sOutFileDfile))
            {
                File.Delete(sOutFileDfile);
            }

            Int32 nCnt = 0;
            Int32 iOnBox = 0;
            bool isSraight = false;
            bool bOnBox;
            ErrorLogStringWriter errlog = new ErrorLogStringWriter();
            CDichotomous oDModel = null;
            // The first pass counts runnable rows because the first model needs the total before
            // any input is written.
            foreach (System.Data.DataRow dr in dt.Rows)
            {
                if (Boolean.TryParse(dr["runCol"].ToString(), out bOnBox))
                {
                    if (bOnBox)
                    {
                        nCnt++;
                    }
                }
            }
            foreach (System.Data.DataRow dr in dt.Rows)
            {
                if (Boolean.TryParse(dr["runCol"].ToString(), out bOnBox))
                {
                    if (bOnBox)
                    {
                        // Every row uses the Multistage class and is cast to CDichotomous to reach
                        // the multi-tumor properties; a null model is logged, counted and stops
                        // the whole run.
                        oDModel = (CDichotomous)createModel("Multistage", dr["datFullCol"].ToString(), dr["optFullCol"].ToString());
                        
                        if (oDModel == null)
                        {
                            errLog.LogMsg(String.Format("{0} could not be processed.", dr["datFullCol"].ToString()));
                            nError = nError + 1;
                            goto Exit_Here;
                        }

                       // A row whose InitVariables fails is passed over with no log entry, and the
                       // loop goes on.
                       if (oDModel.InitVariables(errlog))
                        {
                            oDModel.isMultiTumor = true;
                            iOnBox++;
                            // NRun numbers the models that initialised, from 1 in row order; a row
                            // whose setup fails takes no number, while Tumors still counts it.
                            oDModel.NRun = iOnBox;
                            // isSraight records that the first model has taken the shared paths.
                            if (!isSraight)
                            {
                                oDModel.Tumors = nCnt;
                                oDModel.DFilePath = sOutFileDfile;
                                oDModel.OutFile = sOutFile;
                                oDModel.File002 = Path.ChangeExtension(sOutFile, ".002");
                                oDModel.PltFile = Path.ChangeExtension(sOutFile, ".plt");
                                isSraight = true;
                            }
                            else
                            {
                                oDModel.AltDFile = sOutFileDfile;
                            }

                            // A failed input write stops the whole run through Exit_Here with
                            // false, without adding to nError.
                            if (!oDModel.DoDFile())
                            {
                                goto Exit_Here;
                            }
                        }
                    }
                }
            } // foreach (System.Data.DataRow dr in dt.Rows)

            // If no model wrote the combined input, the run stops here.
            if (!File.Exists(sOutFileDfile))
            {
                errLog.LogMsg(String.Format("Model input file \"{0}\" does not exist", sOutFileDfile));
                return false;
            }

            if (File.Exists(oDModel.OutFile))
            {
                File.Delete(oDModel.OutFile);
            }

            string sScr = getBMDS_HOME() + "MS_Combo.exe";
            if (!File.Exists(sScr))
            {
                errLog.LogMsg(String.Format("Program \"{0}\" does not exist", sScr));
            }

            // The combined (d) path is the only argument, and standard error is redirected so
            // failure text can be read.
            ProcessStartInfo processInfo = new ProcessStartInfo();
            processInfo.UseShellExecute = false;
            processInfo.RedirectStandardError = true;

            processInfo.FileName = sScr;
            processInfo.Arguments = sOutFileDfile;
            processInfo.WindowStyle = ProcessWindowStyle.Hidden;
            processInfo.CreateNoWindow = true;
            Process process = new Process();
            process.StartInfo = processInfo;
            process.Start();

            // MS_Combo may hang the shell, so its standard error is read only if it exits within
            // the wait.
            bool bExited = process.WaitForExit(5000);

            string sLine = bExited ? process.StandardError.ReadToEnd().Trim() : "";
            if (!String.IsNullOrEmpty(sLine))
            {
                errLog.LogMsg(String.Format("Failed to run {0} model. Program path={1}",
                    oDModel.ModelName, oDModel.ModelExecutable));
                nError = nError + 1;
                return false;
            }
            return true;
        Exit_Here:
            return false;
        }

        #region  Xml Parsing

        /// <summary>
        /// Reads a session XML file into a table with fixed columns Group, Name, Runnable,
        /// DataPath, Setting, OutFile and Id. Each BMDSDataModel element at any depth becomes one
        /// row; its child elements fill columns by name and unknown children are ignored. Runnable
        /// is true only for the text "1", an Id that is not an integer becomes -1, and absent
        /// children leave DBNull.
        /// </summary>
        static DataTable readSsnFile(string ssnFile, ErrorLog errLog)
        {
            DataTable dt = new DataTable();
            try
            {
                dt.Columns.Add("Group", typeof(string));
                dt.Columns.Add("Name", typeof(string));
                dt.Columns.Add("Runnable", typeof(bool));
                dt.Columns.Add("DataPath", typeof(string));
                dt.Columns.Add("Setting", typeof(string));
                dt.Columns.Add("OutFile", typeof(string));
                dt.Columns.Add("Id", typeof(int));

                // ******* Start Validation of Try Catch
                System.Xml.XmlReaderSettings settings = new XmlReaderSettings();
                // DTDs are parsed but no resolver is set, so external entities are not loaded;
                // comments, processing instructions and whitespace are skipped.
                settings.DtdProcessing = DtdProcessing.Parse;
                settings.XmlResolver = null;
                settings.IgnoreComments = true;
                settings.IgnoreProcessingInstructions = true;
                settings.IgnoreWhitespace = true; // Parse the schema definition
                settings.Schemas.Add("", CMiscellaneous.getBMDS_HOME() + "SysData\\BMDSSession.xsd");
                // Populate an XDocument from an XmlReader that specifies validation settings.
                XmlReader xReader = XmlReader.Create(ssnFile, settings);
                
                XElement ssnXMLDocument = XElement.Load(xReader);
                var rows = from el in ssnXMLDocument.Descendants("BMDSDataModel") select el;
                int nRow = -1;
                Int32 nCol = 0;
                foreach (XElement row in rows)
                {
                    // The row is added before its children are read, so each element yields a row
                    // even when it has no recognised children.
                    dt.Rows.Add();
                    nRow = nRow + 1;
                        var children = from el in row.Elements() select el;
                    foreach (XElement child in children)
                    {
                        switch (child.Name.ToString())
                        {
                            case "Group":
                                dt.Rows[nRow][0] = child.Value;
                                break;

                            case "Name":
                                dt.Rows[nRow][1] = child.Value;
                                break;

                            case "Runnable":
                                dt.Rows[nRow][2] = (child.Value == "1") ? true : false;
                                break;

                            case "DataPath":
                                dt.Rows[nRow][3] = child.Value;
                                break;

                            case "Setting":
                                dt.Rows[nRow][4] = child.Value;
                                break;

                            case "OutFile":
                                dt.Rows[nRow][5] = child.Value;
                                break;

                            case "Id":
                                if (Int32.TryParse(child.Value, out nCol))
                                {
                                    dt.Rows[nRow][6] = nCol;
                                }
                                else
                                {
                                    dt.Rows[nRow][6] = -1;
                                }
                                break;
                        }
                    }
                }   // foreach (XElement row in rows)
            }
            catch (System.Data.DataException ex)
            {
                // A data error sets nError to 1 and an XML error sets it to 2 after a message box;
                // either way the rows read so far are returned. Other exception types pass to the
                // caller.
                nError = 1;
                errLog.LogMsg(String.Format("Data Exception received:\nMessage=[{0}]\nSource=[{1}]",
                    ex.Message, ex.Source));
            }
            catch (System.Xml.XmlException ex)
            {
                nError = 2;
                MessageBox.Show(ex.Message, ex.Source);
                errLog.LogMsg(
                    String.Format("XML Exception received:\nMessage=[{0}]\nSource=[{1}]",
                    ex.Message,
                    ex.Source));
            }
            return dt;
        }

        /// <summary>
        /// Reads a multi-tumor XML file: the OutFile attribute of the root element goes out through
        /// sOutFile, and each BMDSTumorModel element becomes a row with runCol, datFullCol and
        /// optFullCol. runCol is true for "true" in any letter case and false for anything else.
        /// </summary>
        static DataTable readTumFile(string tumFile, ref string sOutFile, ErrorLog errLog)
        {
            DataTable dt = new DataTable();
            try
            {
                dt.Columns.Add("runCol", typeof(bool));
                dt.Columns.Add("datFullCol", typeof(string));
                dt.Columns.Add("optFullCol", typeof(string));
                dt.Columns.Add("OutFile", typeof(string));

                // ******* Start Validation of Try Catch
                System.Xml.XmlReaderSettings settings = new XmlReaderSettings();
                settings.DtdProcessing = DtdProcessing.Parse;
                settings.XmlResolver = null;
                settings.IgnoreComments = true;
                settings.IgnoreProcessingInstructions = true;
                settings.IgnoreWhitespace = true; // Parse the schema definition
                settings.Schemas.Add("", CMiscellaneous.getBMDS_HOME() + "SysData\\MultiTumor.xsd");
                // Populate an XDocument from an XmlReader that specifies validation settings.
                XmlReader xReader = XmlReader.Create(tumFile, settings);

                XElement tumXMLDocument = XElement.Load(xReader);
                // DescendantsAndSelf starts with the element itself, so this is the root element;
                // its OutFile attribute is read before any rows.
                XElement root = tumXMLDocument.DescendantsAndSelf().FirstOrDefault<XElement>();
                sOutFile = root.Attribute("OutFile").Value;

                var rows = from el in tumXMLDocument.Descendants("BMDSTumorModel") select el;
                
                int nRow = -1;
                foreach (XElement row in rows)
                {
                    // As in readSsnFile, the row is added before its children are read, so an
                    // element with no recognised children still takes a row.
                    dt.Rows.Add();
                    nRow = nRow + 1;
                    var children = from el in row.Elements() select el;
                    foreach (XElement child in children)
                    {
                        switch (child.Name.ToString())
                        {
                            case "runCol":
                                dt.Rows[nRow][0] = (child.Value.ToLower() == "true") ? true : false;
                                break;

                            case "datFullCol":
                                dt.Rows[nRow][1] = child.Value;
                                break;

                            case "optFullCol":
                                dt.Rows[nRow][2] = child.Value;
                                break;
                        }
                    }
                }   // foreach (XElement row in rows)
            }
            catch (System.Data.DataException ex)
            {
                // Error handling matches readSsnFile: 1 for a data error, 2 for an XML error, and
                // the partial table is returned.
                nError = 1;
                errLog.LogMsg(String.Format("Data Exception received:\nMessage=[{0}]\nSource=[{1}]",
                    ex.Message, ex.Source));
            }
            catch (System.Xml.XmlException ex)
            {
                nError = 2;
                MessageBox.Show(ex.Message, ex.Source);
                errLog.LogMsg(
                    String.Format("XML Exception received:\nMessage=[{0}]\nSource=[{1}]",
                    ex.Message,
                    ex.Source));
            }
            return dt;
        }
        #endregion Xml Parsing

    }
}
