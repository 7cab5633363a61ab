/*
 * Internal handler signature for resizing a token to its font, taking a sender and
 * ResizeToFontEventArgs.
 */
namespace Ixrerio.UI.Reporting
{
	delegate void ResizeTokenToFontEventHandler(object sender, ResizeToFontEventArgs e);
}
