using System;
using System.IO;
using System.Reflection;
using System.Xml;

namespace BMDS20.Tests
{
    /// <summary>
    /// The program's home folder in a test run. xunit's test domain has no separator at the end of
    /// its base folder, which CMiscellaneous.getBMDS_HOME expects (the program's own domain has
    /// one); Mono keeps the domain's setup in SetupInformationNoCopy. Test classes derive from
    /// it, so that this runs before any of their tests.
    /// </summary>
    public abstract class Home
    {
        static Home()
        {
            PropertyInfo pi = typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.NonPublic | BindingFlags.Instance);
            AppDomainSetup setup = pi == null ? null : (AppDomainSetup)pi.GetValue(AppDomain.CurrentDomain);
            if (setup != null && !setup.ApplicationBase.EndsWith("/"))
            { setup.ApplicationBase += "/"; }
        }

        /// <summary>A new, empty folder for a test's files, in the user's folder.</summary>
        public static string Folder(string sName)
        {
            string sDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "BMDS20Tests", sName);
            if (Directory.Exists(sDir)) Directory.Delete(sDir, true);
            Directory.CreateDirectory(sDir);
            return sDir;
        }

        /// <summary>Writes a .dax file: the column names, then each row's values, space-separated.</summary>
        public static string WriteDax(string sPath, string sColumns, params string[] aRows)
        {
            string[] aNames = sColumns.Split(' ');
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("BMDSdata");
            doc.AppendChild(root);
            foreach (string sRow in aRows)
            {
                XmlElement row = doc.CreateElement("Datarows");
                string[] aValues = sRow.Split(' ');
                for (int c = 0; c < aNames.Length; c++)
                    row.AppendChild(doc.CreateElement(aNames[c])).InnerText = aValues[c];
                root.AppendChild(row);
            }
            doc.Save(sPath);
            return sPath;
        }

        /// <summary>Writes an option file from SysData\Setting.xml with the given "CODE=value" options set.</summary>
        public static string WriteOpt(string sPath, params string[] aOptions)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(CMiscellaneous.getBMDS_HOME(), "SysData", "Setting.xml"));
            foreach (string sOption in aOptions)
            {
                string[] aPair = sOption.Split('=');
                doc.SelectSingleNode("//" + aPair[0]).InnerText = aPair[1];
            }
            doc.Save(sPath);
            return sPath;
        }
    }
}
