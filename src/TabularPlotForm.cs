namespace BMDS20
{
    /// <summary>
    /// Holds the columns of the graph tables that sumryGraphForm.InitVariables reads: the
    /// caption, the picture file and the plot file.
    /// </summary>
    public class TabularPlotForm : BMDS.BMDSForm
    {
        public enum eGraphParam { eNo = 0, eFile = 1, eCap = 2 }
    }
}
