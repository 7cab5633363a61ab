/*
 * Exposes four supplement event sub-documents through get-only properties, so callers can reach
 * each one but cannot replace it.
 */
using Jalterel.Core.Project.ProjDoc.SuppEvent;
namespace Jalterel.Core.Project.ProjDoc
{
    public interface ISuppEventsDoc
    {
        IMatSuppEventsDoc MatSuppEvents { get; }
        IEquSuppEventsDoc EquSuppEvents { get; }        
        IContractorLabSuppEventsDoc ContractorLabSuppEvents { get; }
        IHomeownerLabSuppEventsDoc HomeownerLabSuppEvents { get; }
    }
}
