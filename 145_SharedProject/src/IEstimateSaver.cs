/*
 * Single-operation contract for saving an estimate, with a bool result.
 */
namespace Shared.Project
{
    public interface IEstimateSaver
    {
        bool SaveEstimate();
    }
}
