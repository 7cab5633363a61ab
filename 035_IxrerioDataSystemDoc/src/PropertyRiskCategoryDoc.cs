/*
 * A named risk category stored as a PropertyRiskCategory element. It holds PropertyRiskDoc
 * children and attributes for name, showOther, otherText and otherChecked. Each property reads and
 * writes its attribute directly, and the schema attribute on each getter marks it as required.
 */
using System.Collections.Generic;
using Core.Sys;
using Jalterel.Core.Project.SystemDoc;

namespace Ixrerio.Data.SystemDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class PropertyRiskCategoryDoc : XactDocContainer<PropertyRiskDoc>, IPropertyRiskCategoryDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PropertyRiskCategory");

        /// <summary>
        /// PropertyRiskDoc uses the same "name" tag for its own name attribute.
        /// </summary>
        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
        private static readonly XMLTag ATTR_SHOW_OTHER = XMLTagStrings.GetTag("showOther");
        private static readonly XMLTag ATTR_OTHER_TEXT = XMLTagStrings.GetTag("otherText");
        private static readonly XMLTag ATTR_OTHER_CHECKED = XMLTagStrings.GetTag("otherChecked");

        public PropertyRiskCategoryDoc() : base(TAG_NAME)
        {
        }

        public PropertyRiskCategoryDoc(PropertyRiskCategoryDoc peer) : base(peer)
        {
        }

        public PropertyRiskCategoryDoc(XactDoc parent) : base(parent, TAG_NAME)
        {
        }

        protected override XMLTag EleTag => TAG_NAME;

        /// <summary>
        /// Builds a fresh list view over the child risks on every read.
        /// </summary>
        public IList<IPropertyRiskDoc> Items => new XactDocList<IPropertyRiskDoc, PropertyRiskDoc>(this);

        /// <summary>
        /// Returns a risk without a parent; Add appends it as a child.
        /// </summary>
        public IPropertyRiskDoc CreateItem() => new PropertyRiskDoc();

        /// <summary>
        /// The name doubles as the key, so two categories with the same name produce the same key.
        /// </summary>
        public override string GetKey()
        {
            return Name;
        }

        [NotNull]
        public string Name
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_string,
                Use = SchemaUsage.required,
                RequiresReview = true)]
            get => ReadString(ATTR_NAME);
            set => Write(ATTR_NAME, value);
        }

        /// <summary>
        /// Stored as its own attribute, separate from OtherChecked and OtherText; setting one of
        /// them never changes the others.
        /// </summary>
        public bool ShowOther
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_xbool,
                Use = SchemaUsage.required,
                RequiresReview = true)]
            get => ReadBool(ATTR_SHOW_OTHER);
            set => Write(ATTR_SHOW_OTHER, value);              
        }

        [NotNull]
        public string OtherText
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_string,
                Use = SchemaUsage.required,
                RequiresReview = true)]
            get => ReadString(ATTR_OTHER_TEXT);
            set => Write(ATTR_OTHER_TEXT, value);
        }

        public bool OtherChecked
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_xbool,
                Use = SchemaUsage.required,
                RequiresReview = true)]
            get => ReadBool(ATTR_OTHER_CHECKED);
            set => Write(ATTR_OTHER_CHECKED, value);
        }

        /// <summary>
        /// Appends at the end without checking Name, so risks with the same name can sit side by
        /// side.
        /// </summary>
        public void Add(PropertyRiskDoc doc)
        {
            AppendChild(doc);

        }

        public int GetChildPos(PropertyRiskDoc childDoc)
        {
            return base.GetChildPos(childDoc);
        }
    }
}
