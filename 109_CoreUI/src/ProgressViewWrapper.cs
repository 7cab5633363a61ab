/*
 * Non-generic window base bound to the progress-form view model type.
 */
using Core.MP.Presenter.UI;
using Core.Sys.MVVM;

namespace Core.UI
{
	public class ProgressViewWrapper : WindowBaseVM<ViewModelBaseEventArgs, IProgressFormViewModel>
	{
	}
}
