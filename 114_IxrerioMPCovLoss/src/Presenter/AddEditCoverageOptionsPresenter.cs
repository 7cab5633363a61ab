using System;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.ViewModel;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.MP.CovLoss.Model;

namespace Ixrerio.MP.CovLoss.Presenter
{
    /// <summary>
    /// Presenter for the add/edit coverage option dialog. Selecting a coverage code refills the
    /// cause of loss list, a cause of loss refills the comment and reason code lists, and a comment
    /// code refills the reason code list. Each level is matched back to its doc by comparing
    /// display descriptions, so two codes with the same description resolve to the first one found.
    /// </summary>
    public class AddEditCoverageOptionsPresenter : PresenterDialog<AddEditCoverageOptionsModel>
    {
        #region Fields

        /// <summary>
        /// True while a list is being cleared or added to, so that selection changes raised by the
        /// bound drop down during the rebuild are ignored instead of triggering another cascade of
        /// refills.
        /// </summary>
        private bool _buildingItemsList;
        /// <summary>
        /// True only while the constructor restores an existing option, so that choosing its
        /// coverage code does not overwrite the saved coverage type with the code's default.
        /// </summary>
        private bool _settingFieldsFromEdit;

        #endregion


        //-----------------------------------
        #region Constructors

        public AddEditCoverageOptionsPresenter( AddEditCoverageOptionsModel model )
            : base( model )
        {
            //Sets the contents of ButtonList, OkButton and CancelButton.
            SetDefaultButtonList();

            //Fills the list of items to show on the CoverageCode drop down.
            FillCoverageCodeItems();

            //Fills the list of items to show on the CoverageType drop down.
            FillCoverageTypeItems();

            //Sets fields in case we are trying to edit a CoverageOption.
            if( !_model.InAddMode )
            {
                // The flag must be set before SetEditProperties, because setting
                // CoverageCodeSelectedIndex there calls SetDefaultCoverageTypeForCoverageCode,
                // which would otherwise replace the stored coverage type.
                _settingFieldsFromEdit = true;
                SetEditProperties();
                _settingFieldsFromEdit = false;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the name of each button and what happens when each one is clicked.
        /// </summary>
        public ButtonListModel ButtonList { get; private set; }

        /// <summary>
        /// Gets the title for an add or edit operation.
        /// </summary>
        public string Title
        {
            get { return ( _model.InAddMode ) ? RS.ADD_COV_INFO : RS.EDIT_COVERAGE; }
        }

        /// <summary>
        /// Gets the profile list for coverage options.
        /// </summary>
        public IProfileLists CovList
        {
            get { return _model.CovList; }
        }

        /// <summary>
        /// Gets a list of items for the Coverage Code drop down.
        /// </summary>
        public ObservableCollection<string> CoverageCodeItems 
        { 
            get 
            {
                if( _model.CoverageCodeItems == null )
                {
                    _model.CoverageCodeItems = new ObservableCollection<string>();
                }
                return _model.CoverageCodeItems;
            }
        }

        /// <summary>
        /// Gets a list of items for the Cause Of Loss drop down.
        /// </summary>
        public ObservableCollection<string> CauseOfLossItems
        {
            get {
                if (_model.CauseOfLossItems == null)
                {
                    _model.CauseOfLossItems = new ObservableCollection<string>();
                }
                return _model.CauseOfLossItems;
            }
        }

        /// <summary>
        /// Gets a list of items for the Comment Code drop down.
        /// </summary>
        public ObservableCollection<string> CommentCodeItems
        {
            get
            {
                if (_model.CommentCodeItems == null)
                {
                    _model.CommentCodeItems = new ObservableCollection<string>();
                }
                return _model.CommentCodeItems;
            }
        }

        /// <summary>
        /// Gets a list of items for the Reason Code drop down.
        /// </summary>
        public ObservableCollection<string> ReasonCodeItems
        {
            get {
                if (_model.ReasonCodeItems == null)
                {
                    _model.ReasonCodeItems = new ObservableCollection<string>();
                }
                return _model.ReasonCodeItems;
            }
        }

        /// <summary>
        /// Gets a list of items for the Coverage Type drop down.
        /// </summary>
        public ObservableCollection<string> CoverageTypeItems
        {
            get {
                if (_model.CoverageTypeItems == null)
                {
                    _model.CoverageTypeItems = new ObservableCollection<string>();
                }
                return _model.CoverageTypeItems;
            }
        }

        /// <summary>
        /// Gets the CoverageOptionsDoc.
        /// </summary>
        public CoverageOptionsDoc CoverageOptions
        {
            get { return _model.CoverageOptions; }
        }

        /// <summary>
        /// Gets or sets the selected CoverageCodeDoc.
        /// </summary>
        public CoverageCodeDoc SelectedCoverageCodeDoc
        {
            get { return _model.SelectedCoverageCodeDoc; }
            set { _model.SelectedCoverageCodeDoc = value; }
        }

        /// <summary>
        /// Gets or sets the selected CauseOfLossDoc.
        /// </summary>
        public CoverageCauseOfLossDoc SelectedCauseOfLossDoc
        {
            get { return _model.SelectedCauseOfLossDoc; }
            set { _model.SelectedCauseOfLossDoc = value; }
        }

        /// <summary>
        /// Gets or sets the selected CommentCodeDoc.
        /// </summary>
        public CoverageCommentCodeDoc SelectedCommentCodeDoc
        {
            get { return _model.SelectedCommentCodeDoc; }
            set { _model.SelectedCommentCodeDoc = value; }
        }

        /// <summary>
        /// Gets or sets the selected ReasonCodeDoc.
        /// </summary>
        public CoverageReasonCodeDoc SelectedReasonCodeDoc
        {
            get { return _model.SelectedReasonCodeDoc; }
            set { _model.SelectedReasonCodeDoc = value; }
        }
        
        /// <summary>
        /// Gets or sets the selected covBaseType.
        /// </summary>
        public string SelectedCoverageType
        {
            get { return _model.SelectedCoverageType; }
            set
            {
                _model.SelectedCoverageType = value;
            }
        }

        /// <summary>
        /// Gets or sets the selected index of the CoverageCode dropdown.
        /// </summary>
        public int CoverageCodeSelectedIndex
        {
            get { return _model.CoverageCodeSelectedIndex; }
            set
            {
                // The setter also drives the cascade: it refills the cause of loss list, which
                // resets every dependent index to -1, and then selects the code's default coverage
                // type.
                if( !_buildingItemsList )
                {
                    _model.CoverageCodeSelectedIndex = value;
                    OnChange( "CoverageCodeSelectedIndex" );
                    FillCauseOfLossList();
                    SetDefaultCoverageTypeForCoverageCode();
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected index of the CauseOfLoss dropdown.
        /// </summary>
        public int CauseOfLossSelectedIndex
        {
            get { return _model.CauseOfLossSelectedIndex; }
            set
            {
                // Changing the cause of loss rebuilds both the comment and reason code lists,
                // because the comment list depends on it directly and the reason list depends on
                // the comment selection that was just cleared.
                if( !_buildingItemsList )
                {
                    _model.CauseOfLossSelectedIndex = value;
                    OnChange( "CauseOfLossSelectedIndex" );
                    FillCommentCodeList();
                    FillReasonCodeList();
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected index of the CommentCode dropdown.
        /// </summary>
        public int CommentCodeSelectedIndex
        {
            get { return _model.CommentCodeSelectedIndex; }
            set
            {
                if( !_buildingItemsList )
                {
                    _model.CommentCodeSelectedIndex = value;
                    OnChange( "CommentCodeSelectedIndex" );
                    FillReasonCodeList();
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected index of the ReasonCode dropdown.
        /// </summary>
        public int ReasonCodeSelectedIndex
        {
            get { return _model.ReasonCodeSelectedIndex; }
            set
            {
                if( !_buildingItemsList )
                {
                    _model.ReasonCodeSelectedIndex = value;
                    OnChange( "ReasonCodeSelectedIndex" );
                    SetSelectedReasonCodeDoc();
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected index of the CoverageType dropdown.
        /// </summary>
        public int CoverageTypeSelectedIndex
        {
            get { return _model.CoverageTypeSelectedIndex; }
            set
            {
                if( !_buildingItemsList )
                {
                    _model.CoverageTypeSelectedIndex = value;
                    OnChange( "CoverageTypeSelectedIndex" );
                    SetSelectedCoverageType();
                }
            }
        }

        /// <summary>
        /// Gets whether the CoverageCode dropdown should be enabled. Default is enabled.
        /// </summary>
        public bool IsCoverageCodeEnabled
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets whether the CauseOfLoss should be enabled.
        /// </summary>
        public bool IsCauseOfLossEnabled
        {
            get
            {
                // The lookup also assigns SelectedCoverageCodeDoc as a side effect each time WPF
                // reads this property.
                return ( GetSelectedCoverageCodeDoc() != null );
            }
        }

        /// <summary>
        /// Gets whether the CommentCode should be enabled.
        /// </summary>
        public bool IsCommentCodeEnabled
        {
            get 
            {
                return ( GetSelectedCauseOfLossDoc() != null );
            }
        }

        /// <summary>
        /// Gets whether the ReasonCode should be enabled.
        /// </summary>
        public bool IsReasonCodeEnabled
        {
            get
            {
                // Enabled by the cause of loss selection rather than the comment code, because the
                // reason list always contains the default reason codes even when no comment code
                // is chosen.
                return ( GetSelectedCauseOfLossDoc() != null );
            }
        }

        /// <summary>
        /// Gets whether the CoverageType should be enabled. Default is enabled.
        /// </summary>
        public bool IsCoverageTypeEnabled
        {
            get
            {
                return true;
            }
        }
        
        /// <summary>
        /// Gets the Cancel button.
        /// </summary>
        public ButtonController CancelButton { get; private set; }

        /// <summary>
        /// Gets the OK button.
        /// </summary>
        public ButtonController OkButton { get; private set; }

        /// <summary>
        /// Gets or sets whether this presenter is doing something.
        /// </summary>
        public bool IsBusy { get; set; }

        #endregion

        #region Methods

        public override void Initialized()
        {
        }

        private void SetDefaultButtonList()
        {
            ButtonList = new ButtonListModel()
            {
                ListOrientation = System.Windows.Controls.Orientation.Horizontal
            };

            OkButton = new ButtonController( true, Core.Data.Res.RS.OK, OnOkClicked ) { IsDefault = true };
            CancelButton = new ButtonController( true, Core.Data.Res.RS.CANCEL, OnCancelClicked ) { IsCancel = true };

            ButtonList.CreateButton( OkButton );
            ButtonList.CreateButton( CancelButton );
        }

        /// <summary>
        /// Utility method to add an item to an ObservableCollection
        /// and prevents it from updating the radiobuttons and items controlled
        /// by the SelectedIndex.
        /// </summary>
        public void AddItemToCollection( [NotNull] ObservableCollection<string> collection, string name )
        {
            // The flag is cleared again right after the change. It is not reset if Add throws, so
            // any failure here would leave every selection setter ignoring input.
            _buildingItemsList = true;
            collection.Add( name );
            _buildingItemsList = false;
        }

        /// <summary>
        /// Utility method to clear all items in a collection.
        /// </summary>
        public void ClearCollectionItems( [NotNull] ObservableCollection<string> collection )
        {
            _buildingItemsList = true;
            collection.Clear();
            _buildingItemsList = false;
        }

        /// <summary>
        /// Fills the coverage code drop down with items.
        /// </summary>
        private void FillCoverageCodeItems()
        {
            CoverageCodeDoc doc;

            if( CoverageOptions.CoverageCodesDoc.GetFirst( out doc ) )
            {
                do
                {
                    // When contents online is on, only codes whose default type is Other are
                    // offered. This matches the filter on the coverage type list.
                    if( !_model.IsXactContentsOnline || doc.DefaultType == (int)CovBaseType.Other )
                    {
                        AddItemToCollection( CoverageCodeItems, CoverageOptions.GetCoverageCodeDesc( doc.Code ) );
                    }
                } while( CoverageOptions.CoverageCodesDoc.GetNext( ref doc ) );
            }
            // This runs the setter and so cascades into FillCauseOfLossList, which leaves the
            // cause of loss, comment and reason lists empty or at their defaults.
            CoverageCodeSelectedIndex = -1;
            UpdateEnableDisable();
        }

        /// <summary>
        /// Fills the list of items for teh Cause Of Loss drop down
        /// of the CoverageCodeDoc which is stored on the model.
        /// </summary>
        private void FillCauseOfLossList()
        {
            ClearCollectionItems( CauseOfLossItems );

            // The list can end up empty when no coverage code is selected. Resetting the index
            // below still runs the dependent refills.
            CoverageCodeDoc doc = GetSelectedCoverageCodeDoc();
            if( doc != null )
            {
                CoverageCauseOfLossDoc lossDoc;

                if( doc.GetFirst( out lossDoc ) )
                {
                    do
                    {
                        AddItemToCollection( CauseOfLossItems, CoverageOptions.GetCoverageCauseOfLossDesc( lossDoc.Code ) );
                    } while( doc.GetNext( ref lossDoc ) );
                }
            }
            CauseOfLossSelectedIndex = -1;
            SelectedCauseOfLossDoc = null;
            UpdateEnableDisable();
        }

        /// <summary>
        /// Fills the list of items for the Comment Code drop down.
        /// </summary>
        private void FillCommentCodeList()
        {
            ClearCollectionItems( CommentCodeItems );

            CoverageCauseOfLossDoc lossDoc = GetSelectedCauseOfLossDoc();
            if( lossDoc != null )
            {
                CoverageCommentCodeDoc commentDoc;

                //Fills the list with the current selected Cause of Loss CommentCodes.
                if( lossDoc.GetFirst( out commentDoc ) )
                {
                    do
                    {
                        AddItemToCollection( CommentCodeItems, CoverageOptions.GetCoverageCommentCodeDesc( commentDoc.Code ) );
                    } while( lossDoc.GetNext( ref commentDoc ) );
                }

                //Fills the list with the Default Comment Codes.
                if( CoverageOptions.DefaultSetOfCommentCodesDoc.GetFirst( out commentDoc ) )
                {
                    do
                    {
                        AddItemToCollection( CommentCodeItems, CoverageOptions.GetCoverageCommentCodeDesc( commentDoc.Code ) );
                    } while( CoverageOptions.DefaultSetOfCommentCodesDoc.GetNext( ref commentDoc ) );
                }

                //Adds an empty option.
                AddItemToCollection( CommentCodeItems, string.Empty );
            }
            CommentCodeSelectedIndex = -1;
            // Clear this explicitly, since GetSelectedCommentCodeDoc returns null for index -1
            // without resetting the model property.
            SelectedCommentCodeDoc = null;
            UpdateEnableDisable();
        }

        /// <summary>
        /// Fills the list of items for the Reason Code drop down.
        /// </summary>
        private void FillReasonCodeList()
        {
            ClearCollectionItems( ReasonCodeItems );

            CoverageCommentCodeDoc commentDoc = GetSelectedCommentCodeDoc();
            if( commentDoc != null )
            {
                CoverageReasonCodeDoc reasonDoc;

                //Fills the list with the current selected Comment Code's ReasonCodes.
                if( commentDoc.GetFirst( out reasonDoc ) )
                {
                    do
                    {
                        AddItemToCollection( ReasonCodeItems, CoverageOptions.GetCoverageReasonCodeDesc( reasonDoc.Code ) );
                    } while( commentDoc.GetNext( ref reasonDoc ) );
                }
            }

            //Fills the list with the Default Reason Codes.
            CoverageReasonCodeDoc defaultDoc;
            if( CoverageOptions.DefaultSetOfReasonCodesDoc.GetFirst( out defaultDoc ) )
            {
                do
                {
                    AddItemToCollection( ReasonCodeItems, CoverageOptions.GetCoverageReasonCodeDesc( defaultDoc.Code ) );
                } while( CoverageOptions.DefaultSetOfReasonCodesDoc.GetNext( ref defaultDoc ) );
            }

            //Add an empty option
            AddItemToCollection( ReasonCodeItems, string.Empty );
            ReasonCodeSelectedIndex = -1;
            SelectedReasonCodeDoc = null;
            UpdateEnableDisable();
        }

        /// <summary>
        /// Fills the list of items for the CoverageType drop down.
        /// </summary>
        private void FillCoverageTypeItems()
        {
            foreach( CovBaseType type in Core.Sys.SysEnum<CovBaseType>.GetValues( typeof( CovBaseType ) ) )
            {
                //We don't want to add UnRecognized.
                if( type != CovBaseType.UnRecognized && ( !_model.IsXactContentsOnline || type == CovBaseType.Other ) )
                {
                    AddItemToCollection( CoverageTypeItems, Coverage.GetDescriptionFromType( type ) );
                }
            }
            // Index 0 is the first added enum value, not counting UnRecognized, and when contents
            // online is on it can only be Other.
            CoverageTypeSelectedIndex = 0;
            UpdateEnableDisable();
        }

        /// <summary>
        /// Sets the initial properties for edit mode.
        /// </summary>
        private void SetEditProperties()
        {
            string covCode;
            string lossCode;
            string commentCode;
            string reasonCode;

            // The stored option string is split back into its four codes. Each one is then matched
            // by its description against the refilled list of its level, in cascade order.
            CoverageOptionsDoc.GetCoverageOptionPropertyCodes( _model.CoverageOptionsCodeForEdit, out covCode, out lossCode, out commentCode, out reasonCode );

            int index = 0;
            string coverageCodeDesc = CoverageOptions.GetCoverageCodeDesc( covCode );
            foreach( string str in CoverageCodeItems )
            {
                if( str == coverageCodeDesc )
                {
                    // Setting this refills the cause of loss list before the loop below searches
                    // it. The same is true at each later level, so the order of these blocks
                    // cannot change.
                    CoverageCodeSelectedIndex = index;
                    break;
                }
                index++;
            }

            // If a level's description is not in its list, its index stays -1 and every deeper
            // level is skipped.
            if( CoverageCodeSelectedIndex != -1 )
            {
                string lossDesc = CoverageOptions.GetCoverageCauseOfLossDesc( lossCode );
                index = 0;
                foreach( string str in CauseOfLossItems )
                {
                    if( str == lossDesc )
                    {
                        CauseOfLossSelectedIndex = index;
                        break;
                    }
                    index++;
                }
            }

            if( CauseOfLossSelectedIndex != -1 )
            {
                string commentDesc = CoverageOptions.GetCoverageCommentCodeDesc( commentCode );
                index = 0;
                foreach( string str in CommentCodeItems )
                {
                    if( str == commentDesc )
                    {
                        CommentCodeSelectedIndex = index;
                        break;
                    }
                    index++;
                }
            }

            if( CommentCodeSelectedIndex != -1 )
            {
                string reasonDesc = CoverageOptions.GetCoverageReasonCodeDesc( reasonCode );
                index = 0;
                foreach( string str in ReasonCodeItems )
                {
                    if( str == reasonDesc )
                    {
                        ReasonCodeSelectedIndex = index;
                        break;
                    }
                    index++;                            
                }
            }
                        
            // The coverage type is restored last and independently, because
            // CoverageCodeSelectedIndex did not override it while _settingFieldsFromEdit was set.
            string covTypeStr = Coverage.GetDescriptionFromType( _model.CoverageTypeForEdit );
            index = 0;
            foreach( string str in CoverageTypeItems )
            {
                if( str == covTypeStr )
                {
                    CoverageTypeSelectedIndex = index;
                    break;
                }
                index++;
            }
        }

        /// <summary>
        /// Selects and returns the current selected CoverageCodeDoc
        /// and sets the SelectedCoverageCodeDoc property on the model.
        /// </summary>
        private CoverageCodeDoc GetSelectedCoverageCodeDoc()
        {
            CoverageCodeDoc doc;

            // The range check guards the window in which the index still refers to a list that has
            // just been cleared.
            if( CoverageCodeSelectedIndex != -1 && CoverageCodeSelectedIndex < CoverageCodeItems.Count &&
                CoverageOptions.CoverageCodesDoc.GetFirst( out doc ) )
            {
                do
                {
                    if( CoverageOptions.GetCoverageCodeDesc( doc.Code ) == CoverageCodeItems[CoverageCodeSelectedIndex] )
                    {
                        SelectedCoverageCodeDoc = doc;
                        return doc;
                    }
                } while( CoverageOptions.CoverageCodesDoc.GetNext( ref doc ) );
            }

            return null;
        }

        /// <summary>
        /// Selects and returns the current selected CauseOfLossDoc 
        /// and sets the SelectedCauseofLossDoc property on the model.
        /// </summary>
        private CoverageCauseOfLossDoc GetSelectedCauseOfLossDoc()
        {
            if( CauseOfLossSelectedIndex != -1 && CauseOfLossSelectedIndex < CauseOfLossItems.Count )
            {
                CoverageCauseOfLossDoc doc;
                CoverageCodeDoc covDoc = GetSelectedCoverageCodeDoc();
                if( covDoc != null && covDoc.GetFirst( out doc ) )
                {
                    do
                    {
                        if( CoverageOptions.GetCoverageCauseOfLossDesc( doc.Code ) == CauseOfLossItems[CauseOfLossSelectedIndex] )
                        {
                            SelectedCauseOfLossDoc = doc;
                            return doc;
                        }
                    } while( covDoc.GetNext( ref doc ) );
                }
            }
            return null;
        }

        /// <summary>
        /// Selects and returns the current selected CommentCodeDoc
        /// and sets the SelectedCommentCodeDoc property on the model.
        /// </summary>
        private CoverageCommentCodeDoc GetSelectedCommentCodeDoc()
        {
            ObservableCollection<string> items = CommentCodeItems;

            if( CommentCodeSelectedIndex != -1 && CommentCodeSelectedIndex < items.Count )
            {
                CoverageCommentCodeDoc doc;
                CoverageCauseOfLossDoc lossDoc = GetSelectedCauseOfLossDoc();

                //Check to see if it's one of the Cause of Loss's CommentCodes.
                if( lossDoc != null && lossDoc.GetFirst( out doc ) )
                {
                    do
                    {
                        if( CoverageOptions.GetCoverageCommentCodeDesc( doc.Code ) == items[CommentCodeSelectedIndex] )
                        {
                            SelectedCommentCodeDoc = doc;
                            return doc;
                        }
                    } while( lossDoc.GetNext( ref doc ) );
                }

                //Check to see if it's one of the default items.
                if( lossDoc != null && CoverageOptions.DefaultSetOfCommentCodesDoc.GetFirst( out doc ) )
                {
                    do
                    {
                        if( CoverageOptions.GetCoverageCommentCodeDesc( doc.Code ) == items[CommentCodeSelectedIndex] )
                        {
                            SelectedCommentCodeDoc = doc;
                            return doc;
                        }
                    } while( CoverageOptions.DefaultSetOfCommentCodesDoc.GetNext( ref doc ) );
                }

                //If the empty option is the one selected, then set doc to null.
                if( CommentCodeSelectedIndex == ( items.Count - 1 ) && items[items.Count - 1].Length == 0 )
                {
                    SelectedCommentCodeDoc = null;
                }
            }

            return null;
        }

        /// <summary>
        /// Selects and sets the SelectedReasonCodeDoc property on the model.
        /// </summary>
        private void SetSelectedReasonCodeDoc()
        {
            ObservableCollection<string> items = ReasonCodeItems;

            if( ReasonCodeSelectedIndex != -1 && ReasonCodeSelectedIndex < items.Count )
            {
                CoverageReasonCodeDoc doc;
                CoverageCommentCodeDoc commentDoc = GetSelectedCommentCodeDoc();

                //Check to see if it's one of the Comment Code's ReasonCodes.
                if( commentDoc != null && commentDoc.GetFirst( out doc ) )
                {
                    do
                    {
                        if( CoverageOptions.GetCoverageReasonCodeDesc( doc.Code ) == items[ReasonCodeSelectedIndex] )
                        {
                            // There is no break here, so when a description matches in both the
                            // comment code's list and the defaults, the default doc assigned later
                            // wins.
                            SelectedReasonCodeDoc = doc;
                        }
                    } while( commentDoc.GetNext( ref doc ) );
                }

                //Check to see if it's one of the default items.
                if( CoverageOptions.DefaultSetOfReasonCodesDoc.GetFirst( out doc ) )
                {
                    do
                    {
                        if( CoverageOptions.GetCoverageReasonCodeDesc( doc.Code ) == items[ReasonCodeSelectedIndex] )
                        {
                            SelectedReasonCodeDoc = doc;
                        }
                    } while( CoverageOptions.DefaultSetOfReasonCodesDoc.GetNext( ref doc ) );
                }

                //If the empty option is the one selected, then set doc to null.
                if( ReasonCodeSelectedIndex == ( items.Count - 1 ) && items[items.Count - 1].Length == 0 )
                {
                    SelectedReasonCodeDoc = null;
                }
            }
        }

        /// <summary>
        /// Selects and sets the SelectedCoverageType property on the model.
        /// </summary>
        private void SetSelectedCoverageType()
        {
            if( CoverageTypeSelectedIndex != -1 && CoverageTypeSelectedIndex < CoverageTypeItems.Count )
            {
                SelectedCoverageType = CoverageTypeItems[CoverageTypeSelectedIndex];
            }
        }

        /// <summary>
        /// Sets the default Coverage Type for the Coverage Code being selected.
        /// </summary>
        private void SetDefaultCoverageTypeForCoverageCode()
        {
            CoverageCodeDoc doc = GetSelectedCoverageCodeDoc();
            if( doc != null && !_settingFieldsFromEdit )
            {
                // DefaultType is cast straight to CovBaseType. If its description is not in the
                // filtered type list, the previous type selection is kept.
                string covType = Coverage.GetDescriptionFromType( (CovBaseType)doc.DefaultType );
                int index = 0;
                foreach( string str in CoverageTypeItems )
                {
                    if( str == covType )
                    {
                        CoverageTypeSelectedIndex = index;
                        break;
                    }
                    index++;
                }
                SetSelectedCoverageType();
            }
        }

        /// <summary>
        /// Tells graphic elements that they should update the IsEnabled value.
        /// </summary>
        private void UpdateEnableDisable()
        {
            OnChange( "IsCauseOfLossEnabled" );
            OnChange( "IsCommentCodeEnabled" );
            OnChange( "IsReasonCodeEnabled" );
        }

        #endregion

        #region EventHandlers

        private void OnOkClicked()
        {
            // IsBusy is set but never cleared on any path in this presenter, including the early
            // warning returns.
            IsBusy = true;

            if( SelectedCoverageCodeDoc == null )
            {
                SendWarning( RS.XC_CM_ARADMIN_ERR_COV_CODE );
                return;
            }
            if( SelectedCauseOfLossDoc == null )
            {
                SendWarning( RS.FIELD_CANT_BE_EMPTY( RS.CAUSE_OF_LOSS ) );
                return;
            }
            if( !_model.InAddMode )
            {
                //Exits the dialog if someone hit ok without doing anything.
                if( _model.GetCoverageOptionsDelimitedString() == _model.CoverageOptionsCodeForEdit && 
                    Coverage.GetDescriptionFromType( _model.CoverageTypeForEdit ) == SelectedCoverageType )
                {
                    _model.DialogResult = Core.MP.Model.Result.Ignore;
                    CloseWindow();
                    return;
                }
            }

            string coverageDelimitedString = _model.GetCoverageOptionsDelimitedString();
            // The description field stores the coverage type as its integer enum value in text
            // form, not as its display name.
            string desc = ( (int)Coverage.GetTypeFromDescription( SelectedCoverageType ) ).ToString();
            // The duplicate check runs in both modes but is acted on only when adding. In edit
            // mode the option is updated even if the new string already exists.
            CovList.ItemExistsAsync( coverageDelimitedString, ProfileListType.Coverage,
                ( bool itemExisted ) =>
                {
                    if( itemExisted && _model.InAddMode )
                    {
                        // A duplicate add closes the dialog with Ok and DuplicateAdd set, and
                        // nothing is written. Callers must check DuplicateAdd to tell this apart
                        // from a real add.
                        _model.DuplicateAdd = true;
                        _model.DialogResult = Core.MP.Model.Result.OK;
                        CloseWindow();
                        return;
                    }
                    else if( _model.InAddMode )
                    {
                        // The add and update callbacks ignore their result, and the dialog closes
                        // with Ok without waiting for them to finish.
                        CovList.AddItemAsync( coverageDelimitedString, desc, CovList.Type,
                        ( bool wasAdded ) =>
                        {
                            return;
                        } );
                    }
                    else
                    {
                        CovList.UpdateItemAsync( _model.CoverageOptionsCodeForEdit, coverageDelimitedString, desc, CovList.Type,
                        ( bool wasAdded ) =>
                        {
                            return;
                        } );
                    }
                    _model.DialogResult = Core.MP.Model.Result.OK;
                    CloseWindow();
                    return;
                } );
        }

        private void OnCancelClicked()
        {
            _model.DialogResult = Core.MP.Model.Result.Ignore;
            CloseWindow();
        }

        #endregion


    }
}
