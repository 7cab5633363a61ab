/*
 * Holds PropertyRiskCategoryDoc children under a PropertyRiskCategories element and gives typed
 * access to them.
 */
using System.Collections.Generic;
using Core.Sys;
using Jalterel.Core.Project.SystemDoc;

namespace Ixrerio.Data.SystemDoc
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public class PropertyRiskCategoriesDoc : XactDocContainer<PropertyRiskCategoryDoc>, IPropertyRiskCategoriesDoc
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

        /// <summary>
        /// Builds a new list view over this document on every read instead of caching one.
        /// </summary>
        public IList<IPropertyRiskCategoryDoc> Items => new XactDocList<IPropertyRiskCategoryDoc, PropertyRiskCategoryDoc>(this);

        /// <summary>
        /// The new category is created without a parent; pass it to Add to append it.
        /// </summary>
        public IPropertyRiskCategoryDoc CreateItem() => new PropertyRiskCategoryDoc();

        public void Add(PropertyRiskCategoryDoc doc)
        {
            AppendChild(doc);
        }

        /// <summary>
        /// Typed wrapper that forwards to the base position lookup.
        /// </summary>
        public int GetChildPos(PropertyRiskCategoryDoc childDoc)
        {
            return base.GetChildPos(childDoc);
        }
    }
}
