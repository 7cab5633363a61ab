/*
 * Models the menu part of a translation document as XML elements: a MENUS collection whose MENU
 * children are kept sorted by name, MENU elements that nest further menus, and a SUB_CONTROLS
 * collection of control documents. Both menu classes walk children with the same pattern. GetFirst
 * fills a new wrapper with the first child, and GetNext fills another wrapper from the current
 * one, yielding false and null at the end. Count and the indexer use the base class's child count
 * and nth-child lookups.
 */
namespace Core.UI
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using Core.Sys;
	using Core.Sys.Drawing;

	public class LangReplMenusDoc : XactDoc, IEnumerable, VelroFenDocGetFirst<LangReplMenuDoc>
	{
		#region Member

		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("MENUS");

		#endregion

		#region Constructors

		public LangReplMenusDoc()
			: base(TAG_ID)
		{
		}

		public LangReplMenusDoc(LangReplMenusDoc peer)
			: base(peer)
		{
		}

		public LangReplMenusDoc(XactDoc parent)
			: base(parent, TAG_ID)
		{
		}

		#endregion

		public void Assign(LangReplMenusDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// Removing first means adding an existing name replaces the old menu. A linear scan then
		/// inserts before the first child whose name sorts after the new one. For example, with A
		/// and C present, adding B goes before C. If no name sorts after it, or the list is empty,
		/// the menu is appended.
		/// </summary>
		public void Add(LangReplMenuDoc menuDoc)
		{
            LangReplMenuDoc menuDocFoundInList;
			string newItem = menuDoc.Name;
			Remove(newItem);	// Replace existing MenuItem if found.

            if (GetFirst(out menuDocFoundInList))
			{
                do
				{
                    // Only a strictly greater name triggers insertion; a compare result of zero or
                    // less keeps the scan going.
                    int knd = String.Compare(menuDocFoundInList.Name, newItem);
					if (knd > 0)
					{	// Insert new MenuItem just before what we found that bigger
                        AddChildBefore(menuDocFoundInList, menuDoc);
						return;
					}
                } while (GetNext(ref menuDocFoundInList));
			}

			AppendChild(menuDoc); // Otherwise just add to the end of list.
		}

		public void Remove(String name)
		{
            LangReplMenuDoc menuDoc;
            // Only the first child whose name is exactly equal is removed; a miss does nothing.
            if (Get(name, out menuDoc))
				Remove(menuDoc);
		}

		public void Remove(LangReplMenuDoc doc)
		{
            RemoveChild(doc);
		}

        /// <summary>
        /// Linear scan by exact string equality; on a miss the last GetNext leaves doc null and
        /// false is returned.
        /// </summary>
        public bool Get(string name, out LangReplMenuDoc doc)
		{
            if (GetFirst(out doc))
			{
				do
				{
                    String docName = doc.Name;
					if (docName == name)
						return true;
                } while (GetNext(ref doc));
			}
            return false;
		}

        public bool GetFirst(out LangReplMenuDoc doc)
		{
            // A new wrapper is filled on every call, so results handed out earlier are separate
            // objects and are not repositioned.
            LangReplMenuDoc firstElementFound = new LangReplMenuDoc();
            if (GetFirstChild(firstElementFound))
			{
                doc = firstElementFound;
				return true;
			}
            doc = null;
            return false;
		}

		public bool GetNext(LangReplMenuDoc doc, out LangReplMenuDoc nextDoc)
		{
            LangReplMenuDoc foundNext = new LangReplMenuDoc();
            if (GetNextChild(doc, foundNext))
			{
                nextDoc = foundNext;
				return true;
			}

            nextDoc = null;
            return false;
		}

        public bool GetNext(ref LangReplMenuDoc doc)
        {
            // Passes the current doc in and overwrites the same variable with the next one, or
            // null at the end, which drives the do/while loops above.
            return GetNext(doc, out doc);
        }

        #region XactDoc overrides

		protected override XMLTag EleTag
		{
			get
			{
				return TAG_ID;
			}
		}
        #endregion

        #region Interface IEnumerable

        public int Count
        {
            get
            {
                return GetChildCount();
            }
        }

        public IEnumerator GetEnumerator()
        {
            return new XactDocGetFirstNextEnumerator<LangReplMenuDoc>(this);
        }

        public LangReplMenuDoc this[int n]
        {
            get
            {
                LangReplMenuDoc tmp = new LangReplMenuDoc();
                // An index with no matching child yields null rather than an exception.
                return GetNthChild(n, tmp) ? tmp : null;
            }
        }

        #endregion
    }

	/// <summary>
	/// A single menu element that can hold nested menus; unlike the MENUS collection, its Add
	/// appends without sorting or replacing same-named entries.
	/// </summary>
	public class LangReplMenuDoc : LangReplSharedDoc, IEnumerable, VelroFenDocGetFirst<LangReplMenuDoc>
	{
		#region Member

		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("MENU");

		#endregion

		#region Constructors

		public LangReplMenuDoc()
			: base(TAG_ID)
		{
		}

		public LangReplMenuDoc([NotNull] LangReplMenuDoc peer)
			: base(peer)
		{
		}

		public LangReplMenuDoc([NotNull] XactDoc parent)
			: base(parent, TAG_ID)
		{
		}

		#endregion

		public void Assign([NotNull] LangReplMenuDoc peer)
		{
			base.Assign(peer);
		}

		#region XactDoc overrides

		protected override XMLTag EleTag
		{
			get
			{
				return TAG_ID;
			}
		}

		#endregion
		public void Add(LangReplMenuDoc menuDoc)
		{
			AppendChild(menuDoc);
		}

		public void Remove(LangReplMenuDoc doc)
		{
			RemoveChild(doc);
		}

		public bool GetFirst(out LangReplMenuDoc doc)
		{
			LangReplMenuDoc firstElementFound = new LangReplMenuDoc();
			if (GetFirstChild(firstElementFound))
			{
				doc = firstElementFound;
				return true;
			}
			doc = null;
			return false;
		}

		public bool GetNext(LangReplMenuDoc doc, out LangReplMenuDoc nextDoc)
		{
			LangReplMenuDoc foundNext = new LangReplMenuDoc();
			if (GetNextChild(doc, foundNext))
			{
				nextDoc = foundNext;
				return true;
			}

			nextDoc = null;
			return false;
		}

		public bool GetNext(ref LangReplMenuDoc doc)
		{
			return GetNext(doc, out doc);
		}

		#region Interface IEnumerable

		public int Count
		{
			get
			{
				return GetChildCount();
			}
		}

		public IEnumerator GetEnumerator()
		{
			return new XactDocGetFirstNextEnumerator<LangReplMenuDoc>(this);
		}

		public LangReplMenuDoc this[int n]
		{
			get
			{
				LangReplMenuDoc tmp = new LangReplMenuDoc();
				return GetNthChild(n, tmp) ? tmp : null;
			}
		}

		#endregion
	}

	/// <summary>
	/// Holds a control's sub-controls; Add appends in call order with no duplicate check.
	/// </summary>
	public class LangReplSubControlsDoc : LangReplBaseControlsDoc
	{
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("SUB_CONTROLS");

		public LangReplSubControlsDoc()
			:base(TAG_ID)
		{
		}

		public LangReplSubControlsDoc(LangReplSubControlsDoc peer)
			:base(peer)
		{			
		}

		public LangReplSubControlsDoc(XactDoc parent)
			: base(parent, TAG_ID)
		{
		}

		public void Assign(LangReplSubControlsDoc peer)
		{
			base.Assign(peer);
		}

		public void Add(LangReplControlDoc SubControlDoc)
		{
			AppendChild(SubControlDoc);
		}

		protected override XMLTag EleTag
		{
			get
			{
				return TAG_ID;
			}
		}

		public int Count
		{
			get
			{
				return GetChildCount();
			}
		}
	}
}
