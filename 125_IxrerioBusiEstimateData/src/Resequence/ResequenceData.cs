/*
 * Carries the sorted main entries and, separately, the met labor minimum entries, whose list stays
 * null when there are none.
 */
using System.Collections.Generic;
using Jalterel.Core.Project.Resequence;

namespace Ixrerio.Busi.EstimateData.Resequence
{
	public class ResequenceData: IResequenceData
	{
		public ResequenceData(List<IItemResequenceData> itemData)
		{
			ItemData = itemData;
		}

		public List<IItemResequenceData> ItemData { get; }

		public List<IItemResequenceData>? MetLaborMinimumData { get; set; }
	}
}
