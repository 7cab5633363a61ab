/*
 * Derives an audit entry's before-values from the previous entry in its parent list, and
 * classifies which audit types count as total-changing. Also copies every stored field of an
 * entry.
 */
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ProjDoc;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
	public static class AuditEntryDocExtensions
	{
        /// <summary>
        /// The before amount is not stored: it is the previous entry's AfterAmt, or 0.0 when
        /// GetPrevious finds none.
        /// </summary>
        public static double GetBeforeAmt(this IAuditEntryDoc auditEntry, IAuditEntriesDoc parent)
        {
            var prevEntry = parent.Items.GetPrevious(auditEntry);
            if (prevEntry != null)
                return prevEntry.AfterAmt;
            else return 0.0;
        }

        /// <summary>
        /// Same rule for the item count: the previous entry's AfterItemCount, or 0.
        /// </summary>
        public static int GetBeforeItemCount(this IAuditEntryDoc auditEntry, IAuditEntriesDoc parent)
        {
            var prevEntry = parent.Items.GetPrevious(auditEntry);
            if (prevEntry != null)
                return prevEntry.AfterItemCount;
            else return 0;
        }

        /// <summary>
        /// Returns true for the listed operation types and false for any other.
        /// AuditEntriesDocExtensions.Add uses it to drop EstTotalChanged entries back to the last
        /// PlaceMark before recording such an operation.
        /// </summary>
        internal static bool GetIsTotalChangingOperation(this IAuditEntryDoc doc)
        {
            switch (doc.Type)
            {
                case AuditType.Reprice:
                case AuditType.SketchElectricalWiz:
                case AuditType.Macro:
                case AuditType.Factor:
                case AuditType.SketchPlumbingWiz:
                case AuditType.SketchInsulationWiz:
                case AuditType.SketchHVACWiz:
                case AuditType.PasteFromClipBoard:
                case AuditType.XactContentsExcelImport:
                case AuditType.ContentsCollaborationInvetorySubmitted:
                case AuditType.ContentsCollaborationAddlInfoSubmitted:
                case AuditType.SketchTemplateImport:
                case AuditType.PasteItemFromClipBoard:
                case AuditType.PasteGroupingFromClipBoard:
                case AuditType.ContentsCollaborationReceiptSubmitted:
                    return true;

                default:
                    return false;
            }
        }
        /// <summary>
        /// Copies every stored field. Before-values need no copying because they are derived from
        /// list neighbours.
        /// </summary>
        public static void CopyTo(this IAuditEntryDoc source, IAuditEntryDoc dest)
		{
			dest.Time = source.Time;
			dest.UserID = source.UserID;
			dest.XID = source.XID;
			dest.UserName = source.UserName;
			dest.Type = source.Type;
			dest.From = source.From;
			dest.To = source.To;
			dest.Note = source.Note;
			dest.Extra1 = source.Extra1;
			dest.Extra2 = source.Extra2;
			dest.Extra3 = source.Extra3;
			dest.SessionNum = source.SessionNum;
			dest.AfterAmt = source.AfterAmt;
			dest.AfterItemCount = source.AfterItemCount;
		}
	}
}
