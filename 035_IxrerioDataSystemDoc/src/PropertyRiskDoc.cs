/*
 * A single named risk inside a category, stored as a PropertyRisk element with name and isPresent
 * attributes. Unlike the category and container classes, it has no constructor that takes a
 * parent. It is therefore created on its own and then appended through
 * PropertyRiskCategoryDoc.Add.
 */
using Core.Sys;
using Jalterel.Core.Project.SystemDoc;

namespace Ixrerio.Data.SystemDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class PropertyRiskDoc : XactDocContained, IPropertyRiskDoc
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PropertyRisk");

        private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
        private static readonly XMLTag ATTR_IS_PRESENT = XMLTagStrings.GetTag("isPresent");        

        public PropertyRiskDoc() : base(TAG_NAME)
        {
        }

        public PropertyRiskDoc(PropertyRiskDoc peer) : base(peer)
        {
        }

        protected override XMLTag EleTag => TAG_NAME;

        /// <summary>
        /// The name serves as the key, the same way categories key themselves.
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
        /// Read and written as a boolean attribute; the schema attribute on the getter marks it as
        /// required.
        /// </summary>
        public bool IsPresent
        {
            [SchemaMethod(SchemaType = SchemaType.Attribute,
                TypeOfData = TypeOfData.type_xbool,
                Use = SchemaUsage.required,
                RequiresReview = true)]
            get => ReadBool(ATTR_IS_PRESENT);
            set => Write(ATTR_IS_PRESENT, value);
        }   
    }
}
