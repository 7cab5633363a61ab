/*
 * Outcomes of a PreWriteDataRow check, with fixed numeric values.
 */
namespace Core.Interface.IDatabase
{
	public enum PreWriteResultEnum
	{
		Continue	= 0,
		Skip		= 1,
		Fail		= 2,
	}
}
