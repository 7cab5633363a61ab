/*
 * Non-generic subclass that fixes WindowBase to the macro dialog presenter and model and adds no
 * behaviour of its own.
 */
using System.Windows;
using System.Windows.Forms;
using Ixrerio.MP.EWD.Presenter.Macro;
using Ixrerio.MP.EWD.Model.Macro;
using Core.UI;
using Core.Sys;

namespace Ixrerio.UI.EWD
{
    public class MacroDialogViewWrapper : WindowBase<MacroDialogPresenter, MacroDialogModel>
    {
        public MacroDialogViewWrapper()
        {
        }
    }
}
