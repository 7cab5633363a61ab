/*
 * Lists the US insulation items. Every member after NONE carries an ItemCode code string and a
 * GroupID group number. Values are implicit and follow declaration order, so each later block
 * keeps its numbers only while nothing is inserted above it. Several codes share one group, and
 * group numbers do not follow order.
 */
using Sketch.CoreEnumerations;

namespace Sketch.Interface
{
	public enum InsulationItemsUS
	{
		/// <summary>
		/// NONE is 0 and has no attributes, so it is also the enum's default value.
		/// </summary>
		NONE,
		[ItemCode("INSBT2"), GroupID(820)]
		INSBT2,
		/// <summary>
		/// INSBT4, INSBT4_P and, further down, INSBT4_PP and INSBT4R12 all use group 822, so
		/// GroupID alone cannot tell them apart.
		/// </summary>
		[ItemCode("INSBT4"), GroupID(822)]
		INSBT4,
		[ItemCode("INSBT4+"), GroupID(822)]
		INSBT4_P,
		[ItemCode("INSBT6"), GroupID(827)]
		INSBT6,
		[ItemCode("INSBT6+"), GroupID(827)]
		INSBT6_P,
		[ItemCode("INSBT10"), GroupID(816)]
		INSBT10,
		[ItemCode("INSBT12"), GroupID(818)]
		INSBT12,
		[ItemCode("INSBI6"), GroupID(812)]
		INSBI6,
		[ItemCode("INSBI10"), GroupID(804)]
		INSBI10,
		[ItemCode("INSBI12"), GroupID(806)]
		INSBI12,
		[ItemCode("INSBI14"), GroupID(10584)]
		INSBI14,
		[ItemCode("INSBI16"), GroupID(808)]
		INSBI16,
		[ItemCode("INSBI24"), GroupID(810)]
		INSBI24,
		[ItemCode("INSSB8"), GroupID(10593)]
		INSSB8,
		[ItemCode("INSSB10"), GroupID(10594)]
		INSSB10,
		[ItemCode("INSSB12"), GroupID(10595)]
		INSSB12,
		//*** RIGID BOARD ***//
		[ItemCode("INSRBD1/2"), GroupID(2677)]
		INSRBD_HALF,
		[ItemCode("INSRBD3/4"), GroupID(2681)]
		INSRBD_THREE_QUARTERS,
		[ItemCode("INSRBD1"), GroupID(2673)]
		INSRBD1,
		[ItemCode("INSRBD1.5"), GroupID(2675)]
		INSRBD_ONE_AND_HALF,
		[ItemCode("INSRBD2"), GroupID(2679)]
		INSRBD2,
		[ItemCode("INSRBDL1"), GroupID(2673)]
		INSRBDL1,
		[ItemCode("INSRBDL2"), GroupID(2679)]
		INSRBDL2,
		//*** NEW INSULATION ITEMS ***//
		[ItemCode("INSBI8"), GroupID(804)]
		INSBI8,
		[ItemCode("INSBIC6"), GroupID(812)]
		INSBIC6,
		[ItemCode("INSBIC8"), GroupID(804)]
		INSBIC8,
		[ItemCode("INSBIC10"), GroupID(804)]
		INSBIC10,
		[ItemCode("INSBIC12"), GroupID(806)]
		INSBIC12,
		//*** FOR NAME CHANGING OF THE BATT R24 VALUES - VERSION 12 ***//
		[ItemCode("INSBT4++"), GroupID(822)]
		INSBT4_PP,
		[ItemCode("INSBT4R12"), GroupID(822)]
		INSBT4R12,
		[ItemCode("INSBT6R20"), GroupID(827)]
		INSBT6R20,
		//*** cellulosic wetspray ***//
		[ItemCode("INSCW4"), GroupID(812)]
		INSCW4,
		[ItemCode("INSCW6"), GroupID(812)]
		INSCW6,
		[ItemCode("INSCW8"), GroupID(804)]
		INSCW8,
		[ItemCode("INSCW10"), GroupID(804)]
		INSCW10,
		[ItemCode("INSCW12"), GroupID(806)]
		INSCW12,
		//*** Spray Foam ***//
		[ItemCode("INSSB4"), GroupID(812)]
		INSSB4,
		[ItemCode("INSSB6"), GroupID(812)]
		INSSB6
	}
}
