using System;
using Core.Sys.NoRes;
using Core.Sys.ScaledXML;
using Core.Sys;

namespace Ixrerio.Data
{
    /// <summary>
    /// A lookup reason document
    /// </summary>
    /// <seealso cref="Core.Sys.XactDocs.XactDocContained" />
    public class ReasonDoc : XactDocContained
    {
        #region Field Definitions

        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("REASON");

        private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
        private static readonly XMLTag ATTR_DESCRIPTION = XMLTagStrings.GetTag("description");
        private static readonly XMLTag ATTR_INACTIVE = XMLTagStrings.GetTag("inactive");
        private static readonly XMLTag ATTR_OLD_REASON_TYPE = XMLTagStrings.GetTag("oldReasonType");

        #endregion
        #region Field References

        private ReasonTranslationsDoc _translations;

        #endregion
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ReasonDoc" /> class.
        /// </summary>
        public ReasonDoc() : base(TAG_NAME) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReasonDoc" /> class.
        /// </summary>
        /// <param name="peer">The peer</param>
        public ReasonDoc([NotNull] ReasonDoc peer) : base(peer) { }

        #endregion

        #region XactDocContained Overrides

        /// <summary>
        /// Element tag this contained document is written under.
        /// </summary>
        protected override XMLTag EleTag => TAG_NAME;

        #endregion
        #region Properties

        /// <summary>
        /// Gets or sets the identifier
        /// </summary>
        public Int32 ID
        {
            get { return ReadInt(ATTR_ID); }
            set { Write(ATTR_ID, value); }
        }

        /// <summary>
        /// Gets or sets the description
        /// </summary>
        public String Description
        {
            get { return ReadString(ATTR_DESCRIPTION); }
            set { Write(ATTR_DESCRIPTION, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ReasonDoc" /> is inactive.
        /// </summary>
        /// <value>
        ///   <c>true</c> if inactive; otherwise, <c>false</c>.
        /// </value>
        public Boolean Inactive
        {
            get { return ReadBool(ATTR_INACTIVE); }
            set { Write(ATTR_INACTIVE, value); }
        }

        /// <summary>
        /// Gets or sets the type of the old reason.
        /// </summary>
        /// <value>
        /// The type of the old reason.
        /// </value>
        public Int32 OldReasonType
        {
            get { return ReadInt(ATTR_OLD_REASON_TYPE); }
            set { Write(ATTR_OLD_REASON_TYPE, value); }
        }

        /// <summary>
        /// Gets or sets the translations.
        /// </summary>
        /// <value>
        /// The translations.
        /// </value>
        [NotNull]
        public ReasonTranslationsDoc Translations
        {
            // The translations document is created on first read. Setting it copies the value's
            // contents into the existing child through Assign rather than replacing it.
            get { return _translations ?? (_translations = new ReasonTranslationsDoc(this)); }
            set { Translations.Assign(value); }
        }
        #endregion
        #region Methods

        /// <summary>
        /// Assigns the contents of another document of the same type to this document.
        /// </summary>
        /// <param name="peer">The peer</param>
        public void Assign([NotNull] ReasonDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// Gets this instance's ID as a string.
        /// </summary>
        /// <returns>
        /// The key identifier in the document.
        /// </returns>
        public override String GetKey()
        {
            return ID.ToString();
        }

        /// <summary>
        /// Destroys all subelements ahead of a re-initialization
        /// </summary>
        protected override void DestroySubElements()
        {
            _translations = null;
        }

        /// <summary>
        /// Gets the description in the language of the <paramref name="culture"/>.
        /// </summary>
        /// <param name="culture">The culture.</param>
        /// <returns>The translatation specific string</returns>
        public string GetDescription(string culture)
        {
            var translator = Translations.GetTranslationDoc(culture);
            return translator != null ? translator.Description : Description;
        }

        /// <summary>
        /// Removes the translation lookup of values, replacing them with one default value
        /// </summary>
        public void Condense()
        {
            Translations.Condense();
        }
        #endregion
    }
}
