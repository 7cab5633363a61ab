/*
 * Index values for price list protection flags and graphic source options.
 */
namespace Ixrerio.Data.PLDoc
{
	public enum PriceListFlagIndexes
	{
		ProtectModify	= 0,
		ProtectDelete	= 1,
		ProtectDuplicate= 2,
		PasswordProtected = 3
	}


	public enum GraphicSource
	{
		Ixrerio = 0,
		Custom = 1
	}
}
