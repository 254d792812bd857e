/*
 * Loads and saves export selections, and a caption-to-text lookup, from XML files under the
 * SysData folder of the BMDS home directory. initVars must run first: it fills sumLkUpSelections
 * from the Exports elements of the group file and arrNameLookUp from ArrayNames.xml. getLocRow and
 * SheetName then read those maps, and saveSelections writes each Selected flag back into the group
 * file as "1" or "0". A missing file or an XML parse error is shown in a message box and reported
 * as false.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.IO; // for StringReader class
using System.Xml;
using System.Xml.XPath;
using System.Windows.Forms;

namespace BMDS20
{
    /// <summary>
    /// This class CSumryLookUp contains information for Summary Look Up (SumryLkUpNames.xml and Release.xml). 
    /// </summary>
    public class CSumryLookUp
    {
        /// <summary>
        /// This method will load selections for Anova and Summary output.
        /// </summary>
        /// <returns></returns>
        public bool initVars(string sGroup)
        {
            try
            {
                // The path is built by plain concatenation, so getBMDS_HOME must end with a
                // separator; for example, sGroup "Summary" gives the home path followed by
                // SysData\Summary.xml.
                string sFile = CMiscellaneous.getBMDS_HOME() + "SysData\\" + sGroup +".xml";
                if (!File.Exists(sFile))
                {
                    MessageBox.Show("Missing " + sFile + ", aborting...", "Error Reading File", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                XmlDocument doc = new XmlDocument();
                doc.Load(sFile);

                // "//Exports" matches every Exports element anywhere in the document, and each
                // child node under it becomes one entry keyed by its node name.
                foreach (XmlNode node in doc.DocumentElement.SelectNodes("//Exports"))
                {
                    if (node.HasChildNodes)
                    {
                        for (int nLoop = 0; nLoop < node.ChildNodes.Count; nLoop++)
                        {
                            XmlNode nodeOpt = node.ChildNodes.Item(nLoop);
                            locateRow rowItem = new locateRow();
                            rowItem.Description = "";
                            // Any inner XML containing the character 1 counts as selected, so "1"
                            // and "10" both select, while "0" or an empty element does not.
                            rowItem.Selected = (nodeOpt.InnerXml.Contains("1"));
                            // A repeated element name, or a second call to initVars on the same
                            // instance, makes Add throw ArgumentException, which propagates
                            // because only XmlException is caught.
                            this.sumLkUpSelections.Add(nodeOpt.Name, rowItem);
                        }
                    }
                }

                //Lets create a lookup for Arraynames.xml
                sFile = CMiscellaneous.getBMDS_HOME() + "SysData\\ArrayNames.xml";
                if (!File.Exists(sFile))
                {
                    MessageBox.Show("Missing " + sFile + ", aborting...", "Error Reading File", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                StringBuilder sb = new StringBuilder();
                StringBuilder sbW = new StringBuilder();
  
                doc = new XmlDocument();
                doc.Load(sFile);
                XPathNavigator rootNav = doc.CreateNavigator();
                XPathNodeIterator i = rootNav.Select("/Arrays/Array");
                // i.Count is read before iteration starts, and each pass calls MoveNext once to
                // step to the next Array element.
                for (int nLoop = 0; nLoop < i.Count; nLoop++)
                {
                    XPathNavigator nav;
                    
                    i.MoveNext();
                    nav = i.Current;
                    sb.Remove(0, sb.Length);
                    sb.Append(nav.GetAttribute("Description",""));

                    // GetAttribute returns an empty string when Description is absent, so such
                    // Array elements are left out of the lookup.
                    if (!String.IsNullOrEmpty(sb.ToString()))
                    {
                        sbW.Remove(0, sbW.Length);
                        sbW.Append(CMiscellaneous.massageLine(sb.ToString()));
                        // The key is the massaged description with tildes turned into spaces, the
                        // same transformation SheetName applies to its argument so lookups match;
                        // the value is the element's text content.
                        arrNameLookUp.Add(sbW.ToString().Replace("~", " "), nav.Value);
                    }
                }

             
            }
            catch (XmlException error)
            {
                System.Windows.Forms.MessageBox.Show(error.Message, error.Source, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return false;
            }
            // Success only requires at least one Exports child to have been loaded; an empty
            // ArrayNames lookup does not make this false.
            return (this.sumLkUpSelections.Count > 0);
        }
        /// <summary>
        /// This method will return rowlocate information for the given codename
        /// </summary>
        /// <param name="sCodeName"></param>
        /// <returns></returns>
        public locateRow getLocRow(string sCodeName)
        {
            // Unknown code names give null, so callers must check the result before using the row.
            if (this.sumLkUpSelections.ContainsKey(sCodeName))
            {
                return this.sumLkUpSelections[sCodeName];
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// This method will save selections for Anova and Summary output.
        /// </summary>
        /// <returns></returns>
        public bool saveSelections(string sGroup)
        {
            try
            {
                string sFile = CMiscellaneous.getBMDS_HOME() + "SysData\\" + sGroup + ".xml";
                if (!File.Exists(sFile))
                {
                    MessageBox.Show("Missing " + sFile + ", aborting...", "Error Saving File", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

                XmlDocument doc = new XmlDocument();
                doc.Load(sFile);

                XPathNavigator rootNav = doc.CreateNavigator();

                foreach (string key in this.sumLkUpSelections.Keys)
                {
                    XPathNavigator temp = null;
                    // Each key is located with a "//" XPath, so only the first matching element
                    // anywhere in the file is updated, and keys absent from the file are skipped.
                    temp = rootNav.SelectSingleNode("//" + key);
                    if (temp != null)
                    {
                        temp.SetValue(this.sumLkUpSelections[key].Selected ? "1" : "0");
                    }
                }
                doc.PreserveWhitespace = true;
                // The writer overwrites the same file that was just loaded; a null encoding makes
                // it write UTF-8 with no encoding declaration.
                XmlTextWriter xmlWriter = new XmlTextWriter(sFile, null);
                xmlWriter.Formatting = Formatting.Indented;
                xmlWriter.Indentation = 1;
                xmlWriter.IndentChar = '\t';
                doc.Save(xmlWriter);
                xmlWriter.Close();
            }
            catch (XmlException error)
            {
                System.Windows.Forms.MessageBox.Show(error.Message, error.Source, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return false;
            }
            return true;
        }
        /// <summary>
        /// This method will return the array lookup count
        /// </summary>
        /// <returns></returns>
        public int NArrayLookUpCount()
        {
            return this.arrNameLookUp.Count;
        }

        /// <summary>
        /// Maps each normalized Description from ArrayNames.xml to the text content of its Array
        /// element; filled only by initVars.
        /// </summary>
        Dictionary<string, string> arrNameLookUp = new Dictionary<string, string>();

        /// <summary>
        /// Returns the sheet name from Description in ArrayNames.xml
        /// </summary>
        /// <param name="sCaption"></param>
        /// <returns>returns Sheetname from Codename</returns>
        public string SheetName(string sCaption)
        {
            // Applies the same massageLine and tilde replacement that initVars used for keys, so
            // the caption matches the stored form; unknown captions give an empty string.
            if (this.arrNameLookUp.ContainsKey(CMiscellaneous.massageLine(sCaption).Replace("~", " ")))
            {
                return this.arrNameLookUp[CMiscellaneous.massageLine(sCaption).Replace("~", " ")];
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Keyed by the node names found under Exports in the group file; filled only by initVars
        /// and written back by saveSelections.
        /// </summary>
        Dictionary<string, locateRow> sumLkUpSelections = new Dictionary<string, locateRow>();
    }
}
