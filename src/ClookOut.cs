/*
 * Loads output-variable definitions from SysData/outVars.xml under the BMDS home folder into a
 * caller's dictionary keyed by code name. It also fills a shared static lookup from cleaned
 * description to code. Each Var element becomes a COutVars holding its description, an empty
 * value, its code name, data type and marks. The lookup is filled from the file only when it is
 * empty at the start of initVars, so entries added earlier through addLookUpVar stop any file
 * descriptions from being added.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Windows.Forms;

namespace BMDS20
{
    public static class ClookOut
    {
        public static IDictionary<string, string> adLookUp = new Dictionary<string, string>();
        
        public static bool initVars(ref IDictionary<string, COutVars<string>> adOutVar)
        {
            try
            {
                // This check is made once before loading, so a later call, or one after
                // addLookUpVar, leaves the lookup as it was.
                bool bLookUpVarInit = (adLookUp.Count > 0);
                int nRows = 0;
                XmlDocument theDoc = new XmlDocument();
                // Only XmlException is caught below, so a missing file or a folder error from Load
                // propagates to the caller.
                theDoc.Load(CMiscellaneous.getBMDS_HOME() + "SysData" + Path.DirectorySeparatorChar.ToString() + "outVars.xml");
                XmlNodeList theNodeLtVars;
                XmlNode theNodeVar;
                XmlElement theElemVar;

                XmlElement theRoot = theDoc.DocumentElement;

                theNodeLtVars = theRoot.GetElementsByTagName("Var");
                if ((theNodeLtVars != null) && (theNodeLtVars.Count > 0))
                {
                    nRows = theNodeLtVars.Count;
                    string sDesc;
                    for (int nDx = 0; nDx < nRows; nDx++)
                    {
                        theNodeVar = theNodeLtVars.Item(nDx);
                        if (theNodeVar != null)
                        {
                            theElemVar = (XmlElement)theNodeVar;
                            if (theElemVar != null)
                            {
                                sDesc = theElemVar.GetAttribute("Description");
                                COutVars<string> cVar = new COutVars<string>();
                                // After massageLine, every tilde becomes a space, and a tilde next
                                // to a space is simply dropped; for example, "x~y", "x~ y" and "x
                                // ~y" all become "x y".
                                sDesc = CMiscellaneous.massageLine(sDesc);
                                sDesc = sDesc.Replace("~ ", " ");
                                sDesc = sDesc.Replace(" ~", " ");
                                sDesc = sDesc.Replace("~", " ");
                                cVar.Desc = sDesc;
                                cVar.Value = "";
                                cVar.CodeName = theElemVar.GetAttribute("CodeName");
                                cVar.DataType = theElemVar.GetAttribute("DataType");
                                cVar.Marks = theElemVar.GetAttribute("SMark");
                                // The first definition of a code name wins; a later duplicate in
                                // the file, or a key the caller already holds, is skipped.
                                if (!adOutVar.ContainsKey(cVar.CodeName))
                                    adOutVar.Add(cVar.CodeName, cVar);
                                // A duplicate description within the file keeps the first code
                                // stored for it.
                                if (!bLookUpVarInit && !adLookUp.ContainsKey(sDesc))
                                    //the adLookUp is a lookup dictionary where Key = Variable descriptions and Value = Variable code
                                    adLookUp.Add(sDesc, cVar.CodeName);
                            }
                        }
                    }
                }
                else
                    return false;
            }
            catch (XmlException e)
            {
                MessageBox.Show(e.Message, e.Source, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            // Success needs both dictionaries to be non-empty; with no Var elements the method has
            // already returned false.
            if (adOutVar.Count > 0)
                return (adLookUp.Count > 0);
            else
                return false;
        }
        /// <summary>
        /// Keeps an existing description's code; a second description-to-code pair with the same
        /// description is ignored.
        /// </summary>
        public static void addLookUpVar(string sDesc, string sCode)
        {
            if (!adLookUp.ContainsKey(sDesc))
                adLookUp.Add(sDesc, sCode);
        }
        public static string getLookUpCode(string sDesc)
        {
            // An unknown description gives an empty string rather than an exception.
            if (adLookUp.ContainsKey(sDesc))
                return adLookUp[sDesc];
            else
                return "";
        }
    }
}
