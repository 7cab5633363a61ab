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
        LeftAndButton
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
        Summary
    }
}
