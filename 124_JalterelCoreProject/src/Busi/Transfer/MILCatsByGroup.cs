/*
 * Sorted list mapping decimal group keys to CatCodeAndDescs entries; adds a parameterless
 * constructor.
 */
using Jalterel.Core.Collections;

namespace Jalterel.Core.Project.Busi.Transfer
{
    public class MILCatsByGroup : SysSortedList<decimal, CatCodeAndDescs>
    {
        #region Ctor
        public MILCatsByGroup()
        {
        }
        #endregion
    }

}
