/*
 * Internal enum with two values, OP and Taxable; OP is zero.
 */
namespace Ixrerio.UI.PLControls
{
	internal enum LbrRadio
	{
		OP,
		Taxable
	}
}
