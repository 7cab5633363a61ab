namespace Ixrerio.Busi.ProjMan
{
    public enum ElementType
    {
        Phase,
        Task
    }

    public enum GanttChartElementLocation
    {
        Top,
        Left,
        Center,
        Button,
        LeftAndButton,
        // Named by 050 (Ixrerio.Rpt.DataParse: the Gantt chart's PDF pages), which no version of the enum held; added at the end, no number moved.
        Excluded,
        RowHeader,
        Row,
        Header,
        HeaderRow,
        FloatingHeader,
        Add,
        Deduct
    }

    /// <summary>
    /// Event carrying a single string value.
    /// </summary>
    public delegate void StringEventHandler(string theString);

    /// <summary>
    /// Unit shown in the chart's top header.
    /// </summary>
    public enum TopHeaderDisplay
    {

        Months,
        Weeks,
        Days,
        // Named by GanttChartHelper (the year view's taller header rows), which the enum did not hold;
        // added at the end, no number moved.
        Years,
    }

    public enum GanttChartType
    {
        Detail,
        Summary,
        // Named by 005 (Ixrerio.MP.ProjMan: the schedule uploaded to XactAnalysis), which no version of the enum held; added
        // at the end, no number moved.
        Timeline
    }
}
