using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.SystemDoc
{
    /// <summary>
    /// The property risk category list of the document.
    /// </summary>
    public interface IPropertyRiskCategoriesDoc : ICollectionDoc<IPropertyRiskCategoryDoc>
    {
    }
}
