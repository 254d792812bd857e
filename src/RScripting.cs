/*
 * Runs an R script in a hidden child process through Rscript.exe, found from the R install path in
 * the local machine registry. The constructor builds the start info once: the program path, a
 * working directory under the BMDS home Data folder, and the script argument from a
 * toxicodiffusion model's SRscript when a model is given. executeScript checks those values and
 * lets a toxicodiffusion model prepare and report errors first. Then it starts R, drains its
 * output and waits for it to finish. A failure returns false with its message in StdError.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace BMDS20
{
    public class RScripting
    {
        /// <summary>
        /// Both flags are copied into startInfo only in InitClass, so changing BUseShellExecute
        /// after construction does not change how the process starts.
        /// </summary>
        private bool bUseShellExecute = false;
        private CBMDSModel bmdsModel = null;
        private ProcessStartInfo startInfo = new ProcessStartInfo();
        private Process rProc = new Process();
        private string stdError = "";
        private string exeFilename = "";
        private string workDir = "";
        private string args = "";
        private bool bRedirectStdOutput = true;

        public RScripting(CBMDSModel bModel)
        {
            if (bModel != null)
                bmdsModel = bModel;
            
            InitClass();
        }

        public RScripting()
        {
            InitClass();
        }

        public string StdError
        {
            get { return stdError; }
            set { stdError = value; }
        }

        public bool BUseShellExecute1
        {
            get { return bUseShellExecute; }
            set { bUseShellExecute = value; }
        }

        public bool BUseShellExecute
        {
            get { return bUseShellExecute; }
            set { bUseShellExecute = value; }
        }

        public string ExeFilename
        {
            get { return exeFilename; }
            set { exeFilename = value; }
        }

        public string WorkDir
        {
            get { return workDir; }
            set { workDir = value; }
        }

        public string Args
        {
            get { return args; }
            set { args = value; }
        }

        private void InitClass()
        {
            // StdError reads null until executeScript sets a message.
            stdError = null;

            getRScriptExePath();
            startInfo.FileName = exeFilename;
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            startInfo.WorkingDirectory = CMiscellaneous.convBS2Slash(CMiscellaneous.getBMDS_HOME() + "Data", new Char[] { '\\' });

            if (bmdsModel != null)
            {
                // A model of any other type throws InvalidCastException here. With no model the
                // arguments stay empty and executeScript fails at its first check.
                startInfo.Arguments = ((CToxicoDiffusion)bmdsModel).SRscript;
            }
            else
            {
                startInfo.Arguments = "";
            }
            startInfo.UseShellExecute = bUseShellExecute;
            // Redirecting output needs UseShellExecute to be false, which holds with the default
            // flag; Process.Start throws if both are true.
            startInfo.RedirectStandardOutput = bRedirectStdOutput;
            startInfo.CreateNoWindow = true;
        }

        private string getRScriptExePath()
        {
            Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\R-core\R");
            // A missing key or value becomes an empty string through Convert.ToString, so
            // exeFilename has no install folder before /bin/Rscript.exe and executeScript stops at
            // its File.Exists check.
            string sInstallPath = Convert.ToString(rKey != null ? rKey.GetValue("InstallPath") : null);
            sInstallPath = CMiscellaneous.convBS2Slash(sInstallPath, new Char[] { '\\' });
            exeFilename = sInstallPath + "/bin/Rscript.exe";
            return sInstallPath;
        }

        public bool executeScript()
        {
            bool bRetVal = true;

            // Checks run in order. The first failure, or an error the toxicodiffusion model logs,
            // sets stdError and returns false without starting R.
            if (startInfo.Arguments.Equals(""))
            {
                stdError = "R Script argument is empty";                
                return false;
            }
            else if (startInfo.FileName.Equals(""))
            {
                stdError = "Start Information for executable file is empty";                
                return false;
            }
            else if (!File.Exists(exeFilename))
            {
                stdError = "Problem encountered connecting to R.\nPlease make sure you have correctly installed the latest version of R.";                
                return false;
            }
            else if (bmdsModel != null)
            {
                // The name match ignores case. DoDFile runs before executeModel, and any text
                // executeModel writes to eMsg counts as a failure, so R is not started.
                if (bmdsModel.ModelName.ToLower().Contains("toxicodiffusion"))
                {
                    ErrorLogStringWriter eMsg = new ErrorLogStringWriter();
                    ((CToxicoDiffusion)bmdsModel).DoDFile();
                    ((CToxicoDiffusion)bmdsModel).executeModel(ref eMsg);
                    stdError = eMsg.StrWriter.ToString();
                    if (!string.IsNullOrEmpty(stdError))
                        return false;
                }
            }

            rProc.StartInfo = startInfo;
            rProc.Start();
            if (startInfo.RedirectStandardOutput)
                rProc.StandardOutput.ReadToEnd();
            rProc.WaitForExit();

            if (!string.IsNullOrEmpty(stdError)) 
            {
                bRetVal = false;
            }

            return bRetVal;
        }
    }
}
