/*
 * Declares an internal delegate for handlers that take a sender and EditSectionHeaderEventArgs.
 */
namespace Ixrerio.UI.Reporting
{
    delegate void EditSectionHeaderEventHandler(object sender, EditSectionHeaderEventArgs e);
}
