/*
 * Wraps the HEADER element of a variation report. It has two attributes, a company name and a
 * creation date, read and written directly through the base class accessors. It keeps no child
 * documents, so it needs no cache and no DestroySubElements override. The three constructors
 * follow the same pattern as the other report parts: empty with the tag, copying from a peer, or
 * attached under a parent.
 */
using System;

using Core.Sys;

namespace Ixrerio.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class VarHeaderDoc : XactDoc
    {
        private static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("HEADER");
        protected override XMLTag EleTag { get { return TAG_ID; } }

        private static readonly XMLTag ATTR_COMP_NAME = XMLTagStrings.GetTag("compName");
        private static readonly XMLTag ATTR_DATE_CREATED = XMLTagStrings.GetTag("dateCreated");


        public VarHeaderDoc()
            : base(TAG_ID)
        {
        }

        public VarHeaderDoc([NotNull] VarHeaderDoc peer)
            : base(peer)
        {
        }

        public VarHeaderDoc([NotNull] XactDoc parent)
            : base(parent, TAG_ID)
        {
        }

        public string CompanyName
        {
            // The schema records a required company name of at most 80 characters; the setter
            // passes the value straight to Write.
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string,
                Use = SchemaUsage.required, MaxLength = 80, RequiresReview = true)]
            get
            {
                return ReadString(ATTR_COMP_NAME);
            }
            set
            {
                Write(ATTR_COMP_NAME, value);
            }
        }

        public XWDateTime DateCreated
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_XWDateTime,
                Use = SchemaUsage.required, RequiresReview = true)]
            get
            {
                // Reads through ReadDateTime and writes through the general Write overload, unlike
                // the coversheet dates, which use the ReadDate/WriteDate pair.
                return ReadDateTime(ATTR_DATE_CREATED);
            }
            set
            {
                Write(ATTR_DATE_CREATED, value);
            }
        }

        /// <summary>
        /// Makes this document a duplicate of the given peer document.
        /// If this doc is attached to anything, that attachment will not change.
        /// </summary>
        /// <param name="peer"></param>
        public void Assign([NotNull] VarHeaderDoc peer)
        {
            base.Assign(peer);
        }
    }
}
