/*
 * Presents the estimate-attributes part of a work order. It exposes model fields as bindable
 * properties that raise change notices, and it drives a category-percentage grid presenter. What
 * the grid shows depends on GroupmarksFilter: when it is null the grid gets every category of the
 * estimate attributes, and otherwise it gets only the categories filtered by the marked groups.
 * The constructor restores the room filter from the stored MarkedGrouping string, then sets the
 * filter, the room text and the visible categories in that order, because the later steps read
 * GroupmarksFilter. Dialogs are not opened here; child presenters are handed to the
 * ShowGroupingForm and ShowDefaultCatForm delegates that the host supplies.
 */
using System;
using System.Windows;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.MP.WorkOrder.Model;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.PL;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.Global;
using Ixrerio.Data.WorkOrderDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.WorkOrder.Presenter
{
	public class EstimateAttributesPresenter : Presenter<EstimateAttributesModel>, IWorkOrderPresenter
	{
        #region Fields

        /// <summary>
        /// Supplied by the host to display the room selection dialog; when it is null, the room
        /// command builds the dialog presenter but shows nothing.
        /// </summary>
        public Action<GroupingTreePresenter> ShowGroupingForm;

        /// <summary>
        /// Called from the default-options callback with no null check, so the host assigns it
        /// before that command can run.
        /// </summary>
        public Action<DefaultCatPercentPresenter> ShowDefaultCatForm;
        #endregion Fields



        #region Properties
        
        /// <summary>
        /// Null means all grouping, so no filtering. A non-null value, even an empty one, filters
        /// the grid categories and drives the room text.
        /// </summary>
        [CanBeNull]
        public GroupMarks GroupmarksFilter { get; set; }

		/// <summary>
		/// Holds the last room selection so that unchecking AllGrouping can bring it back. It is
		/// set from the stored MarkedGrouping in the constructor, or from the grouping dialog.
		/// </summary>
		protected GroupMarks RoomGroupMarksFilter { get; set; }

        public CatPercentGridPresenter CatGridPresenter { get; set; }

        public bool IsEnabled
        {
            get { return _model.IsEnabled; }
        }

		public string RepairedByHeader
		{
			get { return _model.RepairedByHeader; }
			set
			{
				_model.RepairedByHeader = value;
				OnChange("RepairedByHeader");
			}

		}

		public string RoomSelectionText
		{
			get { return _model.RoomSelectionText; }
			set
            {
                // A null value is ignored and the previous text is kept. An empty string is
                // accepted and clears the text.
                if ( null == value ) return;
				_model.RoomSelectionText = value;
				OnChange("RoomSelectionText");
			}
		}

		public bool HomeownerCheckboxVisible
		{
			get { return _model.HomeownerCheckboxVisible; }
			set
			{
				_model.HomeownerCheckboxVisible = value;
				OnChange("HomeownerCheckboxVisible");
			}
		}

        public string PercentageLabel
        {
            // Comes from a fixed resource string, has no model backing and never raises a change
            // notice.
            get { return RS.WO_UI_CAT_PERCENT_LBL; }
        }
        #endregion Properties



        #region Simple Properties

		public bool AllGroupingChecked
		{
			get { return _model.AllGroupingChecked; }
            set
            {
                // The filter is updated before the categories are reloaded, because
                // ResetVisibleCategories reads GroupmarksFilter. The model flag is written only
                // afterwards.
                SetGroupMarksFilter(value);
                ResetVisibleCategories();

                _model.AllGroupingChecked = value;
                OnChange("AllGroupingChecked");
            }
		}

		public bool RoomGroupingChecked
		{
			get { return _model.RoomGroupingChecked; }
			set
			{
				_model.RoomGroupingChecked = value;
				OnChange("RoomGroupingChecked");
			}
		}

		public bool IncludeRepairedByContractor
		{
			get { return _model.IncludeRepairedByContractor; }
			set
			{
				_model.IncludeRepairedByContractor = value;
				OnChange("IncludeRepairedByContractor");
			}
		}

		public bool IncludeRepairedByHomeOwner
		{
			get { return _model.IncludeRepairedByHomeOwner; }
			set
			{
				_model.IncludeRepairedByHomeOwner = value;
				OnChange("IncludeRepairedByHomeOwner");
			}
		}

		public bool AllChecked
		{
			get { return _model.AllChecked; }
			set
			{
				_model.AllChecked = value;
				OnChange("AllChecked");
			}
		}

		public bool LaborWageChecked
		{
			get { return _model.LaborWageChecked; }
			set
			{
				_model.LaborWageChecked = value;
				OnChange("LaborWageChecked");
			}
		}

		public bool LaborBurdenChecked
		{
			get { return _model.LaborBurdenChecked; }
			set
			{
				_model.LaborBurdenChecked = value;
				OnChange("LaborBurdenChecked");
			}
		}

		public bool LaborOverheadChecked
		{
			get { return _model.LaborOverheadChecked; }
			set
			{
				_model.LaborOverheadChecked = value;
				OnChange("LaborOverheadChecked");
			}
		}

		public bool MaterialChecked
		{
			get { return _model.MaterialChecked; }
			set
			{
				_model.MaterialChecked = value;
				OnChange("MaterialChecked");
			}
		}

		public bool EquipmentChecked
		{
			get { return _model.EquipmentChecked; }
			set
			{
				_model.EquipmentChecked = value;
				OnChange("EquipmentChecked");
			}
		}

		public bool MarketCondChecked
		{
			get { return _model.MarketCondChecked; }
			set
			{
				_model.MarketCondChecked = value;
                // The warning is sent only when the box is unchecked. The unchecked value is still
                // stored in the model.
                if ( !value ) { SendWarning( RS.WO_UI_NO_MRKT_COND_WARN );}
				OnChange("MarketCondChecked");
			}
		}

		public bool CreateBlankWordOrderChecked
		{
            get { return _model.CreateBlankWordOrderChecked; }
			set
			{
			    // The grid is told about the new value before the model stores it.
			    CatGridPresenter.SetZeroPercent( value );
			    _model.CreateBlankWordOrderChecked = value;
                OnChange( "CreateBlankWordOrderChecked" );				
			}
		}
        #endregion Simple Properties
        
        
        
        #region Commands

        public RelayCommandBase RoomSelectionCommand { get; private set; }

        public RelayCommandBase DefaultOptionsCommand { get; private set; }

        public RelayCommandBase UpdateFromEstimateCommand { get; private set; }
        #endregion Commands



        #region Constructor

		/// <summary>
		/// CatGridPresenter is created before the filter steps run, since ResetVisibleCategories
		/// loads categories into it.
		/// </summary>
		public EstimateAttributesPresenter(EstimateAttributesModel model)
				: base( model )
		{
            RoomSelectionCommand = new RelayCommand( RoomSelectionClickedMethod );
            DefaultOptionsCommand = new RelayCommand( DefaultOptionsClickedMethod );
            UpdateFromEstimateCommand = new RelayCommand( UpdateFromEstimateClickedMethod );

            CatGridPresenter = new CatPercentGridPresenter( _model.CatGridModel );

		    // The stored marks string is parsed only when it is non-empty. Otherwise
		    // RoomGroupMarksFilter stays null, and SetGroupMarksFilter falls back to an empty
		    // GroupMarks.
		    if ( !string.IsNullOrEmpty( _model.Data.WorkOrderInfo.EstAttributes.MarkedGrouping ))
		    {
		        RoomGroupMarksFilter = new GroupMarks( _model.Data.WorkOrderInfo.EstAttributes.MarkedGrouping );
		    }

            SetGroupMarksFilter( _model.Data.WorkOrderInfo.EstAttributes.AllGrouping );
            SetRoomText();
            ResetVisibleCategories();
		}
		#endregion Constructor
        
        
        
        #region PresenterBaseClass Members

        /// <summary>
        /// Has nothing to initialise; all setup happens in the constructor.
        /// </summary>
        public override void Initialized()
        {
        }
        #endregion PresenterBaseClass Members



        #region Private Methods

        /// <summary>
        /// Opens a grouping tree over the project's root group with an empty starting selection.
        /// When the dialog closes with OK, the selected item IDs become a new GroupMarks, which is
        /// saved as a string in the estimate attributes and becomes both the current filter and the
        /// room filter. The grid and room text are then refreshed. Any other result leaves
        /// everything unchanged.
        /// </summary>
        private void RoomSelectionClickedMethod()
        {
            string project = _model.Data.WorkOrderDoc.Info.ProjCode;
            GroupingDoc rootGroup = _model.Data.RootGroup;
            var selectMarks = new GroupMarks();
			var groupTreeModel = new GroupingTreeModel( rootGroup, selectMarks, _model.State, project, true );
            var groupingTreePresenter = new GroupingTreePresenter( groupTreeModel );

            groupingTreePresenter.WindowClosedEvent += (returnedModel) =>
														{
                                                        if ( returnedModel.DialogResult == Result.OK )
                                                        {
                                                            var selectedGroupItems = returnedModel.GroupTreeModel.SelectedGroupItems;
                                                            var groupMarks = new GroupMarks();

                                                            foreach ( var item in selectedGroupItems )
                                                            {
                                                                // Each selected item is cast to GroupingTreeItem to
                                                                // read its ID.
                                                                groupMarks.Mark( ( (GroupingTreeItem)item ).ID );
                                                            }
                                                            _model.Data.WorkOrderInfo.EstAttributes.MarkedGrouping = groupMarks.ToString();
                                                            GroupmarksFilter = groupMarks;
                                                            RoomGroupMarksFilter = groupMarks;

                                                            ResetVisibleCategories();
                                                            SetRoomText();
                                                        }
			};

            // The close handler is attached before the form is shown, so the dialog's result is
            // never missed.
            if ( null != ShowGroupingForm )
            {
                ShowGroupingForm( groupingTreePresenter );
            }

        }

        private void DefaultOptionsClickedMethod()
        {
            var woCategories = _model.Data.WorkOrderInfo.EstAttributes;
            // The current categories are chosen from the stored AllGrouping flag and
            // MarkedGrouping string, not from GroupmarksFilter. They are all attribute categories
            // when AllGrouping is set, and the filtered ones otherwise.
            var currentCats = woCategories.AllGrouping ? _model.Data.WorkOrderInfo.EstAttributes.Categories : _model.Data.GetFilteredCategories( new GroupMarks( woCategories.MarkedGrouping ) );
			// Fetches the valid category labels asynchronously. The dialog is built and shown only
			// inside the callback, once the labels arrive.
			_model.Data.ConnectedEDPL.GetValidCategoriesListAsync( Core.Data.LabelFilters.Cat
                                                    , ( cats ) =>
                                                                {
                                                                    // Passing !IsEnabled opens the dialog in a read-only
                                                                    // state when this presenter is disabled.
                                                                    var model = new DefaultCatPercentModel( currentCats, cats, !_model.IsEnabled, _model.State );
                                                                    var presenter = new DefaultCatPercentPresenter( model );

                                                                    presenter.WindowClosedEvent += (dialogModel) =>
                                                                        {
                                                                            if ( dialogModel.DialogResult )
                                                                            {
                                                                                // ApplyAllChecked is inverted into the first
                                                                                // argument, so that argument is true when only some
                                                                                // categories are targeted.
                                                                                CatGridPresenter.ApplyDefaults( !model.ApplyAllChecked,
                                                                                                                model.DefaultChecked,
                                                                                                                model.DefaultCats,
                                                                                                                model.PercentageValue );
                                                                            }
                                                                        };
                                                                    ShowDefaultCatForm( presenter );
														        } 
													);
        }

        /// <summary>
        /// Asks before overwriting. On Yes, the current edits are saved first, then the data is
        /// rebuilt from the estimate. A No answer changes nothing.
        /// </summary>
        private void UpdateFromEstimateClickedMethod()
        {
            AskYesNoQuestion( RS.WO_UI_ALLOW_OVERWRITE
                            , ( overwriteInfo) =>
                                                {
                                                    if ( overwriteInfo )
                                                    {
                                                        _model.Save();

                                                        _model.Data.ResetFromEstimate( true );
                                                        // Raises a change with an empty property name, since
                                                        // every model-backed property may have changed after
                                                        // the reset.
                                                        OnChange(string.Empty);
                                                        ResetVisibleCategories();
                                                    }
                                                }
                          );
        }

        /// <summary>
        /// Reloads the grid from GroupmarksFilter: the filtered categories when a filter exists, or
        /// all estimate-attribute categories when it is null.
        /// </summary>
        private void ResetVisibleCategories()
        {
            if ( null != GroupmarksFilter )
            {
                CatGridPresenter.LoadCats( _model.Data.GetFilteredCategories( GroupmarksFilter ) );
            }
            else
            {
                CatGridPresenter.LoadCats( _model.Data.WorkOrderInfo.EstAttributes.Categories );
            }
        }

        /// <summary>
        /// When all grouping is checked, the filter becomes null. When it is unchecked, the last
        /// room selection is used, or else an empty GroupMarks, so the grid still goes through
        /// GetFilteredCategories rather than showing every category.
        /// </summary>
        private void SetGroupMarksFilter(bool allGroupingChecked)
        {
            if (allGroupingChecked)
            {
                GroupmarksFilter = null;
            }
            else
            {
                GroupmarksFilter = RoomGroupMarksFilter ?? new GroupMarks(string.Empty);
            }
        }

        /// <summary>
        /// Maps the filter to the room label. A null filter leaves the text as it is. Zero marks
        /// clear it, and two or more show the multi-rooms code. Exactly one mark is looked up in
        /// the estimate: for example, a mark equal to the root group's ID shows the project code,
        /// another found group shows its Code, and an ID that is not found shows the no-rooms code.
        /// </summary>
        private void SetRoomText()
		{
            if ( null == GroupmarksFilter ) return;

            var markCount = GroupmarksFilter.Count;
            if (markCount < 1)
            {
                RoomSelectionText = string.Empty;
            }
            else if (markCount > 1)
            {
                RoomSelectionText = RS.WO_UI_MULTI_ROOMS_CODE;
            }
            else
            {
                GroupingDoc group;
                if (_model.Data.ConnectedEDPL.ED.Get(GroupmarksFilter[0], out group))
                {
                    if (_model.Data.RootGroup.ID == group.ID)
                    {
                        RoomSelectionText = _model.Data.WorkOrderDoc.Info.ProjCode;
                    }
                    else
                    {
                        RoomSelectionText = group.Code;
                    }
                }
                else
                {
                    RoomSelectionText = RS.WO_UI_NO_ROOMS_CODE;
                }
            }
		}
        #endregion Private Methods



        #region IWorkOrderPresenter Members

        /// <summary>
        /// Saves synchronously, then calls onComplete in the same call.
        /// </summary>
        public void Save( Action onComplete )
        {
            _model.Save();
            onComplete();
        }

        #endregion IWorkOrderPresenter Members
	}
}
