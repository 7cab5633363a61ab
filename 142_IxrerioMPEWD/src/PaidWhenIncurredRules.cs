using System;

using Core.MP;
using Core.Sys;
using Jalterel.Core.Pricelist;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.EWD
{
    /// <summary>
    /// This class stores logic that determines when PWI (Paid When Incurred) is automatically indirectly selected.
    /// 
    /// </summary>
    public class PaidWhenIncurredRules
    {
        /// <summary>
        /// Shared toggle whose checkbox state this class sets.
        /// </summary>
        ITogglePaidWhenIncurred MyToggle { get; }

        public PaidWhenIncurredRules(ITogglePaidWhenIncurred toggle)
        {
            MyToggle = toggle;
        }

        /// <summary>
        /// Only ever switches the toggle on, never off, so a user's earlier choice survives when
        /// the conditions fail. The permission check runs first, so the item check is skipped when
        /// coverage is not allowed.
        /// </summary>
        public void SetPWI_AfterSettingAssociations(Func<bool> haveDepreciatedOrPWI_Items, Func<bool> checkPWI_Allowed)
        {
            if(checkPWI_Allowed() && haveDepreciatedOrPWI_Items())
            {
                MyToggle.IsCovIfIncurredChecked = true;
            }
        }
    }
}
