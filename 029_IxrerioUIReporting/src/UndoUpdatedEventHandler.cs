/*
 * Internal handler signature for undo updates, taking a sender and UndoUpdatedEventArgs.
 */
namespace Ixrerio.UI.Reporting
{
	delegate void UndoUpdatedEventHandler(object sender, UndoUpdatedEventArgs e);
}
