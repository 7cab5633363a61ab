/*
 * Keeps a list of imported entries, each an element with a name and a profile attribute, in a
 * container that adds, finds and removes them by that pair.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Core.Sys;

namespace Ixrerio.Data
{
	public class ImportedEstDoc : XactDocContained
	{
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("IMPORTED_EST");
		internal static readonly XMLTag ATTR_EST_NAME = XMLTagStrings.GetTag("name");
		internal static readonly XMLTag ATTR_EST_PROFILE = XMLTagStrings.GetTag("profile");

		public ImportedEstDoc() : base(TAG_NAME) { }
		public ImportedEstDoc([NotNull] ImportedEstDoc peer) : base(peer) { }

		protected override XMLTag EleTag => TAG_NAME;

		public string Name { get => ReadString(ATTR_EST_NAME); set => Write(ATTR_EST_NAME, value); }
		public string Profile { get => ReadString(ATTR_EST_PROFILE); set => Write(ATTR_EST_PROFILE, value); }
	}

	public class ImportedEstsDoc : XactDocContainer<ImportedEstDoc>
	{
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("IMPORTED_ESTS");

		public ImportedEstsDoc() : base(TAG_NAME) { }
		public ImportedEstsDoc([NotNull] ImportedEstsDoc peer) : base(peer) { }
		public ImportedEstsDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }

		protected override XMLTag EleTag => TAG_NAME;

		/// <summary>
		/// No duplicate check is made, so the same pair can be added twice.
		/// </summary>
		public void Add(string code, string profile)
		{
			var doc = new ImportedEstDoc();
			doc.Name = code;
			doc.Profile = profile;
			Add(doc);
		}

		/// <summary>
		/// Removes only the first matching entry and does nothing when none matches.
		/// </summary>
		public void Remove(string itemName, string profile)
		{
			if (Get(itemName, profile, out var estRec))
				base.Remove(estRec);
		}

		/// <summary>
		/// Scans from the first child through GetNext and returns on the first entry whose name and
		/// profile both equal the arguments exactly. On false, doc should not be used.
		/// </summary>
		public bool Get(string itemName, string profile, out ImportedEstDoc doc)
		{
			if (GetFirst(out doc))
			{
				do
				{
					if (itemName == doc.Name && profile == doc.Profile)
						return true;
				} while (this.GetNext(ref doc));
			}
			return false;
		}
	}
}
