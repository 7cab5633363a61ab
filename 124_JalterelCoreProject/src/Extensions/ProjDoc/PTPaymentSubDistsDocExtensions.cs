/*
 * Collection helpers for payment sub-distributions. CopyTo clears dest and refills it with new
 * items from dest.CreateItem, each filled by the single-item CopyTo, so copying a collection onto
 * itself empties it. GetBySubCoverageId returns the first match or null.
 */
namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using System.Linq;

    using Jalterel.Core.Project.ProjDoc;

    public static class PTPaymentSubDistsDocExtensions
    {
        #region Copy

        public static void CopyTo(this IPTPaymentSubDistsDoc source, IPTPaymentSubDistsDoc dest)
        {
            dest.Items.Clear();
            foreach (var item in source.Items)
            {
                var newDoc = dest.CreateItem();
                item.CopyTo(newDoc);
                dest.Items.Add(newDoc);
            }
        }

        public static IPTPaymentSubDistDoc GetBySubCoverageId(this IPTPaymentSubDistsDoc source, int subCoverageId)
        {
            return source.Items.FirstOrDefault(x => x.SubCoverageID == subCoverageId);
        }

        #endregion
    }
}
