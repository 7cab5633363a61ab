/*
 * Declares the callback signature raised when a category is selected, carrying its event
 * arguments.
 */
namespace Ixrerio.UI.EWD.XactContents
{
    public delegate void CategorySelectedHandler(object sender, CategorySelectedEventArgs e);
}
