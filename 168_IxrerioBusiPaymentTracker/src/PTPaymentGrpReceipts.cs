using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixrerio.Busi.PaymentTracker
{
  /// <summary>
  /// Rows of grouped receipts for one payment report. Each row is keyed by its main ReceiptID, and
  /// that key is kept unique only by the Add(int, ...) overload. The inherited List.Add does not
  /// check for duplicates.
  /// </summary>
  public class PTPaymentGrpReceipts : List<GrpReceiptRow>
  {
    /// <summary>
    /// Payment position this receipt list is for
    /// </summary>
    private int _paymentPos;

    public PTPaymentGrpReceipts(int paymentPosition)
    {
      _paymentPos = paymentPosition;
    }

    /// <summary>
    /// Payment position this receipt list is for
    /// </summary>
    public int PaymentPosition
    {
      get
      {
        return _paymentPos;
      }
    }

    /// <summary>
    /// Has non 'rec deps', for display purposes
    /// </summary>
    public bool HasNonRecDep
    {
      get
      {
        foreach (GrpReceiptRow grp in this)
        {
          if (grp.HasNonRec)
          {
            return true;
          }
        }

        return false;
      }
    }

    /// <summary>
    /// Contains the given Receipt ID as exclusive from the other rows
    /// </summary>
    /// <param name="recID">Receipt ID</param>
    /// <returns>True if it contains the receipt as a main receipt</returns>
    public bool ContainsRecID(int recID)
    {
      // Checks only main receipt IDs, not group member lists.
      foreach (GrpReceiptRow grp in this)
      {
        if (grp.ReceiptID == recID)
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Does any row contain the given receipt ID in the group member list
    /// </summary>
    /// <param name="recID">The receipt ID</param>
    /// <returns>True if a group contains the receipt in its member list</returns>
    public bool AnyContainsRecID(int recID)
    {
      foreach (GrpReceiptRow grp in this)
      {
        if (grp.GroupReceiptIDs.Contains(recID))
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Adds a receipt (unless already contained)
    /// </summary>
    /// <param name="recID">Main receipt ID</param>
    /// <param name="grpRecIDs">Group receipt "exclusions"</param>
    /// <param name="desc">Displayed description for the group paid grouping</param>
    /// <param name="amount">Amount for the group paid grouping</param>
    public void Add(int recID, List<int> grpRecIDs, string desc, double amount)
    {
      // Will modify if the row with receipt ID exists
      foreach (GrpReceiptRow grp in this)
      {
        // An existing row keeps its identity and its allowed and prior totals. Only the
        // description, member list and amount are replaced.
        if (grp.ReceiptID == recID)
        {
          grp.Description = desc;
          grp.GroupReceiptIDs.Clear();
          // Copies the ids into the row's own list, so the caller's grpRecIDs is not kept by an
          // existing row.
          grp.GroupReceiptIDs.AddRange(grpRecIDs);
          grp.Amount = amount;
          return;
        }
      }

      // If we don't contain the recID as main receipt in the list, add it
      // with the group exceptions
      GrpReceiptRow newGrpRow = new GrpReceiptRow(recID, grpRecIDs, desc, amount);

      this.Add(newGrpRow);
    }

    /// <summary>
    /// Gets the receipt row that has the given ID as the main receipt ID or the group's receipt
    /// ID.
    /// </summary>
    /// <param name="recID">Receipt ID</param>
    /// <returns>The grouping row</returns>
    public GrpReceiptRow Get(int recID)
    {
      foreach (GrpReceiptRow grp in this)
      {
        // Matches on the main ReceiptID or the member list. Returns null when no row matches.
        if (grp.ReceiptID == recID || grp.GroupReceiptIDs.Contains(recID))
        {
          return grp;
        }
      }

      return null;
    }

    /// <summary>
    /// Get all the unked receipt IDs
    /// </summary>
    /// <returns>Unked receipt IDs</returns>
    public List<int> GetRecIDs()
    {
      List<int> recIDs = new List<int>();
      foreach (GrpReceiptRow grp in this)
      {
        recIDs.Add(grp.ReceiptID);
      }

      return recIDs;
    }
  }
}
