/*
 * Models an include or exclude list of string ids as an XML container of child elements, each
 * holding one id. The container's Exclude flag turns a membership test into an allow-list or a
 * deny-list check.
 */
using System;
using Core.Sys;

namespace Core.Data
	{
	public class IncludeExcludeDoc : XactDocContained
		{
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("INCLUDE_EXCLUDE_ID");
		private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");

		public IncludeExcludeDoc()
			: base(TAG_ID)
			{
			}

		public IncludeExcludeDoc([NotNull] IncludeExcludeDoc peer)
			: base(peer)
			{
			}

		protected override XMLTag EleTag
			{
			get { return TAG_ID; }
			}

		[NotNull]
		public String ID
			{
			get { return ReadString(ATTR_ID); }
			set { Write(ATTR_ID, value); }
			}

		/// <summary>
		/// Each item is keyed by its ID.
		/// </summary>
		[NotNull]
		public override string GetKey()
			{
			return ID;
			}
		}
	public class IncludeExcludesDoc : XactDocContainer<IncludeExcludeDoc>
		{
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("INCLUDE_EXCLUDE_IDS");
		private static readonly XMLTag ATTR_EXCLUDE = XMLTagStrings.GetTag("exclude");

		public IncludeExcludesDoc()
			: base(TAG_ID)
			{
			}

		public IncludeExcludesDoc([NotNull] IncludeExcludesDoc peer)
			: base(peer)
			{
			}

		public IncludeExcludesDoc([NotNull] XactDoc parent)
			: base(parent, TAG_ID)
			{
			}

		protected override XMLTag EleTag
			{
			get { return TAG_ID; }
			}

		public bool Exclude
			{
			get { return ReadBool(ATTR_EXCLUDE); }
			set { Write(ATTR_EXCLUDE, value); }
			}

		/// <summary>
		/// Scans the children for a matching id using the invariant culture, optionally ignoring
		/// case, and stops at the first match. The result is the found flag when Exclude is false
		/// and its opposite when Exclude is true. So an empty list includes nothing, or everything
		/// when Exclude is set.
		/// </summary>
		public bool Include([NotNull] string id, bool ignoreCase)
			{
			bool found = false;
			IncludeExcludeDoc doc;
			if (GetFirst(out doc))
				{
				do
					{
					if (String.Compare(id, doc.ID, ignoreCase ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture) == 0)
						{
						found = true;
						break;
						}
					} while (GetNext(ref doc));
				}
			return found == (!Exclude);
			}
		}
	}
