// Stand-in for the spreadsheet host's interop assembly (Microsoft.Office.Interop.Excel). The host
// program cannot run here; this holds only the types and members CTenBerge.doExcelTemplate uses,
// so that the program builds. Nothing implements them: on a machine without the host,
// doExcelTemplate's own registry check reports that it is missing.
namespace Microsoft.Office.Interop.Excel
{
    public enum XlPlatform { xlMacintosh = 1, xlWindows = 2, xlMSDOS = 3 }
    public enum XlAxisType { xlCategory = 1, xlValue = 2, xlSeriesAxis = 3 }
    public enum XlAxisGroup { xlPrimary = 1, xlSecondary = 2 }
    public enum XlScaleType { xlScaleLinear = -4132, xlScaleLogarithmic = -4133 }

    public interface Application
    {
        bool DisplayAlerts { get; set; }
        bool Visible { get; set; }
        Workbooks Workbooks { get; }
    }

    public interface Workbooks
    {
        Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format,
            object Password, object WriteResPassword, object IgnoreReadOnlyRecommended,
            object Origin, object Delimiter, object Editable, object Notify, object Converter,
            object AddToMru, object Local, object CorruptLoad);
    }

    public interface Workbook
    {
        object ActiveSheet { get; }
    }

    public interface Worksheet
    {
        RangeIndexer Range { get; }
        object ChartObjects(object Index);
    }

    /// <summary>Lets callers write Worksheet.Range["A1"].</summary>
    public interface RangeIndexer
    {
        Range this[string cell] { get; }
    }

    public interface Range
    {
        object Value2 { get; set; }
    }

    public interface ChartObjects
    {
        object Item(object Index);
    }

    public interface ChartObject
    {
        Chart Chart { get; }
    }

    public interface Chart
    {
        object Axes(object Type, XlAxisGroup AxisGroup);
    }

    public interface Axis
    {
        XlScaleType ScaleType { get; set; }
    }
}
