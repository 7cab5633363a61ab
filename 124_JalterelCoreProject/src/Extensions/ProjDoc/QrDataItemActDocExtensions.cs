namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    /// <summary>
    /// The IQrDataItemActDoc Extensions class
    /// </summary>
    public static class QrDataItemActDocExtensions
    {
        /// <summary>
        /// Copies the Source document to the Destination document without failure.
        /// </summary>
        /// <param name="source">The Source Document</param>
        /// <param name="dest">The Destination Document</param>
        public static void CopyTo(this Jalterel.Core.Project.ProjDoc.IQrDataItemActDoc source, Jalterel.Core.Project.ProjDoc.IQrDataItemActDoc dest)
        {
            // All six fields are copied, Activity included, so GetItemActDoc on the destination
            // finds the same acts.
            dest.RCV = source.RCV;
            dest.Depreciation = source.Depreciation;
            dest.ACV = source.ACV;
            dest.Activity = source.Activity;
            dest.Reason = source.Reason;
            dest.DataActionType = source.DataActionType;
        }
    }
}
