/*
 * Dialog for adding or editing a policy type name. OK requires non-empty English text. For a new
 * entry, or an edit that changed the policy type, it asynchronously looks up whether a translation
 * with that text already exists, and it closes as accepted only when none is found. Cancel closes
 * with DialogAccepted false.
 */
using System.Windows.Input;

using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj.Model;

namespace Ixrerio.MP.Proj.Presenter
{
	public class PolicyTypePresenterDialog : PresenterDialog<PolicyTypeModel>
	{
		public PolicyTypePresenterDialog([NotNull] PolicyTypeModel model)
			: base(model)
		{
			OkCommand = new RelayCommand(OkCommandHandler);
			CancelCommand = new RelayCommand(CancelHandler);
		}

		public override void Initialized()
		{
		}

		[NotNull]
		public PolicyTypeEntries Entries
		{
			[NotNull]
			get { return _model.Entries; }
		}

		[NotNull]
		public ICommand OkCommand { get; private set; }
		[NotNull]
		public ICommand CancelCommand { get; private set; }

		private void Close(bool accept)
		{
			_model.DialogAccepted = accept;

			CloseWindow();
		}

		private void CancelHandler()
		{
			Close(false);
		}

		/// <summary>
		/// When the model has no English entry, OK does nothing and the dialog stays open.
		/// </summary>
		private void OkCommandHandler()
		{
			var entry = _model.EnglishEntry;
			if (entry != null)
			{
				var trimmedText = entry.Text.Trim();
				if (trimmedText.Length == 0)
				{
				    SendWarning(RS.FIELD_CANT_BE_EMPTY(entry.CultureDisplay));
					return;
				}

                // Check Policy Type - Translation exists
		        if (!_model.IsModify || _model.PolicyTypeChanged)
                {
					// The dialog closes from inside the callback. If the lookup returns a
					// document, only the warning is shown and the user can edit the text and
					// retry.
					PolicyTypeModel.GetPCADocAsync("Policy Type", trimmedText, _model.Xm8State,
                        delegate(Ixrerio.Data.SystemDoc.MultLangTextDoc result)
                                {
                            if (result != null)
                            {
                                SendWarning(RS.DATA_TRANS_ALREADY_EXIST(trimmedText));
                            }
                            else
                            {
                                Close(true);
                            }
                        }
                    );
                }
                else
                    Close(true);
			}
		}
	}
}
