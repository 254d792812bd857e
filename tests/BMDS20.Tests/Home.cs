using System;
using System.IO;
using System.Reflection;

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

        /// <summary>
        /// A new, empty folder for a test's files, in the user's folder: CBMDSModel's finalizer
        /// deletes a run's files whose path contains "tmp", as a clone under /tmp would.
        /// </summary>
        public static string Folder(string sName)
        {
            string sDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "BMDS20Tests", sName);
            if (Directory.Exists(sDir)) Directory.Delete(sDir, true);
            Directory.CreateDirectory(sDir);
            return sDir;
        }
    }
}
