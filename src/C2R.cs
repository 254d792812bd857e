/*
 * Writes nested R data (info lists, named vectors, matrices, data frames and sub-lists) as text
 * that R's dget can read back, all inside one top-level named list. Callers must call open_r_file
 * first, then a sequence of open, write and close calls, and close_r_file last; every writer
 * shares the single StreamWriter. The field level is the depth of the list being filled, and
 * reg_rnames records each component name in names[level, ...], with nnames[level] holding the
 * index of the last name at that depth. Closers write those names as the .Names attribute, and a
 * count above zero tells each writer to put a comma before its component. Errors are shown in
 * message boxes instead of being thrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Globalization;

namespace BMDS20
{
    /// <summary>
    /// One instance writes one file at a time, because open_r_file replaces sw and resets the name
    /// table.
    /// </summary>
    class C2R
    {
        #region Private data members

        // objects
        private StreamWriter sw;

        // arrays (sloppy use of native Visual Studio array instead of List)
        private int[] nnames;

        // fields
        private int dflen;          // data frame length to check row count
        /// <summary>
        /// Level 0 is the outer list opened by open_r_file; each opener raises level by one and
        /// each closer lowers it.
        /// </summary>
        private int level;          // current level of data frame
        /// <summary>
        /// Depth of the last registered name; reg_rnames compares it with level to tell a new
        /// deeper list from a return to a parent list.
        /// </summary>
        private int prevlevel;      // previous level of data frame
        /// <summary>
        /// Upper bound on depth; reg_rnames rejects any level at or above it.
        /// </summary>
        private int maxlevel;       // maximum number of level in tree
        private int maxcomp;        // maximum number of components at each lavel
        /// <summary>
        /// Used both as the number of decimal places when rounding info items and as the precision
        /// of the "e" format for %f values; with the default 9, float_fmt becomes "e9", so 1234.5
        /// is written as 1.234500000e+003.
        /// </summary>
        private int ndigits;        // significant digits

        // strings
        /// <summary>
        /// name of the final .R output file
        /// </summary>
        private string sdgetName;

        /// <summary>
        /// string to represent NA in .R files
        /// </summary>
        private string nachar = "NA";

        /// <summary>
        /// version number of the application
        /// </summary>
        private string version = "1.02";

        /// <summary>
        /// format string for floating point output
        /// </summary>
        private string float_fmt = "e";

        // multi-dimensional arrays
        private string [,] names;                   // names of objects

        #endregion

        // Default constructor
        public C2R()
        {
            dflen = 0;
            level = 0;
            prevlevel = 0;

            // Default size of the name table; open_r_file can enlarge it but never shrinks it.
            maxlevel = 128;
            maxcomp = 128;
            ndigits = 9;

            names = new string[maxlevel, maxcomp];
            nnames = new int[maxlevel];
        }

        /// <summary>
        /// Writes an R-style comment line
        /// </summary>
        /// <param name="text"></param>
        public void wrt_r_comment(string text)
        {
            // The "###" prefix makes each header line an R comment, which dget ignores.
            sw.WriteLine("### {0}", text);
        }




        /// <summary>
        /// Opens the R file
        /// </summary>
        /// <param name="fname"></param>
        /// <param name="max_comp"></param>
        /// <param name="max_level"></param>
        /// <param name="ndec"></param>
        /// <returns></returns>
        public int open_r_file(string fname, int max_comp, int max_level, int ndec)
        {
            int i, j;
            int error = 0;

            // With prevlevel at -1, the first name registered at level 0 counts as entering a new
            // depth, so nnames[0] is reset by reg_rnames.
            level = 0;
            prevlevel = -1;

            sdgetName = fname;

            // Zero or negative arguments keep the current values, which come from the constructor
            // or from an earlier call.
            if (ndec > 0)
                ndigits = ndec;
            if (max_comp > 0)
                maxcomp = max_comp;
            if (max_level > 0)
                maxlevel = max_level;

            // Each dimension becomes the larger of the requested and current sizes, so a table
            // enlarged by an earlier call stays that size; nnames is reallocated to match the row
            // count.
            if (maxlevel > names.GetLength(0) || maxcomp > names.GetLength(1))
            {
                names = new string[Math.Max(maxlevel, names.GetLength(0)), Math.Max(maxcomp, names.GetLength(1))];
                nnames = new int[names.GetLength(0)];
            }

            if (ndigits > 0)
                float_fmt = string.Format("e{0}", ndigits);

            // Sets every count to -1, meaning no component yet; reg_rnames increments before
            // storing, so the first name goes to index 0.
            for (i = 0; i < maxlevel; i++)
                for (j = 0; j < maxcomp; j++)
                    names[i, j] = "";

            for (i = 0; i < maxlevel; i++)
                nnames[i] = -1;

            // ASCII encoding replaces characters outside ASCII in names and strings with '?'.
            try
            {
                // Open the file for writing
                sw = new StreamWriter(fname, false, Encoding.ASCII);

                wrt_r_comment(string.Format("This file written with C2R version {0} ", version));
                wrt_r_comment("Read this file into R or S with ");
                wrt_r_comment(string.Format("x=dget(\"{0}\")", fname));
                wrt_r_comment("C2R originated by c2r.author@mail.example.");
                wrt_r_comment("Converted/modified to C# by c2r.porter@mail.example.");

                sw.WriteLine("");
                // Begins the outer structure(list( whose arguments and .Names are completed by the
                // later calls and close_r_file.
                sw.WriteLine("structure(list(");
                sw.WriteLine("");
            }

            catch (UnauthorizedAccessException uaEx)
            {
                MessageBox.Show(uaEx.Message, "Unauthorized Access Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                error = -1;
            }
            catch (NotSupportedException nsEx)
            {
                MessageBox.Show(nsEx.Message, "Path Invalid Format Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                error = -2;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                error = -3;
            }
            finally
            {
                // On failure the writer is closed if one was created, so the file handle is
                // released.
                if (error != 0)
                    if (sw != null)
                        sw.Close();
            }

            return error;
        }


        /// <summary>
        /// keeps a "stack" of the names of components and does some basic error checking to make
        /// sure they are the right order
        /// </summary>
        /// <param name="newname"></param>
        private void reg_rnames(string newname)
        {
            try
            {
                // Depth checks come first, so an out-of-range level is reported before any array
                // is indexed.
                if (level >= maxlevel)
                {
                    throw new Exception(string.Format("Error: Too many level in REG_RNAMES.  Level={0}\n", level));
                }

                if (level < 0)
                {
                    throw new Exception("Error:  Level can't be zero in REG_RNAMES.\n");
                }

                // Same level means another sibling; one level deeper means a new list whose count
                // is reset; a shallower level keeps that level's existing count so the parent list
                // continues numbering after its open child. Example: a list registered at level 0
                // gets index 0, and its first item at level 1 resets nnames[1] to -1 and then
                // stores at index 0.
                if (level != prevlevel)
                {
                    // This means we are moving back up in level

                    if (level < prevlevel)
                        prevlevel = level;

                    // next deeper level
                    else if (level == prevlevel + 1)
                    {
                        nnames[level] = -1;
                        prevlevel = level;
                    }
                    else
                    {
                        // Levels in this message are shown one-based.
                        throw new Exception(string.Format("Note: level change unexpected in REG_RNAMES.  Current level= {0}, and previous level = {1}\n", level + 1, prevlevel + 1));
                    }
                }
                // Increment before storing, so nnames[level] is the index of the newest name
                // rather than the count.
                nnames[level]++;
                names[level, nnames[level]] = newname;
            }
            catch (Exception ex)
            {
                // The message is shown and the caller continues; when an exception occurs before
                // the store, that name is not recorded.
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }



        /// <summary>
        /// Opens a structure with the name 'info'
        /// </summary>
        public void open_r_info_list(string newname)
        {
            // The name is registered at the parent level, so it appears in the parent's .Names.
            reg_rnames(newname);

            if (nnames[level] > 0)
                sw.Write(",");

            // The element is always written as info=, whatever newname holds.
            sw.WriteLine("info=structure(list");
            // Items from here on are registered inside the info list.
            level++;

            // Grab time/date stamp and print

            DateTime dt = DateTime.Now;

            // Date is the first name at the new level, and the "(" written with it opens the
            // list's argument list that close_r_info_list ends.
            reg_rnames("Date");
            // Hour, minute and second are written without zero padding, so 9:05:03 appears as
            // 9:5:3.
            sw.WriteLine("(date=\"{0}, {1} at {2}:{3}:{4}\"",
                dt.DayOfWeek, dt.ToString("dd MMM yyyy"), dt.Hour, dt.Minute, dt.Second);
        }




        /// <summary>
        /// Writes one name=value item inside an open info list; sType chooses quoting: String and
        /// Boolean values are quoted, with an empty value written as "na"; Int is parsed as an
        /// integer; any other non-null type is parsed as a double.
        /// </summary>
        public void wrt_r_info_item(string newname, string value, string sType)
        {
            reg_rnames(newname);

            if (nnames[level] > 0)
                sw.Write(",");

            // A null type is written as a quoted string and does not reach the branches below.
            if (sType == null)
                sw.WriteLine("{0}=\"{1}\"", newname, value);

            else if (sType == "String" || sType == "Boolean")
                sw.WriteLine("{0}=\"{1}\"", newname, string.IsNullOrEmpty(value) ? "na" : value);

            else if (sType == "Int")
            {
                int retval;

                if (int.TryParse(value, out retval))
                    sw.WriteLine("{0}={1}", newname, retval);
                else
                    sw.WriteLine("{0}={1}", newname, nachar);
            }
            else
            {
                double retval;
                // A value that does not parse is written as NA, keeping the element list and
                // .Names in step.
                if (double.TryParse(value, out retval))
                {
                    // Rounds to ndigits decimal places and uses the invariant culture so the
                    // decimal mark is a period; with 9 digits, 3.14159265358979 becomes
                    // 3.141592654.
                    retval = Math.Round(retval, ndigits);
                    sw.WriteLine("{0}={1}", newname, retval.ToString(CultureInfo.InvariantCulture));
                }
                else
                    sw.WriteLine("{0}={1}", newname, nachar);
            }
        }




        /// <summary>
        /// Writes the last item of the info list and closes it with its component names
        /// </summary>
        public void close_r_info_list(string newname, string value, string sType)
        {
            // Unlike wrt_r_info_item, a Boolean value is written unquoted and an empty String
            // stays empty.
            reg_rnames(newname);

            if (nnames[level] > 0)
                sw.Write(",");

            if (sType == null)
                sw.WriteLine("{0}=\"{1}\"", newname, value);

            else if (sType == "String")
                sw.WriteLine("{0}=\"{1}\"", newname, value);

            else if (sType == "Boolean")
                sw.WriteLine("{0}={1}", newname, value);
            
            else if (sType == "Int")
            {
                int retval;

                if (int.TryParse(value, out retval))
                    sw.WriteLine("{0}={1}", newname, retval);
                else
                    sw.WriteLine("{0}={1}", newname, nachar);
            }
            else
            {
                double retval;

                if (double.TryParse(value, out retval))
                {
                    retval = Math.Round(retval, ndigits);
                    sw.WriteLine("{0}={1}", newname, retval.ToString(CultureInfo.InvariantCulture));
                }
                else
                    sw.WriteLine("{0}={1}", newname, nachar);
            }

            // Ends the argument list begun by "(date=" and starts the .Names attribute.
            sw.WriteLine("),");

            sw.Write(".Names = c(");

            int i;
            // Names 0 to nnames-1 are each followed by a comma, and the loop leaves i at the last
            // index, whose name closes c( and structure(; Date plus two items gives
            // "Date","a","b".
            for (i = 0; i < nnames[level]; i++)
                sw.Write("\"{0}\",", names[level, i]);
            sw.Write("\"{0}\"))", names[level, i]);

            sw.WriteLine("");
            sw.WriteLine("");

            // Returns to the parent level; prevlevel stays deeper until the next reg_rnames call
            // sees the smaller level.
            level--;
        }




        /// <summary>
        /// Opens a named vector; the elements come from wrt_r_item, and the item whose spec
        /// contains LAST writes .Names and lowers level, so each element keeps its own name.
        /// </summary>
        public void open_r_vector(string newname)
        {
            reg_rnames(newname);
            if (nnames[level] > 0)
                sw.Write(",");
            sw.WriteLine("{0}=structure(c", newname);
            sw.Write("(");
            level++;
        }




        /// <summary>
        /// Element 0 is the item name, element 1 the spec string, and element 2 the value, which is
        /// not read when the spec contains NA.
        /// </summary>
        public void wrt_r_item(params object[] paItem)
        {
            // 0 is name to write
            string newname = (string)paItem[0];
            // 1 is the spec type (double, int, etc)
            string spec = (string)paItem[1];
            
            // flag for last item
            bool last = false;

            reg_rnames(newname);

            if (nnames[level] > 0)
                sw.Write(",");

            last = spec.Contains("LAST");

            try
            {
                // NA is tested first, so a spec containing NA together with a type code writes NA
                // and ignores the value.
                if (spec.Contains("NA"))
                    sw.Write(nachar);
                else if (spec.Contains("%s"))
                    sw.Write("\"{0}\"", paItem[2]);
                else if (spec.Contains("%d"))
                    sw.Write("{0}", paItem[2]);
                else if (spec.Contains("%f"))
                    sw.Write(((double)paItem[2]).ToString(float_fmt, CultureInfo.InvariantCulture));
                else
                {
                    throw new Exception("Error in type specification calling WRT_R_ITEM\n");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error Encountered", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Runs even after a reported error, so the vector is still closed when LAST is given.
            if (last)
            {
                sw.WriteLine("),");
                sw.Write(".Names = c(");

                int i;
                for (i = 0; i < nnames[level]; i++)
                    sw.Write("\"{0}\",", names[level, i]);
                sw.WriteLine("\"{0}\"))", names[level, i]);

                sw.WriteLine("");
                level--;
            }
        }




        public void wrt_r_matrix(string newname, string spec, int nrow, int ncol,
                                 object[,] matrix,
                                 object[,] NA_mask,
                                 object[] rownames, object[] colnames)
        {
            int i, j;
            string mtype = "none";

            reg_rnames(newname);

            // %d is tested before %f, so a spec containing both gives an integer matrix.
            if (spec.Contains("%d"))
                mtype = "integer";
            else if (spec.Contains("%f"))
                mtype = "real";

            // NA in the spec enables the mask; a mask entry of true writes NA, and entries must be
            // boxed bools.
            bool missing = spec.Contains("NA");
            
            try
            {
                if (mtype == "none")
                    throw (new Exception(string.Format("Error: no data supplied to WRT_R_MATRIX for object name {0} \n", newname)));

                if (nnames[level] > 0)
                    sw.Write(",");

                // The matrix is a single component of the current list, so level does not change.
                sw.WriteLine(string.Format("{0}=structure(c(", newname));

                // The values are written column by column, as R fills a matrix column by column
                // using .Dim.
                for (j = 0; j < ncol; j++)
                {
                    for (i = 0; i < nrow; i++)
                    {
                        if (missing && NA_mask != null && (bool)NA_mask[i,j]) 
                            sw.Write("{0}", nachar);
                        else if (mtype == "real")
                            sw.Write(((double)matrix[i,j]).ToString(float_fmt, CultureInfo.InvariantCulture));
                        else
                            sw.Write("{0}", (int)matrix[i,j]);
                        // A comma follows every value except the last, which closes c( with "),";
                        // a 2 by 2 matrix is written as m[0,0],m[1,0],m[0,1],m[1,1]).
                        if ((i < nrow - 1) || (j < ncol - 1))
                            sw.Write(",");
                        else
                            sw.Write("),");
                    }
                }
                sw.WriteLine("");
                // R rebuilds the matrix from this .Dim, filling columns first.
                sw.WriteLine(".Dim = c({0},{1}),", nrow, ncol);

                sw.Write(".Dimnames = list(");
                // The loop leaves i at nrow-1, so the last row name closes c(; null row or column
                // names are written as NULL.
                if (rownames != null)
                {
                    sw.Write("c(");
                    for (i = 0; i < nrow - 1; i++)
                        sw.Write("\"{0}\",", rownames[i]);
                    sw.Write("\"{0}\"),", rownames[i]);
                }
                else
                {
                    sw.Write("NULL,");
                }
                if (colnames != null)
                {
                    sw.Write("c(");
                    for (j = 0; j < ncol - 1; j++)
                        sw.Write("\"{0}\",", colnames[j]);
                    // Closes the column names, the dimnames list and the structure call.
                    sw.WriteLine("\"{0}\")))", colnames[j]);

                }
                else
                {
                    sw.WriteLine("NULL))");
                }
                sw.WriteLine("");

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error Encountered", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }




        /// <summary>
        /// Starts a dataframe, which will have columns inside. 
        /// </summary>
        public void open_r_df(string newname)
        {
            // The "(" that opens the data frame's list is written by the first column, not here.
            reg_rnames(newname);

            if (nnames[level] > 0)
                sw.Write(",");
            sw.WriteLine("{0}=structure(list", newname);
            level++;
            // Cleared so the first column can set the row count for the whole frame.
            dflen = 0;
        }




        /* Writes a column of data.  The first column sets the row number.
        * 	newname =	name of the column (character)
                spec =		list of attributes that tells the function what
                                    to expect.  The keywords begin with the percent
                                    symbol (%) and are
                                    %s	for character data type
                                    %f	floating point (real) data type
                                    %d	for an integer data type
                                    .LAST if it's the last data element
        */
        public void wrt_r_df_col(string newname, string spec, int nrow, object[]valObj, object[] NA_array, object[] xobj)
        {
            string atype = "none";
            int i;
            bool last = false;
            bool rowb = false;

            try
            {
                reg_rnames(newname);

                last = spec.Contains("LAST");
                bool missing = spec.Contains("NA") && NA_array != null;
                
                // A spec without %d or %f is written as quoted strings.
                if (spec.Contains("%d"))
                    atype = "integer";
                else if (spec.Contains("%f"))
                    atype = "real";
                else
                    atype = "char"; /* "char" might be char * or char */

                // The Rn flag is read only on the last column, where row names are written.
                if (last)
                    rowb = spec.Contains("Rn"); 

                if (atype == "none")
                    throw new Exception(string.Format("5 Error: Error: no data supplied to WRT_R_DF_COL for object name {0} \n", newname));

                // The first column of the frame (index 0 after registering) sets dflen; a later
                // column with a different nrow throws before any of its data is written.
                if (nnames[level] == 0)
                    dflen = nrow;
                else if (nrow != dflen)
                    throw new Exception(string.Format("9Error:  Column lengths do not match in S_DF_WRT.\nLength of column 1 is {0} and current length is {1}\n", dflen, nrow));


                // The first column opens the list's argument list; later columns are separated by
                // commas.
                if (nnames[level] == 0)
                    sw.Write("(");
                else
                    sw.Write(",");
                sw.Write("{0}=c(", newname);

                for (i = 0; i < nrow; i++)
                {
                    // With NA enabled, each NA_array entry must be a boxed bool, and true writes
                    // NA in place of the value.
                    if (missing && (bool)NA_array[i])
                        sw.Write("{0}", nachar);
                    else
                    {
                        switch (atype)
                        {
                            case "real":
                                sw.Write(((double)valObj[i]).ToString(float_fmt, CultureInfo.InvariantCulture));
                                break;

                            case "char":
                                sw.Write("\"{0}\"", valObj[i]);
                                break;

                            // Integer values are written with their default string form.
                            default:
                                sw.Write("{0}", valObj[i]);
                                break;
                        }
                    }
                    // A non-last column ends its c( with ")" and a newline; the last column's ")"
                    // is followed directly by the closing "),".
                    if (i < nrow - 1)
                        sw.Write(",");
                    else
                        if (!last) sw.WriteLine(")");
                    else
                        sw.Write(")");
                }

                if (last)
                {
                    sw.WriteLine("),");

                    sw.Write(".Names = c(");
                    for (i = 0; i < nnames[level]; i++)
                        sw.Write("\"{0}\",", names[level, i]);

                    // The trailing comma is needed because row.names always follows.
                    sw.WriteLine("\"{0}\"),", names[level, i]);

                    if (rowb && xobj != null)
                    {
                        sw.Write("row.names = c(");
                        for (i = 0; i < nrow - 1; i++)
                            sw.Write("\"{0}\",", xobj[i]);
                        sw.WriteLine("\"{0}\"),", xobj[i]);
                    }
                    else // default
                    {
                        // Without row names, writes c(NA,n) with n the row count, e.g. row.names =
                        // c(NA,3) for three rows, instead of listing each name.
                        sw.Write("row.names = c(NA,");
                        sw.WriteLine("{0}),", dflen);
                    }
                    sw.WriteLine("class = \"data.frame\")");
                    sw.WriteLine("");

                    // Ends the data frame, returning to the list that contains it.
                    level--;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error in wrt_r_df_col()", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        public void open_r_list(string newname)
        {
            reg_rnames(newname);
            if (nnames[level] > 0)
                sw.Write(",");
            // The "(" opens the list's arguments at once, so items written next become its
            // elements until close_r_list.
            sw.WriteLine("{0}=structure(list(", newname);
            sw.WriteLine("");
            level++;
        }




        public void close_r_list()
        {
            // Registers no name of its own; it writes the .Names of the current level and needs at
            // least one component registered there, since the last name is read at index
            // nnames[level].
            sw.Write("),.Names = c(");

            int i;
            for (i = 0; i < nnames[level]; i++)
                sw.Write("\"{0}\",", names[level, i]);
            sw.WriteLine("\"{0}\"))", names[level, i]);

            sw.WriteLine("");
            level--;
        }




        public void close_r_file()
        {
            // Always writes the level 0 names and closes the outer structure opened by
            // open_r_file, then closes the file, so the writer cannot be used again until
            // open_r_file is called.
            sw.Write("),.Names=c(");
            int i;
            for (i = 0; i < nnames[0]; i++)
                sw.Write("\"{0}\",", names[0, i]);
            sw.WriteLine("\"{0}\"))", names[0, i]);
            sw.Close();

            level--;
        }
    }
}
