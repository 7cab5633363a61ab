/*
 * Bare response that reports only whether the call succeeded.
 */
namespace Ixrerio.Data.NetworkingModels
{
    public class SimpleResponse
    {
        public bool Success { get; set; }
    }
}
