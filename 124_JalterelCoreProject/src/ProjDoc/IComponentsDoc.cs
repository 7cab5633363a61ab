/*
 * Sorts a document's components into four read-only collections by kind, with contractor and
 * homeowner labor kept separate.
 */
namespace Jalterel.Core.Project.ProjDoc
{
	// Container ~ DAT.Block<Components>
	public interface IComponentsDoc
    {
        IMatComponentsDoc MatComponents { get; }
        IEquComponentsDoc EquComponents { get; }
        IContractorLabComponentsDoc ContractorLabComponents { get; }
        IHomeownerLabComponentsDoc HomeownerLabComponents { get; }
    }
}
