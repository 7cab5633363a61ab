/*
 * Shared names of the instance and base instance columns.
 */
namespace Core.Interface.IDatabase
{
	public class Constants
	{
		public const string INSTANCE_COL		= "instance";
		public const string BASE_INSTANCE_COL	= "base_instance";
	}
}
