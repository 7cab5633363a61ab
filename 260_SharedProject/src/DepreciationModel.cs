/*
 * Exposes an estimate's depreciation settings for editing and works out which of them may be
 * edited. The value properties read and write the estimate's parameter document directly, and
 * three of the switch setters also write an audit-trail entry. The *Enabled properties return
 * fields that SetupDepreciationDefaults fills from an asynchronous lookup, which the constructor
 * starts: admin-profile depreciation defaults first, otherwise the system-settings profile bytes.
 * The defaults document is then resolved for the state of the client's property address. When that
 * lookup fails, the flags are taken straight from the availability switches instead.
 */
using System;
using Jalterel.Core.Pricelist;
using Jalterel.Core.Project;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Xm8Operations;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.PL;
using Core.Sys;
using Jalterel.Core.Project.Contact;
using Jalterel.Core.Project.Extensions.Contact;
using Ixrerio.Data.Contact;

namespace Shared.Project
{
	public partial class DepreciationModel
	{
        /// <summary>
        /// Upper bound for MaxDepreciation; the setter accepts values from 0 up to and including
        /// this one.
        /// </summary>
        public const double MaxDepreciationMaxValue = 100;

	    /// <summary>
	    /// Parameter document of the estimate. Every depreciation value property reads and writes
	    /// it directly, so changes land in it at once with no separate save here.
	    /// </summary>
	    private readonly PrmDoc _prm;
        private readonly EstData _estData;
        private readonly IXm8EstDataOperations _estDataOperations;
	    private readonly IXm8EstimateOperations _estimateOperations;
	    /// <summary>
	    /// Editability flags. They stay false until a lookup started by SetupDepreciationDefaults
	    /// has called back and set them.
	    /// </summary>
	    private bool _depreciateMaterialEnabled;
        private bool _depreciateNonMaterialEnabled;
        private bool _depreciateRemovalEnabled;
        private bool _depreciateOpEnabled;
        private bool _depreciateSalesTaxEnabled;
        private bool _maxDepreciationEnabled;
        private bool _minDepreciationEnabled;


        public DepreciationModel(EstData estData,
            IXm8EstimateOperations estimateOperations)
		{
            _estData = estData;
		    // The cast throws InvalidCastException if the estimate document is not a ProjectDoc.
		    _prm = ((ProjectDoc) estData.EstimateDoc).Prm;
            _estDataOperations = new Shared.Xm8Operations.Xm8EstDataOperations(estData);
            _estimateOperations = estimateOperations;

            // Starts the asynchronous defaults lookup, so the *Enabled flags may still be false
            // when the constructor returns.
            SetupDepreciationDefaults();
		}


        // estimate
		public bool DepreciateMaterial
		{
            get { return _prm.IsDepreciateMaterial; }
            set
            {
                _prm.IsDepreciateMaterial = value;
                // The audit value is "1" when the switch is turned on and "0" when it is turned
                // off.
                _estDataOperations.ProjectAuditTrail(AuditType.APPLY_MATERIAL_DEPR, value ? "1" : "0");
            }
		}

        public bool DepreciateNonMaterial
        {
            get { return _prm.IsDepreciateNonMaterial; }
            set { _prm.IsDepreciateNonMaterial = value; }
        }

        public bool DepreciateRemoval
        {
            get { return _prm.IsDepreciateRemoval; }
            set
            {
                _prm.IsDepreciateRemoval = value;
                _estDataOperations.ProjectAuditTrail(AuditType.APPLY_REMOVAL_DEPR, value ? "1" : "0");
            }
        }

        public bool DepreciateOandP
        {
            get { return _prm.IsDepreciateAddOns; }
            set
            {
                _prm.IsDepreciateAddOns = value;
                _estDataOperations.ProjectAuditTrail(AuditType.APPLY_OP_DEPR, value ? "1" : "0");
            }
        }

        public bool DepreciateSalesTax
        {
            get { return _prm.IsDepreciateTaxes; }
            set { _prm.IsDepreciateTaxes = value; }
        }


        // pricelist
        public double MaxDepreciation
        {
            get { return _prm.MaxDepPercent; }
            set
            {
                // Out-of-range input is dropped without error: 150 or -5 leaves the stored percent
                // unchanged, while 0 and 100 are stored. NaN fails both comparisons, so it is
                // dropped too.
                if (value >= 0 && value <= MaxDepreciationMaxValue)
                {
                    _prm.MaxDepPercent = value;
                }
            }
        }

        public double IgnoreDeprLessThan
        {
            get { return _prm.IgnoreItemDeprUnder; }
            set { _prm.IgnoreItemDeprUnder = value; }
        }

        public DeprecType DepreciationType
        {
            get { return _prm.DefaultDepreciateByValue; }
            set { _prm.DefaultDepreciateByValue = value; }
        }

        public bool DepreciationRecoverable
        {
            get { return _prm.DefaultRecoverable; }
            set { _prm.DefaultRecoverable = value; }
        }


        public bool DepreciateMaterialEnabled
        {
            get { return _depreciateMaterialEnabled; }
        }

        public bool DepreciateNonMaterialEnabled
        {
            get { return _depreciateNonMaterialEnabled; }
        }

        public bool DepreciateRemovalEnabled
        {
            get { return _depreciateRemovalEnabled; }
        }

        public bool DepreciateOPEnabled
        {
            get { return _depreciateOpEnabled; }
        }

        public bool DepreciateSalesTaxEnabled
        {
            get { return _depreciateSalesTaxEnabled; }
        }

        public bool DepreciationMaxEnabled
        {
            get { return _maxDepreciationEnabled; }
        }

        public bool DepreciationIgnoreLessThanEnabled
        {
            get { return _minDepreciationEnabled; }
        }

        /// <summary>
        /// This property and DepreciationTypeEnabled both depend on the same DEPR_USE_GLOBAL
        /// availability switch.
        /// </summary>
        public bool DepreciationDefaultTypeEnabled
        {
            get { return IsAvailable(AvailableEnum.DEPR_USE_GLOBAL); }
        }

        public bool DepreciationTypeEnabled
        {
            get { return IsAvailable(AvailableEnum.DEPR_USE_GLOBAL); }
        }


        private bool IsAvailable(AvailableEnum availFlag)
        {
            return _estimateOperations.IsAvailable(availFlag);
        }

        /// <summary>
        /// If the admin-profile defaults are null, this falls back to the system-settings profile
        /// data. If that data is also null or empty, no flags are set and they keep their current
        /// values.
        /// </summary>
        public void SetupDepreciationDefaults()
        {
            EDPL.GetXOAdminProfileDepreciationDefaultsAsync(_estimateOperations.Xm8State, depreciationDefaultsDoc =>
            {
                if (depreciationDefaultsDoc != null)
                {
                    SetDepreciationEnabled(depreciationDefaultsDoc);
                }
                else
                {
                    _estimateOperations.Xm8State.Xm8Tables.ProfileData.GetAsync(ProfileDataTypes.SystemSettings,
                        sysSettingsBytes =>
                        {
                            if (sysSettingsBytes != null && sysSettingsBytes.Length > 0)
                            {
                                SetDepreciationEnabled(sysSettingsBytes);
                            }
                        });
                }
            });
        }

        /// <summary>
        /// Null bytes give an empty defaults document. Bytes that fail to load are replaced by a
        /// fresh document, so no partly loaded state is used.
        /// </summary>
        private void SetDepreciationEnabled(byte[] depreciationDefaultsBytes)
        {
            DepreciationDefaultsDoc doc = new DepreciationDefaultsDoc();
            if (depreciationDefaultsBytes != null &&
                !doc.Load(depreciationDefaultsBytes, true))
            {
                doc = new DepreciationDefaultsDoc();
            }

            SetDepreciationEnabled(doc);
        }

        private void SetDepreciationEnabled(DepreciationDefaultsDoc depreciationDefaultsDoc)
        {
            // On failure, when there is no defaults entry for the state, the flags come from the
            // availability switches. On success, the entry that was found goes to
            // AugmentDocThenSetDepreciationEnabledFromDoc.
            GetDepreciationDefaults(depreciationDefaultsDoc).Either(SetDepreciationEnabledFromIsAvail,
                AugmentDocThenSetDepreciationEnabledFromDoc);
        }


        private Result<DepreciationDefaultDoc> GetDepreciationDefaults(DepreciationDefaultsDoc depreciationDefaultsDoc)
        {
            Func<IAddressDoc, string> getState =
                address => DepreciationDocHelp.GetRealStateOrUnassigned(address.State);

            // A state of "00" is treated as unassigned and uses the unassigned-state defaults. Any
            // other code is looked up by name, and that lookup's Result decides which branch
            // SetDepreciationEnabled takes.
            Func<string, Result<DepreciationDefaultDoc>> getDefaults =
                state => (state == "00")
                    ? depreciationDefaultsDoc.GetDefaultsForUnassignedState()
                    : depreciationDefaultsDoc.Get(state);

            // Looks up the client's "Property" address. When none is found, the state falls back
            // to "00"; otherwise the address's state is normalised by GetRealStateOrUnassigned.
            // The resulting code is then handed to getDefaults.
            return new Func<Result<IAddressDoc>>(() =>
                {
                    IAddressesDoc addressesDoc =
                        ((ProjectDoc) _estData.EstimateDoc).Contacts.Client.Addresses;
                    IAddressDoc propertyAddress;
                    return addressesDoc.Get("Property", out propertyAddress) ||
                           addressesDoc.Get("Property", out propertyAddress)
                        ? Result<IAddressDoc>.OK(propertyAddress)
                        : Result<IAddressDoc>.Fail();
                })()
                .Either(() => "00", getState)
                .Map(getDefaults);
        }

        /// <summary>
        /// Used when no defaults entry exists for the state: each flag mirrors its availability
        /// switch.
        /// </summary>
        private void SetDepreciationEnabledFromIsAvail()
        {
            IXm8State state = _estimateOperations.Xm8State;
            _depreciateMaterialEnabled = state.IsAvailable(AvailableEnum.ALLOW_APPLY_MAT_DEPR);
            _depreciateNonMaterialEnabled = state.IsAvailable(AvailableEnum.ALLOW_APPLY_NONMAT_DEPR);
            _depreciateRemovalEnabled = state.IsAvailable(AvailableEnum.ALLOW_APPLY_REMOVAL_DEPR);
            _depreciateOpEnabled = state.IsAvailable(AvailableEnum.ALLOW_APPLY_ADDON_DEPR);
            _depreciateSalesTaxEnabled = state.IsAvailable(AvailableEnum.ALLOW_APPLY_TAX_DEPR);
            // Inverted: when unlimited depreciation is allowed, the maximum-depreciation field is
            // not editable, and the other way round.
            _maxDepreciationEnabled = !state.IsAvailable(AvailableEnum.ALLOW_UNLIMITED_DEPRECIATION);
            _minDepreciationEnabled = state.IsAvailable(AvailableEnum.DEPR_CUTOFF_IS_EDITABLE);
        }

        /// <summary>
        /// Returns a new doc built from the given one, or an empty one for null, in which every
        /// flag left unset is filled from isAvail. Flags that already hold a value, true or false,
        /// are kept. For example, DeprMatEnabled = false stays false even if ALLOW_APPLY_MAT_DEPR
        /// is available.
        /// </summary>
        private DepreciationDefaultDoc AugmentDocUsingIsAvail(Func<AvailableEnum, bool> isAvail,
            DepreciationDefaultDoc doc)
        {
            DepreciationDefaultDoc res = doc == null ? new DepreciationDefaultDoc() : new DepreciationDefaultDoc(doc);
            if (!res.DeprMatEnabled.HasValue)
            {
                res.DeprMatEnabled = isAvail(AvailableEnum.ALLOW_APPLY_MAT_DEPR);
            }
            if (!res.DeprNonMatEnabled.HasValue)
            {
                res.DeprNonMatEnabled = isAvail(AvailableEnum.ALLOW_APPLY_NONMAT_DEPR);
            }
            if (!res.DeprRemovalEnabled.HasValue)
            {
                res.DeprRemovalEnabled = isAvail(AvailableEnum.ALLOW_APPLY_REMOVAL_DEPR);
            }
            if (!res.DeprOPEnabled.HasValue)
            {
                res.DeprOPEnabled = isAvail(AvailableEnum.ALLOW_APPLY_ADDON_DEPR);
            }
            if (!res.DeprSalesTaxEnabled.HasValue)
            {
                res.DeprSalesTaxEnabled = isAvail(AvailableEnum.ALLOW_APPLY_TAX_DEPR);
            }
            if (!res.MaxDepreciationEnabled.HasValue)
            {
                // Same inversion as in SetDepreciationEnabledFromIsAvail: allowing unlimited
                // depreciation makes the maximum not editable.
                res.MaxDepreciationEnabled = !isAvail(AvailableEnum.ALLOW_UNLIMITED_DEPRECIATION);
            }
            if (!res.MinDepreciationEnabled.HasValue)
            {
                res.MinDepreciationEnabled = isAvail(AvailableEnum.DEPR_CUTOFF_IS_EDITABLE);
            }
            return res;
        }
    }
}
