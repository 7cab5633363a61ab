/*
 * Drives a dialog that creates or edits a macro. It exposes the model's name, description,
 * category and cost-category flags to the view. It builds a list of checkable option pages: line
 * items, plus one page per sketch settings group such as electrical, plumbing, walls or roofs.
 * When OK is accepted, it replaces the model's MacroDoc with a new one filled only from the
 * checked pages. The constructor creates the OK/Cancel buttons and sets time/material visibility,
 * and AsyncInit must be called afterwards to build the option models and presenters. Closing
 * through OK or Cancel detaches the item handler, cleans up the buttons, stores the dialog result
 * and closes the window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.EWD.Model.Macro;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.Proj.Presenter;

namespace Ixrerio.MP.EWD.Presenter.Macro
{
    /// <summary>
    /// Presenter for the macro dialog, bound to a MacroDialogModel that holds the MacroDoc being
    /// edited and the estimating data and price list the option pages are initialised from.
    /// </summary>
    public class MacroDialogPresenter : PresenterDialog<MacroDialogModel>
    {
        const string PROPERTY_NAME = "Name";
        const string PROPERTY_DESCRIPTION = "Description";
        const string PROPERTY_SELECTED_MACRO_OPTION = "SelectedMacroOption";
        const string PROPERTY_TIME_MATERIAL_VISIBLE = "TimeMaterialVisible";
        /// <summary>
        /// A single-character class allowing word characters, underscore or hyphen; the underscore
        /// is already covered by \w.
        /// </summary>
        const string CODE_CHAR_MASK = "[\\w_-]";

        #region Events

        /// <summary>
        /// Raised with a resource message when OK is pressed with an empty name or with no macro
        /// option checked.
        /// </summary>
        public event Action<string> ShowWarning;

        #endregion

        #region Presenters

        [NotNull]
        public MacroItemPresenter MacroItemPresenter { get; private set; }

        [NotNull]
        public Sketch.MP.Settings.Presenter.SketchElectricalOptsCtrlPresenter ElectricalPresenter { get; private set; }

        [NotNull]
        public Sketch.MP.Settings.Presenter.SketchPlumbingOptsCtrlPresenter PlumbingPresenter { get; private set; }

        [NotNull]
        public Sketch.MP.Settings.Presenter.SketchInsulationOptsCtrlPresenter InsulationPresenter { get; private set; }

        [NotNull]
        public Sketch.MP.Settings.Presenter.SketchHVACOptsCtrlPresenter HVACPresenter { get; private set; }

        [NotNull]
        public Sketch.MP.Settings.Presenter.SketchWallOptsCtrlPresenter WallPresenter { get; private set; }

        [NotNull]
        public Sketch.MP.Settings.Presenter.SketchFootingOptsCtrlPresenter FootingPresenter { get; private set; }

        [NotNull]
        public Sketch.MP.Settings.Presenter.SketchFlooringOptsCtrlPresenter FlooringPresenter { get; private set; }

        [NotNull]
        public Sketch.MP.Settings.Presenter.SketchRoofOptsCtrlPresenter RoofPresenter { get; private set; }

        [NotNull]
        public Sketch.MP.Settings.Presenter.SketchRoofWallOptsCtrlPresenter RoofWallPresenter { get; private set; }

        [NotNull]
        public Sketch.MP.Settings.Presenter.SketchDeckOptsCtrlPresenter DeckPresenter { get; private set; }

        [NotNull]
        public Sketch.MP.Settings.Presenter.SketchFenceOptsCtrlPresenter FencePresenter { get; private set; }

        [NotNull]
        public Proj.Presenter.Preferences.Sketch.Construction.SketchStaircaseOptsCtrlPresenter StaircaePresenter { get; private set; }

        #endregion

        #region Models

        private Sketch.MP.Settings.Model.SketchElectricalOptsCtrlModel _electricalOptsModel;

        private Sketch.MP.Settings.Model.SketchPlumbingOptsCtrlModel _plumbingOptsModel;

        private Sketch.MP.Settings.Model.SketchInsulationOptsCtrlModel _insulationOptsModel;

        private Sketch.MP.Settings.Model.SketchFlooringOptsCtrlModel _flooringOptsModel;

        private Sketch.MP.Settings.Model.SketchHVACOptsCtrlModel _hvacOptsModel;

        private Sketch.MP.Settings.Model.SketchDeckOptsCtrlModel _deckOptsModel;

        private Sketch.MP.Settings.Model.SketchWallOptsCtrlModel _wallOptsModel;

        private Sketch.MP.Settings.Model.SketchRoofOptsCtrlModel _roofOptsModel;

        private Sketch.MP.Settings.Model.SketchRoofWallOptsCtrlModel _roofWallOptsModel;

        private Sketch.MP.Settings.Model.SketchFenceOptsCtrlModel _fenceOptsModel;

        private Sketch.MP.Settings.Model.SketchFootingOptsCtrlModel _footingOptsModel;

        private Proj.Model.Preferences.Sketch.Construction.SketchStaircaseOptsCtrlModel _staircaseOptsModel;

        private Ixrerio.MP.EWD.Model.Macro.MacroItemModel _macroItemModel;

        #endregion

        #region Controllers

        private Core.Sys.ButtonControllers.ButtonController _okButtonController;

        #endregion

        #region Private variables

        /// <summary>
        /// Set by the first checked option passed to AddMacroSelectionOption, so later checked
        /// options do not replace that initial selection.
        /// </summary>
        private bool _isFirstCheckedOptionSelected;

        /// <summary>
        /// Backing field for TimeMaterialVisible, set once in the constructor from the price-list
        /// state.
        /// </summary>
        private bool _timeMaterialVisible;

        /// <summary>
        /// Written directly during setup without change notification; the SelectedMacroOption
        /// setter writes it and raises the notification.
        /// </summary>
        private MacroOptionCheckBoxController _selectedMacroOption;

        #endregion
        
        #region Public Properties

        /// <summary>
        /// Return the character set for macro codes (for masked text boxes)
        /// </summary>
        public string CodeCharMask { get { return CODE_CHAR_MASK; } }        

        /// <summary>
        /// True only when the estimating state reports labor/material separation as available; the
        /// setter raises a change notification so the view can show or hide the cost-category
        /// checkboxes.
        /// </summary>
        public bool TimeMaterialVisible
        {
            get { return _timeMaterialVisible; }
            set { _timeMaterialVisible = value; OnChange(PROPERTY_TIME_MATERIAL_VISIBLE); }
        }

        public bool IsReadOnly
        {
            get
            {
                return _model.IsReadOnly;
            }
        }

        public string NameLabel
        {
            get { return RS.NAME; }
        }

        /// <summary>
        /// Stored on the model; the setter notifies the view and re-evaluates the OK button, so
        /// typing a name enables OK and clearing it disables OK.
        /// </summary>
        public string Name
        {
            get
            {
                return _model.Name;
            }

            set
            {
                _model.Name = value;
                OnChange( PROPERTY_NAME );
                ChangeOkEnabled();
            }
        }

        public string DescriptionLabel
        {
            get { return RS.DESCRIPTION; }
        }

        public string Description
        {
            get
            {
                return _model.Description;
            }

            set
            {
                _model.Description = value;
                OnChange( PROPERTY_DESCRIPTION );
            }
        }

        public string CategoryLabel
        {
            get { return RS.EWD2_VIEWFILTER_CATEGORY; }
        }

        /// <summary>
        /// Reads and writes the current MacroDoc directly without change notification; OnOk reads
        /// it into the new MacroDoc it builds, so the category survives the replacement.
        /// </summary>
        public string Category
        {
            get { return _model.MacroDoc.Category; }
            set { _model.MacroDoc.Category = value; }
        }        

        public MacroDoc MacroDoc
        {
            get { return _model.MacroDoc; }
        }

        public string LaborLabel
        {
            get { return RS.LABOR; }
        }

        /// <summary>
        /// Like the other three category flags, this is kept on the model until OnOk copies it into
        /// the new MacroDoc as CatLabor.
        /// </summary>
        public bool LaborChecked
        {
            get { return _model.LaborChecked; }
            set { _model.LaborChecked = value; }
        }
        
        public string MaterialsLabel
        {
            get { return RS.MATERIALS; }
        }

        public bool MaterialsChecked
        {
            get { return _model.MaterialsChecked; }
            set { _model.MaterialsChecked = value; }
        }

        public string EquipmentLabel
        {
            get { return RS.EQUIPMENT; }
        }

        public bool EquipmentChecked
        {
            get { return _model.EquipmentChecked; }
            set { _model.EquipmentChecked = value; }
        }

        public string OtherLabel
        {
            get { return RS.OTHER; }
        }

        public bool OtherChecked
        {
            get { return _model.OtherChecked; }
            set { _model.OtherChecked = value; }
        }                

        public string GroupBoxHeaderText
        {
            get { return RS.MACRO_OPTIONS; }
        }

        public Core.MP.ViewModel.ButtonListModel OkCancelButtons { get; private set; }

        /// <summary>
        /// The option page currently shown; AddMacroSelectionOption presets it to the first checked
        /// option, and Initialized falls back to the first option in the list.
        /// </summary>
        public MacroOptionCheckBoxController SelectedMacroOption
        {
            get
            {
                return _selectedMacroOption;
            }
            set
            {
                _selectedMacroOption = value;
                OnChange(PROPERTY_SELECTED_MACRO_OPTION);                
            }
        }

        [NotNull]
        public System.Collections.ObjectModel.ObservableCollection<MacroOptionCheckBoxController> MacroSelectionOptions { get; private set; }

        #endregion

        #region Constructor

        /// <summary>
        /// SetupButtons runs first so the OK controller exists before anything calls
        /// ChangeOkEnabled; option pages are not built here and wait for AsyncInit.
        /// </summary>
        public MacroDialogPresenter(MacroDialogModel model)
            :
            base(model)
        {
            SetupButtons();
            SetVisibilityAndReadOnly();
        }

        /// <summary>
        /// onComplete runs only after the line-item model finishes initialising and every option
        /// page has been built; when the model has no price list, nothing is built and onComplete
        /// is not invoked.
        /// </summary>
        public void AsyncInit(Action onComplete)
        {
            SetupOptions(onComplete);
        }

        #endregion

        #region Public/Private methods

        void SetVisibilityAndReadOnly()
        {
            // Reads the price-list state directly, so the model must already carry its estimating
            // data when the presenter is constructed.
            TimeMaterialVisible = _model.EstDataPriceList.ED.Xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.LaborMaterialSeparation);
        }

        void SetupOptions(Action onComplete)
        {
            // Without a price list, no option collection, models or presenters are created.
            if (_model.EstDataPriceList != null)
            {
                // A new collection is created on each call, so the options reflect only this setup
                // pass.
                MacroSelectionOptions = new System.Collections.ObjectModel.ObservableCollection<MacroOptionCheckBoxController>();

                // get the line items from the model or create an empty list
                var items = _model.MacroDoc.Objects != null && _model.MacroDoc.Objects.Items != null ? _model.MacroDoc.Objects.Items : new List<IMacroLineItem>();

                // get the state
                var state = _model.EstDataPriceList.ED.Xm8State;

                // These values are shared by every settings model initialised below.
                var plHidden = _model.EstDataPriceList.PL;
                var profileCode = _model.ProfileCode;
                var isMetric = _model.EstDataPriceList.ED.Info.IsMetric;

                Ixrerio.Data.SketchOptionsDoc opts = _model.EstDataPriceList.ED.RegionSettingsDoc.SketchOptionsDoc;
                // Sketch options with a tags version below 3 have their framing defaults filled
                // from the price list before being flattened. For example, version 2 gets the
                // defaults and version 3 is left as is, so the option models below see complete
                // values.
                if (opts != null && opts.SketchTagsVersion < 3)
                    opts.SetSketchFramingDefaultsFromPriceList(plHidden, state, profileCode, isMetric);
                // With no sketch options document, each settings model is initialised from an
                // empty dictionary.
                var sketchOptions = opts != null ? opts.GetHashtable() : new Dictionary<string, object>();
                                
                // The item model receives the macro's existing line items and the read-only flag,
                // so its page shows and edits those items.
                _macroItemModel = new MacroItemModel(state, items, _model.EstDataPriceList, IsReadOnly);
                // Everything that depends on the item model is deferred into this callback, which
                // runs after the item model has initialised.
                _macroItemModel.AsyncInit( () => 
                {                    
                    // create the macro lists of items
                    AddMacroSelectionOption(RS.LINE_ITEMS, MacroOptionType.LineItems, items.Count > 0);
                    MacroItemPresenter = new MacroItemPresenter(_macroItemModel);
                    // Whenever the item page adds an item, MacroItemAdded ticks the Line Items
                    // option so that OnOk includes the items.
                    MacroItemPresenter.ItemAdded += MacroItemAdded;
                    
                    // Each settings group follows the same steps: create the model, initialise it
                    // from the shared inputs, add its option checked when the MacroDoc already has
                    // that group, then wrap the model in its presenter. The call order fixes the
                    // list order and which checked option is selected first.
                    _electricalOptsModel = new Sketch.MP.Settings.Model.SketchElectricalOptsCtrlModel();
                    _electricalOptsModel.Initialize(plHidden, profileCode, sketchOptions, state, isMetric);
                    AddMacroSelectionOption(RS.GLOBAL_ELECTRICAL, MacroOptionType.Electrical, _model.MacroDoc.HasElectrical);
                    ElectricalPresenter = new Sketch.MP.Settings.Presenter.SketchElectricalOptsCtrlPresenter(_electricalOptsModel);

                    _plumbingOptsModel = new Sketch.MP.Settings.Model.SketchPlumbingOptsCtrlModel();
                    _plumbingOptsModel.Initialize(plHidden, profileCode, sketchOptions, state, isMetric);             
                    AddMacroSelectionOption(RS.PRM_PLUMBING, MacroOptionType.Plumbing, _model.MacroDoc.HasPlumbing);
                    PlumbingPresenter = new Sketch.MP.Settings.Presenter.SketchPlumbingOptsCtrlPresenter(_plumbingOptsModel);
                                        
                    _insulationOptsModel = new Sketch.MP.Settings.Model.SketchInsulationOptsCtrlModel();
                    _insulationOptsModel.Initialize(plHidden, profileCode, sketchOptions, state, isMetric);             
                    AddMacroSelectionOption(RS.SKPROPDEF_WALL_CAV_INSUL, MacroOptionType.Insulation, _model.MacroDoc.HasInsulation);
                    InsulationPresenter = new Sketch.MP.Settings.Presenter.SketchInsulationOptsCtrlPresenter(_insulationOptsModel);

                    // For metric data, no HVAC option is listed, and the HVAC model and presenter
                    // stay null.
                    if (!isMetric)
                    {
                        _hvacOptsModel = new Sketch.MP.Settings.Model.SketchHVACOptsCtrlModel();
                        // isMetric is passed, and it is always false inside this block.
                        _hvacOptsModel.Initialize(plHidden, profileCode, sketchOptions, state, isMetric);
                        AddMacroSelectionOption(RS.COND_CONV_HVAC, MacroOptionType.HVAC, _model.MacroDoc.HasHVAC);
                        HVACPresenter = new Sketch.MP.Settings.Presenter.SketchHVACOptsCtrlPresenter(_hvacOptsModel);
                    }

                    _wallOptsModel = new Sketch.MP.Settings.Model.SketchWallOptsCtrlModel();
                    _wallOptsModel.Initialize(plHidden, profileCode, sketchOptions, state, isMetric);                    
                    AddMacroSelectionOption(RS.MACRO_CONSTRUCTION(RS.GLOBAL_WALL), MacroOptionType.ConstructionWall, _model.MacroDoc.HasWallConstruction);
                    WallPresenter = new Sketch.MP.Settings.Presenter.SketchWallOptsCtrlPresenter(_wallOptsModel);

                    _footingOptsModel = new Sketch.MP.Settings.Model.SketchFootingOptsCtrlModel();
                    _footingOptsModel.Initialize(plHidden, profileCode, sketchOptions, state, isMetric);
                    AddMacroSelectionOption(RS.MACRO_CONSTRUCTION(RS.FOOTING), MacroOptionType.ConstructionFooting, _model.MacroDoc.HasFootingConstruction);
                    FootingPresenter = new Sketch.MP.Settings.Presenter.SketchFootingOptsCtrlPresenter(_footingOptsModel);
                    
                    _flooringOptsModel = new Sketch.MP.Settings.Model.SketchFlooringOptsCtrlModel();
                    _flooringOptsModel.Initialize(plHidden, profileCode, sketchOptions, state, isMetric);
                    AddMacroSelectionOption(RS.MACRO_CONSTRUCTION(RS.FLOOR), MacroOptionType.ConstructionFloor, _model.MacroDoc.HasFloorConstruction);
                    FlooringPresenter = new Sketch.MP.Settings.Presenter.SketchFlooringOptsCtrlPresenter(_flooringOptsModel);

                    _roofOptsModel = new Sketch.MP.Settings.Model.SketchRoofOptsCtrlModel();
                    _roofOptsModel.Initialize(plHidden, profileCode, sketchOptions, state, isMetric);
                    AddMacroSelectionOption(RS.MACRO_CONSTRUCTION(Core.Data.Res.RS.GRP_UI_ROOF), MacroOptionType.ConstructionRoof, _model.MacroDoc.HasRoofConstruction);
                    RoofPresenter = new Sketch.MP.Settings.Presenter.SketchRoofOptsCtrlPresenter(_roofOptsModel);

                    _roofWallOptsModel = new Sketch.MP.Settings.Model.SketchRoofWallOptsCtrlModel();
                    _roofWallOptsModel.Initialize(plHidden, profileCode, sketchOptions, state, isMetric);
                    AddMacroSelectionOption(RS.MACRO_CONSTRUCTION(RS.ROOF_WALL), MacroOptionType.ConstructionRoofWall, _model.MacroDoc.HasRoofWallConstruction);
                    RoofWallPresenter = new Sketch.MP.Settings.Presenter.SketchRoofWallOptsCtrlPresenter(_roofWallOptsModel);

                    // The staircase model is initialised from the whole estimating data and price
                    // list object and does not receive the metric flag.
                    _staircaseOptsModel = new Proj.Model.Preferences.Sketch.Construction.SketchStaircaseOptsCtrlModel();
                    _staircaseOptsModel.Initialize(_model.EstDataPriceList, profileCode, sketchOptions, state);
                    AddMacroSelectionOption(RS.MACRO_CONSTRUCTION(Core.Data.Res.RS.GRP_UI_STAIRCASE), MacroOptionType.ConstructionStaircase, _model.MacroDoc.HasStaircaseConstruction);
                    StaircaePresenter = new Proj.Presenter.Preferences.Sketch.Construction.SketchStaircaseOptsCtrlPresenter(_staircaseOptsModel);

                    // As with HVAC, metric data gets no deck option, and the deck model and
                    // presenter stay null.
                    if (!isMetric)
                    {
                        _deckOptsModel = new Sketch.MP.Settings.Model.SketchDeckOptsCtrlModel();
                        _deckOptsModel.Initialize(plHidden, profileCode, sketchOptions, state, isMetric);
                        AddMacroSelectionOption(RS.MACRO_CONSTRUCTION(RS.DECK), MacroOptionType.ConstructionDeck, _model.MacroDoc.HasDeckConstruction);
                        DeckPresenter = new Sketch.MP.Settings.Presenter.SketchDeckOptsCtrlPresenter(_deckOptsModel);
                    }

                    _fenceOptsModel = new Sketch.MP.Settings.Model.SketchFenceOptsCtrlModel();
                    _fenceOptsModel.Initialize(plHidden, profileCode, sketchOptions, state, isMetric);
                    AddMacroSelectionOption(RS.MACRO_CONSTRUCTION(RS.FENCING), MacroOptionType.ConstructionFencing, _model.MacroDoc.HasFenceConstruction);
                    FencePresenter = new Sketch.MP.Settings.Presenter.SketchFenceOptsCtrlPresenter(_fenceOptsModel);

                    // Signals AsyncInit's caller only after the last option page exists.
                    SysAction.RunAction(onComplete);                  
                });
            }
        }

        /// <summary>
        /// Options are disabled in read-only mode. The first checked option becomes the initial
        /// selection: if Line Items is unchecked while Electrical and Plumbing are checked,
        /// Electrical is selected.
        /// </summary>
        void AddMacroSelectionOption(string name, MacroOptionType type, bool isChecked)
        {
            var option = new MacroOptionCheckBoxController(name, type, isChecked);
            option.IsEnabled = !IsReadOnly;

            if (isChecked && !_isFirstCheckedOptionSelected)
            {
                _selectedMacroOption = option;
                _isFirstCheckedOptionSelected = true;
            }

            MacroSelectionOptions.Add(option);
        }
                               
        /// <summary>
        /// The OK controller is kept in a field so its enabled state can follow the name; Cancel
        /// needs no later changes.
        /// </summary>
        void SetupButtons()
        {
            OkCancelButtons = new Core.MP.ViewModel.ButtonListModel();
            OkCancelButtons.ListOrientation = System.Windows.Controls.Orientation.Horizontal;

            _okButtonController = new Core.Sys.ButtonControllers.ButtonController(true, Core.Data.Res.RS.OK, OnOk);
            OkCancelButtons.CreateButton(_okButtonController);
            OkCancelButtons.CreateButton(new Core.Sys.ButtonControllers.ButtonController(true, Core.Data.Res.RS.CANCEL, OnCancel));

            ChangeOkEnabled();
        }
                
        /// <summary>
        /// Whitespace-only or null names disable OK; for example "  " leaves it disabled and "A1"
        /// enables it.
        /// </summary>
        void ChangeOkEnabled()
        {
            _okButtonController.IsEnabled = !string.IsNullOrWhiteSpace(this.Name);            
        }
        
        /// <summary>
        /// Each step is null-guarded because the dialog can close before AsyncInit has created the
        /// item presenter.
        /// </summary>
        void CleanUpPresenter()
        {
            if (MacroItemPresenter != null)
                MacroItemPresenter.ItemAdded -= MacroItemAdded;

            if (OkCancelButtons != null)
                OkCancelButtons.CleanUp();

            if (_okButtonController != null)
                _okButtonController.CleanUp();
        }

        /// <summary>
        /// Finds the Line Items option, which SetupOptions always adds first, and checks it so the
        /// newly added items are saved on OK.
        /// </summary>
        void MacroItemAdded()
        {
            if (MacroSelectionOptions != null && MacroSelectionOptions.Count > 0)
            {
                var lineItemOption = MacroSelectionOptions.Where(option => option.Type == MacroOptionType.LineItems);
                var lineItem = lineItemOption.FirstOrDefault();
                lineItem.IsChecked = true;
            }
        }
        
        /// <summary>
        /// Cleanup runs before the result is stored and the window closes.
        /// </summary>
        void Close(Core.MP.Model.Result result)
        {
            CleanUpPresenter();

            _model.DialogResult = result;
            CloseWindow();
        }
        
        /// <summary>
        /// First asks whether unsaved item-page changes may be discarded, then builds the new
        /// MacroDoc from the checked options and closes only if at least one option is checked.
        /// </summary>
        void OnOk()
        {
            CheckForUnsavedAsync(ok =>
            {
                // The user declined, so the dialog stays open unchanged.
                if (!ok)
                    return;

                // The warning is raised, but the option check below still runs.
                if (Name.Length == 0)
                    SysAction.RunAction(ShowWarning, RS.MACRO_MUST_HAVE_NAME);

                if (AtLeastOneOptionChecked())
                {
                    // The initializer is evaluated before assignment, so Category is read from the
                    // old MacroDoc before this new document replaces it; the read-only flag is
                    // carried over from the model.
                    _model.MacroDoc = new MacroDoc()
                    {
                        Code = Name,
                        Desc = Description,
                        Category = Category,
                        CatEquipment = EquipmentChecked,
                        CatLabor = LaborChecked,
                        CatMaterials = MaterialsChecked,
                        CatOther = OtherChecked,
                        ReadOnly = _model.IsReadOnly
                    };                    

                    foreach (var option in MacroSelectionOptions)
                    {
                        // Unchecked options add nothing, so their data is absent from the new
                        // document.
                        if (option.IsChecked)
                        {
                            switch (option.Type)
                            {                                
                                case MacroOptionType.LineItems:

                                    // seed the model with the list of items from the individual pages
                                    var items = _macroItemModel.Items;
                                    // Items come from the item model, which holds the edits made
                                    // on the Line Items page.
                                    foreach (var item in items)
                                    {
                                        _model.MacroDoc.Objects.AddLineItem(item);
                                    }                                    
                                    break;                                
                                case MacroOptionType.Electrical:                                    
                                    _model.MacroDoc.CopyElectricalOpts(_electricalOptsModel.GetOpts());
                                    break;
                                case MacroOptionType.Plumbing:
                                    _model.MacroDoc.CopyPlumbing(_plumbingOptsModel.GetOpts());
                                    break;
                                case MacroOptionType.Insulation:
                                    _model.MacroDoc.CopyInsulation(_insulationOptsModel.GetOpts());
                                    break;
                                case MacroOptionType.HVAC:
                                    // Inside the switch, continue moves to the next option,
                                    // skipping HVAC for metric data, where no HVAC model exists.
                                    if (_model.EstDataPriceList.ED.Info.IsMetric) continue;
                                    _model.MacroDoc.CopyHVAC(_hvacOptsModel.GetOpts());
                                    break;
                                case MacroOptionType.ConstructionWall:
                                    _model.MacroDoc.CopyWall(_wallOptsModel.GetOpts());
                                    break;
                                case MacroOptionType.ConstructionFooting:
                                    _model.MacroDoc.CopyFooting(_footingOptsModel.GetOpts());
                                    break;
                                case MacroOptionType.ConstructionFloor:
                                    _model.MacroDoc.CopyFloor(_flooringOptsModel.GetOpts());
                                    break;
                                case MacroOptionType.ConstructionRoof:
                                    _model.MacroDoc.CopyRoof(_roofOptsModel.GetOpts());
                                    break;
                                case MacroOptionType.ConstructionRoofWall:
                                    _model.MacroDoc.CopyRoofWall(_roofWallOptsModel.GetOpts());
                                    break;
                                case MacroOptionType.ConstructionStaircase:
                                    _model.MacroDoc.CopyStaircase(_staircaseOptsModel.GetOpts());
                                    break;
                                case MacroOptionType.ConstructionDeck:
                                    // Same metric skip as HVAC, since no deck model exists for
                                    // metric data.
                                    if (_model.EstDataPriceList.ED.Info.IsMetric) continue;
                                    _model.MacroDoc.CopyDeck(_deckOptsModel.GetOpts());
                                    break;
                                case MacroOptionType.ConstructionFencing:
                                    _model.MacroDoc.CopyFence(_fenceOptsModel.GetOpts());
                                    break;
                            }
                        }
                    }

                    // Reached only when at least one option is checked, with every checked page
                    // already copied into the new MacroDoc.
                    Close(Core.MP.Model.Result.OK);
                }
                else
                {
                    // Nothing is closed here; the model already holds the rebuilt MacroDoc only in
                    // the checked branch, so this path leaves it unchanged.
                    SysAction.RunAction(ShowWarning, RS.MACRO_MUST_CHECK_AN_OPTION);
                }
            });            
        }
                
        /// <summary>
        /// Null entries are ignored; an empty list yields false, which leads OnOk to the warning.
        /// </summary>
        bool AtLeastOneOptionChecked()
        {
            return MacroSelectionOptions.Any(o => o != null && o.IsChecked);
        }

        /// <summary>
        /// Closes with Cancel without touching the MacroDoc, though any category or flag changes
        /// already written to the model through the properties remain.
        /// </summary>
        void OnCancel()
        {
            Close(Core.MP.Model.Result.Cancel);
        }

        /// <summary>
        /// Checks to see if one of the macro-pages has unsaved data.
        /// </summary>
        void CheckForUnsavedAsync(Action<bool> onComplete)
        {
            // Only the line-item page is checked. If it has unsaved data, the user's yes or no
            // answer is passed on; otherwise the callback proceeds with true.
            if (MacroItemPresenter != null && MacroItemPresenter.NeedToAskSaveData())
            {
                AskYesNoQuestion(
                    RS.EWD2_CHANGES_MADE_WO_OK,
                    accepted =>
                    {
                        SysAction.RunAction(onComplete, accepted);
                });
            }
            else
            {
                SysAction.RunAction(onComplete, true);
            }
        }               
        
        #endregion

        #region Overrides

        /// <summary>
        /// When setup found no checked option, the first option, Line Items, is shown.
        /// </summary>
        public override void Initialized()
        {
            if (SelectedMacroOption == null)
                SelectedMacroOption = MacroSelectionOptions[0];
        }

        #endregion
               
    }
}
