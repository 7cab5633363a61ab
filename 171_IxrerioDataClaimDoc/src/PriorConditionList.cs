/*
 * Supplies the fixed lookup of prior-condition choices, each with an enum value, display text and
 * resource string.
 */
using Jalterel.Core.Collections;
using Jalterel.Core.Project;
using Jalterel.Core.ResourceStrings.Data;

namespace Ixrerio.Data.ClaimDoc
{
    public class PriorConditionList : EnumDbUIList<PriorConditionEnum>
    {
        /// <summary>
        /// NONE is given separately from the four selectable entries, which are listed
        /// alphabetically by display text.
        /// </summary>
        public PriorConditionList()
            : base(PriorConditionEnum.NONE, new EnumDbUI<PriorConditionEnum>(PriorConditionEnum.FAIR, "Fair", RS.CLMDOC_FAIR),
                   new EnumDbUI<PriorConditionEnum>(PriorConditionEnum.GOOD, "Good", RS.CLMDOC_GOOD),
                   new EnumDbUI<PriorConditionEnum>(PriorConditionEnum.POOR, "Poor", RS.CLMDOC_POOR),
                   new EnumDbUI<PriorConditionEnum>(PriorConditionEnum.VERY_GOOD, "Very Good", RS.CLMDOC_V_GOOD))
        {
        }
    }
}
