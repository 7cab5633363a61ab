/*
 * Receiver of progress updates given as an integer percentage.
 */
namespace Shared.Interfaces
{
    public interface IProgressPercentChangeHandler
    {
        void UpdateProgress(int percentage);
    }
}
