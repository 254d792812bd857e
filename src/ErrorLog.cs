using System;
using System.IO;

namespace BMDS20
{
    /// <summary>
    /// ErrorLog
    /// </summary>
	public class ErrorLog
	{
        /// <summary>
        /// StringWriter
        /// </summary>
        private StringWriter sw;

        /// <summary>
        /// flag used to determine if this is a new run
        /// </summary>
		private bool bNewRun;

        public ErrorLog()
		{
            sw = null;
			bNewRun = true;
		}

        public void LogMsg(string str)
        {
            //build path
            string strPath = CMiscellaneous.getBMDS_HOME();
            // The file name is appended without a separator, so the home path must already end
            // with one.
            strPath += "problem.log";
            //write to file
            using (StreamWriter m_sr = File.AppendText(strPath))
            {
				// The header is written once per ErrorLog instance, so each new instance adds
				// another header to the same file.
				if(bNewRun)
				{
					bNewRun = false;
					m_sr.Write("\r\nError Log Entry: ");
					m_sr.WriteLine ("{0} {1}", DateTime.Now.ToLongDateString(),
							DateTime.Now.ToLongTimeString());
				}
				m_sr.WriteLine(str);
				m_sr.WriteLine("-----------------------------------------------");
				m_sr.Flush();
				m_sr.Close();
			}
        } //end method LogMsg
	} //end class ErrorLog
}
