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
    /// A previous loss record built from ISO master file data.
    /// </summary>
    public interface IPrevLossISODoc
    {
        /// <summary>
        /// The claim number from ISO master file
        /// </summary>
        string ClaimNumber { get; set; }
        
        /// <summary>
        /// The list of insurers from ISO master file
        /// </summary>
        IISOInsurerDoc Insurer { get; }
        
        /// <summary>
        /// The list of insureds from the ISO master file
        /// </summary>
        IISOInsuredsDoc Insureds { get; }

        /// <summary>
        /// Loss details for this previous claim.
        /// </summary>
        IISOLossInfoDoc PreviousInfo { get; }

    }
}
