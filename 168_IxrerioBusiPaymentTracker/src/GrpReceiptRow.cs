using System.Collections.Generic;
using System.Linq;

namespace Ixrerio.Busi.PaymentTracker
{
  /// <summary>
  /// One display row for a receipt group. Allowed and prior totals build up through AddAmounts.
  /// HasNonRec can only change through AddAmounts.
  /// </summary>
  public class GrpReceiptRow
  {
    private int _recID;
    private List<int> _grpRecIDs;
    private string _desc;
    private double _amount;
    private double _allowed;
    private double _priorACV;
    private double _priorDeferred;
    private bool _hasNonRec;

    public GrpReceiptRow(int recID, List<int> grpRecIDs, string desc, double amount)
    {
      _recID = recID;
      // Stores the given list reference, and PTPaymentGrpReceipts.Add later clears and refills it
      // in place.
      _grpRecIDs = grpRecIDs;
      _desc = desc;
      _amount = amount;
    }

    public GrpReceiptRow(int recID, List<int> grpRecIDs, string desc, double amount, double allowed,
      double priorACV, double priorDeferred) : this(recID, grpRecIDs, desc, amount)
    {
      _allowed = allowed;
      _priorACV = priorACV;
      _priorDeferred = priorDeferred;
    }

    /// <summary>
    /// The main grouped row receipt ID
    /// </summary>
    public int ReceiptID
    {
      get
      {
        return _recID;
      }
    }

    /// <summary>
    /// Excluded receipts from being grouped with this one
    /// </summary>
    public List<int> GroupReceiptIDs
    {
      get
      {
        return _grpRecIDs;
      }
    }

    /// <summary>
    /// The description
    /// </summary>
    public string Description
    {
      get
      {
        return _desc;
      }
      set
      {
        _desc = value;
      }
    }

    /// <summary>
    /// The amount
    /// </summary>
    public double Amount
    {
      get
      {
        return _amount;
      }
      set
      {
        _amount = value;
      }
    }

    /// <summary>
    /// The allowed amount
    /// </summary>
    public double Allowed
    {
      get
      {
        return _allowed;
      }
      set
      {
        _allowed = value;
      }
    }

    /// <summary>
    /// The prior ACV amount
    /// </summary>
    public double PriorACV
    {
      get
      {
        return _priorACV;
      }
      set
      {
        _priorACV = value;
      }
    }

    /// <summary>
    /// The prior deferred amount
    /// </summary>
    public double PriorDeferred
    {
      get
      {
        return _priorDeferred;
      }
      set
      {
        _priorDeferred = value;
      }
    }

    /// <summary>
    /// Calculated subtotal
    /// </summary>
    public double Subtotal
    {
      get
      {
        // Not rounded here. For example allowed 500, prior ACV 120 and prior deferred 30 give a
        // subtotal of 350.
        return _allowed - _priorACV - _priorDeferred;
      }
    }

    /// <summary>
    /// Does the group row have any non-"recdep" receipts it in (so we can also display this group
    /// based on flagged separately for a main grid in the estimate manager, for instance)
    /// </summary>
    public bool HasNonRec
    {
      get
      {
        return _hasNonRec;
      }
    }

    /// <summary>
    /// Round the amounts of the grouping row
    /// </summary>
    public void Round()
    {
      // Amount and Allowed go through their setters while the prior fields are set directly. Both
      // routes only assign.
      Amount = Core.Sys.SysMath.Round(_amount, 2);
      Allowed = Core.Sys.SysMath.Round(_allowed, 2);
      _priorACV = Core.Sys.SysMath.Round(_priorACV, 2);
      _priorDeferred = Core.Sys.SysMath.Round(_priorDeferred, 2);
    }

    /// <summary>
    /// Add to the calculations of the grouping row
    /// </summary>
    /// <param name="allowed">Allowed amount</param>
    /// <param name="priorACV">Prior ACV amount</param>
    /// <param name="priorDeferred">Prior deferred amount</param>
    /// <param name="hasNonRec">True if this has a non "recdep"</param>
    public void AddAmounts(double allowed, double priorACV, double priorDeferred, bool hasNonRec)
    {
      // Each running total is rounded to two places after every addition, so the sums are rounded
      // step by step rather than once at the end.
      _allowed = Core.Sys.SysMath.Round(_allowed + allowed, 2);
      _priorACV = Core.Sys.SysMath.Round(_priorACV + priorACV, 2);
      _priorDeferred = Core.Sys.SysMath.Round(_priorDeferred + priorDeferred, 2);

      // This is true if any of the receipts being added is one that's meaningful in the main grid
      // This in this form 'non rec deps' to keep from breaking dependencies on it being updated
      if (!_hasNonRec)
      {
        _hasNonRec = hasNonRec;
      }
    }
  }
}
