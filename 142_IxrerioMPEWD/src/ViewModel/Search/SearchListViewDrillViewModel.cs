/*
 * Exposes a SearchListViewDrillModel's drill links to a view. DrillItems and DrillItemsLoaded read
 * and write the model directly, MiscItemCommand hands the model's department items to
 * DoMiscItemClick, and Show passes a link to the model's ShowFromListDrill callback when one is
 * set.
 */
using System;
using System.Collections.ObjectModel;
using Core.Data;
using Core.Sys;
using Core.Sys.MVVM;
using Ixrerio.MP.EWD.Model.Search;

// ReSharper disable InconsistentNaming

namespace Ixrerio.MP.EWD.ViewModel.Search
{
	public class SearchListViewDrillViewModel : ViewModelBase<ViewModelBaseEventArgs>
	{
		[NotNull]
		public RelayCommandBase MiscItemCommand { get; private set; }

		private const string PROPERTY_NAME_DRILL_ITEMS = "DrillItems";
		private SearchListViewDrillModel _model;

		[NotNull]
		public BatchObservableCollection<Link> DrillItems
		{
			get { return _model.DrillItems; }
			set
			{
				_model.DrillItems = value;
				OnChange(PROPERTY_NAME_DRILL_ITEMS);
			}
		}

		public Action<int> DrillItemsLoaded
		{
			get { return _model.DrillItemsLoaded; }
			set { _model.DrillItemsLoaded = value; }
		}

		public Action<ObservableCollection<MILHierarchyRec>> DoMiscItemClick;

		public SearchListViewDrillViewModel(SearchListViewDrillModel model)
		{
			_model = model;
			MiscItemCommand = new RelayCommand(OnMiscItemClick);
		}

		private void OnMiscItemClick()
		{
			// DoMiscItemClick is called without a null check, so it must be assigned before the
			// command runs.
			DoMiscItemClick(_model.DepartmentItems);
		}

		public void Show(Link link)
		{
			var showFromListDrill = _model.ShowFromListDrill;
			if (showFromListDrill != null) showFromListDrill(link);
		}
	}
}
