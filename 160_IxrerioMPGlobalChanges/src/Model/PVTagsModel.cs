/*
 * Adds no fields of its own; commit calls ChangeItems.CommitChangesForCurrentItem and then runs
 * the base commit.
 */
using Ixrerio.Busi.EDPL;

namespace Ixrerio.MP.GlobalChanges.Model
{
    public class PVTagsModel : PVBaseModel {
        public PVTagsModel(GlobalEstChangesItems items)
            : base(items) {
            Init();
        }

        private void Init() {
        }

        protected override void CommitChangesForCurrentItem() {
            ChangeItems.CommitChangesForCurrentItem();

            base.CommitChangesForCurrentItem();
        }
    }
}
