/*
 * Builds the insured page for an ISO previous loss from its PreviousInfo document. It shows the
 * loss type, date, adjuster, loss address and three loss amount rows, then the policy number,
 * policy date range and one policy amount row. Country tables are loaded first because the loss
 * address item needs them. Amounts are shown through AmountItem, whose columns are labelled by the
 * header properties.
 */
using System.Collections.ObjectModel;
using Ixrerio.Data.ProjDoc;
using Core.Interface.ITables;
using Core.Data;
using System.Collections.Generic;
using Ixrerio.MP.Contact.ViewModel;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.EWD.ViewModel {
    public class PreviousLossIsoInsuredViewModel : PreviousLossXm8ViewModel<PrevLossISODoc> {
        private Dictionary<Core.Sys.CountryType, ObservableCollection<Core.Data.StateInfo>> _countryStates;
        private Dictionary<Core.Sys.CountryType, string> _countryNames;

        private readonly Translator _translator;

        // view bound properties
        public string Adjuster { get; set; }
        public string DateOfLoss { get; set; }
        public IAddressItem LossInformationAddress { get; set; }
        public ObservableCollection<AmountItem> LossInformationAmountCollection { get; set; }
        public string PolicyDateRange { get; set; }
        public ObservableCollection<AmountItem> PolicyInformationAmountCollection { get; set; }
        public string PolicyNumber { get; set; }
        public string TypeOfLoss { get; set; }

        /// <summary>
        /// Column captions for the AmountItem tables, read from the resource strings each time they
        /// are fetched.
        /// </summary>
        public string BuildingHeader { get { return RS.BUILDING_HEADER; } }
        public string ContentsHeader { get { return RS.CONTENTS_HEADER; } }
        public string StockHeader { get { return RS.STOCK_HEADER; } }
        public string UseHeader { get { return RS.USE_HEADER; } }
        public string OtherHeader { get { return RS.OTHER_HEADER; } }


        public PreviousLossIsoInsuredViewModel(PrevLossISODoc previousLoss, Translator translator) :base(previousLoss) {
            _translator = translator;
        }

        public override string GetHeaderTitle() {
            return RS.INSURED_INFO;
        }

        public override void InitializeDataFromPreviousLoss() {
            // Must run before PopulateLossInformation, which passes these tables to AddressItem.
            Core.Data.Countries.GetCountryInfo(false, out _countryStates, out _countryNames);

            PopulateLossInformation();

            // Joins the inception and expiration dates, as short dates in the current culture,
            // with a spaced hyphen between them.
            const string F_DATE = "{0} - {1}";
            ISOLossInfoDoc previousLossInfo = PreviousLoss.PreviousInfo;
            PolicyNumber = previousLossInfo.PolicyNumber;
            PolicyDateRange = string.Format(F_DATE, previousLossInfo.OriginalInceptionDate.ToShortDateString(), previousLossInfo.ExpirationDate.ToShortDateString());
            // The policy table has a single row holding the policy coverage amounts.
            PolicyInformationAmountCollection = new ObservableCollection<AmountItem>();
            PolicyInformationAmountCollection.Add(new AmountItem(RS.AMOUNT_OF_POLICY, previousLossInfo.Coverage));
        }

        /// <summary>
        /// Creates new collections on each call, so the view gets exactly the reserved, loss
        /// payment and probable incurred rows, in that order.
        /// </summary>
        private void PopulateLossInformation() {
            ISOLossInfoDoc previousLossInfo = PreviousLoss.PreviousInfo;
            TypeOfLoss = previousLossInfo.TOLDesc;
            DateOfLoss = previousLossInfo.DateOfLoss.ToShortDateString();
            Adjuster = previousLossInfo.AdjusterCompanyName;
            LossInformationAddress = new AddressItem(previousLossInfo.Address, _translator.AddressTypeDescToDisplay(previousLossInfo.Address.Type), _countryNames, _countryStates);
            LossInformationAmountCollection = new ObservableCollection<AmountItem>();
            LossInformationAmountCollection.Add(new AmountItem(RS.AMOUNT_RESERVED, previousLossInfo.Reserved));
            LossInformationAmountCollection.Add(new AmountItem(RS.AMOUNT_LOSS_PAYMENT, previousLossInfo.LossPayment));
            LossInformationAmountCollection.Add(new AmountItem(RS.AMOUNT_PROBABLE_INCURRED, previousLossInfo.ProbableIncurred));
        }
    }
}
