using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;

namespace Core.Sys
{
	/// <summary>
	/// Maintain a collection of id/double pairs.
	/// </summary>
	public class BreakdownByIdDoubleVal : BreakdownByID<double>
	{
		/// <summary>
		/// A negative value means totals are summed unrounded; zero or more makes GetTotal round
		/// each amount before adding.
		/// </summary>
		private int _roundingPlacesForTotal = -1;
		/// <summary>
		/// Constructor
		/// </summary>
		public BreakdownByIdDoubleVal ()
		{}

		/// <summary>
		/// Copy ctor
		/// </summary>
		/// <param name="peer"></param>
		public BreakdownByIdDoubleVal ([NotNull] BreakdownByIdDoubleVal peer)
			: base(peer)
		{ }

		public int RoundingPlacesForTotals {
			get { return _roundingPlacesForTotal; }
			set { _roundingPlacesForTotal = value; }
		}

		/// <summary>
		/// Get the total of all the items in the list.
		///          The 'default' option will return the total value
		///          of all the areas in one return value.
		/// </summary>
		/// <returns> Total </returns>
		public override double GetTotal()
		{
			// Rounding happens per item, so 1.004 + 1.004 at two places gives 2.00, not the 2.01
			// that rounding the sum would give.
			if (_roundingPlacesForTotal >= 0)
				return GetRoundedTotal(_roundingPlacesForTotal);
			double total = 0;
			if (_data != null)
			{
				foreach (double value in _data.Values)
				{
					total += value;
				}
			}
			else
			{
				// While _data is null, up to three pairs live in inline fields and an id of -1
				// marks an unused slot.
				if (_id1 != -1)
					total += _val1;
				if (_id2 != -1)
					total += _val2;
				if (_id3 != -1)
					total += _val3;
			}
			return total;
		}

		/// <summary>
		/// Gets the total from the provided list of Ids.
		/// </summary>
		/// <param name="idList"></param>
		/// <returns></returns>
		public override double GetTotal([CanBeNull]IEnumerable<int> idList)
		{
			// A null list means all ids; otherwise only the listed ids are summed, a repeated id
			// counts twice, and an unknown id adds zero.
			return idList == null ? GetTotal() : _roundingPlacesForTotal < 0
				? idList.Sum(GetAmountByID)
				: GetRoundedTotal(_roundingPlacesForTotal, idList);
		}

		public double GetRoundedTotal(int numPlaces)
		{
			double total = 0;
			if (_data != null)
			{
				foreach (double value in _data.Values)
				{
					total += SysMath.Round(value, numPlaces);
				}
			}
			else
			{
				if (_id1 != -1)
					total += SysMath.Round(_val1, numPlaces);

				if (_id2 != -1)
					total += SysMath.Round(_val2, numPlaces);

				if (_id3 != -1)
					total += SysMath.Round(_val3, numPlaces);
			}
			return total;
		}

		public double GetRoundedTotal (int numPlaces, [NotNull] IEnumerable<int> idList)
		{
			return idList.Sum(id => SysMath.Round(GetAmountByID(id), numPlaces));
		}

		/// <summary>
		/// Access to the information store.
		/// </summary>
		/// <param name="id"> Id of the information. </param>
		/// <returns> Nth amount </returns>
		public override double GetAmountByID(int id)
		{
			// A negative id asks for the total, so -1 is never a real id.
			if (id < 0)
				return GetTotal();
			if (_data != null)
			{
				double amt;
				if (_data.TryGetValue(id, out amt))
					return amt;
				return 0;
			}
			if (id == _id1)
				return _val1;
			if (id == _id2)
				return _val2;
			if (id == _id3)
				return _val3;
			return 0;
		}

		/// <summary>
		/// Add number to the BreakdownByID.
		/// </summary>
		/// <param name="id"> ID </param>
		/// <param name="amt"> Amount </param>
		public override void Add(int id, double amt)
		{
			if (_data != null)
			{
				// Once the dictionary exists it holds every pair and the inline slots are no
				// longer read.
				_data[id] = GetAmountByID(id) + amt;
				return;
			}
			if (id == _id1)
			{
				_val1 += amt;
				return;
			}
			if (id == _id2)
			{
				_val2 += amt;
				return;
			}
			if (id == _id3)
			{
				_val3 += amt;
				return;
			}
			// A new id takes the first free slot; a fourth distinct id moves all pairs into the
			// dictionary.
			if (_id1 == -1)
			{
				_id1 = id;
				_val1 = amt;
				return;
			}

			if (_id2 == -1)
			{
				_id2 = id;
				_val2 = amt;
				return;
			}

			if (_id3 == -1)
			{
				_id3 = id;
				_val3 = amt;
				return;
			}
			PopulateDataFromSmallList(ref _data);
			_data[id] = amt;
		}

		[NotNull]
		public static BreakdownByIdDoubleVal operator +([NotNull] BreakdownByIdDoubleVal left, [NotNull] BreakdownByIdDoubleVal right)
		{
			// The copy keeps the operands unchanged, so the operators never mutate either side.
			BreakdownByIdDoubleVal result = new BreakdownByIdDoubleVal(left);
			result.Add(right);
			return result;
		}

		/// <summary>
		/// Subtract a quantity of items.
		/// </summary>
		/// <param name="id"> ID </param>
		/// <param name="amt"> Amount </param>
		public override void Subtract(int id, double amt)
		{
			if (_data != null)
			{
				_data[id] = GetAmountByID(id) - amt;
				return;
			}
			if (id == _id1)
			{
				_val1 -= amt;
				return;
			}
			if (id == _id2)
			{
				_val2 -= amt;
				return;
			}
			if (id == _id3)
			{
				_val3 -= amt;
				return;
			}
			// Subtracting from an absent id stores the negated amount, so the id appears with a
			// negative value.
			if (_id1 == -1)
			{
				_id1 = id;
				_val1 = -amt;
				return;
			}

			if (_id2 == -1)
			{
				_id2 = id;
				_val2 = -amt;
				return;
			}

			if (_id3 == -1)
			{
				_id3 = id;
				_val3 = -amt;
				return;
			}
			PopulateDataFromSmallList(ref _data);
			_data[id] = -amt;
		}

		[NotNull]
		public static BreakdownByIdDoubleVal operator -([NotNull] BreakdownByIdDoubleVal left, [NotNull] BreakdownByIdDoubleVal right)
		{
			BreakdownByIdDoubleVal result = new BreakdownByIdDoubleVal(left);
			result.Subtract(right);
			return result;
		}

		/// <summary>
		/// Multiply all elements by a factor.
		/// </summary>
		/// <param name="factor"> Multiplier </param>
		public override void MultiplyBy(double factor)
		{
			if (_data != null)
			{
				// The pairs are copied first because writing to a dictionary while enumerating it
				// throws.
				foreach (KeyValuePair<int, double> pair in _data.ToList())
				{
					_data[pair.Key] = pair.Value * factor;
				}
			}
			else
			{
				if (_id1 != -1)
					_val1 *= factor;
				if (_id2 != -1)
					_val2 *= factor;
				if (_id3 != -1)
					_val3 *= factor;
			}
		}

		/// <summary>
		/// Adjust the total of the amounts stored in the BreakdownByID
		/// to match the value passed in.  This can only adjust an
		/// amount, it cannot set a value for an id. If no adjustment
		/// is possible (because no item with an amount other than
		/// zero exists), no change will be made.
		/// </summary>
		/// <param name="total">new total</param>
		public void AdjustTotal(double total)
		{
			// With nothing stored there is no id to carry the difference, so the call does
			// nothing.
			int count = Count;
			if (count == 0)
				return;
			double oldTotal = GetTotal();
			if (SysMath.CompareDoubles(total, oldTotal) != 0)
			{
				// The whole difference goes to the last non-zero item; with amounts 5 and 3 and a
				// new total of 10, the 3 becomes 5.
				for (var i = count - 1; i >= 0; i--)
				{
					if (GetNthAmount(i) != 0)
					{
						int id = GetNthID(i);
						Add(id, total - oldTotal);
						return;
					}
				}

				// no item with non-zero amount located, so set the first
				Set(GetNthID(0), total);
			}
		}

		/// <summary>
		/// A null decPlaces lets the helper spread the total without rounding; a value rounds to
		/// that many places.
		/// </summary>
		public void ProportionallyAdjustTotal(double total, [CanBeNull] int? decPlaces)
		{
			int count = Count;
			if (count == 0)
				return;

			double[] amts = ToArray();
			int[] ids = Enumerable.Range(0, count).Select(n => GetNthID(n)).ToArray();
			SysMath.ProportionallyAdjustTotal(amts, total, decPlaces, decPlaces.HasValue);

			for (int i = 0; i < count; ++i)
			{
				Set(ids[i], amts[i]);
			}
		}
	}
}
