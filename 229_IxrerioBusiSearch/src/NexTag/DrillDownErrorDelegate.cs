/*
 * Callback reporting a drill-down error together with the requested URL and response text.
 */
namespace Ixrerio.Busi.Search.NexTag
{
    public delegate void DrillDownErrorDelegate(IDrillDownError error, string url, string response);
}
