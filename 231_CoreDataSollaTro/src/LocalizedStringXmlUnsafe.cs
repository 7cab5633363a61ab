/*
 * Defines the XmlUnsafe forms of a translated string: a single entry with language-code and value
 * attributes, and a container of such entries under its own tag. Both the code and the value are
 * read and written as plain string attributes, with no null substitution. These are the input
 * types that StringTranslationDoc and LocalizedStringDoc convert from.
 */
using Core.Sys;

namespace Core.Data.SollaTro
{
    public class StringTranslationXmlUnsafeDoc : XactDocContained
    {
        /// <summary>
        /// Uses the same attribute names as StringTranslationDoc but a different element tag, so
        /// the two entry forms are told apart by element name.
        /// </summary>
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "stringTranslation" );
        private static readonly XMLTag ATTR_LANG = XMLTagStrings.GetTag( "lcid" );
        private static readonly XMLTag ATTR_VALUE = XMLTagStrings.GetTag( "value" );

        public StringTranslationXmlUnsafeDoc()
            : base( TAG_NAME )
        {
        }

        public StringTranslationXmlUnsafeDoc( [NotNull] StringTranslationXmlUnsafeDoc peer )
            : base( peer )
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        public string LCID
        {
            get
            {
                return ReadString( ATTR_LANG );
            }
            set
            {
                Write( ATTR_LANG, value );
            }
        }

        public string Value
        {
            get
            {
                return ReadString( ATTR_VALUE );
            }
            set
            {
                // Written as given, including null; null becomes an empty string only in
                // StringTranslationDoc's converting factory.
                Write( ATTR_VALUE, value );
            }
        }

        public void Assign( [NotNull] StringTranslationXmlUnsafeDoc peer )
        {
            base.Assign( peer );
        }
    }
    
    public class LocalizedStringXmlUnsafeDoc : XactDocContainer<StringTranslationXmlUnsafeDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "localizedString" );

        public LocalizedStringXmlUnsafeDoc()
            : base( TAG_NAME )
        {
        }

        public LocalizedStringXmlUnsafeDoc( [NotNull] XactDoc parent )
            :base( parent, TAG_NAME )
        {
        }

        public LocalizedStringXmlUnsafeDoc( [NotNull] LocalizedStringXmlUnsafeDoc peer )
            : base( peer )
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        public void Assign( [NotNull] LocalizedStringXmlUnsafeDoc peer )
        {
            base.Assign( peer );
        }
    }
}
