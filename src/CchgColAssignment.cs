using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace BMDS20
{
    /// <summary>
    /// Writes changed column assignments or option values into the other option files of a
    /// session. Each option file holds one element per option code, as CBMDSModel.SaveSetFile
    /// writes it.
    /// </summary>
    public class CchgColAssignment
    {
        private CcolAssignment changes;
        private List<CsessionItem> items;
        private CsessionItem current;

        public CchgColAssignment(CcolAssignment modified, List<CsessionItem> sessionItems, CsessionItem current)
        {
            changes = modified;
            items = sessionItems;
            this.current = current;
        }

        /// <summary>
        /// Sets each changed code in every option file of the session except the current one; a file
        /// shared by several rows is written once, and codes a file lacks are left out.
        /// </summary>
        /// <returns>the option files that could not be updated; empty when all were</returns>
        public List<string> implementChanges2OptionFiles()
        {
            List<string> badFiles = new List<string>();
            List<string> done = new List<string>();
            if (current != null && !string.IsNullOrEmpty(current.Optionfile))
                done.Add(Path.GetFullPath(current.Optionfile).ToLower());
            foreach (CsessionItem item in items)
            {
                if (string.IsNullOrEmpty(item.Optionfile) || done.Contains(Path.GetFullPath(item.Optionfile).ToLower()))
                    continue;
                done.Add(Path.GetFullPath(item.Optionfile).ToLower());
                try
                {
                    XmlDocument xDoc = new XmlDocument();
                    xDoc.PreserveWhitespace = true;
                    xDoc.Load(item.Optionfile);
                    foreach (string sKey in changes.getKeys())
                    {
                        XmlNode node = xDoc.SelectSingleNode("//" + sKey);
                        if (node != null)
                            node.InnerText = changes.getColAss(sKey);
                    }
                    xDoc.Save(item.Optionfile);
                }
                catch (Exception)
                {
                    badFiles.Add(item.Optionfile);
                }
            }
            return badFiles;
        }
    }
}
