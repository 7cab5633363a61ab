/*
 * Closes the generic WindowBase over the RTF dialog presenter and model, so the XAML view can
 * derive from a non-generic type.
 */
using System.Windows;
using Core.MP.Model;
using Core.MP.Model.UI.Extended;
using Core.MP.Presenter;
using Core.MP.Presenter.UI.Extended;
using Core.Sys;

namespace Core.UI.Extended {
	public class RtfEditorDialogViewWindow : WindowBase<RtfEditorDialogPresenter,RtfEditorDialogModel> {
		#region constructor ......................................................

		public RtfEditorDialogViewWindow () {
		}

		#endregion constructor

	}
}
