/*
 * Keeps a collection of CurrencyDoc entries keyed by ID, where Add replaces any entry with the
 * same ID and Get finds one by linear search.
 */
using System.Collections.Generic;
using Core.Sys;

namespace Core.Data
{
	public class CurrenciesDoc : XactDocContainer<CurrencyDoc>
	{
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("CURRENCIES");

		public CurrenciesDoc() 
			: base(TAG_ID) 
		{ 
		}

		public CurrenciesDoc(CurrenciesDoc peer)
			: base(peer)
		{ 
		}
				
		public CurrenciesDoc(XactDoc parent)
			: base(parent, TAG_ID)
		{ 
		}

		protected override XMLTag EleTag	{ get { return TAG_ID; } }

		public void Assign(CurrenciesDoc peer)
		{
			base.Assign(peer);
		}

		public void Add(CurrencyDoc doc)
		{
			// Removing first keeps at most one entry per ID among those added through this method.
			Remove(doc.ID);
			base.Add(doc);
		}

		public void Remove(int id)
		{
			CurrencyDoc doc;
			if (Get(id, out doc))
			{
				base.Remove(doc);
			}
		}

		public bool Get(int id, out CurrencyDoc doc)
		{
			foreach (CurrencyDoc item in this)
			{
				if (item.ID == id)
				{
					doc = item;
					return true;
				}
			}
			doc = null;
			return false;
		}
	}
}
