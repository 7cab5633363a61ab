/*
 * Public handler signature for clicks on a search item, taking a sender and
 * SearchItemClickedEventArgs.
 */
namespace Ixrerio.UI.Reporting
{
    public delegate void SearchItemClickedEventHandler(object sender, SearchItemClickedEventArgs e);
}
