/*
 * Chooses between a console run and the windowed application. With any command-line argument, only
 * args[0] goes to CMiscellaneous.doConsoleRun and its result becomes the exit code; with none,
 * mainForm runs until closed and the exit code stays 0.
 */
using System;

namespace BMDS20
{
    static class Program
    {
        /// <summary>
        /// Standard main() routine
        /// </summary>
        /// <param name="args">the arguements from the command line</param>
        /// <returns>exit code</returns>
        [STAThread]
        static int Main(string[] args)
        {
            // Registered before the branch, so it is in place in both modes.
            System.Windows.Forms.Application.ThreadException 
                += new System.Threading.ThreadExceptionEventHandler(Unforgiving.unexpectedExceptionMethod);
            int nRetCode = 0;         
            if (args.Length > 0)
            {
                nRetCode = CMiscellaneous.doConsoleRun(args[0]);
            }
            else
            {
                System.Windows.Forms.Application.EnableVisualStyles();
                // This must run before any window is created, so it stays ahead of constructing
                // mainForm.
                System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
                System.Windows.Forms.Application.Run(new mainForm());
            }

            return nRetCode;
        }
    }
}
