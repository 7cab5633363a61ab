/*
 * Runs a dialog that shows a smart list of tags and lets the user add or edit a tag in a separate
 * panel within the same window. Button events from the wrapped SmartListPresenter open the panel,
 * fill its fields from the selected row or from defaults, and resize the window. Field setters
 * raise change notifications and keep dependent state in step: the code enables OK, and the type
 * toggles the picklist hint, the choices field and the window height. OK sends the fields to the
 * model, and a callback decides whether the panel closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Core.Data;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.MP.Global.Model;

namespace Ixrerio.MP.Global.Presenter
{
	public class TagSmartListPresenter : PresenterDialog<TagSmartListModel>
	{
		public Action<string> ShowWarning;
		public Action AddEditVisibleChanged;

		private bool _editMode;
		private string _pickListTypeStr;
		private double _windowHeight;
		private bool _addEditVisible;
		private string _addEditCode;
		private bool _picklistInputHintVisible;
		private bool _addEditOkEnabled;
		private string _picklistInputHintText;
		private string _addEditSelectedType;
		private string _addEditChoices = string.Empty;
		private bool _addEditIsSystem;
		private bool _addEditIsSystemEnabled;

		public TagSmartListPresenter(TagSmartListModel model)
			: base(model)
		{
			// The list presenter is built here so its button events can be routed to this class's
			// handlers before the dialog is shown.
			SlPresenter = new SmartListPresenter(model, false);
			SlPresenter.ShowSearchPanel = true;
			SlPresenter.AddButtonClick += AddButtonClickHandler;
			SlPresenter.EditButtonClick += EditButtonClickHandler;
			SlPresenter.DeleteButtonClick += DeleteButtonClickHandler;
			SlPresenter.OkButtonClick += SLOKButtonClicked;
			SlPresenter.CancelButtonClick += SLCancelButtonClicked;
			SlPresenter.ShowButtonsPanel = true;
			model.ShowWarning += ModelShowWarningHandler;
			// FillCombo must run before any add or edit, because SetEditData reads TagTypeList and
			// the type setter compares against _pickListTypeStr. ChangeAddEditOkayEnabled then
			// leaves OK disabled, since the code starts out null.
			FillCombo();
			ChangeAddEditOkayEnabled();
		}

		public SmartListPresenter SlPresenter { get; private set;}

		public override void Initialized()
		{
			PicklistInputHintText = RS.TAG_TYPE_PICKLIST_INPUT_HINT;

			PicklistInputHintVisible = false;
			// The dialog opens in list view, so it uses the list height.
			WindowHeight = SmartListHeight;
			AddEditIsSystemEnabled = false;
		}

		public double WindowHeight
		{
			get { return _windowHeight; }
			set
			{
				double tmpDouble = _windowHeight;
				_windowHeight = value;
				// Notification is raised only when SysMath.CompareDoubles reports the old and new
				// heights as different, so setting the same height again stays quiet.
				if (SysMath.CompareDoubles(tmpDouble, _windowHeight) != 0)
				{
					OnChange("WindowHeight");
				}
			}
		}

		public double SmartListHeight { get; set; }

		public double AddEditHeight { get; set; }

		public double AddEditHeightPickList { get; set; }

		public bool AddEditVisible
		{
			get { return _addEditVisible; }
			private set
			{
				_addEditVisible = value;
				OnChange("AddEditVisible");
				// Besides the property notification, the AddEditVisibleChanged action is invoked
				// on every set, even when the value is unchanged.
				OnAddEditVisibleChanged();
			}
		}

		public string AddEditCode
		{
			get { return _addEditCode; }
			set
			{
				_addEditCode = value;
				OnChange("AddEditCode");
				ChangeAddEditOkayEnabled();
			}
		}
	
		public string AddEditChoices
		{
			get { return _addEditChoices; }
			set
			{
				_addEditChoices = value;
				OnChange("AddEditChoices");
			}
		}

		public bool AddEditChoicesVisible
		{
			get { return _pickListTypeStr == _addEditSelectedType; }
		}

		public bool PicklistInputHintVisible
		{
			get { return _picklistInputHintVisible; }
			set
			{
				bool oldValue = _picklistInputHintVisible;
				_picklistInputHintVisible = value;
				if (_picklistInputHintVisible != oldValue)
				{
					OnChange("PicklistInputHintVisible");
				}
			}
		}

		public bool AddEditOkEnabled
		{
			get { return _addEditOkEnabled; }
			set
			{
				if (_addEditOkEnabled != value)
				{
					_addEditOkEnabled = value;
					OnChange("AddEditOkEnabled");
				}
			}			
		}

		public string PicklistInputHintText
		{
			get { return _picklistInputHintText; }
			set
			{
				_picklistInputHintText = value;
				OnChange("PicklistInputHintText");
			}
		}

		public string AddEditSelectedType
		{
			get { return _addEditSelectedType; }
			set
			{
				string oldValue = _addEditSelectedType;
				_addEditSelectedType = value;
				if (_addEditSelectedType == RS.TAG_TYPE_PICKLIST)
				{
					PicklistInputHintVisible = true;
					WindowHeight = AddEditHeightPickList;
				}
				else
				{
					WindowHeight = AddEditHeight;
					PicklistInputHintVisible = false;
				}
				OnChange("AddEditSelectedType");
				// Choice visibility can only change when the type moves onto or off the picklist
				// text. For example, going from picklist to another type clears the choices and
				// raises a notification, while switching between two non-picklist types does
				// neither.
				if (_pickListTypeStr == oldValue || _pickListTypeStr == value)
				{
					if (_pickListTypeStr != value) { AddEditChoices = string.Empty; }
					OnChange("AddEditChoicesVisible");
				}
			}
		}

		public bool AddEditIsSystem
		{
			get { return _addEditIsSystem; }
			set
			{
				_addEditIsSystem = value;
				OnChange("AddEditIsSystem");
			}
		}

		public bool AddEditIsSystemEnabled
		{
			get { return _addEditIsSystemEnabled; }
			private set
			{
				_addEditIsSystemEnabled = value;
				OnChange("AddEditIsSystemEnabled");
			}
		}

		public List<string> TagTypeList { get; private set; }

		private void AddButtonClickHandler(object sender, EventArgs e)
		{
			// This height is provisional: SetEditData sets the type, and the type setter picks
			// AddEditHeightPickList or AddEditHeight.
			WindowHeight = AddEditHeight;
			_editMode = false;
			SetEditData(null);
			AddEditVisible = true;
		}

		private void EditButtonClickHandler(object sender, EventArgs e)
		{
			WindowHeight = AddEditHeight;
			_editMode = true;
			// The first selected row supplies the fields, and _editMode sends the later OK to
			// EditSelectedTag instead of AddNewTag.
			SetEditData(_model.GetSelectedRows()[0] as TagSmartListRow);
			AddEditVisible = true;
		}
	
		private void DeleteButtonClickHandler(object sender, EventArgs e)
		{
			AddEditCancelPressed();
		}

		private void SLCancelButtonClicked(object sender, EventArgs e)
		{
			Close(false);
		}

		private void SLOKButtonClicked(object sender, EventArgs e)
		{
			// OK closes the dialog only when at least one key is selected; otherwise the click
			// does nothing.
			if (_model.SelectedKeys.Count > 0)
			{
				Close(true);
			}			
		}
		
		private void OnAddEditVisibleChanged()
		{
			// The delegate is copied to a local so the null check and the call use the same
			// instance.
			Action action = AddEditVisibleChanged;
			if (action != null)
			{
				action();
			}			
		}

		public void AddEditCancelPressed()
		{
			AddEditVisible = false;
			SetEditData(null);
			WindowHeight = SmartListHeight;
		}

		public void AddEditOkPressed()
		{
			List<string> tagChoices = Tag.ChoicesFromDisplayString(AddEditChoices);
			// The model reports the outcome through this callback. On failure the panel stays open
			// with its entries, and on success it hides and the window returns to list height.
			Action<bool> onSuccess = delegate(bool success)
			                         	{
			                         		AddEditVisible = !success;
			                         		if (success)
			                         		{
			                         			WindowHeight = SmartListHeight;
			                         		}
			                         	};
			if (_editMode){_model.EditSelectedTag(AddEditCode, AddEditSelectedType, AddEditIsSystem, tagChoices, onSuccess);}
			else{_model.AddNewTag(AddEditCode, AddEditSelectedType, AddEditIsSystem, tagChoices, onSuccess);}
		}
		
		private void Close(bool accept)
		{
			// DialogAccepted is set before the window closes, so whoever opened the dialog can
			// read the result afterwards.
			_model.DialogAccepted = accept;
			CloseWindow();
		}

		private void SetEditData([CanBeNull]TagSmartListRow row)
		{
			if (row != null)
			{
				AddEditCode = row.TagCode;
				AddEditIsSystem = row.SystemTag;
				AddEditChoices = row.TagChoices;
				// The type is set after the choices. If the row's type is not the picklist text
				// and the previous type was, the setter then clears the choices it was just given.
				AddEditSelectedType = row.TagType;
			}
			else
			{
				AddEditCode = null;
				AddEditIsSystem = false;
				// For a new tag, the first listed type becomes the default, or null if the list is
				// empty.
				AddEditSelectedType = TagTypeList.Count > 0 ? TagTypeList[0] : null;
			}
		}

		private void ModelShowWarningHandler(string warning)
		{
			SysAction.RunAction(ShowWarning, warning);
		}

		private void FillCombo()
		{
			_pickListTypeStr = TagTypeText.GetTypeText(TagTypeEnum.PickList);
			TagTypeList = new List<string>();
			foreach (TagTypeEnum tagType in GetEnumValues<TagTypeEnum>())
			{
				// When the model is in IsProjMan mode, the DateTime and Number types are left out
				// of the list.
				if ((!_model.IsProjMan) || (tagType != TagTypeEnum.DateTime && tagType != TagTypeEnum.Number))
				{					
					TagTypeList.Add(TagTypeText.GetTypeText(tagType));					
				}
			}
		}

		public static IEnumerable<T> GetEnumValues<T>()
		{
			var thisType = typeof(T);
			// Only literal fields are kept, which for an enum are its named constants. The
			// instance field that holds an enum value is not literal and so is excluded.
			return thisType.GetFields().Where(x => x.IsLiteral).Select(field => (T)field.GetValue(null));
		}

		#region ValidityChecking

		private void ChangeAddEditOkayEnabled()
		{
			// A code that is null, empty or only whitespace disables OK; any other text enables
			// it.
			AddEditOkEnabled = !string.IsNullOrWhiteSpace(AddEditCode);
		}

		#endregion

	}
}
