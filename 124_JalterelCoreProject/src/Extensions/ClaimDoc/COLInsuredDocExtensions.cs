using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary>
    /// ICOLInsuredDoc extensions.
    /// </summary>
    public static class COLInsuredDocExtensions
    {
        /// <summary>
        /// Copies the source to destination.
        /// </summary>
        /// <param name="source">Source.</param>
        /// <param name="dest">Destination.</param>
        public static void CopyTo(this ICOLInsuredDoc source, ICOLInsuredDoc dest)
        {
            // Advised and DateAdvised travel together, as do HasAttorney and Attorney; copying one
            // without its partner would leave the destination inconsistent.
            dest.Advised = source.Advised;
            dest.Attorney = source.Attorney;
            dest.DateAdvised = source.DateAdvised;
            dest.HasAttorney = source.HasAttorney;
        }
    }


}
