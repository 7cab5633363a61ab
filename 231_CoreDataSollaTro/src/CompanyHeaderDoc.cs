/*
 * Company header with a name and an info text, plus a logo whose bytes, width, height, extension
 * and title live under external-file tags. The logo properties are read-only. SetLogo is their
 * only writer and sets all five together, either from the given values or to cleared defaults when
 * no bytes are passed. Name and Info are editor-text attributes with a plain getter and setter.
 */
using System;
using Core.Sys;

namespace Core.Data.SollaTro
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public partial class CompanyHeaderDoc : XactDoc
    {
        public static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("COLLAB_COMPANY_HEADER");

        /// <summary>
        /// Logo fields use external-file tags, unlike the name and info attributes below.
        /// </summary>
        private static readonly XMLTag ATTR_LOGO = XMLTagStrings.GetExternalFileTag("logo");
        private static readonly XMLTag ATTR_LOGO_WIDTH = XMLTagStrings.GetExternalFileTag("logoWidth");
        private static readonly XMLTag ATTR_LOGO_HEIGHT = XMLTagStrings.GetExternalFileTag("logoHeight");
        private static readonly XMLTag ATTR_LOGO_EXT = XMLTagStrings.GetExternalFileTag("logoExt");
        private static readonly XMLTag ATTR_LOGO_TITLE = XMLTagStrings.GetExternalFileTag("logoTitle");

        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
        private static readonly XMLTag ATTR_INFO = XMLTagStrings.GetTag("info");

        public CompanyHeaderDoc()
            : base(TAG_NAME)
        {
        }

        public CompanyHeaderDoc([NotNull] CompanyHeaderDoc peer)
            : base(peer)
        {
        }

        public CompanyHeaderDoc([NotNull] XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        protected override XMLTag EleTag
        {
            get
            {
                return TAG_NAME;
            }
        }

        public byte[] LogoBytes
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadByteArray(ATTR_LOGO);
            }
        }

        // ADDED:1/22/12 d97944 - Collab preview not showing company logo
        public int LogoWidth
        {
            // Holds -1 after SetLogo is called with no bytes; otherwise it holds whatever width
            // the caller passed.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true, Documentation = "ADDED:1/22/12 jqm d97944 - Collab preview not showing company logo")]
            get
            {
                return ReadInt(ATTR_LOGO_WIDTH);
            }
        }

        // ADDED:1/22/12 d97944 - Collab preview not showing company logo
        public int LogoHeight
        {
            // Holds -1 after the logo is cleared, as LogoWidth does.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_integer, Use = SchemaUsage.required, RequiresReview = true, Documentation = "ADDED:1/22/12 jqm d97944 - Collab preview not showing company logo")]
            get
            {
                return ReadInt(ATTR_LOGO_HEIGHT);
            }
        }

        public string LogoExtension
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                // Keeps the extension exactly as it was passed to SetLogo, leading period
                // included, for example ".png".
                return ReadString(ATTR_LOGO_EXT);
            }
        }

        public string LogoTitle
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadEditorText(ATTR_LOGO_TITLE);
            }
        }

        [NotNull]
        public string Name
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadEditorText(ATTR_NAME);
            }
            set
            {
                // Written as given; this setter does not turn null into an empty string.
                WriteEditorText(ATTR_NAME, value);
            }
        }

        [NotNull]
        public string Info
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                return ReadEditorText(ATTR_INFO);
            }
            set
            {
                WriteEditorText(ATTR_INFO, value);
            }
        }

        public void Assign([NotNull] CompanyHeaderDoc peer)
        {
            base.Assign(peer);
        }

        public void SetLogo(byte[] logoBytes, int logoWidth, int logoHeight, string logoFileExtension, string logoTitle)
        {
            // A null extension becomes empty first, so the Trim below is never called on null.
            logoFileExtension = logoFileExtension ?? String.Empty;
            // No bytes means no logo. The data is cleared, both sizes are set to -1, and the
            // extension and title are emptied, so readers see one consistent empty logo.
            if (logoBytes == null)
            {
                Write(ATTR_LOGO, null, null, false);
                Write(ATTR_LOGO_WIDTH, -1);
                Write(ATTR_LOGO_HEIGHT, -1);
                Write(ATTR_LOGO_EXT, String.Empty);
                WriteEditorText(ATTR_LOGO_TITLE, String.Empty);
            }
            else
            {
                // Trim removes periods from both ends for the attachment's extension only, so
                // ".png" becomes "png", while LogoExtension below keeps ".png".
                WriteAttachment(ATTR_LOGO, logoBytes, logoFileExtension.Trim(new[] { '.' }));
                // Width and height are stored as passed, with no range check.
                Write(ATTR_LOGO_WIDTH, logoWidth);
                Write(ATTR_LOGO_HEIGHT, logoHeight);
                Write(ATTR_LOGO_EXT, logoFileExtension);
                // A null title is stored as empty.
                WriteEditorText(ATTR_LOGO_TITLE, logoTitle ?? String.Empty);
            }
        }
    }
}
