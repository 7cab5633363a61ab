/*
 * Internal enum naming three screen choices: Add, Item and Assembly.
 */
namespace Ixrerio.UI.PLControls
{
	internal enum UIScr
	{
		Add,
		Item,
		Assembly
	}
}
