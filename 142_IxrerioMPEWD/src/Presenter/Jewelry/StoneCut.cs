/*
 * Lists the stone cuts a jewelry item can have, each tagged with a Description attribute holding a
 * key string rather than display text. Members take implicit values from Round = 0 through
 * Trilliant = 14, so inserting one mid-list renumbers every later member.
 */
namespace Ixrerio.MP.EWD.Presenter.Jewelry
{
    public enum StoneCut
    {
        [Model.Jewelry.Description("JEWELRY_CUT_ROUND")]
        Round,
        [Model.Jewelry.Description("JEWELRY_CUT_PRINCESS")]
        Princess,
        [Model.Jewelry.Description("JEWELRY_CUT_ASSCHER")]
        Asscher,
        [Model.Jewelry.Description("JEWELRY_CUT_BAGUETTE")]
        Baguette,
        [Model.Jewelry.Description("JEWELRY_CUT_CUSHION")]
        Cushion,   
        [Model.Jewelry.Description("JEWELRY_CUT_EMERALD")]
        Emerald,
        [Model.Jewelry.Description("JEWELRY_CUT_HEART")]
        Heart,
        [Model.Jewelry.Description("JEWELRY_CUT_MARQUISE")]
        Marquise,
        [Model.Jewelry.Description("JEWELRY_CUT_OLD_EUROPEAN")]
        OldEuropean,
        [Model.Jewelry.Description("JEWELRY_CUT_OLD_MINE")]
        OldMine,
        [Model.Jewelry.Description("JEWELRY_CUT_OVAL")]
        Oval,
        [Model.Jewelry.Description("JEWELRY_CUT_PEAR")]
        Pear,
        /// <summary>
        /// PrincessInvisible is a member of its own, separate from Princess (1), with value 12.
        /// </summary>
        [Model.Jewelry.Description("JEWELRY_CUT_PRINCESS_INVISIBLE_SET")]
        PrincessInvisible,
        [Model.Jewelry.Description("JEWELRY_CUT_RADIANT")]
        Radiant,
        [Model.Jewelry.Description("JEWELRY_CUT_TRILLIANT")]
        Trilliant
    }
}
