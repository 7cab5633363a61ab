/*
 * Links the time and materials filter drop-down to the estimate item presenter in both directions.
 * The constructor reads the current LabelFilters value and selects the matching localized string.
 * Any later change to SelectedFilterAsString maps that string back to a LabelFilters value and
 * runs the presenter's ChangeFilterTypeCommand with it. The selection goes through the property
 * setter even in the constructor, so building the view model also runs the command once. For
 * example, a current filter of Labor selects FILTER_LABOR, and that in turn calls
 * Execute(LabelFilters.Labor).
 */
using System;
using System.Collections.ObjectModel;
using Core.Data;
using Core.Sys.MVVM;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Presenter;

namespace Ixrerio.MP.EW
{
	/// <summary>
	/// View model of the time and materials dialog.
	/// </summary>
	public class TimeAndMaterialsViewModel : ViewModelBase<ViewModelBaseEventArgs>
	{
		private EstimateItemViewPresenter _estimateItemViewPresenter;
		private string _selectedFilterAsString;
		private ObservableCollection<string> _filters;

		public TimeAndMaterialsViewModel(EstimateItemViewPresenter estimateItemViewPresenter)
		{
			if (estimateItemViewPresenter == null)
			{
				throw new ArgumentException("You cannot pass null EstimateItemViewPresenter to the TimeAndMaterialsViewModel constructor.");
			}

			// This is checked up front because the selection setter calls Execute on the command
			// with no null check of its own.
			if (estimateItemViewPresenter.ChangeFilterTypeCommand == null)
			{
				throw new Exception("You cannot pass an EstimateItemViewPresenter with a null ChangeFilterTypeCommand to the TimeandMaterialsViewModel constructor.");
			}

			_estimateItemViewPresenter = estimateItemViewPresenter;
			// The five strings appear in the same order as the cases of the switch below and the
			// checks in TryToExecuteChangeFilterTypeCommand.
			Filters = new ObservableCollection<string>
			{
				RS.FILTER_ALL,
				RS.FILTER_LABOR,
				RS.FILTER_MATERIALS,
				RS.FILTER_EQUIPMENT,
				RS.FILTER_OTHER
			};

			// A value outside these five cases leaves the selection null, so no command runs.
			switch (_estimateItemViewPresenter.EstDataPriceList.ED.UI.LINLabelFilter)
			{
				case LabelFilters.All:
					SelectedFilterAsString = RS.FILTER_ALL;
					break;
				case LabelFilters.Labor:
					SelectedFilterAsString = RS.FILTER_LABOR;
					break;
				case LabelFilters.Materials:
					SelectedFilterAsString = RS.FILTER_MATERIALS;
					break;
				case LabelFilters.Equipment:
					SelectedFilterAsString = RS.FILTER_EQUIPMENT;
					break;
				case LabelFilters.Other:
					SelectedFilterAsString = RS.FILTER_OTHER;
					break;
			}
		}

		public string SelectedFilterAsString
		{
			get
			{
				return _selectedFilterAsString;
			}
			set
			{
				// Choosing the string that is already selected does nothing at all.
				if (value != _selectedFilterAsString)
				{
					_selectedFilterAsString = value;
					// A null selection skips the command but still raises the change notification.
					if (_selectedFilterAsString != null)
					{
						TryToExecuteChangeFilterTypeCommand(_selectedFilterAsString);
					}

					OnChange(() => SelectedFilterAsString);
				}
			}
		}

		public ObservableCollection<string> Filters
		{
			get
			{
				return _filters;
			}
			set
			{
				if (value != _filters)
				{
					_filters = value;
					OnChange(() => Filters);
				}
			}
		}

		/// <summary>
		/// Returns true after running the command when the string equals one of the five filter
		/// strings, and false without running anything when none match.
		/// </summary>
		private bool TryToExecuteChangeFilterTypeCommand(string filterAsString)
		{
			if (filterAsString.Equals(RS.FILTER_ALL))
			{
				_estimateItemViewPresenter.ChangeFilterTypeCommand.Execute(LabelFilters.All);
				return true;
			}

			if (filterAsString.Equals(RS.FILTER_LABOR))
			{
				_estimateItemViewPresenter.ChangeFilterTypeCommand.Execute(LabelFilters.Labor);
				return true;
			}

			if (filterAsString.Equals(RS.FILTER_MATERIALS))
			{
				_estimateItemViewPresenter.ChangeFilterTypeCommand.Execute(LabelFilters.Materials);
				return true;
			}

			if (filterAsString.Equals(RS.FILTER_EQUIPMENT))
			{
				_estimateItemViewPresenter.ChangeFilterTypeCommand.Execute(LabelFilters.Equipment);
				return true;
			}

			if (filterAsString.Equals(RS.FILTER_OTHER))
			{
				_estimateItemViewPresenter.ChangeFilterTypeCommand.Execute(LabelFilters.Other);
				return true;
			}

			return false;
		}
	}
}
