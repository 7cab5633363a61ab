/*
 * Wraps the signature capture pane in a dialog. The title and the button captions come from
 * localized resources. The inner SignatureCapturePresenter is built only when Initialized runs,
 * from a new SignatureCaptureModel that shares this dialog model's Xm8State.
 */
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi;
using Ixrerio.MP.Proj.Model;
using Ixrerio.Data.Res;
using System.Windows.Controls;
using System.Windows;
using Ixrerio.MP.Proj.Model.Preferences;
using Ixrerio.MP.Low.Presenter;
using Ixrerio.MP.Low.Model;

namespace Ixrerio.MP.Proj.Presenter
{
	/// <summary>A presenter for <see cref="SignatureCaptureDialogModel"/>.</summary>
	public class SignatureCaptureDialogPresenter : PresenterDialog<SignatureCaptureDialogModel>
	{
		#region fields
		public string TitleText { get { return RS.MODIFY_SIGNATURE; } }
		public string CancelBtnText { get { return RS.CANCEL; } }
		public string SubmitBtnText { get { return RS.GENERIC_SUBMIT_BUTTON; } }
		/// <summary>
		/// Stays null until Initialized runs, so any binding that reads it earlier gets no inner
		/// presenter.
		/// </summary>
		public SignatureCapturePresenter SignatureCapturePresenter { get; private set; }
		#endregion

		#region initialization
		/// <summary>Initializes a new instance of the <see cref="SignatureCaptureDialogPresenter"/> class.</summary>
		/// <param name="model">The model to use for this presenter.</param>
		public SignatureCaptureDialogPresenter(SignatureCaptureDialogModel model)
			: base(model)
		{
		}
		#endregion
		#region event handling

		public override void Initialized()
		{
			var model = new SignatureCaptureModel(_model.Xm8State, false);
			SignatureCapturePresenter = new SignatureCapturePresenter(model);
		}

		#endregion

	}
}
