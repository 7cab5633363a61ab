/*
 * Public handler signature raised when a report object is selected, taking a sender and
 * ReportObjectSelectedEventArgs.
 */
namespace Ixrerio.UI.Reporting
{
	public delegate void ReportObjectSelectedEventHandler(object sender, ReportObjectSelectedEventArgs e);
}
