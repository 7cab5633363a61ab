namespace Shared.Project.ItemEntry {
	using System.Collections.Generic;
	using System.Linq;
	using Jalterel.Core.Pricelist;
	using Ixrerio.Busi.Transfer;
	using Jalterel.Core.Project.Busi.Transfer;

	internal class BulkEditTemporaryItem {
		private IEnumerable<TransferItemDoc> _transferItems;

		private HashSet<ItemDetailField> _setOfMultiValueFields;

		private HashSet<ItemDetailField> _setOfEditedFields;

		private string _activityCode;

		private TransferMinimumDoc _minimum;

		private int _knownCoverageId;

		private int _knownSubLimitCoverageId;

		private int _taxJobType;

		private bool _opable;

		private bool _taxable;

		private bool _homeowner;

		private bool _creditItem;

		private DeprecType _deprecType;

		private double _depreciationAmount;

		private double _age;

		private DeprecCondition _depreciationCondition;

		private bool _recoverable;




		internal string ActivityCode {
			get {
				return _activityCode;
			}
			set {
				_activityCode = value;
				_setOfEditedFields.Add(ItemDetailField.Act);
			}
		}
		internal TransferMinimumDoc LaborMinimum {
			get {
				return _minimum;
			}
			set {
				_minimum = value;
				_setOfEditedFields.Add(ItemDetailField.LaborMinimum);
			}
		}
		internal int KnownCoverageID {
			get {
				return _knownCoverageId;
			}
			set {
				_knownCoverageId = value;
				_setOfEditedFields.Add(ItemDetailField.Coverage);
			}
		}
		internal int KnownSubLimitCoverageID {
			get {
				return _knownSubLimitCoverageId;
			}
			set {
				_knownSubLimitCoverageId = value;
				_setOfEditedFields.Add(ItemDetailField.SubLimitCoverage);
			}
		}
		internal bool OPable {
			get {
				return _opable;
			}
			set {
				_opable = value;
				_setOfEditedFields.Add(ItemDetailField.ApplyOP);
			}
		}
		internal bool Taxable {
			get {
				return _taxable;
			}
			set {
				_taxable = value;
				_setOfEditedFields.Add(ItemDetailField.Taxable);
			}
		}
		internal int TaxJobType {
			get {
				return _taxJobType;
			}
			set {
				_taxJobType = value;
				_setOfEditedFields.Add(ItemDetailField.TaxJobType);
			}
		}
		internal bool Homeowner {
			get {
				return _homeowner;
			}
			set {
				_homeowner = value;
				_setOfEditedFields.Add(ItemDetailField.ContractorPrice);
			}
		}
		internal bool CreditItem {
			get {
				return _creditItem;
			}
			set {
				_creditItem = value;
				_setOfEditedFields.Add(ItemDetailField.CreditItem);
			}
		}
		internal DeprecType DepreciationType {
			get {
				return _deprecType;
			}
			set {
				_deprecType = value;
				_setOfEditedFields.Add(ItemDetailField.DepreciateBy);
			}
		}
		internal double DepreciationAmount {
			get {
				return _depreciationAmount;
			}
			set {
				_depreciationAmount = value;
				_setOfEditedFields.Add(ItemDetailField.DepreciationAmount);
				_setOfEditedFields.Add(ItemDetailField.DepreciationPercentage);
			}
		}
		internal double Age {
			get {
				return _age;
			}
			set {
				_age = value;
				_setOfEditedFields.Add(ItemDetailField.DepreciationAge);
			}
		}
		internal DeprecCondition DepreciationCondition {
			get {
				return _depreciationCondition;
			}
			set {
				_depreciationCondition = value;
				_setOfEditedFields.Add(ItemDetailField.Condition);
			}
		}
		internal bool Recoverable {
			get {
				return _recoverable;
			}
			set {
				_recoverable = value;
				_setOfEditedFields.Add(ItemDetailField.Depreciation);
			}
		}

		internal bool HasAnyFieldBeenEdited => _setOfEditedFields.Count > 0;




		internal BulkEditTemporaryItem(
				IEnumerable<TransferItemDoc> transferItems) {
			_transferItems = transferItems;
			_setOfMultiValueFields = new HashSet<ItemDetailField>();
			_setOfEditedFields = new HashSet<ItemDetailField>();
			InitializeSharedFields();
		}




		internal bool HasFieldBeenEdited(ItemDetailField field) {
			return _setOfEditedFields.Contains(field);
		}

		internal bool IsFieldMultiValue(ItemDetailField field) {
			return _setOfMultiValueFields.Contains(field);
		}

		internal void SetFieldMultiValue(ItemDetailField field, bool isMultiValue) {
			if (isMultiValue) {
				_setOfMultiValueFields.Add(field);
				_setOfEditedFields.Remove(field);
			} else {
				_setOfMultiValueFields.Remove(field);
			}
		}




		private void InitializeSharedFields() {
			TransferItemDoc firstTransferItem = _transferItems.FirstOrDefault();
			// With no items, nothing is marked multi-value and every field keeps its type default
			// (null code and minimum, zero, false), so none of these defaults should be read as a
			// shared value.
			if (firstTransferItem == null) {
				return;
			}

			// Each tracker stays null until the first item has been seen, and that is what keeps
			// the first item from being compared against anything. For example, activity codes A,
			// A, B set Act as multi-value on the third item.
			string currentActivityCode = null;
			string currentLaborMinimumCode = null;
			int? currentKnownCoverageId = null;
			int? currentKnownSubLimitCoverage = null;
			bool? currentOPable = null;
			bool? currentTaxable = null;
			int? currentTaxJobType = null;
			bool? currentHomeowner = null;
			bool? currentCreditItem = null;
			bool? currentRecoverable = null;
			double? currentDepreciationAmount = null;
			double? currentAge = null;
			DeprecType? currentDeprecType = null;
			DeprecCondition? currentDeprecCondition = null;

			foreach (TransferItemDoc transferItem in _transferItems) {
				this.CheckActivityIsMultiValue(transferItem, ref currentActivityCode);
				this.CheckLaborMinimumIsMultiValue(transferItem, ref currentLaborMinimumCode);
				this.CheckCoverageIsMultiValue(transferItem, ref currentKnownCoverageId);
				this.CheckSubLimitCoverageIsMultiValue(transferItem, ref currentKnownSubLimitCoverage);
				this.CheckOPableIsMultiValue(transferItem, ref currentOPable);
				this.CheckTaxableIsMultiValue(transferItem, ref currentTaxable);
				this.CheckTaxJobTypeIsMultiValue(transferItem, ref currentTaxJobType);
				this.CheckHomeownerIsMultiValue(transferItem, ref currentHomeowner);
				this.CheckCreditItemIsMultiValue(transferItem, ref currentCreditItem);
				this.CheckRecoverableIsMultiValue(transferItem, ref currentRecoverable);
				this.CheckDepreciationAmountIsMultiValue(transferItem, ref currentDepreciationAmount);
				this.CheckDepreciationAgeIsMultiValue(transferItem, ref currentAge);
				this.CheckDepreciationTypeIsMultiValue(transferItem, ref currentDeprecType);
				this.CheckDepreciationConditionIsMultiValue(transferItem, ref currentDeprecCondition);
			}

			AggregateActivity(currentActivityCode);
			// The labor minimum is compared by the code that GetMinimumCode gives back, but the
			// stored value is the first item's whole minimum object. Items whose minimums share a
			// code therefore count as one value.
			AggregateLaborMinimum(firstTransferItem);
			AggregateCoverage(currentKnownCoverageId);
			AggregateSubLimitCoverage(currentKnownSubLimitCoverage);
			AggregateOPable(currentOPable);
			AggregateTaxable(currentTaxable);
			AggregateTaxJobType(currentTaxJobType);
			AggregateHomeowner(currentHomeowner);
			AggregateCreditItem(currentCreditItem);
			AggregateRecoverable(currentRecoverable);
			AggregateDepreciationAmount(currentDepreciationAmount);
			AggregateDepreciationAgeIsMultiValue(currentAge);
			AggregateDepreciationType(currentDeprecType);
			AggregateDepreciationCondition(currentDeprecCondition);
		}




		#region Field Checkers and Aggregators

		/// <summary>
		/// Checks whether or not the activity across the given items is different. If 
		/// it is, the current item is added to the set of multi-value fields. Otherwise, 
		/// the current activity code is updated to the item's activity code.
		/// </summary>
		/// <param name="transferItem">The current item being analyzed</param>
		/// <param name="currentActivityCode">The current/temporary tracking activity code</param>
		private void CheckActivityIsMultiValue(TransferItemDoc transferItem, ref string currentActivityCode) {
			if (currentActivityCode != null && currentActivityCode != transferItem.Act) {
				_setOfMultiValueFields.Add(ItemDetailField.Act);
			}
			currentActivityCode = transferItem.Act;
		}

		/// <summary>
		/// Checks if the given activity code is multi-value. If it isn't, the local activity
		/// code will be set to the given one. Otherwise, it will stay what it was previously.
		/// </summary>
		/// <param name="activityCode">The aggregated activity code being analyzed</param>
		private void AggregateActivity(string activityCode) {
			if (!_setOfMultiValueFields.Contains(ItemDetailField.Act)) {
				_activityCode = activityCode;
			}
		}


		/// <summary>
		/// This method will check to ensure that we are not supposed to display that there is multiple minimum codes across items.
		/// If there are multiple minimum codes being set across the selected items, the temporary item will not be able to hold a 
		/// specific minimum code to display. Instead, it'll just display what it was previously.
		/// </summary>
		private void CheckLaborMinimumIsMultiValue(TransferItemDoc transferItem, ref string currentMinimumCode) {
			if (currentMinimumCode != null && currentMinimumCode != AbstractItemDetailModel.GetMinimumCode(transferItem.Minimum)) {
				_setOfMultiValueFields.Add(ItemDetailField.LaborMinimum);
			}
			currentMinimumCode = AbstractItemDetailModel.GetMinimumCode(transferItem.Minimum);
		}

		/// <summary>
		/// Checks if the given labor minimum is multi value. If it isn't, the local labor minimum
		/// will be set to the given one. Otherwise, it will stay what it was previously.
		/// </summary>
		private void AggregateLaborMinimum(TransferItemDoc firstTransferItem) {
			if (!_setOfMultiValueFields.Contains(ItemDetailField.LaborMinimum)) {
				_minimum = firstTransferItem.Minimum;
			}
		}

		/// <summary>
		/// Checks whether or not the known coverage id across the given items is different. If 
		/// it is, the current item is added to the set of multi-value fields. Otherwise, 
		/// the current known coverage id is updated to the item's known coverage id.
		/// </summary>
		/// <param name="transferItem">The current item being analyzed</param>
		/// <param name="currentKnownCoverageId">The current/temporary tracking known coverage id</param>
		private void CheckCoverageIsMultiValue(TransferItemDoc transferItem, ref int? currentKnownCoverageId) {			
			if (currentKnownCoverageId.HasValue && (currentKnownCoverageId.Value != transferItem.KnownCoverageID)) {
				_setOfMultiValueFields.Add(ItemDetailField.Coverage);
			}
			currentKnownCoverageId = transferItem.KnownCoverageID;
		}

		/// <summary>
		/// Checks if the given known coverage id is multi-value. If it isn't, the local known coverage
		/// id will be set to the given one. Otherwise, it will stay what it was previously.
		/// </summary>
		/// <param name="knownCoverageId">The aggregated known coverage id being analyzed</param>
		private void AggregateCoverage(int? knownCoverageId) {
			if (knownCoverageId.HasValue && !_setOfMultiValueFields.Contains(ItemDetailField.Coverage)) {
				_knownCoverageId = (int)knownCoverageId;
			}
		}


		/// <summary>
		/// Checks whether or not the known sub limit coverage id across the given items is different. If 
		/// it is, the current item is added to the set of multi-value fields. Otherwise, 
		/// the current known sub limit coverage id is updated to the item's known sub limit coverage id.
		/// </summary>
		/// <param name="transferItem">The current item being analyzed</param>
		/// <param name="currentKnownSubLimitCoverageId">The current/temporary tracking known sub limit coverage id</param>
		private void CheckSubLimitCoverageIsMultiValue(TransferItemDoc transferItem, ref int? currentKnownSubLimitCoverageId) {
			if (!_setOfMultiValueFields.Contains(ItemDetailField.Coverage) &&
				(currentKnownSubLimitCoverageId.HasValue && (currentKnownSubLimitCoverageId.Value != transferItem.KnownSubLimitCoverageID))) {

				_setOfMultiValueFields.Add(ItemDetailField.SubLimitCoverage);
			}
			currentKnownSubLimitCoverageId = transferItem.KnownSubLimitCoverageID;
		}

		/// <summary>
		/// Checks if the given known sub limit coverage id is multi-value. If it isn't, the local known 
		/// sub limit coverage id will be set to the given one. Otherwise, it will stay what it was previously.
		/// </summary>
		/// <param name="knownSubLimitCoverageId">The aggregated known sub limit coverage id being analyzed</param>
		private void AggregateSubLimitCoverage(int? knownSubLimitCoverageId) {
			if (knownSubLimitCoverageId.HasValue && !_setOfMultiValueFields.Contains(ItemDetailField.SubLimitCoverage)) {
				_knownSubLimitCoverageId = (int)knownSubLimitCoverageId;
			}
		}


		/// <summary>
		/// Checks whether or not "OPable" property across the given items is different. If 
		/// it is, the current item is added to the set of multi-value fields. Otherwise, 
		/// the current "OPable" is updated to the item's "OPable".
		/// </summary>
		/// <param name="transferItem">The current item being analyzed</param>
		/// <param name="currentOPable">The current/temporary tracking "OPable"</param>
		private void CheckOPableIsMultiValue(TransferItemDoc transferItem, ref bool? currentOPable) {
			if (currentOPable.HasValue && (currentOPable.Value != transferItem.IsOPable())) {
				_setOfMultiValueFields.Add(ItemDetailField.ApplyOP);
			}
			currentOPable = transferItem.IsOPable();
		}

		/// <summary>
		/// Checks if the given "OPable" is multi-value. If it isn't, the local "OPable"
		/// will be set to the given one. Otherwise, it will stay what it was previously.
		/// </summary>
		/// <param name="opable">The aggregated "OPable" being analyzed</param>
		private void AggregateOPable(bool? opable) {
			if (opable.HasValue && !_setOfMultiValueFields.Contains(ItemDetailField.ApplyOP)) {
				_opable = (bool)opable;
			}
		}


		/// <summary>
		/// Checks whether or not the taxable value across the given items is different. If 
		/// it is, the current item is added to the set of multi-value fields. Otherwise, 
		/// the current taxable value is updated to the item's taxable value.
		/// </summary>
		/// <param name="transferItem">The current item being analyzed</param>
		/// <param name="currentTaxable">The current/temporary tracking taxable value</param>
		private void CheckTaxableIsMultiValue(TransferItemDoc transferItem, ref bool? currentTaxable) {
			if (currentTaxable.HasValue && (currentTaxable.Value != transferItem.Taxable)) {
				_setOfMultiValueFields.Add(ItemDetailField.Taxable);
			}
			currentTaxable = transferItem.Taxable;
		}

		/// <summary>
		/// This method checks to ensure that the tax job type is the same across all items. 
		/// If it isn't the same, the item is added to the list of multi-value.
		/// </summary>
		/// <param name="transferItem">The current item being analyzed</param>
		/// <param name="currentTaxJobType">The tax job type across all items</param>
		private void CheckTaxJobTypeIsMultiValue(TransferItemDoc transferItem, ref int? currentTaxJobType) {
			if (currentTaxJobType.HasValue && (currentTaxJobType.Value != transferItem.TaxJobType)) {
				_setOfMultiValueFields.Add(ItemDetailField.TaxJobType);
			}
			currentTaxJobType = transferItem.TaxJobType;
		}

		/// <summary>
		/// Checks if the given "taxable" value is multi-value. If it isn't, the local "taxable" value
		/// will be set to the given one. Otherwise, it will stay what it was previously.
		/// </summary>
		/// <param name="taxable">The aggregated "taxable" value being analyzed</param>
		private void AggregateTaxable(bool? taxable) {
			if (taxable.HasValue && !_setOfMultiValueFields.Contains(ItemDetailField.Taxable)) {
				_taxable = (bool)taxable;
			}
		}

		/// <summary>
		/// Checks if the tax job type is multi-value. If it is, it
		/// isn't changed. However, if it isn't, it will be set to what it was initially.
		/// </summary>
		/// <param name="taxJobType">The aggregated tax job type</param>
		private void AggregateTaxJobType(int? taxJobType) {
			if (taxJobType.HasValue && !_setOfMultiValueFields.Contains(ItemDetailField.TaxJobType)) {
				_taxJobType = (int)taxJobType;
			}
		}


		/// <summary>
		/// Checks whether or not the "Contractor Price" (homeowner) value across the given items is different. If 
		/// it is, the current item is added to the set of multi-value fields. Otherwise, 
		/// the current homeowner value is updated to the item's homeowner value.
		/// </summary>
		/// <param name="transferItem">The current item being analyzed</param>
		/// <param name="currentHomeowner">The current/tempoarary tracking homeowner value</param>
		private void CheckHomeownerIsMultiValue(TransferItemDoc transferItem, ref bool? currentHomeowner) {
			if (currentHomeowner.HasValue && (currentHomeowner.Value != transferItem.Homeowner)) {
				_setOfMultiValueFields.Add(ItemDetailField.ContractorPrice);
			}
			currentHomeowner = transferItem.Homeowner;
		}

		/// <summary>
		/// Checks if the given "homeowner" value is multi-value. If it isn't, the local "homeowner" value
		/// will be set to the given one. Otherwise, it will stay what it was previously.
		/// </summary>
		/// <param name="homeowner">The aggregated "homeowner" value being analyzed</param>
		private void AggregateHomeowner(bool? homeowner) {
			if (homeowner.HasValue && !_setOfMultiValueFields.Contains(ItemDetailField.ContractorPrice)) {
				_homeowner = (bool)homeowner;
			}
		}


		/// <summary>
		/// Checks whether or not the credit item value across the given items is different. If 
		/// it is, the current item is added to the set of multi-value fields. Otherwise, 
		/// the current credit-item value is updated to the item's credit-item value.
		/// </summary>
		/// <param name="transferItem">The current item being analyzed</param>
		/// <param name="currentCreditItem">The current credit-item value</param>
		private void CheckCreditItemIsMultiValue(TransferItemDoc transferItem, ref bool? currentCreditItem) {
			if (currentCreditItem.HasValue && (currentCreditItem.Value != transferItem.CreditItem)) {
				_setOfMultiValueFields.Add(ItemDetailField.CreditItem);
			}
			currentCreditItem = transferItem.CreditItem;
		}

		/// <summary>
		/// Checks if the given "credit item" value is multi-value. If it isn't, the local "credit item" value
		/// will be set to the given one. Otherwise, it will stay what it was previously.
		/// </summary>
		/// <param name="creditItem">The aggregated "credit item" value being analyzed</param>
		private void AggregateCreditItem(bool? creditItem) {
			if (creditItem.HasValue && !_setOfMultiValueFields.Contains(ItemDetailField.CreditItem)) {
				_creditItem = (bool)creditItem;
			}
		}


		/// <summary>
		/// This method will check to ensure that there is only one deprecation type across the given items.
		/// If there are multiple deprecation types, we will not know which one to default to.
		/// </summary>
		private void CheckDepreciationTypeIsMultiValue(TransferItemDoc transferItem, ref DeprecType? currentDeprecType) {
			if (currentDeprecType.HasValue && (currentDeprecType != ((ITransferItemDoc)transferItem).DeprecType)) {
				_setOfMultiValueFields.Add(ItemDetailField.DepreciateBy);
			}
			currentDeprecType = ((ITransferItemDoc)transferItem).DeprecType;
		}

		/// <summary>
		/// Checks if the given "deprecation type" value is multi-value. If it isn't, the local "deprecation type" value
		/// will be set to the given one. Otherwise, it will stay what it was previously.
		/// </summary>
		/// <param name="deprecType">The aggregated "deprecation type" value being analyzed</param>
		private void AggregateDepreciationType(DeprecType? deprecType) {
			if (deprecType.HasValue && !_setOfMultiValueFields.Contains(ItemDetailField.DepreciateBy)) {
				_deprecType = (DeprecType)deprecType;
			}
		}


		/// <summary>
		/// Checks whether or not the recoverable value across the given items is different. If 
		/// it is, the current item is added to the set of multi-value fields. Otherwise, 
		/// the current recoverable value is updated to the item's recoverable value.
		/// </summary>
		/// <param name="transferItem">The current item being analyzed</param>
		/// <param name="currentRecoverable">The current/temporary tracking recoverable value</param>
		private void CheckRecoverableIsMultiValue(TransferItemDoc transferItem, ref bool? currentRecoverable) {
			if (currentRecoverable.HasValue && (currentRecoverable.Value != transferItem.Recoverable)) {
				_setOfMultiValueFields.Add(ItemDetailField.Depreciation);
			}
			currentRecoverable = transferItem.Recoverable;
		}

		/// <summary>
		/// Checks if the given "recoverable" value is multi-value. If it isn't, the local "recoverable" value
		/// will be set to the given one. Otherwise, it will stay what it was previously.
		/// </summary>
		/// <param name="recoverable">The aggregated "recoverable" value being analyzed</param>
		private void AggregateRecoverable(bool? recoverable) {
			if (recoverable.HasValue && !_setOfMultiValueFields.Contains(ItemDetailField.Depreciation)) {
				_recoverable = (bool)recoverable;
			}
		}


		/// <summary>
		/// Checks whether or not the deprecation amount (percentage) across the given items is different. If 
		/// it is, the current item is added to the set of multi-value fields. Otherwise, 
		/// the current deprecation amount is updated to the item's deprecation amount.
		/// </summary>
		/// <param name="transferItem">The current item being analyzed</param>
		/// <param name="depreciationAmount">The current/temporary tracking deprecation amount</param>
		private void CheckDepreciationAmountIsMultiValue(TransferItemDoc transferItem, ref double? depreciationAmount) {
			if (depreciationAmount.HasValue && (depreciationAmount.Value != transferItem.Deprec)) {
				_setOfMultiValueFields.Add(ItemDetailField.DepreciationAmount);
				_setOfMultiValueFields.Add(ItemDetailField.DepreciationPercentage);
			}
			depreciationAmount = transferItem.Deprec;
		}

		/// <summary>
		/// Checks if the given "deprecation amount" value is multi-value. If it isn't, the local "deprecation amount" value
		/// will be set to the given one. Otherwise, it will stay what it was previously.
		/// </summary>
		/// <param name="depreciationAmount">The aggregated "deprecation amount" value being analyzed</param>
		private void AggregateDepreciationAmount(double? depreciationAmount) {
			if (depreciationAmount.HasValue && !_setOfMultiValueFields.Contains(ItemDetailField.DepreciationAmount)) {
				_depreciationAmount = (double)depreciationAmount;
			}
		}


		/// <summary>
		/// Checks whether or not the age across the given items is different. If 
		/// it is, the current age is added to the set of multi-value fields. Otherwise, 
		/// the current age is updated to the item's age value.
		/// </summary>
		/// <param name="transferItem">The current item being analyzed</param>
		/// <param name="age">The current age</param>
		private void CheckDepreciationAgeIsMultiValue(TransferItemDoc transferItem, ref double? age) {
			if (age.HasValue && (age.Value != transferItem.Age)) {
				_setOfMultiValueFields.Add(ItemDetailField.DepreciationAge);
			}
			age = transferItem.Age;
		}

		/// <summary>
		/// Checks if the given "age" value is multi-value. If it isn't, the local "age" value
		/// will be set to the given one. Otherwise, it will stay what it was previously.
		/// </summary>
		/// <param name="age">The aggregated "age" value being analyzed</param>
		private void AggregateDepreciationAgeIsMultiValue(double? age) {
			if (age.HasValue && !_setOfMultiValueFields.Contains(ItemDetailField.DepreciationAge)) {
				_age = (double)age;
			}
		}


		/// <summary>
		/// This method will check to ensure that there is only one deprecation condition across the given items.
		/// If there are multiple deprecation conditions, we will not know which one to default to.
		/// </summary>
		private void CheckDepreciationConditionIsMultiValue(TransferItemDoc transferItem, ref DeprecCondition? currentDeprecCondition) {
			if (currentDeprecCondition.HasValue && (currentDeprecCondition != ((ITransferItemDoc)transferItem).DeprecCondition)) {
				_setOfMultiValueFields.Add(ItemDetailField.Condition);
			}
			currentDeprecCondition = ((ITransferItemDoc)transferItem).DeprecCondition;
		}

		/// <summary>
		/// Checks if the given "deprecation condition" value is multi-value. If it isn't, the local "deprecation condition" value
		/// will be set to the given one. Otherwise, it will stay what it was previously.
		/// </summary>
		/// <param name="depreciationCondition">The aggregated "deprecation condition" value being analyzed</param>
		private void AggregateDepreciationCondition(DeprecCondition? depreciationCondition) {
			if (depreciationCondition.HasValue && !_setOfMultiValueFields.Contains(ItemDetailField.Condition)) {
				_depreciationCondition = (DeprecCondition)depreciationCondition;
			}
		}

		#endregion // Field Checkers and Aggregators
	}
}
