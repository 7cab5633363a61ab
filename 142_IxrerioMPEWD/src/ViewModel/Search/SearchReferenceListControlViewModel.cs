/*
 * Shows the structural and contents reference lists of a reference search and opens a detailed
 * reference search when one is picked. The constructor gets the estimate's messenger, registers
 * for read-only status messages, builds the selection command and starts the model's item load.
 * The view stays busy until the load callback clears it. Picking a reference creates a
 * SearchReferenceControlModel and presenter, passes them this view model's selection, click and
 * add-from-search callbacks, and raises OpenReferenceSearch with the presenter. CleanUp
 * unregisters the message handler, clears the delegates and drops the model.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Threading;
using Core.Data;
using Core.Sys;
using Core.Sys.MVVM;
using GalaSoft.MvvmLight.Messaging;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Model.Messages;
using Ixrerio.MP.EWD.Model.Search;
using Ixrerio.MP.EWD.Presenter.Search;

namespace Ixrerio.MP.EWD.ViewModel.Search
{
    public class SearchReferenceListControlViewModel : ViewModelBase<ViewModelBaseEventArgs>
    {
        #region Constants

        private const string PROPERTY_NAME_IS_BUSY = "IsBusy";
        private const string PROPERTY_NAME_IS_READ_ONLY = "IsReadOnly";

        #endregion

        #region Private Members

        private SearchReferenceListControlModel _model;
        private Messenger _messenger;
        private Dispatcher _dispatcher;

        #endregion

        #region Events

        public event Action<SearchReferenceControlPresenter> OpenReferenceSearch;
        public event Action<IEnumerable<PriceListSearchResultRow>> SelectionChanged;
        public event Action<PriceListSearchResultRow> ItemClicked;

        #endregion

        #region Properties - Structural Items
          
        /// <summary>
        /// Computed from the model's collection on each read; the value is not stored.
        /// </summary>
        public bool IsStructuralItemsVisible
        {
            get
            {
                return this.StructuralItems.Count > 0;
            }
        }
        
        public string StructuralItemsHeader
        {
            get
            {
                return RS.EWD2_REF_SEARCH_STRUCTURAL;
            }
        }

        public bool IsStructuralItemsHeaderVisible
        {
            get
            {
                return IsContentsItemsVisible;
            }
        }

        /// <summary>
        /// The collection belongs to the model; this property only exposes it.
        /// </summary>
        [NotNull]
        public ObservableCollection<ReferenceSearchImageListItem> StructuralItems
        {
            get
            {
                return _model.StructuralItems;
            }
        }

        #endregion

        #region properties - Contents Items
         
        public bool IsContentsItemsVisible
        {
            get
            {
                return this.ContentsItems.Count > 0;
            }
        }

        public string ContentsItemsHeader
        {
            get
            {
                return RS.EWD2_REF_SEARCH_CONTENTS;
            }
        }

        public bool IsContentsItemsHeaderVisible
        {
            get
            {
                return IsContentsItemsVisible;
            }
        }

        [NotNull]
        public ObservableCollection<ReferenceSearchImageListItem> ContentsItems
        {
            get
            {
                return _model.ContentsItems;
            }
        }
        
        #endregion

        #region Properties - IsBusy

        /// <summary>
        /// Setting writes through to the model and raises a change notification named by the
        /// constant, so the view sees loading start and end.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return _model.IsBusy;
            }
            set
            {
                _model.IsBusy = value;
                OnChange(PROPERTY_NAME_IS_BUSY);
            }
        }

        #endregion

        #region Properties - IsReadOnly

        public bool IsReadOnly
        {
            get
            {
                return _model.IsReadOnly;
            }
            set
            {
                _model.IsReadOnly = value;
                OnChange(PROPERTY_NAME_IS_READ_ONLY);
            }

        }

        #endregion

        #region Commands

        public ICommand ReferenceSelectedCommand{ get; private set; }

        #endregion

        #region Delegated Events

        /// <summary>
        /// Public delegate fields rather than events. They are handed to each presenter created
        /// when a reference is picked, and CleanUp clears them.
        /// </summary>
        public Action<List<SearchResultItem>, SearchResultItem> AddMILItemsFromSearch;
        /// <summary>
        /// Invoked after the model's item load completes and the view has been told to refresh.
        /// </summary>
        public Action LoadDataComplete;

        #endregion Delegated Events
        #region Construction/Destruction

        public SearchReferenceListControlViewModel(SearchReferenceListControlModel model, Dispatcher dispatcher)
        {
            _model = model;
            // The messenger is looked up from the estimate document, so read-only messages for
            // that estimate reach this view model.
            _messenger = EstimateMessenger.GetMessenger(model.EDPL.ED);
            _dispatcher = dispatcher;
            RegisterForMessages();

            ReferenceSelectedCommand = new RelayCommand<ReferenceDataWrapper>(OnReferenceSelectedCommandExecuted);

            // Loading starts last, after message registration and the command are set up.
            LoadItems();
        }

        #endregion Construction/Destruction
        #region Functions - Private Event Handlers - Images

        private void OnOpenReferenceSearch(SearchReferenceControlPresenter presenter)
        {
            var handler = OpenReferenceSearch;
            if (handler != null)
                handler(presenter);
        }

        #endregion

        #region Functions - Private Event Handlers - Buttons

        /// <summary>
        /// Ignored when the parameter is null or has no reference name.
        /// </summary>
        private void OnReferenceSelectedCommandExecuted(ReferenceDataWrapper commandParameter)
        {
            if (commandParameter != null && !String.IsNullOrEmpty(commandParameter.ReferenceName))
            {
                // The new model takes the reference name and contents flag from the picked item,
                // and the EDPL, main reference, profile code and sketch mode from this model. The
                // remaining two arguments are fixed at 0m and null.
                SearchReferenceControlModel model = new SearchReferenceControlModel(_model.EDPL,
                    _model.MainReferenceDoc,
                    _model.ProfileCode,
                    commandParameter.ReferenceName,
                    0m,
                    null,
                    commandParameter.IsContents,
                    _model.SketchMode);

                SearchReferenceControlPresenter presenter = new SearchReferenceControlPresenter(model, _dispatcher);
                // The presenter receives the delegates as they are now; handlers added to this
                // view model's events later do not reach it.
                presenter.SelectionChanged = SelectionChanged;
                presenter.ItemClicked = ItemClicked;

                presenter.AddMILItemsFromSearch = this.AddMILItemsFromSearch;

                OnOpenReferenceSearch(presenter);
            }
        }

        #endregion

        #region Functions - Non Event Private

        private void LoadItems()
        {
            IsBusy = true;

            // The _model check makes a load that completes after CleanUp, which sets _model to
            // null, do nothing.
            _model.LoadItems(() => 
            {
                if (_model == null)
                    return;

                // An empty property name asks bindings to re-read all properties, so the
                // visibility flags and lists derived from the loaded collections refresh together.
                OnChange(string.Empty);

                IsBusy = false;

                SysAction.RunAction(this.LoadDataComplete);
            });
        }

        #endregion

        #region ReadOnly Handling

        private void RegisterForMessages()
        {
            // This instance is registered as the recipient so that the matching Unregister in
            // CleanUp can remove it.
            _messenger.Register<ReadOnlyStatusChangeMessage>(this, ReadOnlyStatusChange);
        }

        private void ReadOnlyStatusChange(ReadOnlyStatusChangeMessage message)
        {
            IsReadOnly = message.IsReadOnly;
        }

        #endregion

        #region Clean Up

        public void CleanUp()
        {
            // Unregistering first stops read-only messages from reaching a view model whose model
            // is about to be set to null.
            _messenger.Unregister<ReadOnlyStatusChangeMessage>(this);

            this.AddMILItemsFromSearch = null;
            this.LoadDataComplete = null;
            _model = null;

            CleanUpMemory();
        }

        #endregion
    }
}
