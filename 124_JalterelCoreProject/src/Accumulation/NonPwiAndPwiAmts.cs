/*
 * Keeps an amount split into PWI and non-PWI parts. Add routes a value by its flag, and Total sums
 * both parts. The + and − operators return a new object and combine each part separately, leaving
 * both operands unchanged; a null operand throws.
 */
namespace Jalterel.Core.Project.Accumulation
{
	public class NonPwiAndPwiAmts
	{
		public double NonPwiAmount { get; set; }

		public double PwiAmount { get; set; }

		public double Total
		{
			get { return NonPwiAmount + PwiAmount; }
		}

		public void Add(double amount, bool isPwi)
		{
			if (isPwi)
			{
				PwiAmount += amount;
			}
			else
			{
				NonPwiAmount += amount;
			}
		}

		public static NonPwiAndPwiAmts operator -(NonPwiAndPwiAmts left, NonPwiAndPwiAmts right)
		{
			return new NonPwiAndPwiAmts {
				NonPwiAmount = left.NonPwiAmount - right.NonPwiAmount,
				PwiAmount = left.PwiAmount - right.PwiAmount
			};
		}

		public static NonPwiAndPwiAmts operator +(NonPwiAndPwiAmts left, NonPwiAndPwiAmts right)
		{
			return new NonPwiAndPwiAmts {
				NonPwiAmount = left.NonPwiAmount + right.NonPwiAmount,
				PwiAmount = left.PwiAmount + right.PwiAmount
			};
		}
	}
}
