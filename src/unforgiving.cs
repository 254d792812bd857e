/*
 * Handles an unexpected thread exception by telling the user. It then appends a timestamped entry
 * with the failing method, stack trace and message to problem.log in the BMDS home directory, and
 * sets CMiscellaneous.nError to 1.
 */
using System;
using System.IO;
namespace BMDS20
{
    class Unforgiving
    {
        /// <summary>
        /// The signature matches ThreadExceptionEventHandler, so this method can be attached to
        /// Application.ThreadException.
        /// </summary>
        public static void unexpectedExceptionMethod(Object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            System.Windows.Forms.MessageBox.Show("Unexpected problem encountered.\n\n"
            + "Please send the problem log (problem.log) file to the administrator of BMDS.", "Problem Encountered");

            //Logging the error:

            using (StreamWriter w = File.AppendText(CMiscellaneous.getBMDS_HOME() + "problem.log"))
            {
                w.Write("\r\nLog Entry : ");
                w.WriteLine("{0} {1}", System.DateTime.Now.ToLongTimeString(),
                    System.DateTime.Now.ToLongDateString());
                w.WriteLine("Source: {0}", e.Exception.TargetSite);
                w.WriteLine("Trace: {0}", e.Exception.StackTrace);
                w.WriteLine("Message: {0}", e.Exception.Message);
                w.WriteLine("-----------------------------------------------");
                w.Flush();
                w.Close();
            }
            CMiscellaneous.nError = 1;
        }
    }

}
