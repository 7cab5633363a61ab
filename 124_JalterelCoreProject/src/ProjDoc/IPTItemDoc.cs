using System.Collections.Generic;
using System.Linq;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.SystemDoc;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.ResourceStrings.Data;
using Jalterel.Core.ResourceStrings.Locations;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// A worksheet line tied to one estimate item, holding one IPTItemActDoc for each activity
    /// instance. RefID points to the estimate item and RefLabMinID points to a labor minimum when
    /// the line falls under one. ReplacedBy and Replaces are typed as sets of ints even though
    /// their summaries describe comma separated lists, so each code can appear only once.
    /// </summary>
    public interface IPTItemDoc : ICollectionDoc<IPTItemActDoc>
    {
        /// <summary>
        /// References the estimate item ID that the given payment tracker line applies to.
        /// </summary>
        int RefID { get; set; }
        
        /// <summary>
        /// References the lab min ID if the item is under a labor minimums.
        /// </summary>
        int RefLabMinID { get; set; }
        
        /// <summary>
        /// Line number for display on Payment Tracker worksheet
        /// </summary>
        int LineNumber { get; set; }
        
        /// <summary>
        /// The description of a line item
        /// </summary>
        string Desc { get; set; }
        
        /// <summary>
        /// Any notes attached to a line item
        /// </summary>
        string Notes { get; set; }
        
        /// <summary>
        /// Count of the Notes on the item
        /// </summary>
        int NotesCount { get; set; }
        
        /// <summary>
        /// Category this line item is associated with
        /// </summary>
        string Cat { get; set; }
        
        /// <summary>
        /// Selector of line item
        /// </summary>
        string Sel { get; set; }
        
        /// <summary>
        /// The unit of measure used for this line item
        /// </summary>
        string Unit { get; set; }
        
        /// <summary>
        /// Which ID of the coverage this item was found in
        /// </summary>
        int CoverageID { get; set; }
        
        /// <summary>
        /// Which Subcoverage under the coverage to apply this item to. By default it will be the OverallSubCoverageID, but user can change it.
        /// </summary>
        int SubCoverage { get; set; }
        
        /// <summary>
        /// true if this item is a code that is earth loss applicable
        /// </summary>
        bool IsMIL { get; set; }
        
        /// <summary>
        /// Availability type for the item
        /// </summary>
        ItemAvailabilityType Availability { get; set; }
        
        /// <summary>
        /// True if the item has this attribute
        /// </summary>
        ItemReplacedByType ReplacedByType { get; set; }
        
        /// <summary>
        /// A comma separated list of codes this item is upgraded by. Hopefully this is short.
        /// </summary>
        IReadOnlySet<int> ReplacedBy { get; set; }

        /// <summary>
        /// A comma separated list of codes this item directly replaces. This is used to find which item
        /// to deduct from the user's coverage amount if this item is a direct replacement. This list should
        /// only have one item if any.
        /// </summary>
        IReadOnlySet<int> Replaces { get; set; }

        /// <summary>
        /// The physical condition of the item we are depreciating
        /// </summary>
        DeprecCondition Condition { get; set; }
        
        /// <summary>
        /// The item id for the item (index in estimate items array)
        /// </summary>
        int ID { get; set; }

    }
}
