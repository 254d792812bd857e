/*
 * Holds the settings for one model run: the requested action, the last action taken, model name
 * and group, data and option file paths, a caption and a map from string keys to string lists. The
 * helper methods check whether each file path is set and present on disk, and count map entries
 * with a null map counted as empty.
 */
using System;
using System.Collections.Generic;

namespace BMDS20
{
    public enum eToDo { NotDefined, SingleRun, BatchRun, run, create, view, edit };
    public enum eLastAct { none, FirstInit, saved, Executed, cancelled, savedChgCol, OKed };

    public class CRunParams : ICloneable
    {
        private eToDo whatTodo;
        private eLastAct doneWhat;
        private string sModelName = "";
        private string sModelGroup = "";
        private string sDataFilename = "";
        private string sOptionFilename = "";
        private string sCaption = "";
        /// <summary>
        /// The constructor replaces this empty map with its argument, which may be null; DMCount
        /// then returns 0.
        /// </summary>
        private Dictionary<string, List<string>> dataMap = new Dictionary<string, List<string>>();

        /// <summary>
        /// doneWhat is not set here, so it starts as eLastAct.none, the enum's zero value, and the
        /// caption stays empty.
        /// </summary>
        public CRunParams(eToDo td, string mN, string mG, string dF, string oF, Dictionary<string, List<string>> dm)
        {
            whatTodo = td;
            sModelName = mN;
            sModelGroup = mG;
            sDataFilename = dF;
            sOptionFilename = oF;
            dataMap = dm;
        }

        #region ICloneable Members

        /// <summary>
        /// MemberwiseClone copies field values only, so a clone shares the same data map object: a
        /// key added through either copy shows in both.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion

        public eToDo doWhat
        {
            set { whatTodo = value; }
            get { return whatTodo; }
        }

        public eLastAct DoneWhat
        {
            set { doneWhat = value; }
            get { return doneWhat; }
        }

        public Dictionary<string, List<string>> Datamap
        {
            get { return dataMap; }
            set { dataMap = value; }
        }

        public string ModelName
        {
            get { return sModelName; }
            set { sModelName = value; }
        }

        public string ModelGroup
        {
            set { sModelGroup = value; }
            get { return sModelGroup; }
        }

        public string DaxFile
        {
            set { sDataFilename = value; }
            get { return sDataFilename; }
        }

        public string OptionFile
        {
            set { sOptionFilename = value; }
            get { return sOptionFilename; }
        }

        /// <summary>
        /// A null or empty path gives false without touching the disk; otherwise File.Exists
        /// decides, and it also gives false for a directory or an unreadable path.
        /// </summary>
        public bool daxExist()
        {
            return ((!isEmptyDataFile()) ? (System.IO.File.Exists(sDataFilename)) : false);
        }

        public bool optionExist()
        {
            return ((!isEmptyOptFile()) ? (System.IO.File.Exists(OptionFile)) : false);
        }

        public int DMCount()
        {
            return ((dataMap != null) ? dataMap.Count : 0);
        }

        public bool isEmptyDataFile()
        {
            return (String.IsNullOrEmpty(sDataFilename));
        }

        public bool isEmptyOptFile()
        {
            return (String.IsNullOrEmpty(OptionFile));
        }

        public string Caption
        {
            get { return sCaption; }
            set { sCaption = value; }
        }
    }
}
