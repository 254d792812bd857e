using System;
using System.Diagnostics;

namespace BMDS20
{
    /// <summary>
    /// Runs a command line in the system's command shell.
    /// </summary>
    public class ExecuteCommand
    {
        /// <summary>
        /// Starts the command without waiting for it; returns the exception, or null.
        /// </summary>
        public Exception ExecuteCommandAsync(string sCommand)
        {
            try
            {
                bool bWindows = Environment.OSVersion.Platform == PlatformID.Win32NT;
                ProcessStartInfo startInfo = bWindows
                    ? new ProcessStartInfo("cmd", "/c " + sCommand)
                    : new ProcessStartInfo("/bin/sh", "-c \"" + sCommand.Replace("\"", "\\\"") + "\"");
                startInfo.UseShellExecute = false;
                startInfo.CreateNoWindow = true;
                startInfo.RedirectStandardError = true;
                Process.Start(startInfo);
            }
            catch (Exception ex)
            {
                return ex;
            }
            return null;
        }
    }
}
