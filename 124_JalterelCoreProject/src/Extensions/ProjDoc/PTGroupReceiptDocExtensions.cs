/*
 * Copies one group receipt's ID, date, total, note and paid-on-check value onto another receipt
 * object.
 */
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class PTGroupReceiptDocExtensions
    {
        #region Extension Methods
        public static void CopyTo(this IPTGroupReceiptDoc source, IPTGroupReceiptDoc dest)
        {
            // The ID is copied too, so ContainsRecID on the destination group finds the same
            // receipt IDs as on the source.
            dest.ID = source.ID;
            dest.Date = source.Date;
            dest.Total = source.Total;
            dest.Note = source.Note;
            dest.PaidOnCheck = source.PaidOnCheck;
        }//EndCopyTo
        #endregion

    }//EndStaticClass


}//EndNameSpace
