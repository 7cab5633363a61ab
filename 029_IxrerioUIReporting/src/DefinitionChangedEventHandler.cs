/*
 * Declares an internal delegate for handlers that take a sender and DefinitionChangedEventArgs.
 */
namespace Ixrerio.UI.Reporting
{
    delegate void DefinitionChangedEventHandler(object sender, DefinitionChangedEventArgs e);
}
