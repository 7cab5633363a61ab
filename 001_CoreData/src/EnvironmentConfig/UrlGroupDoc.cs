/*
 * Reads a tree of URL groups from XML. A URL_GROUP element with an id attribute holds a LANGUAGES
 * container of LANGUAGE elements, and each of those holds a URLS container of URL elements whose
 * type, url and data attributes are exposed as strings. Each level reports its own tag through
 * EleTag. The two container properties are built on first access with the owning element as
 * parent, and are cleared in DestroySubElements so the next access rebuilds them.
 */
using System;
using Core.Sys.XactDocs;
using Core.Sys.ScaledXML;

namespace Core.Data.EnvironmentConfig
{
	public class UrlGroupDoc : XactDocContained
	{
		#region Private Members

		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("URL_GROUP");
		private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
		/// <summary>
		/// Cached wrapper for the LANGUAGES child; it stays null until Languages is first read.
		/// </summary>
		private UrlGroupLanguagesDoc _languages;
		#endregion

		#region Public Methods
		public UrlGroupDoc() : base (TAG_ID)
		{
		}
		#endregion

		#region Public Properties
		protected override XMLTag EleTag
		{
			get { return TAG_ID; }
		}

		public string ID
		{
			get { return ReadString(ATTR_ID); }
		}

		public UrlGroupLanguagesDoc Languages
		{
			get
			{
				if (_languages == null)
				{
					// Passing this as the parent ties the container to this group's element.
					_languages = new UrlGroupLanguagesDoc(this);
				}
				return _languages;
			}
		}

		#endregion

		#region Method Overrides

		protected override void DestroySubElements()
		{
			base.DestroySubElements();
			// Dropping the cache after the base clears its sub-elements makes the next read of
			// Languages build a fresh wrapper instead of reusing the old one.
			_languages = null;
		}

		public override string GetKey()
		{
			// The key is the id attribute as read by ReadString, so groups are told apart by id
			// alone.
			return ID;
		}
		#endregion
	}

	public class UrlGroupLanguageDoc : XactDocContained
	{
		#region Private Members

		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("LANGUAGE");
		public static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");
		private UrlGroupUrlsDoc _urls;
		#endregion

		#region Public Methods
		public UrlGroupLanguageDoc() : base (TAG_ID)
		{
		}
		#endregion

		#region Public Properties
		protected override XMLTag EleTag
		{
			get { return TAG_ID; }
		}

		public UrlGroupUrlsDoc Urls
		{
			get
			{
				if (_urls == null)
				{
					_urls = new UrlGroupUrlsDoc(this);
				}
				return _urls;
			}
		}
		#endregion

		#region Method Overrides

		protected override void DestroySubElements()
		{
			base.DestroySubElements();
			// Same reset as in UrlGroupDoc: the next read of Urls rebuilds the URLS wrapper.
			_urls = null;
		}
		#endregion
	}

	public class UrlGroupLanguagesDoc : XactDocContainer<UrlGroupLanguageDoc>
	{
		#region Private Members

		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("LANGUAGES");
		#endregion

		#region Public Methods
		public UrlGroupLanguagesDoc(XactDoc parent)
			: base(parent, TAG_ID)
		{
		}
		#endregion

		#region Public Properties
		protected override XMLTag EleTag
		{
			get { return TAG_ID; }
		}
		#endregion
	}

	public class UrlGroupUrlDoc : XactDocContained
	{
		#region Private Members

		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("URL");
		private static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");
		private static readonly XMLTag ATTR_URL = XMLTagStrings.GetTag("url");
		private static readonly XMLTag ATTR_DATA = XMLTagStrings.GetTag("data");
		#endregion

		#region Public Methods
		public UrlGroupUrlDoc() : base (TAG_ID)
		{
		}
		#endregion

		#region Public Properties
		protected override XMLTag EleTag
		{
			get { return TAG_ID; }
		}

		public string Type
		{
			get { return ReadString(ATTR_TYPE); }
		}

		public string URL
		{
			get { return ReadString(ATTR_URL); }
		}

		public string Data
		{
			get { return ReadString(ATTR_DATA); }
		}
		#endregion
	}

	public class UrlGroupUrlsDoc : XactDocContainer<UrlGroupUrlDoc>
	{
		#region Private Members

		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("URLS");
		#endregion

		#region Public Methods
		public UrlGroupUrlsDoc(XactDoc parent)
			: base(parent, TAG_ID)
		{
		}
		#endregion

		#region Public Properties
		protected override XMLTag EleTag
		{
			get { return TAG_ID; }
		}
		#endregion
	}

}
