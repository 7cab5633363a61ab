using Jalterel.Core.Calculations;

namespace Jalterel.Core.Project.Accumulation
{
	/// <summary>
	/// Pairs a normal amount with a discounted amount. Discount is their difference, and + returns
	/// a new pair with each side summed.
	/// </summary>
	public class NormalAndDiscounted
	{
		public double Normal { get; set; }

		public double Discounted { get; set; }

		public NormalAndDiscounted()
		{
		}

		public NormalAndDiscounted(double normalAmt, double discountedAmt)
		{
			Normal = normalAmt;
			Discounted = discountedAmt;
		}

		public double Discount
		{
			get { return Normal - Discounted; }
		}

		/// <summary>
		/// Rounds each side before subtracting. Example: Normal 10.004 and Discounted 9.996 give 0
		/// at 2 places, because both round to 10.00, while Discount gives 0.008.
		/// </summary>
		public double GetDiscountRounded(int numDecPlaces)
		{
			double norm = SysMath.Round(Normal, numDecPlaces);
			double disc = SysMath.Round(Discounted, numDecPlaces);
			return SysMath.Round(norm - disc, numDecPlaces);
		}

		public static NormalAndDiscounted operator +(NormalAndDiscounted a, NormalAndDiscounted b)
		{
			return new NormalAndDiscounted(a.Normal + b.Normal, a.Discounted + b.Discounted);
		}
	}
}
