/*
 * Lists the UK insulation items. Every member after NONE carries an ItemCode attribute with its
 * code string and a GroupID attribute with a numeric group. Members take implicit values counted
 * from zero in declaration order, so position alone fixes each member's number. Group IDs 812, 816
 * and 2673 are spread through the list and do not follow declaration order.
 */
using Sketch.CoreEnumerations;

namespace Sketch.Interface
{
	public enum InsulationItemsUK
	{
		/// <summary>
		/// NONE is 0 and carries no attributes, so default(InsulationItemsUK) is NONE and has no
		/// ItemCode to look up.
		/// </summary>
		NONE,
		[ItemCode("INSBIC100"), GroupID(812)]
		INSBIC100,
		[ItemCode("INSBIC150"), GroupID(812)]
		INSBIC150,
		[ItemCode("INSBIC200"), GroupID(812)]
		INSBIC200,
		[ItemCode("INSBIC250"), GroupID(812)]
		INSBIC250,
		[ItemCode("INSBIF100"), GroupID(812)]
		INSBIF100,
		/// <summary>
		/// The _DEPRECATED members keep their places and codes; removing any of them would renumber
		/// everything after it, for example INSGL140, which is 13 now.
		/// </summary>
		[ItemCode("INSBIF150"), GroupID(812)]
		INSBIF150_DEPRECATED,
		[ItemCode("INSBIF200"), GroupID(812)]
		INSBIF200_DEPRECATED,
		[ItemCode("INSBIF250"), GroupID(812)]
		INSBIF250_DEPRECATED,
		[ItemCode("INSBIR100"), GroupID(812)]
		INSBIR100_DEPRECATED,
		[ItemCode("INSBIR150"), GroupID(812)]
		INSBIR150_DEPRECATED,
		[ItemCode("INSBIR200"), GroupID(812)]
		INSBIR200_DEPRECATED,
		[ItemCode("INSBIR250"), GroupID(812)]
		INSBIR250_DEPRECATED,

		[ItemCode("INSGL140"), GroupID(816)]
		INSGL140,
		/// <summary>
		/// "+" cannot appear in an identifier, so the names use _P and _PP while ItemCode keeps the
		/// real "+" and "++" codes.
		/// </summary>
		[ItemCode("INSGL140+"), GroupID(816)]
		INSGL140_P,
		[ItemCode("INSGL140++"), GroupID(816)]
		INSGL140_PP,
		[ItemCode("INSGL90"), GroupID(816)]
		INSGL90,
		[ItemCode("INSGL90+"), GroupID(816)]
		INSGL90_P,
		[ItemCode("INSGL90++"), GroupID(816)]
		INSGL90_PP,
		[ItemCode("INSGLC100"), GroupID(816)]
		INSGLC100,
		[ItemCode("INSGLC50"), GroupID(816)]
		INSGLC50,
		[ItemCode("INSGLC65"), GroupID(816)]
		INSGLC65,
		[ItemCode("INSGLC75"), GroupID(816)]
		INSGLC75,
		[ItemCode("INSGLC85"), GroupID(816)]
		INSGLC85,

		[ItemCode("INSLGF100"), GroupID(816)]
		INSLGF100,
		[ItemCode("INSLGF150"), GroupID(816)]
		INSLGF150,
		[ItemCode("INSLGF200"), GroupID(816)]
		INSLGF200,
		[ItemCode("INSLRW100"), GroupID(816)]
		INSLRW100,
		[ItemCode("INSLRW150"), GroupID(816)]
		INSLRW150,
		[ItemCode("INSLRW170"), GroupID(816)]
		INSLRW170,
		/// <summary>
		/// INSRBR, INSXPS and INSFBE items use group 2673 rather than the 816 used by their
		/// neighbours.
		/// </summary>
		[ItemCode("INSRBR100"), GroupID(2673)]
		INSRBR100,
		[ItemCode("INSRBR50"), GroupID(2673)]
		INSRBR50,
		[ItemCode("INSRBR75"), GroupID(2673)]
		INSRBR75,
		[ItemCode("INSRFC100"), GroupID(816)]
		INSRFC100,
		[ItemCode("INSRFC50"), GroupID(816)]
		INSRFC50,
		[ItemCode("INSRFC65"), GroupID(816)]
		INSRFC65,
		[ItemCode("INSRFC80"), GroupID(816)]
		INSRFC80,
		[ItemCode("INSXPS25"), GroupID(2673)]
		INSXPS25,
		[ItemCode("INSXPS30"), GroupID(2673)]
		INSXPS30,
		[ItemCode("INSXPS35"), GroupID(2673)]
		INSXPS35,
		[ItemCode("INSXPS40"), GroupID(2673)]
		INSXPS40,
		[ItemCode("INSXPS50"), GroupID(2673)]
		INSXPS50,
		[ItemCode("INSXPS60"), GroupID(2673)]
		INSXPS60,
		/// <summary>
		/// INSLRW200 sits after INSXPS60, apart from the other INSLRW members; moving it next to
		/// them would shift the numbers of every member in between.
		/// </summary>
		[ItemCode("INSLRW200"), GroupID(816)]
		INSLRW200,
		[ItemCode("INSFBE25"), GroupID(2673)]
		INSFBE25,
		[ItemCode("INSFBE50"), GroupID(2673)]
		INSFBE50,
		[ItemCode("INSFBE75"), GroupID(2673)]
		INSFBE75,
		/// <summary>
		/// INSFBE100 is 47, the last value; new members go after it so existing numbers stay the
		/// same.
		/// </summary>
		[ItemCode("INSFBE100"), GroupID(2673)]
		INSFBE100
	}
}
