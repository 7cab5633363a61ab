using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// Audit trail; Add folds adjacent total-change entries together so the trail does not grow on
	/// every recalculation.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public partial class AuditEntriesDoc : XactDocContainer<AuditEntryDoc>
	{
		static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("AUDIT_ENTRIES");

		#region Constructors

		public AuditEntriesDoc()
			: base(TAG_NAME) { }

		public AuditEntriesDoc([NotNull] AuditEntriesDoc peer)
			: base(peer) { }

		public AuditEntriesDoc([NotNull] XactDoc parent)
			: base(parent, TAG_NAME) { }

		#endregion
		#region Methods

		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}

		public void Assign([NotNull] AuditEntriesDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// For a total-changing operation, walks back from the end, removing EstTotalChanged
		/// entries until a PlaceMark, then removes that mark. The first entry is never removed by
		/// the walk, since the loop stops when no previous entry exists.
		/// </summary>
		public new void Add([NotNull] AuditEntryDoc projAuditDoc)
		{
			// Runs at most once; the loop is used only so that break can leave early.
			while (projAuditDoc.IsTotalChangingOperation)
			{
				AuditEntryDoc lastEntryDoc;
				if (!base.GetLast(out lastEntryDoc)) // NO ENTRIES, SO NOTHING TO DO
					break;
	
				AuditEntryDoc prevAuditEntryDoc;
				while (lastEntryDoc.Type != AuditType.PlaceMark)
				{
					// we know it is a total change, remove any total changes at the end
					if (!GetPrev(lastEntryDoc, out prevAuditEntryDoc))
						break;
					if (lastEntryDoc.Type == AuditType.EstTotalChanged)
						Remove(lastEntryDoc);
					lastEntryDoc = prevAuditEntryDoc;
				}

				// If we got to the start without finding a PlaceMark, lastEntryDoc is left as is.
				// It will just be the first record in the set.
				if (lastEntryDoc.Type == AuditType.PlaceMark)
					Remove(lastEntryDoc); // remove the place mark
				break;
			}

			
			// A total change by the same user right after another one updates that entry's amount
			// and time instead of adding a new entry.
			AuditEntryDoc lastAuditEntryDoc;
			if (
				projAuditDoc.Type == AuditType.EstTotalChanged &&
				GetLast(out lastAuditEntryDoc) &&
				lastAuditEntryDoc.Type == AuditType.EstTotalChanged &&
				lastAuditEntryDoc.UserID == projAuditDoc.UserID
				)
			{
				lastAuditEntryDoc.AfterAmt = projAuditDoc.AfterAmt;
				lastAuditEntryDoc.Time = projAuditDoc.Time;
				return;
			}
			
			AppendChild(projAuditDoc);
		}

		public bool Contains(AuditType auditType)
		{
			foreach (AuditEntryDoc auditEntry in this)
				if (auditEntry.Type == auditType)
					return true;

			return false;
		}
		#endregion
	}
}
