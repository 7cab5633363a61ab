/*
 * Holds the account and phase mapping lists plus the selected price list and company names. The
 * two Create methods return new rows of each kind.
 */
using System.Collections.Generic;

namespace Jalterel.Core.Project.ProjDoc
{
    public interface IQBAccountsDoc
    {
        IList<IQBAccountDoc> QBAccountItems { get; }
        IList<IQBPhaseDoc> QBPhaseItems { get; }
        string SelectedPriceList { get; set; }
        string QBCompanyName { get; set; }
        /// <summary>
        /// Whether the returned row is already in QBAccountItems is not fixed by this contract, so
        /// adding it to the list as well may create a duplicate.
        /// </summary>
        IQBAccountDoc CreateQBAccountChild();
        IQBPhaseDoc CreateQBPhaseChild();
    }
}
