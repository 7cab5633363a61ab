// The macro retrieve dialog's code-behind and base, which no part holds: written from its XAML (a
// MacroSLDialogViewWrapper holding the MacroSLView _macroSLView) and its callers (ComponentsTabView, EstUIExchange:
// new, Initialize, SetOwner/SetOwnerControl, ShowDialog).
using Ixrerio.MP.EWD.Model.Macro;
using Ixrerio.MP.EWD.Presenter.Macro;

namespace Ixrerio.UI.EWD
{
    /// <summary>Non-generic base that lets XAML name the dialog's window type.</summary>
    public class MacroSLDialogViewWrapper : Core.UI.WindowBase<MacroSLDialogPresenter, MacroSLModel> { }

    public partial class MacroSLDialogView
    {
        public MacroSLDialogView()
        {
            InitializeComponent();
        }

        /// <summary>The dialog's macro list is run by the presenter's list presenter.</summary>
        protected override void OnInitialize(MacroSLDialogPresenter presenter)
        {
            _macroSLView.Initialize(presenter.MacroSLPresenter);
        }
    }
}
