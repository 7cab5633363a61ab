/*
 * Groups the cause-of-loss record under an element tagged CAUSE_LOSS: three child documents
 * (Cause, Insured, Party) and three text fields. Each child is built on first access with this
 * document as parent and cached in its own field. DestroySubElements resets those fields to null,
 * so later reads rebuild the children. The text fields are stored as child elements through
 * ReadEditorText and WriteEditorText rather than as attributes. The explicit interface getters
 * return the same cached children, so callers using the Jalterel interface and the concrete class
 * share one object per child.
 */
using Core.Sys;
using Ixrerio.Data.Contact;

namespace Ixrerio.Data.ClaimDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class CauseOfLossDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.ICauseOfLossDoc
    {
        Jalterel.Core.Project.ClaimDoc.ICOLCauseDoc Jalterel.Core.Project.ClaimDoc.ICauseOfLossDoc.Cause { get { return Cause; } }
        Jalterel.Core.Project.ClaimDoc.ICOLInsuredDoc Jalterel.Core.Project.ClaimDoc.ICauseOfLossDoc.Insured { get { return Insured; } }
        Jalterel.Core.Project.ClaimDoc.ICOLPartyDoc Jalterel.Core.Project.ClaimDoc.ICauseOfLossDoc.Party { get { return Party; } }

        public CauseOfLossDoc() : base(TAG_NAME)
        {
        }

        public CauseOfLossDoc([NotNull] CauseOfLossDoc peer) : base(peer)
        {
        }

        public CauseOfLossDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Resets all three child caches at once, so after this call Cause, Insured and Party each
        /// build a new object on their next read.
        /// </summary>
        protected override void DestroySubElements()
        {
            _causeDoc = null;
            _insuredDoc = null;
            _partyDoc = null;
        }

        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CAUSE_LOSS");

        /// <summary>
        /// Setting Cause runs the getter first, creating the child if needed, then hands the value
        /// to Assign on it; the cached reference itself never changes. Insured and Party follow the
        /// same pattern.
        /// </summary>
        [NotNull]
        public COLCauseDoc Cause
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                if (_causeDoc == null)
                    _causeDoc = new COLCauseDoc(this);
                return _causeDoc;
            }
            set { Cause.Assign(value); }
        }

        /// <summary>
        /// Lazy cache for Cause, cleared in DestroySubElements.
        /// </summary>
        COLCauseDoc _causeDoc = null;

        /// <summary>
        /// Stored as an editor-text element rather than an attribute, matching the
        /// SchemaType.Element in its SchemaMethod; LimitingStatutes and StateInvestigation work the
        /// same way.
        /// </summary>
        [NotNull]
        public string FurtherInvestigation
        {
            [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.One, RequiresReview = true)]
            get { return ReadEditorText(ATTR_FURTHER); }
            set { WriteEditorText(ATTR_FURTHER, value); }
        }

        internal static readonly XMLTag ATTR_FURTHER = XMLTagStrings.GetTag("furtherInvest");

        [NotNull]
        public COLInsuredDoc Insured
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                if (_insuredDoc == null)
                    _insuredDoc = new COLInsuredDoc(this);
                return _insuredDoc;
            }
            set { Insured.Assign(value); }
        }

        COLInsuredDoc _insuredDoc = null;

        [NotNull]
        public string LimitingStatutes
        {
            [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.One, RequiresReview = true)]
            get { return ReadEditorText(ATTR_STATUTES); }
            set { WriteEditorText(ATTR_STATUTES, value); }
        }

        internal static readonly XMLTag ATTR_STATUTES = XMLTagStrings.GetTag("statutes");

        [NotNull]
        public COLPartyDoc Party
        {
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.One, RequiresReview = true)]
            get
            {
                if (_partyDoc == null)
                    _partyDoc = new COLPartyDoc(this);
                return _partyDoc;
            }
            set { Party.Assign(value); }
        }

        COLPartyDoc _partyDoc = null;

        [NotNull]
        public string StateInvestigation
        {
            [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.One, RequiresReview = true)]
            get { return ReadEditorText(ATTR_STATE); }
            set { WriteEditorText(ATTR_STATE, value); }
        }

        internal static readonly XMLTag ATTR_STATE = XMLTagStrings.GetTag("stateInvest");

        /// <summary>
        /// Returns TAG_NAME, the tag that each constructor here passes to the base class.
        /// </summary>
        protected override XMLTag EleTag { get { return TAG_NAME; } }
    }
}
