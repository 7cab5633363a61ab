#region

#endregion

namespace Jalterel.Core.Project.ProjDoc.ReportTotals
{
    /// <summary>
    /// This interface represents the data you would find
    /// in things like <Category> or <Room> elements. I.E.
    /// any element that simply has all the various pieces
    /// of a price broken down as amounts/totals
    /// </summary>
    public interface IRTItemAmts
    {
        /// <summary>
        /// Total labor amount, before markup (not including Burden or LM)
        /// </summary>
        double LaborBaseWage { get; set; }

        /// <summary>
        /// Total labor markup amount (a.k.a. profit)
        /// </summary>
        double LaborMarkup { get; set; }

        /// <summary>
        /// Total labor burden amount
        /// </summary>
        double LaborBurden { get; set; }

        /// <summary>
        /// Total labor hours for all labor items
        /// </summary>
        double LaborHours { get; set; }

        /// <summary>
        /// Total material amount
        /// </summary>
        double Material { get; set; }

        /// <summary>
        /// Total equipment amount
        /// </summary>
        double Equipment { get; set; }

        /// <summary>
        /// Total market conditions amount
        /// </summary>
        double MarketConditions { get; set; }

        /// <summary>
        /// The amount in Addon1 that gets transfered to Contractor Profit
        /// </summary>
        double Addon1 { get; set; }
        /// <summary>
        /// The amount in Addon2 that gets transfered to Contractor Profit
        /// </summary>
        double Addon2 { get; set; }
    }
}
