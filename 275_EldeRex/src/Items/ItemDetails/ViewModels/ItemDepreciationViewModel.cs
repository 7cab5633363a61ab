/*
 * Holds the depreciation settings of one item detail model and publishes three live-data views of
 * them: by age, by amount and by percent. UpdateItemModel must run first, because it stores the
 * model that every other method reads and writes, and it posts all three views. Each Update method
 * writes a changed value into that model and re-posts only the view it affects. A change of
 * depreciation type re-posts all three. For bulk-edit models, multi-value selections hide views or
 * flag fields.
 */
using System;
using Shared.Project.ItemEntry;
using EldeRex.AndroidShared.LiveData;
using EldeRex.Items.ItemDetails.ViewModels.Data;

namespace EldeRex.Items.ItemDetails.ViewModels
{
    public class ItemDepreciationViewModel
    {
		public ILiveData<IDepreciateByPercentData> DepreciateByPercent => _depreciateByPercent;

		public ILiveData<IDepreciateByAmountData> DepreciateByAmount => _depreciateByAmount;

		public ILiveData<IDepreciateByAgeData> DepreciateByAge => _depreciateByAge;

		private readonly MutableLiveData<IDepreciateByPercentData> _depreciateByPercent =
			new MutableLiveData<IDepreciateByPercentData>();

		private readonly MutableLiveData<IDepreciateByAgeData> _depreciateByAge =
			new MutableLiveData<IDepreciateByAgeData>();

		private readonly MutableLiveData<IDepreciateByAmountData> _depreciateByAmount =
			new MutableLiveData<IDepreciateByAmountData>();

		/// <summary>
		/// Set only by UpdateItemModel; each Update method dereferences it, so calling one first
		/// throws NullReferenceException.
		/// </summary>
		private AbstractItemDetailModel _itemModel;

		public void UpdateItemModel(AbstractItemDetailModel itemModel)
		{
			_itemModel = itemModel;
			PostDepreciateBy();
		}

		public void UpdateDepreciateByIndex(int position, bool hasOptionCountChanged)
		{
			// hasOptionCountChanged forces the write and a full re-post even when the same
			// position is chosen again.
			if (_itemModel.SelectedDepreciationTypeIndex != position || hasOptionCountChanged)
			{
				_itemModel.SelectedDepreciationTypeIndex = position;
				PostDepreciateBy();
			}
		}

		/// <summary>
		/// Condition index and recoverable flag are only written to the model; no view reads them,
		/// so nothing is posted.
		/// </summary>
		public void UpdateConditionByIndex(int position)
		{
			if (_itemModel.SelectedDepreciationConditionIndex != position)
			{
				_itemModel.SelectedDepreciationConditionIndex = position;
			}
		}

		public void UpdateRecoverable(bool recoverable)
		{
			if (_itemModel.Recoverable != recoverable)
			{
				_itemModel.Recoverable = recoverable;
			}
		}

		public void UpdateDepreciationAge(string age)
        {
            // Null or empty text counts as 0; other text goes through Convert.ToDecimal, which
            // throws FormatException on non-numeric input. Example: Age 2.0 and input "2" compare
            // equal, so nothing is written or posted.
            decimal newAge = !string.IsNullOrEmpty(age) ? Convert.ToDecimal(age) : 0;
            decimal oldAge = Convert.ToDecimal(_itemModel.Age);

            if (newAge != oldAge)
            {
                _itemModel.Age = Convert.ToDouble(newAge);
                PostDepreciateByAge();
            }
        }

		public void UpdateDepreciationAmount(double currencyAmount)
		{
            // Convert.ToDecimal of a double keeps at most 15 significant digits, so amounts
            // differing only beyond that compare equal and post nothing.
            decimal newAmount = Convert.ToDecimal(currencyAmount);
            decimal oldAmount = Convert.ToDecimal(_itemModel.DepreciationAmount);

            if (decimal.Compare(newAmount, oldAmount) != 0)
            {
                _itemModel.DepreciationAmount = currencyAmount;
                PostDepreciateByAmount();
			}
		}

		public void UpdateDepreciationPercent(double percentage)
		{
            decimal newPercentage = Convert.ToDecimal(percentage);
            decimal oldPercentage = Convert.ToDecimal(_itemModel.DepreciationAmount);

            if (decimal.Compare(oldPercentage, newPercentage) != 0)
            {
                _itemModel.DepreciationPercentageAmount = percentage;
                PostDepreciateByPercent();
            }
        }

		private void PostDepreciateBy()
		{
			PostDepreciateByAge();
			PostDepreciateByAmount();
			PostDepreciateByPercent();
		}

		private void PostDepreciateByAmount()
		{
			// Visible only when the depreciate-by field is not multi-valued and DepreciationType
			// matches this panel. For non-bulk models the cast yields null, so both checks fall
			// back to false.
			_depreciateByAmount.PostValue(new DepreciateByAmountData
			{
				IsVisible = !IsDepreciateByMultiValue() && _itemModel.DepreciationType == Jalterel.Core.Pricelist.DeprecType.Amount,
				Amount = _itemModel.DepreciationAmount,
				IsMultiValue = ((_itemModel as BulkEditItemDetailModel)?.IsMultiValueSelected(ItemDetailField.DepreciationAmount) ?? false)
			});
		}

		private void PostDepreciateByAge()
		{
			_depreciateByAge.PostValue(new DepreciateByAgeData
			{
				IsVisible = !IsDepreciateByMultiValue() && _itemModel.DepreciationType == Jalterel.Core.Pricelist.DeprecType.Age,
				Age = _itemModel.Age,
				IsMultiValue = ((_itemModel as BulkEditItemDetailModel)?.IsMultiValueSelected(ItemDetailField.DepreciationAge) ?? false)
			});
		}

		private void PostDepreciateByPercent()
		{
			_depreciateByPercent.PostValue(new DepreciateByPercentData
			{
				IsVisible = !IsDepreciateByMultiValue() && _itemModel.DepreciationType == Jalterel.Core.Pricelist.DeprecType.Percent,
				Percentage = _itemModel.DepreciationAmount,
				IsMultiValue = ((_itemModel as BulkEditItemDetailModel)?.IsMultiValueSelected(ItemDetailField.DepreciationPercentage) ?? false)
			});
		}

		private bool IsDepreciateByMultiValue()
		{
			return (_itemModel as BulkEditItemDetailModel)?.IsMultiValueSelected(ItemDetailField.DepreciateBy) ?? false;
		}
    }
}
