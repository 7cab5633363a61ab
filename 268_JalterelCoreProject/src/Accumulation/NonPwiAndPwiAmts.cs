/*
 * Holds an amount split into PWI and non-PWI parts, with Add routing one value to a part and the
 * operators combining two splits.
 */
namespace Jalterel.Core.Project.Accumulation
{
    public class NonPwiAndPwiAmts
    {
        #region Properties
        public double NonPwiAmount { get; set; }
        public double PwiAmount { get; set; }
        #endregion

        public void Add(double amount, bool isPwi)
        {
            if (isPwi == false)
                NonPwiAmount += amount;
            else
                PwiAmount += amount;
        }

        public static NonPwiAndPwiAmts operator -(NonPwiAndPwiAmts left, NonPwiAndPwiAmts right)
        {
            // Both operators return a new object and change neither operand; each part is combined
            // on its own, e.g. (5, 2) − (1, 3) = (4, −1).
            return new NonPwiAndPwiAmts() { NonPwiAmount = left.NonPwiAmount - right.NonPwiAmount, PwiAmount = left.PwiAmount - right.PwiAmount };
        }

        public static NonPwiAndPwiAmts operator +(NonPwiAndPwiAmts left, NonPwiAndPwiAmts right)
        {
            return new NonPwiAndPwiAmts() { NonPwiAmount = left.NonPwiAmount + right.NonPwiAmount, PwiAmount = left.PwiAmount + right.PwiAmount };
        }
    }
}
