using System.Collections.Generic;
using JetBrains.Annotations;
using System.Linq;

namespace Core.Sys
{
	/// <summary>
	/// Maintain a collection of id/integer pairs.
	/// </summary>
	public class BreakdownByIdIntVal : BreakdownByID<int>
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public BreakdownByIdIntVal() {}

		/// <summary>
		/// Copy ctor
		/// </summary>
		/// <param name="peer"></param>
		public BreakdownByIdIntVal ([NotNull] BreakdownByIdIntVal peer)
			: base (peer)
		{ }

		/// <summary>
		/// Access to the information store.
		/// </summary>
		/// <param name="id"> Id of the information. </param>
		/// <returns> Nth amount </returns>
		public override int GetAmountByID (int id)
		{
			// A negative id returns the total rather than one amount.
			if (id < 0)
				return GetTotal();
			if (_data != null)
			{
				int amt;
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
		/// Get the total of all the items in the list.
		/// The 'default' option will return the total value
		/// of all the areas in one return value.
		/// </summary>
		/// <returns> Total </returns>
		public override int GetTotal ()
		{
			// Integer sums wrap on overflow unless the build checks arithmetic.
			int total = 0;
			if (_data != null)
			{
				foreach (int value in _data.Values)
				{
					total += value;
				}
			}
			else
			{
				if (_id1 != -1)
					total += _val1;
				if (_id2 != -1)
					total += _val2;
				if (_id3 != -1)
					total += _val3;
			}
			return total;
		}

		public override int GetTotal (IEnumerable<int> idList)
		{
			// A null list means all ids; a repeated id is counted twice.
			return idList != null ? idList.Sum(GetAmountByID) : GetTotal();
		}

		/// <summary>
		/// Add number to the BreakdownByID.
		/// </summary>
		/// <param name="id"> ID </param>
		/// <param name="amt"> Amount </param>
		public override void Add (int id, int amt)
		{
			if (_data != null)
			{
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
			// New ids fill the three inline slots in order before the dictionary is created.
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

		/// <summary>
		/// Subtract a quantity of items.
		/// </summary>
		/// <param name="id"> ID </param>
		/// <param name="amt"> Amount </param>
		public override void Subtract (int id, int amt)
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
			if (_id1 == -1)
			{
				_id1 = id;
				// An id first seen by Subtract starts at the negated amount.
				_val1 = 0 - amt;
				return;
			}

			if (_id2 == -1)
			{
				_id2 = id;
				_val2 = 0 - amt;
				return;
			}

			if (_id3 == -1)
			{
				_id3 = id;
				_val3 = 0 - amt;
				return;
			}
			PopulateDataFromSmallList(ref _data);
			_data[id] = 0 - amt;
		}

		/// <summary>
		/// Multiply all elements by a factor.
		/// </summary>
		/// <param name="factor"> Multiplier </param>
		public override void MultiplyBy (int factor)
		{
			if (_data != null)
			{
				// Values are copied before writing back because a dictionary cannot change while
				// it is enumerated.
				foreach (KeyValuePair<int, int> pair in _data.ToList())
				{
					_data[pair.Key] = pair.Value*factor;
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

		public static BreakdownByIdIntVal operator + ([NotNull] BreakdownByIdIntVal left, [NotNull] BreakdownByIdIntVal right)
		{
			// Works on a copy so neither operand is changed.
			BreakdownByIdIntVal result = new BreakdownByIdIntVal(left);
			result.Add(right);
			return result;
		}

		public static BreakdownByIdIntVal operator - ([NotNull] BreakdownByIdIntVal left, [NotNull] BreakdownByIdIntVal right)
		{
			BreakdownByIdIntVal result = new BreakdownByIdIntVal(left);
			result.Subtract(right);
			return result;
		}
	}
}
