using Jalterel.Core.Project.ClaimDoc;
using System;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary> IBSServicesDoc helpers. </summary>
    public static class BSServicesDocExtensions
    {
        /// <summary> Returns the total. </summary>
        public static double GetTotal(this IBSServicesDoc doc)
        {
            // Rounded to cents. Example: 2.5 hours at 85.33 gives 213.325, which rounds to 213.32
            // with the default banker's rounding, if the double is stored exactly.
            return Math.Round(doc.Rate * doc.Hours, 2);
        }
    }
}
