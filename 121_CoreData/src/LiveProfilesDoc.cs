/*
 * An ordered list of LIVE_PROFILE children under a LIVE_PROFILES element. Each accessor builds a
 * fresh LiveProfileDoc and lets the base child-navigation calls fill it, giving null or false when
 * there is no such child. Get scans from GetFirst through GetNext, comparing IDs. Insert and
 * Remove(int) find their anchor through Get, and enumeration wraps the same first/next calls.
 */
using System.Collections;
using Core.Sys;
namespace Core.Data
{
	public class LiveProfilesDoc : XactDoc, IEnumerable, VelroFenDocGetFirst<LiveProfileDoc>
	{
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("LIVE_PROFILES");

		protected override XMLTag EleTag
		{
			get
			{
				return LiveProfilesDoc.TAG_ID;
			}
		}
		public int Count
		{
			get
			{
				return base.GetChildCount();
			}
		}
		/// <summary>
		/// Returns null rather than throwing when the base finds no child at position n.
		/// </summary>
		public LiveProfileDoc this[int n]
		{
			get
			{
				LiveProfileDoc liveProfileDoc = new LiveProfileDoc();
				bool nthChild = base.GetNthChild(n, liveProfileDoc);
				LiveProfileDoc result;
				if (nthChild)
				{
					result = liveProfileDoc;
				}
				else
				{
					result = null;
				}
				return result;
			}
		}
		public LiveProfilesDoc() : base(LiveProfilesDoc.TAG_ID)
		{
		}
		public LiveProfilesDoc(LiveProfilesDoc peer) : base(peer)
		{
		}
		public LiveProfilesDoc(XactDoc parent) : base(parent, LiveProfilesDoc.TAG_ID)
		{
		}
		public void Assign(LiveProfilesDoc peer)
		{
			base.Assign(peer);
		}
		public void Add(LiveProfileDoc liveProfileDoc)
		{
			base.AppendChild(liveProfileDoc);
		}
		/// <summary>
		/// Placement: with ids [1,2,3], Insert(x, 2, true) gives [1,x,2,3] and Insert(x, 2, false)
		/// gives [1,2,x,3]; after the last child it appends. If the id is absent, insertBefore puts
		/// x first (or appends to an empty list) and otherwise appends.
		/// </summary>
		public void Insert(LiveProfileDoc liveProfileDoc, int id, bool insertBefore)
		{
			LiveProfileDoc liveProfileDoc2;
			bool found = this.Get(id, out liveProfileDoc2);
			if (found)
			{
				if (insertBefore)
				{
					base.AddChildBefore(liveProfileDoc2, liveProfileDoc);
				}
				else
				{
					// The same object is passed as the current child and the target, so on success
					// it now refers to the next sibling.
					bool nextChild = base.GetNextChild(liveProfileDoc2, liveProfileDoc2);
					if (nextChild)
					{
						base.AddChildBefore(liveProfileDoc2, liveProfileDoc);
					}
					else
					{
						base.AppendChild(liveProfileDoc);
					}
				}
			}
			else
			{
				if (insertBefore)
				{
					liveProfileDoc2 = new LiveProfileDoc();
					bool firstChild = base.GetFirstChild(liveProfileDoc2);
					if (firstChild)
					{
						base.AddChildBefore(liveProfileDoc2, liveProfileDoc);
						return;
					}
				}
				base.AppendChild(liveProfileDoc);
			}
		}
		/// <summary>
		/// Removes only the first profile with this ID and does nothing when none matches.
		/// </summary>
		public void Remove(int id)
		{
			LiveProfileDoc doc;
			bool found = this.Get(id, out doc);
			if (found)
			{
				this.Remove(doc);
			}
		}
		public void Remove(LiveProfileDoc doc)
		{
			base.RemoveChild(doc, null);
		}
		public void RemoveAll()
		{
			base.RemoveAllChildren();
		}
		/// <summary>
		/// A linear scan in document order; with duplicate IDs the first one wins. On a miss, doc
		/// ends up null.
		/// </summary>
		public bool Get(int id, out LiveProfileDoc doc)
		{
			bool hasFirst = this.GetFirst(out doc);
			if (hasFirst)
			{
				do
				{
					bool idMatches = doc.ID == id;
					if (idMatches)
					{
						return true;
					}
				}
				while (this.GetNext(ref doc));
			}
			return false;
		}
		public bool GetFirst(out LiveProfileDoc doc)
		{
			LiveProfileDoc liveProfileDoc = new LiveProfileDoc();
			bool firstChild = base.GetFirstChild(liveProfileDoc);
			bool result;
			if (firstChild)
			{
				doc = liveProfileDoc;
				result = true;
			}
			else
			{
				doc = null;
				result = false;
			}
			return result;
		}
		public bool GetNext(LiveProfileDoc doc, out LiveProfileDoc nextDoc)
		{
			LiveProfileDoc liveProfileDoc = new LiveProfileDoc();
			bool nextChild = base.GetNextChild(doc, liveProfileDoc);
			bool result;
			if (nextChild)
			{
				nextDoc = liveProfileDoc;
				result = true;
			}
			else
			{
				nextDoc = null;
				result = false;
			}
			return result;
		}
		/// <summary>
		/// Advances doc in place; past the last child it becomes null and the method returns false.
		/// </summary>
		public bool GetNext(ref LiveProfileDoc doc)
		{
			return this.GetNext(doc, out doc);
		}
		public bool GetPrev(LiveProfileDoc doc, out LiveProfileDoc prevDoc)
		{
			LiveProfileDoc liveProfileDoc = new LiveProfileDoc();
			bool prevChild = base.GetPrevChild(doc, liveProfileDoc);
			bool result;
			if (prevChild)
			{
				prevDoc = liveProfileDoc;
				result = true;
			}
			else
			{
				prevDoc = null;
				result = false;
			}
			return result;
		}
		public bool GetPrev(ref LiveProfileDoc doc)
		{
			return this.GetPrev(doc, out doc);
		}
		public int GetPosition(LiveProfileDoc doc)
		{
			return base.GetChildPos(doc);
		}
		public IEnumerator GetEnumerator()
		{
			return new XactDocGetFirstNextEnumerator<LiveProfileDoc>(this);
		}
	}
}
