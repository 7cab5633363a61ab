/*
 * Carries the estimate and a read-only flag that is set when the estimate is read-only or the
 * project is a template.
 */
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.CovLoss.Model
{
	public class LimitsFormModel : IModel
	{
		public bool IsReadOnly { get; private set; }
		public LimitsFormModel([NotNull]EstData estData)
		{
			EstimateData = estData;
			IsReadOnly = (EstimateData.IsReadOnlyStatus() || estData.Info.ProjType == ProjectType.Template);
		}

		public EstData EstimateData { get; private set; }
	}
}
