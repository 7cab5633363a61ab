/*
 * Two plain data holders with no logic. IHBlockGC carries a data string, a condition string, a
 * percent, a path and a latest-year flag. AbIhBlockGC repeats those five fields and adds question
 * and item identification, room size, quantity, cost and two child lists, one of IHBlockGC and one
 * of PLItem. Both constructors set every string to empty and every list to a new empty list, so
 * the NotNull marks hold from construction.
 */
using System.Collections.Generic;
using Core.Sys;

namespace XV
{
	public class IHBlockGC
	{
		public IHBlockGC()
		{
			Data = string.Empty;
			Conditional = string.Empty;
			Path = string.Empty;
		}
			
		[NotNull]
		public string Data { get; set; }

		[NotNull]
		public string Conditional { get; set; }

		public double Percent { get; set; }

		[NotNull]
		public string Path { get; set; }

		public bool InLatestYear { get; set; }
	}

	public class AbIhBlockGC
	{
		public AbIhBlockGC()
		{
			Data = string.Empty;
			Conditional = string.Empty;
			Path = string.Empty;

			QuestionSection = string.Empty;
			ItemTag = string.Empty;

			// The lists start empty so callers can add at once, but the public setters still allow
			// a whole list to be replaced.
			MainIHBlocks = new List<IHBlockGC>();
			MainPLItems = new List<PLItem>();
		}

		[NotNull]
		public string Data { get; set; }

		[NotNull]
		public string Conditional { get; set; }

		public double Percent { get; set; }

		[NotNull]
		public string Path { get; set; }

		public bool InLatestYear { get; set; }

		[NotNull]
		public string QuestionSection { get; set; }

		public int ItemID { get; set; }

		[NotNull]
		public string ItemTag { get; set; }

		public int RoomSize { get; set; }

		public double Quantity { get; set; }
	
		public bool OriginalItem { get; set; }
	
		public double TotalCost { get; set; }
	
		public bool CarpetOverHardwood { get; set; }

		[NotNull]
		public List<IHBlockGC> MainIHBlocks { get; set; }

		[NotNull]
		public List<PLItem> MainPLItems { get; set; }
	}
}
