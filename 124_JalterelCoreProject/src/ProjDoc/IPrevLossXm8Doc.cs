using System;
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
    /// A previous loss record for an external claim. When no local copy of the file exists, XAURL
    /// is used to fetch it.
    /// </summary>
    public interface IPrevLossXm8Doc
    {
        /// <summary>
        /// The external claim number
        /// </summary>
        string ClaimNumber { get; set; }
        
        /// <summary>
        /// The gross estimate amount
        /// </summary>
        double GrossEstimate { get; set; }
        
        /// <summary>
        /// The date of loss for this claim
        /// </summary>
        DateTime DateOfLoss { get; set; }
        
        /// <summary>
        /// The claims archive server URL for this prev loss. If it can't find the file stored locally, it
        /// attempts to retreive the previous loss IXRERIO file from the server.
        /// </summary>
        string XAURL { get; set; }
        
        /// <summary>
        /// The list of coverage loss info for this past job
        /// </summary>
        ICovLossInfoDoc CoverageLossInfo { get; }
    }
}
