/*
 * Describes one sort column and its direction for estimates. Compare orders null first, then by
 * column, then ascending before descending. CloneArray copies an array element by element.
 */
using System;
using System.Runtime.Serialization;

namespace Ixrerio.Interface.ITables
{
	[DataContract]
	public class EstimateOrderBy
	{
		[DataMember]
		public EstimateOrderByEnum Column;

		[DataMember]
		public bool Descending;

		public EstimateOrderBy(EstimateOrderByEnum column, bool descending = false)
		{
			Column = column;
			Descending = descending;
		} // EstimateOrderBy()

		public EstimateOrderBy(EstimateOrderBy peer)
		{
			// A null peer leaves Column at its default value and Descending false.
			if (peer == null)
				return;

			Column = peer.Column;
			Descending = peer.Descending;
		} // EstimateOrderBy()

		public static int Compare(EstimateOrderBy a, EstimateOrderBy b)
		{
			if (a == null)
				return (b == null)? 0 : -1;

			if (b == null)
				return 1;

			int result = a.Column.CompareTo(b.Column);
			if (result != 0)
				return result;

			// false comes before true, so the ascending entry sorts first when the columns are
			// equal.
			return a.Descending.CompareTo(b.Descending);
		} // Compare()

		public static EstimateOrderBy[] CloneArray(EstimateOrderBy[] array)
		{
			if (array == null)
				return null;

			// A null element is copied as a default-valued entry, not as null. A null array
			// returns null.
			var newArray = new EstimateOrderBy[array.Length];
			for (int i = 0; i < array.Length; ++i)
				newArray[i] = new EstimateOrderBy(array[i]);

			return newArray;
		} // CloneArray()
	} // EstimateOrderBy
}
