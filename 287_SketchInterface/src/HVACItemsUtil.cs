/*
 * Defines fixed, ordered lists of HVACItems values, one per equipment group, as static fields on
 * HVACItemsUtil. Every list opens with HVACItems.NONE, so index 0 of each holds that value and the
 * real items follow it. The lists are built once by the static initializer the first time the
 * class is touched, and those same instances are then shared by all callers; nothing in this class
 * changes them.
 */
using System.Collections.Generic;

namespace Sketch.Interface
{
    public class HVACItemsUtil
    {
        /// <summary>
        /// Holds forty entries, NONE included; inserting a value anywhere but the end moves the
        /// index of every entry after it.
        /// </summary>
        public static IReadOnlyList<HVACItems> HeatingUnits = new List<HVACItems>
        {
            HVACItems.NONE,
            HVACItems.HVCAH2,
            HVACItems.HVCAH3,
            HVACItems.HVCAH4,
            HVACItems.HVCAH5,
            HVACItems.HVCAHH2,
            HVACItems.HVCAHH3,
            HVACItems.HVCAHH4,
            HVACItems.HVCAHH5,
            HVACItems.HVCFRFA,
            HVACItems.HVCFRFA_L,
            HVACItems.HVCFRFA_G,
            HVACItems.HVCFRFA_GG,
            HVACItems.HVCFRFAH,
            HVACItems.HVCFRFAH_L,
            HVACItems.HVCFRFAH_G,
            HVACItems.HVCFRFAH_GG,
            HVACItems.HVCFRHZ,
            HVACItems.HVCFRHZ_G,
            HVACItems.HVCFRHZ_GG,
            HVACItems.HVCFRHZH,
            HVACItems.HVCFRHZH_G,
            HVACItems.HVCFRHZH_GG,
            HVACItems.HVCFRM,
            HVACItems.HVCFRM_P,
            HVACItems.HVCFRM_G,
            HVACItems.HVCFRM_G_P,
            HVACItems.HVCFRW,
            HVACItems.HVCHC10,
            HVACItems.HVCHC2,
            HVACItems.HVCHC20,
            HVACItems.HVCHC5,
            HVACItems.HVCHPR10,
            HVACItems.HVCHPR15,
            HVACItems.HVCHPR20,
            HVACItems.HVCHPR8,
            HVACItems.HVCHPW2,
            HVACItems.HVCHPW3,
            HVACItems.HVCHPW4,
            HVACItems.HVCHPW5
        };

        /// <summary>
        /// Besides the sized codes, this list carries several suffixed forms of one base code as
        /// separate enum values, for example HVCAC with _P, _P_P, _L, _G and _GG forms.
        /// </summary>
        public static IReadOnlyList<HVACItems> CoolingUnits = new List<HVACItems>
        {
            HVACItems.NONE,
            HVACItems.HVCAC,
            HVACItems.HVCAC_P,
            HVACItems.HVCAC_P_P,
            HVACItems.HVCAC10,
            HVACItems.HVCAC15,
            HVACItems.HVCAC2,
            HVACItems.HVCAC20,
            HVACItems.HVCAC5,
            HVACItems.HVCAC8,
            HVACItems.HVCAC_L,
            HVACItems.HVCAC_L_P,
            HVACItems.HVCAC_L_PP,
            HVACItems.HVCAC_G,
            HVACItems.HVCAC_G_P,
            HVACItems.HVCAC_G_PP,
            HVACItems.HVCAC_GG,
            HVACItems.HVCAC_GG_P,
            HVACItems.HVCAC_GG_PP,
            HVACItems.HVCACM,
            HVACItems.HVCACTW,
            HVACItems.HVCACTW_L,
            HVACItems.HVCACTW_G,
            HVACItems.HVCACTW_GG,
            HVACItems.HVCWACM,
            HVACItems.HVCWINE,
            HVACItems.HVCWINE_G,
            HVACItems.HVCEC,
            HVACItems.HVCEC_L,
            HVACItems.HVCEC_G,
            HVACItems.HVCEC_GG
        };

        /// <summary>
        /// HVCECCON sits in this list rather than beside its HVCEC relatives in CoolingUnits.
        /// </summary>
        public static IReadOnlyList<HVACItems> Thermostats = new List<HVACItems>
        {
            HVACItems.NONE,
            HVACItems.HVCTS,
            HVACItems.HVCTS_P,
            HVACItems.HVCTS_PP,
            HVACItems.HVCTS_M,
            HVACItems.HVCTSZ,
            HVACItems.HVCECCON
        };

        /// <summary>
        /// HVCRADF is the only entry here without the HVCDCT prefix.
        /// </summary>
        public static IReadOnlyList<HVACItems> Ductwork = new List<HVACItems>
        {
            HVACItems.NONE,
            HVACItems.HVCDCTR,
            HVACItems.HVCDCTM,
            HVACItems.HVCDCTRM,
            HVACItems.HVCDCTRM_P,
            HVACItems.HVCRADF
        };

        /// <summary>
        /// HVCDVENT appears both here and in DryerVent, so the same value can be chosen from two
        /// lists.
        /// </summary>
        public static IReadOnlyList<HVACItems> Additional = new List<HVACItems>
        {
            HVACItems.NONE,
            HVACItems.HVCDRNL,
            HVACItems.HVCDVENT,
            HVACItems.HVCHMF,
            HVACItems.HVCHMF_L,
            HVACItems.HVCHMF_G,
            HVACItems.HVCHMF_GG,
            HVACItems.HVCPAN
        };

        /// <summary>
        /// Holds only NONE and HVCDVENT, a two-entry subset of Additional.
        /// </summary>
        public static IReadOnlyList<HVACItems> DryerVent = new List<HVACItems>
        {
            HVACItems.NONE,
            HVACItems.HVCDVENT
        };
    }
}
