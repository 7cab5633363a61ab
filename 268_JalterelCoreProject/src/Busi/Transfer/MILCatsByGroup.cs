/*
 * A sorted list of CatCodeAndDescs keyed by decimal values, adding no members.
 */
using Jalterel.Core.Collections;

namespace Jalterel.Core.Project.Busi.Transfer
{
    public class MILCatsByGroup : SysSortedList<decimal, CatCodeAndDescs>
    {
        public MILCatsByGroup()
        { 
        }
    }
}
