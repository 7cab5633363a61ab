/*
 * One TRANSLATION element pairing a culture name with a reason description. GetKey returns the
 * culture string exactly as stored, and ReasonTranslationsDoc matches and merges entries by that
 * culture.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;

namespace Ixrerio.Data
{
    public class ReasonTranslationDoc : XactDocContained
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("TRANSLATION");

        public ReasonTranslationDoc()
            : base(TAG_NAME)
        {
        }

        public ReasonTranslationDoc([Core.Sys.NoRes.NotNull] ReasonTranslationDoc peer)
            : base(peer)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        private static readonly XMLTag ATTR_CULTURE = XMLTagStrings.GetTag("culture");

        public string Culture
        {
            get { return ReadString(ATTR_CULTURE); }
            set { Write(ATTR_CULTURE, value); }
        }

        private static readonly XMLTag ATTR_DESCRIPTION = XMLTagStrings.GetTag("description");

        public string Description
        {
            get { return ReadString(ATTR_DESCRIPTION); }
            set { Write(ATTR_DESCRIPTION, value); }
        }

        public void Assign([Core.Sys.NoRes.NotNull] ReasonTranslationDoc peer)
        {
            base.Assign(peer);
        }

        /// <summary>
        /// Condense may store a bare two-letter language here, such as "fr", instead of a full
        /// culture like "fr-CA".
        /// </summary>
        public override string GetKey()
        {
            return Culture;
        }
    }
}
