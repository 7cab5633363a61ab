using System;
using Jalterel.Core.Collections;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project.SystemDoc;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.ResourceStrings.Data;
using Jalterel.Core.ResourceStrings.Locations;
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.ProjDoc
{
    /// <summary>
    /// A grouping node whose children are groupings of the same type, so groupings can nest.
    /// </summary>
    public interface IPersonalGroupingDoc : ICollectionDoc<IPersonalGroupingDoc>
    {
        /// <summary>
        /// ID of the Grouping in the current Grouping list
        /// </summary>
        int ID { get; set; }
        
        /// <summary>
        /// The description of the Grouping
        /// </summary>
        string Desc { get; set; }
        
        /// <summary>
        /// Boolean to denote if the grouping is expanded in the UI for easier navigation
        /// </summary>
        bool Expanded { get; set; }

    }
}
