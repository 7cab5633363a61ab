namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    /// <summary>
    /// PTSubDeductDoc Extensions
    /// </summary>
    public static class PTSubDeductDocExtensions
    {
        /// <summary>
        /// Copies the Source to the Destination
        /// </summary>
        /// <param name="source">The Source Document</param>
        /// <param name="dest">The Destination Document</param>
        public static void CopyTo(this Jalterel.Core.Project.ProjDoc.IPTSubDeductDoc source, Jalterel.Core.Project.ProjDoc.IPTSubDeductDoc dest)
        {
            // All fields are copied, SubCovID included, so the destination takes the source's
            // identity. The lookups in the collection extensions match on SubCovID.
            dest.SubCovID = source.SubCovID;
            dest.ExcessACV = source.ExcessACV;
            dest.ExcessRC = source.ExcessRC;
            dest.SingleLimit = source.SingleLimit;
            dest.AggregateLimit = source.AggregateLimit;
            dest.ACVOverage = source.ACVOverage;
            dest.RCOverage = source.RCOverage;
            dest.AcvAtAggregateLimit = source.AcvAtAggregateLimit;
            dest.RcAtAggregateLimit = source.RcAtAggregateLimit;
        }
    }
}
