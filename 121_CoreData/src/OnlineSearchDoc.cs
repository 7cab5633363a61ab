/*
 * Wraps one ONLINE_SEARCH XML element that describes a web search. It holds an id, name, country,
 * format type, an external-open flag and a default query format string in the url attribute. It
 * also holds a child list of per-language query strings. GetByLanguage returns the per-language
 * string when one matches and otherwise falls back to the default.
 */
using System;
using Core.Sys;

namespace Core.Data
{
	//!Serializable need for TransferEstimate() in the website
	[Serializable]
	public class OnlineSearchDoc : XactDoc
	{
		#region Enumerations

		/// <summary>
		/// Stored as an integer in the formatType attribute; the value 2 has no name here.
		/// </summary>
		public enum FormatTypes
		{
			/// <summary>
			/// Normal web search.
			/// </summary>
			Normal = 0,

			/// <summary>
			/// No longer used.  
			/// </summary>
			EbayExpress = 1,

			/// <summary>
			/// Normal web search, just with dashes (as needed by some sites) instead of spaces.
			/// </summary>
			DashesForSpaces = 3
		};

		#endregion

		#region Constants

		public static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ONLINE_SEARCH");
		private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
		public static readonly XMLTag ATTR_TYPE_NAME = XMLTagStrings.GetTag("name");
		/// <summary>
		/// The url attribute holds the default query format string that GetByLanguage falls back
		/// to.
		/// </summary>
		public static readonly XMLTag ATTR_FORMAT_STRING = XMLTagStrings.GetTag("url");
		public static readonly XMLTag ATTR_COUNTRY = XMLTagStrings.GetTag("country");
		public static readonly XMLTag ATTR_FORMAT_TYPE = XMLTagStrings.GetTag("formatType");
		public static readonly XMLTag ATTR_ALWAYS_OPEN_EXTERNAL = XMLTagStrings.GetTag("alwaysOpenExternal");

		#endregion

		/// <summary>
		/// Cached wrapper for the child language list; Langs creates it on first use and
		/// DestroySubElements drops it.
		/// </summary>
		private OnlineSearchLangsDoc _langs;

		#region Construction

		public OnlineSearchDoc()
			: base(TAG_ID)
		{ }

		public OnlineSearchDoc(OnlineSearchDoc peer)
			: base(peer)
		{ }

		public OnlineSearchDoc(XactDoc parent)
			: base(parent, TAG_ID)
		{ }

		#endregion
		#region Overridden Properties

		protected override XMLTag EleTag
		{
			get { return TAG_ID; }
		}

		#endregion
		#region General methods

		public void Assign(OnlineSearchDoc peer)
		{
			// The cast selects the base XactDoc overload; without it this call would resolve to
			// this same method and recurse.
			Assign((XactDoc)peer);
		}

		/// <summary>
		/// Gets the associated query string based on a language code specified
		/// </summary>
		/// <param name="language">language code</param>
		/// <returns>Associated query format string</returns>
		public String GetByLanguage(String language)
		{
			if (!String.IsNullOrEmpty(language))
			{
				// Both sides are lowercased, so "EN-us" matches an entry stored as "en-US"; the
				// first matching entry in Langs wins.
				language = language.ToLower();

				foreach (OnlineSearchLangDoc langDoc in Langs)
				{
					if (langDoc.Lang.ToLower() == language)
						return langDoc.QueryFormatString;
				}
			}

			// Reached for a null or empty language, or when no language entry matches.
			return QueryFormatString;
		}

		protected override void DestroySubElements()
		{
			// Clearing the cache makes the next Langs access create a new wrapper.
			_langs = null;
		}

		#endregion
		#region Properties

		[NotNull]
		public OnlineSearchLangsDoc Langs
		{
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.OneToMany, RequiresReview = true)]
			get
			{
				if (_langs == null)
					_langs = new OnlineSearchLangsDoc(this);
				return _langs;
			}
			// Going through the getter makes sure the wrapper exists before the peer's content is
			// assigned into it.
			set { Langs.Assign(value); }
		}

		public Int32 ID
		{
			get { return ReadInt(ATTR_ID); }
			set { Write(ATTR_ID, value); }
		}

		public String Name
		{
			get { return ReadString(ATTR_TYPE_NAME); }
			set { Write(ATTR_TYPE_NAME, value); }
		}

		public String QueryFormatString
		{
			get { return ReadString(ATTR_FORMAT_STRING); }
			set { Write(ATTR_FORMAT_STRING, value); }
		}

		public String Country
		{
			get { return ReadString(ATTR_COUNTRY); }
			set { Write(ATTR_COUNTRY, value); }
		}

		public FormatTypes FormatType
		{
			// The stored integer is cast without a check, so a number with no named member comes
			// back as that raw enum value.
			get { return (FormatTypes)ReadInt(ATTR_FORMAT_TYPE); }
			set { Write(ATTR_FORMAT_TYPE, (Int32)value); }
		}

		public Boolean AlwaysOpenExternal
		{
			get { return ReadBool(ATTR_ALWAYS_OPEN_EXTERNAL); }
			set { Write(ATTR_ALWAYS_OPEN_EXTERNAL, value); }
		}

		#endregion
	}
}
