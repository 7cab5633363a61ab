/*
 * Describes one online search entry read from an ONLINE_SEARCH element: id, name, country, format
 * type, external-open flag and a default query format string. Per-language format strings sit in a
 * child ONLINE_SEARCH_LANGS container. That container is created on first use of Langs and dropped
 * by DestroySubElements. GetByLanguage returns the first child whose language matches without
 * regard to case, and falls back to the default string.
 */
using System;

using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

using Core.Data.Res;

namespace Core.Data
{
	#region OnlineSearchDoc

    [Serializable]
    public class OnlineSearchDoc : XactDoc
	{
        public static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("ONLINE_SEARCH");
        private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
        public static readonly XMLTag ATTR_TYPE_NAME = XMLTagStrings.GetTag("name");
        public static readonly XMLTag ATTR_FORMAT_STRING = XMLTagStrings.GetTag("url");
        public static readonly XMLTag ATTR_COUNTRY = XMLTagStrings.GetTag("country");
        public static readonly XMLTag ATTR_FORMAT_TYPE = XMLTagStrings.GetTag("formatType");
        public static readonly XMLTag ATTR_ALWAYS_OPEN_EXTERNAL = XMLTagStrings.GetTag("alwaysOpenExternal");
       public static readonly XMLTag ATTR_TOP_10_RANK = XMLTagStrings.GetTag("top10Rank");

        private	OnlineSearchLangsDoc	_langs = null;
		

		#region FormatTypes enum

		/// <summary>
		/// Read back by a plain cast from the stored integer, so a stored number outside these
		/// members still converts without error; no member uses the value 2.
		/// </summary>
		public enum FormatTypes
		{
			Normal = 0,
			EbayExpress = 1,
			DashesForSpaces = 3
		}

		#endregion

		#region Construction, Destruction

        public OnlineSearchDoc() : base( TAG_ID )
		{
		}

		#endregion

		#region XactDoc Overrides

		protected override XMLTag EleTag
		{
            get { return TAG_ID; }
		}

		#endregion

		#region Get, Set

		public string GetByLanguage(string language)
		{
			// A null or empty language skips the search and returns the default string. Both sides
			// are lowercased with the current culture before comparing. Example: "EN" matches a
			// child whose lang is "en".
			if (String.IsNullOrEmpty(language) == false)
			{
				language = language.ToLower();
				foreach (OnlineSearchLangDoc langDoc in this.Langs)
				{
					if (langDoc.Lang.ToLower() == language)
						return langDoc.QueryFormatString;
				}
			}

			return this.QueryFormatString;
		}

		#endregion

		#region Elements

        [NotNull]
        public OnlineSearchLangsDoc Langs
        {
            [SchemaMethod(SchemaType = SchemaType.Client, Recurrance = Recurrance.ZeroOrOne, RequiresReview = true)]
            get
            {
                // Built on first access so that entries without language children never create the
                // wrapper.
                if (_langs == null)
                {
                    _langs = new OnlineSearchLangsDoc(this);
                }
                return _langs;
            }
        }

		#endregion

		#region Attributes

        public int ID
        {
            get { return ReadInt(ATTR_ID); }
        }

        public string Name
        {
            get { return ReadString(ATTR_TYPE_NAME); }
        }

        public string QueryFormatString
        {
            get { return ReadString(ATTR_FORMAT_STRING); }
        }

        public string Country
        {
            get { return ReadString(ATTR_COUNTRY); }
        }

        public FormatTypes FormatType
        {
            get
            {
                return (OnlineSearchDoc.FormatTypes)ReadInt(ATTR_FORMAT_TYPE);
            }
        }

        public bool AlwaysOpenExternal
        {
            get { return ReadBool(ATTR_ALWAYS_OPEN_EXTERNAL); }
        }

		#endregion

        protected override void DestroySubElements()
        {
            // Clearing the cached Langs wrapper makes the next access rebuild it against the
            // current element.
            _langs = null;
        }
    }

	#endregion	
}
