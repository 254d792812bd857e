namespace BMDS20
{
    /// <summary>
    /// This class keeps track of model type orientation in a given excel worksheet.
    /// </summary>
    public class arrOrientation
    {
        /// <summary>
        /// This is the last worksheet row used, kept apart from the source row that is copied from.
        /// </summary>
        private int nLastRowXL = 0;

        public int LastRowXL
        {
            get { return nLastRowXL; }
            set { nLastRowXL = value; }
        }
        /// <summary>
        /// int for excell Sheet row source is to be copied from in excel
        /// </summary>
        private int nSrcRowXL = 0;

        public int SrcRowXL
        {
            get { return nSrcRowXL; }
            set { nSrcRowXL = value; }
        }

        /// <summary>
        /// int for excell Sheet Column
        /// </summary>
        private int nSrcColXL = 0;

        public int SrcColXL
        {
            get { return nSrcColXL; }
            set { nSrcColXL = value; }
        }

    }
}
