/*
 * Drives a dialog that lists message templates through a SmartListPresenter and reacts to its OK,
 * Cancel and View buttons. OK and View both ask the model for the selected row's template by name
 * and carry on in a completion callback. OK copies the text into the model and closes with a true
 * result, View passes a new MessageTemplatePresenter to the ViewMessageTemplate delegate, and
 * Cancel closes with false.
 */
using System;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.VelmeRo.Model;

namespace Ixrerio.MP.VelmeRo.Presenter
{
    public class MessageTemplateSLPresenter : PresenterDialog<MessageTemplateSLModel>
    {
        public Action<MessageTemplatePresenter> ViewMessageTemplate { get; set; }

        public MessageTemplateSLPresenter(MessageTemplateSLModel model)
            : base(model)
        {
			// List data changes on the model are relayed as a change notification from this
			// presenter.
			this._model.ListDataChanged += () =>
			{
				this.OnChange(string.Empty);
			};

			this.SmartListPresenter = new SmartListPresenter(model, false);
			this.SmartListPresenter.OkButtonClick += OkButtonClicked;
            this.SmartListPresenter.CancelButtonClick += CancelButtonClicked;
			this.SmartListPresenter.ViewButtonClick += ViewButtonClicked;
		}

		private void Close(bool result)
		{
			this._model.DialogResult = result;
			this.CloseWindow();
		}

		private void OnGetTemplateForOkComplete(bool succeeded, MessageTemplateRecord rec)
		{
			// A failed lookup leaves the dialog open and the text unchanged, while a successful
			// lookup with no record still closes, with empty text.
			if (succeeded)
			{
				this._model.Text = (rec != null ? rec.Text : string.Empty);
				this.Close(true);
			}
		}

		private void OnGetTemplateForViewComplete(bool succeeded, MessageTemplateRecord rec)
		{
			// Nothing is shown unless the lookup succeeded, returned a record and a handler is
			// assigned.
			if (succeeded && rec != null && ViewMessageTemplate != null)
			{
				var model = new MessageTemplateModel(true, this._model.State)
				{
					Description = rec.Description,
					Name = rec.Name,
					RtfText = rec.Text
				};

				var presenter = new MessageTemplatePresenter(model);
				this.ViewMessageTemplate(presenter);
			}
		}

		public override void Initialized()
		{
			base.TestEventList(this.ViewMessageTemplate);
		}

		#region "Controls"

		public SmartListPresenter SmartListPresenter { get; set; }

		#endregion

		#region "Event Handler"

		void CancelButtonClicked(object sender, EventArgs e)
		{
			Close(false);
		}

		void OkButtonClicked(object sender, EventArgs e)
		{
			// If nothing is selected, or the current item is not a MessageTemplateRow, the click
			// does nothing.
			var smartListRow = this.SmartListPresenter.CurrentItem as MessageTemplateRow;
			if (smartListRow != null)
			{
				this._model.GetMessageTemplate(smartListRow.Name, OnGetTemplateForOkComplete);
			}
		}

		void ViewButtonClicked(object sender, EventArgs e)
		{
			var smartListRow = this.SmartListPresenter.CurrentItem as MessageTemplateRow;
			if (smartListRow != null)
			{
				this._model.GetMessageTemplate(smartListRow.Name, OnGetTemplateForViewComplete);
			}
		}

        #endregion
    }
}
