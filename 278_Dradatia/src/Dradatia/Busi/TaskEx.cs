/*
 * Returns an already completed task holding the given result by passing it to Task.FromResult.
 */
namespace Dradatia.Busi
{
    using System.Threading.Tasks;

    internal static class TaskEx
    {
        internal static Task<TResult> FromResult<TResult>(TResult result)
        {
            return Task.FromResult(result);
        }
    }
}
