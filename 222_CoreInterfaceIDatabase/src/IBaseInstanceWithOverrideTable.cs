/*
 * Combines both instance numbers with a settable filtering style between them.
 */
namespace Core.Interface.IDatabase
{
	public interface IBaseInstanceWithOverrideTable : IBaseInstanceTable, IInstanceTable
	{
		/// <summary>Instance filtering behavior</summary>
		InstanceFilterStyleEnum InstanceFilterStyle { get; set; }
	}
}
