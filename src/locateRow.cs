namespace BMDS20
{
    /// <summary>
    /// locateRow class is used in generating arr_orientation information in study.xml
    /// arr_orientation is used in writing ms excel array sheet 
    /// </summary>
    public class locateRow
    {
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
        /// <summary>
        /// int for the source row
        /// </summary>
        private int nSrcRow = 0;

        /// <summary>
        /// This is the source row for the entry; it stays 0 unless it is set.
        /// </summary>
        public int NSrcRow
        {
            get { return nSrcRow; }
            set { nSrcRow = value; }
        }
        /// <summary>
        /// bool flag is selected to print
        /// </summary>
        private bool bSelected = false;

        public bool Selected
        {
            get { return bSelected; }
            set { bSelected = value; }
        }
        /// <summary>
        /// string for Notes
        /// </summary>
        private string description = "";

    }
}
