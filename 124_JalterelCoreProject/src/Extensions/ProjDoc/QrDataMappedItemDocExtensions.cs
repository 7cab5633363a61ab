/*
 * Copies a mapped item's current ID, original ID and type onto another item document, overwriting
 * what dest held.
 */
namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    using global::System.Linq;

    using Jalterel.Core.Project.ProjDoc;

    public static class QrDataMappedItemDocExtensions
    {
        public static void CopyTo(this IQrDataMappedItemDoc source, IQrDataMappedItemDoc dest)
        {
            dest.CurrentID = source.CurrentID;
            dest.OriginalID = source.OriginalID;
            dest.Type = source.Type;
        }
    }
}
