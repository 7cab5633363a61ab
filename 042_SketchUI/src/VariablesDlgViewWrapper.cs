/*
 * Binds WindowBase to VariablesDlgPresenter and VariablesDlgModel without adding any members.
 */
using System.Windows.Threading;
using Core.Sys;
using Core.UI;
using Sketch.MP.Model;
using Sketch.MP.Presenter;
using Sketch.Sys;
using Sketch.UI.Logic;

namespace Sketch.UI
{
    public class VariablesDlgViewWrapper : WindowBase<VariablesDlgPresenter, VariablesDlgModel>
    {
    }
}
