/*
 * Models a language-group section of XML configuration: a LANGUAGE_GROUPS container holds
 * LANGUAGE_GROUP elements, each with id and default attributes and a LANGUAGES container of
 * LANGUAGE entries that carry a code. Attribute properties read and write straight through the
 * underlying element. The nested languages container is instead created on first access and cached
 * in a field. Destroying a group's sub-elements drops that cache, so the next access builds a new
 * container.
 */
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Core.Data.EnvironmentConfig
{
    public class LanguageGroupLanguageDoc : XactDocContained
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("LANGUAGE");

        public static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");

        public LanguageGroupLanguageDoc() : base(TAG_ID) { }
        public LanguageGroupLanguageDoc(LanguageGroupLanguageDoc peer) : base(peer) { }

        protected override XMLTag EleTag => TAG_ID;
        
        public string Code
        {
            get => this.ReadString(ATTR_CODE);
            set => this.Write(ATTR_CODE, value);
        }
    }

    public class LanguageGroupDoc : XactDocContained
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("LANGUAGE_GROUP");

        public static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
        private static readonly XMLTag ATTR_DEFAULT = XMLTagStrings.GetTag("default");

		/// <summary>
		/// Cached languages container; it is null until Languages is first read and again after
		/// DestroySubElements.
		/// </summary>
		private LanguageGroupLanguagesDoc _languages;

		public LanguageGroupDoc() : base(TAG_ID){}
		public LanguageGroupDoc(LanguageGroupDoc peer) : base(peer){}
		public LanguageGroupDoc(XactDoc parent) : base(parent, TAG_ID){}

        protected override XMLTag EleTag => TAG_ID;

        public string ID
        {
            get => this.ReadString(ATTR_ID);
            set => this.Write(ATTR_ID, value);
        }

        public string Default
        {
            get => this.ReadString(ATTR_DEFAULT);
            set => this.Write(ATTR_DEFAULT, value);
        }

		public LanguageGroupLanguagesDoc Languages
		{
			// Creates the container on first access with this group as its parent, so later reads
			// reuse the same instance.
			get { return _languages ?? (_languages = new LanguageGroupLanguagesDoc(this)); }
			// Copies the given container's content into the existing one through Assign, leaving
			// the cached reference unchanged.
			set { Languages.Assign(value); }
		}

		protected override void DestroySubElements()
		{
			base.DestroySubElements();
			// Clearing the cache after the base teardown makes the next Languages read build a
			// fresh container.
			_languages = null;
		}
	}

	public class LanguageGroupsDoc : XactDocContainer<LanguageGroupDoc>
	{
		private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("LANGUAGE_GROUPS");

		public LanguageGroupsDoc() : base(TAG_ID) { }
		public LanguageGroupsDoc(LanguageGroupsDoc peer) : base(peer) { }
		public LanguageGroupsDoc(XactDoc parent) : base(parent, TAG_ID) { }

        protected override XMLTag EleTag => TAG_ID;
    }

    public class LanguageGroupLanguagesDoc : XactDocContainer<LanguageGroupLanguageDoc>
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("LANGUAGES");

        public LanguageGroupLanguagesDoc() : base(TAG_ID) { }
        public LanguageGroupLanguagesDoc(LanguageGroupLanguagesDoc peer) : base(peer) { }
        public LanguageGroupLanguagesDoc(XactDoc parent) : base(parent, TAG_ID) { }

        protected override XMLTag EleTag => TAG_ID;
    }
}
