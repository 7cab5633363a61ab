/*
 * Internal enum naming three labor amounts: wage, overhead and retail.
 */
namespace Ixrerio.UI.PLControls
{
	internal enum CmpLabAmts
	{
		WorkersWage,
		Overhead,
		RetailLabor
	}
}
