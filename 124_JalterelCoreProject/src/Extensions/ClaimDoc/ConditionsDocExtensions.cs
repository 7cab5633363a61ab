using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary>
    /// IConditionsDoc extensions.
    /// </summary>
    public static class ConditionsDocExtensions
    {
        /// <summary>
        /// Copies the source to destination.
        /// </summary>
        /// <param name="source">Source.</param>
        /// <param name="dest">Destination.</param>
        public static void CopyTo(this IConditionsDoc source, IConditionsDoc dest)
        {
            // PriorCondition is the only field copied, so it is the only field the destination
            // takes from the source.
            dest.PriorCondition = source.PriorCondition;
		}
    }
}
