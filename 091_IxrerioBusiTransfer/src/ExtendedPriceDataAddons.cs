/*
 * Holds four add-on amounts, two bases and two add-on values, and combines them field by field.
 * Addition, subtraction and scaling by a fraction each build a new instance and leave the operands
 * unchanged, and Round sets every field to 2 decimal places. A new field has to be handled in
 * Assign, Reset, each operator and Round.
 */
using Core.Sys;

namespace Ixrerio.Busi.Transfer
{
	public class ExtendedPriceDataAddons
	{
		/// <summary>
		/// IsDefaultCat tests against an empty string in the same way.
		/// </summary>
		internal const string DefaultCat = "";
		internal double _addonsBase1 = 0;
		internal double _addonsBase2 = 0;
		internal double _addons1 = 0;
		internal double _addons2 = 0;

		public ExtendedPriceDataAddons()
		{
		}

		/// <summary>
		/// Copies all four fields from peer through Assign.
		/// </summary>
		public ExtendedPriceDataAddons(ExtendedPriceDataAddons peer)
		{
			Assign(peer);
		}

		public double AddonsBase1 { get { return _addonsBase1; } }
		public double AddonsBase2 { get { return _addonsBase2; } }
		public double Addons1 { get { return _addons1; } }
		public double Addons2 { get { return _addons2; } }

		/// <summary>
		/// A null cat throws NullReferenceException when Length is read.
		/// </summary>
		public static bool IsDefaultCat(string cat)
		{
			return (cat.Length == 0);
		}

		public void Reset()
		{
			_addonsBase1 = 0;
			_addonsBase2 = 0;
			_addons1 = 0;
			_addons2 = 0;
		}

		public void Assign(ExtendedPriceDataAddons peer)
		{
			_addonsBase1 = peer._addonsBase1;
			_addonsBase2 = peer._addonsBase2;
			_addons1 = peer._addons1;
			_addons2 = peer._addons2;
		}
		public static ExtendedPriceDataAddons operator +(ExtendedPriceDataAddons left, ExtendedPriceDataAddons right)
		{
			return new ExtendedPriceDataAddons() {
				_addonsBase1 = left._addonsBase1 + right._addonsBase1,
				_addonsBase2 = left._addonsBase2 + right._addonsBase2,
				_addons1 = left._addons1 + right._addons1,
				_addons2 = left._addons2 + right._addons2
			};
		}

		public static ExtendedPriceDataAddons operator -(ExtendedPriceDataAddons left, ExtendedPriceDataAddons right)
		{
			return new ExtendedPriceDataAddons()
			{
				_addonsBase1 = left._addonsBase1 - right._addonsBase1,
				_addonsBase2 = left._addonsBase2 - right._addonsBase2,
				_addons1 = left._addons1 - right._addons1,
				_addons2 = left._addons2 - right._addons2
			};


		}

		/// <summary>
		/// Example: a base of 300 multiplied by 0.5 gives 150 in the new instance.
		/// </summary>
		public static ExtendedPriceDataAddons operator *(ExtendedPriceDataAddons left, double fraction)
		{
			return new ExtendedPriceDataAddons()
			{
				_addonsBase1 = left._addonsBase1 * fraction,
				_addonsBase2 = left._addonsBase2 * fraction,
				_addons1 = left._addons1 * fraction,
				_addons2 = left._addons2 * fraction
			};
		}

		[MethodCertified(Review = MethodReview.Certified_NoMonetaryRounding)]
		public void Round()
		{
			_addonsBase1 = SysMath.Round(_addonsBase1, 2);
			_addonsBase2 = SysMath.Round(_addonsBase2, 2);
			_addons1 = SysMath.Round(_addons1, 2);
			_addons2 = SysMath.Round(_addons2, 2);
		}
	}
}
