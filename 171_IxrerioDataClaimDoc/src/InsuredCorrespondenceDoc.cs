/*
 * Wraps an INSURED_CORRESPONDENCE element with a claimant string attribute and a letter body. Both
 * are read and written on the element through the base helpers, and nothing is cached in this
 * class.
 */
using System;
using Core.Sys;
using System.Xml.XPath;

namespace Ixrerio.Data.ClaimDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class InsuredCorrespondenceDoc : XactDoc, Jalterel.Core.Project.ClaimDoc.IInsuredCorrespondenceDoc
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("INSURED_CORRESPONDENCE");
        internal static readonly XMLTag ATTR_CLAIMANT = XMLTagStrings.GetTag("claimant");
        internal static readonly XMLTag ATTR_LETTER_TEXT = XMLTagStrings.GetTag("letterText");

        public InsuredCorrespondenceDoc()
            : base(TAG_NAME)
        { }

        public InsuredCorrespondenceDoc(InsuredCorrespondenceDoc peer)
            : base(peer)
        { }

        public InsuredCorrespondenceDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        { }

        public string Claimant
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.required, RequiresReview = true)]
            get { return (base.ReadString(ATTR_CLAIMANT)); }
            set { base.Write(ATTR_CLAIMANT, value); }
        }

        /// <summary>
        /// Uses the editor-text helpers rather than ReadString and Write. Its metadata declares an
        /// element with one occurrence, not an attribute.
        /// </summary>
        public string LetterText
        {
            [SchemaMethod(SchemaType = SchemaType.Element, TypeOfData = TypeOfData.type_string, Recurrance = Recurrance.One, RequiresReview = true)]
            get { return (base.ReadEditorText(ATTR_LETTER_TEXT)); }
            set { base.WriteEditorText(ATTR_LETTER_TEXT, value); }
        }
    }
}
