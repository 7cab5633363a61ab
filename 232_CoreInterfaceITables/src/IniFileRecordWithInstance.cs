/*
 * An IniFileRecord that also carries the instance number the setting belongs to.
 */
namespace Core.Interface.ITables
{
	public class IniFileRecordWithInstance : IniFileRecord
	{
		public int Instance { get; set; }
	}
}
