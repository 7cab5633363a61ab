/*
 * Progress callback carrying only a text description of the action.
 */
namespace Jalterel.Core.Report
{
    public delegate void PrintProgressHandler(string action);
}
