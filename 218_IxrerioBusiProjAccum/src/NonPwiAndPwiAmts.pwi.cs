namespace Ixrerio.Busi.ProjAccum
{
    /// <summary>
    /// Simple helper class for accumulating PWI and non-PWI amounts
    /// together as a pair.
    /// </summary>
    public class NonPwiAndPwiAmts
    {
        /// <summary>
        /// The value stored into this field represents the
        /// combined grand total of all non-PWI amounts that
        /// have been accumulated so far.
        ///
        /// Use Add() to add new amounts to the total held by this field.
        /// </summary>
        public double NonPwiAmount { get; set; }
        /// <summary>
        /// The value stored into this field represents the
        /// combined grand total of all PWI amounts that
        /// have been accumulated so far.
        ///
        /// Use Add() to add new amounts to the total held by this field.
        /// </summary>
        public double PwiAmount { get; set; }
        /// <summary>
        /// The value stored into this field represents the
        /// combined grand total of both PWI and non-PWI amounts.
        /// </summary>
        public double Total
        {
            get
            {
                // The total is derived on every read, so it always reflects the current pair and
                // never goes stale after Add or direct assignment.
                return NonPwiAmount + PwiAmount;
            }
        }

        /// <summary>
        /// Add the value of a single amount, adding it to
        /// the appropriate internal totaling field based on
        /// whether the supplied amount is considered PWI or non-PWI.
        /// </summary>
        /// <param name="amount">The amount to add.</param>
        /// <param name="isPwi">True if this amount is to be considered PWI, else false.</param>
        public void Add(double amount, bool isPwi)
        {
            // A single call touches exactly one of the two totals, so the amount is never counted
            // twice. Negative amounts reduce the chosen total.
            if (isPwi == false)
            {
                NonPwiAmount += amount;
            }
            else
            {
                PwiAmount += amount;
            }
        }

        /// <summary>
        /// Subtract one NonPwiAndPwiAmts instance from another.
        /// </summary>
        /// <param name="left">Left operand instance.</param>
        /// <param name="right">Right operand instance.</param>
        /// <returns>An instance containing the results of the subtraction.</returns>
        [Core.Sys.NotNull]
        public static NonPwiAndPwiAmts operator -([Core.Sys.NotNull] NonPwiAndPwiAmts left, [Core.Sys.NotNull] NonPwiAndPwiAmts right)
        {
            // The result is a new instance and neither operand is changed. Subtraction is per
            // component, e.g. (10, 4) - (3, 1) gives (7, 3).
            return new NonPwiAndPwiAmts
            {
                NonPwiAmount = left.NonPwiAmount - right.NonPwiAmount,
                PwiAmount = left.PwiAmount - right.PwiAmount
            };
        }

        /// <summary>
        /// Add two NonPwiAndPwiAmts instances together.
        /// </summary>
        /// <param name="left">Left operand instance.</param>
        /// <param name="right">Right operand instance.</param>
        /// <returns>An instance containing the results of the addition.</returns>
        [Core.Sys.NotNull]
        public static NonPwiAndPwiAmts operator +([Core.Sys.NotNull] NonPwiAndPwiAmts left, [Core.Sys.NotNull] NonPwiAndPwiAmts right)
        {
            // The result is a new instance and neither operand is changed. Addition is per
            // component, e.g. (10, 4) + (3, 1) gives (13, 5).
            return new NonPwiAndPwiAmts
            {
                NonPwiAmount = left.NonPwiAmount + right.NonPwiAmount,
                PwiAmount = left.PwiAmount + right.PwiAmount
            };
        }

    }
}
