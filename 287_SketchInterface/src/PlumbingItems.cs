/*
 * Two enums list plumbing line items, one for the UK and one for the US, each member tagged with
 * an ItemCode string and a numeric GroupID through attributes from Sketch.CoreEnumerations. NONE
 * is 0 and every other member takes the next integer in declaration order, so a member's value
 * comes from its position, and inserting, moving or deleting one renumbers all that follow.
 * Identifiers spell code suffixes that a C# name cannot hold: "-" becomes _M, "+" _P, "++" _PP,
 * and in the US enum "/S" becomes _S. The same code can sit in both enums under different values
 * and sometimes different groups.
 */
using Sketch.CoreEnumerations;

namespace Sketch.Interface
{
    /// <summary>
    /// UK plumbing items. Values indicate index in sAvailPlumbingCodesUnitedKingdom.
    /// </summary>
    public enum PlumbingItemsUK
    {
        /// <summary>
        /// NONE has a code but no GroupID, unlike every other member of this enum, and as 0 it is
        /// also the value of an unset field.
        /// </summary>
        [ItemCode("NONE")]
        NONE = 0,

        /// <summary>
        /// Numbering starts at 1 here: APPWDU is 1, APPWDU_M 2, APPWL 3, and so on by one per
        /// member down to PLMFFIXEA_M at 70.
        /// </summary>
        [ItemCode("APPWDU")]
        [GroupID( 603 )]
        APPWDU,
        [ItemCode("APPWDU-")]
        [GroupID( 603 )]
        APPWDU_M,
        /// <summary>
        /// APPWL is in group 10008 here but in 10750 in the US enum, so the group depends on which
        /// enum the code is read from.
        /// </summary>
        [ItemCode("APPWL")]
        [GroupID( 10008 )]
        APPWL,
        /// <summary>
        /// A family of variants shares one GroupID, as PLMBA, PLMBA-, PLMBA+ and PLMBA++ all use
        /// 3062; families in this enum list the base code, then minus, plus and plus-plus.
        /// </summary>
        [ItemCode("PLMBA")]
        [GroupID( 3062 )]
        PLMBA,
        [ItemCode("PLMBA-")]
        [GroupID( 3062 )]
        PLMBA_M,
        [ItemCode("PLMBA+")]
        [GroupID( 3062 )]
        PLMBA_P,
        [ItemCode("PLMBA++")]
        [GroupID( 3062 )]
        PLMBA_PP,
        [ItemCode("PLMBTAP")]
        [GroupID( 3052 )]
        PLMBTAP,
        [ItemCode("PLMBTAP-")]
        [GroupID( 3052 )]
        PLMBTAP_M,
        [ItemCode("PLMBTAP+")]
        [GroupID( 3052 )]
        PLMBTAP_P,
        [ItemCode("PLMBSTAP")]
        [GroupID( 3055 )]
        PLMBSTAP,
        [ItemCode("PLMBSTAP-")]
        [GroupID( 3055 )]
        PLMBSTAP_M,
        [ItemCode("PLMBSTAP+")]
        [GroupID( 3055 )]
        PLMBSTAP_P,
        [ItemCode("PLMBSTAP++")]
        [GroupID( 3055 )]
        PLMBSTAP_PP,
        [ItemCode("PLMDW")]
        [GroupID( 10712 )]
        PLMDW,
        /// <summary>
        /// PLMFFIXD shares 10730 with the PLMSHWT pair further down, so one group can gather items
        /// whose codes are unrelated.
        /// </summary>
        [ItemCode("PLMFFIXD")]
        [GroupID( 10730 )]
        PLMFFIXD,
        /// <summary>
        /// PLMFFIXEA and PLMFFIXEA2 are 17 and 18; the minus variant of PLMFFIXEA is not beside
        /// them but last in the enum, as 70.
        /// </summary>
        [ItemCode("PLMFFIXEA")]
        [GroupID( 10732 )]
        PLMFFIXEA,
        [ItemCode("PLMFFIXEA2")]
        [GroupID( 10732 )]
        PLMFFIXEA2,
        [ItemCode("PLMPSNK")]
        [GroupID( 10728 )]
        PLMPSNK,
        [ItemCode("PLMPSNK-")]
        [GroupID( 10728 )]
        PLMPSNK_M,
        [ItemCode("PLMPSNK+")]
        [GroupID( 10728 )]
        PLMPSNK_P,
        [ItemCode("PLMPSNK++")]
        [GroupID( 10728 )]
        PLMPSNK_PP,
        [ItemCode("PLMSHWT")]
        [GroupID( 10730 )]
        PLMSHWT,
        [ItemCode("PLMSHWT+")]
        [GroupID( 10730 )]
        PLMSHWT_P,
        [ItemCode("PLMSMH")]
        [GroupID( 10741 )]
        PLMSMH,
        [ItemCode("PLMSMH-")]
        [GroupID( 10741 )]
        PLMSMH_M,
        [ItemCode("PLMSMH+")]
        [GroupID( 10741 )]
        PLMSMH_P,
        [ItemCode("PLMSMH++")]
        [GroupID( 10741 )]
        PLMSMH_PP,
        /// <summary>
        /// Group 3011 is the widest in this enum, covering eleven members: the PLMSNK family,
        /// PLMWBI, PLMWBPM, PLMWBW and the four PLMBFSNK items.
        /// </summary>
        [ItemCode("PLMSNK")]
        [GroupID( 3011 )]
        PLMSNK,
        [ItemCode("PLMSNK-")]
        [GroupID( 3011 )]
        PLMSNK_M,
        [ItemCode("PLMSNK+")]
        [GroupID( 3011 )]
        PLMSNK_P,
        [ItemCode("PLMSNK++")]
        [GroupID( 3011 )]
        PLMSNK_PP,
        [ItemCode("PLMSNKD")]
        [GroupID( 3017 )]
        PLMSNKD,
        [ItemCode("PLMSNKD-")]
        [GroupID( 3017 )]
        PLMSNKD_M,
        [ItemCode("PLMSNKD+")]
        [GroupID( 3017 )]
        PLMSNKD_P,
        [ItemCode("PLMSNKD++")]
        [GroupID( 3017 )]
        PLMSNKD_PP,
        [ItemCode("PLMTAP")]
        [GroupID( 3025 )]
        PLMTAP,
        [ItemCode("PLMTAP-")]
        [GroupID( 3025 )]
        PLMTAP_M,
        [ItemCode("PLMTAP+")]
        [GroupID( 3025 )]
        PLMTAP_P,
        [ItemCode("PLMTAP++")]
        [GroupID( 3025 )]
        PLMTAP_PP,
        [ItemCode("PLMTAPBR")]
        [GroupID( 3030 )]
        PLMTAPBR,
        [ItemCode("PLMTAPBR-")]
        [GroupID( 3030 )]
        PLMTAPBR_M,
        [ItemCode("PLMTAPBR+")]
        [GroupID( 3030 )]
        PLMTAPBR_P,
        [ItemCode("PLMTAPBR++")]
        [GroupID( 3030 )]
        PLMTAPBR_PP,
        /// <summary>
        /// PLMTLT is 45 here but 9 in PlumbingItemsUS, so a stored integer means something only
        /// together with the enum it came from.
        /// </summary>
        [ItemCode("PLMTLT")]
        [GroupID( 3041 )]
        PLMTLT,
        [ItemCode("PLMTLT-")]
        [GroupID( 3041 )]
        PLMTLT_M,
        [ItemCode("PLMTLT+")]
        [GroupID( 3041 )]
        PLMTLT_P,
        [ItemCode("PLMTLT++")]
        [GroupID( 3041 )]
        PLMTLT_PP,
        [ItemCode("PLMTLTS")]
        [GroupID( 10747 )]
        PLMTLTS,
        [ItemCode("PLMTLTS-")]
        [GroupID( 10747 )]
        PLMTLTS_M,
        [ItemCode("PLMTLTS+")]
        [GroupID( 10747 )]
        PLMTLTS_P,
        [ItemCode("PLMTLTS++")]
        [GroupID( 10747 )]
        PLMTLTS_PP,
        [ItemCode("PLMWBI")]
        [GroupID( 3011 )]
        PLMWBI,
        [ItemCode("PLMWBP")]
        [GroupID( 10728 )]
        PLMWBP,
        [ItemCode("PLMWBPM")]
        [GroupID( 3011 )]
        PLMWBPM,
        [ItemCode("PLMWBW")]
        [GroupID( 3011 )]
        PLMWBW,
        [ItemCode("TILAV")]
        [GroupID( 11057 )]
        TILAV,
        [ItemCode("TILAV-")]
        [GroupID( 11057 )]
        TILAV_M,
        [ItemCode("TILAV+")]
        [GroupID( 11057 )]
        TILAV_P,
        [ItemCode("TILAV++")]
        [GroupID( 11057 )]
        TILAV_PP,
        [ItemCode("PLMJWB")]
        [GroupID( 3068 )]
        PLMJWB,
        [ItemCode("PLMJWB+")]
        [GroupID( 3068 )]
        PLMJWB_P,
        [ItemCode("PLMJWBCNR")]
        [GroupID( 11229 )]
        PLMJWBCNR,
        /// <summary>
        /// PLMTLTC and PLMTLTP join group 3041 with the PLMTLT family although they sit apart from
        /// it in the list, because grouping comes from the attribute, not from position.
        /// </summary>
        [ItemCode("PLMTLTC")]
        [GroupID( 3041 )]
        PLMTLTC,
        [ItemCode("PLMTLTP")]
        [GroupID( 3041 )]
        PLMTLTP,
        // bath side
        [ItemCode("PLMBFSNK")]
        [GroupID( 3011 )]
        PLMBFSNK,
        /// <summary>
        /// The bath side codes take "&lt;", "&gt;" and "&gt;&gt;" as suffixes yet are still spelled
        /// _M, _P and _PP, so an identifier suffix alone does not give the code.
        /// </summary>
        [ItemCode("PLMBFSNK<")]
        [GroupID( 3011 )]
        PLMBFSNK_M,
        [ItemCode("PLMBFSNK>")]
        [GroupID( 3011 )]
        PLMBFSNK_P,
        [ItemCode("PLMBFSNK>>")]
        [GroupID( 3011 )]
        PLMBFSNK_PP,
        /// <summary>
        /// Placed last as 70; putting it beside PLMFFIXEA would raise the value of every member
        /// after it by one.
        /// </summary>
        [ItemCode("PLMFFIXEA-")]
        [GroupID( 10732 )]
        PLMFFIXEA_M,
    }

    /// <summary>
    /// Built the same way as the UK enum but numbered on its own, from NONE at 0 up to PLMRGHFIX at
    /// 64.
    /// </summary>
    public enum PlumbingItemsUS
    {
        [ItemCode("NONE")]
        NONE = 0,

        /// <summary>
        /// Group 3062 here holds the PLMTUB family, the same number the UK enum gives the PLMBA
        /// family; most families in this enum list the base code, then plus, plus-plus and minus.
        /// </summary>
        [ItemCode("PLMTUB")]
        [GroupID( 3062 )]
        PLMTUB,
        [ItemCode("PLMTUB+")]
        [GroupID( 3062 )]
        PLMTUB_P,
        [ItemCode("PLMTUB++")]
        [GroupID( 3062 )]
        PLMTUB_PP,
        [ItemCode("PLMTUB-")]
        [GroupID( 3062 )]
        PLMTUB_M,
        /// <summary>
        /// The "/S" codes are spelled _S, so PLMTUB_S_P stands for PLMTUB/S+, and the four sit in
        /// group 3071, apart from plain PLMTUB.
        /// </summary>
        [ItemCode("PLMTUB/S")]
        [GroupID( 3071 )]
        PLMTUB_S,
        [ItemCode("PLMTUB/S+")]
        [GroupID( 3071 )]
        PLMTUB_S_P,
        [ItemCode("PLMTUB/S++")]
        [GroupID( 3071 )]
        PLMTUB_S_PP,
        [ItemCode("PLMTUB/S-")]
        [GroupID( 3071 )]
        PLMTUB_S_M,
        [ItemCode("PLMTLT")]
        [GroupID( 3041 )]
        PLMTLT,
        [ItemCode("PLMTLT+")]
        [GroupID( 3041 )]
        PLMTLT_P,
        [ItemCode("PLMTLT++")]
        [GroupID( 3041 )]
        PLMTLT_PP,
        [ItemCode("PLMTLT-")]
        [GroupID( 3041 )]
        PLMTLT_M,
        [ItemCode("PLMSNK")]
        [GroupID( 3011 )]
        PLMSNK,
        [ItemCode("PLMSNK+")]
        [GroupID( 3011 )]
        PLMSNK_P,
        [ItemCode("PLMSNK++")]
        [GroupID( 3011 )]
        PLMSNK_PP,
        [ItemCode("PLMSNK-")]
        [GroupID( 3011 )]
        PLMSNK_M,
        [ItemCode("PLMSNKD")]
        [GroupID( 3017 )]
        PLMSNKD,
        [ItemCode("PLMSNKD+")]
        [GroupID( 3017 )]
        PLMSNKD_P,
        [ItemCode("PLMSNKD++")]
        [GroupID( 3017 )]
        PLMSNKD_PP,
        [ItemCode("PLMSNKD-")]
        [GroupID( 3017 )]
        PLMSNKD_M,
        [ItemCode("PLMTUBFAU")]
        [GroupID( 3052 )]
        PLMTUBFAU,
        [ItemCode("PLMTUBFAU+")]
        [GroupID( 3052 )]
        PLMTUBFAU_P,
        [ItemCode("PLMSWFAU")]
        [GroupID( 10741 )]
        PLMSWFAU,
        [ItemCode("PLMSWFAU+")]
        [GroupID( 10741 )]
        PLMSWFAU_P,
        [ItemCode("PLMSWFAU++")]
        [GroupID( 10741 )]
        PLMSWFAU_PP,
        [ItemCode("PLMSWFAU-")]
        [GroupID( 10741 )]
        PLMSWFAU_M,
        [ItemCode("PLMFAUBA")]
        [GroupID( 3030 )]
        PLMFAUBA,
        [ItemCode("PLMFAUBA+")]
        [GroupID( 3030 )]
        PLMFAUBA_P,
        [ItemCode("PLMFAUBA++")]
        [GroupID( 3030 )]
        PLMFAUBA_PP,
        [ItemCode("PLMFAUBA-")]
        [GroupID( 3030 )]
        PLMFAUBA_M,
        /// <summary>
        /// PLMFAUGOLD has no variants and shares 3025 with the PLMFAU family that follows it, which
        /// starts at 32.
        /// </summary>
        [ItemCode("PLMFAUGOLD")]
        [GroupID( 3025 )]
        PLMFAUGOLD,
        [ItemCode("PLMFAU")]
        [GroupID( 3025 )]
        PLMFAU,
        [ItemCode("PLMFAU+")]
        [GroupID( 3025 )]
        PLMFAU_P,
        [ItemCode("PLMFAU++")]
        [GroupID( 3025 )]
        PLMFAU_PP,
        [ItemCode("PLMFAU-")]
        [GroupID( 3025 )]
        PLMFAU_M,
        [ItemCode("PLMSWR")]
        [GroupID( 10742 )]
        PLMSWR,
        [ItemCode("PLMSWR+")]
        [GroupID( 10742 )]
        PLMSWR_P,
        [ItemCode("PLMSWR++")]
        [GroupID( 10742 )]
        PLMSWR_PP,
        [ItemCode("PLMSWR-")]
        [GroupID( 10742 )]
        PLMSWR_M,
        [ItemCode("PLMSWRB")]
        [GroupID( 10743 )]
        PLMSWRB,
        [ItemCode("PLMSWRB+")]
        [GroupID( 10743 )]
        PLMSWRB_P,
        /// <summary>
        /// The identifier PLMSWRBPAN and its ItemCode PLMSWRPAN differ, so the member name turned
        /// into a string does not give the code.
        /// </summary>
        [ItemCode("PLMSWRPAN")]
        [GroupID( 10743 )]
        PLMSWRBPAN,
        [ItemCode("PLMWSBOX")]
        [GroupID( 10740 )]
        PLMWSBOX,
        /// <summary>
        /// PLMWBOX and APPWL share group 10750 although their codes are unrelated.
        /// </summary>
        [ItemCode("PLMWBOX")]
        [GroupID( 10750 )]
        PLMWBOX,
        [ItemCode("APPWL")]
        [GroupID( 10750 )]
        APPWL,
        [ItemCode("PLMRGHFD")]
        [GroupID( 10753 )]
        PLMRGHFD,
        [ItemCode("PLMDW")]
        [GroupID( 10712 )]
        PLMDW,
        /// <summary>
        /// APPGD lists minus before plus, unlike the other US families, so APPGD_M is 49 and the
        /// member after a base code is not always its plus variant.
        /// </summary>
        [ItemCode("APPGD")]
        [GroupID( 603 )]
        APPGD,
        [ItemCode("APPGD-")]
        [GroupID( 603 )]
        APPGD_M,
        [ItemCode("APPGD+")]
        [GroupID( 603 )]
        APPGD_P,
        [ItemCode("APPGD++")]
        [GroupID( 603 )]
        APPGD_PP,
        [ItemCode("PLMTLTS")]
        [GroupID( 10747 )]
        PLMTLTS,
        [ItemCode("PLMTLTS+")]
        [GroupID( 10747 )]
        PLMTLTS_P,
        [ItemCode("PLMTLTS++")]
        [GroupID( 10747 )]
        PLMTLTS_PP,
        [ItemCode("PLMTLTS-")]
        [GroupID( 10747 )]
        PLMTLTS_M,
        [ItemCode("PLMLTUB")]
        [GroupID( 10726 )]
        PLMLTUB,
        [ItemCode("PLMLTUB+")]
        [GroupID( 10726 )]
        PLMLTUB_P,
        [ItemCode("PLMLTUB++")]
        [GroupID( 10726 )]
        PLMLTUB_PP,
        [ItemCode("PLMLTUB-")]
        [GroupID( 10726 )]
        PLMLTUB_M,
        [ItemCode("PLMTSFAU")]
        [GroupID( 3055 )]
        PLMTSFAU,
        [ItemCode("PLMTSFAU+")]
        [GroupID( 3055 )]
        PLMTSFAU_P,
        [ItemCode("PLMTSFAU++")]
        [GroupID( 3055 )]
        PLMTSFAU_PP,
        [ItemCode("PLMTSFAU-")]
        [GroupID( 3055 )]
        PLMTSFAU_M,
        /// <summary>
        /// PLMRGHFIX is last at 64 and, like PLMRGHFD, has no variants; a member added after it
        /// takes 65 and leaves all earlier values unchanged.
        /// </summary>
        [ItemCode("PLMRGHFIX")]
        [GroupID( 10732 )]
        PLMRGHFIX,
    }
}
