/*
 * Splits an amount by sign into Overwrite, for zero and above, and Underwrite, for below zero, so
 * that sums keep positive and negative amounts apart.
 */
using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.Accumulation
{
	public class QRAccumAmounts
	{
		public double Overwrite { get; private set; }
		public double Underwrite { get; private set; }

		public double All
		{
			// All adds the magnitudes of both parts: Overwrite 50 and Underwrite -20 give 70.
			get { return (Overwrite >= 0.0d ? Overwrite : Overwrite * -1) + (Underwrite >= 0.0d ? Underwrite : Underwrite * -1); }
		}

		public QRAccumAmounts(double amount)
		{
			// Zero counts as Overwrite, and whichever part is not set stays 0.
			if (SysMath.CompareDoubles(amount, 0.0d) >= 0)
			{
				Overwrite = amount;
			}
			else
			{
				Underwrite = amount;
			}
		}

		public void Add(QRAccumAmounts peer)
		{
			Overwrite += peer.Overwrite;
			Underwrite += peer.Underwrite;
		}
	}
}
