/*
 * Builds a tabbed WPF admin screen from its markup and leaves loading and saving of its data to
 * the inherited Presenter. The constructor first runs InitializeComponent. During that call the
 * WPF loader calls Connect once per named element, so each internal field receives its control.
 * Only then does the constructor cap the text boxes' lengths. InitializeImpl and DeinitializeImpl
 * pair a subscription to the presenter's SquareFootageAction, whose handler opens a separate
 * square-footage dialog, while SetSelectedIndex switches tabs and Refresh asks the presenter to
 * reload.
 */
namespace Ixrerio.UI.ClaimManager
{
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Markup;
    using Telerik.Windows.Controls;
    using Core.UI.WPF;
    
    
    /// <summary>
    /// FloodFormsAdminView
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class FloodFormsAdminView : Ixrerio.ClaimManager.Building.FloodFormsAdminViewWrapper, Core.Sys.IInspectionView, Core.Sys.IRefresh, System.Windows.Markup.IComponentConnector {
        
        #pragma warning disable 1591
        
        /// <summary>
        /// The tab control that holds the four tab items connected as ids 2, 15, 63 and 87;
        /// SetSelectedIndex writes its SelectedIndex directly.
        /// </summary>
        internal Telerik.Windows.Controls.RadTabControl _tcAdmin;
        
        /// <summary>
        /// First tab item connected (id 2); its card view and the eleven check boxes after it are
        /// connected as ids 3 to 14.
        /// </summary>
        internal Telerik.Windows.Controls.RadTabItem _tiFloodForms;
        
        internal Core.UI.CardView _floodFormsCardView;
        
        internal System.Windows.Controls.CheckBox _cbAdvancePayment;
        
        internal System.Windows.Controls.CheckBox _cbBuildingWorksheet;
        
        internal System.Windows.Controls.CheckBox _cbCauseOfLoss;
        
        internal System.Windows.Controls.CheckBox _cbContentsWorksheet;
        
        internal System.Windows.Controls.CheckBox _cbFinalReport;
        
        internal System.Windows.Controls.CheckBox _cbIccAdjRpt;
        
        internal System.Windows.Controls.CheckBox _cbMobileHomeWks;
        
        /// <summary>
        /// Holds a CheckBox despite its _lbl prefix, as do the three fields after it; Connect casts
        /// ids 11 to 14 to CheckBox, so the matching markup elements must be check boxes.
        /// </summary>
        internal System.Windows.Controls.CheckBox _lblNoticeOfLoss;
        
        internal System.Windows.Controls.CheckBox _lblPreliminaryDmgAssessment;
        
        internal System.Windows.Controls.CheckBox _lblPrelimRpt;
        
        internal System.Windows.Controls.CheckBox _lblProofOfLossRpt;
        
        internal Telerik.Windows.Controls.RadTabItem _tiBuildingOccupancy;
        
        internal Core.UI.CardView _buildingInfoCard;
        
        internal System.Windows.Controls.TextBlock _lblBuildingType;
        
        internal System.Windows.Controls.TextBlock _lblDateConstructed;
        
        internal Core.UI.XWDatePicker _dateConstructedDatePicker;
        
        internal System.Windows.Controls.TextBlock _lblNumStories;
        
        internal System.Windows.Controls.TextBlock _lblBldgDim;
        
        /// <summary>
        /// Capped at 15 characters by the constructor, the same cap as make and model.
        /// </summary>
        internal System.Windows.Controls.TextBox _txtBuildingDimensions;
        
        internal System.Windows.Controls.TextBlock _lblPerimeter;
        
        internal Core.UI.Xm8RadComboBox _cbxPerimeter;
        
        internal System.Windows.Controls.TextBlock _lblNumBaths;
        
        internal System.Windows.Controls.TextBlock _lblTotalSquareFeet;
        
        internal Core.UI.LinkLabelView _hlCalcWithSketch;
        
        internal System.Windows.Controls.TextBlock _lblFloodZone;
        
        internal System.Windows.Controls.TextBox _txtFloodZone;
        
        internal System.Windows.Controls.TextBlock _lblRooms;
        
        internal System.Windows.Controls.TextBlock _lblNumFloors;
        
        internal System.Windows.Controls.CheckBox _cbSplitLevel;
        
        internal System.Windows.Controls.TextBlock _lblFirmDate;
        
        internal Core.UI.XWDatePicker _firmDatePicker;
        
        /// <summary>
        /// Like _lblPostFirm below, a CheckBox despite the _lbl prefix (ids 35 and 36).
        /// </summary>
        internal System.Windows.Controls.CheckBox _lblPreFirm;
        
        internal System.Windows.Controls.CheckBox _lblPostFirm;
        
        internal System.Windows.Controls.TextBlock _lblMake;
        
        internal System.Windows.Controls.TextBox _txtMake;
        
        internal System.Windows.Controls.TextBlock _lblModel;
        
        internal System.Windows.Controls.TextBox _txtModel;
        
        internal System.Windows.Controls.TextBlock _lblSerialNum;
        
        internal System.Windows.Controls.TextBox _txtSerialNum;
        
        internal System.Windows.Controls.CheckBox _cbTitleVerified;
        
        internal System.Windows.Controls.TextBlock _lblSourceOfVerification;
        
        internal System.Windows.Controls.TextBox _txtSourceOfVerification;
        
        internal System.Windows.Controls.TextBlock _lblOccupancy;
        
        internal System.Windows.Controls.TextBlock _lblResidency;
        
        internal System.Windows.Controls.TextBlock _lblInsuredAtPremises;
        
        internal Core.UI.XWDatePicker _insuredAtPremisesDatePicker;
        
        internal System.Windows.Controls.TextBlock _lblFloorsOccupied;
        
        internal System.Windows.Controls.CheckBox _cbBasement;
        
        internal System.Windows.Controls.CheckBox _lblFirst;
        
        internal System.Windows.Controls.CheckBox _lblSecond;
        
        /// <summary>
        /// A CardView, not a text label, connected as id 54; _lblBuildingCond, _lblPiles,
        /// _lblPiers, _lblWalls, _lblExtWall and _lblWaterRisk are CardViews as well.
        /// </summary>
        internal Core.UI.CardView _lblBasement;
        
        /// <summary>
        /// A LabeledControl from Core.UI.WPF, as is _lblFndEnc (id 57); these two are the only
        /// fields of that type.
        /// </summary>
        internal Core.UI.WPF.LabeledControl _lblBasementType;

        internal System.Windows.Controls.CheckBox _cbFloodproofedBasement;
        
        internal Core.UI.WPF.LabeledControl _lblFndEnc;

        internal System.Windows.Controls.CheckBox _lblBuildingElevated;
        
        internal Core.UI.CardView _lblBuildingCond;
        
        internal System.Windows.Controls.TextBlock _lblUnderConst;
        
        internal System.Windows.Controls.TextBlock _lblPriorCnd;
        
        internal System.Windows.Controls.TextBlock _lblPriorCondOfContents;
        
        internal Telerik.Windows.Controls.RadTabItem _tiFoundation;
        
        internal Core.UI.CardView _lblPiles;
        
        internal System.Windows.Controls.CheckBox _cbPilesWood;
        
        /// <summary>
        /// A CheckBox despite the _lbl prefix, like _lblPilesConcreteSlab, _lblWallsOther and
        /// _lblBuildingElevated; if the markup changes an element's type, the cast in Connect has
        /// to change with it.
        /// </summary>
        internal System.Windows.Controls.CheckBox _lblPilesWoodPost;
        
        internal System.Windows.Controls.CheckBox _cbPilesConcrete;
        
        internal System.Windows.Controls.CheckBox _lblPilesConcreteSlab;
        
        internal System.Windows.Controls.CheckBox _cbPilesSteel;
        
        internal System.Windows.Controls.CheckBox _cbPilesOther;
        
        /// <summary>
        /// The piles, piers and walls "other" description boxes each take at most 16 characters,
        /// set in the constructor.
        /// </summary>
        internal System.Windows.Controls.TextBox _txtPilesOtherDesc;
        
        internal Core.UI.CardView _lblPiers;
        
        internal System.Windows.Controls.CheckBox _cbPiersReinfConc;
        
        internal System.Windows.Controls.CheckBox _cbPiersUnreinfConc;
        
        internal System.Windows.Controls.CheckBox _cbPiersOther;
        
        internal System.Windows.Controls.TextBox _txtPiersOtherDesc;
        
        internal System.Windows.Controls.CheckBox _cbPiersReinfBlock;
        
        internal System.Windows.Controls.CheckBox _cbPiersBrick;
        
        internal Core.UI.CardView _lblWalls;
        
        internal System.Windows.Controls.CheckBox _cbWallsReinfConc;
        
        internal System.Windows.Controls.CheckBox _cbWallsReinfConcShear;
        
        internal System.Windows.Controls.CheckBox _cbWallsBlock;
        
        internal System.Windows.Controls.CheckBox _lblWallsOther;
        
        internal System.Windows.Controls.TextBox _txtWallsOtherDesc;
        
        internal System.Windows.Controls.CheckBox _cbWallsBrick;
        
        internal System.Windows.Controls.CheckBox _cbWallsTreatedPlywood;
        
        internal Telerik.Windows.Controls.RadTabItem _tiExteriorAndContents;
        
        internal Core.UI.CardView _cvsExtStruct;
        
        internal System.Windows.Controls.CheckBox _cbExtStrucReinfConc;
        
        internal System.Windows.Controls.CheckBox _cbExtStructConcreteBlock;
        
        internal System.Windows.Controls.CheckBox _cbExtStructWood;
        
        internal System.Windows.Controls.CheckBox _cbExtStructSteelAndGlass;
        
        internal System.Windows.Controls.CheckBox _cbExtStructBrick;
        
        internal System.Windows.Controls.CheckBox _cbExtStructOther;
        
        /// <summary>
        /// The exterior structure and exterior wall "other" description boxes, like the
        /// body-of-water box, take at most 30 characters.
        /// </summary>
        internal System.Windows.Controls.TextBox _txtExtStructOtherDesc;
        
        internal Core.UI.CardView _lblExtWall;
        
        internal System.Windows.Controls.CheckBox _cbExtWallUnfinished;
        
        internal System.Windows.Controls.CheckBox _cbExtWallStone;
        
        internal System.Windows.Controls.CheckBox _cbExtWallStucco;
        
        internal System.Windows.Controls.CheckBox _cbExtWallWood;
        
        internal System.Windows.Controls.CheckBox _cbExtWallMetal;
        
        internal System.Windows.Controls.CheckBox _cbExtWallVinyl;
        
        internal System.Windows.Controls.CheckBox _cbExtWallOther;
        
        internal System.Windows.Controls.TextBox _txtExtWallOtherDesc;
        
        internal Core.UI.CardView _lblWaterRisk;
        
        internal System.Windows.Controls.TextBlock _lblContentsAre;
        
        internal System.Windows.Controls.CheckBox _cbContentsTypeHousehold;
        
        internal System.Windows.Controls.CheckBox _cbContentsTypeNonHousehold;
        
        internal System.Windows.Controls.TextBlock _lblContentsLocated;
        
        internal System.Windows.Controls.CheckBox _cbContentsLocBasement;
        
        internal System.Windows.Controls.CheckBox _cbContentsLocFirstFloorAbove;
        
        internal System.Windows.Controls.CheckBox _cbContentsLocFirstFloor;
        
        internal System.Windows.Controls.CheckBox _cbContentsLocSecondFloorAbove;
        
        internal System.Windows.Controls.CheckBox _cbContentsLocBasementFirstFloor;
        
        internal System.Windows.Controls.TextBlock _lblBodyOfWater;
        
        internal System.Windows.Controls.TextBox _txtBodyOfWater;
        
        internal System.Windows.Controls.TextBlock _lblDistFromRisk;
        
        /// <summary>
        /// Last connected field (id 118), capped at 20 characters.
        /// </summary>
        internal System.Windows.Controls.TextBox _txtDistance;
        
        /// <summary>
        /// Set by InitializeComponent before loading, so a second call returns at once and does not
        /// load the markup into this instance again. Connect also sets it when it gets an id it
        /// does not recognise.
        /// </summary>
        private bool _contentLoaded;
        #pragma warning restore 1591

        
        /// <summary>
        /// FloodFormsAdminView Constructor
        /// </summary>
        public FloodFormsAdminView() 
        {
            // Must run before anything touches the control fields, because they stay null until
            // LoadComponent has driven Connect; moving the MaxLength lines above this call would
            // throw a NullReferenceException.
            this.InitializeComponent();
            
            // MaxLength limits what the user can type, not text assigned from code, so longer
            // values set programmatically still appear in full. For example, the sixteenth
            // character typed into the building dimensions box is refused.
            _txtBuildingDimensions.MaxLength = 15;
            _txtMake.MaxLength = 15;
            _txtModel.MaxLength = 15;
            // The serial number has the tightest limit, 10 characters.
            _txtSerialNum.MaxLength = 10;
            // Source of verification allows the most, 40 characters.
            _txtSourceOfVerification.MaxLength = 40;
            _txtPilesOtherDesc.MaxLength = 16;
            _txtPiersOtherDesc.MaxLength = 16;
            _txtWallsOtherDesc.MaxLength = 16;
            _txtExtStructOtherDesc.MaxLength = 30;
            _txtExtWallOtherDesc.MaxLength = 30;
            _txtBodyOfWater.MaxLength = 30;
            // Distance is free text capped at 20 characters; nothing here parses it as a number.
            _txtDistance.MaxLength = 20;
        }
        
        /// <summary>
        /// Runs the base initialization first, then subscribes to the presenter's square-footage
        /// request. With no presenter set, no subscription is made, and OpenSquareFootageView,
        /// which is private and reached only through this subscription, never runs.
        /// </summary>
        protected override void InitializeImpl()
        {
            base.InitializeImpl();

            if (Presenter != null)
            {
                // Each call adds one more handler, so it has to be matched by DeinitializeImpl
                // before it is repeated; two unmatched calls would open the dialog twice per
                // request.
                Presenter.SquareFootageAction += OpenSquareFootageView;
            }
        }

        /// <summary>
        /// Undoes InitializeImpl in reverse order, removing the handler before
        /// base.DeinitializeImpl runs.
        /// </summary>
        protected override void DeinitializeImpl()
        {
            if (Presenter != null)
            {
                // Without this removal, the presenter's event would keep a reference to this view
                // for as long as the presenter lives and could still call into it after teardown.
                Presenter.SquareFootageAction -= OpenSquareFootageView;
            }

            base.DeinitializeImpl();
        }

        /// <summary>
        /// Handles SquareFootageAction. The presenter passes in a SketchSquareFootagePresenter, and
        /// each request gets a fresh SketchSquareFootageView rather than a reused one.
        /// </summary>
        private void OpenSquareFootageView(Ixrerio.MP.ClaimManager.Presenter.SketchSquareFootagePresenter presenter)
        {
            var view = new SketchSquareFootageView();

            // Initialize is called before ShowDialog so that the new view is tied to the given
            // presenter by the time it is displayed.
            view.Initialize(presenter);
            // The return value of ShowDialog is discarded, so this method does nothing further
            // after the dialog closes.
            view.ShowDialog();
        }

        /// <summary>
        /// Sets the cursor inside the view. Returns false if there are no 
        /// fields with this object. The given argument must implement IViewId.
        /// </summary> 
        public bool SetFocus([Core.Sys.CanBeNull] object arg)
        {
            // Returns true for every argument, including null, and moves no focus, so callers get
            // true even when no field would match.
            return true;
        }

        /// <summary>
        /// Selects a tab by position on _tcAdmin, with null meaning the first tab.
        /// </summary>
        public void SetSelectedIndex(int? index)
        {
            // For example, SetSelectedIndex(null) selects index 0 and SetSelectedIndex(3) selects
            // index 3; other values are passed through to the tab control unchanged.
            _tcAdmin.SelectedIndex = index.HasValue ? index.Value : 0;
        }

        /// <summary>
        /// Reloads through the presenter rather than touching any controls. Presenter is
        /// dereferenced here without a null check, so it must be set before Refresh is called.
        /// </summary>
        public void Refresh()
        {
            Presenter.ReloadData();
        }
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/Ixrerio.UI.ClaimManager;component/floodformsadminview.xaml", System.UriKind.Relative);
            
            #line 1 "..\FloodForms\FloodFormsAdmin\FloodFormsAdminView.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// Turns a handler name into a delegate of the requested type bound to this instance;
        /// Delegate.CreateDelegate throws ArgumentException when no matching instance method
        /// exists.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal System.Delegate _CreateDelegate(System.Type delegateType, string handler) {
            return global::System.Delegate.CreateDelegate(delegateType, this, handler);
        }
        
        /// <summary>
        /// Called by the WPF loader during LoadComponent, once for each named element, with that
        /// element's id and the created object.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            // Ids 1 to 118 each map to exactly one field, and every case casts and returns. An
            // element of a different type therefore throws InvalidCastException at load time,
            // which happens inside the constructor.
            switch (connectionId)
            {
            case 1:
            // Id 1 is the tab control that SetSelectedIndex later drives.
            this._tcAdmin = ((Telerik.Windows.Controls.RadTabControl)(target));
            return;
            case 2:
            // Id 2 is the first tab item; its content runs through id 14.
            this._tiFloodForms = ((Telerik.Windows.Controls.RadTabItem)(target));
            return;
            case 3:
            this._floodFormsCardView = ((Core.UI.CardView)(target));
            return;
            case 4:
            this._cbAdvancePayment = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 5:
            this._cbBuildingWorksheet = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 6:
            this._cbCauseOfLoss = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 7:
            this._cbContentsWorksheet = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 8:
            this._cbFinalReport = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 9:
            this._cbIccAdjRpt = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 10:
            this._cbMobileHomeWks = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 11:
            // Ids 11 to 14 are cast to CheckBox even though their fields carry the _lbl prefix.
            this._lblNoticeOfLoss = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 12:
            this._lblPreliminaryDmgAssessment = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 13:
            this._lblPrelimRpt = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 14:
            this._lblProofOfLossRpt = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 15:
            // Id 15 is the building and occupancy tab item, and its controls follow through id 62.
            this._tiBuildingOccupancy = ((Telerik.Windows.Controls.RadTabItem)(target));
            return;
            case 16:
            this._buildingInfoCard = ((Core.UI.CardView)(target));
            return;
            case 17:
            this._lblBuildingType = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 18:
            this._lblDateConstructed = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 19:
            this._dateConstructedDatePicker = ((Core.UI.XWDatePicker)(target));
            return;
            case 20:
            this._lblNumStories = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 21:
            this._lblBldgDim = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 22:
            // This assignment must happen before the constructor sets the box's MaxLength of 15;
            // otherwise that line dereferences null.
            this._txtBuildingDimensions = ((System.Windows.Controls.TextBox)(target));
            return;
            case 23:
            this._lblPerimeter = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 24:
            this._cbxPerimeter = ((Core.UI.Xm8RadComboBox)(target));
            return;
            case 25:
            this._lblNumBaths = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 26:
            this._lblTotalSquareFeet = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 27:
            this._hlCalcWithSketch = ((Core.UI.LinkLabelView)(target));
            return;
            case 28:
            this._lblFloodZone = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 29:
            this._txtFloodZone = ((System.Windows.Controls.TextBox)(target));
            return;
            case 30:
            this._lblRooms = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 31:
            this._lblNumFloors = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 32:
            this._cbSplitLevel = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 33:
            this._lblFirmDate = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 34:
            this._firmDatePicker = ((Core.UI.XWDatePicker)(target));
            return;
            case 35:
            this._lblPreFirm = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 36:
            this._lblPostFirm = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 37:
            this._lblMake = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 38:
            this._txtMake = ((System.Windows.Controls.TextBox)(target));
            return;
            case 39:
            this._lblModel = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 40:
            this._txtModel = ((System.Windows.Controls.TextBox)(target));
            return;
            case 41:
            this._lblSerialNum = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 42:
            this._txtSerialNum = ((System.Windows.Controls.TextBox)(target));
            return;
            case 43:
            this._cbTitleVerified = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 44:
            this._lblSourceOfVerification = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 45:
            this._txtSourceOfVerification = ((System.Windows.Controls.TextBox)(target));
            return;
            case 46:
            this._lblOccupancy = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 47:
            this._lblResidency = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 48:
            this._lblInsuredAtPremises = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 49:
            this._insuredAtPremisesDatePicker = ((Core.UI.XWDatePicker)(target));
            return;
            case 50:
            this._lblFloorsOccupied = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 51:
            this._cbBasement = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 52:
            this._lblFirst = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 53:
            this._lblSecond = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 54:
            // Id 54 is cast to CardView despite its _lbl prefix.
            this._lblBasement = ((Core.UI.CardView)(target));
            return;
            case 55:
            // Ids 55 and 57 are the only casts to LabeledControl.
            this._lblBasementType = ((Core.UI.WPF.LabeledControl)(target));
            return;
            case 56:
            this._cbFloodproofedBasement = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 57:
            this._lblFndEnc = ((Core.UI.WPF.LabeledControl)(target));
            return;
            case 58:
            this._lblBuildingElevated = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 59:
            this._lblBuildingCond = ((Core.UI.CardView)(target));
            return;
            case 60:
            this._lblUnderConst = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 61:
            this._lblPriorCnd = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 62:
            this._lblPriorCondOfContents = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 63:
            // Id 63 is the foundation tab item, followed by piles (64 to 71), piers (72 to 78) and
            // walls (79 to 86).
            this._tiFoundation = ((Telerik.Windows.Controls.RadTabItem)(target));
            return;
            case 64:
            this._lblPiles = ((Core.UI.CardView)(target));
            return;
            case 65:
            this._cbPilesWood = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 66:
            this._lblPilesWoodPost = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 67:
            this._cbPilesConcrete = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 68:
            this._lblPilesConcreteSlab = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 69:
            this._cbPilesSteel = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 70:
            this._cbPilesOther = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 71:
            this._txtPilesOtherDesc = ((System.Windows.Controls.TextBox)(target));
            return;
            case 72:
            this._lblPiers = ((Core.UI.CardView)(target));
            return;
            case 73:
            this._cbPiersReinfConc = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 74:
            this._cbPiersUnreinfConc = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 75:
            this._cbPiersOther = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 76:
            this._txtPiersOtherDesc = ((System.Windows.Controls.TextBox)(target));
            return;
            case 77:
            this._cbPiersReinfBlock = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 78:
            this._cbPiersBrick = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 79:
            this._lblWalls = ((Core.UI.CardView)(target));
            return;
            case 80:
            this._cbWallsReinfConc = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 81:
            this._cbWallsReinfConcShear = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 82:
            this._cbWallsBlock = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 83:
            this._lblWallsOther = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 84:
            this._txtWallsOtherDesc = ((System.Windows.Controls.TextBox)(target));
            return;
            case 85:
            this._cbWallsBrick = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 86:
            this._cbWallsTreatedPlywood = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 87:
            // Id 87 is the exterior and contents tab item, the last of the four, followed by ids
            // 88 to 118.
            this._tiExteriorAndContents = ((Telerik.Windows.Controls.RadTabItem)(target));
            return;
            case 88:
            this._cvsExtStruct = ((Core.UI.CardView)(target));
            return;
            case 89:
            this._cbExtStrucReinfConc = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 90:
            this._cbExtStructConcreteBlock = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 91:
            this._cbExtStructWood = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 92:
            this._cbExtStructSteelAndGlass = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 93:
            this._cbExtStructBrick = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 94:
            this._cbExtStructOther = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 95:
            this._txtExtStructOtherDesc = ((System.Windows.Controls.TextBox)(target));
            return;
            case 96:
            this._lblExtWall = ((Core.UI.CardView)(target));
            return;
            case 97:
            this._cbExtWallUnfinished = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 98:
            this._cbExtWallStone = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 99:
            this._cbExtWallStucco = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 100:
            this._cbExtWallWood = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 101:
            this._cbExtWallMetal = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 102:
            this._cbExtWallVinyl = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 103:
            this._cbExtWallOther = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 104:
            this._txtExtWallOtherDesc = ((System.Windows.Controls.TextBox)(target));
            return;
            case 105:
            this._lblWaterRisk = ((Core.UI.CardView)(target));
            return;
            case 106:
            this._lblContentsAre = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 107:
            this._cbContentsTypeHousehold = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 108:
            this._cbContentsTypeNonHousehold = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 109:
            this._lblContentsLocated = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 110:
            this._cbContentsLocBasement = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 111:
            this._cbContentsLocFirstFloorAbove = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 112:
            this._cbContentsLocFirstFloor = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 113:
            this._cbContentsLocSecondFloorAbove = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 114:
            this._cbContentsLocBasementFirstFloor = ((System.Windows.Controls.CheckBox)(target));
            return;
            case 115:
            this._lblBodyOfWater = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 116:
            this._txtBodyOfWater = ((System.Windows.Controls.TextBox)(target));
            return;
            case 117:
            this._lblDistFromRisk = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 118:
            // Id 118 is the highest id handled.
            this._txtDistance = ((System.Windows.Controls.TextBox)(target));
            return;
            }
            // Reached only when connectionId matches no case; it sets the flag InitializeComponent
            // has already set, so an unknown id raises no exception here.
            this._contentLoaded = true;
        }
    }
}
