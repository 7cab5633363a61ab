/*
 * Shared base for coverage models. It wraps one coverage document, which the subclass supplies
 * through CoverageBase, and exposes its ID, name, policy limit and change flag alongside
 * estimate-level settings. Names are stored untranslated and are converted through the estimate's
 * translator for display. Deductible, reserve amount and read-only state default to fixed values,
 * with setters that discard input, so subclasses override them where needed. A contents instance
 * is offered a narrower set of coverage types.
 */
namespace Shared.Project
{
	using System.Collections.Generic;
	using Jalterel.Core.Pricelist;
	using Jalterel.Core.Pricelist.Busi;
	using Jalterel.Core.Project.Extensions.ProjDoc;
    using Ixrerio.Busi;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Data.ProjDoc;
    using global::Xm8Operations;
    // The coverage types and data the estimate's coverage documents and EstData hand (Ixrerio.Data's).
    using CovBaseType = Ixrerio.Data.CovBaseType;
    using CoverageData = Ixrerio.Data.CoverageData;
    using Coverage = Ixrerio.Data.Coverage;

    public abstract class BaseCoverageModel
	{
		protected readonly EstData _estData;
		protected readonly IXm8EstimateOperations _xm8Operations;
	    /// <summary>
	    /// Set at construction. When true, GetAvailableCoverageTypes offers only the contents type.
	    /// </summary>
	    private readonly bool _isXactContentsInstance;

	    protected BaseCoverageModel(EstData estData, IXm8EstimateOperations xm8Operations, bool isXactContentsInstance)
		{
			this._estData = estData;
			this._xm8Operations = xm8Operations;
		    this._isXactContentsInstance = isXactContentsInstance;
		}

		protected abstract BaseCoverageDoc CoverageBase { get; }
		/// <summary>
		/// Defaults to read-only. The ICC branch of DisplayedPolicyLimit reads this, so overriding
		/// it changes the limit shown.
		/// </summary>
		public virtual bool IsReadOnly { get { return true; } set { } }
		public virtual double Deductible { get { return 0.0; } set { } }
		public virtual double ReserveAmount { get { return 0.0; } set { } }

		public EstData EstimateData { get { return _estData; } }

		/// <summary>
		/// ID within coverage collection. Not unique!
		/// </summary>
		public int ID
		{
			get { return this.CoverageBase.ID; }
		}

		public string PrefixedID
		{
            // For example, a prefix "C" with ID 3 gives "C3".
            get { return string.Format("{0}{1}", this.CoverageBase.IDPrefix, this.ID); }
		}
        /// <summary>
        /// For FEMA flood estimates, a detached garage shows a percentage of the Building
        /// limit. For example, a 10 percent limit on 50000 shows 5000. A read-only ICC coverage
        /// shows 0.
        /// </summary>
        public double DisplayedPolicyLimit
        {
            get
            {
                if (this._estData.EstimateDoc.Info.IsFemaFlood)
                {
                    switch ((CoverageId)this.CoverageBase.ID)
                    {
                        case CoverageId.DetachedGarage:
                            return this._estData.GetPolicyLimit((int) CoverageId.Building) * this.CoverageBase.PolicyLimit / 100d;
                        case CoverageId.ICC:
                            if (this.IsReadOnly)
                                return 0;
                            // An editable ICC coverage falls through to the stored PolicyLimit, as
                            // do all other coverages and all non-flood estimates.
                            break;
                    };
                }
                return this.PolicyLimit;
            }
        }
		public double PolicyLimit
		{
			get { return this.CoverageBase.PolicyLimit; }
			set { this.CoverageBase.PolicyLimit = value; }
		}

		public bool CoverageModified
		{
			get { return this.CoverageBase.XMLChanged; }
			set { this.CoverageBase.XMLChanged = value; }
		}

		public bool IsDeductibleCreditAvailable
		{
			get { return _xm8Operations.IsAvailable(Jalterel.Core.Project.AvailableEnum.DeductibleCredit); }
		}

		public int MaxLengthPolicyLimitAndDeductibleField
		{
			// This is the length of 999999999.99 as text, which is 12 characters where the decimal
			// separator is one character.
			get { return 999999999.99.ToString().Length; }
		}

		public int MaxLengthNameField
		{
			get { return 64; }
		}

		public Core.Interface.ITables.Translator Translator
		{
			get { return this._estData.Xm8State.Translator; }
		}

		public string TranslatedName
		{
			get { return this._estData.Translator.CoverageDescToDisplay(this.UntranslatedName); }
			// The display text is converted back before storing, so UntranslatedName holds the
			// stored form.
			set { this.UntranslatedName = this._estData.Translator.CoverageDescFromDisplay(value); }
		}

		public string UntranslatedName
		{
			get { return this.CoverageBase.Name; }
			set { this.CoverageBase.Name = value; }
		}

		public List<CoverageData> CoveragesAvailableToEstimate
		{
			// Passes the translated name, not the stored one.
			get { return this._estData.GetCoveragesAvailableToEstimate(this.TranslatedName); }
		}
		
		public bool HideDeductible
		{
			get { return this._estData.EstimateDoc.Adm.CoverageLossInfo.ApplyDeductibleAcrossAllCoveragesUI; }
		}

        /// <summary>
        /// The coverage types a coverage can take: the structural ones are left out for contents
        /// instances.
        /// </summary>
        public List<string> GetAvailableCoverageTypes()
        {
            List<string> coverageTypes = new List<string>();
            foreach (CovBaseType covType in new[] { CovBaseType.Structural, CovBaseType.OtherStructures, CovBaseType.Contents })
            {
                // Contents is always kept. Structural and OtherStructures are dropped only for a
                // contents instance; otherwise all three are returned in that order.
                if (covType != CovBaseType.Contents && this._isXactContentsInstance)
                    continue;
                coverageTypes.Add(Coverage.GetDescriptionFromType(covType));
            }
            return coverageTypes;
        }
	}
}
