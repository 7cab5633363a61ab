/*
 * Holds a custom-forms payload as two optional string attributes, one for XML text and one for
 * JSON text, on a CUSTOM_FORMS_INFO element managed by the XactDoc base class. The three
 * constructors choose between a fresh element, a copy built from a peer, and a child created under
 * a parent document.
 */
using System;
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Jalterel.Core.Project;
using Jalterel.Core.Project.ProjDoc;

namespace Ixrerio.Data.ProjDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class CustomFormsDoc : XactDoc, ICustomFormsDoc
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CUSTOM_FORMS_INFO");
        internal static readonly XMLTag ATTR_XML_TEXT = XMLTagStrings.GetTag("xmlText");
        internal static readonly XMLTag ATTR_JSON_TEXT = XMLTagStrings.GetTag("jsonText");

        public CustomFormsDoc() :
            base(TAG_NAME)
        {
        }

        public CustomFormsDoc(CustomFormsDoc peer) :
            base(peer)
        {
        }

        public CustomFormsDoc(XactDoc parent) :
            base(parent, TAG_NAME)
        {
        }

        protected override XMLTag EleTag { get { return TAG_NAME; } }

        /// <summary>
        /// Both setters pass the value straight to Write under its own tag; nothing here parses or
        /// checks that the text is well-formed XML or JSON.
        /// </summary>
        public string XmlText
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_XML_TEXT); }
            set { Write(ATTR_XML_TEXT, value); }
        }

        public string JsonText
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
            get { return ReadString(ATTR_JSON_TEXT); }
            set { Write(ATTR_JSON_TEXT, value); }
        }
    }
}
