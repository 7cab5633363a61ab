using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// Summarizes a list of session states
	/// </summary>
	public partial class SessionStatsDoc : XactDocContainer<SessionDoc>
	{
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SESSION_STATS");

		/// <summary>
		/// A value of -1 marks the cached child count as stale, and Count reloads it on the next
		/// read.
		/// </summary>
		private int _numSessions = -1;

		public SessionStatsDoc()
			: base(TAG_NAME)
		{
		}

		public SessionStatsDoc(SessionStatsDoc peer)
			: base(peer)
		{
		}

		public SessionStatsDoc(XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}

		protected override XMLTag EleTag
		{
			get
			{
				return TAG_NAME;
			}
		}

		public void Assign(SessionStatsDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// The child is appended first, so Count already includes the new session and the IDs run
		/// 1, 2, 3 in append order.
		/// </summary>
		public void Add(SessionDoc doc)
		{
			this.AppendChild(doc);
			// The cache must be cleared before Count is read below, or the new session would reuse
			// the previous ID.
			_numSessions = -1;

			// set unique ID attr
			doc.ID = Count;
		}

		public int Count
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get
			{
				if (_numSessions < 0)
				{
					_numSessions = GetChildCount();
				}
				return _numSessions;
			}
		}

		/// <summary>
		/// Get the start and end docs for a given ownership number
		/// </summary>
		/// <param name="ownershipNum">ownership number to look for</param>
		/// <param name="startDoc">first session of that ownership</param>
		/// <param name="endDoc">last session of that ownership</param>
		/// <returns>true if got the docs, false if not</returns>
		public bool GetNthOwner(int ownershipNum, out SessionDoc startDoc, out SessionDoc endDoc)
		{
			// Ownership numbers start at 0 for the first user. Each change of UserID between
			// neighbouring sessions starts the next ownership, so users A, A, B, A give ownerships
			// 0, 0, 1, 2.
			if (GetFirst(out startDoc))
			{
				int recCount = 0;
				int recEnd = this.Count; // count of all recs

				int curOwnershipNum = 0;
				bool found = false;

				// Holds the user ID of the previous session, so each session is compared with its
				// neighbour.
				string prevUserID = startDoc.UserID;

				do
				{
					++recCount;

					// increment ownership count
					if (startDoc.UserID != prevUserID)
					{
						++curOwnershipNum;
						prevUserID = startDoc.UserID;
					}

					// done if found
					if (ownershipNum == curOwnershipNum)
					{
						found = true;
						break;
					}
				}
				while (GetNext(ref startDoc));


				if (found)
				{
					// startDoc = first SessionDoc in this ownership

					// if no end time, it is still in queue
					if (startDoc.EndTime.IsEmpty && recCount == recEnd)
					{
						endDoc = null;
						return false;
					}

					// find ownership endDoc = last SessionDoc in this ownership
					endDoc = new SessionDoc();
					// endDoc is a separate wrapper that is moved along the list, so startDoc keeps
					// pointing at the first session of the ownership.
					endDoc.CloneReferenceFrom(startDoc);

					while(true)
					{
						SessionDoc nextDoc;
						if (!GetNext(endDoc, out nextDoc))
						{
							break;
						}

						++recCount;

						// Stops at the first different user, or before the final session if it is
						// still open, leaving endDoc on the last completed session of that user.
						if (nextDoc.UserID != startDoc.UserID || (nextDoc.EndTime.IsEmpty && recCount == recEnd))
						{
							break;
						}
						else
						{
							endDoc.CloneReferenceFrom(nextDoc);
						}
					}

					return true;
				}

			}

			startDoc = endDoc = null;
			return false;
		}

	}
}
