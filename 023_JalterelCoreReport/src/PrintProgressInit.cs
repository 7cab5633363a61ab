/*
 * Event-style callback with a sender and a PrintProgress argument.
 */
namespace Jalterel.Core.Report
{
    public delegate void PrintProgressInit(object sender, PrintProgress e);
}
