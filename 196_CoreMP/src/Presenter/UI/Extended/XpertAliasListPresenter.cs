/*
 * Presents a smart list with its search panel shown, and closes the dialog on the list's OK or
 * Cancel, recording in DialogAccepted which one was chosen.
 */
using System;
using Core.MP.Model.UI.Extended;
using Core.Sys;

namespace Core.MP.Presenter.UI.Extended
{
	public class XpertAliasListPresenter : PresenterDialog<XpertAliasListModel>
	{
		public XpertAliasListPresenter(XpertAliasListModel model)
			: base(model)
		{
			SLPresenter = new SmartListPresenter(model, false);
			SLPresenter.OkButtonClick += OkClick;
			SLPresenter.CancelButtonClick += CancelClick;
			SLPresenter.ShowSearchPanel = true;
		}

		public override void Initialized()
		{

		}

		public SmartListPresenter SLPresenter { get; private set; }

		private void OkClick(object sender, EventArgs e)
		{
			// OK does nothing until an item is selected, so the dialog cannot be accepted with
			// nothing chosen.
			if(_model.CurrentItem != null)
			{
				_model.DialogAccepted = true;
				CloseWindow();
			}
		}

		private void CancelClick(object sender, EventArgs e)
		{
			_model.DialogAccepted = false;
			CloseWindow();
		}
	}
}
