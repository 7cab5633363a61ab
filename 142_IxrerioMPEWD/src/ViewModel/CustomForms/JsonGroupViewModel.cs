/*
 * Builds the view model for one form group instance. The constructor turns each control model into
 * a typed control view model chosen by component type and appends a group navigation control at
 * the end. Only after that does it create the commands. The add, remove and navigate commands pass
 * this group's id and instance id, or the direction, to the model's form helper.
 * SetChildControlAltRows recomputes alternate-row shading over the visible controls.
 * RefreshForReadOnlyStatusChange pushes read-only changes to every control and to the add and
 * remove commands.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Sys.NoRes;
using Core.Sys.Windows;
using Core.Sys.Windows.MVVM;
using Jalterel.Core.Project.CustomForms.Json.Enums;
using Ixrerio.Busi.CustomForms.Models;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.MP.EWD.ViewModel.CustomForms
{
	public class JsonGroupViewModel : ViewModelBase<ViewModelBaseEventArgs>
	{
		/// <summary>
		/// Both navigation flags start true. Their setters raise a change notice on every
		/// assignment, even when the value is the same.
		/// </summary>
		private bool _showPrevNav = true;
		private bool _showNextNav = true;
		private readonly EstData _estData;
		private readonly JsonGroupModel _model;
		public RelayCommandBase RemoveGroupInstanceCommand { get; private set; }
		public RelayCommandBase AddNewGroupInstanceCommand { get; private set; }
		public RelayCommandBase NavigateToNextGroupCommand { get; private set; }
		public RelayCommandBase NavigateToPreviousGroupCommand { get; private set; }

		public JsonGroupViewModel([NotNull]JsonGroupModel model, EstData estData)
		{
			_model = model;
			_estData = estData;

			// The list must exist before InitControls and AddInternalGroupNav add to it. Because
			// the navigation control is added second, it always sits after the model's controls.
			Controls = new List<JsonControlBaseViewModel>();
			InitControls();
			AddInternalGroupNav();

			// The commands are still null while the control view models above are being built, and
			// they are set only here.
			InitCommands();
		}

		private void InitCommands()
		{
			AddNewGroupInstanceCommand = new RelayCommand(() =>
			{
				_model.FormHelper.DuplicateGroup(GroupId, InstanceId);
			});
			RemoveGroupInstanceCommand = new RelayCommand(() =>
			{
				_model.FormHelper.RemoveGroup(GroupId, InstanceId);
			});
			NavigateToNextGroupCommand = new RelayCommand(() =>
			{
				_model.FormHelper.ChangeSelectedGroup(true);
			});
			NavigateToPreviousGroupCommand = new RelayCommand(() =>
			{
				_model.FormHelper.ChangeSelectedGroup(false);
			});
		}

		private void AddInternalGroupNav()
		{
			Controls.Add(new InternalGroupNavViewModel(this));
		}

		private void InitControls()
		{
			foreach (var control in _model.Controls)
			{
				JsonControlBaseViewModel controlViewModel;
				// Each cast assumes the model's concrete class matches its Type; a mismatch throws
				// InvalidCastException. Any type not listed, TextBlock included, gets a text view
				// model.
				switch (control.Type)
				{
					case ComponentType.AttachImage:
						controlViewModel = new JsonControlAttachmentsViewModel((JsonControlAttachmentsModel)control, this, _estData);
						break;
					case ComponentType.Checkbox:
						controlViewModel = new JsonControlMultiSelectionViewModel((JsonControlMultiSelectionModel)control, this, _estData);
						break;
					case ComponentType.Date:
						controlViewModel = new JsonControlDateViewModel((JsonControlDateModel)control, this, _estData);
						break;
					case ComponentType.Dropdown:
						controlViewModel = new JsonControlDropdownViewModel((JsonControlDropdownModel)control, this, _estData);
						break;
					case ComponentType.Number:
						controlViewModel = GetNumberControlViewModel(control);
						break;
					case ComponentType.Radio:
						controlViewModel = new JsonControlSelectionViewModel((JsonControlSelectionModel)control, this, _estData);
						break;
					case ComponentType.Signature:
						controlViewModel = new JsonControlSignatureViewModel((JsonControlSignatureModel)control, this, _estData);
						break;
					default:
						controlViewModel = new JsonControlTextViewModel((JsonControlTextModel)control, this, _estData);
						break;
				}

				Controls.Add(controlViewModel);
			}
		}

		/// <summary>
		/// Picks the number editor from NumberType. A null NumberType, and any value other than Int
		/// or Measurement, both produce the double view model.
		/// </summary>
		private JsonControlBaseViewModel GetNumberControlViewModel(JsonControlBaseModel control)
		{
			if (control.NumberType == null)
			{
				return new JsonControlDoubleViewModel((JsonControlDoubleModel)control, this, _estData);
			}
			else if (control.NumberType.Value == NumberType.Int)
			{
				return new JsonControlIntViewModel((JsonControlIntModel)control, this, _estData);
			}
			else if (control.NumberType.Value == NumberType.Measurement)
			{
				return new JsonControlMeasurementViewModel((JsonControlMeasurementModel)control, this, _estData);
			}
			else
			{
				return new JsonControlDoubleViewModel((JsonControlDoubleModel)control, this, _estData);
			}
		}

		public string GroupId => _model.GroupId;
		public string InstanceId => _model.InstanceId;
		public bool ShowGroup => _model.ShowGroup;
		public bool ShowPrevNav
		{
			get { return _showPrevNav; }
			set
			{
				_showPrevNav = value;
				OnChange(nameof(ShowPrevNav));
			}
		}
		public bool ShowNextNav
		{
			get { return _showNextNav; }
			set
			{
				_showNextNav = value;
				OnChange(nameof(ShowNextNav));
			}
		}
		public bool HasRequiredControls => _model.HasRequiredControls;
		public bool RequiredAlertApplies => _model.HasControlWithRequiredAlert;
		public int DuplicateOrder => _model.DuplicateOrder;
		public bool ShowDuplicateOrderBadge => _model.ShowDuplicateOrderBadge;
		public bool ShowSubTitle => _model.ShowSubTitle;
		public bool ShowAddGroupInstance => _model.ShowAddGroupInstance;
		public bool ShowRemoveGroupInstance => _model.ShowRemoveGroupInstance;
		public bool ShowDescription => _model.ShowDescription;
		public List<JsonControlBaseViewModel> Controls { get; }
		public string Name => _model.Name;
		public string Description => _model.Description;
		public bool Duplicatable => _model.Duplicatable;

		public JsonGroupModel GetModel()
		{
			return _model;
		}

		//For alternate row usage, figure out what rows are visible and modify the alternate group color appropriately
		public void SetChildControlAltRows()
		{
			// Controls of a hidden group keep whatever alternate flags they already had.
			if (!ShowGroup)
			{
				return;
			}

			var startWithAlt = false;

			//Only deal with visible controls
			var visibleControls = Controls.Where(c => c.ShowControl);
			// Example: visible A, B, TextBlock, C and then nav give A=false, B=true, C=false,
			// nav=true. A text block resets the sequence so the next row starts unshaded, and
			// hidden controls are skipped without flipping it.
			foreach (var control in visibleControls)
			{
				if (control is InternalGroupNavViewModel || control.Type != ComponentType.TextBlock)
				{
					control.IsAlternateVisibleRow = startWithAlt;
					startWithAlt = !startWithAlt;
				}
				else
				{
					startWithAlt = false;
				}
			}
		}

		/// <summary>
		/// Controls are refreshed first. The add and remove commands are then enabled only when the
		/// model is not read-only, and change notices are raised for the model-derived flags that
		/// read-only status can affect.
		/// </summary>
		internal void RefreshForReadOnlyStatusChange()
		{
			Controls.ForEach(control => control.RefreshForReadOnlyStatusChange());
			RemoveGroupInstanceCommand.IsEnabled = !_model.IsReadOnly;
			AddNewGroupInstanceCommand.IsEnabled = !_model.IsReadOnly;
			OnChange(nameof(ShowRemoveGroupInstance));
			OnChange(nameof(ShowAddGroupInstance));
			OnChange(nameof(RequiredAlertApplies));
		}

		internal void ValidateRequiredControls()
		{
			_model.ValidateRequiredControls();
		}
	}
}
