/*
 * Defines a window type that binds the milestone warnings presenter and model through WindowBase
 * and adds no behaviour of its own.
 */
using Core.UI;
using System.Windows;
using System.Windows.Controls;
using Ixrerio.MP.ProjMan.Model;
using Ixrerio.MP.ProjMan.Presenter;

namespace Ixrerio.UI.ProjMan
{
    ///Facade
    public class MilestoneWarningsViewWrapper : WindowBase<MilestoneWarningsPresenter, MilestoneWarningsModel>
    {
        public MilestoneWarningsViewWrapper()
            : base()
        {

        }
    }
}
