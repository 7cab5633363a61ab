/*
 * Collects the input for one room: a grouping type fixed at construction, a list of structural
 * entries added through AddStructuralValue, and several values whose setters also keep a matching
 * Has…Data flag in step. The flags have private setters and change only through those value
 * setters. An int flag is true only while its value is above 0, and the deck shape flag is true
 * only while the string is non-empty. For example, setting Covered to 3 makes HasCoveredData true,
 * and setting it back to 0 or -1 makes it false again.
 */
using System;
using Core.Sys;
using Core.Data.Estimation;

namespace XV
{
	public class RoomInputData
	{
		public RoomInputData(GroupingType roomType)
		{
			// The list starts empty, and its private setter means callers can add to it but never
			// replace it.
			StructuralRoomDataList = new System.Collections.Generic.List<StructuralRoomData>();
			Type = roomType;
		}

		public System.Collections.Generic.List<StructuralRoomData> StructuralRoomDataList { get; private set; }
		
		public GroupingType Type { get; private set; }
		
		public bool HasCoveredData { get; private set; }

		private int _covered;
		public int Covered
		{
			get { return _covered; }
			set 
			{
				_covered = value;
				HasCoveredData = _covered > 0;
			}
		}
		
		public bool HasEnclosedData { get; private set; }

		private int _enclosed;
		public int Enclosed
		{
			get { return _enclosed; }
			set 
			{
				_enclosed = value;
				HasEnclosedData = _enclosed > 0;
			}
		}

		public bool HasDeckShapeData { get; private set; }

		/// <summary>
		/// The field starts null, not empty, so DeckShape returns null until it is first set, while
		/// HasDeckShapeData is false.
		/// </summary>
		private string _deckShape;
		public string DeckShape
		{
			get { return _deckShape; }
			set
			{
				_deckShape = value;
				// Both null and an empty string count as no data.
				HasDeckShapeData = !string.IsNullOrEmpty(_deckShape);
			}
		}
		
		public bool HasDeckHeightData { get; private set; }

		private int _deckHeight;
		public int DeckHeight
		{
			get { return _deckHeight; }
			set
			{
				_deckHeight = value;
				HasDeckHeightData = _deckHeight > 0;
			}
		}
		
		public bool HasDeckLevelsData { get; private set; }

		private int _deckLevels;
		public int DeckLevels
		{
			get { return _deckLevels; }
			set
			{
				_deckLevels = value;
				HasDeckLevelsData = _deckLevels > 0;
			}
		}
		
		public bool HasLanaiHeightData { get; private set; }

		private int _lanaiHeight;
		public int LanaiHeight
		{
			get { return _lanaiHeight; }
			set
			{
				_lanaiHeight = value;
				HasLanaiHeightData = _lanaiHeight > 0;
			}
		}

		/// <summary>
		/// Appends a new entry each time, with no lookup, so repeating the same section and tag
		/// adds a duplicate entry.
		/// </summary>
		public void AddStructuralValue(string section, string itemTag, int itemValue)
		{
			StructuralRoomDataList.Add(new StructuralRoomData(section, itemTag, itemValue));
		}		
	}
	
	/// <summary>
	/// An immutable record of one section, tag and integer value; its properties can be set only by
	/// the constructor.
	/// </summary>
	public class StructuralRoomData
	{
		public StructuralRoomData(string section, string itemTag, int itemValue)
		{
			Section = section;
			ItemTag = itemTag;
			ItemValue = itemValue;
		}
		
		public string Section { get; private set; }

		public string ItemTag { get; private set; }

		public int ItemValue { get; private set; }
	}
}
