/*
 * Presents the insured party of a claim: name, home and loss-location addresses, mortgagee, policy
 * form number and a coinsurance percentage, all read from the model's estimate on each access.
 * Addresses are looked up by a localized name in the client's address list; the home entry feeds
 * StreetAddress and CityStatePostal and the property entry feeds the loss-location pair. A missing
 * entry yields an empty string rather than an error. Refresh announces a change so the view
 * re-reads every value.
 */
using System;
using Core.MP.Model;
using Core.Rpt.Data;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.ClaimManager.Model;

namespace Ixrerio.MP.ClaimManager.Presenter
{
    public class AldaVikInsuredPresenter : Presenter<AldaVikInsuredModel>
    {
        public AldaVikInsuredPresenter([NotNull] AldaVikInsuredModel model)
            : base(model)
        {
        }
        [NotNull]
        private EstData EstData
        {
            get
            {
                return _model.EstData;
            }
        }
        #region Property Declarations
        [NotNull]
        public string Insured
        {
            get
            {
                return EstData.EstimateDoc.Client.Name;
            }
        }
        [NotNull]
        public string StreetAddress
        {
            get
            {
                AddressDoc home;
                // Looks up the address entry named by the home resource string; when none exists
                // the street is empty.
                if (EstData.EstimateDoc.Client.Addresses.Get(RS.XC_CM_HOME, out home))
                {
                    return home.Street;
                }
                return string.Empty;
            }
        }
        [NotNull]
        public string CityStatePostal
        {
            get
            {
                AddressDoc home;
                if (EstData.EstimateDoc.Client.Addresses.Get(RS.XC_CM_HOME, out home))
                {
                    return home.CityStatePostal;
                }
                return string.Empty;
            }
        }
        [NotNull]
        public string LossLocationStreetAddress
        {
            get
            {
                AddressDoc property;
                // The loss location is the address stored under the property resource string, kept
                // apart from the home address.
                if (EstData.EstimateDoc.Client.Addresses.Get(RS.XC_CM_PROPERTY, out property))
                {
                    return property.Street;
                }
                return string.Empty;
            }
        }
        [NotNull]
        public string LossLocationCityStatePostal
        {
            get
            {
                AddressDoc property;
                if (EstData.EstimateDoc.Client.Addresses.Get(RS.XC_CM_PROPERTY, out property))
                {
                    return property.CityStatePostal;
                }
                return string.Empty;
            }
        }
        [NotNull]
        public string Mortgagee
        {
            get
            {
                return EstData.EstimateDoc.Client.Mortgages.GetSingleMortgagee();
            }
        }
        [NotNull]
        public string FormNumber
        {
            get
            {
                CovLossInfoDoc causeOfLoss = EstData.EstimateDoc.Adm.CoverageLossInfo;
                // Zero or one form is shown as the list itself; two or more collapse to a single
                // localized placeholder instead of a long comma list.
                if(causeOfLoss.Forms.Count <= 1)
                {
                    return causeOfLoss.Forms.CommaDelimitedList();
                }
                return RS.XC_MULT_BRACKET;
            }
        }
        [NotNull]
        public string ValueRequirement
        {
            get
            {
                // Holds the coinsurance fraction of the first coverage only; later coverages are
                // ignored. Example: CoInsurancePercent 80 becomes 0.8 and is shown as 80.00%; with
                // no coverage the value stays 0 and shows 0.00%.
                double deductible = 0;
                CoverageDoc building = null;
                if(EstData.EstimateDoc.Adm.CoverageLossInfo.Coverages.GetFirst(false, out building))
                {
                    if (building != null)
                    {
                        deductible = building.CoInsurancePercent*0.01;
                    }                    
                }

                return deductible.ToString("0.00%");
            }
        }
        #endregion
        #region Setup/Teardown
        public override void Initialized()
        { }
        #endregion
        #region Initializers
        /// <summary>
        /// One change notice with an empty name covers all properties, which are computed on read.
        /// </summary>
        public void Refresh()
        {
            OnChange(string.Empty);
        }
        #endregion
    }
}
