/*
 * Defines two document types for translated text. StringTranslationDoc holds one language code and
 * one text value as attributes, and LocalizedStringDoc is a container of those entries. Both are
 * built from their XmlUnsafe counterparts: the container conversion walks the source entries,
 * skips null ones, converts each through the single-entry factory and adds it to a new standalone
 * container. The value goes through the editor-text read and write calls, unlike the XmlUnsafe
 * types, which use plain string attributes under a different element tag.
 */
using System;
using Core.Sys;

namespace Core.Data.SollaTro
{
    public partial class StringTranslationDoc : XactDocContained
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "cdataStringTranslation" );
        private static readonly XMLTag ATTR_LANG = XMLTagStrings.GetTag( "lcid" );
        private static readonly XMLTag ATTR_VALUE = XMLTagStrings.GetTag( "value" );

        public StringTranslationDoc()
            : base( TAG_NAME )
        {
        }

        public StringTranslationDoc( [NotNull] StringTranslationDoc peer )
            : base( peer )
        {
        }

        // Correctly handles null values in the incoming StringTranslationXmlUnsafeDoc
        [NotNull]
        static public StringTranslationDoc FromStringTranslationXmlUnsafeDoc( [NotNull] StringTranslationXmlUnsafeDoc stringTranslationDoc )
        {
            // Built with the parameterless constructor, so the result is standalone; attaching it
            // somewhere is up to the caller.
            var result = new StringTranslationDoc();

            result.LCID = stringTranslationDoc.LCID;            // this can be null
            // Routed through the Value setter, so a null source value is stored as an empty string
            // rather than null.
            result.Value = stringTranslationDoc.Value;          // this can be null

            return result;
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        public string LCID
        {
            [SchemaMethod( Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_string, SchemaType = SchemaType.Attribute, RequiresReview = true )]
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
            [SchemaMethod( Use = SchemaUsage.optional, TypeOfData = TypeOfData.type_string, SchemaType = SchemaType.Attribute, RequiresReview = true )]
            get
            {
                return ReadEditorText( ATTR_VALUE );
            }
            set
            {
                // Null becomes string.Empty here, so WriteEditorText never receives null from this
                // setter.
                WriteEditorText( ATTR_VALUE, value ?? string.Empty);
            }
        }

        public void Assign( [NotNull] StringTranslationDoc peer )
        {
            base.Assign( peer );
        }
    }

    public partial class LocalizedStringDoc : XactDocContainer<StringTranslationDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag( "localizedCDataString" );

        public LocalizedStringDoc()
            : base( TAG_NAME )
        {
        }

        public LocalizedStringDoc( [NotNull] XactDoc parent )
            :base( parent, TAG_NAME )
        {
        }

        public LocalizedStringDoc( [NotNull] LocalizedStringDoc peer )
            : base( peer )
        {
        }

        [NotNull]
        static public LocalizedStringDoc FromLocalizedStringXmlUnsafeDoc( [NotNull] LocalizedStringXmlUnsafeDoc localizedStringXmlUnsafeDoc )
        {
            var result = new LocalizedStringDoc();

            // Entries are added in the order the source container enumerates them.
            foreach( StringTranslationXmlUnsafeDoc stringTranslationDoc in localizedStringXmlUnsafeDoc ) {
                // Null entries are skipped rather than converted, so the result can hold fewer
                // entries than the source; an empty source gives an empty container.
                if( stringTranslationDoc != null ) {
                    result.Add( StringTranslationDoc.FromStringTranslationXmlUnsafeDoc( stringTranslationDoc ) );
                }
            }

            return result;
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        public void Assign( [NotNull] LocalizedStringDoc peer )
        {
            base.Assign( peer );
        }
    }
}
