/*
 * Immutable pairing of a GroupingType with a room description, both exposed read-only.
 */
using Core.Data.Estimation;

namespace XV.UI.ManufacturedHome
{
	public class RoomTypeInfo
	{
		private readonly GroupingType _groupingType;

		private readonly string _roomDesc;

		/// <summary>
		/// Leaves the grouping at its type's default value and the description null.
		/// </summary>
		public RoomTypeInfo()
		{
		}

		public RoomTypeInfo(GroupingType grpType, string roomDesc)
		{
			_groupingType = grpType;
			_roomDesc = roomDesc;
		}

		public GroupingType GroupingType
		{
			get
			{
				return _groupingType;
			}
		}

		public string RoomDesc
		{
			get
			{
				return _roomDesc;
			}
		}
	}
}
