/*
 * Presents one restored-material row made of a material-type choice, quantity and percent
 * calculator boxes, and an add/remove link. The constructor hooks the model's enable and calc-box
 * change events, fills the five type strings and selects the first one. It also wraps the model's
 * calc boxes in sub-presenters, and OnClosing detaches the same model handlers. Calc-box changes
 * and link clicks are re-raised as plain EventHandler events with this presenter as sender, which
 * lets a list presenter tell rows apart. CreateChildItem makes a removable sibling row with its
 * percent preset to 100.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Core.Data;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.MP.Proj.Model;

namespace Ixrerio.MP.Proj.Presenter
{
    /// <summary>
    /// RestoredMaterialPicklistItemPresenter
    /// </summary>
    public class RestoredMaterialPicklistItemPresenter : PresenterDialog<RestoredMaterialPicklistItemModel>
    {

        #region CONSTRUCTORS DESTRUCTOR EVENTS


        public RestoredMaterialPicklistItemPresenter([NotNull]RestoredMaterialPicklistItemModel model) : base(model)
        {
            _model.SetEnabled += ChangeEnabled;

            // A fresh row starts as an add link; CreateChildItem overrides this with the remove
            // text for child rows.
            LinkAddRemoveText = RS.SYSINFO_ADD;
            LinkLabelEnabled = true;

            _model.QuantityCalcBoxValueChanged += OnQuantityChanged;
            _model.PercentCalcBoxValueChanged += OnPercentRestoredValueChanged;

            // The type list must be filled before TypeSelectedIndex is set, because
            // TypeSelectedText reads that list by index.
            InitSubPresenters();
            SetupRestoredMaterialType();

            TypeSelectedIndex = 0;

            AddRemoveCommand = new RelayCommand(OnAddRemoveClicked);
        }


        /// <summary>
        /// Detaches exactly the three model handlers added in the constructor so the model no
        /// longer calls into a closed presenter; any handler added there later needs a matching
        /// removal here.
        /// </summary>
        public override bool OnClosing()
        {
            _model.SetEnabled -= ChangeEnabled;

            _model.QuantityCalcBoxValueChanged -= OnQuantityChanged;
            _model.PercentCalcBoxValueChanged -= OnPercentRestoredValueChanged;

            return base.OnClosing();
        }

        private void InitSubPresenters()
        {
            QuantityPresenter = new CalcBoxPresenter(_model.QuantityCalcBox);
            QuantityPresenter.TextAlign = CoreHorizontalAlignment.Right;
            QuantityPresenter.Focus(true);

            PercentPresenter = new CalcBoxPresenter(_model.PercentCalcBox);
            PercentPresenter.Focus(true);
        }

        /// <summary>
        /// Connect to view events
        /// </summary>
        public override void Initialized()
        {
            TestEvents();
        }

        private void TestEvents()
        {
            
        }

        #endregion
        
        #region PROPERTIES

        public ICommand AddRemoveCommand { get; set; }

        public string LinkAddRemoveText
        {
            get { return _linkAddRemoveText; }
            set
            {
                _linkAddRemoveText = value;
                OnChange("LinkAddRemoveText");
            }
        }
        private string _linkAddRemoveText;

        public Boolean LinkLabelEnabled
        {
            get { return _linkLabelEnabled; }
            set
            {
                _linkLabelEnabled = value;
                OnChange("LinkLabelEnabled");
            }
        }
        private bool _linkLabelEnabled;

        public CalcBoxPresenter QuantityPresenter { get; private set; }
        public CalcBoxPresenter PercentPresenter { get; private set; }
        
        public ObservableCollection<String> RestoredMaterialTypes
        {
            get { return _restoredMaterialTypes; }
            set
            {
                _restoredMaterialTypes = value;
                OnChange("RestoredMaterialTypes");
            }
        }
        private ObservableCollection<String> _restoredMaterialTypes;

        public bool EnableRestoredMaterialType
        {
            get { return _enableRestoredMaterialType; }
            set
            {
                _enableRestoredMaterialType = value;
                OnChange("EnableRestoredMaterialType");
            }
        }

        private bool _enableRestoredMaterialType;

        public int TypeSelectedIndex
        {
            get { return _typeSelectedIndex; }
            set
            {
                _typeSelectedIndex = value;
                OnChange("TypeSelectedIndex");
            }
        }
        private int _typeSelectedIndex;

        public String TypeSelectedText
        {
            // Reads the list at the current index, so the index must stay between 0 and
            // ComboBoxItemsCount minus one.
            get { return RestoredMaterialTypes[TypeSelectedIndex]; }
            set
            {
                // Text not in the list leaves the selection unchanged; a string listed twice would
                // select its first occurrence.
                int index = RestoredMaterialTypes.IndexOf(value);
                if (index >= 0)
                    TypeSelectedIndex = index;
            }
        }

        /// <summary>
        /// Goes straight to the model's calc box with no OnChange here, and the percent value below
        /// works the same way.
        /// </summary>
        public Double QuantityDoubleVal
        {
            get { return _model.QuantityCalcBox.DoubleVal; }
            set { _model.QuantityCalcBox.DoubleVal = value; }
        }
        public Double PercentRestoredValue
        {
            get { return _model.PercentCalcBox.DoubleVal; }
            set { _model.PercentCalcBox.DoubleVal = value; }
        }


        /// <summary>
        /// Five after SetupRestoredMaterialType; the list presenter uses this count to cap rows and
        /// to bound its search for a free type.
        /// </summary>
        public Int32 ComboBoxItemsCount
        {
            get { return RestoredMaterialTypes.Count; }
        }

        public Boolean PercentEnabled
        {
            get { return _percentEnabled; }
            set
            {
                _percentEnabled = value;
                OnChange("PercentEnabled");
            }
        }
        private Boolean _percentEnabled;
        #endregion


        #region METHODS

        private void SetupRestoredMaterialType()
        {
            // A new collection replaces any earlier one, and the order of these adds fixes each
            // type's index, so the first one added is index 0, the default selection.
            RestoredMaterialTypes = new ObservableCollection<String>();
            RestoredMaterialTypes.Clear();
            RestoredMaterialTypes.Add(RS.RESTORED_MATERIAL_CARPET);
            RestoredMaterialTypes.Add(RS.RESTORED_MATERIAL_CERAMIC_TILE);
            RestoredMaterialTypes.Add(RS.RESTORED_MATERIAL_CONCRETE);
            RestoredMaterialTypes.Add(RS.RESTORED_MATERIAL_VINYL);
            RestoredMaterialTypes.Add(RS.RESTORED_MATERIAL_WOOD);
            OnChange("RestoredMaterialTypes");
        }

        /// <summary>
        /// The passed value is ignored; the presenter only calls OnChange for IsEnabled.
        /// </summary>
        private void ChangeEnabled(Boolean val)
        {
            OnChange("IsEnabled");
        }

        #endregion

        #region method and event pass throughs

        public RestoredMaterialPicklistItemPresenter CreateChildItem()
        {
            // The nested initializer PercentPresenter = { DoubleVal = 100 } sets the value on the
            // PercentPresenter that the new row's constructor already created rather than
            // assigning a new one, so each child starts at 100 percent. The new model is built
            // with 0, and nothing else is copied from this row.
            return new RestoredMaterialPicklistItemPresenter(new RestoredMaterialPicklistItemModel(0))
                       {
                           LinkAddRemoveText = RS.PPL_REMOVE,
                           PercentPresenter = {DoubleVal = 100}
                       };
        }

        public delegate void PercentRestoredValueChangedDelegate();

        public delegate void QuantityChangedDelegate();

        public event EventHandler AddRemoveClicked;

        public void OnAddRemoveClicked()
        {
            // Copying the delegate first means the null check and the call see the same handler
            // list even if a subscriber detaches in between.
            var eh = AddRemoveClicked;
            if (eh != null) eh(this, EventArgs.Empty);
        }

        public event EventHandler QuantityChanged;

        public void OnQuantityChanged()
        {
            var eh = QuantityChanged;
            if (eh != null) eh(this, EventArgs.Empty);
        }

        public event EventHandler PercentRestoredValueChanged;

        private void OnPercentRestoredValueChanged()
        {
            EventHandler eh = PercentRestoredValueChanged;
            if (eh != null) eh(this, EventArgs.Empty);
        }
        #endregion
    }
}
