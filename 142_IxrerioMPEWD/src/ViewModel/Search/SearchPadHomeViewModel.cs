/*
 * Drives the search pad's home page of navigation links. Each link's enabled and visible flags,
 * the read-only flag and the search mode live in a SearchPadHomeModel, which reports its own
 * changes through this view model's OnChange. Each link command raises Navigate with a new Link
 * that carries only its SearchPath. RegisterForRefreshMessage stores the estimate that
 * LANNERAVisible reads and subscribes to read-only messages that CleanUpMemory unregisters. The
 * setter methods for similar/related links, price list and search mode update the model and then
 * raise notifications for the derived flags and text by name.
 */
using System.Windows.Input;
using Core.Busi;
using Core.Sys;
using Core.Sys.MVVM;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model.Messages;
using Ixrerio.MP.EWD.Model.Search;
using GalaSoft.MvvmLight.Messaging;
using MILSearchMode = Core.Busi.MILSearchManager.MILSearchMode;

// ReSharper disable InconsistentNaming

namespace Ixrerio.MP.EWD.ViewModel.Search
{
	public class SearchPadHomeViewModel : ViewModelBase<ViewModelBaseEventArgs>
	{
		/// <summary>
		/// Assigned by the owner; every click handler skips navigation while it is null.
		/// </summary>
		public System.Action<Link> Navigate;

		private const string PROPERTY_NAME_SIM_ENABLED = "SimEnabled";
		private const string PROPERTY_NAME_REL_ENABLED = "RelEnabled";
		private const string PROPERTY_NAME_PL_VISIBLE = "PLVisible";
		private const string PROPERTY_NAME_SEARCH_PRICELIST = "SearchPriceList";
		private const string PROPERTY_NAME_SEARCH_XACTCONTENT = "SearchXactcontents";

		[NotNull]
		public ICommand PLLinkCommand { get; private set; }

		[NotNull]
		public ICommand DivLinkCommand { get; private set; }

		[NotNull]
		public ICommand RefLinkCommand { get; private set; }

		[NotNull]
		public ICommand SimLinkCommand { get; private set; }

		[NotNull]
		public ICommand RelLinkCommand { get; private set; }

		[NotNull]
		public ICommand ContentsLinkCommand { get; private set; }

		[NotNull]
		public ICommand MiscLinkCommand { get; private set; }

		[NotNull]
		public ICommand LANNERALinkCommand { get; private set; }

		private EstData _estData;
		private GalaSoft.MvvmLight.Messaging.Messenger _messenger;
		private SearchPadHomeModel _model;

		public SearchPadHomeViewModel(SearchPadHomeModel model)
		{
			_model = model;
			// The model calls back with a property name, so its changes surface as this view
			// model's notifications; assignment replaces any earlier callback.
			_model.PropertyChanged = OnChange;

			PLLinkCommand = new RelayCommand(OnPLClick);
			DivLinkCommand = new RelayCommand(OnPLDivClick);
			RefLinkCommand = new RelayCommand(OnRefClick);
			SimLinkCommand = new RelayCommand(OnSimilarClick);
			RelLinkCommand = new RelayCommand(OnRelatedClick);
			ContentsLinkCommand = new RelayCommand(OnContentsClick);
			MiscLinkCommand = new RelayCommand(OnMiscMILClick);
			LANNERALinkCommand = new RelayCommand(OnLANNERAClick);
		}

		/// <summary>
		/// A null estimate is stored as-is and no subscription is made, so LANNERAVisible then
		/// reports false and CleanUpMemory has nothing to unregister.
		/// </summary>
		public void RegisterForRefreshMessage(EstData estData)
		{
			_estData = estData;

			if (estData != null)
			{
				_messenger = EstimateMessenger.GetMessenger(estData);
				_messenger.Register<ReadOnlyStatusChangeMessage>(this, ReadOnlyStatusChanged);
			}
		}

		private void ReadOnlyStatusChanged(ReadOnlyStatusChangeMessage statusChangedMessage)
		{
			IsReadOnly = statusChangedMessage.IsReadOnly;
		}

		public override void CleanUpMemory()
		{
			// Null when RegisterForRefreshMessage was never called or was given a null estimate.
			if (_messenger != null)
				_messenger.Unregister<ReadOnlyStatusChangeMessage>(this);
			base.CleanUpMemory();
		}

		#region Links text

		public string SearchPriceList
		{
			// Read again whenever SetCurrentPriceList raises this property's name;
			// _currentPricelist is null until that method runs.
			get { return RS.EWD2_SEARCH_PL(_currentPricelist); }
		}

		public string SearchXactcontents
		{
			get
			{
				// The text depends on two model values: Local mode includes the local date, any
				// other mode uses the online wording, and SetIsSearchingLocalMIL notifies when
				// either changes.
				bool isLocal = _model.SearchMode == MILSearchMode.Local;
				string localDate = _model.LocalMILDate;

				string perspectiveString = isLocal ? RS.SEARCH_LOCAL(localDate) : RS.SEARCH_ONLINE;
				return RS.SEARCH_XACTCONTENTS_0(perspectiveString);
			}
		}

		public string SearchLANNERA
		{
			get { return RS.SEARCH_0(RS.LANNERA); }
		}

		#endregion

		#region Booleans

		public bool WaitingForData
		{
			// Constant false, so no notification is ever raised for it.
			get { return false; }
		}

		public bool IsReadOnly
		{
			get { return _model.IsReadOnly; }
			set { _model.IsReadOnly = value; }
		}

		public bool PLEnabled
		{
			get { return _model.PLEnabled; }
		}

		public bool DivEnabled
		{
			get { return _model.DivEnabled; }
		}

		public bool RefEnabled
		{
			get { return _model.RefEnabled; }
		}

		public bool SimEnabled
		{
			get { return _model.SimEnabled; }
		}

		public bool RelEnabled
		{
			get { return _model.RelEnabled; }
		}

		public bool ContentsEnabled
		{
			get { return _model.ContentsEnabled; }
		}

		public bool MiscEnabled
		{
			get { return _model.MiscEnabled; }
		}

		public bool LANNERAEnabled
		{
			get { return _model.LANNERAEnabled; }
		}

		public bool PLVisible
		{
			get { return _model.PLVisible; }
			// Private, and its setter raises nothing, so SetCurrentPriceList notifies PLVisible
			// itself after setting it.
			private set { _model.PLVisible = value; }
		}

		public bool DivVisible
		{
			get { return _model.DivVisible; }
		}

		public bool RefVisible
		{
			get { return _model.RefVisible; }
		}

		public bool SimVisible
		{
			get { return _model.SimVisible; }
		}

		public bool RelVisible
		{
			get { return _model.RelVisible; }
		}

		public bool ContentsLinksVisible
		{
			get { return _model.ContentsLinksVisible; }
		}

		public bool MiscVisible
		{
			get { return _model.MiscVisible; }
		}

		public bool LANNERAVisible
		{
			get
			{
				// Reads _estData, which is set only by RegisterForRefreshMessage. A null estimate
				// (before that call or passed to it) or a missing custom-items document counts as
				// zero items.
				CustomItemsDoc customItems = _estData == null ? null : _estData.CustomItems;
				int lanneraItemsCount = customItems == null ? 0 : customItems.Count;
				return lanneraItemsCount > 0;
			}
		}
		#endregion

		#region OnClick

		/// <summary>
		/// Each handler copies Navigate to a local first, so reassigning it to null between the
		/// check and the call cannot cause a null invocation.
		/// </summary>
		private void OnPLClick() 
		{
			var navigate = Navigate;
			if(navigate != null)navigate(new Link { SearchPath = SearchPath.PL });
		}

		private void OnPLDivClick()
		{
			var navigate = Navigate;
			if(navigate != null)navigate(new Link { SearchPath = SearchPath.Division });
		}

		private void OnRefClick()
		{
			var navigate = Navigate;
			if (navigate != null) navigate(new Link { SearchPath = SearchPath.Reference });
		}

		private void OnSimilarClick()
		{
			var navigate = Navigate;
			if (navigate != null) navigate(new Link { SearchPath = SearchPath.Similar });
		}

		private void OnRelatedClick()
		{
			var navigate = Navigate;
			if (navigate != null) navigate(new Link { SearchPath = SearchPath.Related });
		}

		private void OnContentsClick()
		{
			var navigate = Navigate;
			if (navigate != null) navigate(new Link { SearchPath = SearchPath.MIL });
		}

		private void OnMiscMILClick()
		{
			var navigate = Navigate;
			if (navigate != null) navigate(new Link { SearchPath = SearchPath.MiscMILItem });
		}

		private void OnLANNERAClick()
		{
			var navigate = Navigate;
			if (navigate != null) navigate(new Link { SearchPath = SearchPath.LANNERA });
		}

		#endregion

		#region Enable / Disable links

		/// <summary>
		/// Both flags always take the same value; the Enabled getters read the model, so notifying
		/// both names shows the new state.
		/// </summary>
		public void EnableDisableSimilarRelatedLinks(bool enabled)
		{
			_model.SimEnabled = enabled;
			_model.RelEnabled = enabled;

			OnChange(PROPERTY_NAME_REL_ENABLED);
			OnChange(PROPERTY_NAME_SIM_ENABLED);
		}

		#endregion

		#region Price list title

		private string _currentPricelist;

		/// <summary>
		/// Sets the current price list title and sets the PL visibility.
		/// </summary>
		/// <param name="currentPriceList">The new title for the price list.</param>
		public void SetCurrentPriceList(string currentPriceList)
		{
			_currentPricelist = currentPriceList;

			// Example: null or an empty title hides the price-list link, while a title such as
			// "Spring" shows it and the SearchPriceList text is rebuilt from it.
			PLVisible = !string.IsNullOrEmpty(_currentPricelist);
			OnChange(PROPERTY_NAME_PL_VISIBLE);
			OnChange(PROPERTY_NAME_SEARCH_PRICELIST);
		}

		#endregion

		public void SetIsSearchingLocalMIL(MILSearchMode searchMode, string localMILDate)
		{
			// Notifies only when the mode or the date really differs; string != compares by value,
			// so two calls with Local and the same date raise one notification.
			if ((searchMode != _model.SearchMode) || (localMILDate != _model.LocalMILDate))
			{
				_model.SearchMode = searchMode;
				_model.LocalMILDate = localMILDate;
				OnChange(PROPERTY_NAME_SEARCH_XACTCONTENT);
			}
		}
	}
}
