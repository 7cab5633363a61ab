/*
 * Drill-down kinds for search results; None is the zero default.
 */
namespace Jalterel.Core.Project
{
    //==================================================================================
    public enum DrillDownEnum
    {
        None,
        RetiredItem,
    }
}
