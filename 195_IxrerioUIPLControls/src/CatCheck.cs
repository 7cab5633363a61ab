/*
 * Internal enum naming three check values: OP, Taxable and IgnorePrint.
 */
namespace Ixrerio.UI.PLControls
{
	internal enum CatCheck
	{
		OP,
		Taxable,
		IgnorePrint
	}
}
