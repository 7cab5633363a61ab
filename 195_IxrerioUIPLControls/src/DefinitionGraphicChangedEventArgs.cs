/*
 * Declares a handler signature taking a sender and DefinitionGraphicChangedEventArgs.
 */
namespace Ixrerio.UI.PLControls
{
	public delegate void DefinitionGraphicChangedEventHandler (object sender,
		DefinitionGraphicChangedEventArgs definitionGraphicChangedEventArgs);
}
