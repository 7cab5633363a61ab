/*
 * Wraps a factoring model's smart list. The constructor builds one SmartListPresenter over
 * model.SlModel, cast to SmartListModel, and exposes it read-only.
 */
using Core.MP.Model;
using Core.MP.Presenter;
using Ixrerio.MP.GlobalChanges.Model;

namespace Ixrerio.MP.GlobalChanges.Presenter
{
    public class PVFactoringPresenter : PVBasePresenter
    {
        private readonly SmartListPresenter _sLPresenter;
        public PVFactoringPresenter(PVFactoringModel model)
            : base(model)
        {
            _sLPresenter = new SmartListPresenter((SmartListModel)(model.SlModel), false);
        }


        public SmartListPresenter SlPresenter
        {
            get { return _sLPresenter; }
        }
    }
}
