/*
 * Adds a profile code and an empty-profile switch to the core table contract.
 */
namespace Core.Interface.ITables
{
	public interface IBaseProfileTable : ICoreTable
	{
		bool AllowEmptyProfile { get; set; }
		string Profile { get; }
	}
}
