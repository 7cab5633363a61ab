/*
 * Plain result holder for a flag, a message and an exception, defaulting to false and null.
 */
using System;
namespace Shared.Data
{
    public class SupplementCorrectionNeededResult
    {
        public bool IsSupplementCorrectionNeeded { get; set; }
        public string ErrorMessage { get; set; }
        public Exception Exception { get; set; }
    }
}
