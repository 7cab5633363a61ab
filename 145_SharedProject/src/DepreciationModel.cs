using Ixrerio.Data.ProjDoc;
using Xm8Operations;
using Jalterel.Core.Project;
using Jalterel.Core.Pricelist;
using AuditType = Ixrerio.Data.ProjDoc.AuditType;

namespace Shared.Project
{
    /// <summary>
    /// Represents the Depreciation data in the estimate which is the contents of the depreciation dialog.
    /// This is the data only for the depreciation dialog. The estimate data could be more than this.
    /// 
    /// There are two flows in this class. First, this class gets the data via the estimate operations when its constructed.
    /// Second, this class reports back changes to the operations when the user 
    /// is finished changing a property or properties.
    /// </summary>
    public class DepreciationModel
    {
        public const double MaxDepreciationMaxValue = 100.0;
        private PrmDoc _prm;
        private IXm8EstDataOperations _estDataOperations = null;
        private IXm8EstimateOperations _estimateOperations = null;
        /// <summary>
        /// The PrmDoc reference is taken once here, so all properties read and write that same
        /// instance.
        /// </summary>
        public DepreciationModel(IXm8EstDataOperations estDataOperations,IXm8EstimateOperations estimateOperations)
        {
            _prm = estDataOperations.PrmDoc;
            _estDataOperations = estDataOperations;
            _estimateOperations = estimateOperations;
        }

        #region EstimateFacets

        /// <summary>
        /// Apply depreciation to materials.
        /// </summary>
        public bool DepreciateMaterial
        {
            get { return _prm.IsDepreciateMaterial; }
            // Writes go straight to the estimate parameters and each change adds an audit entry
            // with "1" or "0", even if the value did not change.
            set
            {
                _prm.IsDepreciateMaterial = value;
                _estDataOperations.ProjectAuditTrail(AuditType.DeprMaterialChange, value ? "1" : "0");
            }
        }

        /// <summary>
        /// Apply depreciation to labor.
        /// </summary>
        public bool DepreciateNonMaterial
        {
            get { return _prm.IsDepreciateNonMaterial; }
            set
            {
                _prm.IsDepreciateNonMaterial = value;
            }
        }

        /// <summary>
        /// Apply depreciation to removal agreement codes
        /// </summary>
        public bool DepreciateRemoval
        {
            get { return _prm.IsDepreciateRemoval; }
            set
            {
                _prm.IsDepreciateRemoval = value;
                _estDataOperations.ProjectAuditTrail(AuditType.DepreciateRemoval, value ? "1" : "0");
            }
        }

        /// <summary>
        ///  Apply depreciation to O and P
        /// </summary>
        public bool DepreciateOandP
        {
            get { return _prm.IsDepreciateAddOns; }
            set
            {
                _prm.IsDepreciateAddOns = value;
                _estDataOperations.ProjectAuditTrail(AuditType.DeprOPChange, value ? "1" : "0");
            }
        }

        /// <summary>
        /// Apply depreciation to taxes
        /// </summary>
        public bool DepreciateSalesTax
        {
            get { return _prm.IsDepreciateTaxes; }
            set
            {
                _prm.IsDepreciateTaxes = value;
            }
        }

        /// <summary>
        /// Sets the depreciation max percent value. Only accepts values from 0 to 100.0
        /// </summary>
        public double MaxDepreciation
        {
            get { return _prm.MaxDepPercent; }

            // Values outside 0 to 100 are dropped silently, so the getter keeps returning the old
            // percent; for example 150 leaves it unchanged.
            set
            {
                if (value >= 0.0 && value <= MaxDepreciationMaxValue)
                {
                    _prm.MaxDepPercent = value;
                }
            }
        }

        /// <summary>
        /// Sets the ignore depr under value exactly as given.
        /// </summary>
        public double IgnoreDeprLessThan
        {
            get { return _prm.IgnoreItemDeprUnder; }
            // No range check here, unlike MaxDepreciation.
            set { _prm.IgnoreItemDeprUnder = value; }
        }

        /// <summary>
        /// The depreciation type (value, life) is set to this by default when a depreciatory entity is created.
        /// </summary>
        public DeprecType DepreciationType
        {
            // The estimate stores Core.Data's DeprecType, whose Percent and Amount carry the same numbers.
            get { return (DeprecType)_prm.DefaultDepreciateByValue; }
            set { _prm.DefaultDepreciateByValue = (Core.Data.Estimation.DeprecType)value; }
        }

        /// <summary>
        /// Determines if depreciation is recoverable by default when a depreciatory entity is created.
        /// </summary>
        public bool DepreciationRecoverable
        {
            get { return _prm.DefaultRecoverable; }
            set { _prm.DefaultRecoverable = value; }
        }



        #endregion

        #region IsAvailable
        /// <summary>
        /// Setting depdepreciated materials, checkbox
        /// </summary>
        public bool DepreciateMaterialEnabled
        {
            // The checkbox stays enabled while the option is available, or when the current
            // setting differs from the default flag so a non-default value can still be changed
            // back.
            get { return IsAvailable(AvailableEnum.DepreciateMatEnabled) || !(IsAvailable(AvailableEnum.DepMatIsChecked) == _prm.IsDepreciateMaterial); }
        }

        /// <summary>
        /// Setting depdepreciated labor, checkbox
        /// </summary>
        public bool DepreciateNonMaterialEnabled
        {
            get { return IsAvailable(AvailableEnum.DepreciateNonMatEnabled) || !(IsAvailable(AvailableEnum.DepNonMatIsChecked) == _prm.IsDepreciateNonMaterial); }
        }

        /// <summary>
        /// Setting depdepreciated removal, checkbox
        /// </summary>
        public bool DepreciateRemovalEnabled
        {
            get { return IsAvailable(AvailableEnum.DepreciateRemovalEnabled) || !(IsAvailable(AvailableEnum.DepRemovalIsChecked) == _prm.IsDepreciateRemoval); }
        }

        /// <summary>
        /// Setting depdepreciated O&P, checkbox
        /// </summary>
        public bool DepreciateOPEnabled
        {
            get { return IsAvailable(AvailableEnum.ApplyOandPDepAvail) || !(IsAvailable(AvailableEnum.ApplyOandPDepDflt) == _prm.IsDepreciateAddOns); }
        }

        /// <summary>
        /// Setting depdepreciated sales tax, checkbox
        /// </summary>
        public bool DepreciateSalesTaxEnabled
        {
            get { return IsAvailable(AvailableEnum.DepreciateTaxesEnabled) || !(IsAvailable(AvailableEnum.DepTaxesIsChecked) == _prm.IsDepreciateTaxes); }
        }

        /// <summary>
        /// Setting depdepreciated max depr percent
        /// </summary>
        public bool DepreciationMaxEnabled
        {
            get { return IsAvailable(AvailableEnum.DeprPercMaxAvail); }
        }

        /// <summary>
        /// Ignore items with less than this amount, percent entry
        /// </summary>
        public bool DepreciationIgnoreLessThanEnabled
        {
            get { return IsAvailable(AvailableEnum.DeprIgnoreMinimum); }
        }

        /// <summary>
        /// Setting depdepreciated method, combobox
        /// </summary>
        public bool DepreciationDefaultTypeEnabled
        {
            // Default type and account type are gated by the same flag as the max percent.
            get { return IsAvailable(AvailableEnum.DeprPercMaxAvail); }
        }

        /// <summary>
        /// Combobox for account depreciation type
        /// </summary>
        public bool DepreciationTypeEnabled
        {
            get { return IsAvailable(AvailableEnum.DeprPercMaxAvail); }
        }
        #endregion

        bool IsAvailable(AvailableEnum availFlag)
        {
            return _estimateOperations.IsAvailable(availFlag);
        }
    }
}
