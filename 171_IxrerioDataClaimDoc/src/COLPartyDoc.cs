/*
 * Describes a party by name and address, whether it is insured, and by whom, using string and
 * boolean attributes on an element tagged PARTY. Each attribute is accessed through the XactDoc
 * Read helpers and Write under a static XMLTag, and CauseOfLossDoc creates this element as its
 * Party child.
 */
using System;
using Core.Sys;
using Ixrerio.Data.Contact;

namespace Ixrerio.Data.ClaimDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class COLPartyDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.ICOLPartyDoc
    {
        /// <summary>
        /// The parameterless form uses TAG_NAME; CauseOfLossDoc builds its Party child through the
        /// parent overload instead.
        /// </summary>
        public COLPartyDoc() : base(TAG_NAME)
        {
        }

        public COLPartyDoc([NotNull] COLPartyDoc peer) : base(peer)
        {
        }

        public COLPartyDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME)
        {
        }

        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PARTY");

        public string Address
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_ADDR); }
            set { Write(ATTR_ADDR, value); }
        }

        internal static readonly XMLTag ATTR_ADDR = XMLTagStrings.GetTag("address");

        /// <summary>
        /// InsuredBy and IsInsured are independent attributes, and nothing here clears InsuredBy
        /// when IsInsured is set to false.
        /// </summary>
        public string InsuredBy
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_INSBY); }
            set { Write(ATTR_INSBY, value); }
        }

        internal static readonly XMLTag ATTR_INSBY = XMLTagStrings.GetTag("insuredBy");

        public bool IsInsured
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadBool(ATTR_ISINS); }
            set { Write(ATTR_ISINS, value); }
        }

        internal static readonly XMLTag ATTR_ISINS = XMLTagStrings.GetTag("isInsured");

        /// <summary>
        /// Name is read with ReadString under the name tag, and the setter writes it without
        /// validation.
        /// </summary>
        public string Name
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return ReadString(ATTR_NAME); }
            set { Write(ATTR_NAME, value); }
        }

        internal static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");

        /// <summary>
        /// Returns TAG_NAME so the base class handles this object under PARTY.
        /// </summary>
        protected override XMLTag EleTag { get { return TAG_NAME; } }
    }
}
