/*
 * Backs a billing sheet screen: it exposes model values as bindable properties and keeps seven
 * computed totals in its own fields. Almost every amount or option setter writes the model, raises
 * change notifications for itself and any dependent read-only value, then calls
 * CalculateTaxesAndTotals. That method hands EstData to FloodFormUtils.CalculateBSTaxesAndTotals
 * and pushes the seven results back through their own notifying setters. Two groups of options,
 * four fee methods and three estimate outcomes, notify their whole group when one is turned on.
 * Initialized computes the totals at once and again after an asynchronous NFIP fee schedule load
 * succeeds, and Refresh recomputes them after the base refresh.
 */
using System.Collections.ObjectModel;
using Core.MP.Model.UI.Extended;
using Core.MP.Presenter.UI.Extended;
using Core.Sys;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data.Res;
using Ixrerio.MP.ClaimManager.Model;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.MP.ClaimManager.Presenter
{
    /// <summary>
    /// Every value except the seven totals is read from and written to _model directly, so the
    /// presenter holds no second copy of the inputs that could drift from the model.
    /// </summary>
    public class BillingSheetPresenter : ClaimManagerPresenter<BillingSheetModel,AdminFlag>
    {
        // Local variables used to store model values that can't be referenced as model values
        double _servicesSubtotal;
        /// <summary>
        /// These fields are meant to be written through their matching public properties so that
        /// each write raises a change notification; CalculateTaxesAndTotals is the code that fills
        /// them.
        /// </summary>
        double _servicesTax;
        double _servicesTotal;
        double _expensesSubtotal;
        double _expensesTax;
        double _expensesTotal;
        double _amountDue;

        #region CONSTRUCTOR

        /// <summary>
        /// Header must be set before Documents, because the single merge document item takes Header
        /// as its name; the item is built from the model's Template and typed as a claim report.
        /// </summary>
        public BillingSheetPresenter(BillingSheetModel model)
            : base(model)
        {
            Header = RS.BILLING_SHEET;
            Documents = new ObservableCollection<MergeDocumentItem>() {new MergeDocumentItem(Header, _model.Template, false, MergeDocumentItem.DocType.CLAIM_REPORTS)};
        }

        /// <summary>
        /// Totals are computed right away, so the sheet shows figures without waiting for the fee
        /// schedule to load.
        /// </summary>
        public override void Initialized()
        {
            CalculateTaxesAndTotals();

            // When the NFIP schedule isn't loaded yet, an async load starts and its callback
            // recalculates only when result is true. After a failed load, the first figures stay
            // until an input change or Refresh runs the calculation again.
            if (!FloodFormUtils.IsNfipScheduleLoaded)
                FloodFormUtils.LoadNfipFeeScheduleAsync( EstData, result => { if ( result ) CalculateTaxesAndTotals(); } );
        }

        #endregion

        #region PROPERTIES

        /// <summary>
        /// This is a constant, independent of the model, so the presenter always reports itself as
        /// the billing type.
        /// </summary>
        public override AdminFlag Type
        {
            get { return AdminFlag.Billing; }
        }

        /// <summary>
        /// Properties that have only a getter pass model values straight through and raise no
        /// notifications, so the view shows whatever the model held when it last read them.
        /// </summary>
        public bool IsGaltavex
        {
            get { return _model.IsGaltavex; }
        }
        public bool IsFemaFlood
        {
            get { return _model.IsFemaFlood; }
        }
        public string AdjusterFileNumber
        {
            get { return _model.AdjusterFileNumber; }
        }
        public string AdjusterName
        {
            get { return _model.AdjusterName; }
        }
        public string AdjusterNumber
        {
            get { return _model.AdjusterNumber; }
        }
        /// <summary>
        /// Text inputs such as this and InvoiceNumber only store and notify. They feed no amount,
        /// so no recalculation follows.
        /// </summary>
        public string Attention
        {
            get { return _model.Attention; }
            set
            {
                _model.Attention = value;
                OnChange(() => Attention);
            }
        }
        public string ClaimNumber
        {
            get { return _model.ClaimNumber; }
        }
        public string InsuredName
        {
            get { return _model.InsuredName; }
        }
        public string InvoiceNumber
        {
            get { return _model.InvoiceNumber; }
            set
            {
                _model.InvoiceNumber = value;
                OnChange(() => InvoiceNumber);
            }
        }
        /// <summary>
        /// The limits are constants rather than model values: 40 characters for the invoice box and
        /// 15 for attention. The setters above store whatever they receive without checking its
        /// length.
        /// </summary>
        public int InvoiceNumTxtMaxLength
        {
            get { return 40; }
        }
        public int AttentionTxtMaxLength
        {
            get { return 15; }
        }
        /// <summary>
        /// The model date is formatted through GetFormattedDate, so bindings receive a string
        /// rather than the date value.
        /// </summary>
        public string LossDate
        {
            get { return GetFormattedDate(_model.LossDate); }
        }
        public string PolicyNumber
        {
            get { return _model.PolicyNumber; }
        }
        public string ClientCode
        {
            get { return _model.ClientCode; }
        }
        public string ClientName
        {
            get { return _model.ClientName; }
        }
        public string CoverageCode
        {
            get { return _model.CoverageCode; }
        }
        public string GaltavexBranchNumber
        {
            get { return _model.GaltavexBranchNumber; }
        }
        /// <summary>
        /// The invoice period dates are stored and notified only; the totals here aren't
        /// recalculated when they change.
        /// </summary>
        public XWDateTime InvoiceFromDate
        {
            get { return _model.InvoiceFromDate; }
            set
            {
                _model.InvoiceFromDate = value;
                OnChange(() => InvoiceFromDate);
            }
        }
        public XWDateTime InvoiceToDate
        {
            get { return _model.InvoiceToDate; }
            set
            {
                _model.InvoiceToDate = value;
                OnChange(() => InvoiceToDate);
            }
        }
        /// <summary>
        /// This is one of four fee methods, with IsFlatRateChecked, IsPercentOfLossChecked and
        /// IsNfipFeeScheduleChecked. Turning it on notifies all four, so the view rereads every
        /// sibling after the model write. Turning it off raises no notification, not even for this
        /// property, yet the totals are still recalculated.
        /// </summary>
        public bool IsTAndEChecked
        {
            get { return _model.IsTAndEChecked; }
            set
            {
                _model.IsTAndEChecked = value;
                if (value)
                {
                    OnChange(() => IsTAndEChecked);
                    OnChange(() => IsFlatRateChecked);
                    OnChange(() => IsPercentOfLossChecked);
                    OnChange(() => IsNfipFeeScheduleChecked);
                }
                CalculateTaxesAndTotals();
            }
        }
        /// <summary>
        /// The rate and hours setters also notify TAndETotal. That read-only figure comes from the
        /// model and can change with either input, and it has no setter of its own to raise the
        /// change.
        /// </summary>
        public double TAndERate
        {
            get { return _model.TAndERate; }
            set
            {
                _model.TAndERate = value;
                OnChange(() => TAndERate);
                OnChange(() => TAndETotal);
                CalculateTaxesAndTotals();
            }
        }
        public double TAndEHours
        {
            get { return _model.TAndEHours; }
            set
            {
                _model.TAndEHours = value;
                OnChange(() => TAndEHours);
                OnChange(() => TAndETotal);
                CalculateTaxesAndTotals();
            }
        }
        /// <summary>
        /// Clerical rate and hours follow the same pattern as T&amp;E rate and hours, but they
        /// notify TAndEClericalTotal instead.
        /// </summary>
        public double TAndEClericalRate
        {
            get { return _model.TAndEClericalRate; }
            set
            {
                _model.TAndEClericalRate = value;
                OnChange(() => TAndEClericalRate);
                OnChange(() => TAndEClericalTotal);
                CalculateTaxesAndTotals();
            }
        }
        public double TAndEClericalHours
        {
            get { return _model.TAndEClericalHours; }
            set
            {
                _model.TAndEClericalHours = value;
                OnChange(() => TAndEClericalHours);
                OnChange(() => TAndEClericalTotal);
                CalculateTaxesAndTotals();
            }
        }
        /// <summary>
        /// Read-only line totals like this one change only when a rate or hours setter notifies
        /// them; nothing in the presenter writes them.
        /// </summary>
        public double TAndETotal
        {
            get { return _model.TAndETotal; }
        }
        public double TAndEClericalTotal
        {
            get { return _model.TAndEClericalTotal; }
        }
        /// <summary>
        /// Each taxable flag only stores, notifies and recalculates. Toggling one refreshes all
        /// seven totals, while the line amounts shown beside it are not notified.
        /// </summary>
        public bool IsTAndETaxable
        {
            get { return _model.IsTAndETaxable; }
            set
            {
                _model.IsTAndETaxable = value;
                OnChange(() => IsTAndETaxable);
                CalculateTaxesAndTotals();
            }
        }
        /// <summary>
        /// This uses the same four-way notification as IsTAndEChecked: all four are notified when
        /// it is set true, and none when it is set false.
        /// </summary>
        public bool IsFlatRateChecked
        {
            get { return _model.IsFlatRateChecked; }
            set
            {
                _model.IsFlatRateChecked = value;
                if (value)
                {
                    OnChange(() => IsTAndEChecked);
                    OnChange(() => IsFlatRateChecked);
                    OnChange(() => IsPercentOfLossChecked);
                    OnChange(() => IsNfipFeeScheduleChecked);
                }
                CalculateTaxesAndTotals();
            }
        }
        /// <summary>
        /// The flat fee has no separate total property, so only the fee itself and the seven sheet
        /// totals are refreshed.
        /// </summary>
        public double FlatRateFee
        {
            get { return _model.FlatRateFee; }
            set
            {
                _model.FlatRateFee = value;
                OnChange(() => FlatRateFee);
                CalculateTaxesAndTotals();
            }
        }
        public bool IsFlatRateTaxable
        {
            get { return _model.IsFlatRateTaxable; }
            set
            {
                _model.IsFlatRateTaxable = value;
                OnChange(() => IsFlatRateTaxable);
                CalculateTaxesAndTotals();
            }
        }
        public bool IsPercentOfLossChecked
        {
            get { return _model.IsPercentOfLossChecked; }
            set
            {
                _model.IsPercentOfLossChecked = value;
                if (value)
                {
                    OnChange(() => IsTAndEChecked);
                    OnChange(() => IsFlatRateChecked);
                    OnChange(() => IsPercentOfLossChecked);
                    OnChange(() => IsNfipFeeScheduleChecked);
                }
                CalculateTaxesAndTotals();
            }
        }
        /// <summary>
        /// Changing the percent recalculates but doesn't notify PercentOfLossTotal here. That total
        /// is refreshed by the notification raised inside CalculateTaxesAndTotals.
        /// </summary>
        public double PercentOfLossPercent
        {
            get { return _model.PercentOfLossPercent; }
            set
            {
                _model.PercentOfLossPercent = value;
                OnChange(() => PercentOfLossPercent);
                CalculateTaxesAndTotals();
            }
        }
        /// <summary>
        /// Unlike the other amount inputs, this setter doesn't recalculate. It only notifies itself
        /// and PercentOfLossTotal, so the seven sheet totals keep their last values until another
        /// setter, Initialized or Refresh runs CalculateTaxesAndTotals.
        /// </summary>
        public double LossAmount
        {
            get { return _model.LossAmount; }
            set
            {
                _model.LossAmount = value;
                OnChange(() => LossAmount); // Done because of a circular dependency.
                OnChange(() => PercentOfLossTotal);
            }
        }
        public double PercentOfLossTotal
        {
            get { return _model.PercentOfLossTotal; }
        }
        public bool IsPercentOfLossTaxable
        {
            get { return _model.IsPercentOfLossTaxable; }
            set
            {
                _model.IsPercentOfLossTaxable = value;
                OnChange(() => IsPercentOfLossTaxable);
                CalculateTaxesAndTotals();
            }
        }
        /// <summary>
        /// This is the fourth fee method, with the same rule: it notifies all four when set true
        /// and none when set false, and it recalculates in both cases.
        /// </summary>
        public bool IsNfipFeeScheduleChecked
        {
            get { return _model.IsNfipFeeScheduleChecked; }
            set
            {
                _model.IsNfipFeeScheduleChecked = value;
                if (value)
                {
                    OnChange(() => IsTAndEChecked);
                    OnChange(() => IsFlatRateChecked);
                    OnChange(() => IsPercentOfLossChecked);
                    OnChange(() => IsNfipFeeScheduleChecked);
                }
                CalculateTaxesAndTotals();
            }
        }
        /// <summary>
        /// This starts a second exclusive-style group of three, with IsErroneousAssignmentChecked
        /// and IsClosedWithoutPaymentChecked. Turning one on notifies all three. Turning one off
        /// notifies none, though the totals are still recalculated.
        /// </summary>
        public bool IsAmountOfEstimateChecked
        {
            get { return _model.IsAmountOfEstimateChecked; }
            set
            {
                _model.IsAmountOfEstimateChecked = value;
                if (value)
                {
                    OnChange(() => IsAmountOfEstimateChecked);
                    OnChange(() => IsErroneousAssignmentChecked);
                    OnChange(() => IsClosedWithoutPaymentChecked);
                }
                CalculateTaxesAndTotals();
            }
        }
        public bool IsErroneousAssignmentChecked
        {
            get { return _model.IsErroneousAssignmentChecked; }
            set
            {
                _model.IsErroneousAssignmentChecked = value;
                if (value)
                {
                    OnChange(() => IsAmountOfEstimateChecked);
                    OnChange(() => IsErroneousAssignmentChecked);
                    OnChange(() => IsClosedWithoutPaymentChecked);
                }
                CalculateTaxesAndTotals();
            }
        }
        public bool IsClosedWithoutPaymentChecked
        {
            get { return _model.IsClosedWithoutPaymentChecked; }
            set
            {
                _model.IsClosedWithoutPaymentChecked = value;
                if (value)
                {
                    OnChange(() => IsAmountOfEstimateChecked);
                    OnChange(() => IsErroneousAssignmentChecked);
                    OnChange(() => IsClosedWithoutPaymentChecked);
                }
                CalculateTaxesAndTotals();
            }
        }
        public bool IsNfipFeeScheduleTaxable
        {
            get { return _model.IsNfipFeeScheduleTaxable; }
            set
            {
                _model.IsNfipFeeScheduleTaxable = value;
                OnChange(() => IsNfipFeeScheduleTaxable);
                CalculateTaxesAndTotals();
            }
        }
        /// <summary>
        /// Like the other inputs, setting this value raises a notification and recalculates
        /// the totals.
        /// </summary>
        public double NfipFee
        {
            get { return _model.NfipFee; }
            set
            {
                _model.NfipFee = value;
                OnChange(() => NfipFee);
                CalculateTaxesAndTotals();
            }
        }
        /// <summary>
        /// This is the master switch for both admin fee rows, so it notifies both enable flags as
        /// well as itself before recalculating.
        /// </summary>
        public bool IsAdminFeeChecked
        {
            get { return _model.IsAdminFeeChecked; }
            set
            {
                _model.IsAdminFeeChecked = value;
                OnChange(() => IsAdminFeeChecked);
                OnChange(() => EnableAdminFeeFlatRateRow);
                OnChange(() => EnableAdminFeePercentRow);
                CalculateTaxesAndTotals();
            }
        }
        /// <summary>
        /// Both rows are notified even though only EnableAdminFeePercentRow reads this flag, so the
        /// view rereads both enable states either way.
        /// </summary>
        public bool IsAdminFeePercentChecked
        {
            get { return _model.IsAdminFeePercentChecked; }
            set
            {
                _model.IsAdminFeePercentChecked = value;
                OnChange(() => IsAdminFeePercentChecked);
                OnChange(() => EnableAdminFeeFlatRateRow);
                OnChange(() => EnableAdminFeePercentRow);
                CalculateTaxesAndTotals();
            }
        }
        /// <summary>
        /// This is computed on every read and has no stored state. For example, IsAdminFeeChecked
        /// true with IsAdminFeePercentChecked false gives false, so the percent row stays disabled
        /// until both are on; the setters feeding it notify it.
        /// </summary>
        public bool EnableAdminFeePercentRow
        {
            get { return IsAdminFeeChecked && IsAdminFeePercentChecked; }
        }
        /// <summary>
        /// This works the same as the percent row but pairs the master flag with
        /// IsAdminFeeFlatRateChecked. All three admin check setters notify it.
        /// </summary>
        public bool EnableAdminFeeFlatRateRow
        {
            get { return IsAdminFeeChecked && IsAdminFeeFlatRateChecked; }
        }
        /// <summary>
        /// The rate recalculates but leaves AdminFeePercentTotal to the notification raised inside
        /// CalculateTaxesAndTotals.
        /// </summary>
        public double AdminFeePercentRate
        {
            get { return _model.AdminFeePercentRate; }
            set
            {
                _model.AdminFeePercentRate = value;
                OnChange(() => AdminFeePercentRate);
                CalculateTaxesAndTotals();
            }
        }
        /// <summary>
        /// This read-only total is notified by BillingAmount's setter and by every recalculation,
        /// never by the rate setter directly.
        /// </summary>
        public double AdminFeePercentTotal
        {
            get { return _model.AdminFeePercentTotal; }
        }
        public bool IsAdminFeePercentTaxable
        {
            get { return _model.IsAdminFeePercentTaxable; }
            set
            {
                _model.IsAdminFeePercentTaxable = value;
                OnChange(() => IsAdminFeePercentTaxable);
                CalculateTaxesAndTotals();
            }
        }
        public bool IsAdminFeeFlatRateChecked
        {
            get { return _model.IsAdminFeeFlatRateChecked; }
            set
            {
                _model.IsAdminFeeFlatRateChecked = value;
                OnChange(() => IsAdminFeeFlatRateChecked);
                OnChange(() => EnableAdminFeeFlatRateRow);
                OnChange(() => EnableAdminFeePercentRow);
                CalculateTaxesAndTotals();
            }
        }
        public double AdminFeeFlatRateAmount
        {
            get { return _model.AdminFeeFlatRateAmount; }
            set
            {
                _model.AdminFeeFlatRateAmount = value;
                OnChange(() => AdminFeeFlatRateAmount);
                CalculateTaxesAndTotals();
            }
        }
        public bool IsAdminFeeFlatRateTaxable
        {
            get { return _model.IsAdminFeeFlatRateTaxable; }
            set
            {
                _model.IsAdminFeeFlatRateTaxable = value;
                OnChange(() => IsAdminFeeFlatRateTaxable);
                CalculateTaxesAndTotals();
            }
        }
        /// <summary>
        /// Like LossAmount, this setter stores the value and notifies itself and
        /// AdminFeePercentTotal, but it doesn't recalculate the seven sheet totals.
        /// </summary>
        public double BillingAmount
        {
            get { return _model.BillingAmount; }
            set
            {
                _model.BillingAmount = value;
                OnChange(() => BillingAmount); // Another circular dependancy.
                OnChange(() => AdminFeePercentTotal);
            }
        }
        /// <summary>
        /// Driving time and additional services each pair a checkbox, a rate, hours and a read-only
        /// total. The rate and hours setters notify the total, and every setter recalculates.
        /// </summary>
        public bool IsDrivingTimeChecked
        {
            get { return _model.IsDrivingTimeChecked; }
            set
            {
                _model.IsDrivingTimeChecked = value;
                OnChange(() => IsDrivingTimeChecked);
                CalculateTaxesAndTotals();
            }
        }
        public double DrivingTimeRate
        {
            get { return _model.DrivingTimeRate; }
            set
            {
                _model.DrivingTimeRate = value;
                OnChange(() => DrivingTimeRate);
                OnChange(() => DrivingTimeTotal);
                CalculateTaxesAndTotals();
            }
        }
        /// <summary>
        /// The hours setter notifies DrivingTimeTotal as well as itself, so the line total is
        /// reread before the sheet totals are recomputed.
        /// </summary>
        public double DrivingTimeHours
        {
            get { return _model.DrivingTimeHours; }
            set
            {
                _model.DrivingTimeHours = value;
                OnChange(() => DrivingTimeHours);
                OnChange(() => DrivingTimeTotal);
                CalculateTaxesAndTotals();
            }
        }
        public double DrivingTimeTotal
        {
            get { return _model.DrivingTimeTotal; }
        }
        public bool IsDrivingTimeTaxable
        {
            get { return _model.IsDrivingTimeTaxable; }
            set
            {
                _model.IsDrivingTimeTaxable = value;
                OnChange(() => IsDrivingTimeTaxable);
                CalculateTaxesAndTotals();
            }
        }
        public bool IsAdditionalServicesChecked
        {
            get { return _model.IsAdditionalServicesChecked; }
            set
            {
                _model.IsAdditionalServicesChecked = value;
                OnChange(() => IsAdditionalServicesChecked);
                CalculateTaxesAndTotals();
            }
        }
        /// <summary>
        /// This is the same rate, hours and total pattern as driving time, notifying
        /// AdditionalServicesTotal.
        /// </summary>
        public double AdditionalServicesRate
        {
            get { return _model.AdditionalServicesRate; }
            set
            {
                _model.AdditionalServicesRate = value;
                OnChange(() => AdditionalServicesRate);
                OnChange(() => AdditionalServicesTotal);
                CalculateTaxesAndTotals();
            }
        }
        public double AdditionalServicesHours
        {
            get { return _model.AdditionalServicesHours; }
            set
            {
                _model.AdditionalServicesHours = value;
                OnChange(() => AdditionalServicesHours);
                OnChange(() => AdditionalServicesTotal);
                CalculateTaxesAndTotals();
            }
        }
        public double AdditionalServicesTotal
        {
            get { return _model.AdditionalServicesTotal; }
        }
        public bool IsAdditionalServicesTaxable
        {
            get { return _model.IsAdditionalServicesTaxable; }
            set
            {
                _model.IsAdditionalServicesTaxable = value;
                OnChange(() => IsAdditionalServicesTaxable);
                CalculateTaxesAndTotals();
            }
        }

        // ~~~~~~~~~~ Expenses ~~~~~~~~~~
        public bool IsMilesChecked
        {
            // Expense lines use the same store, notify and recalculate pattern, and their totals
            // are split into the expense figures rather than the service figures.
            get { return _model.IsMilesChecked; }
            set
            {
                _model.IsMilesChecked = value;
                OnChange(() => IsMilesChecked);
                CalculateTaxesAndTotals();
            }
        }
        /// <summary>
        /// Count, free allowance and price all notify MilesTotal, since that model total can change
        /// with any of them; the setters don't check that the free value stays at or below the
        /// count.
        /// </summary>
        public double MilesCount
        {
            get { return _model.MilesCount; }
            set
            {
                _model.MilesCount = value;
                OnChange(() => MilesCount);
                OnChange(() => MilesTotal);
                CalculateTaxesAndTotals();
            }
        }
        public double MilesFree
        {
            get { return _model.MilesFree; }
            set
            {
                _model.MilesFree = value;
                OnChange(() => MilesFree);
                OnChange(() => MilesTotal);
                CalculateTaxesAndTotals();
            }
        }
        public double MilesPrice
        {
            get { return _model.MilesPrice; }
            set
            {
                _model.MilesPrice = value;
                OnChange(() => MilesPrice);
                OnChange(() => MilesTotal);
                CalculateTaxesAndTotals();
            }
        }
        public double MilesTotal
        {
            get { return _model.MilesTotal; }
        }
        public bool IsMilesTaxable
        {
            get { return _model.IsMilesTaxable; }
            set
            {
                _model.IsMilesTaxable = value;
                OnChange(() => IsMilesTaxable);
                CalculateTaxesAndTotals();
            }
        }

        public bool IsPhotosChecked
        {
            get { return _model.IsPhotosChecked; }
            set
            {
                _model.IsPhotosChecked = value;
                OnChange(() => IsPhotosChecked);
                CalculateTaxesAndTotals();
            }
        }
        /// <summary>
        /// Photos mirror miles: count, free and price each notify PhotosTotal before the
        /// recalculation.
        /// </summary>
        public double PhotosCount
        {
            get { return _model.PhotosCount; }
            set
            {
                _model.PhotosCount = value;
                OnChange(() => PhotosCount);
                OnChange(() => PhotosTotal);
                CalculateTaxesAndTotals();
            }
        }
        public double PhotosFree
        {
            get { return _model.PhotosFree; }
            set
            {
                _model.PhotosFree = value;
                OnChange(() => PhotosFree);
                OnChange(() => PhotosTotal);
                CalculateTaxesAndTotals();
            }
        }
        public double PhotosPrice
        {
            get { return _model.PhotosPrice; }
            set
            {
                _model.PhotosPrice = value;
                OnChange(() => PhotosPrice);
                OnChange(() => PhotosTotal);
                CalculateTaxesAndTotals();
            }
        }
        public double PhotosTotal
        {
            get { return _model.PhotosTotal; }
        }
        public bool IsPhotosTaxable
        {
            get { return _model.IsPhotosTaxable; }
            set
            {
                _model.IsPhotosTaxable = value;
                OnChange(() => IsPhotosTaxable);
                CalculateTaxesAndTotals();
            }
        }

        public bool IsTelephoneChecked
        {
            get { return _model.IsTelephoneChecked; }
            set
            {
                _model.IsTelephoneChecked = value;
                OnChange(() => IsTelephoneChecked);
                CalculateTaxesAndTotals();
            }
        }
        /// <summary>
        /// The telephone amount is entered directly as the line total, so there is no derived total
        /// to notify. Other expenses follow the same pattern.
        /// </summary>
        public double TelephoneTotal
        {
            get { return _model.TelephoneTotal; }
            set
            {
                _model.TelephoneTotal = value;
                OnChange(() => TelephoneTotal);
                CalculateTaxesAndTotals();
            }
        }
        public bool IsTelephoneTaxable
        {
            get { return _model.IsTelephoneTaxable; }
            set
            {
                _model.IsTelephoneTaxable = value;
                OnChange(() => IsTelephoneTaxable);
                CalculateTaxesAndTotals();
            }
        }

        /// <summary>
        /// This is a constant limit for the description box; OtherExpensesDescription's setter
        /// stores longer text as given.
        /// </summary>
        public int OtherExpensesDescriptionMaxLength
        {
            get { return 50; }
        }

        public bool IsOtherExpensesChecked
        {
            get { return _model.IsOtherExpensesChecked; }
            set
            {
                _model.IsOtherExpensesChecked = value;
                OnChange(() => IsOtherExpensesChecked);
                CalculateTaxesAndTotals();
            }
        }
        /// <summary>
        /// The description text is stored and notified only; it feeds no amount, so no
        /// recalculation runs.
        /// </summary>
        public string OtherExpensesDescription
        {
            get { return _model.OtherExpensesDescription; }
            set
            {
                _model.OtherExpensesDescription = value;
                OnChange(() => OtherExpensesDescription);
            }
        }
        public double OtherExpensesTotal
        {
            get { return _model.OtherExpensesTotal; }
            set
            {
                _model.OtherExpensesTotal = value;
                OnChange(() => OtherExpensesTotal);
                CalculateTaxesAndTotals();
            }
        }
        public bool IsOtherExpensesTaxable
        {
            get { return _model.IsOtherExpensesTaxable; }
            set
            {
                _model.IsOtherExpensesTaxable = value;
                OnChange(() => IsOtherExpensesTaxable);
                CalculateTaxesAndTotals();
            }
        }

        /// <summary>
        /// Toggling the tax option or changing its rate recalculates all seven totals, including
        /// ServicesTax and ExpensesTax.
        /// </summary>
        public bool IsStateAndLocalTaxesChecked
        {
            get { return _model.IsStateAndLocalTaxesChecked; }
            set
            {
                _model.IsStateAndLocalTaxesChecked = value;
                OnChange(() => IsStateAndLocalTaxesChecked);
                CalculateTaxesAndTotals();
            }
        }
        public double StateAndLocalTaxesRate
        {
            get { return _model.StateAndLocalTaxesRate; }
            set
            {
                _model.StateAndLocalTaxesRate = value;
                OnChange(() => StateAndLocalTaxesRate);
                CalculateTaxesAndTotals();
            }
        }

        /// <summary>
        /// This is marked CanBeNull, so callers must handle a null explanation; the setter passes
        /// null through to the model unchanged.
        /// </summary>
        [CanBeNull]
        public string ExplanationOfCharges
        {
            get { return _model.ExplanationOfCharges; }
            set
            {
                _model.ExplanationOfCharges = value;
                OnChange(() => ExplanationOfCharges);
            }
        }

        /// <summary>
        /// These are output totals. Their setters only store and notify, and each value is replaced
        /// on the next recalculation, so anything written directly is overwritten then.
        /// </summary>
        public double ServicesSubtotal
        {
            get { return _servicesSubtotal; }
            set
            {
                _servicesSubtotal = value;
                OnChange(() => ServicesSubtotal);
            }
        }
        public double ServicesTax
        {
            get { return _servicesTax; }
            set
            {
                _servicesTax = value;
                OnChange(() => ServicesTax);
            }
        }
        public double ServicesTotal
        {
            get { return _servicesTotal; }
            set
            {
                _servicesTotal = value;
                OnChange(() => ServicesTotal);
            }
        }
        public double ExpensesSubtotal
        {
            get { return _expensesSubtotal; }
            set
            {
                _expensesSubtotal = value;
                OnChange(() => ExpensesSubtotal);
            }
        }
        public double ExpensesTax
        {
            get { return _expensesTax; }
            set
            {
                _expensesTax = value;
                OnChange(() => ExpensesTax);
            }
        }
        public double ExpensesTotal
        {
            get { return _expensesTotal; }
            set
            {
                _expensesTotal = value;
                OnChange(() => ExpensesTotal);
            }
        }
        /// <summary>
        /// AmountDue is the last value assigned in CalculateTaxesAndTotals, so it is notified after
        /// every subtotal, tax and total.
        /// </summary>
        public double AmountDue
        {
            get { return _amountDue; }
            set
            {
                _amountDue = value;
                OnChange(() => AmountDue);
            }
        }

        #endregion PROPERTIES

        /// <summary>
        /// Every input setter above except LossAmount and BillingAmount calls this, as do
        /// Initialized, the schedule-load callback and Refresh. The four notifications run before
        /// the results are assigned, so the view rereads BillingAmount, LossAmount and their totals
        /// on each recalculation, since those two setters never recalculate.
        /// </summary>
        void CalculateTaxesAndTotals()
        {
            double serviceSub, serviceTax, serviceTotal;
            double expSub, expTax, expTotal;
            double amountDue;

            // The results come back through out parameters into locals. Nothing is written to the
            // presenter until the call returns, so an exception here leaves all seven totals as
            // they were.
            FloodFormUtils.CalculateBSTaxesAndTotals(EstData, out serviceSub, out serviceTax, out serviceTotal, out expSub, out expTax, out expTotal, out amountDue);

            OnChange(() => BillingAmount ); // Added because of circular dependency
            OnChange(() => AdminFeePercentTotal); // Same circular dependancy.
            OnChange(() => LossAmount); // Same circular dependancy.
            OnChange(() => PercentOfLossTotal); // Same circular dependancy.

            // The results are assigned through the properties, not the fields, so each value
            // raises its own notification in the order listed.
            ServicesSubtotal = serviceSub;
            ServicesTax = serviceTax;
            ServicesTotal = serviceTotal;
            ExpensesSubtotal = expSub;
            ExpensesTax = expTax;
            ExpensesTotal = expTotal;
            AmountDue = amountDue;
        }

        #region OVERRIDE METHODS

        /// <summary>
        /// The base refresh runs first, then the totals are recomputed so they match the data as it
        /// stands after the refresh.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
            CalculateTaxesAndTotals();
        }

        /// <summary>
        /// A new editor presenter and model are built on every call, wrapping EstData.Xm8State.
        /// NotNull holds because the result comes straight from new.
        /// </summary>
        [NotNull]
        public RtfEditorPresenter GetRtfEditorPresenter()
        {
            return new RtfEditorPresenter(new RtfEditorModel(EstData.Xm8State));
        }

        /// <summary>
        /// This method and the next are overridden with empty bodies, so calling them on this sheet
        /// does nothing.
        /// </summary>
        public override void SaveMergeDocsList() {}

        public override void UpdateImageCountIfNecessary(){}

        #endregion OVERRIDE METHODS

    }
}
