/*
 * Holds the setup of one model run: its group and model name, where its data comes from (a grid, a
 * dataset file or a ready map), its option set file, and the paths of the input, output, plot,
 * graph and 002 files it produces. Data is loaded into dataMap, where the "Header" key holds the
 * column names and the rows sit under the 1-based keys "1", "2" and so on. InitVariables builds
 * optionVars from the column, standard and advanced default tables, then fills them from the
 * option XML and from the data's column names; validateData then checks the mapped columns are
 * numeric and copies them into validDMap. The path properties work out their value on first read
 * and cache it in private fields. While a short temporary name is active and IsBMDSFiles is false,
 * they return the short names instead; copyShort2Long and copyAllShort move the short-named files
 * to the long names. Subclasses override DoDFile, validateDMap, getColumnAssignments and the array
 * methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using System.Runtime.InteropServices;
using System.Timers;
using System.Data;
using BMDS20.Properties;

namespace BMDS20
{
    /// <summary>
    /// Summary description for CBMDSModel.
    /// </summary>
    public class CBMDSModel
    {
        #region Private Variables

        /// <summary>
        /// Backing fields for the path properties below. An empty string means "not yet worked
        /// out", so each getter builds and caches a value on its first read.
        /// </summary>
        private string mGraphFile = "";
        private string mOutFile = "";
        private string mDFilePath = "";
        private string mGroupName = "";
        private string mSettingFile = "";
        private string mDataFile = "";
        private string mModelName = "";
        private string mFile002 = "";
        private string mPltFile = "";
        private string mModelExecutable = "";
        private string mModelPlotter = "";

        /// <summary>
        /// Column names found in the data plus one trailing empty string, filled by
        /// popColumnValuesFromData. Because of that extra blank, Array.IndexOf finds a column
        /// option whose value is empty, so such an option is not counted as missing.
        /// </summary>
        public object[] m_aColHeaders;
        /// <summary>
        /// Set in three places: by readDGridView to nLastRow + 1, by popColumnValuesFromData to the
        /// number of /BMDSdata/Datarows elements, and by validateData to the row count shared by
        /// the mapped columns.
        /// </summary>
        public int mnObservations;
        /// <summary>
        /// Row counts of the column, standard and advanced default tables, recorded by
        /// InitVariables as it reads each table.
        /// </summary>
        public int m_naStandardRow;
        public int m_naColumnRow;
        public int m_naAdvanceRow;
        public int m_naOptionsRow;
        public int mnOptionNdx;
        /// <summary>
        /// Last used row and column indices of the grid, filled by
        /// CMiscellaneous.getDataGridViewRowCol. readDGridView uses both inclusively.
        /// </summary>
        public int nLastRow;
        public int nLastCol;
        /// <summary>
        /// Loaded from DataFile in InitVariables. It is read instead of dataMap whenever dataMap is
        /// empty.
        /// </summary>
        public XmlDocument xDocDataFile;
        /// <summary>
        /// Keyed by variable ID. Location is "Col" for data-column assignments, "Std" for standard
        /// options and "Adv" for advanced options; getVarValue and validateSetfileVsData treat the
        /// "Col" entries differently.
        /// </summary>
        public Dictionary<string, varInfo> optionVars = new Dictionary<string, varInfo>();
        /// <summary>
        /// The "Header" entry holds the column names; each data row is stored under its 1-based row
        /// number as a string.
        /// </summary>
        public Dictionary<string, List<string>> dataMap = new Dictionary<string, List<string>>();
        /// <summary>
        /// Unlike dataMap, validDMap is keyed by column header name, and each list holds that
        /// column's values down the rows.
        /// </summary>
        public Dictionary<string, List<string>> validDMap = new Dictionary<string, List<string>>(); //when data has been validated, DataMap is replaced with ValidDMap so that both are not stored.
        private bool isUseData;
        /// <summary>
        /// An empty value means no short name is in use; doShortName fills it.
        /// </summary>
        private string shortName = "";  // short file path for PowerWell
        /// <summary>
        /// While this is false and ShortName is set, DFilePath, OutFile, PltFile, GraphFile and
        /// File002 return the short names.
        /// </summary>
        private bool isBMDSFiles = true; //determine whether or not the special directories for BMDS files will be used

        #endregion

        #region Public Constructors/Destructors

        public CBMDSModel()
        {
        }
        /// <summary>
        /// The finalizer deletes only files whose lowercased file name contains "tmp", so files at
        /// final, user-visible names are left alone. It runs on the finalizer thread at an
        /// unpredictable time, and any exception thrown here is swallowed.
        /// </summary>
        ~CBMDSModel()
        {
            try
            {
                // The finalizer reads the fields directly rather than the properties, so it never
                // starts path derivation or creates the temp directory as GraphFile does.
                if (!string.IsNullOrEmpty(mDFilePath) && Path.GetFileName(mDFilePath).ToLower().Contains("tmp") && File.Exists(mDFilePath))
                    File.Delete(mDFilePath);
                if (!string.IsNullOrEmpty(mGraphFile) && Path.GetFileName(mGraphFile).ToLower().Contains("tmp") && File.Exists(mGraphFile))
                    File.Delete(mGraphFile);
                if (!string.IsNullOrEmpty(mFile002) && Path.GetFileName(mFile002).ToLower().Contains("tmp") && File.Exists(mFile002))
                    File.Delete(mFile002);
                if (!string.IsNullOrEmpty(mPltFile) && Path.GetFileName(mPltFile).ToLower().Contains("tmp") && File.Exists(mPltFile))
                    File.Delete(mPltFile);
            }
            catch (Exception)
            {
            }
        }
#pragma warning disable 
        /// <summary>
        /// Two models count as equal when their model, group, data file and setting file names
        /// match and their option maps have the same number of entries; the option values
        /// themselves are not compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            //Check for null and compare run-time types.
            if (obj == null || GetType() != obj.GetType())
                return false;
            CBMDSModel mdl2 = (CBMDSModel)obj;

            if (this.ModelName != mdl2.ModelName || this.GroupName != mdl2.GroupName
            || this.DataFile != mdl2.DataFile || this.SettingFile != mdl2.SettingFile)
                return false;

            // If either option map is null, the count check is skipped and the models count as
            // equal.
            if (this.optionVars != null && mdl2.optionVars != null && (this.optionVars.Count !=
              mdl2.optionVars.Count))
                return false;
            else
                return true;
      }
#pragma warning restore

        /// <summary>
        /// Uses the object-identity hash from the base class.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }


        //-n_CBMDSModel#1
        public CBMDSModel(string sDat, string sSet)
        {
            // Only the paths are stored here; nothing is read until InitVariables loads the data
            // file.
            mDataFile = sDat;
            mSettingFile = sSet;
        }

        /// <summary>
        /// Constructor if data comes from DataGridView objects
        /// </summary>
        /// <param name="dataGridView1">DataGridView</param>
        //-n_CBMDSModel#3
        public CBMDSModel(System.Windows.Forms.DataGridView dataGridView1)
        {
            // A null grid leaves dataMap as the new empty dictionary.
            if (dataGridView1 != null)
            {
                readDGridView(dataGridView1);
            }
        }

        /// <summary>
        /// Constructor if data comes from dax file
        /// </summary>
        /// <param name="sDaxFile">dax dataset full file path</param>
        //-n_CBMDSModel#4
        public CBMDSModel(string sDaxFile)
        {
            // A null or empty path leaves the model with no data file and an empty dataMap.
            if (sDaxFile != null && !string.IsNullOrEmpty(sDaxFile))
            {
                mDataFile = sDaxFile;
                // Parses the file through a temporary grid into dataMap, so the map has the same
                // shape as one filled from a live grid.
                readDax2Datamap();
            }
        }

        public CBMDSModel(Dictionary<string, List<string>> dMap)
        {
            // An empty map is not taken in. A non-empty one is stored by reference, so later
            // changes the caller makes to it show up in this model.
            if (dMap.Count > 0)
                dataMap = dMap;
        }
        #endregion
        #region Read a text or excel file into a dictionary
        /// <summary>
        /// Reads the header and the rows of a DataGridView into the data map.
        /// </summary>
        /// <param name="dGridView"> DataGridView instance that contains dataset</param>
        /// <returns>number of rows in a dataset</returns>
        public int readDGridView(System.Windows.Forms.DataGridView dGridView)
        {
            // Clearing first makes a second read replace the earlier data rather than merge with
            // it.
            dataMap.Clear();
            // Both indices are inclusive: the loops below run from 0 up to and including them.
            CMiscellaneous.getDataGridViewRowCol(dGridView, out nLastRow, out nLastCol);
            int r, c;

            List<string> columns = new List<string>();
            for (c = 0; c <= nLastCol; c++)
            {
                columns.Add(dGridView.Columns[c].HeaderText);
            }
            // The header row goes in first, under the fixed key "Header" that the other methods
            // look up.
            dataMap.Add("Header", columns);
            try
            {
                for (r = 0; r <= nLastRow; r++)
                {
                    columns = new List<string>();
                    for (c = 0; c <= nLastCol; c++)
                    {
                        // Empty cells become "" so every row list keeps the same number of entries
                        // as the header.
                        if (dGridView.Rows[r].Cells[c].Value == null)
                            columns.Add("");
                        else
                            columns.Add(dGridView.Rows[r].Cells[c].Value.ToString().Trim());
                    }
                    // Row keys are 1-based strings, so grid rows 0 to 4 are stored under "1" to
                    // "5". validateData reads them back by that numbering.
                    dataMap.Add((r + 1).ToString(), columns);
                }
            }
            catch (Exception) // in case there are null values in any cell
            {
                // Any exception in the row loop is rethrown as a NullReferenceException naming
                // DataFile. Rows added before the failure stay in dataMap.
                nLastRow = 0;
                throw new NullReferenceException(string.Format("Invalid data in {0}.",
                   DataFile));
            }
            // For example, a last row index of 9 gives 10 observations. The method returns the
            // index, not the count.
            mnObservations = nLastRow + 1;
            return nLastRow;
        }

        public int readDax2Datamap()
        {
            // A missing file returns 0 and leaves dataMap unchanged. Since a one-row dataset also
            // returns index 0, callers cannot tell the two cases apart by the result.
            if (!File.Exists(DataFile))
                return 0;
            // This grid is never shown; it only serves as a parse buffer for fillGridFromDataset.
            DataGridView daGridView = new DataGridView();
            // Only a positive fill count leads on to readDGridView; otherwise dataMap is not
            // touched.
            if (CMiscellaneous.fillGridFromDataset(DataFile, daGridView) > 0)
                return readDGridView(daGridView);
            else
                return 0;
        }
        #endregion
        #region Use data options

        public void doUseData(string sData)
        {
            StringBuilder sbFull = new StringBuilder();
            // if the sData file does not contain a directory path, use the path to the dataset folder.
            if (sData.LastIndexOfAny(new char[] { '\\', '/' }) < 0)
            {
                sbFull.Append(CMiscellaneous.getPath4Type(eFileTypes.daxFile));
                if (!sbFull.ToString().EndsWith("\\"))
                    sbFull.Append("\\");
                sbFull.Append(sData);
                mDataFile = sbFull.ToString();
                sbFull.Remove(0, sbFull.Length);
            }
            else mDataFile = sData;
            // This is set before DFilePath is first read on the lines below. Working out DFilePath
            // reads OutFile, so this value steers that derivation before being replaced.
            mOutFile = sData.Substring(0, sData.LastIndexOfAny(new char[] { '\\', '/' }) + 1)
                       + Path.GetFileNameWithoutExtension(sData) + ".out";
            sbFull.Append(DFilePath);
            // The output file takes DFilePath's folder and base name; for example C:\w\lin_a_b.(d)
            // gives C:\w\lin_a_b.out.
            mOutFile = DFilePath.Substring(0, DFilePath.LastIndexOfAny(new char[] { '\\', '/' }) + 1)
                       + Path.GetFileNameWithoutExtension(DFilePath) + ".out";
            // The plot file uses the same folder and base name with .plt.
            mPltFile = sbFull.ToString().Substring(0, sbFull.ToString().LastIndexOfAny(new char[] { '\\', '/' }) + 1)
                            + Path.GetFileNameWithoutExtension(sbFull.ToString()) + ".plt";
            sbFull.Remove(0, sbFull.Length);
            sbFull.Append(CMiscellaneous.getPath4Type(eFileTypes.tempFile));
            if (!sbFull.ToString().EndsWith("\\"))
                sbFull.Append("\\");
            // Only the file name of this value lasts, because the GraphFile getter puts it back
            // under the temp folder on each read.
            mGraphFile = sData.Substring(0, sData.LastIndexOf("\\") + 1)
                       + Path.GetFileNameWithoutExtension(DFilePath) + ".emf";
            // With this flag set, the OutFile getter takes its folder and base name from the data
            // file whenever mOutFile is empty.
            isUseData = true;
        }

        /// <summary>
        /// Decides whether OutFile is derived from the data file or from the output settings path.
        /// </summary>
        public bool IsUseData
        {
            get { return isUseData; }
            set { isUseData = value; }
        }
        public bool IsBMDSFiles
        {
            get { return isBMDSFiles; }
            set { isBMDSFiles = value; }
        }
        #endregion
        #region Short names for file paths

        /// <summary>
        /// The base path for the short temporary names; each Short* property adds a fixed extension
        /// to it.
        /// </summary>
        public string ShortName
        {
            get { return shortName; }
            set { shortName = value; }
        }
        public string ShortDFile
        {
            // Uses the same ".(d)" extension as the long DFilePath, so a ".(d)" in the name can be
            // swapped for another extension the same way.
            get { return ShortName + ".(d)"; }
        }
        public string ShortOutFile
        {
            get { return ShortName + ".out"; }
        }
        public string ShortPltFile
        {
            get { return ShortName + ".plt"; }
        }
        public string ShortGraphFile
        {
            get { return ShortName + ".emf"; }
        }
        public string ShortFile002
        {
            get { return ShortName + ".002"; }
        }
        /// <summary>
        /// Takes temp names from getTempFile until one has no existing ".(d)" file, stores it, and
        /// clears IsBMDSFiles so that the path getters switch to short names. It returns false only
        /// when the name is empty.
        /// </summary>
        public bool doShortName()
        {
            StringBuilder sbShort = new StringBuilder(CMiscellaneous.getTempFile());
            while (File.Exists(sbShort.ToString() + ".(d)"))
            {
                sbShort.Remove(0, sbShort.Length);
                sbShort.Append(CMiscellaneous.getTempFile());
            }
            ShortName = sbShort.ToString();
            IsBMDSFiles = false;
            return !string.IsNullOrEmpty(sbShort.ToString());
        }

        /// <summary>
        /// Only tells whether a short name has been set. Whether the getters actually use it also
        /// depends on IsBMDSFiles.
        /// </summary>
        public bool isShortName()
        {
            return !string.IsNullOrEmpty(ShortName);
        }
        #endregion
        #region Copy short to long file names
        /// <summary>
        /// copies the file containing the short name to the longer file name,
        /// and deletes the short name file.
        /// </summary>
        /// <param name="sSrc">The short file name</param>
        /// <param name="sTarget">The long file name</param>
        /// <returns>true on successful copy, false otherwise</returns>
        private bool copyShortOutFile(string sSrc, string sTarget)
        {
            bool copySuccess = true;
            if (!File.Exists(sSrc))
                return false;
            string strLine = "";
            StringBuilder sbOut = new StringBuilder();
            StreamWriter swOut = null;
            StreamReader srIn = null;
            try
            {
                // File.CreateText overwrites an existing target file.
                swOut = File.CreateText(sTarget);
                srIn = File.OpenText(sSrc);

                while ((strLine = srIn.ReadLine()) != null)
                {
                    // Lines naming the data or plotting file are rewritten. The text up to the
                    // first colon plus one more character is kept, and the long path is appended;
                    // for example "Data File: C:\T\x.(d)" becomes "Data File: " followed by
                    // DFilePath. Because copyShort2Long sets IsBMDSFiles to true before calling
                    // this, DFilePath and PltFile return the long names here.
                    if (strLine.Contains("Data File:"))
                    {
                        sbOut.Append(strLine.Substring(0, strLine.IndexOf(":") + 2));
                        sbOut.Append(DFilePath);
                    }
                    if (strLine.Contains("Plotting File:"))
                    {
                        sbOut.Append(strLine.Substring(0, strLine.IndexOf(":") + 2));
                        sbOut.Append(PltFile);
                    }
                    // Any line that matches neither label is written out unchanged.
                    if (sbOut.Length > 0)
                    {
                        swOut.WriteLine(sbOut.ToString());
                        sbOut.Remove(0, sbOut.Length);
                    }
                    else
                        swOut.WriteLine(strLine);
                }
                // Both streams are closed before the source is deleted, since an open file cannot
                // be deleted. The finally block closes them again, which a closed stream allows.
                if (swOut != null)
                    swOut.Close();
                if (srIn != null)
                    srIn.Close();
                if (File.Exists(sSrc))
                    File.Delete(sSrc);
            }
            catch (Exception)
            {
                // Deletion is the last step in the try block, so a failure before it leaves the
                // short source file in place.
                copySuccess = false;
            }
            finally
            {
                if (swOut != null)
                  swOut.Close();
                if (srIn != null)
                  srIn.Close();
            }
            return copySuccess;
        }

        /// <summary>
        /// In case this is an exponential model, the additional out files have to be renamed
        /// </summary>
        /// <param name="sSrc">Source out file name: short name</param>
        /// <param name="sTarget">Target out file name: long name</param>
        /// <returns>always true</returns>
        private bool copyShortOutFiles(string sSrc, string sTarget)
        {
            bool copySuccess = true;
            // The result of this copy is ignored, so the method returns true whatever happens.
            copyShortOutFile(sSrc, sTarget);

            // The extra files are looked for only for exponential models whose GRPD option is not
            // "1". getVarValue shows a message box if GRPD is missing.
            if (ModelName.ToLower().Contains("exponential")
            && getVarValue("GRPD") != "1")
            {
                StringBuilder sbShort = new StringBuilder();
                StringBuilder sbTarget = new StringBuilder();

                // Checks the prefixes M2 to M5; for example C:\T\abc.out is paired with
                // C:\T\M2abc.out. Both paths must contain a backslash, or Substring gets a
                // negative length.
                for (int i = 2; i < 6; i++)
                {
                    sbShort.Remove(0, sbShort.Length);
                    sbShort.Append(sSrc.Substring(0, sSrc.LastIndexOf("\\"))
                                 + "\\M" + i.ToString() + Path.GetFileName(sSrc));
                    if (File.Exists(sbShort.ToString()))
                    {
                        sbTarget.Remove(0, sbTarget.Length);
                        sbTarget.Append(sTarget.Substring(0, sTarget.LastIndexOf("\\")) + "\\M"
                                     + i.ToString() + Path.GetFileName(sTarget));
                        copyShortOutFile(sbShort.ToString(), sbTarget.ToString());
                    }
                }//for
            }//if Exponential
            return copySuccess;
        }

        /// <summary>
        /// When the file identified by its extension has multiple versions (like those from the Exponential model)
        /// the extra files, 002 through 006, will be saved to the appropriate directory with the model variations.
        /// </summary>
        /// <param name="src">Source file copied from a short file</param>
        /// <param name="sExt">Non-out file extensions for which multiple versions may exist.</param>
        private void copyShortOtherFile(string src, string sExt)
        {
            StringBuilder sbTarget = new StringBuilder();
            string sFile = "";
            string longFile = "";
            // Chooses which long path gives the target folder. A ".002" file uses the GraphFile
            // folder, and any extension not listed uses the OutFile folder.
            switch (sExt)
            {
                case ".emf": longFile = GraphFile; break;
                case ".plt": longFile = PltFile; break;
                case ".002": longFile = GraphFile; break;
                default: longFile = OutFile; break;
            }

            // Variants M2 to M5 are checked, and any whose MODn option is "0" is skipped.
            // optionVars must hold MOD2 to MOD5, or the lookup throws KeyNotFoundException.
            for (int mod = 2; mod < 6; mod++)
            {
                if (optionVars["MOD" + mod.ToString()].Value == "0")
                    continue;
                sFile = src.Substring(0, src.LastIndexOf("\\"));
                if (!sFile.EndsWith("\\"))
                    sFile += "\\";
                // For example, C:\T\abc.emf with mod 3 is looked for as C:\T\M3abc.emf.
                sFile = sFile + "M" + mod.ToString() + Path.GetFileName(src);
                if (File.Exists(sFile))
                {
                    sbTarget.Remove(0, sbTarget.Length);
                    sbTarget.Append(longFile.Substring(0, longFile.LastIndexOf("\\")));
                    if (!sbTarget.ToString().EndsWith("\\"))
                        sbTarget.Append("\\");
                    sbTarget.Append("M" + mod.ToString());
                    // The target name takes OutFile's base name rather than the source's; for
                    // example the M3 graph becomes <GraphFile folder>\M3<out base>.emf.
                    sbTarget.Append(Path.GetFileNameWithoutExtension(OutFile) + sExt);
                    // File.Copy without the overwrite flag throws if the target exists. Inside
                    // copyShort2Long that exception is caught and the method returns false.
                    File.Copy(sFile,sbTarget.ToString());
                    File.Delete(sFile);
                } //if multi-model file exists
            }
        }

        /// <summary>
        /// copies the source files from the temporary directory to the user's temporary directory (always overwrites).
        /// </summary>
        /// <param name="ftype"> type of file copy to the user's temp directory</param>
        /// <returns>true on successful copy, false otherwise</returns>
        public bool copyShort2Long(eFileTypes ftype)
        {
            bool success = true;
            // Switching to long names first makes every path property inside the switch return the
            // final path. The Short* properties still give the short names, because they read
            // ShortName directly.
            IsBMDSFiles = true;
            try
            {
                switch (ftype)
                {
                    case (eFileTypes.dFile):
                        // The old long file is deleted first because File.Copy here does not
                        // overwrite.
                        if (File.Exists(this.DFilePath))
                            File.Delete(this.DFilePath);
                        File.Copy(this.ShortDFile, this.DFilePath);
                        File.Delete(this.ShortDFile);
                        break;
                    case (eFileTypes.outFile):
                        bool bSkipCopy = false;
                        if (File.Exists(this.ShortOutFile))
                        {
                            FileInfo fiShort = new FileInfo(this.ShortOutFile);
                            // An empty output file is deleted here and not copied, so a failed run
                            // leaves no empty long file behind.
                            if (fiShort.Length == 0) // only copy out files with nonzero size
                            {
                                fiShort.Delete();// delete it here to prevent cleanup from doing it
                                bSkipCopy = true;
                            }
                        }
                        if (!bSkipCopy)
                            copyShortOutFiles(this.ShortOutFile, this.OutFile);
                        // This test is case-sensitive, unlike the lowercase tests in the other
                        // cases. When copyShortOutFiles has already moved the M files, it deleted
                        // their sources, so this loop finds none of them.
                        if (ModelName.Contains("Exponential"))  // check for multi-model run
                        {
                            StringBuilder longName = new StringBuilder();
                            string sShort = "";
                            for (int i = 2; i < 6; i++)
                            {
                                // Model variants whose MODn option is "0" were not run, so no
                                // files are looked for.
                                if (optionVars["MOD" + i.ToString()].Value == "0")
                                    continue;
                                sShort = ShortOutFile.Substring(0, ShortOutFile.LastIndexOf("\\"));
                                if (!sShort.EndsWith("\\"))
                                    sShort += "\\";
                                sShort = sShort + "M" + i.ToString() + Path.GetFileName(ShortOutFile);
                                if (File.Exists(sShort)) // if the out file exists
                                {
                                    longName.Remove(0, longName.Length);
                                    longName.Append(OutFile.Substring(0, OutFile.LastIndexOf("\\")));
                                    if (!longName.ToString().EndsWith("\\"))
                                        longName.Append("\\");
                                    longName.Append("M" + i.ToString());
                                    longName.Append(Path.GetFileName(OutFile));
                                    // Output files are replaced: an existing long file is removed
                                    // before the copy.
                                    if (File.Exists(longName.ToString())) //out files are always overwritten
                                        File.Delete(longName.ToString());
                                    copyShortOutFile(sShort, longName.ToString());
                                } //if out file exists
                            }//for 
                        }//if
                        break;
                    case (eFileTypes.emfFile):
                        if (File.Exists(this.ShortGraphFile))
                        {
                            if (File.Exists(this.GraphFile))
                                File.Delete(this.GraphFile);
                            File.Copy(this.ShortGraphFile, this.GraphFile);
                            File.Delete(this.ShortGraphFile);
                        }
                        if (this.ModelName.ToLower().Contains("exponential"))
                            copyShortOtherFile(this.ShortGraphFile, ".emf");
                        break;
                    case (eFileTypes.pltFile):
                        if (File.Exists(this.ShortPltFile))
                        {
                            if (File.Exists(this.PltFile))
                                File.Delete(this.PltFile);
                            File.Copy(this.ShortPltFile, this.PltFile);
                            File.Delete(this.ShortPltFile);
                        }
                        if ((ModelName.ToLower().Contains("exponential")))
                            copyShortOtherFile(ShortPltFile, ".plt");
                        break;
                    case (eFileTypes.oo2File):
                        // The 002 destination is the sTemporaryPath setting, or the Temp folder
                        // under the home path when that setting is empty. The file keeps its own
                        // name.
                        StringBuilder sbDest = new StringBuilder(Settings.Default.sTemporaryPath);
                        if (string.IsNullOrEmpty(sbDest.ToString()))
                            sbDest.Append(CMiscellaneous.getBMDS_HOME() + "Temp");
                        if (!sbDest.ToString().EndsWith("\\"))
                            sbDest.Append("\\");
                        sbDest.Append(Path.GetFileName(this.File002));
                        if (File.Exists(sbDest.ToString()))
                            File.Delete(sbDest.ToString());
                        // With a short name the short 002 file is moved. Otherwise File002 is
                        // moved, which here gives the long name because IsBMDSFiles is true.
                        if (this.isShortName())
                        {
                            File.Copy(this.ShortFile002, sbDest.ToString());
                            File.Delete(this.ShortFile002);
                        }
                        else
                        {
                            File.Copy(this.File002, sbDest.ToString());
                            File.Delete(this.File002);
                        }
                        if (ModelName.ToLower().Contains("exponential"))
                            copyShortOtherFile(ShortFile002, ".002");
                        break;
                }//Case
            }
            catch (ArgumentException)
            {
                success = false;
            }
            catch (NotSupportedException)
            {
                success = false;
            }
            catch (UnauthorizedAccessException)
            {
                success = false;
            }
            catch (DirectoryNotFoundException)
            {
                success = false;
            }
            catch (PathTooLongException)
            {
                success = false;
            }
            catch (IOException)
            {
                success = false;
            }
            catch (Exception)
            {
                success = false;
            }

            // Turns short-name mode back on when a short name exists, so later path reads return
            // short names again. A caller that wants long names afterwards must set IsBMDSFiles
            // itself.
            if (isShortName())
                IsBMDSFiles = false;
            return success;
        }
        /// <summary>
        /// Renames and deletes the short file names and moves them to the user's temp directory;
        /// SHOULD BE CALLED AT THE END OF PROCESSING
        /// </summary>
        public bool copyAllShort()
        {
            // The .(d) file is handled before the output file, and every type is tried even when
            // an earlier one fails.
            eFileTypes[] aFileTypes = new eFileTypes[] { eFileTypes.dFile, eFileTypes.outFile, eFileTypes.emfFile,
                                                   eFileTypes.oo2File, eFileTypes.pltFile };
            foreach (eFileTypes ftype in aFileTypes)
                copyShort2Long(ftype);
            // The result of each copy is thrown away, so this always returns true.
            return true;
        }
        #endregion
        #region Properties and methods
        public string ModelExecutable
        {
            get
            {
                // Both lookups use the group and model name. One call fills both the executable
                // and the plotter, so either getter fills both cache fields.
                if (string.IsNullOrEmpty(mModelExecutable))
                {
                    mModelExecutable = (string)CMiscellaneous.getObjectPropModels(mGroupName, mModelName, "Exec");
                    ModelPlotter = (string)CMiscellaneous.getObjectPropModels(mGroupName, mModelName, "Plotter");
                }
                return mModelExecutable;
            }
            set { mModelExecutable = value; }
        }

        public string ModelPlotter
        {
            get
            {
                // Does the same pair of lookups as ModelExecutable, starting from the plotter.
                if (string.IsNullOrEmpty(mModelPlotter))
                {
                    ModelPlotter = (string)CMiscellaneous.getObjectPropModels(mGroupName, mModelName, "Plotter");
                    mModelExecutable = (string)CMiscellaneous.getObjectPropModels(mGroupName, mModelName, "Exec");
                }
                return mModelPlotter;
            }
            set { mModelPlotter = value; }
        }
        public string GroupName
        {
            get { return mGroupName; }
            set { mGroupName = value; }
        }

        public string SettingFile
        {
            get { return mSettingFile; }
            set { mSettingFile = value; }
        }
        /// <summary>
        /// file name for PowerWell app
        /// </summary>
        public string FileOpt
        {
            // Swaps the extension in the DFilePath string; for example lin_a_b.(d) becomes
            // lin_a_b.opt.
            get { return DFilePath.Replace(".(d)", ".opt"); }
        }
        public string DataFile
        {
            get { return mDataFile; }
            set { mDataFile = value; }
        }
        public string ModelName
        {
            get { return mModelName; }
            set { mModelName = value; }
        }
        public string DFilePath
        {
            get
            {
                // In short-name mode the short input name is returned and no long name is worked
                // out.
                if (isShortName() && !IsBMDSFiles)
                    return ShortDFile;
                // Once a path has been set or derived it is reused, so the steps below run at most
                // once per instance unless the field is cleared.
                if (!string.IsNullOrEmpty(mDFilePath))
                    return mDFilePath;
                StringBuilder sbName = new StringBuilder();

                // Each known model name gives a three-letter prefix. The match is exact and
                // case-sensitive, and any other name gives "xxx".
                switch (mModelName)
                {
                    case "Exponential":
                        sbName.Append("exp");
                        break;
                    case "Hill":
                        sbName.Append("hil");
                        break;
                    case "Linear":
                        sbName.Append("lin");
                        break;
                    case "Polynomial":
                        sbName.Append("ply");
                        break;
                    case "Power":
                        sbName.Append("pow");
                        break;
                    case "Gamma":
                        sbName.Append("gam");
                        break;
                    case "Logistic":
                        sbName.Append("log");
                        break;
                    case "LogLogistic":
                        sbName.Append("lnl");
                        break;
                    case "LogProbit":
                        sbName.Append("lnp");
                        break;
                    case "Multistage":
                        sbName.Append("mst");
                        break;
                    case "Multistage-Cancer":
                        sbName.Append("msc");
                        break;
                    case "Probit":
                        sbName.Append("pro");
                        break;
                    case "Weibull":
                        sbName.Append("wei");
                        break;
                    case "Quantal-Linear":
                        sbName.Append("qln");
                        break;
                    case "NLogistic":
                        sbName.Append("nln");
                        break;
                    case "NCTR":
                        sbName.Append("nct");
                        break;
                    case "Rai_and_Van_Ryzin":
                        sbName.Append("rvr");
                        break;
                    case "Gamma-BgDose":
                        sbName.Append("gmb");
                        break;
                    case "Dichotomous-Hill":
                        sbName.Append("dhl");
                        break;
                    case "Logistic-BgResponse":
                        sbName.Append("lnb");
                        break;
                    case "LogProbit-BgDose":
                        sbName.Append("lpb");
                        break;
                    case "Multistage-BgDose":
                        sbName.Append("msb");
                        break;
                    case "Multistage-Cancer-BgDose":
                        sbName.Append("mcb");
                        break;
                    case "Probit-BgResponse":
                        sbName.Append("prb");
                        break;
                    case "Weibull-BgDose":
                        sbName.Append("web");
                        break;
                    case "ToxicoDiffusion_beta":
                        sbName.Append("txd");
                        break;
                    case "Multitumor":
                        sbName.Append("msm");
                        break;
                    case "tenBerge":
                        sbName.Append("ten");
                        break;
                    default:
                        sbName.Append("xxx");
                        break;
                }

                // The file name is prefix_database_settingbase.(d). For example Linear with
                // C:\w\a.dax and C:\w\b.opt gives C:\w\lin_a_b.(d), and a missing data or setting
                // file adds "_Dax" or "_Opt" instead.
                string sPath = null;
                if (!string.IsNullOrEmpty(mDataFile))
                {
                    sbName.Append("_" + Path.GetFileNameWithoutExtension(mDataFile));
                    // A data file given without a folder is moved under the dataset folder. This
                    // changes mDataFile itself, not just the path built here.
                    if (mDataFile.LastIndexOfAny(new char[] { '\\', '/' }) < 0)
                        mDataFile = CMiscellaneous.getPath4Type(eFileTypes.daxFile)
                                  + "\\" + mDataFile;
                    sPath = mDataFile.Substring(0, mDataFile.LastIndexOfAny(new char[] { '\\', '/' })) + "\\";
                }
                else
                    sbName.Append("_Dax");
                if (!string.IsNullOrEmpty(mSettingFile))
                {
                    sbName.Append("_" + Path.GetFileNameWithoutExtension(mSettingFile));
                    // The setting file's folder is used only when there is no data folder and the
                    // setting path does not contain "SysData".
                    if (sPath == null && !mSettingFile.Contains("SysData"))
                        sPath = mSettingFile.Substring(0, mSettingFile.LastIndexOf("\\")) + "\\";
                }
                else
                    sbName.Append("_Opt");

                if (sPath == null)
                    sPath = CMiscellaneous.getBMDS_HOME();
                sbName.Append(".(d)");

                // mDFilePath is assigned before OutFile is read below. If OutFile's own derivation
                // reads DFilePath, it gets this cached value instead of starting over.
                mDFilePath = sPath + sbName.ToString();
                sbName.Remove(0, sbName.Length);

                sbName.Append(OutFile.Substring(0, OutFile.LastIndexOfAny(new char[] { '\\', '/' })));
                if (!string.IsNullOrEmpty(mDataFile))
                {
                    // Compares mDFilePath's start, cut to the length of the data folder, with
                    // OutFile's folder. For example, data C:\w\a.dax gives "C:\w"; if OutFile is
                    // C:\o\a.out, the folders differ and the path becomes C:\o\a.(d).
                    if (mDFilePath.Substring(0, mDataFile.LastIndexOfAny(new char[] { '\\', '/' })) != sbName.ToString())
                    {
                        if (!sbName.ToString().EndsWith("\\"))
                            sbName.Append("\\");
                        mDFilePath = sbName.ToString() + Path.GetFileNameWithoutExtension(OutFile) + ".(d)";
                    }
                }
                else
                {
                    // Without a data file, a Data subfolder is inserted unless the path already
                    // contains "Data"; for example C:\H\lin_Dax_b.(d) becomes
                    // C:\H\Data\lin_Dax_b.(d).
                    if (!string.IsNullOrEmpty(mDFilePath) && !mDFilePath.Contains("Data"))
                        mDFilePath = Path.GetDirectoryName(mDFilePath) + "\\Data\\" + Path.GetFileName(mDFilePath);
                }

                return mDFilePath;
            }
            set
            { mDFilePath = value; }
        }

        public string OutFile
        {
            get
            {
                if (isShortName() && !IsBMDSFiles)
                    return ShortOutFile;
                // Worked out only when empty; after that the cached value is returned until the
                // setter changes it.
                if (string.IsNullOrEmpty(mOutFile))
                {
                    StringBuilder sbName = new StringBuilder();
                    if (IsUseData)
                    {
                        // The data file path must contain a backslash here, or Substring is given
                        // a negative length.
                        sbName.Append(mDataFile.Substring(0, mDataFile.LastIndexOf("\\")));
                    }
                    else
                        sbName.Append(CMiscellaneous.getBMDS_HOME() + "Data");
                    if (!sbName.ToString().EndsWith("\\"))
                        sbName.Append("\\");

                    string sDir = "";
                    if (string.IsNullOrEmpty(sDir))
                    {
                      // In use-data mode the output file sits beside the data file under its base
                      // name; for example C:\w\a.dax gives C:\w\a.out. Otherwise it goes in the
                      // sOutputPath folder, named after the input file's base name.
                      if (IsUseData)
                          mOutFile = sbName.ToString() + Path.GetFileNameWithoutExtension(mDataFile) + ".out";
                      else
                        if (!Settings.Default.sOutputPath.EndsWith("\\"))
                          mOutFile = Settings.Default.sOutputPath + "\\" + Path.GetFileNameWithoutExtension(DFilePath) + ".out";
                        else
                            mOutFile = Settings.Default.sOutputPath + Path.GetFileNameWithoutExtension(mDFilePath) + ".out";
                    }
                }
                return mOutFile;
            }
            set { mOutFile = value; }
        }
        public string File002
        {
            get
            {
                if (isShortName() && !IsBMDSFiles)
                    return ShortFile002;
                if (string.IsNullOrEmpty(mFile002))
                    mFile002 = DFilePath.Replace(".(d)", ".002");
                return mFile002;
            }
            set
            {
                mFile002 = value;
            }
        }

        public string PltFile
        {
            get
            {
                if (isShortName() && !IsBMDSFiles)
                    return ShortPltFile;
                if (string.IsNullOrEmpty(mPltFile))
                    mPltFile = DFilePath.Replace(".(d)", ".plt");
                return mPltFile;
            }
            set { mPltFile = value; }
        }
        public string GraphFile
        {
            get
            {
                if (isShortName() && !IsBMDSFiles)
                    return ShortGraphFile;
                string sPath;
                sPath = Path.GetTempPath();
                // The temp folder from CMiscellaneous replaces the system temp path taken on the
                // line above.
                sPath = CMiscellaneous.getPath4Type(eFileTypes.tempFile);
                try
                {
                    // The temp folder is created on any read where it does not exist yet.
                    if (!Directory.Exists(sPath))
                        Directory.CreateDirectory(sPath);
                    if (!sPath.EndsWith("\\"))
                        sPath += "\\";
                    // On the first read the name comes from OutFile with .emf. On every read it is
                    // then put back under the temp folder, so a value given to the setter keeps
                    // only its file name; for example OutFile C:\o\a.out gives <temp>\a.emf.
                    if (string.IsNullOrEmpty(mGraphFile))
                        mGraphFile = Path.ChangeExtension(OutFile, ".emf");
                    mGraphFile = sPath + Path.GetFileName(mGraphFile);
                }
                catch (Exception)
                {
                    // Any failure is rethrown as a plain Exception that carries only the file
                    // name.
                    throw new Exception(string.Format("Failed to crete graphics file {0}.", mGraphFile));
                }
                return mGraphFile;
            }
            set
            { mGraphFile = value; }
        }

        /// <summary>
        /// Declared with new, this hides object.ToString instead of overriding it. GroupName is
        /// returned only when the call goes through a CBMDSModel-typed reference.
        /// </summary>
        public new virtual string ToString()
        {
            return GroupName;
        }

        public bool InitVariables(ErrorLogStringWriter errLog)
        {
            // Must run once per instance: optionVars.Add throws on a duplicate key, and a second
            // call would add the same IDs again outside any try block.
            bool bRes = false;
            int r = 0;
            int c = 0;
            // The column-assignment table is named after the group plus "Col".
            string sColname = GroupName + "Col";
            object[,] aCol = CMiscellaneous.popStrArrayFromModel(sColname, "", "");
            m_naColumnRow = aCol.GetLength(0);
            // One buffer is reused for every row and cleared at the start of each, so values from
            // one row do not carry over to the next.
            string[] sVar = new string[Enum.GetValues(typeof(VarNdx)).Length];
            for (r = 0; r < aCol.GetLength(0); r++)
            {
                for (c = 0; c < sVar.Length; c++) { sVar[c] = ""; }
                // Rows of the column table give the ID in column 0 and the default column name in
                // column 1.
                sVar[(int)VarNdx.ID] = aCol[r, 0].ToString();
                sVar[(int)VarNdx.Value] = aCol[r, 1].ToString();
                sVar[(int)VarNdx.Location] = "Col";
                varInfo oVar = new varInfo(sVar);
                optionVars.Add(aCol[r, 0].ToString(), oVar);
            }
            // Rows of the standard table give the ID, caption, data type and default value in
            // columns 0 to 3.
            object[,] aStandard = CMiscellaneous.popStrArrayFromDefaults(ModelName, "Standard");
            m_naStandardRow = aStandard.GetLength(0);
            for (r = 0; r < aStandard.GetLength(0); r++)
            {
                for (c = 0; c < sVar.Length; c++) { sVar[c] = ""; }
                sVar[(int)VarNdx.ID] = aStandard[r, 0].ToString();
                sVar[(int)VarNdx.Caption] = aStandard[r, 1].ToString();
                sVar[(int)VarNdx.DataType] = aStandard[r, 2].ToString();
                sVar[(int)VarNdx.Value] = aStandard[r, 3].ToString();
                sVar[(int)VarNdx.Location] = "Std";
                varInfo oVar = new varInfo(sVar);
                optionVars.Add(aStandard[r, 0].ToString(), oVar);
            }
            object[,] aAdv = CMiscellaneous.popStrArrayFromDefaults(ModelName, "Advanced");
            m_naAdvanceRow = aAdv.GetLength(0);
            // The advanced table may be empty or have a null first cell, and then it is skipped;
            // the same check comes back before popValuesFromOptionFile below.
            if (m_naAdvanceRow > 0 && aAdv[0, 0] != null)
            {
                for (r = 0; r < aAdv.GetLength(0); r++)
                {
                    for (c = 0; c < sVar.Length; c++) { sVar[c] = ""; }
                    sVar[(int)VarNdx.ID] = aAdv[r, 0].ToString();
                    sVar[(int)VarNdx.Caption] = aAdv[r, 1].ToString();
                    sVar[(int)VarNdx.DataType] = aAdv[r, 2].ToString();
                    sVar[(int)VarNdx.Value] = aAdv[r, 3].ToString();
                    sVar[(int)VarNdx.Location] = "Adv";
                    varInfo oVar = new varInfo(sVar);
                    optionVars.Add(aAdv[r, 0].ToString(), oVar);
                }
            }

            // Makes sure an option file exists, creating or resetting it from the default
            // Setting.xml, before that file is loaded.
            if (ValidateSettingFilex(errLog))
            {
                try
                {
                    XmlDocument xDocSetFile = loadXmlOptionDoc();
                    bool bDataFileNeeded = true;
                    try
                    {
                        // The data XML is only needed when dataMap is empty. A load failure with a
                        // filled map is not an error.
                        xDocDataFile = new XmlDocument();
                        xDocDataFile.Load(DataFile);
                    }
                    catch (XPathException e)
                    {
                        if (dataMap.Count > 0)
                            bDataFileNeeded = false;
                        else
                        {
                            if (errLog != null)
                                errLog.WriteString(string.Format("Error opening {0}.",
                                        DataFile));
                            else
                                MessageBox.Show(string.Format("XPathException Handler: {0}", e),
                                                string.Format("Error Opening {0}", SettingFile));
                            // With no map and no loadable data file, the method returns false
                            // before any option values are filled.
                            return bRes;
                        }
                    }
                    catch (Exception e)
                    {
                        if (dataMap.Count > 0)
                            bDataFileNeeded = false;
                        else
                        {
                            if (errLog != null)
                                errLog.WriteString(string.Format("Error opening {0}.",
                                    DataFile));
                            else
                                MessageBox.Show(string.Format("Generic Error Handler: {0}", e),
                                    string.Format("Error Opening {0}", SettingFile));
                            return bRes;
                        }
                    }
                    // The aCol and aStandard arrays are checked only when the XML data file
                    // loaded. With an in-memory data map, empty default tables are allowed
                    // through. The advanced table may be empty for any model.
                    if (bDataFileNeeded && (aCol[0, 0] == null || aStandard[0, 0] == null))
                    {
                        if (errLog != null)
                            errLog.WriteString(string.Format("Error opening {0} or \nmodel executable does not exist.", SettingFile));
                        return bRes;                       
                    }

                    // Fills m_aColHeaders and the column options from the option XML.
                    // m_aColHeaders must be set before the header check just below.
                    popColumnValuesFromData(aCol, xDocSetFile);
                    // turn off columns that are not available
                    foreach (string sK in optionVars.Keys)
                    {
                        if (optionVars[sK].Location.Contains("Col") &&
                            Array.IndexOf(m_aColHeaders, optionVars[sK].Value) < 0)
                            optionVars[sK].Value = "";
                    }
                    // Standard values are loaded before advanced ones, each from the same option
                    // document.
                    popValuesFromOptionFile(aStandard, xDocSetFile);
                    if (m_naAdvanceRow > 0 && aAdv[0, 0] != null)
                        popValuesFromOptionFile(aAdv, xDocSetFile);
                    bRes = true;
                }
                catch (XPathException e)
                {
                    // Errors go to errLog when one is supplied and to a message box otherwise, as
                    // in the earlier handlers.
                    if (errLog != null)          
                        errLog.WriteString(string.Format("Error opening {0}/{1}.",
                            DataFile, SettingFile));
                    else
                        MessageBox.Show(string.Format("XPathException Handler: {0}", e),
                        string.Format("Error Opening {0}", SettingFile));
                }
                catch (Exception e)
                {
                    if (errLog != null)
                       errLog.WriteString(string.Format("Error initializing {0}.", ModelName));
                    else
                        MessageBox.Show(string.Format("Generic Error Handler: {0}", e),
                                        string.Format("Error Opening {0}", SettingFile));
                }
            }
            return bRes;
        }
        #endregion

        /// <summary>
        /// If more than one dose value exists for the DOSE variable, 
        /// DGRPS equals the number of fictitious dose groups, blank dose 
        /// values count as a dose value
        /// </summary>
        /// <returns> number of fictitious dose groups</returns>
        public int calculateDoseGroups()
        {
            // Returns 0 and changes nothing when the model has no DGRPS option.
            int nRet = 0;
            if (this.optionVars.ContainsKey("DGRPS"))
            {
                int col = 0;
                string sDose = getVarValue("DOSE");
                StringBuilder sbData = new StringBuilder();
                StringBuilder sbDose = new StringBuilder();
                Dictionary<string, string> myMap;
                // The in-memory path counts distinct values in the dose column.
                if (dataMap.Count > 0)
                {
                    myMap = new Dictionary<string, string>();
                    if (!string.IsNullOrEmpty(sDose) && dataMap["Header"].Count > 0)
                    {
                        col = dataMap["Header"].IndexOf(sDose);
                        foreach (string k in dataMap.Keys)
                        {
                            if (k == "Header")
                                continue;
                            try
                            {
                                // A dose value seen again makes Add throw, and that is ignored, so
                                // the dictionary keys are the distinct doses. For example 0, 10,
                                // 10, "", 50 gives four keys, and the blank is then subtracted to
                                // make 3.
                                myMap.Add(dataMap[k][col], "");
                            }
                            catch (Exception) { }
                        }
                        if (myMap.ContainsKey("")) // if empty doses found, fictitious dose group already counted
                        {
                            optionVars["DGRPS"].Value = (myMap.Count - 1).ToString();
                            nRet = (myMap.Count - 1);
                        }
                        else
                        {
                            optionVars["DGRPS"].Value = myMap.Count.ToString();// same as doses + add 1
                            nRet = myMap.Count;
                        }
                    }
                    else
                        optionVars["DGRPS"].Value = 0.ToString();
                }
                else //if data are from a file
                {
                    XPathNodeIterator xpDoses = null;
                    // When no DOSE column is assigned, these four spellings are tried in turn and
                    // the first that matches any rows is used.
                    string[] doseStrings = { "DOSE", "Dose", "dose", "dOSE" };
                    if (string.IsNullOrEmpty(sDose))
                    {
                        for (col = 0; col < doseStrings.Length; col++)
                        {
                            xpDoses = xDocDataFile.CreateNavigator()
                              .Select("BMDSdata/Datarows/" + doseStrings[col]);
                            if (xpDoses != null && xpDoses.Count > 0)
                                break;
                        }
                    }
                    else
                        xpDoses = xDocDataFile.CreateNavigator().Select("BMDSdata/Datarows/" + sDose);

                    if (xpDoses.Count == 0)
                    {
                        // With no dose nodes, the observation count is used, and the code below
                        // leaves that value in place.
                        this.optionVars["DGRPS"].Value = this.mnObservations.ToString();
                        nRet = this.mnObservations;
                    }

                    // sbData is a colon-delimited list, and each dose is checked as ":value:" so
                    // that "1" does not match inside "10". For example doses 0, 10, 10, 50 build
                    // ":0:10:50:". Blank doses are skipped here, unlike in the map path.
                    sbData.Append(":");
                    for (col = 0; col < xpDoses.Count; col++)
                    {
                        xpDoses.MoveNext();
                        sbDose.Remove(0, sbDose.Length);
                        sbDose.Append(":" + xpDoses.Current.InnerXml + ":");
                        if (!string.IsNullOrEmpty(xpDoses.Current.InnerXml) &&
                            !(sbData.ToString().Contains(sbDose.ToString())))
                            sbData.Append(xpDoses.Current.InnerXml + ":");
                    }

                    // The list must be longer than 3 characters, so a list holding a single
                    // one-character dose such as ":0:" is not counted.
                    if (sbData.Length > 3)
                    {
                        // The outer colons are removed before splitting, so ":0:10:50:" becomes
                        // "0:10:50", which gives 3 groups.
                        sbData.Remove(sbData.Length - 1, 1);
                        sbData.Remove(0, 1);
                        string[] ary = sbData.ToString().Split(':');
                        this.optionVars["DGRPS"].Value = ary.Length.ToString();
                        nRet = ary.Length;
                    } //if
                }//else
            }//if
            return nRet;
        }

        public bool ValidateSettingFilex(ErrorLogStringWriter errLog)
        {
            bool bValid = true;

            // The default option file under the home folder serves as both the fallback name and
            // the template.
            string sDflt = CMiscellaneous.getBMDS_HOME() + "SysData\\Setting.xml";
            try
            {
                // With no setting file named, the default file itself becomes the setting file.
                if (string.IsNullOrEmpty(SettingFile))
                    SettingFile = sDflt;
                // A named option file that does not exist is created as a copy of the default.
                if (!File.Exists(SettingFile))
                    File.Copy(sDflt, SettingFile, true);
                else if (SettingFile.Contains("Untitled.opt")) // overwrite outdated Untitled.opt
                {
                    FileInfo fi = new FileInfo(SettingFile);
                    TimeSpan ts = System.DateTime.Now - fi.CreationTime;
                    TimeSpan tsMax = new TimeSpan(0, 0, 5); // at least 5 secs since last use
                    if (ts > tsMax)
                        File.Copy(sDflt, SettingFile, true);
                }
            }
            catch (Exception)
            {
                // Any failure while checking or copying gives false, with the message sent to
                // errLog or a message box.
                if (errLog != null)
                    errLog.WriteString("Invalid option file path or file doesn\'t exist.");
                else
                    MessageBox.Show(string.Format("Invalid option file {0}, path or file doesn't exist {1}.",
                                    SettingFile, sDflt),
                                    "File Open Error");
                bValid = false;
            }
            return bValid;
        }
        public string SaveSetFile(string strFile2Save)
        {
            // With no options loaded there is nothing to write, and "" is returned.
            if (this.optionVars.Count == 0)
                return "";
            try
            {
                string strSFileSetting;
                // The current option file is used as the XML template when it exists; otherwise
                // the default Setting.xml is used.
                if (string.IsNullOrEmpty(SettingFile)
                    || !File.Exists(SettingFile))
                    strSFileSetting = CMiscellaneous.getBMDS_HOME() + "Sysdata\\Setting.xml";
                else
                    strSFileSetting = SettingFile;

                //Save to non-Untitled option set, preserve Untitled in case of crash
                if (string.IsNullOrEmpty(strFile2Save))
                {
                    // With no target given and the default template in use, the target is the same
                    // path with .opt; for example ...\Sysdata\Setting.xml becomes
                    // ...\Sysdata\Setting.opt. Replace changes every ".xml" in the path.
                    if (strSFileSetting.LastIndexOf("Setting.xml") >= 0)
                        strFile2Save = strSFileSetting.Replace(".xml", ".opt");
                    else if (!string.IsNullOrEmpty(SettingFile))
                        strFile2Save = SettingFile;
                    else
                        return "";
                }

                XmlDocument xDocSetFile = new XmlDocument();
                xDocSetFile.Load(strSFileSetting);
                XPathNavigator nav, nav2;
                XPathNavigator navSetFile = xDocSetFile.CreateNavigator();
                foreach (string sKey in this.optionVars.Keys)
                {
                    // Each option goes to the first element anywhere in the document with its ID
                    // as name. IDs with no element are skipped.
                    nav = navSetFile.SelectSingleNode("//" + sKey);
                    if (nav != null)
                    {
                        nav.SetValue(this.optionVars[sKey].Value);
                        if (!string.IsNullOrEmpty(this.optionVars[sKey].SelectOpt))
                        {
                            nav2 = nav.Clone();
                            // The Selected attribute is written only for options that have a
                            // SelectOpt value, and only when the element already carries that
                            // attribute.
                            if (nav2.MoveToAttribute("Selected", string.Empty))
                                nav2.SetValue(this.optionVars[sKey].Selected);
                        }
                    }
                }
                //Tell the XmlDoc to preserver the previously written space and tabs as it writes to the outfile
                xDocSetFile.PreserveWhitespace = true;
                // Indents with one tab per level. The target file is overwritten.
                XmlTextWriter tw = new XmlTextWriter(strFile2Save, null);
                tw.Formatting = System.Xml.Formatting.Indented;
                tw.Indentation = 1;
                tw.IndentChar = '\t';
                xDocSetFile.Save(tw);
                tw.Close();
                // The model now points at the saved file, so later option loads read it. The
                // return value is the saved path, or "" on any error.
                SettingFile = strFile2Save;
            }
            catch (XPathException e)
            {
                MessageBox.Show(string.Format("XPathException Handler: {0}", e),
                                              string.Format("Error Opening {0}", SettingFile));
                return "";
            }
            catch (Exception e)
            {
                MessageBox.Show(string.Format("Generic Error Handler: {0}", e),
                                              string.Format("Error Opening {0}", SettingFile));
                return "";
            }
            return strFile2Save;
        }
        #region Abstract virtual methods

        // Specific to model classes: dichotomous, continuous, nested
        public virtual bool DoDFile()
        {
            // The base class builds no input file and reports false.
            return false;
        }

        public virtual StringBuilder validateDMap()
        {
            // An empty builder means no problems were found, the same convention validateData
            // uses.
            return new StringBuilder();
        }

        public virtual string[] getColumnAssignments()
        {
            // The base returns a one-element array whose entry is null.
            return new string[1];
        }
        #endregion
        #region Utility methods

        public string getXmlSetValue(string sVarCode)
        {
            // The option file is read from disk again on every call, so values saved since are
            // seen.
            XmlDocument xDocSetFile = loadXmlOptionDoc();
            XPathNavigator navSetFile = xDocSetFile.CreateNavigator();
            XPathNavigator nav = navSetFile.SelectSingleNode("//" + sVarCode);
            if (nav != null)
            {
                string sVal;
                // With a Selected attribute, the result is "Selected:value", and a blank value is
                // given as "-9999"; for example Selected="1" with empty text returns "1:-9999".
                sVal = nav.GetAttribute("Selected", "");
                if (string.IsNullOrEmpty(sVal))
                    return nav.Value.ToString();
                else
                {
                    sVal += ":" + (string.IsNullOrEmpty(nav.Value.ToString()) ?
                                    "-9999" : nav.Value.ToString());
                    return sVal;
                }
            }
            else
                return "";
        }

        /// <summary>
        /// Load the option set file or, if absent, the default option (Setting.xml)
        /// into an XmlDocument.
        /// </summary>
        /// <returns>the XmlDocument containing the option set file</returns>
        public XmlDocument loadXmlOptionDoc()
        {
            string strFile = "";
            XmlDocument xDocSetFile = new XmlDocument();
            if (string.IsNullOrEmpty(SettingFile)
                  || !File.Exists(SettingFile))
                strFile = CMiscellaneous.getBMDS_HOME() + "Sysdata\\Setting.xml";
            else strFile = SettingFile;
            // Load throws if neither the setting file nor the default file can be read; callers
            // catch that.
            xDocSetFile.Load(strFile);
            return xDocSetFile;
        }

        public string getVarValue(string sVarCode)
        {
            try
            {
                // Column options return the assigned column name.
                if (optionVars[sVarCode].Location.Contains("Col"))
                    return optionVars[sVarCode].Value;
                else
                {
                    if (string.IsNullOrEmpty(optionVars[sVarCode].Selected))
                        return optionVars[sVarCode].Value;
                    else
                    {
                        // Other options with a Selected value return "Selected:Value"; for example
                        // Selected "1" and Value "5" give "1:5".
                        string sValue = optionVars[sVarCode].Selected + ":" + optionVars[sVarCode].Value;
                        return sValue;
                    }
                }
            }
            catch (Exception e)
            {
                // A missing key shows a message box and returns "", which callers then compare as
                // an ordinary value.
                MessageBox.Show(sVarCode + " " + e.Message, "Error Reading Value");
                return "";
            }
        }

        /// <summary>
        /// The base class does nothing; subclasses fill their own arrays.
        /// </summary>
        public virtual void popArrayFromData(double[,] aDouble)
        { }

        public virtual double[,] popDArrayFromData()
        {
            // The base returns a 1 by 1 array holding 0.0.
            double[,] aDoseResp = new double[1, 1];
            return aDoseResp;
        }
        #endregion

        public bool popColumnValuesFromData(object[,] oCol, XmlDocument xDocSetFile)
        {
            bool bRet = true;
            XPathNavigator nav2, nav;

            int i = 0;
            try
            {
                if (dataMap.Count > 0)
                {
                    // The loop stops at the first key containing "Header", and that entry supplies
                    // the column names.
                    foreach (string sKey in dataMap.Keys)
                    {
                        List<string> lstCol = dataMap[sKey];
                        if (sKey.Contains("Header"))
                        {
                            m_aColHeaders = new string[dataMap[sKey].Count + 1];
                            for (i = 0; i < lstCol.Count; i++)
                            {
                                m_aColHeaders[i] = lstCol[i];
                            }
                            // After the loop i equals the header count, so the last slot becomes
                            // the blank header; for example Dose, N, Mean gives {Dose, N, Mean,
                            // ""}.
                            m_aColHeaders[i] = "";
                            break;
                        }
                    }
                }
                else
                {
                    nav2 = xDocDataFile.CreateNavigator();
                    // In the XML path, the observation count is the number of Datarows elements.
                    mnObservations = nav2.Select("/BMDSdata/Datarows").Count;

                    nav = nav2.SelectSingleNode("//Datarows");
                    XPathNavigator nav3 = nav;
                    // The column names are the element names under the first Datarows node; the
                    // node itself is left out.
                    XPathNodeIterator nIt = nav3.SelectDescendants(XPathNodeType.Element, false);
                    m_aColHeaders = new string[nIt.Count + 1];
                    while (nIt.MoveNext())
                    {
                        m_aColHeaders[i] = nIt.Current.Name;
                        i++;
                    }
                    string nullStr = "";
                    m_aColHeaders[i] = new string(nullStr.ToCharArray());
                }

                nav2 = xDocSetFile.CreateNavigator();
                nav = nav2.SelectSingleNode("//Columns");
                for (i = 0; i < oCol.GetLength(0); i++)
                {
                    // Each column option is looked up by its ID in the option document, and the
                    // element's name is used as the optionVars key.
                    nav = nav2.SelectSingleNode("//" + oCol[i, 0]);
                    if (nav != null)
                    {
                        optionVars[nav.Name].Caption = nav.GetAttribute("Caption", "");
                        optionVars[nav.Name].Value = nav.Value;
                        optionVars[nav.Name].DataType = nav.GetAttribute("DataType", "");
                        // Value gets the column name saved in the option file, while Selected
                        // keeps the default column name from the table.
                        optionVars[nav.Name].Selected = oCol[i, 1].ToString();
                    }
                }
            }
            catch (XPathException)
            {
                bRet = false;
            }
            catch (XmlException)
            {
                bRet = false;
            }
            return bRet;
        }

        public bool popValuesFromOptionFile(object[,] aObj, XmlDocument xDocSetFile)
        {
            // The result stays false whatever is found; callers do not use it.
            bool bRet = false;
            StringBuilder sbTmp = new StringBuilder();
            StringBuilder sbSelOpt = new StringBuilder();
            XPathNavigator nav;
            XPathNavigator navSetFile = xDocSetFile.CreateNavigator();
            int nRows = aObj.GetLength(0);
            for (int i = 0; i < nRows; i++)
            {
                nav = navSetFile.SelectSingleNode("//" + aObj[i, 0]);
                if (nav != null)
                {
                    optionVars[nav.Name].Caption = nav.GetAttribute("Caption", "");
                    // An option's value is taken from the file only while its State is empty.
                    if (string.IsNullOrEmpty(optionVars[nav.Name].State))
                        optionVars[nav.Name].Value = nav.Value;
                    sbTmp.Remove(0, sbTmp.Length);
                    sbTmp.Append(nav.GetAttribute("SelectOpt", ""));
                    // SelectOpt and Selected are updated only when the element carries a non-empty
                    // SelectOpt attribute; otherwise any earlier values are kept.
                    if (!string.IsNullOrEmpty(sbTmp.ToString()))
                    {
                        optionVars[nav.Name].SelectOpt = sbTmp.ToString();
                        sbSelOpt.Remove(0, sbSelOpt.Length);
                        sbSelOpt.Append(nav.GetAttribute("Selected", ""));
                        optionVars[nav.Name].Selected = sbSelOpt.ToString();
                    }
                }
            }
            return bRet;
        }

        public bool validateSetfileVsData()
        {
            bool bRet = false;
            // Both a data file name and a setting file name are needed; otherwise false is
            // returned.
            if (string.IsNullOrEmpty(DataFile)
              || string.IsNullOrEmpty(SettingFile))
                return bRet;
            int nNot = 0, nOk = 0;
            foreach (string sK in optionVars.Keys)
            {
                // Counts the column options whose value is or is not among the data headers. After
                // InitVariables has blanked unmatched options, those blanks match the trailing
                // empty header and count as found.
                if (optionVars[sK].Location == "Col")
                {
                    if (Array.IndexOf(m_aColHeaders, optionVars[sK].Value) < 0)
                        nNot++;
                    else
                        nOk++;
                }
            }
            // The rules differ by group. Dichotomous needs found minus missing to be at least 2 (3
            // found and 1 missing passes). Continuous needs that difference above 2 or exactly -1.
            // Nested and repeated-measures groups need every option found and at least one. Any
            // other group gives false.
            if (GroupName == "Dichotomous" || GroupName == "Dichotomous_Alternative")
                bRet = nOk - nNot >= 2 ? true : false;
            else if (GroupName == "Continuous")
                bRet = nOk - nNot > 2 || nOk - nNot == -1 ? true : false;
            else if (GroupName == "Nested_Dichotomous")
                bRet = nOk > 0 & nNot == 0 ? true : false;
            else if (GroupName == "Rptd_Resp_Measures")
                bRet = nOk > 0 & nNot == 0 ? true : false;
            return bRet;
        }

        /// <summary>
        /// To verify the data types of values in the dGridView
        /// Pre: dGridView must be populated and Model options rendered before checking data.
        /// Get the indices of the columns in the dataMap and in m_aColumnNames then move the
        /// data from dGridView rows into double[imax,jmax] or double[imax,jmax,kmax].
        /// Create an object[,] of all column values that were mapped to BMDS data columns and
        /// an array of columns that were not mapped.
        /// Verify the data type of each object in the mapped columns is indeed a number that
        /// can be parsed by the double.tryParse method.
        /// </summary>
        /// <param name="aVar">columns to be validated as being of numeric type</param>
        /// <returns>successful validation: '' or invalid value returning reason for failure</returns>
        public StringBuilder validateData(string[] aVar)
        {
            // Earlier results are cleared so validDMap holds only the columns checked in this
            // call.
            if (validDMap != null && validDMap.Count > 0)
                validDMap.Clear();
            StringBuilder bRet = new StringBuilder("");
            Dictionary<string, int> mySet = new Dictionary<string, int>();
            Dictionary<string, int> nonSet = new Dictionary<string, int>();
            int nMax = aVar.GetLength(0);
            int i;
            // Non-blank headers go into mySet. A repeated header makes Add throw, and it is then
            // recorded in nonSet.
            for (i = 0; i < this.m_aColHeaders.GetLength(0); i++)
            {
                try
                {
                    if (!string.IsNullOrEmpty(this.m_aColHeaders[i].ToString().Trim()))
                        mySet.Add(this.m_aColHeaders[i].ToString(), i);
                }
                catch (Exception) // duplicate for mySet is nonSet
                {
                    nonSet.Add(this.m_aColHeaders[i].ToString(), i);
                }
            }
            int nD, i1 = 0, kMax = 0;
            Dictionary<string, int> myMap = new Dictionary<string, int>();
            for (i = 0; i < nMax; i++)
            {
                try
                {
                    // Adding each requested column to nonSet throws when the name is already
                    // there, either because it appears twice in aVar or because the header is
                    // duplicated; for example headers Dose, N, N with aVar N give the
                    // duplicate-column message.
                    nonSet.Add(aVar[i], i);
                    // i1 tracks the highest mapped column index, which bounds the header scans
                    // below.
                    nD = dataMap["Header"].IndexOf(aVar[i]);
                    if (nD > -1)
                    {
                        myMap.Add(dataMap["Header"][nD], nD);
                        i1 = Math.Max(i1, nD);
                        if (dataMap.Count > 1)
                            kMax = Math.Max(kMax, dataMap[1.ToString()].Count); // number of rows in cell map
                    }
                }
                catch (Exception)
                {
                    bRet.Append(string.Format("BMDS cannot determine which column to use.  Revise the duplicate column name [{0}], re-specify the columns in the Options Screen, and try again.\n", aVar[i]));
                    break;
                }
            }
            if (bRet.Length == 0)
            {
                object oVal = null;
                Dictionary<string, CnDxRowCnt> cDxN = new Dictionary<string, CnDxRowCnt>();
                int col = -1;
                int nRows = 0;
                double d = 0.0;
                CnDxRowCnt DxCut;
                // For each mapped column, counts the rows from the top up to the first blank or
                // missing cell.
                for (i = 0; i <= i1; i++)
                {
                    if (myMap.ContainsKey(dataMap["Header"][i]))
                    {
                        col = myMap[dataMap["Header"][i]]; // col is now the index into the dataset 'row'
                        if (col > -1)
                        {
                            DxCut = new CnDxRowCnt();
                            DxCut.NDx = col;
                            if (cDxN.ContainsKey(dataMap["Header"][i]))
                                cDxN[dataMap["Header"][i]] = DxCut;
                            else
                                cDxN.Add(dataMap["Header"][i], DxCut);
                            nRows = 0;
                            // Data rows sit under keys "1" to Count-1, since one entry of the map
                            // is "Header".
                            for (int k = 1; k < dataMap.Count; k++)
                            {
                                oVal = dataMap[k.ToString()][col];
                                if (oVal == null || string.IsNullOrEmpty(oVal.ToString()))
                                    break;
                                nRows++;
                            }
                            cDxN[dataMap["Header"][i]].NRows = nRows;
                        }
                    }
                }
                nRows = 0;
                // The first count read becomes the reference, and every mapped column must match
                // it; for example counts 5, 5 and 4 give the missing-values message.
                foreach (string sK in cDxN.Keys)
                {
                    if (cDxN[sK].NRows != nRows && nRows == 0)
                        nRows = cDxN[sK].NRows;
                    else if (cDxN[sK].NRows != nRows)
                    {
                        bRet.Append("One or more dataset rows are missing values.  ");
                        bRet.Append("Enter valid data for any blank cells in the mapped columns.  ");
                        bRet.Append("Refer to the Options Screen to view the mapped columns for the dataset.\n");
                        break;
                    }
                }
                if (bRet.Length > 0)
                    return bRet;
                else
                {
                    // The shared count becomes the number of observations.
                    this.mnObservations = nRows;
                    kMax = nRows - 1;
                }
                // replace unneeded rows with length of zero
                List<string> lstCol = null;
                // Builds validDMap column by column, keyed by header name. Blank, comma-containing
                // or unparseable cells add a message naming the row and column, and only values
                // that parse are stored, so a column with errors ends up shorter.
                for (i = 0; i <= i1; i++)
                {
                    if (myMap.ContainsKey(dataMap["Header"][i]))
                    {
                        validDMap.Add(dataMap["Header"][i], new List<string>());
                        lstCol = validDMap[dataMap["Header"][i]];
                        for (int k = 0; k < cDxN[dataMap["Header"][i]].NRows; k++)
                        {
                            oVal = dataMap[(k + 1).ToString()][i];
                            if (oVal == null || string.IsNullOrEmpty(oVal.ToString()))
                                bRet.Append(String.Format("Invalid value in row {0}, column [{1}].\n",
                                                          k + 1, dataMap["Header"][i]));
                            else if (oVal.ToString().Contains(",")) // BMDS cannot handle commas correctly
                            {
                                bRet.Append("Commas are not recognized by BMDS models.  ");
                                bRet.Append("Either remove all commas or, if the commas are decimal separators, replace them with periods.\n");
                            }
                            else if (!double.TryParse(oVal.ToString(), out d))
                            {
                                bRet.Append(String.Format("Invalid value in row {0}, column [{1}].\n", 
                                                          k + 1, dataMap["Header"][i]));
                            }//tryParse
                            else
                            {
                                lstCol.Add(oVal.ToString());
                            }//else
                        }//for
                    }//if DataMap contained header
                }//for
            }//if
            // An empty builder means every mapped value passed the checks.
            return bRet;
        }

        //Column locations
        public static int m_naColumnCol = 5;
        public static int m_naStandardCol = 4;
        public static int m_naAdvanceCol = 5;
        public static int m_naOptionsCol = 2;

    }//public class CBMDSModel

}
