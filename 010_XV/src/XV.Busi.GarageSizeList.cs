/*
 * Defines three fixed choice lists of DbUI entries for deck shapes, room sizes and garage sizes.
 * Each class fills itself through its base List constructor, so every new instance gets its own
 * fresh copy of the entries, and a caller can change one instance without affecting another.
 */
using System.Collections.Generic;
using Core.Sys;
using Ixrerio.Data.XVRes;

namespace XV
{
    public class DeckShapeList : List<DbUI>
    {
        /// <summary>
        /// Each entry passes a text label and an XVRS resource constant as its two arguments.
        /// </summary>
        public DeckShapeList()
            : base(new DbUI[]{
                new DbUI("Rectangle", XVRS.RECTANGLE),
                new DbUI("L-Shape", XVRS.L_SHAPE),
                new DbUI("Irregular", XVRS.IRREGULAR)})
        { }
    }

    public class RoomSizeList : List<DbUI>
    {
        public RoomSizeList()
            : base(new DbUI[]{
                new DbUI("Small", XVRS.SMALL),
                new DbUI("Medium", XVRS.MEDIUM),
                new DbUI("Large", XVRS.LARGE),
                new DbUI("Extra Large", XVRS.EXTRA_LARGE)})
        { }
    }

	public class GarageSizeList : List<DbUI>
	{
		/// <summary>
		/// Sixteen entries run from 1 to 8.5 in steps of 0.5, and each passes the same text as both
		/// arguments.
		/// </summary>
		public GarageSizeList()
			: base(new DbUI[]{
				new DbUI("1", "1"),
				new DbUI("1.5", "1.5"),
				new DbUI("2", "2"),
				new DbUI("2.5", "2.5"),
				new DbUI("3", "3"),
				new DbUI("3.5", "3.5"),
				new DbUI("4", "4"),
				new DbUI("4.5", "4.5"),
				new DbUI("5", "5"),
				new DbUI("5.5", "5.5"),
				new DbUI("6", "6"),
				new DbUI("6.5", "6.5"),
				new DbUI("7", "7"),
				new DbUI("7.5", "7.5"),
				new DbUI("8", "8"),
				new DbUI("8.5", "8.5")
			})
		{ }
	}
}
