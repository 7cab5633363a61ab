/*
 * Binds a smart list to a ScheduleSLModel, passes false to the base constructor, and does nothing
 * more in Initialized.
 */
using Ixrerio.MP.ProjMan.Model;
using Core.Sys;
using Core.MP.Presenter;

namespace Ixrerio.MP.ProjMan.Presenter
{
    public class ScheduleSLPresenter : SmartListPresenter
    {

        public ScheduleSLPresenter([NotNull]ScheduleSLModel model)
            : base(model, false)
        {
        }

        public override void Initialized()
        {
        }
    }
}
