/*
 * Holds the attributes shared by every expense element derived from it. These are an
 * incurred/normal pair, an Other description with its own incurred/normal pair, and access to an
 * additional-other child element. The class is abstract and its constructors take the XMLTag from
 * each subclass, so the same attribute names appear under different element names such as FOOD,
 * HOUSING or TRANSPORT. Reads and writes go through the XactDoc base, keyed by the static tags at
 * the bottom.
 */
using System;
using Core.Sys;

namespace Ixrerio.Data.ClaimDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
    [SchemaElement]
    public abstract class ALExpenseDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IALExpenseDoc
    {
        /// <summary>
        /// Protected, so a concrete subclass must be used, and that subclass supplies its own
        /// element tag.
        /// </summary>
        protected ALExpenseDoc(XMLTag tag)
            : base(tag)
        {
        }

        /// <summary>
        /// Peer form used by the subclass peer constructors; the base decides what is taken from
        /// the peer.
        /// </summary>
        protected ALExpenseDoc(ALExpenseDoc peer)
            : base(peer)
        {
        }

        protected ALExpenseDoc(XactDoc parent, XMLTag tag)
            : base(parent, tag)
        {
        }

        /// <summary>
        /// This pair and the Other pair are present on every subclass, and each subclass adds its
        /// own incurred/normal pairs next to them.
        /// </summary>
        public Double Incurred
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return this.ReadDouble(ATTR_INCURRED);
            }
            set
            {
                this.Write(ATTR_INCURRED, value);
            }
        }

        public Double Normal
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return this.ReadDouble(ATTR_NORMAL);
            }
            set
            {
                this.Write(ATTR_NORMAL, value);
            }
        }

        /// <summary>
        /// Label for the OtherIncurred/OtherNormal pair.
        /// </summary>
        /// <summary>
        /// Extra other lines beyond the single OtherDesc entry, in the ADDL_OTHERS child.
        /// </summary>
        public ALAdditionalOtherDoc AdditionalOther
        {
            // Returns a new ALAdditionalOtherDoc built on this document on every read, so two
            // reads give two distinct wrapper objects and reference comparison between them fails.
            [SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.ZeroToOne, RequiresReview = true)]
            get { return new ALAdditionalOtherDoc(this); }
        }

        /// <summary>
        /// Explicit interface member that forwards to AdditionalOther, so interface callers also
        /// get a fresh wrapper on each read.
        /// </summary>
        Jalterel.Core.Project.ClaimDoc.IALAdditionalOtherDoc Jalterel.Core.Project.ClaimDoc.IALExpenseDoc.AdditionalOther { get { return AdditionalOther; } }

        /// <summary>
        /// OtherDesc, OtherIncurred and OtherNormal are independent attributes; nothing here
        /// requires the description to be set when the amounts are.
        /// </summary>
        public String OtherDesc
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return this.ReadString(ATTR_OTHER_DESC);
            }
            set
            {
                this.Write(ATTR_OTHER_DESC, value);
            }
        }

        public Double OtherIncurred
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return this.ReadDouble(ATTR_OTHER_INC);
            }
            set
            {
                this.Write(ATTR_OTHER_INC, value);
            }
        }

        public Double OtherNormal
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_double, Use = SchemaUsage.optional, RequiresReview = true)]
            get
            {
                return this.ReadDouble(ATTR_OTHER_NORM);
            }
            set
            {
                this.Write(ATTR_OTHER_NORM, value);
            }
        }

        /// <summary>
        /// These tags live in the abstract base, so the attribute names are identical under every
        /// subclass element.
        /// </summary>
        internal static readonly XMLTag ATTR_INCURRED = XMLTagStrings.GetTag("incurred");
        internal static readonly XMLTag ATTR_NORMAL = XMLTagStrings.GetTag("normal");
        internal static readonly XMLTag ATTR_OTHER_DESC = XMLTagStrings.GetTag("otherDesc");
        internal static readonly XMLTag ATTR_OTHER_INC = XMLTagStrings.GetTag("otherInc");
        internal static readonly XMLTag ATTR_OTHER_NORM = XMLTagStrings.GetTag("otherNorm");
    }
}
