using Core.Sys;

namespace Ixrerio.Data.SystemDoc
{
    /// <summary>
    /// Root list of risk categories under a PropertyRiskCategories element.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class PropertyRiskCategoriesDoc : XactDocContainer<PropertyRiskCategoryDoc>
    {
        private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PropertyRiskCategories");

        public PropertyRiskCategoriesDoc() : base(TAG_NAME)
        {
        }

        public PropertyRiskCategoriesDoc(PropertyRiskCategoriesDoc peer) : base(peer)
        {
        }

        public PropertyRiskCategoriesDoc(XactDoc parent) : base(parent, TAG_NAME)
        {
        }

        protected override XMLTag EleTag => TAG_NAME;

        public void Add(PropertyRiskCategoryDoc doc)
        {
            AppendChild(doc);
        }

        /// <summary>
        /// Public pass-through that exposes the base position lookup for category children.
        /// </summary>
        public int GetChildPos(PropertyRiskCategoryDoc childDoc)
        {
            return base.GetChildPos(childDoc);
        }
    }
}
