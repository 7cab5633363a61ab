/*
 * Closes WindowBase over the merge wizard presenter and model types; MergeWizardView derives from
 * this class.
 */
using System.Windows;
using Core.Sys;
using Core.UI;
using Ixrerio.MP.Global.Model.MergeWizard;
using Ixrerio.MP.Global.Presenter.MergeWizard;

namespace Ixrerio.UI.ProjMergeWizard
{
    public class MergeWizardWrapper : WindowBase<MergeWizardPresenter, MergeWizardModel>
    {
    }
}
