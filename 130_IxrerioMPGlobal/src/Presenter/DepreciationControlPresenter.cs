/*
 * Binds a depreciation options control to its model. There are five kinds: material, non-material,
 * removal, OP and sales tax, each with a checked and an enabled flag, plus max and min
 * percentages. Almost every property and click handler forwards straight to the model. Change
 * notices reach the view only through the model's `PropertyChanged`, which the constructor relays.
 * Two availability checks made once at construction decide whether max depreciation can be edited
 * and whether min depreciation is shown.
 */
using System.Windows;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.MP.Global.Model;

namespace Ixrerio.MP.Global.Presenter
{
    public class DepreciationControlPresenter : Presenter<DepreciationControlModel>
    {
        #region Properties

        /// <summary>
        /// The checked flags are read from and written to the model without raising a notice here;
        /// the model's own `PropertyChanged` is what updates the view.
        /// </summary>
        public bool DepreciateMaterialChecked
        {
            get 
            {
                return _model.DepreciateMaterialChecked;
            }
            set
            {
                _model.DepreciateMaterialChecked = value;
            }
        }

        public bool DepreciateNonMaterialChecked
        {
            get
            {
                return _model.DepreciateNonMaterialChecked;
            }
            set
            {
                _model.DepreciateNonMaterialChecked = value;
            }
        }

        public bool DepreciateRemovalChecked
        {
            get
            {
                return _model.DepreciateRemovalChecked;
            }
            set
            {
                _model.DepreciateRemovalChecked = value;
            }
        }

        public bool DepreciateOPChecked
        {
            get
            {
                return _model.DepreciateOPChecked; 
            }
            set
            {
                _model.DepreciateOPChecked = value;
            }
        }

        public bool DepreciateSalesTaxChecked
        {
            get
            {
                return _model.DepreciateSalesTaxChecked;
            }
            set
            {
                _model.DepreciateSalesTaxChecked = value;
            }
        }

        /// <summary>
        /// The enabled flags decide whether each checkbox can be changed; they are stored only on
        /// the model.
        /// </summary>
        public bool DepreciateMaterialEnabled
        {
            get
            {
                return _model.DepreciateMaterialEnabled;
            }
            set
            {
                _model.DepreciateMaterialEnabled = value;
            }
        }

        public bool DepreciateNonMaterialEnabled
        {
            get
            {
                return _model.DepreciateNonMaterialEnabled;
            }
            set
            {
                _model.DepreciateNonMaterialEnabled = value;
            }
        }

        public bool DepreciateRemovalEnabled
        {
            get
            {
                return _model.DepreciateRemovalEnabled;
            }
            set
            {
                _model.DepreciateRemovalEnabled = value;
            }
        }

        public bool DepreciateOPEnabled
        {
            get
            {
                return _model.DepreciateOPEnabled;
            }
            set
            {
                _model.DepreciateOPEnabled = value;
            }
        }

        public bool DepreciateSalesTaxEnabled
        {
            get
            {
                return _model.DepreciateSalesTaxEnabled;
            }
            set
            {
                _model.DepreciateSalesTaxEnabled = value;
            }
        }

        /// <summary>
        /// Read-only; whether the OP option is shown is decided by the model.
        /// </summary>
        public bool DepreciateOPVisible
        {
            get
            {
                return _model.DepreciateOPVisible;
            }
        }

        /// <summary>
        /// Upper bound read from the model for the max depreciation value; this presenter does not
        /// enforce it.
        /// </summary>
        public double MaxDepreciationLimit
        {
            get
            {
                return _model.MaxDepreciationLimit;
            }
        }

        public double MaxDepreciation
        {
            get
            {
                return _model.MaxDepreciation;
            }
            set
            {
                _model.MaxDepreciation = value;
            }
        }

        /// <summary>
        /// When min depreciation is hidden, reads return 0 and writes are dropped, so the model's
        /// value stays unchanged.
        /// </summary>
        public double MinDepreciation
        {
            get
            {
                if (ShowMinDepreciation)
                {
                    return _model.MinDepreciation;
                }
                return 0;
            }

            set
            {
                if
                    (ShowMinDepreciation)
                {
                    _model.MinDepreciation = value;
                }
            }
        }

        /// <summary>
        /// Set once in the constructor from the `NonVariableLabourCostFactor` availability and not
        /// recomputed later.
        /// </summary>
        public bool ShowMinDepreciation { get; private set; }

        /// <summary>
        /// Set false in the constructor when `FixLabourCostFactor` is available; the presenter
        /// never recomputes it.
        /// </summary>
        public bool MaxDepreciationEnabled { get; set; }
        
        /// <summary>
        /// Label texts for the five checkboxes, read from resources.
        /// </summary>
        public string DeprMatText
        {
            get { return Ixrerio.Data.Res.RS.DEPRECIATION_MATERIAL; }
        }

        public string DeprNonMatText
        {
            get { return Ixrerio.Data.Res.RS.DEPRECIATION_NON_MATERIAL; }
        }

        public string DeprRemovalText
        {
            get { return Ixrerio.Data.Res.RS.DEPRECIATION_REMOVAL; }
        }

        public string DeprOPText
        {
            get { return Ixrerio.Data.Res.RS.DEPRECIATION_OP;}
        }
        
        public string DeprSalesText
        {
            get { return Ixrerio.Data.Res.RS.DEPRECIATION_SALES_TAX;}
        }


        
        #endregion


        #region Methods

        public DepreciationControlPresenter(DepreciationControlModel model)
            : base(model)
        {
            // Relays every model property change, so bindings refresh even though the setters here
            // raise no notice.
            _model.PropertyChanged += OnChange;
            MaxDepreciationEnabled = !_model.IsAvailable(Core.Interface.ITables.AvailableEnum.FixLabourCostFactor); 
            ShowMinDepreciation = _model.IsAvailable(Core.Interface.ITables.AvailableEnum.NonVariableLabourCostFactor); 
        }

        public override void Initialized()
        {
        }

        /// <summary>
        /// The click handlers pass the sender and event args straight to the model, which owns any
        /// rule linking the options together.
        /// </summary>
        public void DepMaterialClicked(object sender, RoutedEventArgs e)
        {
            _model.DepMaterialClicked(sender, e);
        }

        public void DepNonMaterialClicked(object sender, RoutedEventArgs e)
        {
            _model.DepNonMaterialClicked(sender, e);

        }

        public void DepRemovalClicked(object sender, RoutedEventArgs e)
        {
            _model.DepRemovalClicked(sender, e);
          
        }

        public void DepOPClicked(object sender, RoutedEventArgs e)
        {
            _model.DepOPClicked(sender, e);          
        }

        public void DepSalesTaxClicked(object sender, RoutedEventArgs e)
        {
            _model.DepSalesTaxClicked(sender, e);
        }

        #endregion


    }
}
