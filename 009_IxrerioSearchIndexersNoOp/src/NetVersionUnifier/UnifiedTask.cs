namespace Ixrerio.Utils.NetVersionUnifier
{
    using System.Threading.Tasks;

    /// <summary>
    /// Task helpers with one spelling for every .NET version the code builds for
    /// </summary>
    public static class UnifiedTask
    {
        /// <summary>
        /// A task that has already completed with the given result
        /// </summary>
        public static Task<TResult> FromResult<TResult>(TResult result)
        {
            return Task.FromResult(result);
        }
    }
}
