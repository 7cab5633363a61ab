/*
 * Wraps the TOL element. Code and Desc are stored as the code and desc attributes, and one
 * CauseOfLossDoc child is created on first access and cached until DestroySubElements clears it.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
    [ClassCertified(NoMonetaryCalculations=true)]
    public partial class TOLDoc : XactDoc
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("TOL");

        internal static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");
        internal static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");

        /// <summary>
        /// Length limits exposed to callers. The Code and Desc setters here write values as given,
        /// without applying them.
        /// </summary>
        public const int MaxLengthCode = 10;
        public const int MaxLengthDesc = 35;

        public TOLDoc() : base(TAG_NAME) { }
        public TOLDoc(TOLDoc peer) : base(peer) { }
        public TOLDoc(XactDoc parent) : base(parent, TAG_NAME) { }

        /// <summary>
        /// Dropping the cache makes the next CauseOfLossDoc read build a fresh wrapper bound to
        /// this element.
        /// </summary>
        protected override void DestroySubElements()
        {
            _colDoc = null;
        }
        public void Assign(TOLDoc peer) { base.Assign(peer); }

        protected override XMLTag EleTag { get { return TAG_NAME; } }

        [NotNull]
        public string Code
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional,
                RequiresReview = true)]
            get { return (ReadString(ATTR_CODE)); }
            set { Write(ATTR_CODE, value); }
        }
        [NotNull]
        public string Desc
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional,
                RequiresReview = true)]
            get { return (ReadString(ATTR_DESC)); }
            set { Write(ATTR_DESC, value); }
        }

        private CauseOfLossDoc _colDoc = null;
        [NotNull]
        public CauseOfLossDoc CauseOfLossDoc
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview=true)]
            get { if (_colDoc == null) _colDoc = new CauseOfLossDoc(this); return (_colDoc); }
            // Assigning copies value into the cached child through Assign, so earlier references
            // from the getter still point to the live child.
            set { CauseOfLossDoc.Assign(value); }
        }
    }
}
