using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.SystemDoc;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.ResourceStrings.Data;
using Jalterel.Core.ResourceStrings.Locations;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// Represents Grouped Payment Tracker Headers
    /// </summary>
    public interface IPTHeaderDoc : ICollectionDoc<IPTItemDoc>
    {
        /// <summary>
        /// The name of this group header. Either a room name or a coverage name
        /// </summary>
        string Name { get; set; }
        
        /// <summary>
        /// The sequentual ID (or Room order ID) of this Group Header. Items will be grouped into Room Groupings
        /// </summary>
        int ID { get; set; }
    }
}
