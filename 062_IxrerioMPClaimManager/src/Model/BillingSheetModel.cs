/*
 * Exposes one claim's billing sheet, stored under EstData.ClaimInfo.BillingSheet, as flat
 * properties, next to read-only claim, policy, adjuster and client fields taken from other parts
 * of EstData. Nearly every editable property follows one pattern: compare the new value with the
 * getter, return early when it is unchanged, otherwise write the value and set EstData.Changed to
 * true. LossAmount and BillingAmount are the exceptions; they write straight through and never set
 * the flag. The FirstTime state from the base model is filled by UpdateFirstTime in the
 * constructor and again after each InvoiceNumber write, and it decides which source InvoiceNumber
 * reads. Template chooses between two report template names using IsGaltavex.
 */
using Core.MP;
using Core.Data.Res;
using Core.Rpt.Data;
using Core.Rpt.Res;
using Core.Interface.ITables;
using Core.Sys;

using Ixrerio.Busi;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.Res;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Busi.EstimateData;
using Ixrerio.MP.Global;
using Ixrerio.Rpt.XVAB;
using Ixrerio.Rpt.DataParse;
using Core.Data;

namespace Ixrerio.MP.ClaimManager.Model
{
  /// <summary>
  /// Holds no fields of its own. Every value is read from or written to the EstData given to the
  /// base constructor, so two models built on the same EstData see each other's edits.
  /// </summary>
  public class BillingSheetModel : ClaimManagerModel
  {
    /// <summary>
    /// Constructs the model.
    /// </summary>
    public BillingSheetModel([NotNull]EstData estData) : base(estData)
    {
      // IsGaltavex is fixed here and never reassigned, so the Template choice stays the same for
      // this model's lifetime.
      IsGaltavex = CoreStateBase.IsGaltavexCompanyType(EstData.Xm8State);
      // Runs after the base constructor has set up EstData, so FirstTime is set before any view
      // reads InvoiceNumber.
      UpdateFirstTime();
    }

    /// <summary>
    /// Nothing in this class writes this property outside the constructor. The private setter keeps
    /// callers from changing it, which keeps Template fixed.
    /// </summary>
    public bool IsGaltavex
    {
      get;
      private set;
    }

    #region Public Properties
    /// <summary>
    /// These read-only pass-throughs have no setters and never touch EstData.Changed, so the sheet
    /// can show these values but cannot edit them.
    /// </summary>
    public bool IsFemaFlood { get { return EstData.Info.IsFemaFlood; } }

    /// <summary>
    /// Reads the same Adm.FileNumber that InvoiceNumber shows while FirstTime is true.
    /// </summary>
    public string AdjusterFileNumber { get { return EstData.Adm.FileNumber; } }

    public string AdjusterName { get { return EstData.Contacts.ClaimRep.Name; } }

    public string AdjusterNumber { get { return EstData.Contacts.ClaimRep.AdjusterNumber; } }

    public string Attention
    {
      get { return EstData.ClaimInfo.BillingSheet.Attention; }
      set
      {
        // Returning early on an equal string keeps a view that writes back unchanged text from
        // marking the estimate as changed.
        if (value == Attention)
          return;
        EstData.ClaimInfo.BillingSheet.Attention = value;
        EstData.Changed = true;
      }
    }

    public string ClaimNumber { get { return EstData.Adm.CoverageLossInfo.Claim; } }

    public string InsuredName { get { return EstData.Contacts.Client.Name; } }

    public string InvoiceNumber
    {
      // While FirstTime is true (the billing sheet has not run), the file number is shown in place
      // of the stored InvoiceNum. For example, with FileNumber "A1" and a sheet that has never
      // run, this returns "A1" whatever InvoiceNum holds.
      get { return FirstTime ? EstData.Adm.FileNumber : EstData.ClaimInfo.BillingSheet.InvoiceNum; }
      set
      {
        // The comparison uses the getter, so it follows the same FirstTime rule. If FirstTime is
        // true and the value equals FileNumber, the setter returns without writing InvoiceNum.
        if (value == InvoiceNumber)
          return;
        EstData.ClaimInfo.BillingSheet.InvoiceNum = value;
        // Re-reads HasBillingSheetRun right after the write, so the getter switches to the stored
        // InvoiceNum as soon as that check reports the sheet has run.
        UpdateFirstTime();
        EstData.Changed = true;
      }
    }

    public XWDateTime LossDate { get { return EstData.Adm.DateOfLoss; } }

    public string PolicyNumber { get { return EstData.Adm.CoverageLossInfo.Policy; } }

    public string ClientCode { get { return EstData.Adm.ClientCode; } }
    
    /// <summary>
    /// Reads the client description through AdminInfo.ClientDoc, not through Adm.ClientCode like
    /// ClientCode above.
    /// </summary>
    public string ClientName { get { return EstData.ClaimInfo.AdminInfo.ClientDoc.ClientDesc; } }

    public string CoverageCode { get { return EstData.ClaimInfo.AdminInfo.Coverage; } }

    /// <summary>
    /// Reads Adm.BranchNumber whatever the value of IsGaltavex.
    /// </summary>
    public string GaltavexBranchNumber { get { return EstData.Adm.BranchNumber; } }

    public XWDateTime InvoiceFromDate
    {
      get { return EstData.ClaimInfo.BillingSheet.InvoiceDateFrom; }
      set
      {
        // A null value is dropped, so this setter can replace the start date but never clear it.
        if (value == null || value == InvoiceFromDate)
          return;
        EstData.ClaimInfo.BillingSheet.InvoiceDateFrom = value;
        EstData.Changed = true;
      }
    }

    public XWDateTime InvoiceToDate
    {
      get { return EstData.ClaimInfo.BillingSheet.InvoiceDateTo; }
      set
      {
        // A null value is dropped here too, so the end date cannot be cleared through this
        // property.
        if (value == null || value == InvoiceToDate)
          return;
        EstData.ClaimInfo.BillingSheet.InvoiceDateTo = value;
        EstData.Changed = true;
      }
    }

    /// <summary>
    /// The TAndE group has a checked flag, an hours and a rate pair for regular and for clerical
    /// time, read-only totals and a taxable flag. Each setter writes only its own field.
    /// </summary>
    public bool IsTAndEChecked
    {
      get { return EstData.ClaimInfo.BillingSheet.TAndE.IsChecked; }
      set
      {
        if (value == IsTAndEChecked)
          return;
        EstData.ClaimInfo.BillingSheet.TAndE.IsChecked = value;
        EstData.Changed = true;
      }
    }

    public double TAndERate
    {
      get { return EstData.ClaimInfo.BillingSheet.TAndE.Rate; }
      set
      {
        // A double counts as unchanged when SysMath.CompareDoubles returns 0. In that case nothing
        // is written and the Changed flag stays as it was.
        if (SysMath.CompareDoubles(value, TAndERate) == 0)
          return;
        EstData.ClaimInfo.BillingSheet.TAndE.Rate = value;
        EstData.Changed = true;
      }
    }

    public double TAndEHours
    {
      get { return EstData.ClaimInfo.BillingSheet.TAndE.Hours; }
      set
      {
        if (SysMath.CompareDoubles(value, TAndEHours) == 0)
          return;
        EstData.ClaimInfo.BillingSheet.TAndE.Hours = value;
        EstData.Changed = true;
      }
    }

    public double TAndEClericalHours
    {
      get { return EstData.ClaimInfo.BillingSheet.TAndE.ClericalHours; }
      set
      {
        if (SysMath.CompareDoubles(value, TAndEClericalHours) == 0)
          return;
        EstData.ClaimInfo.BillingSheet.TAndE.ClericalHours = value;
        EstData.Changed = true;
      }
    }

    public double TAndEClericalRate
    {
      get { return EstData.ClaimInfo.BillingSheet.TAndE.ClericalRate; }
      set
      {
        if (SysMath.CompareDoubles(value, TAndEClericalRate) == 0)
          return;
        EstData.ClaimInfo.BillingSheet.TAndE.ClericalRate = value;
        EstData.Changed = true;
      }
    }

    /// <summary>
    /// TAndETotal and TAndEClericalTotal have no setters. This class only reads them and never
    /// computes them from hours and rate.
    /// </summary>
    public double TAndETotal { get { return EstData.ClaimInfo.BillingSheet.TAndE.Total; } }

    public double TAndEClericalTotal { get { return EstData.ClaimInfo.BillingSheet.TAndE.ClericalTotal; } }

    public bool IsTAndETaxable
    {
      get { return EstData.ClaimInfo.BillingSheet.TAndE.IsTaxable; }
      set
      {
        if (value == IsTAndETaxable)
          return;
        EstData.ClaimInfo.BillingSheet.TAndE.IsTaxable = value;
        EstData.Changed = true;
      }
    }
    
    public bool IsFlatRateChecked
    {
      get { return EstData.ClaimInfo.BillingSheet.FlatRate.IsChecked; }
      set
      {
        if (value == IsFlatRateChecked)
          return;
        EstData.ClaimInfo.BillingSheet.FlatRate.IsChecked = value;
        EstData.Changed = true;
      }
    }

    /// <summary>
    /// FlatRateFee is the single amount for the flat-rate option. It has no hours or rate parts.
    /// </summary>
    public double FlatRateFee
    {
      get { return EstData.ClaimInfo.BillingSheet.FlatRate.Fee; }
      set
      {
        if (SysMath.CompareDoubles(value, FlatRateFee) == 0)
          return;
        EstData.ClaimInfo.BillingSheet.FlatRate.Fee = value;
        EstData.Changed = true;
      }
    }

    public bool IsFlatRateTaxable
    {
      get { return EstData.ClaimInfo.BillingSheet.FlatRate.IsTaxable; }
      set
      {
        if (value == IsFlatRateTaxable)
          return;
        EstData.ClaimInfo.BillingSheet.FlatRate.IsTaxable = value;
        EstData.Changed = true;
      }
    }

    public bool IsPercentOfLossChecked
    {
      // The getter asks FloodFormUtils.IsBillingSheetPctOfLossChecked, but the setter writes the
      // raw PctOfLoss.IsChecked flag, so the two can differ. If the helper returns true while the
      // raw flag is false, assigning true returns early and the raw flag stays false.
      get { return FloodFormUtils.IsBillingSheetPctOfLossChecked(EstData.ClaimInfo.BillingSheet); }
      set
      {
        if (value == IsPercentOfLossChecked)
          return;
        EstData.ClaimInfo.BillingSheet.PctOfLoss.IsChecked = value;
        EstData.Changed = true;
      }
    }

    public double PercentOfLossPercent
    {
      get { return EstData.ClaimInfo.BillingSheet.PctOfLoss.Percent; }
      set
      {
        // PercentOfLossPercent is the percentage input. PercentOfLossTotal below is read-only.
        if (SysMath.CompareDoubles(value, PercentOfLossPercent) == 0)
          return;
        EstData.ClaimInfo.BillingSheet.PctOfLoss.Percent = value;
        EstData.Changed = true;
      }
    }
    
    /// <summary>
    /// The setter has no equality check and does not set EstData.Changed, so assigning a loss
    /// amount alone does not mark the estimate as changed.
    /// </summary>
    public double LossAmount
    {
      get { return EstData.ClaimInfo.BillingSheet.PctOfLoss.Loss; }
      set { EstData.ClaimInfo.BillingSheet.PctOfLoss.Loss = value; }
    }

    /// <summary>
    /// Stored under AdminFeeWithFlatFee.PercentFee, not PctOfLoss. Like LossAmount, it writes
    /// without a comparison and without setting EstData.Changed.
    /// </summary>
    public double BillingAmount
    {
      get { return EstData.ClaimInfo.BillingSheet.AdminFeeWithFlatFee.PercentFee.BillingAmount; }
      set { EstData.ClaimInfo.BillingSheet.AdminFeeWithFlatFee.PercentFee.BillingAmount = value; }
    }

    public double PercentOfLossTotal { get { return EstData.ClaimInfo.BillingSheet.PctOfLoss.Total; } }

    public bool IsPercentOfLossTaxable
    {
      get { return EstData.ClaimInfo.BillingSheet.PctOfLoss.IsTaxable; }
      set
      {
        if (value == IsPercentOfLossTaxable)
          return;
        EstData.ClaimInfo.BillingSheet.PctOfLoss.IsTaxable = value;
        EstData.Changed = true;
      }
    }

    /// <summary>
    /// The NFIP fee schedule has an on/off flag, one FeeType with three choices exposed as three
    /// booleans below, a taxable flag and a fee.
    /// </summary>
    public bool IsNfipFeeScheduleChecked
    {
      get { return EstData.ClaimInfo.BillingSheet.NfipFeeSchedule.IsChecked; }
      set
      {
        if (value == IsNfipFeeScheduleChecked)
          return;
        EstData.ClaimInfo.BillingSheet.NfipFeeSchedule.IsChecked = value;
        EstData.Changed = true;
      }
    }
    
    public bool IsAmountOfEstimateChecked
    {
      // This and the two properties after it are all derived from the single FeeType field, so at
      // most one of them reads true at a time.
      get { return EstData.ClaimInfo.BillingSheet.NfipFeeSchedule.FeeType == NfipFeeType.AmountOfEstimate; }
      set
      {
        // Works like a radio button: only a true value acts, and assigning false is ignored. A
        // choice is cleared by setting a different one. For example, with FeeType
        // AmountOfEstimate, setting IsErroneousAssignmentChecked to true changes FeeType, and this
        // property then reads false.
        if (value == true && IsAmountOfEstimateChecked != true)
        {
          EstData.ClaimInfo.BillingSheet.NfipFeeSchedule.FeeType = NfipFeeType.AmountOfEstimate;
          EstData.Changed = true;
        }
      }
    }
    
    public bool IsErroneousAssignmentChecked
    {
      get { return EstData.ClaimInfo.BillingSheet.NfipFeeSchedule.FeeType == NfipFeeType.ErroneousAssignment; }
      set
      {
        // A false value does nothing here. An existing ErroneousAssignment choice stays until
        // another fee type is set to true.
        if (value == true && IsErroneousAssignmentChecked != true)
        {
          EstData.ClaimInfo.BillingSheet.NfipFeeSchedule.FeeType = NfipFeeType.ErroneousAssignment;
          EstData.Changed = true;
        }
      }
    }
    
    public bool IsClosedWithoutPaymentChecked
    {
      get { return EstData.ClaimInfo.BillingSheet.NfipFeeSchedule.FeeType == NfipFeeType.ClosedWithoutPayment; }
      set
      {
        // As with the other two fee types, only a transition to true writes FeeType and marks the
        // estimate changed.
        if (value == true && IsClosedWithoutPaymentChecked != true)
        {
          EstData.ClaimInfo.BillingSheet.NfipFeeSchedule.FeeType = NfipFeeType.ClosedWithoutPayment;
          EstData.Changed = true;
        }
      }
    }

    public bool IsNfipFeeScheduleTaxable
    {
      get { return EstData.ClaimInfo.BillingSheet.NfipFeeSchedule.IsTaxable; }
      set
      {
        if (value == IsNfipFeeScheduleTaxable)
          return;
        EstData.ClaimInfo.BillingSheet.NfipFeeSchedule.IsTaxable = value;
        EstData.Changed = true;
      }
    }
    
    public double NfipFee
    {
      get { return EstData.ClaimInfo.BillingSheet.NfipFeeSchedule.Fee; }
      set
      {
        // Uses SysMath.DoubleEQ for the unchanged test, where the other double setters use
        // CompareDoubles equal to 0.
        if (SysMath.DoubleEQ(value, NfipFee))
          return;
        EstData.ClaimInfo.BillingSheet.NfipFeeSchedule.Fee = value;
        EstData.Changed = true;
      }
    }

    /// <summary>
    /// The admin fee has its own checked flag plus independent percent and flat-rate sub-flags.
    /// None of these setters clears the others, so both sub-options can be on at once.
    /// </summary>
    public bool IsAdminFeeChecked
    {
      get { return EstData.ClaimInfo.BillingSheet.AdminFeeWithFlatFee.IsChecked; }
      set
      {
        if (value == IsAdminFeeChecked)
          return;
        EstData.ClaimInfo.BillingSheet.AdminFeeWithFlatFee.IsChecked = value;
        EstData.Changed = true;
      }
    }

    public bool IsAdminFeePercentChecked
    {
      get { return EstData.ClaimInfo.BillingSheet.AdminFeeWithFlatFee.PercentChecked; }
      set
      {
        if (value == IsAdminFeePercentChecked)
          return;
        EstData.ClaimInfo.BillingSheet.AdminFeeWithFlatFee.PercentChecked = value;
        EstData.Changed = true;
      }
    }

    public double AdminFeePercentRate
    {
      get { return EstData.ClaimInfo.BillingSheet.AdminFeeWithFlatFee.PercentFee.Percent; }
      set
      {
        // Writes the percentage under PercentFee, the same object that holds BillingAmount and the
        // read-only AdminFeePercentTotal.
        if (SysMath.CompareDoubles(value, AdminFeePercentRate) == 0)
          return;
        EstData.ClaimInfo.BillingSheet.AdminFeeWithFlatFee.PercentFee.Percent = value;
        EstData.Changed = true;
      }
    }

    public double AdminFeePercentTotal { get { return EstData.ClaimInfo.BillingSheet.AdminFeeWithFlatFee.PercentFee.Total; } }

    public bool IsAdminFeePercentTaxable
    {
      get { return EstData.ClaimInfo.BillingSheet.AdminFeeWithFlatFee.PercentFee.IsTaxable; }
      set
      {
        if (value == IsAdminFeePercentTaxable)
          return;
        EstData.ClaimInfo.BillingSheet.AdminFeeWithFlatFee.PercentFee.IsTaxable = value;
        EstData.Changed = true;
      }
    }

    public bool IsAdminFeeFlatRateChecked
    {
      get { return EstData.ClaimInfo.BillingSheet.AdminFeeWithFlatFee.FlatRate.IsChecked; }
      set
      {
        if (value == IsAdminFeeFlatRateChecked)
          return;
        EstData.ClaimInfo.BillingSheet.AdminFeeWithFlatFee.FlatRate.IsChecked = value;
        EstData.Changed = true;
      }
    }

    /// <summary>
    /// The admin flat-rate amount is separate from FlatRateFee above. It lives under
    /// AdminFeeWithFlatFee.FlatRate.
    /// </summary>
    public double AdminFeeFlatRateAmount
    {
      get { return EstData.ClaimInfo.BillingSheet.AdminFeeWithFlatFee.FlatRate.Fee; }
      set
      {
        if (SysMath.CompareDoubles(value, AdminFeeFlatRateAmount) == 0)
          return;
        EstData.ClaimInfo.BillingSheet.AdminFeeWithFlatFee.FlatRate.Fee = value;
        EstData.Changed = true;
      }
    }

    public bool IsAdminFeeFlatRateTaxable
    {
      get { return EstData.ClaimInfo.BillingSheet.AdminFeeWithFlatFee.FlatRate.IsTaxable; }
      set
      {
        if (value == IsAdminFeeFlatRateTaxable)
          return;
        EstData.ClaimInfo.BillingSheet.AdminFeeWithFlatFee.FlatRate.IsTaxable = value;
        EstData.Changed = true;
      }
    }
        
    /// <summary>
    /// Driving time follows the hours-and-rate pattern, with a read-only DrivingTimeTotal and no
    /// clerical part.
    /// </summary>
    public bool IsDrivingTimeChecked
    {
      get { return EstData.ClaimInfo.BillingSheet.DrivingTime.IsChecked; }
      set
      {
        if (value == IsDrivingTimeChecked)
          return;
        EstData.ClaimInfo.BillingSheet.DrivingTime.IsChecked = value;
        EstData.Changed = true;
      }
    }

    public double DrivingTimeRate
    {
      get { return EstData.ClaimInfo.BillingSheet.DrivingTime.Rate; }
      set
      {
        if (SysMath.CompareDoubles(value, DrivingTimeRate) == 0)
          return;
        EstData.ClaimInfo.BillingSheet.DrivingTime.Rate = value;
        EstData.Changed = true;
      }
    }

    public double DrivingTimeHours
    {
      get { return EstData.ClaimInfo.BillingSheet.DrivingTime.Hours; }
      set
      {
        if (SysMath.CompareDoubles(value, DrivingTimeHours) == 0)
          return;
        EstData.ClaimInfo.BillingSheet.DrivingTime.Hours = value;
        EstData.Changed = true;
      }
    }

    public double DrivingTimeTotal { get { return EstData.ClaimInfo.BillingSheet.DrivingTime.Total; } }

    public bool IsDrivingTimeTaxable
    {
      get { return EstData.ClaimInfo.BillingSheet.DrivingTime.IsTaxable; }
      set
      {
        if (value == IsDrivingTimeTaxable)
          return;
        EstData.ClaimInfo.BillingSheet.DrivingTime.IsTaxable = value;
        EstData.Changed = true;
      }
    }

    /// <summary>
    /// Additional services follow the same hours-and-rate pattern as driving time, but are stored
    /// in AddlServices.
    /// </summary>
    public bool IsAdditionalServicesChecked
    {
      get { return EstData.ClaimInfo.BillingSheet.AddlServices.IsChecked; }
      set
      {
        if (value == IsAdditionalServicesChecked)
          return;
        EstData.ClaimInfo.BillingSheet.AddlServices.IsChecked = value;
        EstData.Changed = true;
      }
    }

    public double AdditionalServicesRate
    {
      get { return EstData.ClaimInfo.BillingSheet.AddlServices.Rate; }
      set
      {
        if (SysMath.CompareDoubles(value, AdditionalServicesRate) == 0)
          return;
        EstData.ClaimInfo.BillingSheet.AddlServices.Rate = value;
        EstData.Changed = true;
      }
    }

    public double AdditionalServicesHours
    {
      get { return EstData.ClaimInfo.BillingSheet.AddlServices.Hours; }
      set
      {
        if (SysMath.CompareDoubles(value, AdditionalServicesHours) == 0)
          return;
        EstData.ClaimInfo.BillingSheet.AddlServices.Hours = value;
        EstData.Changed = true;
      }
    }

    public double AdditionalServicesTotal { get { return EstData.ClaimInfo.BillingSheet.AddlServices.Total; } }

    public bool IsAdditionalServicesTaxable
    {
      get { return EstData.ClaimInfo.BillingSheet.AddlServices.IsTaxable; }
      set
      {
        if (value == IsAdditionalServicesTaxable)
          return;
        EstData.ClaimInfo.BillingSheet.AddlServices.IsTaxable = value;
        EstData.Changed = true;
      }
    }
    
    public bool IsMilesChecked
    {
      get { return EstData.ClaimInfo.BillingSheet.Miles.IsChecked; }
      set
      {
        if (value == IsMilesChecked)
          return;
        EstData.ClaimInfo.BillingSheet.Miles.IsChecked = value;
        EstData.Changed = true;
      }
    }

    /// <summary>
    /// MilesCount maps to Miles.Total (the miles entered), while MilesTotal below maps to
    /// Miles.TotalExpense. In this group "Total" in the storage names a count, not money.
    /// </summary>
    public double MilesCount
    {
      get { return EstData.ClaimInfo.BillingSheet.Miles.Total; }
      set
      {
        if (SysMath.CompareDoubles(value, MilesCount) == 0)
          return;
        EstData.ClaimInfo.BillingSheet.Miles.Total = value;
        EstData.Changed = true;
      }
    }

    /// <summary>
    /// MilesFree is stored next to the count and the price. Any deduction from the count happens
    /// outside this class.
    /// </summary>
    public double MilesFree
    {
      get { return EstData.ClaimInfo.BillingSheet.Miles.Free; }
      set
      {
        if (SysMath.CompareDoubles(value, MilesFree) == 0)
          return;
        EstData.ClaimInfo.BillingSheet.Miles.Free = value;
        EstData.Changed = true;
      }
    }

    public double MilesPrice
    {
      get { return EstData.ClaimInfo.BillingSheet.Miles.Price; }
      set
      {
        if (SysMath.CompareDoubles(value, MilesPrice) == 0)
          return;
        EstData.ClaimInfo.BillingSheet.Miles.Price = value;
        EstData.Changed = true;
      }
    }

    /// <summary>
    /// This is read-only, and nothing in this class derives it from the count, free and price
    /// fields.
    /// </summary>
    public double MilesTotal { get { return EstData.ClaimInfo.BillingSheet.Miles.TotalExpense; } }

    public bool IsMilesTaxable
    {
      get { return EstData.ClaimInfo.BillingSheet.Miles.IsTaxable; }
      set
      {
        if (value == IsMilesTaxable)
          return;
        EstData.ClaimInfo.BillingSheet.Miles.IsTaxable = value;
        EstData.Changed = true;
      }
    }

    public bool IsPhotosChecked
    {
      get { return EstData.ClaimInfo.BillingSheet.Photos.IsChecked; }
      set
      {
        if (value == IsPhotosChecked)
          return;
        EstData.ClaimInfo.BillingSheet.Photos.IsChecked = value;
        EstData.Changed = true;
      }
    }

    /// <summary>
    /// As with miles, PhotosCount is stored in Photos.Total and the read-only PhotosTotal reads
    /// Photos.TotalExpense.
    /// </summary>
    public double PhotosCount
    {
      get { return EstData.ClaimInfo.BillingSheet.Photos.Total; }
      set
      {
        if (SysMath.CompareDoubles(value, PhotosCount) == 0)
          return;
        EstData.ClaimInfo.BillingSheet.Photos.Total = value;
        EstData.Changed = true;
      }
    }

    public double PhotosFree
    {
      get { return EstData.ClaimInfo.BillingSheet.Photos.Free; }
      set
      {
        if (SysMath.CompareDoubles(value, PhotosFree) == 0)
          return;
        EstData.ClaimInfo.BillingSheet.Photos.Free = value;
        EstData.Changed = true;
      }
    }

    public double PhotosPrice
    {
      get { return EstData.ClaimInfo.BillingSheet.Photos.Price; }
      set
      {
        if (SysMath.CompareDoubles(value, PhotosPrice) == 0)
          return;
        EstData.ClaimInfo.BillingSheet.Photos.Price = value;
        EstData.Changed = true;
      }
    }

    public double PhotosTotal { get { return EstData.ClaimInfo.BillingSheet.Photos.TotalExpense; } }

    public bool IsPhotosTaxable
    {
      get { return EstData.ClaimInfo.BillingSheet.Photos.IsTaxable; }
      set
      {
        if (value == IsPhotosTaxable)
          return;
        EstData.ClaimInfo.BillingSheet.Photos.IsTaxable = value;
        EstData.Changed = true;
      }
    }

    public bool IsTelephoneChecked
    {
      get { return EstData.ClaimInfo.BillingSheet.Phone.IsChecked; }
      set
      {
        if (value == IsTelephoneChecked)
          return;
        EstData.ClaimInfo.BillingSheet.Phone.IsChecked = value;
        EstData.Changed = true;
      }
    }

    /// <summary>
    /// Telephone has no rate or quantity here. The total is entered directly and stored as given.
    /// </summary>
    public double TelephoneTotal
    {
      get { return EstData.ClaimInfo.BillingSheet.Phone.Total; }
      set
      {
        if (SysMath.CompareDoubles(value, TelephoneTotal) == 0)
          return;
        EstData.ClaimInfo.BillingSheet.Phone.Total = value;
        EstData.Changed = true;
      }
    }

    public bool IsTelephoneTaxable
    {
      get { return EstData.ClaimInfo.BillingSheet.Phone.IsTaxable; }
      set
      {
        if (value == IsTelephoneTaxable)
          return;
        EstData.ClaimInfo.BillingSheet.Phone.IsTaxable = value;
        EstData.Changed = true;
      }
    }
    
    public bool IsOtherExpensesChecked
    {
      get { return EstData.ClaimInfo.BillingSheet.OtherExpenses.IsChecked; }
      set
      {
        if (value == IsOtherExpensesChecked)
          return;
        EstData.ClaimInfo.BillingSheet.OtherExpenses.IsChecked = value;
        EstData.Changed = true;
      }
    }

    /// <summary>
    /// The only text field in the expense items.
    /// </summary>
    public string OtherExpensesDescription
    {
      get { return EstData.ClaimInfo.BillingSheet.OtherExpenses.Desc; }
      set
      {
        // A null value is ignored, so this setter never stores null. ExplanationOfCharges, by
        // contrast, accepts null.
        if (value == null || value == OtherExpensesDescription)
          return;
        EstData.ClaimInfo.BillingSheet.OtherExpenses.Desc = value;
        EstData.Changed = true;
      }
    }

    /// <summary>
    /// Like telephone, other expenses take a single entered total with no rate or quantity.
    /// </summary>
    public double OtherExpensesTotal
    {
      get { return EstData.ClaimInfo.BillingSheet.OtherExpenses.Total; }
      set
      {
        if (SysMath.CompareDoubles(value, OtherExpensesTotal) == 0)
          return;
        EstData.ClaimInfo.BillingSheet.OtherExpenses.Total = value;
        EstData.Changed = true;
      }
    }

    public bool IsOtherExpensesTaxable
    {
      get { return EstData.ClaimInfo.BillingSheet.OtherExpenses.IsTaxable; }
      set
      {
        if (value == IsOtherExpensesTaxable)
          return;
        EstData.ClaimInfo.BillingSheet.OtherExpenses.IsTaxable = value;
        EstData.Changed = true;
      }
    }

    /// <summary>
    /// Taxes are one sheet-wide flag and percentage on BillingSheet, while each item above keeps
    /// its own IsTaxable flag.
    /// </summary>
    public bool IsStateAndLocalTaxesChecked
    {
      get { return EstData.ClaimInfo.BillingSheet.TaxesChecked; }
      set
      {
        if (value == IsStateAndLocalTaxesChecked)
          return;
        EstData.ClaimInfo.BillingSheet.TaxesChecked = value;
        EstData.Changed = true;
      }
    }

    public double StateAndLocalTaxesRate
    {
      get { return EstData.ClaimInfo.BillingSheet.TaxesPercent; }
      set
      {
        // The tax rate uses the same unchanged test as the other doubles. It is stored in
        // TaxesPercent on the sheet itself.
        if (SysMath.CompareDoubles(value, StateAndLocalTaxesRate) == 0)
          return;
        EstData.ClaimInfo.BillingSheet.TaxesPercent = value;
        EstData.Changed = true;
      }
    }

    /// <summary>
    /// Unlike OtherExpensesDescription, this setter lets null through, so the explanation can be
    /// cleared.
    /// </summary>
    [CanBeNull]
    public string ExplanationOfCharges
    {
      get { return EstData.ClaimInfo.BillingSheet.ExplanationOfCharges; }
      set
      {
        if (value == ExplanationOfCharges)
          return;
        EstData.ClaimInfo.BillingSheet.ExplanationOfCharges = value;
        EstData.Changed = true;
      }
    }
    #endregion

    /// <summary>
    /// FirstTime is true exactly when HasBillingSheetRun returns false. In this class it is called
    /// only from the constructor and the InvoiceNumber setter, so it is refreshed at no other
    /// point.
    /// </summary>
    private void UpdateFirstTime() { FirstTime = !EstData.ClaimInfo.HasBillingSheetRun(); }

    /// <summary>
    /// Picks the report template from IsGaltavex. That flag is read once in the constructor, so a
    /// company-type change after construction does not switch the template.
    /// </summary>
    public override string Template { get { return IsGaltavex ? "BILLING_SHEET_EVVEZO" : "BILLING_SHEET"; } }
  }
}
