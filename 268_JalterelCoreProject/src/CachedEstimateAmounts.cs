using System.Collections.Generic;
using Jalterel.Core.Collections;

namespace Jalterel.Core.Project
{
	//================================================================================
	/// <summary>
	/// This class holds some of the values of the EstimateAmounts. The processor sets it since it calculates some of these values.
	/// Clients then get the values from it.
	/// </summary>
	public class CachedEstimateAmounts : Dictionary<EstimateAmountsType, object>
	{
		/// <summary>
		/// Every non-default EstimateAmountsType gets a key holding null, so clients can index any
		/// amount without a missing-key exception. A null value means the processor has not set
		/// that amount yet.
		/// </summary>
		public CachedEstimateAmounts()
		{
			foreach (EstimateAmountsType i in SysEnum<EstimateAmountsType>.GetValues(typeof(EstimateAmountsType)))
			{
				// The default (zero) enum value is left out of the cache on purpose.
				if(i == default(EstimateAmountsType))
					continue;

				this.Add(i, null);
			}
		}
	}
}
