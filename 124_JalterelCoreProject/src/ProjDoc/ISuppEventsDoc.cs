/*
 * Groups four supplement event sets (material, equipment, contractor labor and homeowner labor),
 * each as a get-only child.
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
