using System;
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// Custom items with the date they were created and the date of loss.
    /// </summary>
    public interface ICustomItemsDoc : ICollectionDoc<ICustomItemDoc>
    {
        /// <summary>
        /// Retrieve/Set the date of when the custom item is created (only relative to user's system).
        /// </summary>
        DateTime TodaysDate { get; set; }
        /// <summary>
        /// Retrieve/Set the date of when the loss happened. 
        /// </summary>
        DateTime DateOfLoss { get; set; }
    }
}
