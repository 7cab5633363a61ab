/*
 * Keeps an ordered list of question section items and moves them to and from an
 * XVQuestionSectionItemsInfoDoc. Loading walks the document with one reused item document through
 * GetFirst and GetNext and copies each entry into a new item. FillDoc goes the other way, creating
 * one item document per entry. Items can be looked up by position or by tag, compared with a
 * document or a peer list, and summed by percent.
 */
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Data.XV {

	public class QuestionSectionItemsInfo {
		#region Fields

		private List<QuestionSectionItemInfo> _items = new List<QuestionSectionItemInfo>();

		#endregion ............................. Fields

		#region Constructors

		public QuestionSectionItemsInfo() {
		}

		public QuestionSectionItemsInfo([NotNull] XVQuestionSectionItemsInfoDoc itemsDoc) {
			LoadFromDoc(itemsDoc);
		}

		#endregion ......................... Constructors

		#region Properties

		public int Count {
			get { return (_items.Count); }
		}

		public QuestionSectionItemInfo this[int index] {
			get { return (_items[index]); }
			set { _items[index] = value; }
		}

		/// <summary>
		/// A linear search that returns the first item with the tag, or null when none matches;
		/// when tags repeat, the later items are never returned.
		/// </summary>
		public QuestionSectionItemInfo this[string tag] {
			get {
				foreach (QuestionSectionItemInfo item in _items) {
					if (item.Tag == tag) {
						return (item);
					}
				}

				return null;
			}
		}

		#endregion ........................... Properties

		#region Methods

		public void Add(QuestionSectionItemInfo item) {
			_items.Add(item);
		}

		public void Clear() {
			_items.Clear();
		}

		/// <summary>
		/// Checks that every peer tag appears somewhere in this list, matching by tag only. A peer
		/// with more items than this list fails at once, so repeated peer tags can give false even
		/// when each tag is present. An empty peer returns true.
		/// </summary>
		public bool ContainsAllPeerOptions([NotNull] QuestionSectionItemsInfo peer) {
			int nPeerCount = peer.Count;
			int nItems = Count;
			if (nPeerCount > nItems) {
				return false;
			}
			for (int nPeer = 0; nPeer < nPeerCount; nPeer++) {
				string peerTag = peer[nPeer].Tag;
				bool found = false;
				for (var i = 0; i < nItems; i++) {
					var tag = this[i].Tag;
					if (tag == peerTag) {
						found = true;
						break;
					}
				}

				if (!found) {
					return false;
				}
			} // end of for each item in the peer list

			return true;
		}

		public void Remove(QuestionSectionItemInfo item) {
			_items.Remove(item);
		}

		/// <summary>
		/// Requires equal counts, then looks up each document entry by tag and compares all four
		/// fields. A missing tag or any differing field returns false, and an empty document
		/// against an empty list returns true.
		/// </summary>
		public bool CompareTo([NotNull] XVQuestionSectionItemsInfoDoc qsItemsDoc) {
			if (qsItemsDoc.GetCount() != Count) {
				return false;
			}

			XVQuestionSectionItemInfoDoc qsItemDoc = qsItemsDoc.CreateItemInfoDoc();
			if (qsItemsDoc.GetFirst(qsItemDoc)) {
				do {
					QuestionSectionItemInfo qs = this[qsItemDoc.Tag];
					if (qs == null || !qs.CompareTo(qsItemDoc))
						return (false);
				} while (qsItemsDoc.GetNext(qsItemDoc, qsItemDoc));
			}

			return (true);
		}

		/// <summary>
		/// Items are appended, so loading keeps any earlier contents. The same tempDoc is passed to
		/// every GetNext call, so its fields are copied into a fresh item on each pass.
		/// </summary>
		private void LoadFromDoc([NotNull] XVQuestionSectionItemsInfoDoc itemsDoc) {
			XVQuestionSectionItemInfoDoc tempDoc = itemsDoc.CreateItemInfoDoc();
			if (itemsDoc.GetFirst(tempDoc)) {
				do {
					QuestionSectionItemInfo item = new QuestionSectionItemInfo {
					                                                           	Desc = tempDoc.Desc, 
					                                                           	Group = tempDoc.Group, 
					                                                           	Percent = tempDoc.Percent, 
					                                                           	Tag = tempDoc.Tag
					                                                           };
					Add(item);
				} while (itemsDoc.GetNext(tempDoc, tempDoc));
			}
		}

		/// <summary>
		/// Appends one new item document per entry, in list order; items already in the document
		/// stay in place.
		/// </summary>
		public void FillDoc([NotNull] XVQuestionSectionItemsInfoDoc itemsDoc) {
			int lastItemIndex = Count;
			for (int i = 0; i < lastItemIndex; i++) {
				XVQuestionSectionItemInfoDoc tempDoc = itemsDoc.CreateItemInfoDoc();
				QuestionSectionItemInfo item = this[i];
				tempDoc.Desc = item.Desc;
				tempDoc.Group = item.Group;
				tempDoc.Percent = item.Percent;
				tempDoc.Tag = item.Tag;
				itemsDoc.Add(tempDoc);
			}
		}

		/// <summary>
		/// Adds up Percent across all items; an empty list gives 0.0, and nothing here caps the
		/// total.
		/// </summary>
		public double GetTotal() {
			double total = 0.0;
			int lastItemIndex = Count;
			for (int i = 0; i < lastItemIndex; i++) {
				QuestionSectionItemInfo item = this[i];
				total += item.Percent;
			}

			return (total);
		}

		#endregion ............................ Methods

	}

}
