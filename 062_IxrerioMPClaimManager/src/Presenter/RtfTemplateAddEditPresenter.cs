/*
 * Backs a dialog that adds or edits one rich-text entry in the instance data table, stored under a
 * code. OK checks the code and text, wraps the RTF in a TextDoc serialised by XactDoc.Save, then
 * either adds the entry only when its code is new or updates the existing one. The window closes
 * only after the asynchronous table call reports success. IsUpdating drives the title, the add or
 * update branch, and whether the code field can be edited.
 */
namespace Ixrerio.MP.ClaimManager.Presenter
{
	using Ixrerio.MP.ClaimManager.Model;
	using Core.Data;
	using Core.Interface.ITables;
	using Core.MP.Model.UI.Extended;
	using Core.MP.Presenter.UI.Extended;
	using Core.Sys;
	using RN = Core.Sys;

	using Ixrerio.Data.Res;

	public class RtfTemplateAddEditPresenter : PresenterDialog<RtfTemplateAddEditModel>
	{
		/// <summary>
		/// Set true at the start of every OK press, even one that then stops on a warning, and
		/// false on Cancel; the list dialog reads it in Refresh to choose which row to reselect.
		/// </summary>
		public bool OKClicked;

		[RN.NotNull]
		public RelayCommandBase OkButtonClicked
		{
			get;
			private set;
		}

		[RN.NotNull]
		public RelayCommandBase CancelBtnClicked
		{
			get;
			private set;
		}

		public RtfTemplateAddEditPresenter([RN.NotNull]RtfTemplateAddEditModel model)
			: base(model)
		{
			OkButtonClicked = new RelayCommand(OkBtnClickedMethod);
			CancelBtnClicked = new RelayCommand(CancelBtnClickedMethod);
		}

		public override void Initialized()
		{
		}

		private void OkBtnClickedMethod()
		{
			OKClicked = true;
			if(string.IsNullOrEmpty(CodeText))
			{
				SendWarning(RS.CODE_REQUIRED_MSG);
				return;
			}

			// Text that is present but has no plain text once the RTF markup is stripped, such as
			// an empty formatted document, counts as missing.
			if(string.IsNullOrEmpty(RtfText) || string.IsNullOrEmpty(RtfParser.PlainTextFromRtf(RtfText)))
			{
				SendWarning(RS.TEXT_REQUIRED_MSG);
				return;
			}

			TextDoc xDoc = new TextDoc {Text = RtfText};
			byte[] data;
			if(!Core.Sys.XactDoc.Save(xDoc, out data))
			{
				SendWarning(Core.Data.Res.RS.COULD_NOT_SAVE_XML);
				return;
			}

			IInstanceData table = _model.XState.CoreTables.InstanceData;
			if(!_model.IsUpdating)
			{
				// The callback gets whether the code already existed and whether a row was added;
				// the dialog result is set and the window closed only when the code was new and
				// the add succeeded.
				table.AddIfNotCodeExistsAsync(_model.InstDataType,
											CodeText,
											string.Empty,
											data,
											(exists, added) =>
											{
												if(exists)
												{
													SendWarning(RS.CODE_EXISTS_MSG);
													return;
												}

												if(!added)
												{
													SendWarning(Core.Data.Res.RS.COULD_NOT_ADD_TO_TABLE);
													return;
												}

												_model.DialogResult = true;
												this.CloseWindow();
												this.CleanUpMemory();
											});
				return;
			}

			table.UpdateAsync(_model.InstDataType, CodeText, string.Empty, data, wasUpdated =>
			{
				if(!wasUpdated)
				{
					SendWarning(Core.Data.Res.RS.COULD_NOT_UPDATE_TABLE);
					return;
				}

				_model.DialogResult = true;
				this.CloseWindow();
				this.CleanUpMemory();
			});
		}

		private void CancelBtnClickedMethod()
		{
			OKClicked = false;
			this.CloseWindow();
			this.CleanUpMemory();
		}

		/// <summary>
		/// IsUpdating picks the edit or add word; narrative section text gets its own title, and
		/// every other data type falls to the contact letter template title.
		/// </summary>
		public string AddEditRtfTemplateTitle
		{
			get
			{
				string addOrEdit = _model.IsUpdating ? RS.IXRERIO_EDIT : RS.IXRERIO_ADD;

				switch(_model.InstDataType)
				{
					case InstanceDataType.NarrativeSectionText:
						return RS.NARRATIVE_SECTION_TEXT(addOrEdit);
					default:
						return RS.CONTACT_LETTER_TEMPLATE(addOrEdit);
				}
			}
		}

		/// <summary>
		/// Used to write to and read the Rtf Text from the UI
		/// </summary>
		[RN.CanBeNull]
		public string RtfText
		{
			get
			{
				return _model.RtfText;
			}
			set
			{
				_model.RtfText = value;
				OnChange("RtfText");
			}
		}

		/// <summary>
		/// Used to write to and read the Code Text from the UI
		/// </summary>
		[RN.CanBeNull]
		public string CodeText
		{
			get
			{
				return _model.CodeText;
			}
			set
			{
				_model.CodeText = value;
				OnChange("CodeText");
			}
		}

		/// <summary>
		/// Returns if Pr_AddEditRTFTemplate object is in the process of updating or Editing
		/// </summary>
		public bool IsUpdating
		{
			get
			{
				return _model.IsUpdating;
			}
			set
			{
				_model.IsUpdating = value;

				OnChange(() => CodeEnabled);
			}
		}

		/// <summary>
		/// If It is not Record Editing produces true(i.e. key fields will enable for editing)
		/// </summary>
		public bool CodeEnabled
		{
			get
			{
				return !_model.IsUpdating;
			}
		}
		
		/// <summary>
		/// Sets the data context for the RTFEditorUI
		/// </summary>
		[RN.NotNull]
		public RtfEditorPresenter GetRtfEditorPresenter()
		{
			RtfEditorModel rtfPresenterModel = new RtfEditorModel(_model.XState);
			return new RtfEditorPresenter(rtfPresenterModel);
		}
	}
}
