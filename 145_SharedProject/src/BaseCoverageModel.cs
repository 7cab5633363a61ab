/*
 * Abstract base for coverage models. Each subclass supplies the CoverageBase document, and most
 * properties read or write it directly. The estimate data supplies the dwelling limit, translation
 * and the coverages available to the estimate. IsReadOnly, Deductible and ReserveAmount default to
 * read-only and zero and ignore sets unless a subclass overrides them.
 */
namespace Shared.Project
{
    using System.Collections.Generic;
    using Core.Interface.ITables;
    using Jalterel.Core.Pricelist;
    using Jalterel.Core.Pricelist.Busi;
    using Jalterel.Core.Project;
    using Ixrerio.Busi;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Data.ProjDoc;
    using global::Xm8Operations;
    using AvailableEnum = Jalterel.Core.Project.AvailableEnum;

    public abstract class BaseCoverageModel
    {
        protected readonly EstData _estData;
        protected readonly IXm8EstimateOperations _xm8Operations;

        protected BaseCoverageModel(EstData estData, IXm8EstimateOperations xm8Operations)
        {
            _estData = estData;
            _xm8Operations = xm8Operations;
        }

        protected abstract BaseCoverageDoc CoverageBase { get; }

        public virtual bool IsReadOnly { get => true; set { } }

        public virtual double Deductible { get => 0.0; set { } }

        public virtual double ReserveAmount { get => 0; set { } }

        public EstData EstimateData { get => _estData; }

        public int ID => CoverageBase.ID;

        /// <summary>
        /// For example, prefix "C" and ID 3 give "C3".
        /// </summary>
        public string PrefixedID => $"{CoverageBase.IDPrefix}{ID}";

        public double DisplayedPolicyLimit
        {
            get
            {
                // For a detached garage, the stored limit is a percentage of the dwelling limit: a
                // 200000 dwelling limit and 10 give 20000. ICC shows 0 while IsReadOnly is true,
                // which is the base default. All other coverages show the raw limit.
                switch ((CoverageId)CoverageBase.ID)
                {
                    case CoverageId.DetachedGarage:
                        {
                            return (_estData.GetPolicyLimit((int)CoverageId.Dwelling) * CoverageBase.PolicyLimit) / 100.0;
                        }

                    case CoverageId.ICC:
                        {
                            return !IsReadOnly ? PolicyLimit : 0.0;
                        }

                    default:
                        {
                            return PolicyLimit;
                        }
                }
            }
        }

        public double PolicyLimit { get => CoverageBase.PolicyLimit; set => CoverageBase.PolicyLimit = value; }

        public bool CoverageModified { get => CoverageBase.XMLChanged; set => CoverageBase.XMLChanged = value; }

        public bool IsDeductibleCreditAvailable
        {
            get
            {
                return _xm8Operations.IsAvailable(AvailableEnum.ApplyDeductibleCredits);
            }
        }

        public int MaxLengthPolicyLimitAndDeductibleField
        {
            get
            {
                // This is the length of the largest value as formatted in the current culture.
                // With "." as the decimal separator it is 12.
                return 999999999.99.ToString().Length;
            }
        }

        public int MaxLengthNameField
        {
            get
            {
                return 64;
            }        
        }

        public Translator Translator { get => _estData.Xm8State.Translator; }

        /// <summary>
        /// This uses the estimate data's Translator, while the Translator property reads it from
        /// Xm8State.
        /// </summary>
        public string TranslatedName { get => _estData.Translator.CoverageDescToDisplay(CoverageBase.Name); }

        public string UntranslatedName { get => CoverageBase.Name; set => CoverageBase.Name = value; }

        public List<CoverageData> CoveragesAvailableToEstimate { get => _estData.GetCoveragesAvailableToEstimate(TranslatedName); }

        public bool HideDeductible
        {
            get
            {
                return _estData.EstimateDoc.Adm.CoverageLossInfo.ApplyDeductibleAcrossAllCoveragesUI;
            }
        }

        public List<string> GetAvailableCoverageTypes()
        {
            var availableCoverageTypes = new List<string>();
            // Lists the descriptions of every CovBaseType in enum order, leaving out ICC.
            foreach (CovBaseType coverageType in System.Enum.GetValues(typeof(CovBaseType)))
            {
                //Do not expose ICC to the user.
                if (coverageType != CovBaseType.ICC)
                {
                    availableCoverageTypes.Add(Coverage.GetDescriptionFromType(coverageType));
                }
            }

            return availableCoverageTypes;
        }
    }
}
