/*
 * Holds one deductible option with a description, amount and coverage ID, and renders the amount
 * as currency text unless it is hidden.
 */
namespace Ixrerio.MP.EWD.Model
{
  public class DeductibleChoice
  {
    #region Public Properties

      public string Description { get; set; }

      public double Amount { get; set; }

      public int ShareCoverageID { get; set; }

      public bool HideAmount { get; set; }

      public string AmountAsString
      {
        get
        {
          // A hidden amount yields an empty string, not null; otherwise the current culture's
          // currency format applies, e.g. 500 becomes $500.00 under en-US.
          return HideAmount ? string.Empty : string.Format("{0:C}", Amount);
        }
      }

      #endregion

    #region Constructor

    public DeductibleChoice(string description, double amount, bool hideAmount)
    {
      this.Description = description;
      this.Amount = amount;
      this.HideAmount = hideAmount;
    }

    #endregion
  }
}
