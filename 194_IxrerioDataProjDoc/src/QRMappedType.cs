/*
 * Mapping states; Added = 2 and Removed = 3, the reverse of QRDataActionType.
 */
namespace Ixrerio.Data.ProjDoc
{
	public enum QRMappedType
	{
		None = 0,
		Mapped = 1,
		Added = 2,
		Removed = 3
    }
}
