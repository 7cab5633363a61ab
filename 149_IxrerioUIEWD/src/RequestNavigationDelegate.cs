/*
 * Declares the callback signature for navigation requests raised with estimate navigation event
 * arguments.
 */
namespace Ixrerio.UI.EWD
{
    public delegate void RequestNavigationDelegate(object sender, EstimateNavigationEventArgs e);
}
