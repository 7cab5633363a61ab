/*
 * Connects an item detail model to the pricing UI. Each Update method writes a user choice into
 * the model, then republishes the affected LiveData snapshot, built fresh from the model. A null
 * choice writes nothing; for a BulkEditItemDetailModel it marks the field as multi-value instead.
 * UpdateItemModel must be called first, because every other method dereferences _itemModel. It
 * posts all three snapshots at once.
 */
using Shared.Project.ItemEntry;
using EldeRex.AndroidShared.LiveData;
using EldeRex.Items.ItemDetails.ViewModels.Data;

namespace EldeRex.Items.ItemDetails.ViewModels
{
    public class ItemPricingViewModel
    { 
        private AbstractItemDetailModel _itemModel;

        #region LiveData
        private MutableLiveData<ITaxData> _taxData = new MutableLiveData<ITaxData>();
        public ILiveData<ITaxData> TaxData => _taxData;

        private readonly MutableLiveData<IOverheadProfitData> _overheadProfitData = new MutableLiveData<IOverheadProfitData>();
        public ILiveData<IOverheadProfitData> OverheadProfitData => _overheadProfitData;

        private readonly MutableLiveData<ILaborMinimumsData> _laborMinsData = new MutableLiveData<ILaborMinimumsData>();
        public ILiveData<ILaborMinimumsData> LaborMinsData => _laborMinsData;
        #endregion

        public void UpdateItemModel(AbstractItemDetailModel itemModel)
        {
            _itemModel = itemModel;
            PostLaborMinimumsValue();
            PostTaxDataValue();
            PostOverheadAndProfitDataValue();
        }

        #region HandleEvent
        public void UpdateLaborMinIndex(int index)
        {
            // Reposts only when the index actually changes, so reselecting the same index posts
            // nothing.
            if(_itemModel.SelectedLaborMinimumIndex != index)
            {
                _itemModel.SelectedLaborMinimumIndex = index;
                PostLaborMinimumsValue();
            }
        }
        public void UpdateTaxJobType(int position)
        {
            // Written straight to the model; no snapshot is reposted.
            _itemModel.TaxJobType = position;
        }

        public void UpdateApplyOverheadAndProfit(bool? state)
        {
            if (state != null)
            {
                _itemModel.OPable = (bool)state;
            }
            else if (_itemModel is BulkEditItemDetailModel bemodel)
            {
                bemodel.SetFieldMultiValue(ItemDetailField.ApplyOP, true);
            }
            // Reposts even when a null state on a non-bulk model changed nothing.
            PostOverheadAndProfitDataValue();
        }

        public void UpdateTaxable(bool? state)
        {
            if (state != null)
            {
                _itemModel.Taxable = (bool)state;
            }
            else if (_itemModel is BulkEditItemDetailModel bemodel)
            {
                bemodel.SetFieldMultiValue(ItemDetailField.Taxable, true);
            }
            PostTaxDataValue();
        }

        public void UpdateCreditItem(bool? state)
        {
            if(state != null)
            {
                _itemModel.CreditItem = (bool)state;
            }else if (_itemModel is BulkEditItemDetailModel bemodel)
            {
                bemodel.SetFieldMultiValue(ItemDetailField.CreditItem, true);
            }
            // A credit item change republishes only the labor-minimums snapshot.
            PostLaborMinimumsValue();
        }

        public void UpdateContractorPrice(bool? isContractorPrice)
        {
            if (isContractorPrice != null)
            {
                // The contractor-price choice is stored inverted: true sets Homeowner to false.
                _itemModel.Homeowner = !(bool)isContractorPrice;
            }
            else if (_itemModel is BulkEditItemDetailModel bemodel)
            {
                bemodel.SetFieldMultiValue(ItemDetailField.ContractorPrice, true);
            }
            PostOverheadAndProfitDataValue();
        }
        #endregion

        private void PostLaborMinimumsValue()
        {
            // IsMultiValue is false for any model that is not a BulkEditItemDetailModel.
            _laborMinsData.PostValue(new LaborMinimumsData()
            {
                ShowLaborMinimums = _itemModel.ShowLaborMinimums,
                LaborMinimums = _itemModel.LaborMinimums,
                SelectedLaborMinimumIndex = _itemModel.SelectedLaborMinimumIndex,
                IsMultiValue = (_itemModel as BulkEditItemDetailModel)?.IsMultiValueSelected(ItemDetailField.LaborMinimum) ?? false
            });
        }

        private void PostTaxDataValue()
        {
            // Taxable carries a value only when the model is a BulkEditItemDetailModel whose
            // Taxable field is not multi-value selected. In every other case, including non-bulk
            // models, it is null.
            ITaxData newData = new TaxData()
            {
                Taxable = (_itemModel as BulkEditItemDetailModel)?.IsMultiValueSelected(ItemDetailField.Taxable) == false ? (bool?)_itemModel.Taxable : null,
                ContainsMultipleTaxJobTypes = _itemModel.ContainsMultipleTaxJobTypes
            };

            _taxData.PostValue(newData);
        }

        private void PostOverheadAndProfitDataValue()
        {
            // A multi-value contractor price disables the option and forces its value to false.
            // Example: Homeowner false and not multi-value gives enabled true, with the value
            // taken from OPable.
            var isMultiValue = (_itemModel as BulkEditItemDetailModel)?.IsMultiValueSelected(ItemDetailField.ContractorPrice) ?? false;
            var isContactorPrice = !_itemModel.Homeowner;

            IOverheadProfitData data = new OverheadProfitData()
            {
                ApplyOverheadAndProfitEnabled = isContactorPrice && !isMultiValue,
                ApplyOverheadAndProfit = !isMultiValue && _itemModel.OPable,
                IsMultiValueSelected = (_itemModel as BulkEditItemDetailModel)?.IsMultiValueSelected(ItemDetailField.ApplyOP) ?? false,
                HasMultiValue = (_itemModel as BulkEditItemDetailModel)?.IsFieldMultiValue(ItemDetailField.ApplyOP) ?? false
            };
            _overheadProfitData.PostValue(data);
        }
    }
}
