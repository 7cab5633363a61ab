/*
 * Copies a receipt's purchase date together with its Guid, file name, description, data and
 * External flag onto another receipt by direct property assignment.
 */
using Jalterel.Core.Project.SollaTro;

namespace Jalterel.Core.Project.Extensions.SollaTro
{
    public static class ReceiptDocExtensions
    {
        public static void CopyTo(this IReceiptDoc source, IReceiptDoc dest)
        {
            dest.DatePurchased = source.DatePurchased;
            dest.Guid = source.Guid;
            dest.FileName = source.FileName;
            dest.Description = source.Description;
            dest.Data = source.Data;
            dest.External = source.External;
        }
    }
}
