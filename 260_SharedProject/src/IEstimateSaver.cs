/*
 * Single operation to save an estimate, reporting success as a bool.
 */
namespace Shared.Project
{
    public interface IEstimateSaver
    {
        bool SaveEstimate();
    }
}
