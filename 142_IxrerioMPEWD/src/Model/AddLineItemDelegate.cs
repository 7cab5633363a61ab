/*
 * Delegate type for a callback that receives one TransferItemDoc and returns nothing.
 */
using Ixrerio.Busi.Transfer;
namespace Ixrerio.MP.EWD.Model
{
	public delegate void AddLineItemDelegate(TransferItemDoc itemToAdd);
}
