/*
 * Adds nothing to PVBasePresenter except a constructor that takes a PVTagsModel.
 */
using Core.MP.Presenter;
using Ixrerio.MP.GlobalChanges.Model;

namespace Ixrerio.MP.GlobalChanges.Presenter {
    public class PVTagsPresenter : PVBasePresenter {

        public PVTagsPresenter(PVTagsModel model)
            : base(model) {
        }

    }

}
