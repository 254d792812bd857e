using System;
using System.IO;
using System.Reflection;

namespace BMDS20.Tests
{
    /// <summary>
    /// The program's home folder in a test run. xunit's test domain has no separator at the end of
    /// its base folder, which CMiscellaneous.getBMDS_HOME expects (the program's own domain has
    /// one); Mono keeps the domain's setup in SetupInformationNoCopy.
    /// </summary>
    public static class Home
    {
        static Home()
        {
            PropertyInfo pi = typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.NonPublic | BindingFlags.Instance);
            AppDomainSetup setup = pi == null ? null : (AppDomainSetup)pi.GetValue(AppDomain.CurrentDomain);
            if (setup != null && !setup.ApplicationBase.EndsWith("/"))
            { setup.ApplicationBase += "/"; }
        }

        /// <summary>A new, empty folder under the home's Data folder.</summary>
        public static string Folder(string sName)
        {
            string sDir = Path.Combine(CMiscellaneous.getBMDS_HOME(), "Data", sName);
            if (Directory.Exists(sDir)) Directory.Delete(sDir, true);
            Directory.CreateDirectory(sDir);
            return sDir;
        }
    }
}
