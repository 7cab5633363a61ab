/*
 * Converts a foundation sill choice (automatic, add, or none) into its localized label, and
 * returns the enum name for any value without a case.
 */
using Sketch.CoreEnumerations;
using Shared.Res;

namespace Shared.Extensions
{
    public static class FoundationSillIDExtensions
    {
        public static string DisplayDString(this FoundationSillID id)
        {
            switch(id)
            {
                case FoundationSillID.Automatic: return RS.AUTO_FOUNDATION_SILL;
                case FoundationSillID.Yes:       return RS.ADD_FOUNDATION_SILL;
                case FoundationSillID.No:        return RS.NO_FOUNDATION_SILL;
                default: return id.ToString();
            }
        }
    }
}
