/*
 * Callback contract that receives progress as an integer percentage.
 */
namespace Shared.Interfaces
{
	public interface IProgressPercentChangeHandler
	{
		void UpdateProgress(int percentage);
	}
}
