#region

using Jalterel.Core.Pricelist;

#endregion

namespace Jalterel.Core.Project.SystemDoc
{
    /// <summary>
    /// This interface represents a category in the system documents (a.k.a. XTS)
    /// file. See <WorkInProgress> element for a category including risks.
    /// </summary>
    public interface IPropertyRiskCategoryDoc : ICollectionDoc<IPropertyRiskDoc>
    {
        /// <summary>
        /// ShowOther, OtherText and OtherChecked describe an extra free-text risk beyond the listed
        /// ones.
        /// </summary>
        string Name { get; set; }
        bool ShowOther { get; set; }
        string OtherText { get; set; }
        bool OtherChecked { get; set; }        
    }
}
