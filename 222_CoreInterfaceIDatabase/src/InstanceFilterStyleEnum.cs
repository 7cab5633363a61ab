/*
 * Ways of choosing between instance and base instance rows, with fixed numeric values.
 */
namespace Core.Interface.IDatabase
{
	public enum InstanceFilterStyleEnum
	{
		InstanceOnly		= 0,
		BaseInstanceOnly	= 1,
		BaseInstanceWithOverride = 2,
	}
}
