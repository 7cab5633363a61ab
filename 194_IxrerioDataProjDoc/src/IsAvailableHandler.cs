/*
 * Callback that answers whether a given AvailableEnum value is available.
 */
using Core.Interface.ITables;
namespace Ixrerio.Data.ProjDoc
{
	public delegate bool IsAvailableHandler(AvailableEnum ae);
}
