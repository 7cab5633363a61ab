using NodaTime;
using System;
using System.Collections.Generic;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.ABSymbolTree3Doc;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// Defines Xm estimates grouping data
    /// </summary>
    public interface IGroupingDoc
    {
        // Persists
        /// <summary>
        /// Retrieve/Set the unqiue grouping code.
        /// </summary>
        int ID { get; set; }
        /// <summary>
        /// Whether the grouping is expanded.
        /// </summary>
        bool Expanded { get; set; }
        /// <summary>
        /// Retrieve/Set the shortened version of the selection.
        /// </summary>
        string Code { get; set; }
        /// <summary>
        /// Retrieve/Set the shortened version of what is being recorded. 
        /// </summary>
        string Desc { get; set; }
        /// <summary>
        /// Retrieve/Set the ID of the coverage to which this grouping is linked to
        /// </summary>
        int CoverageID { get; set; }
        /// <summary>
        /// Retrieve/Set the ID of the SubCoverage to which this grouping is linked to
        /// </summary>
        int SubcoverageID { get; set; }
        /// <summary>
        /// Room dimensions of this grouping.
        /// </summary>
        IDimDoc Dim { get; }
        /// <summary>
        /// Retrieve a collection of the line items. 
        /// </summary>
        IItemsDoc Items { get; }
        /// <summary>
        /// Extended variables of this grouping.
        /// </summary>
        IABSymbolTree3Doc XpertVars { get; }

        /// <summary>
        /// Child groupings form a tree. CreateGroupingItem adds a new child to this list.
        /// </summary>
        IList<IGroupingDoc> GroupingItems { get; }   // Child groupings
        
        /// <summary>
        /// Create a new IGroupingDoc and add that to the collection.
        /// </summary>
        /// <returns>New IGroupingDoc.</returns>
        IGroupingDoc CreateGroupingItem();

        // Peripheral
        GroupingType Type { get; set; }
        /// <summary>
        /// Whether the current filter excludes this grouping.
        /// </summary>
        bool FilterExcluded { get; set; }
        /// <summary>
        /// Where the grouping came from.
        /// </summary>
        GroupingSource Source { get; set; }
        /// <summary>
        /// Nullable, so null means not set.
        /// </summary>
        bool? SketchRoomCachedAttribute { get; set; }
    }
}
