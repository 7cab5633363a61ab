/*
 * Caps for each component, plus an overall total and a flag for using that total.
 */
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project.ProjDoc
{
	public interface IComponentsMaxDoc : ICollectionDoc<IComponentMaxDoc>
    {   
		bool UseTotal { get; set; }
		double Total { get; set; }
	}
}
