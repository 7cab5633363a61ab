/*
 * Holds one deductible option with its description and amount, formatted for display.
 */
namespace Shared.Project
{
    public class DeductibleChoice
    {
        public string Description { get; set; }
        public double Amount { get; set; }
        public int ShareCoverageID { get; set; }
        public bool HideAmount { get; set; }

        /// <summary>
        /// The "C" format uses the current culture, so 500 shows as "$500.00" under en-US.
        /// </summary>
        public string AmountAsString => HideAmount ? string.Empty : string.Format("{0:C}", Amount);

        /// <summary>
        /// ShareCoverageID is not set here and stays 0 until assigned.
        /// </summary>
        public DeductibleChoice(string description, double amount, bool hideAmount)
        {
            this.Description = description;
            this.Amount = amount;
            this.HideAmount = hideAmount;
        }
    }
}
