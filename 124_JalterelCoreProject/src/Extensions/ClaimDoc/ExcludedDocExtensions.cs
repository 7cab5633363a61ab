using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary>
    /// IExcludedDoc extensions.
    /// </summary>
    public static class ExcludedDocExtensions
    {
        /// <summary>
        /// Copies the source to destination.
        /// </summary>
        /// <param name="source">Source.</param>
        /// <param name="dest">Destination.</param>
        public static void CopyTo(this IExcludedDoc source, IExcludedDoc dest)
        {
            // Building and contents damage are copied along with their values, so excluded amounts
            // stay paired with the values they belong to.
            dest.BuildingDamage = source.BuildingDamage;
            dest.BuildingValue = source.BuildingValue;
            dest.ContentsDamage = source.ContentsDamage;
            dest.ContentsValue = source.ContentsValue;
        }
    }
}
