using System;
using System.IO;

namespace BMDS20
{
	public class ErrorLogStringWriter
	{
		/// <summary>
		/// String writer that is used to store the error log contents.
		/// </summary>
		private StringWriter sw;

		/// <summary>
		/// Variable whose interger value represents the Dosefile Row that was last processed
		/// </summary>
		private int nProcessCount;

		/// <summary>
		/// Flag used to determines if date time information should be logged.
		/// </summary>
		private bool bLogDatedTimed;

        /// <summary>
        /// -1 means no row is set, so messages are written without a row prefix and no dated header
        /// is added.
        /// </summary>
        public ErrorLogStringWriter()
        {
            sw = new StringWriter();
            bLogDatedTimed = false;
			nProcessCount = -1;
        }

        /// <summary>
        /// nProcessCount stays 0 here, not -1, so the first message gets the dated header and a
        /// "Row 0" prefix.
        /// </summary>
        public ErrorLogStringWriter(StringWriter sWriter)
        {
			sw = sWriter;
        }

		/// <summary>
		/// Propert used to get and set the string writer associated with the
		/// error log.
		/// </summary>
		public StringWriter StrWriter
		{
			get
			{
				return sw;
			}

			set
			{
				sw = value;
			}
		}

		/// <summary>
		/// Property used to get and set the integer value of the Dosefile Row
		/// that was last processed.
		/// </summary>
		public int ProcessCount
		{
			get
			{
				return nProcessCount;
			}

			set
			{
				nProcessCount = value;
			}
		}

		/// <summary>
		/// This method writes a date time stamp followed by string str to the error log.
		/// </summary>
		public void WriteString(string str)
		{
			// The header is written at most once between clears, and only after a row has been
			// set.
			if(bLogDatedTimed == false && ProcessCount != -1)
			{
				bLogDatedTimed = true;
				sw.Write("\r\nError Log Entry: ");
				sw.WriteLine("{0} {1}", DateTime.Now.ToLongTimeString(), DateTime.Now.ToLongDateString());
			}

			if(ProcessCount == -1)
				sw.WriteLine(str);
			else
				sw.WriteLine("\nRow {0}: {1}", ProcessCount, str);

		}

		/// <summary>
		/// This method used to clear the string writer buffer and close the error
		/// log string writer.
		/// </summary>
		public void clearFields()
		{
			// Any caller still holding the old StrWriter is left with a closed writer. The reset
			// to -1 holds back the next header until a row is set.
			sw.Flush();
			sw.Close();
			sw = new StringWriter();
			bLogDatedTimed = false;
			this.nProcessCount = -1;
		}
	}
}
