using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// Access to the Embedded Price List (Non-IRC) section of the Preferences collection.
    /// </summary>
    public interface IEmbeddedPLDoc
    {
        /// <summary>
        /// Retrieve the section of the price list that have the sum of the components. 
        /// </summary>
        ISumItemsDoc SumItems { get; }
        
        /// <summary>
        /// Component groups of the embedded price list.
        /// </summary>
        IComponentsDoc Components { get; }
        /// <summary>
        /// Retrieve a collection of the supporting events inside of the PriceList. 
        /// </summary>
        ISuppEventsDoc SupportingEvents { get; }

        /// <summary>
        /// Retrieve a collection of the categories of the components and items inside of the PriceList. 
        /// </summary>
        ICategoriesDoc Categories { get; }

        /// <summary>
        /// Retrieve a collection of the minimum charges of the service. 
        /// </summary>
        IMinimumsDoc Minimums { get; }
        /// <summary>
        /// Retrieve a collection of the tags on each item of the PriceList. 
        /// </summary>
        IItemTagsDoc ItemTags { get; }
        /// <summary>
        /// Retrieve a collection of the different units of measurement possible for the type of tag and price list.
        /// </summary>
        IUnitsDoc Units { get; }
        /// <summary>
        /// Retrieve the boolean value of whether it is using a an english base as its priceList. 
        /// </summary>
        bool NonEnglishBased { get; }
        /// <summary>
        /// Retrieve the string representation of the category the PriceList will be pressed to remove. 
        /// </summary>
        string CategoryForRemove { get; }
        /// <summary>
        /// Retrieve the string representation of the fee in the PriceList the project will be categorized as. 
        /// </summary>
        string FeeCategory { get; }
    }
}
