/*
 * Carries whether a supplement correction is needed, with any error message and exception.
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
