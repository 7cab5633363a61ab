/*
 * Builds a dictionary seeded with every EstimateAmountsType value except Unknown, each mapped to
 * null, so cached amounts can later be set by key.
 */
using System.Collections.Generic;
using Jalterel.Core.Collections;

namespace Jalterel.Core.Project {
    public class CachedEstimateAmounts : Dictionary<EstimateAmountsType, object> {
        public CachedEstimateAmounts() {
            foreach (EstimateAmountsType value in Jalterel.Core.Collections.SysEnum<EstimateAmountsType>.GetValues(typeof(EstimateAmountsType))) {
                if (value != EstimateAmountsType.Unknown) {
                    Add(value, null);
                }
            }
        }
    }
}
