using Core.Interface.ITables;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.GlobalChanges.Model
{
    public class PVActModel : PVBaseModel
    {
        public PVActModel (GlobalEstChangesItems items)
            : base(items)
        {
        }

        protected override void CommitChangesForCurrentItem()
        {
            // The act change is applied to the item before the base commit runs.
#if false // GlobalEstChangesItems has no activity change to make, and nothing creates PVActModel.
            ChangeItems.MakeActChangesForCurrentItem();
#endif
            base.CommitChangesForCurrentItem();
        }

        /// <summary>
        /// An item counts as valid only when its act code, translated from its display form, is
        /// "&amp;".
        /// </summary>
        protected override bool CurrItemIsValid()
        {
            return EstData.Translator.ActCodeFromDisplay(ChangeItems.CurrentItemAct) == "&";
        }
    }
}
