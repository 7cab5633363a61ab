/*
 * Collects insulation choices in two sets, suffixed UK and US, as ordered static lists of the
 * InsulationItemsUK and InsulationItemsUS enums. It adds one default UK item per surface and a
 * check that flags six UK items as deprecated. Every UK list starts with NONE and no US list has a
 * NONE entry, so code that treats index 0 as no choice holds only for the UK lists. Each default
 * constant is a member of the UK list for its surface. The lists are created once by the static
 * initializer and shared by all callers.
 */
using System.Collections.Generic;

namespace Sketch.Interface
{
    public class InsulationItemsUtil
    {
        /// <summary>
        /// These defaults are const, so their values are copied into other assemblies that read
        /// them; changing one takes effect there only after those callers are rebuilt.
        /// </summary>
        public const InsulationItemsUK IntWallDefaultUK = InsulationItemsUK.INSGL90_P;
        public const InsulationItemsUK ExtWallDefaultUK = InsulationItemsUK.INSGL140_PP;
        public const InsulationItemsUK CeilingDefaultUK = InsulationItemsUK.INSBIC250;
        /// <summary>
        /// INSLGF100 is the first entry of FloorUK after NONE, and it also appears in CeilingUK.
        /// </summary>
        public const InsulationItemsUK FloorDefaultUK = InsulationItemsUK.INSLGF100;

        /// <summary>
        /// Returns true only for the three INSGL140 values and the three INSGL90 values. Every
        /// other value, NONE and any undefined enum value included, falls to default and returns
        /// false. All six flagged items still appear in InteriorWallUK and ExteriorWallUK, so any
        /// filtering of those lists has to call this check itself.
        /// </summary>
        public static bool IsDeprecatedUK(InsulationItemsUK item)
        {
            switch (item)
            {
                case InsulationItemsUK.INSGL140:
                case InsulationItemsUK.INSGL140_P:
                case InsulationItemsUK.INSGL140_PP:
                case InsulationItemsUK.INSGL90:
                case InsulationItemsUK.INSGL90_P:
                case InsulationItemsUK.INSGL90_PP:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// US lists have no NONE entry, so index 0 here is a real item, INSBT2.
        /// </summary>
        public static IReadOnlyList<InsulationItemsUS> BattsUS = new List<InsulationItemsUS>
        {
            InsulationItemsUS.INSBT2,
            InsulationItemsUS.INSBT4,
            InsulationItemsUS.INSBT4_P,
            InsulationItemsUS.INSBT4_PP,
            InsulationItemsUS.INSBT4R12,
            InsulationItemsUS.INSBT6,
            InsulationItemsUS.INSBT6_P,
            InsulationItemsUS.INSBT6R20,
            InsulationItemsUS.INSBT10,
            InsulationItemsUS.INSBT12
        };

        /// <summary>
        /// Seven INSBI sizes followed by four INSBIC sizes, each group in ascending numeric order
        /// of its suffix.
        /// </summary>
        public static IReadOnlyList<InsulationItemsUS> CeilingBlownUS = new List<InsulationItemsUS>
        {
            InsulationItemsUS.INSBI6,
            InsulationItemsUS.INSBI8,
            InsulationItemsUS.INSBI10,
            InsulationItemsUS.INSBI12,
            InsulationItemsUS.INSBI14,
            InsulationItemsUS.INSBI16,
            InsulationItemsUS.INSBI24,
            InsulationItemsUS.INSBIC6,
            InsulationItemsUS.INSBIC8,
            InsulationItemsUS.INSBIC10,
            InsulationItemsUS.INSBIC12
        };

        /// <summary>
        /// Five INSSB and five INSCW entries; WallBlownUS is the subset holding the 4, 6 and 8
        /// suffixes of each.
        /// </summary>
        public static IReadOnlyList<InsulationItemsUS> FloorAndCeilingBlownUS = new List<InsulationItemsUS>
        {
            InsulationItemsUS.INSSB4,
            InsulationItemsUS.INSSB6,
            InsulationItemsUS.INSSB8,
            InsulationItemsUS.INSSB10,
            InsulationItemsUS.INSSB12,
            InsulationItemsUS.INSCW4,
            InsulationItemsUS.INSCW6,
            InsulationItemsUS.INSCW8,
            InsulationItemsUS.INSCW10,
            InsulationItemsUS.INSCW12
        };

        /// <summary>
        /// Every entry here is also in FloorAndCeilingBlownUS, in the same relative order.
        /// </summary>
        public static IReadOnlyList<InsulationItemsUS> WallBlownUS = new List<InsulationItemsUS>
        {
            InsulationItemsUS.INSSB4,
            InsulationItemsUS.INSSB6,
            InsulationItemsUS.INSSB8,
            InsulationItemsUS.INSCW4,
            InsulationItemsUS.INSCW6,
            InsulationItemsUS.INSCW8
        };

        /// <summary>
        /// The fractions are spelled out in the names, so only this list order keeps them first; an
        /// ordinal sort by name would move INSRBD1, INSRBD2 and the INSRBDL entries ahead of them.
        /// </summary>
        public static IReadOnlyList<InsulationItemsUS> FoamBoardUS = new List<InsulationItemsUS>
        {
            InsulationItemsUS.INSRBD_HALF,
            InsulationItemsUS.INSRBD_THREE_QUARTERS,
            InsulationItemsUS.INSRBD1,
            InsulationItemsUS.INSRBD_ONE_AND_HALF,
            InsulationItemsUS.INSRBD2,
            InsulationItemsUS.INSRBDL1,
            InsulationItemsUS.INSRBDL2
        };

        /// <summary>
        /// InteriorWallUK and ExteriorWallUK hold the same 22 entries in the same order, but they
        /// are separate List instances, so editing one initializer does not change the other.
        /// </summary>
        public static IReadOnlyList<InsulationItemsUK> InteriorWallUK = new List<InsulationItemsUK>
        {
            InsulationItemsUK.NONE,
            InsulationItemsUK.INSGL140,
            InsulationItemsUK.INSGL140_P,
            InsulationItemsUK.INSGL140_PP,
            InsulationItemsUK.INSGL90,
            InsulationItemsUK.INSGL90_P,
            InsulationItemsUK.INSGL90_PP,
            InsulationItemsUK.INSGLC100,
            InsulationItemsUK.INSGLC50,
            InsulationItemsUK.INSGLC65,
            InsulationItemsUK.INSGLC75,
            InsulationItemsUK.INSGLC85,
            InsulationItemsUK.INSRFC100,
            InsulationItemsUK.INSRFC50,
            InsulationItemsUK.INSRFC65,
            InsulationItemsUK.INSRFC80,
            InsulationItemsUK.INSXPS25,
            InsulationItemsUK.INSXPS30,
            InsulationItemsUK.INSXPS35,
            InsulationItemsUK.INSXPS40,
            InsulationItemsUK.INSXPS50,
            InsulationItemsUK.INSXPS60
        };

        /// <summary>
        /// ExtWallDefaultUK, INSGL140_PP, sits at index 3: NONE, INSGL140, INSGL140_P, then
        /// INSGL140_PP.
        /// </summary>
        public static IReadOnlyList<InsulationItemsUK> ExteriorWallUK = new List<InsulationItemsUK>
        {
            InsulationItemsUK.NONE,
            InsulationItemsUK.INSGL140,
            InsulationItemsUK.INSGL140_P,
            InsulationItemsUK.INSGL140_PP,
            InsulationItemsUK.INSGL90,
            InsulationItemsUK.INSGL90_P,
            InsulationItemsUK.INSGL90_PP,
            InsulationItemsUK.INSGLC100,
            InsulationItemsUK.INSGLC50,
            InsulationItemsUK.INSGLC65,
            InsulationItemsUK.INSGLC75,
            InsulationItemsUK.INSGLC85,
            InsulationItemsUK.INSRFC100,
            InsulationItemsUK.INSRFC50,
            InsulationItemsUK.INSRFC65,
            InsulationItemsUK.INSRFC80,
            InsulationItemsUK.INSXPS25,
            InsulationItemsUK.INSXPS30,
            InsulationItemsUK.INSXPS35,
            InsulationItemsUK.INSXPS40,
            InsulationItemsUK.INSXPS50,
            InsulationItemsUK.INSXPS60
        };

        /// <summary>
        /// Shares its first eight entries, NONE through INSLRW200, with FloorUK, then adds INSBIC,
        /// INSBIF and INSRBR items; CeilingDefaultUK, INSBIC250, is at index 11.
        /// </summary>
        public static IReadOnlyList<InsulationItemsUK> CeilingUK = new List<InsulationItemsUK>
        {
            InsulationItemsUK.NONE,
            InsulationItemsUK.INSLGF100,
            InsulationItemsUK.INSLGF150,
            InsulationItemsUK.INSLGF200,
            InsulationItemsUK.INSLRW100,
            InsulationItemsUK.INSLRW150,
            InsulationItemsUK.INSLRW170,
            InsulationItemsUK.INSLRW200,
            InsulationItemsUK.INSBIC100,
            InsulationItemsUK.INSBIC150,
            InsulationItemsUK.INSBIC200,
            InsulationItemsUK.INSBIC250,
            InsulationItemsUK.INSBIF100,
            InsulationItemsUK.INSRBR100,
            InsulationItemsUK.INSRBR50,
            InsulationItemsUK.INSRBR75
        };

        /// <summary>
        /// After the eight shared entries it adds the four INSFBE items, listed as 100, 25, 50, 75,
        /// so their order is not numeric.
        /// </summary>
        public static IReadOnlyList<InsulationItemsUK> FloorUK = new List<InsulationItemsUK>
        {
            InsulationItemsUK.NONE,
            InsulationItemsUK.INSLGF100,
            InsulationItemsUK.INSLGF150,
            InsulationItemsUK.INSLGF200,
            InsulationItemsUK.INSLRW100,
            InsulationItemsUK.INSLRW150,
            InsulationItemsUK.INSLRW170,
            InsulationItemsUK.INSLRW200,
            InsulationItemsUK.INSFBE100,
            InsulationItemsUK.INSFBE25,
            InsulationItemsUK.INSFBE50,
            InsulationItemsUK.INSFBE75
        };
    }
}
