/*
 * Actions numbered None = 0, Removed = 1, Added = 2, Matched = 3.
 */
namespace Ixrerio.Data.ProjDoc
{
	public enum QRDataActionType
	{
		None = 0,
		Removed = 1,
		Added = 2,
		Matched = 3
    }
}
