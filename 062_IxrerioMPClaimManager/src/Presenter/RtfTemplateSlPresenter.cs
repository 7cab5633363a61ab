/*
 * Backs a smart-list dialog over the instance data entries of one data type. The list's add, edit,
 * delete, OK and cancel buttons are wired to handlers here and detached again in DialogClosed. Add
 * and edit reuse one lazily built add/edit presenter, fill it with empty or stored text, and raise
 * ShowAddEditRtfTemplate with it. After that dialog closes, Refresh restores a selection and
 * reloads the list.
 */
namespace Ixrerio.MP.ClaimManager.Presenter
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Core.Data;
	using Core.Interface.ITables;
	using Core.MP.Model;
	using Core.MP.Presenter;
	using Core.Sys;
	using Interface.ITables;
	using Ixrerio.MP.ClaimManager.Model;
	using Ixrerio.Data.Res;
	using RN = Core.Sys;

	public class RtfTemplateSlPresenter : PresenterDialog<RtfTemplateSlModel>
	{
		/// <summary>
		/// Raised with the shared add/edit presenter already filled in for the add or edit case.
		/// </summary>
		public event Action<RtfTemplateAddEditPresenter> ShowAddEditRtfTemplate;

		private string _rtfTemplateSlTitle;
		private RtfTemplateAddEditPresenter _addEditPresenter;

		public RtfTemplateSlPresenter([RN.NotNull]RtfTemplateSlModel model)
			: base(model)
		{
			SlPresenter = new SmartListPresenter(_model, false);
			HookupSmartlistEvents();

			// Data types other than the three listed leave the title unset.
			switch(_model.InstDataType)
			{
				case InstanceDataType.NarrativeSectionText:
					RtfTemplateSlTitle = RS.NARRATIVE_SECTION_NOTES;
					break;
				case InstanceDataType.ContactLetterRTFTemplate:
					RtfTemplateSlTitle = RS.CONTACT_LETTER_TEMPLATES;
					break;
				case InstanceDataType.GeneralLossRemarks:
					RtfTemplateSlTitle = "General Loss Remarks";
					break;
			}
		}

		public override void Initialized()
		{
		}

		public override void DialogClosed()
		{
			SlPresenter.AddButtonClick -= AddButtonClicked;
			SlPresenter.CancelButtonClick -= CancelButtonClicked;
			SlPresenter.EditButtonClick -= EditButtonClicked;
			SlPresenter.OkButtonClick -= OkButtonClicked;
			SlPresenter.DeleteButtonClick -= DeleteButtonClicked;

			base.DialogClosed();
		}

		private void HookupSmartlistEvents()
		{
			SlPresenter.AddButtonClick += AddButtonClicked;
			SlPresenter.CancelButtonClick += CancelButtonClicked;
			SlPresenter.EditButtonClick += EditButtonClicked;
			SlPresenter.OkButtonClick += OkButtonClicked;
			SlPresenter.DeleteButtonClick += DeleteButtonClicked;
		}

		private void AddButtonClicked([RN.CanBeNull]object sender, [RN.CanBeNull]EventArgs e)
		{
			AddEditPresenter.IsUpdating = false;
			AddEditPresenter.RtfText = null;
			AddEditPresenter.CodeText = null;
			ShowAddEditRtfTemplate(AddEditPresenter);
		}

		private void EditButtonClicked([RN.CanBeNull]object sender, [RN.CanBeNull]SelectedRowEventArg selectedroweventarg)
		{
			RtfTemplateSlRow first = selectedroweventarg.Rows.First() as RtfTemplateSlRow;
			if(first == null)
			{
				return;
			}
			// The stored bytes are loaded into a TextDoc to get the RTF back, and the add/edit
			// presenter is filled and shown only inside the callback, after the fetch has
			// returned.
			_model.XState.CoreTables.InstanceData.GetAsync(_model.InstDataType, first.Code, (b, s, arg3) =>
			{
				TextDoc doc = new TextDoc();
				doc.Load(arg3, true);
				AddEditPresenter.IsUpdating = true;
				AddEditPresenter.RtfText = doc.Text;
				AddEditPresenter.CodeText = first.Code;
				ShowAddEditRtfTemplate(AddEditPresenter);
			});
		}

		public void Refresh(string codeText)
		{
			SlPresenter.SelectedKeys.Clear();

			// After an OK the saved code is selected; otherwise the first row that was selected
			// before keeps the selection, and with nothing selected no key is set.
			if(_addEditPresenter.OKClicked)
			{
				SlPresenter.SelectedKeys.Add(new object[] { codeText });
			}
			else
			{
				List<SmartListRow> list = _model.GetSelectedRows();
				if(0 < list.Count)
				{
					object code = list.First().GetColVal("Code");
					SlPresenter.SelectedKeys.Add(new[] { code });
				}
			}

			_model.UpdateList();
		}

		private void OkButtonClicked([RN.CanBeNull]object sender, [RN.CanBeNull]EventArgs e)
		{
			_model.DialogResult = true;
			this.CloseWindow();
		}

		private void CancelButtonClicked([RN.CanBeNull]object sender, [RN.CanBeNull]EventArgs e)
		{
			this.CloseWindow();
		}

		private void DeleteButtonClicked([RN.CanBeNull]object sender, [RN.CanBeNull]SelectedRowEventArg selectedroweventarg)
		{
			// The selection is copied into a list so that each delete captures its own index; only
			// the callback carrying the last index reloads the list, while every callback clears
			// and resets the selected keys.
			List<RtfTemplateSlRow> rows = new List<RtfTemplateSlRow>(selectedroweventarg.Rows.Cast<RtfTemplateSlRow>());
			int last = rows.Count - 1;
			for(int i = 0; i < rows.Count; i++)
			{
				RtfTemplateSlRow row = rows[i];
				int current = i;
				_model.XState.CoreTables.InstanceData.DeleteAsync(_model.InstDataType, row.Code, (result) =>
				{
					if(current == last)
					{
						_model.UpdateList();
					}
					SlPresenter.SelectedKeys.Clear();
					SlPresenter.SetSelectKeys();
				});
			}
		}


		/// <summary>
		/// Returns an <see cref="SmartListPresenter"/> instance to support the XAML UI.
		/// </summary>
		[RN.NotNull]
		public SmartListPresenter SlPresenter
		{
			get;
			set;
		}
		/// <summary>
		/// Returns the title displayed by the XAML UI.
		/// </summary>
		[RN.NotNull]
		public string RtfTemplateSlTitle
		{
			get
			{
				return _rtfTemplateSlTitle;
			}
			set
			{
				_rtfTemplateSlTitle = value;
				OnChange("RtfTemplateSlTitle");
			}
		}

		/// <summary>
		/// Built on first use with two null arguments and then kept, so add and edit share one
		/// instance whose code, text and update flag each handler overwrites before showing it.
		/// </summary>
		private RtfTemplateAddEditPresenter AddEditPresenter
		{
			get
			{
				return _addEditPresenter ??
					(_addEditPresenter = new RtfTemplateAddEditPresenter(new RtfTemplateAddEditModel(_model.InstDataType, _model.XState, null, null)));
			}
		}
	}
}
