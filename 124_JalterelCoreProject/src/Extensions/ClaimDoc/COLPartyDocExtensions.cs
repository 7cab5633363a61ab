using Jalterel.Core.Project.ClaimDoc;

namespace Jalterel.Core.Project.Extensions.ClaimDoc
{
    /// <summary>
    /// ICOLPartyDoc extensions.
    /// </summary>
    public static class COLPartyDocExtensions
    {
        /// <summary>
        /// Copies the source to destination.
        /// </summary>
        /// <param name="source">Source.</param>
        /// <param name="dest">Destination.</param>
        public static void CopyTo(this ICOLPartyDoc source, ICOLPartyDoc dest)
        {
            // All four party fields are overwritten, so a blank source clears the destination's
            // party details.
            dest.Address = source.Address;
            dest.InsuredBy = source.InsuredBy;
            dest.IsInsured = source.IsInsured;
            dest.Name = source.Name;
        }
    }
}
