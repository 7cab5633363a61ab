/*
 * Lays out plumbing fixture choices as ordered static lists, one per fixture slot, in a UK set
 * typed PlumbingItemsUK and a US set typed PlumbingItemsUS. Every list in both sets opens with
 * NONE. Many lists reuse the same enum values: sink values recur across the bathroom, kitchen and
 * laundry lists, and tap values across several tap and hookup lists, so one value can be offered
 * in more than one slot. Suffixed variants run _M, _P, _PP in the UK lists and _P, _PP, _M in the
 * US lists, except DisposalsUS. All lists are built once by the static initializer and shared.
 */
using System.Collections.Generic;

namespace Sketch.Interface
{
    public class PlumbingItemsUtil
    {
        /// <summary>
        /// Seventeen entries: the PLMPSNK, PLMSNK and PLMSNKD families of four values each, then
        /// four PLMWB items.
        /// </summary>
        public static IReadOnlyList<PlumbingItemsUK> BathroomSinksUK = new List<PlumbingItemsUK>
        {
            PlumbingItemsUK.NONE,
            PlumbingItemsUK.PLMPSNK,
            PlumbingItemsUK.PLMPSNK_M,
            PlumbingItemsUK.PLMPSNK_P,
            PlumbingItemsUK.PLMPSNK_PP,
            PlumbingItemsUK.PLMSNK,
            PlumbingItemsUK.PLMSNK_M,
            PlumbingItemsUK.PLMSNK_P,
            PlumbingItemsUK.PLMSNK_PP,
            PlumbingItemsUK.PLMSNKD,
            PlumbingItemsUK.PLMSNKD_M,
            PlumbingItemsUK.PLMSNKD_P,
            PlumbingItemsUK.PLMSNKD_PP,
            PlumbingItemsUK.PLMWBI,
            PlumbingItemsUK.PLMWBP,
            PlumbingItemsUK.PLMWBPM,
            PlumbingItemsUK.PLMWBW
        };

        /// <summary>
        /// Holds only the PLMTAPBR family; BathTubTapsUK repeats all four of these values after its
        /// own.
        /// </summary>
        public static IReadOnlyList<PlumbingItemsUK> BathroomTapsUK = new List<PlumbingItemsUK>
        {
            PlumbingItemsUK.NONE,
            PlumbingItemsUK.PLMTAPBR,
            PlumbingItemsUK.PLMTAPBR_M,
            PlumbingItemsUK.PLMTAPBR_P,
            PlumbingItemsUK.PLMTAPBR_PP,
        };

        /// <summary>
        /// PLMJWB has only a _P variant here and PLMJWBCNR has none, unlike the full PLMBA family
        /// before them.
        /// </summary>
        public static IReadOnlyList<PlumbingItemsUK> TubsUK = new List<PlumbingItemsUK>
        {
            PlumbingItemsUK.NONE,
            PlumbingItemsUK.PLMBA,
            PlumbingItemsUK.PLMBA_M,
            PlumbingItemsUK.PLMBA_P,
            PlumbingItemsUK.PLMBA_PP,
            PlumbingItemsUK.PLMJWB,
            PlumbingItemsUK.PLMJWB_P,
            PlumbingItemsUK.PLMJWBCNR
        };

        /// <summary>
        /// Eleven items after NONE: PLMBTAP with _M and _P, PLMBSTAP with _M, _P and _PP, then the
        /// whole PLMTAPBR family from BathroomTapsUK.
        /// </summary>
        public static IReadOnlyList<PlumbingItemsUK> BathTubTapsUK = new List<PlumbingItemsUK>
        {
            PlumbingItemsUK.NONE,
            PlumbingItemsUK.PLMBTAP,
            PlumbingItemsUK.PLMBTAP_M,
            PlumbingItemsUK.PLMBTAP_P,
            PlumbingItemsUK.PLMBSTAP,
            PlumbingItemsUK.PLMBSTAP_M,
            PlumbingItemsUK.PLMBSTAP_P,
            PlumbingItemsUK.PLMBSTAP_PP,
            PlumbingItemsUK.PLMTAPBR,
            PlumbingItemsUK.PLMTAPBR_M,
            PlumbingItemsUK.PLMTAPBR_P,
            PlumbingItemsUK.PLMTAPBR_PP,
        };

        /// <summary>
        /// Offers PLMSHWT and its _P form only, with no _M or _PP variant.
        /// </summary>
        public static IReadOnlyList<PlumbingItemsUK> ShowerUK = new List<PlumbingItemsUK>
        {
            PlumbingItemsUK.NONE,
            PlumbingItemsUK.PLMSHWT,
            PlumbingItemsUK.PLMSHWT_P
        };

        /// <summary>
        /// A single PLMSMH family in _M, _P, _PP order.
        /// </summary>
        public static IReadOnlyList<PlumbingItemsUK> ShowerTapsUK = new List<PlumbingItemsUK>
        {
            PlumbingItemsUK.NONE,
            PlumbingItemsUK.PLMSMH,
            PlumbingItemsUK.PLMSMH_M,
            PlumbingItemsUK.PLMSMH_P,
            PlumbingItemsUK.PLMSMH_PP
        };

        /// <summary>
        /// PLMTLTC and PLMTLTP follow the PLMTLT family as separate values with no variants.
        /// </summary>
        public static IReadOnlyList<PlumbingItemsUK> ToiletsUK = new List<PlumbingItemsUK>
        {
            PlumbingItemsUK.NONE,
            PlumbingItemsUK.PLMTLT,
            PlumbingItemsUK.PLMTLT_M,
            PlumbingItemsUK.PLMTLT_P,
            PlumbingItemsUK.PLMTLT_PP,
            PlumbingItemsUK.PLMTLTC,
            PlumbingItemsUK.PLMTLTP
        };

        /// <summary>
        /// Uses PLMTLTS, a value set apart from the PLMTLT entries in ToiletsUK.
        /// </summary>
        public static IReadOnlyList<PlumbingItemsUK> ToiletSeatsUK = new List<PlumbingItemsUK>
        {
            PlumbingItemsUK.NONE,
            PlumbingItemsUK.PLMTLTS,
            PlumbingItemsUK.PLMTLTS_M,
            PlumbingItemsUK.PLMTLTS_P,
            PlumbingItemsUK.PLMTLTS_PP
        };

        /// <summary>
        /// Shares the PLMSNK and PLMSNKD families with the bathroom and laundry sink lists;
        /// PLMBFSNK appears in no other list.
        /// </summary>
        public static IReadOnlyList<PlumbingItemsUK> KitchenSinksUK = new List<PlumbingItemsUK>
        {
            PlumbingItemsUK.NONE,
            PlumbingItemsUK.PLMSNK,
            PlumbingItemsUK.PLMSNK_M,
            PlumbingItemsUK.PLMSNK_P,
            PlumbingItemsUK.PLMSNK_PP,
            PlumbingItemsUK.PLMSNKD,
            PlumbingItemsUK.PLMSNKD_M,
            PlumbingItemsUK.PLMSNKD_P,
            PlumbingItemsUK.PLMSNKD_PP,
            PlumbingItemsUK.PLMBFSNK,
            PlumbingItemsUK.PLMBFSNK_M,
            PlumbingItemsUK.PLMBFSNK_P,
            PlumbingItemsUK.PLMBFSNK_PP
        };

        /// <summary>
        /// Same five entries as LaundryTapsUK; HookupsUK is this list without PLMTAP_PP.
        /// </summary>
        public static IReadOnlyList<PlumbingItemsUK> KitchenTapsUK = new List<PlumbingItemsUK>
        {
            PlumbingItemsUK.NONE,
            PlumbingItemsUK.PLMTAP,
            PlumbingItemsUK.PLMTAP_M,
            PlumbingItemsUK.PLMTAP_P,
            PlumbingItemsUK.PLMTAP_PP,
        };

        /// <summary>
        /// Same seventeen values as BathroomSinksUK, but starting with PLMSNK and moving the
        /// PLMPSNK family after PLMSNKD, so a position in one list does not match the same position
        /// in the other.
        /// </summary>
        public static IReadOnlyList<PlumbingItemsUK> LaundrySinksUK = new List<PlumbingItemsUK>
        {
            PlumbingItemsUK.NONE,
            PlumbingItemsUK.PLMSNK,
            PlumbingItemsUK.PLMSNK_M,
            PlumbingItemsUK.PLMSNK_P,
            PlumbingItemsUK.PLMSNK_PP,
            PlumbingItemsUK.PLMSNKD,
            PlumbingItemsUK.PLMSNKD_M,
            PlumbingItemsUK.PLMSNKD_P,
            PlumbingItemsUK.PLMSNKD_PP,
            PlumbingItemsUK.PLMPSNK,
            PlumbingItemsUK.PLMPSNK_M,
            PlumbingItemsUK.PLMPSNK_P,
            PlumbingItemsUK.PLMPSNK_PP,
            PlumbingItemsUK.PLMWBI,
            PlumbingItemsUK.PLMWBP,
            PlumbingItemsUK.PLMWBPM,
            PlumbingItemsUK.PLMWBW
        };

        /// <summary>
        /// Identical in content and order to KitchenTapsUK, but a separate instance.
        /// </summary>
        public static IReadOnlyList<PlumbingItemsUK> LaundryTapsUK = new List<PlumbingItemsUK>
        {
            PlumbingItemsUK.NONE,
            PlumbingItemsUK.PLMTAP,
            PlumbingItemsUK.PLMTAP_M,
            PlumbingItemsUK.PLMTAP_P,
            PlumbingItemsUK.PLMTAP_PP,
        };

        /// <summary>
        /// The APPWDU values are members of PlumbingItemsUK, just as the PLM values are.
        /// </summary>
        public static IReadOnlyList<PlumbingItemsUK> DisposalsUK = new List<PlumbingItemsUK>
        {
            PlumbingItemsUK.NONE,
            PlumbingItemsUK.APPWDU,
            PlumbingItemsUK.APPWDU_M
        };

        /// <summary>
        /// Stops at PLMTAP_P, so PLMTAP_PP, which the kitchen and laundry tap lists offer, cannot
        /// be picked here.
        /// </summary>
        public static IReadOnlyList<PlumbingItemsUK> HookupsUK = new List<PlumbingItemsUK>
        {
            PlumbingItemsUK.NONE,
            PlumbingItemsUK.PLMTAP,
            PlumbingItemsUK.PLMTAP_M,
            PlumbingItemsUK.PLMTAP_P,
        };

        /// <summary>
        /// A single US sink list holding the PLMSNK and PLMSNKD families in _P, _PP, _M order.
        /// </summary>
        public static IReadOnlyList<PlumbingItemsUS> SinksUS = new List<PlumbingItemsUS>
        {
            PlumbingItemsUS.NONE,
            PlumbingItemsUS.PLMSNK,
            PlumbingItemsUS.PLMSNK_P,
            PlumbingItemsUS.PLMSNK_PP,
            PlumbingItemsUS.PLMSNK_M,
            PlumbingItemsUS.PLMSNKD,
            PlumbingItemsUS.PLMSNKD_P,
            PlumbingItemsUS.PLMSNKD_PP,
            PlumbingItemsUS.PLMSNKD_M
        };

        /// <summary>
        /// PLMTUB_S carries its own _P, _PP and _M forms alongside PLMTUB's, giving eight values
        /// after NONE.
        /// </summary>
        public static IReadOnlyList<PlumbingItemsUS> TubsUS = new List<PlumbingItemsUS>
        {
            PlumbingItemsUS.NONE,
            PlumbingItemsUS.PLMTUB,
            PlumbingItemsUS.PLMTUB_P,
            PlumbingItemsUS.PLMTUB_PP,
            PlumbingItemsUS.PLMTUB_M,
            PlumbingItemsUS.PLMTUB_S,
            PlumbingItemsUS.PLMTUB_S_P,
            PlumbingItemsUS.PLMTUB_S_PP,
            PlumbingItemsUS.PLMTUB_S_M
        };

        /// <summary>
        /// PLMSWRB has only a _P form, and PLMSWRBPAN is a separate value rather than a suffixed
        /// variant.
        /// </summary>
        public static IReadOnlyList<PlumbingItemsUS> ShowerUS = new List<PlumbingItemsUS>
        {
            PlumbingItemsUS.NONE,
            PlumbingItemsUS.PLMSWR,
            PlumbingItemsUS.PLMSWR_P,
            PlumbingItemsUS.PLMSWR_PP,
            PlumbingItemsUS.PLMSWR_M,
            PlumbingItemsUS.PLMSWRB,
            PlumbingItemsUS.PLMSWRB_P,
            PlumbingItemsUS.PLMSWRBPAN
        };

        public static IReadOnlyList<PlumbingItemsUS> ToiletsUS = new List<PlumbingItemsUS>
        {
            PlumbingItemsUS.NONE,
            PlumbingItemsUS.PLMTLT,
            PlumbingItemsUS.PLMTLT_P,
            PlumbingItemsUS.PLMTLT_PP,
            PlumbingItemsUS.PLMTLT_M
        };

        /// <summary>
        /// Twenty entries: PLMFAU, PLMTSFAU, PLMSWFAU and PLMFAUBA each with _P, _PP and _M,
        /// PLMTUBFAU with only _P, and PLMFAUGOLD alone.
        /// </summary>
        public static IReadOnlyList<PlumbingItemsUS> FaucetsUS = new List<PlumbingItemsUS>
        {
            PlumbingItemsUS.NONE,
            PlumbingItemsUS.PLMFAU,
            PlumbingItemsUS.PLMFAU_P,
            PlumbingItemsUS.PLMFAU_PP,
            PlumbingItemsUS.PLMFAU_M,
            PlumbingItemsUS.PLMTUBFAU,
            PlumbingItemsUS.PLMTUBFAU_P,
            PlumbingItemsUS.PLMTSFAU,
            PlumbingItemsUS.PLMTSFAU_P,
            PlumbingItemsUS.PLMTSFAU_PP,
            PlumbingItemsUS.PLMTSFAU_M,
            PlumbingItemsUS.PLMSWFAU,
            PlumbingItemsUS.PLMSWFAU_P,
            PlumbingItemsUS.PLMSWFAU_PP,
            PlumbingItemsUS.PLMSWFAU_M,
            PlumbingItemsUS.PLMFAUBA,
            PlumbingItemsUS.PLMFAUBA_P,
            PlumbingItemsUS.PLMFAUBA_PP,
            PlumbingItemsUS.PLMFAUBA_M,
            PlumbingItemsUS.PLMFAUGOLD
        };

        /// <summary>
        /// US hookups use their own PLMWSBOX and PLMWBOX values, while HookupsUK reuses tap values.
        /// </summary>
        public static IReadOnlyList<PlumbingItemsUS> HookupsUS = new List<PlumbingItemsUS>
        {
            PlumbingItemsUS.NONE,
            PlumbingItemsUS.PLMWSBOX,
            PlumbingItemsUS.PLMWBOX
        };

        /// <summary>
        /// The APPGD family runs _M, _P, _PP, unlike the _P, _PP, _M order of the other US lists.
        /// </summary>
        public static IReadOnlyList<PlumbingItemsUS> DisposalsUS = new List<PlumbingItemsUS>
        {
            PlumbingItemsUS.NONE,
            PlumbingItemsUS.APPGD,
            PlumbingItemsUS.APPGD_M,
            PlumbingItemsUS.APPGD_P,
            PlumbingItemsUS.APPGD_PP
        };

        public static IReadOnlyList<PlumbingItemsUS> ToiletSeatsUS = new List<PlumbingItemsUS>
        {
            PlumbingItemsUS.NONE,
            PlumbingItemsUS.PLMTLTS,
            PlumbingItemsUS.PLMTLTS_P,
            PlumbingItemsUS.PLMTLTS_PP,
            PlumbingItemsUS.PLMTLTS_M
        };

        /// <summary>
        /// PLMLTUB family in the usual US _P, _PP, _M order.
        /// </summary>
        public static IReadOnlyList<PlumbingItemsUS> LaundryTubsUS = new List<PlumbingItemsUS>
        {
            PlumbingItemsUS.NONE,
            PlumbingItemsUS.PLMLTUB,
            PlumbingItemsUS.PLMLTUB_P,
            PlumbingItemsUS.PLMLTUB_PP,
            PlumbingItemsUS.PLMLTUB_M
        };
    }
}
