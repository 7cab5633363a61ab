namespace Jalterel.Core.Project.Extensions.Contact
{
    using System;
    using Jalterel.Core.Project.Contact;

    /// <summary>
    /// Claim rep document extensions
    /// </summary>
    public static class ClaimRepDocExtensions
    {
        /// <summary>
        /// Copies the source to the destination claim rep
        /// </summary>
        /// <param name="source">The source claim rep.</param>
        /// <param name="dest">The destination claim rep.</param>
        public static void CopyTo(this IClaimRepDoc source, IClaimRepDoc dest)
        {
            dest.AdjusterNumber = source.AdjusterNumber;
            dest.AdjusterFCN = source.AdjusterFCN;
            dest.AdjusterTaxID = source.AdjusterTaxID;
            // The claim rep fields are set first, and then all the shared contact fields are
            // copied.
            ContactDocExtensions.CopyTo(source, dest);
        }
    }
}
