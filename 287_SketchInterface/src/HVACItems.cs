/*
 * Lists item entries, each member other than NONE carrying an ItemCode string and a GroupID number
 * through attributes from Sketch.CoreEnumerations. Reading these values back means reading the
 * attributes on the member's field by reflection. Group IDs are not unique per member: several
 * codes share one. For example, 2505 covers HVCAC, HVCAC+, HVCAC++ and HVCACM, and 2518 covers
 * HVCACCN2+, HVCACCN2++, HVCACCND< and the three HVCHPC2 codes. Members are sorted neither by
 * group ID nor by code, and HVCDCTR sits last, after HVCWINE_G.
 */
using Sketch.CoreEnumerations;

namespace Sketch.Interface
{
    /// <summary>
    /// No member sets a value, so each one is the previous value plus one, starting from NONE = 0:
    /// HVCAC is 1, HVCAC_P is 2 and HVCAC_P_P is 3. Adding or removing a member anywhere but after
    /// HVCDCTR shifts every later number, which changes the meaning of any integer already taken
    /// from this enum. Member names spell the code with '+' as P, '&lt;' as L, '&gt;' as G and '-'
    /// as M, so "HVCAC&gt;&gt;++" is HVCAC_GG_PP while "HVCAC++" is HVCAC_P_P. The attribute, not
    /// the name, holds the exact code text.
    /// </summary>
    public enum HVACItems
    {
        /// <summary>
        /// NONE is 0 and carries neither ItemCode nor GroupID, so it is the default value of any
        /// HVACItems variable, and asking it for either attribute finds none; code that reads the
        /// attributes has to allow for that. Enum.Parse matches member names, not codes. It
        /// therefore maps a code only where code and name coincide, as with "HVCAC" or "HVCHPW2",
        /// and fails for codes such as "HVCAC+" or "HVCEC&lt;".
        /// </summary>
        NONE,
        //                                                     /grp:2505
        [ItemCode("HVCAC")]
        [GroupID(2505)]
        HVCAC,
        //                                                     /grp:2505
        [ItemCode("HVCAC+")]
        [GroupID(2505)]
        HVCAC_P,
        //                                                     /grp:2505
        [ItemCode("HVCAC++")]
        [GroupID(2505)]
        HVCAC_P_P,
        //                                                     /grp:2490
        [ItemCode("HVCAC10")]
        [GroupID(2490)]
        HVCAC10,
        //                                                     /grp:2492
        [ItemCode("HVCAC15")]
        [GroupID(2492)]
        HVCAC15,
        //                                                     /grp:2494
        [ItemCode("HVCAC2")]
        [GroupID(2494)]
        HVCAC2,
        //                                                     /grp:2496
        [ItemCode("HVCAC20")]
        [GroupID(2496)]
        HVCAC20,
        //                                                     /grp:2498
        [ItemCode("HVCAC5")]
        [GroupID(2498)]
        HVCAC5,
        //                                                     /grp:2500
        [ItemCode("HVCAC8")]
        [GroupID(2500)]
        HVCAC8,
        //                                                     /grp:2508
        [ItemCode("HVCAC<")]
        [GroupID(2508)]
        HVCAC_L,
        //                                                     /grp:2508
        [ItemCode("HVCAC<+")]
        [GroupID(2508)]
        HVCAC_L_P,
        //                                                     /grp:2508
        [ItemCode("HVCAC<++")]
        [GroupID(2508)]
        HVCAC_L_PP,
        //                                                     /grp:2510
        [ItemCode("HVCAC>")]
        [GroupID(2510)]
        HVCAC_G,
        //                                                     /grp:2510
        [ItemCode("HVCAC>+")]
        [GroupID(2510)]
        HVCAC_G_P,
        //                                                     /grp:2510
        [ItemCode("HVCAC>++")]
        [GroupID(2510)]
        HVCAC_G_PP,
        //                                                     /grp:2512
        [ItemCode("HVCAC>>")]
        [GroupID(2512)]
        HVCAC_GG,
        //                                                     /grp:2512
        [ItemCode("HVCAC>>+")]
        [GroupID(2512)]
        HVCAC_GG_P,
        //                                                     /grp:2512
        [ItemCode("HVCAC>>++")]
        [GroupID(2512)]
        HVCAC_GG_PP,
        //                                                     /grp:2518
        [ItemCode("HVCACCN2+")]
        [GroupID(2518)]
        HVCACCN2_P,
        //                                                     /grp:2518
        [ItemCode("HVCACCN2++")]
        [GroupID(2518)]
        HVCACCN2_PP,
        //                                                     /grp:2516
        [ItemCode("HVCACCN3+")]
        [GroupID(2516)]
        HVCACCN3_P,
        //                                                     /grp:2516
        [ItemCode("HVCACCN3++")]
        [GroupID(2516)]
        HVCACCN3_PP,
        //                                                     /grp:2520
        [ItemCode("HVCACCN4+")]
        [GroupID(2520)]
        HVCACCN4_P,
        //                                                     /grp:2520
        [ItemCode("HVCACCN4++")]
        [GroupID(2520)]
        HVCACCN4_PP,
        //                                                     /grp:2522
        [ItemCode("HVCACCN5+")]
        [GroupID(2522)]
        HVCACCN5_P,
        //                                                     /grp:2522
        [ItemCode("HVCACCN5++")]
        [GroupID(2522)]
        HVCACCN5_PP,
        //                                                     /grp:2516
        [ItemCode("HVCACCND")]
        [GroupID(2516)]
        HVCACCND,
        //                                                     /grp:2518
        [ItemCode("HVCACCND<")]
        [GroupID(2518)]
        HVCACCND_L,
        //                                                     /grp:2520
        [ItemCode("HVCACCND>")]
        [GroupID(2520)]
        HVCACCND_G,
        //                                                     /grp:2522
        [ItemCode("HVCACCND>>")]
        [GroupID(2522)]
        HVCACCND_GG,
        //                                                     /grp:2505
        [ItemCode("HVCACM")]
        [GroupID(2505)]
        HVCACM,
        //                                                     /grp:2527
        [ItemCode("HVCACTW")]
        [GroupID(2527)]
        HVCACTW,
        //                                                     /grp:2529
        [ItemCode("HVCACTW<")]
        [GroupID(2529)]
        HVCACTW_L,
        //                                                     /grp:2531
        [ItemCode("HVCACTW>")]
        [GroupID(2531)]
        HVCACTW_G,
        //                                                     /grp:2533
        [ItemCode("HVCACTW>>")]
        [GroupID(2533)]
        HVCACTW_GG,
        //                                                     /grp:2537
        [ItemCode("HVCAH2")]
        [GroupID(2537)]
        HVCAH2,
        //                                                     /grp:2539
        [ItemCode("HVCAH3")]
        [GroupID(2539)]
        HVCAH3,
        //                                                     /grp:2541
        [ItemCode("HVCAH4")]
        [GroupID(2541)]
        HVCAH4,
        //                                                     /grp:2543
        [ItemCode("HVCAH5")]
        [GroupID(2543)]
        HVCAH5,
        //                                                     /grp:2545
        [ItemCode("HVCAHH2")]
        [GroupID(2545)]
        HVCAHH2,
        //                                                     /grp:2547
        [ItemCode("HVCAHH3")]
        [GroupID(2547)]
        HVCAHH3,
        //                                                     /grp:2549
        [ItemCode("HVCAHH4")]
        [GroupID(2549)]
        HVCAHH4,
        //                                                     /grp:2551
        [ItemCode("HVCAHH5")]
        [GroupID(2551)]
        HVCAHH5,
        //                                                     /grp:10536
        [ItemCode("HVCDCTM")]
        [GroupID(10536)]
        HVCDCTM,
        //                                                     /grp:10536
        [ItemCode("HVCDCTRM")]
        [GroupID(10536)]
        HVCDCTRM,
        //                                                     /grp:10536
        [ItemCode("HVCDCTRM+")]
        [GroupID(10536)]
        HVCDCTRM_P,
        //                                                     /grp:10540
        [ItemCode("HVCDRNL")]
        [GroupID(10540)]
        HVCDRNL,
        //                                                     /grp:10524
        [ItemCode("HVCDVENT")]
        [GroupID(10524)]
        HVCDVENT,
        //                                                     /grp:2581
        [ItemCode("HVCEC")]
        [GroupID(2581)]
        HVCEC,
        //                                                     /grp:2583
        [ItemCode("HVCEC<")]
        [GroupID(2583)]
        HVCEC_L,
        //                                                     /grp:2585
        [ItemCode("HVCEC>")]
        [GroupID(2585)]
        HVCEC_G,
        //                                                     /grp:2587
        [ItemCode("HVCEC>>")]
        [GroupID(2587)]
        HVCEC_GG,
        //                                                     /grp:10541
        [ItemCode("HVCECCON")]
        [GroupID(10541)]
        HVCECCON,
        //                                                     /grp:2592
        [ItemCode("HVCFRFA")]
        [GroupID(2592)]
        HVCFRFA,
        //                                                     /grp:2590
        [ItemCode("HVCFRFA<")]
        [GroupID(2590)]
        HVCFRFA_L,
        //                                                     /grp:2594
        [ItemCode("HVCFRFA>")]
        [GroupID(2594)]
        HVCFRFA_G,
        //                                                     /grp:2596
        [ItemCode("HVCFRFA>>")]
        [GroupID(2596)]
        HVCFRFA_GG,
        //                                                     /grp:2600
        [ItemCode("HVCFRFAH")]
        [GroupID(2600)]
        HVCFRFAH,
        //                                                     /grp:2598
        [ItemCode("HVCFRFAH<")]
        [GroupID(2598)]
        HVCFRFAH_L,
        //                                                     /grp:2602
        [ItemCode("HVCFRFAH>")]
        [GroupID(2602)]
        HVCFRFAH_G,
        //                                                     /grp:2604
        [ItemCode("HVCFRFAH>>")]
        [GroupID(2604)]
        HVCFRFAH_GG,
        //                                                     /grp:2606
        [ItemCode("HVCFRHZ")]
        [GroupID(2606)]
        HVCFRHZ,
        //                                                     /grp:2608
        [ItemCode("HVCFRHZ>")]
        [GroupID(2608)]
        HVCFRHZ_G,
        //                                                     /grp:2610
        [ItemCode("HVCFRHZ>>")]
        [GroupID(2610)]
        HVCFRHZ_GG,
        //                                                     /grp:2612
        [ItemCode("HVCFRHZH")]
        [GroupID(2612)]
        HVCFRHZH,
        //                                                     /grp:2614
        [ItemCode("HVCFRHZH>")]
        [GroupID(2614)]
        HVCFRHZH_G,
        //                                                     /grp:2616
        [ItemCode("HVCFRHZH>>")]
        [GroupID(2616)]
        HVCFRHZH_GG,
        //                                                     /grp:2618
        [ItemCode("HVCFRM")]
        [GroupID(2618)]
        HVCFRM,
        //                                                     /grp:2618
        [ItemCode("HVCFRM+")]
        [GroupID(2618)]
        HVCFRM_P,
        //                                                     /grp:2621
        [ItemCode("HVCFRM>")]
        [GroupID(2621)]
        HVCFRM_G,
        //                                                     /grp:2621
        [ItemCode("HVCFRM>+")]
        [GroupID(2621)]
        HVCFRM_G_P,
        //                                                     /grp:10544
        [ItemCode("HVCFRW")]
        [GroupID(10544)]
        HVCFRW,
        //                                                     /grp:2631
        [ItemCode("HVCHC10")]
        [GroupID(2631)]
        HVCHC10,
        //                                                     /grp:2627
        [ItemCode("HVCHC2")]
        [GroupID(2627)]
        HVCHC2,
        //                                                     /grp:2633
        [ItemCode("HVCHC20")]
        [GroupID(2633)]
        HVCHC20,
        //                                                     /grp:2629
        [ItemCode("HVCHC5")]
        [GroupID(2629)]
        HVCHC5,
        //                                                     /grp:2637
        [ItemCode("HVCHMF")]
        [GroupID(2637)]
        HVCHMF,
        //                                                     /grp:2639
        [ItemCode("HVCHMF<")]
        [GroupID(2639)]
        HVCHMF_L,
        //                                                     /grp:2641
        [ItemCode("HVCHMF>")]
        [GroupID(2641)]
        HVCHMF_G,
        //                                                     /grp:2643
        [ItemCode("HVCHMF>>")]
        [GroupID(2643)]
        HVCHMF_GG,
        //                                                     /grp:2518
        [ItemCode("HVCHPC2")]
        [GroupID(2518)]
        HVCHPC2,
        //                                                     /grp:2518
        [ItemCode("HVCHPC2+")]
        [GroupID(2518)]
        HVCHPC2_P,
        //                                                     /grp:2518
        [ItemCode("HVCHPC2++")]
        [GroupID(2518)]
        HVCHPC2_PP,
        //                                                     /grp:2516
        [ItemCode("HVCHPC3")]
        [GroupID(2516)]
        HVCHPC3,
        //                                                     /grp:2516
        [ItemCode("HVCHPC3+")]
        [GroupID(2516)]
        HVCHPC3_P,
        //                                                     /grp:2516
        [ItemCode("HVCHPC3++")]
        [GroupID(2516)]
        HVCHPC3_PP,
        //                                                     /grp:2520
        [ItemCode("HVCHPC4")]
        [GroupID(2520)]
        HVCHPC4,
        //                                                     /grp:2520
        [ItemCode("HVCHPC4+")]
        [GroupID(2520)]
        HVCHPC4_P,
        //                                                     /grp:2520
        [ItemCode("HVCHPC4++")]
        [GroupID(2520)]
        HVCHPC4_PP,
        //                                                     /grp:2522
        [ItemCode("HVCHPC5")]
        [GroupID(2522)]
        HVCHPC5,
        //                                                     /grp:2522
        [ItemCode("HVCHPC5+")]
        [GroupID(2522)]
        HVCHPC5_P,
        //                                                     /grp:2522
        [ItemCode("HVCHPC5++")]
        [GroupID(2522)]
        HVCHPC5_PP,
        //                                                     /grp:2648
        [ItemCode("HVCHPR10")]
        [GroupID(2648)]
        HVCHPR10,
        //                                                     /grp:2650
        [ItemCode("HVCHPR15")]
        [GroupID(2650)]
        HVCHPR15,
        //                                                     /grp:2652
        [ItemCode("HVCHPR20")]
        [GroupID(2652)]
        HVCHPR20,
        //                                                     /grp:2646
        [ItemCode("HVCHPR8")]
        [GroupID(2646)]
        HVCHPR8,
        //                                                     /grp:2654
        [ItemCode("HVCHPW2")]
        [GroupID(2654)]
        HVCHPW2,
        //                                                     /grp:2656
        [ItemCode("HVCHPW3")]
        [GroupID(2656)]
        HVCHPW3,
        //                                                     /grp:2659
        [ItemCode("HVCHPW4")]
        [GroupID(2659)]
        HVCHPW4,
        //                                                     /grp:2661
        [ItemCode("HVCHPW5")]
        [GroupID(2661)]
        HVCHPW5,
        //                                                     /grp:10540
        [ItemCode("HVCPAN")]
        [GroupID(10540)]
        HVCPAN,
        //                                                     /grp:10569
        [ItemCode("HVCRADF")]
        [GroupID(10569)]
        HVCRADF,
        //                                                     /grp:2664
        [ItemCode("HVCTS")]
        [GroupID(2664)]
        HVCTS,
        //                                                     /grp:2664
        [ItemCode("HVCTS+")]
        [GroupID(2664)]
        HVCTS_P,
        //                                                     /grp:2664
        [ItemCode("HVCTS++")]
        [GroupID(2664)]
        HVCTS_PP,
        //                                                     /grp:2664
        [ItemCode("HVCTS-")]
        [GroupID(2664)]
        HVCTS_M,
        //                                                     /grp:2669
        [ItemCode("HVCTSZ")]
        [GroupID(2669)]
        HVCTSZ,
        //                                                     /grp:10557
        [ItemCode("HVCWACM")]
        [GroupID(10557)]
        HVCWACM,
        //                                                     /grp:10558
        [ItemCode("HVCWINE")]
        [GroupID(10558)]
        HVCWINE,
        //                                                     /grp:10559
        [ItemCode("HVCWINE>")]
        [GroupID(10559)]
        HVCWINE_G,
        //                                                     /grp:10536
        [ItemCode("HVCDCTR")]
        [GroupID(10536)]
        HVCDCTR,
    }
}
