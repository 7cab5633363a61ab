/*
 * Holds a symbol, description, increase-or-decrease action and percentage, and turns the action
 * and percentage into a multiplier.
 */
using System;
using Core.Data.Res;
using Core.Sys;

namespace Core.Data
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class ActFactoring : ICloneable
	{
		public string Symbol
		{
			get { return this._symbol; }

			set
			{
				_symbol = value;
			}
		}
		string _symbol;

		public string Description
		{
			get { return this._desc; }

			set
			{
				_desc = value;
			}
		}
		string _desc;

		public ActionType Action
		{
			get { return this._action; }

			set
			{
				_action = value;
			}
		}
		ActionType _action;

		public double FactorBy
		{
			get { return this._factorBy; }

			set
			{
				_factorBy = value;
			}
		}
		double _factorBy;

		public override string ToString()
		{
			return _symbol;
		}

		/// <summary>
		/// Treats FactorBy as a percentage: 15 with Increase gives 1 + 0.15 = 1.15, and with
		/// Decrease gives 0.85. A Decrease above 100 yields a negative factor.
		/// </summary>
		public double GetFactor()
		{
			Double fm = _factorBy / 100;

			return this.Action == ActionType.Increase ? (1 + fm) : (1 - fm);
		}

		public static String ACTION_INCREASE { get { return RS.INCREASE; } }
		public static String ACTION_DECREASE { get { return RS.DECREASE; } }

		/// <summary>
		/// The copy shares nothing mutable, because every field is a string, enum or double.
		/// </summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}

		public enum ActionType
		{
			Increase,
			Decrease
		}
	}
}
