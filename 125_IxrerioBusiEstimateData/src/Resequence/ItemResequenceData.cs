/*
 * One resequencing entry. Item is null for met labor minimum entries, IsLaborMinimum follows from
 * LaborMinimum being set, and the resequencer assigns LineNumber.
 */
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.Project.Resequence;

namespace Ixrerio.Busi.EstimateData.Resequence
{
	public class ItemResequenceData : IItemResequenceData
	{
		public ItemResequenceData(IItemDoc? item)
		{
			Item = item;
		}

		public IItemDoc? Item { get; }

		public IMinimumDoc? LaborMinimum { get; set;}

		public int LineNumber { get; set; }

		public bool IsLaborMinimum => LaborMinimum != null;
	}
}
