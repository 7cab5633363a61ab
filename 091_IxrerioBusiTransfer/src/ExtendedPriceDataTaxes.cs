/*
 * Carries tax bases and amounts for one extended price. These cover the amounts before add-ons, on
 * add-ons and the add-ons on tax, with the before-add-on figures also split by material type. The
 * +, - and * operators work field by field and return new instances, so a partial share can be
 * taken as total * fraction or as a difference of two totals. Round takes a number of decimal
 * places as an argument, while the add-ons class always rounds to 2.
 */
using Core.Sys;

namespace Ixrerio.Busi.Transfer
{
	internal class ExtendedPriceDataTaxes
	{
		public double _taxBaseBeforeAddons = 0;
		public double _taxAmtBeforeAddons = 0;
		public double _taxBaseOnAddons = 0;
		public double _taxAmtOnAddons = 0;
		public double _addonsOnTax = 0;

		/// <summary>
		/// The material fields split the before-add-on base and amount between the MatCS and MatNCS
		/// tax types.
		/// </summary>
		public double _taxBaseBeforeAddonsMatCS = 0;
		public double _taxBaseBeforeAddonsMatNCS = 0;
		public double _taxAmtBeforeAddonsMatCS = 0;
		public double _taxAmtBeforeAddonsMatNCS = 0;

		/// <summary>
		/// Copies all nine fields. Any field added to this class has to be added here and in every
		/// operator and in Round, or it is lost when values are copied or combined.
		/// </summary>
		public void Assign(ExtendedPriceDataTaxes peer)
		{
			_taxBaseBeforeAddons = peer._taxBaseBeforeAddons;
			_taxAmtBeforeAddons = peer._taxAmtBeforeAddons;
			_taxBaseOnAddons = peer._taxBaseOnAddons;
			_taxAmtOnAddons = peer._taxAmtOnAddons;
			_addonsOnTax = peer._addonsOnTax;

			_taxBaseBeforeAddonsMatCS = peer._taxBaseBeforeAddonsMatCS;
			_taxBaseBeforeAddonsMatNCS = peer._taxBaseBeforeAddonsMatNCS;
			_taxAmtBeforeAddonsMatCS = peer._taxAmtBeforeAddonsMatCS;
			_taxAmtBeforeAddonsMatNCS = peer._taxAmtBeforeAddonsMatNCS;
		}
		public static ExtendedPriceDataTaxes operator +(ExtendedPriceDataTaxes left, ExtendedPriceDataTaxes right)
		{
			return new ExtendedPriceDataTaxes()
			{
				_taxBaseBeforeAddons = left._taxBaseBeforeAddons + right._taxBaseBeforeAddons,
				_taxAmtBeforeAddons = left._taxAmtBeforeAddons + right._taxAmtBeforeAddons,
				_taxBaseOnAddons = left._taxBaseOnAddons + right._taxBaseOnAddons,
				_taxAmtOnAddons = left._taxAmtOnAddons + right._taxAmtOnAddons,
				_addonsOnTax = left._addonsOnTax + right._addonsOnTax,

				_taxBaseBeforeAddonsMatCS = left._taxBaseBeforeAddonsMatCS + right._taxBaseBeforeAddonsMatCS,
				_taxBaseBeforeAddonsMatNCS = left._taxBaseBeforeAddonsMatNCS + right._taxBaseBeforeAddonsMatNCS,
				_taxAmtBeforeAddonsMatCS = left._taxAmtBeforeAddonsMatCS + right._taxAmtBeforeAddonsMatCS,
				_taxAmtBeforeAddonsMatNCS = left._taxAmtBeforeAddonsMatNCS + right._taxAmtBeforeAddonsMatNCS,
			};
		}
		public static ExtendedPriceDataTaxes operator -(ExtendedPriceDataTaxes left, ExtendedPriceDataTaxes right)
		{
			return new ExtendedPriceDataTaxes()
			{
				_taxBaseBeforeAddons = left._taxBaseBeforeAddons - right._taxBaseBeforeAddons,
				_taxAmtBeforeAddons = left._taxAmtBeforeAddons - right._taxAmtBeforeAddons,
				_taxBaseOnAddons = left._taxBaseOnAddons - right._taxBaseOnAddons,
				_taxAmtOnAddons = left._taxAmtOnAddons - right._taxAmtOnAddons,
				_addonsOnTax = left._addonsOnTax - right._addonsOnTax,

				_taxBaseBeforeAddonsMatCS = left._taxBaseBeforeAddonsMatCS - right._taxBaseBeforeAddonsMatCS,
				_taxBaseBeforeAddonsMatNCS = left._taxBaseBeforeAddonsMatNCS - right._taxBaseBeforeAddonsMatNCS,
				_taxAmtBeforeAddonsMatCS = left._taxAmtBeforeAddonsMatCS - right._taxAmtBeforeAddonsMatCS,
				_taxAmtBeforeAddonsMatNCS = left._taxAmtBeforeAddonsMatNCS - right._taxAmtBeforeAddonsMatNCS

			};
		}
		/// <summary>
		/// Example: a _taxBaseBeforeAddons of 400 multiplied by 0.25 gives 100, and each of the
		/// other eight fields is scaled the same way.
		/// </summary>
		public static ExtendedPriceDataTaxes operator *(ExtendedPriceDataTaxes left, double fraction)
		{
			return new ExtendedPriceDataTaxes()
			{
				_taxBaseBeforeAddons = left._taxBaseBeforeAddons * fraction,
				_taxAmtBeforeAddons = left._taxAmtBeforeAddons * fraction,
				_taxBaseOnAddons = left._taxBaseOnAddons * fraction,
				_taxAmtOnAddons = left._taxAmtOnAddons * fraction,
				_addonsOnTax = left._addonsOnTax * fraction,

				_taxBaseBeforeAddonsMatCS = left._taxBaseBeforeAddonsMatCS * fraction,
				_taxBaseBeforeAddonsMatNCS = left._taxBaseBeforeAddonsMatNCS * fraction,
				_taxAmtBeforeAddonsMatCS = left._taxAmtBeforeAddonsMatCS * fraction,
				_taxAmtBeforeAddonsMatNCS = left._taxAmtBeforeAddonsMatNCS * fraction,
			};

		}

		/// <summary>
		/// Every field is rounded with the same decPlaces, so totals rebuilt from rounded parts can
		/// differ slightly from rounded totals.
		/// </summary>
		public void Round(int decPlaces)
		{
			_taxBaseBeforeAddons = SysMath.Round(_taxBaseBeforeAddons, decPlaces);
			_taxAmtBeforeAddons = SysMath.Round(_taxAmtBeforeAddons, decPlaces);
			_taxBaseOnAddons = SysMath.Round(_taxBaseOnAddons, decPlaces);
			_taxAmtOnAddons = SysMath.Round(_taxAmtOnAddons, decPlaces);
			_addonsOnTax = SysMath.Round(_addonsOnTax, decPlaces);

			_taxBaseBeforeAddonsMatCS = SysMath.Round(_taxBaseBeforeAddonsMatCS, decPlaces);
			_taxBaseBeforeAddonsMatNCS = SysMath.Round(_taxBaseBeforeAddonsMatNCS, decPlaces);
			_taxAmtBeforeAddonsMatCS = SysMath.Round(_taxAmtBeforeAddonsMatCS, decPlaces);
			_taxAmtBeforeAddonsMatNCS = SysMath.Round(_taxAmtBeforeAddonsMatNCS, decPlaces);
		}



	}
}
