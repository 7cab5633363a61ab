/*
 * Exposes read-only static string properties on RS, and each one passes its own identifier, taken
 * with nameof, as the only argument to RC.GetStr and returns what that call yields. Nothing is
 * stored here, so every read makes a fresh call. None of these members adds caching, defaulting,
 * null handling or error handling. The properties share no state and need no call order: a caller
 * picks a string by choosing the property, and the property's name is the only input that varies.
 */
using Sketch.Data.Res;


namespace Sketch.Data.Res
{
    /// <summary>
    /// Global Resources
    /// </summary>
    public static partial class RS
    {
        /// <summary>
        /// nameof is resolved at compile time to the bare identifier, so this property passes the
        /// text TBLMAC_BAL_FITTINGS_E_AV_UI with no class or namespace prefix. The fully qualified
        /// RC reference does not change that text. Renaming the property changes the key sent to
        /// GetStr, so a rename here also needs a matching change to whatever that key is paired
        /// with.
        /// </summary>
        public static string TBLMAC_BAL_FITTINGS_E_AV_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_BAL_FITTINGS_E_AV_UI) );
        public static string TBLMAC_BAL_FITTINGS_E_HG_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_BAL_FITTINGS_E_HG_UI) );
        /// <summary>
        /// Each property differs from its neighbours only in the key it passes. The E and GN forms,
        /// and the AV and HG forms, are four separate keys. Nothing in this code maps one to
        /// another or falls back from one to another.
        /// </summary>
        public static string TBLMAC_BAL_FITTINGS_GN_AV_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_BAL_FITTINGS_GN_AV_UI) );
        public static string TBLMAC_BAL_FITTINGS_GN_HG_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_BAL_FITTINGS_GN_HG_UI) );
        public static string TBLMAC_BAL_NEWEL_AV_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_BAL_NEWEL_AV_UI) );
        /// <summary>
        /// The BOX_ and BOXP_ keys differ by a single character. For example,
        /// TBLMAC_BAL_NEWEL_BOX_P_UI and TBLMAC_BAL_NEWEL_BOXP_P_UI are distinct strings, and
        /// because both properties exist, using one in place of the other still compiles.
        /// </summary>
        public static string TBLMAC_BAL_NEWEL_BOX_F_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_BAL_NEWEL_BOX_F_UI) );
        public static string TBLMAC_BAL_NEWEL_BOX_P_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_BAL_NEWEL_BOX_P_UI) );
        public static string TBLMAC_BAL_NEWEL_BOX_PD_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_BAL_NEWEL_BOX_PD_UI) );
        public static string TBLMAC_BAL_NEWEL_BOXP_F_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_BAL_NEWEL_BOXP_F_UI) );
        public static string TBLMAC_BAL_NEWEL_BOXP_P_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_BAL_NEWEL_BOXP_P_UI) );
        public static string TBLMAC_BAL_NEWEL_BOXP_PD_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_BAL_NEWEL_BOXP_PD_UI) );
        public static string TBLMAC_BAL_NEWEL_HG_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_BAL_NEWEL_HG_UI) );
        public static string TBLMAC_BAL_NEWEL_ST_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_BAL_NEWEL_ST_UI) );
        /// <summary>
        /// These are listed by text rather than by number, so 10 and 12 come before 6 and 8. The
        /// order has no effect on behaviour, since each property is read on its own by name.
        /// </summary>
        public static string TBLMAC_BEAM_10_UINAME => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_BEAM_10_UINAME) );
        public static string TBLMAC_BEAM_12_UINAME => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_BEAM_12_UINAME) );
        public static string TBLMAC_BEAM_6_UINAME => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_BEAM_6_UINAME) );
        public static string TBLMAC_BEAM_8_UINAME => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_BEAM_8_UINAME) );
        /// <summary>
        /// Every read calls GetStr again: reading TBLMAC_DRILLED_PLATE_4 twice makes two calls with
        /// the same key. Code that reads a value inside a loop can hold it in a local. Any change
        /// in what GetStr returns for a key shows up on the next read.
        /// </summary>
        public static string TBLMAC_DRILLED_PLATE_4 => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_DRILLED_PLATE_4) );
        public static string TBLMAC_DRILLED_PLATE_6 => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_DRILLED_PLATE_6) );
        /// <summary>
        /// A _GT suffix gives a separate key. TBLMAC_FENALU_GT is its own compile-time constant and
        /// is not built at run time by appending to TBLMAC_FENALU.
        /// </summary>
        public static string TBLMAC_FENALU => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FENALU) );
        public static string TBLMAC_FENALU_GT => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FENALU_GT) );
        /// <summary>
        /// TBLMAC_FENBW_GT, TBLMAC_FENBWGT and TBLMAC_FENBWGT_GT differ only in where the
        /// underscores fall, and they are three different keys. The compiler cannot tell which one
        /// a caller meant, so they need care when chosen.
        /// </summary>
        public static string TBLMAC_FENBW => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FENBW) );
        public static string TBLMAC_FENBW_GT => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FENBW_GT) );
        public static string TBLMAC_FENBWGT => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FENBWGT) );
        public static string TBLMAC_FENBWGT_GT => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FENBWGT_GT) );
        public static string TBLMAC_FENBWIRE => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FENBWIRE) );
        public static string TBLMAC_FENBWIRE_GT => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FENBWIRE_GT) );
        /// <summary>
        /// Each numbered form is written out one by one, and no property builds a key from a
        /// number. Adding another size means adding another property with its own name.
        /// </summary>
        public static string TBLMAC_FENCL3 => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FENCL3) );
        public static string TBLMAC_FENCL4 => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FENCL4) );
        public static string TBLMAC_FENCL5 => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FENCL5) );
        public static string TBLMAC_FENCL6 => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FENCL6) );
        public static string TBLMAC_FENCL7 => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FENCL7) );
        public static string TBLMAC_FENCLV3 => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FENCLV3) );
        public static string TBLMAC_FENCLV4 => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FENCLV4) );
        public static string TBLMAC_FENCLV5 => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FENCLV5) );
        public static string TBLMAC_FENCLV6 => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FENCLV6) );
        public static string TBLMAC_FENMESH => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FENMESH) );
        public static string TBLMAC_FENP => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FENP) );
        public static string TBLMAC_FENP_GT => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FENP_GT) );
        public static string TBLMAC_FENPRD2 => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FENPRD2) );
        public static string TBLMAC_FENPRD3 => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FENPRD3) );
        public static string TBLMAC_FENPRS2 => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FENPRS2) );
        public static string TBLMAC_FENPRS3 => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FENPRS3) );
        public static string TBLMAC_FENVNL4 => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FENVNL4) );
        public static string TBLMAC_FENVNL6 => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FENVNL6) );
        /// <summary>
        /// The T variants interleave with the plain forms: 4, 4T, 6, 6T, 8, 8T. Each is a single
        /// fixed key, and no flag passed at run time switches between the two.
        /// </summary>
        public static string TBLMAC_FENWDF4 => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FENWDF4) );
        public static string TBLMAC_FENWDF4T => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FENWDF4T) );
        public static string TBLMAC_FENWDF6 => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FENWDF6) );
        public static string TBLMAC_FENWDF6T => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FENWDF6T) );
        public static string TBLMAC_FENWDF8 => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FENWDF8) );
        public static string TBLMAC_FENWDF8T => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FENWDF8T) );
        /// <summary>
        /// The _PLS ending is plain text in the key, like any other part of the identifier. The key
        /// carries it only because the property name does.
        /// </summary>
        public static string TBLMAC_FENWDFB4_PLS => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FENWDFB4_PLS) );
        public static string TBLMAC_FENWDFB4T_PLS => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FENWDFB4T_PLS) );
        public static string TBLMAC_FENWDFB6_PLS => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FENWDFB6_PLS) );
        public static string TBLMAC_FENWDFB6T_PLS => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FENWDFB6T_PLS) );
        public static string TBLMAC_FENWDFBB4 => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FENWDFBB4) );
        public static string TBLMAC_FENWDFBB4T => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FENWDFBB4T) );
        public static string TBLMAC_FENWDFBB6 => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FENWDFBB6) );
        public static string TBLMAC_FENWDFBB6T => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FENWDFBB6T) );
        public static string TBLMAC_FENWDFBB8 => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FENWDFBB8) );
        public static string TBLMAC_FENWDFBB8T => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FENWDFBB8T) );
        /// <summary>
        /// Key endings vary among _UINAME, _UI and no suffix at all. The suffix is just part of the
        /// string passed, so a caller must use the exact property for an entry rather than swap one
        /// ending for another.
        /// </summary>
        public static string TBLMAC_FNC_SKRT_LABOR_UINAME => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNC_SKRT_LABOR_UINAME) );
        public static string TBLMAC_FNC_SKRT_O_LABOR_UINAME => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNC_SKRT_O_LABOR_UINAME) );
        public static string TBLMAC_FNC1X6_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNC1X6_UI) );
        public static string TBLMAC_FNC1X6H_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNC1X6H_UI) );
        public static string TBLMAC_FNC1X8_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNC1X8_UI) );
        public static string TBLMAC_FNCBAFTO_P_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCBAFTO_P_UI) );
        public static string TBLMAC_FNCBAFTO_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCBAFTO_UI) );
        public static string TBLMAC_FNCBAFV_P_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCBAFV_P_UI) );
        public static string TBLMAC_FNCBAFV_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCBAFV_UI) );
        public static string TBLMAC_FNCBALD_M_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCBALD_M_UI) );
        public static string TBLMAC_FNCBALD_P_P_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCBALD_P_P_UI) );
        public static string TBLMAC_FNCBALD_P_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCBALD_P_UI) );
        public static string TBLMAC_FNCBALD_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCBALD_UI) );
        public static string TBLMAC_FNCBALES_P_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCBALES_P_UI) );
        public static string TBLMAC_FNCBALES_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCBALES_UI) );
        public static string TBLMAC_FNCBALFGN_P_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCBALFGN_P_UI) );
        public static string TBLMAC_FNCBALFGN_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCBALFGN_UI) );
        public static string TBLMAC_FNCBALS_M_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCBALS_M_UI) );
        public static string TBLMAC_FNCBALS_P_P_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCBALS_P_P_UI) );
        public static string TBLMAC_FNCBALS_P_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCBALS_P_UI) );
        public static string TBLMAC_FNCBALS_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCBALS_UI) );
        public static string TBLMAC_FNCBALSHF_M_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCBALSHF_M_UI) );
        public static string TBLMAC_FNCBALSHF_P_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCBALSHF_P_UI) );
        public static string TBLMAC_FNCBALSHF_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCBALSHF_UI) );
        /// <summary>
        /// A trailing digit, such as the 2 in TBLMAC_FNCBAM2_UI, is part of the identifier and not
        /// an argument. GetStr receives one string, and nothing here passes a number separately.
        /// </summary>
        public static string TBLMAC_FNCBAM_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCBAM_UI) );
        public static string TBLMAC_FNCBAM2_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCBAM2_UI) );
        public static string TBLMAC_FNCBAMB_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCBAMB_UI) );
        public static string TBLMAC_FNCBAMB2_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCBAMB2_UI) );
        public static string TBLMAC_FNCBAMK_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCBAMK_UI) );
        public static string TBLMAC_FNCBAMK2_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCBAMK2_UI) );
        public static string TBLMAC_FNCBAMS_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCBAMS_UI) );
        public static string TBLMAC_FNCBAMSH_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCBAMSH_UI) );
        /// <summary>
        /// Where _P_UI and _P_P_UI forms sit beside a plain _UI form, each is read on its own. For
        /// example, TBLMAC_FNCHRH_P_P_UI passes that full text and does not consult
        /// TBLMAC_FNCHRH_P_UI, whatever its own lookup returns.
        /// </summary>
        public static string TBLMAC_FNCHR_P_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCHR_P_UI) );
        public static string TBLMAC_FNCHR_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCHR_UI) );
        public static string TBLMAC_FNCHRH_P_P_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCHRH_P_P_UI) );
        public static string TBLMAC_FNCHRH_P_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCHRH_P_UI) );
        public static string TBLMAC_FNCHRH_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCHRH_UI) );
        public static string TBLMAC_FNCHRPH_P_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCHRPH_P_UI) );
        public static string TBLMAC_FNCHRPH_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCHRPH_UI) );
        public static string TBLMAC_FNCHRPS_P_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCHRPS_P_UI) );
        public static string TBLMAC_FNCHRPS_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCHRPS_UI) );
        public static string TBLMAC_FNCNPB_P_P_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCNPB_P_P_UI) );
        public static string TBLMAC_FNCNPB_P_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCNPB_P_UI) );
        public static string TBLMAC_FNCNPB_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCNPB_UI) );
        public static string TBLMAC_FNCNPBH_P_P_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCNPBH_P_P_UI) );
        public static string TBLMAC_FNCNPBH_P_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCNPBH_P_UI) );
        public static string TBLMAC_FNCNPBH_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCNPBH_UI) );
        public static string TBLMAC_FNCNPT_P_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCNPT_P_UI) );
        public static string TBLMAC_FNCNPT_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCNPT_UI) );
        public static string TBLMAC_FNCNPTH_P_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCNPTH_P_UI) );
        public static string TBLMAC_FNCNPTH_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCNPTH_UI) );
        public static string TBLMAC_FNCNPTO_P_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCNPTO_P_UI) );
        public static string TBLMAC_FNCNPTO_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCNPTO_UI) );
        public static string TBLMAC_FNCNPTOH_P_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCNPTOH_P_UI) );
        public static string TBLMAC_FNCNPTOH_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCNPTOH_UI) );
        public static string TBLMAC_FNCSKB_P_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCSKB_P_UI) );
        public static string TBLMAC_FNCSKB_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCSKB_UI) );
        public static string TBLMAC_FNCSKRT_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCSKRT_UI) );
        public static string TBLMAC_FNCSKRTH_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCSKRTH_UI) );
        public static string TBLMAC_FNCSKRTO_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCSKRTO_UI) );
        public static string TBLMAC_FNCSKRTOH_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FNCSKRTOH_UI) );
        /// <summary>
        /// The numbers inside these names, such as 36, 42 and 60, stay text inside the key. Nothing
        /// here parses them into numeric values.
        /// </summary>
        public static string TBLMAC_FRM4X4TU36_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FRM4X4TU36_UI) );
        public static string TBLMAC_FRM4X4TU42_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FRM4X4TU42_UI) );
        public static string TBLMAC_FRM4X4TU60_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_FRM4X4TU60_UI) );
        public static string TBLMAC_JOIST_HANGER_GT_UINAME => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_JOIST_HANGER_GT_UINAME) );
        public static string TBLMAC_JOIST_HANGER_UINAME => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_JOIST_HANGER_UINAME) );
        public static string TBLMAC_LAG_BOLT_UINAME => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_LAG_BOLT_UINAME) );
        /// <summary>
        /// The key sent here has two underscores before UINAME, exactly as the identifier is
        /// written, while the 14M and 9M LT entries below have one. Because nameof copies the
        /// identifier, renaming this property to match them would also change the key it passes.
        /// </summary>
        public static string TBLMAC_LVL_12M_LT__UINAME => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_LVL_12M_LT__UINAME) );
        public static string TBLMAC_LVL_12M_UINAME => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_LVL_12M_UINAME) );
        public static string TBLMAC_LVL_14M_LT_UINAME => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_LVL_14M_LT_UINAME) );
        public static string TBLMAC_LVL_14M_UINAME => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_LVL_14M_UINAME) );
        public static string TBLMAC_LVL_9M_LT_UINAME => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_LVL_9M_LT_UINAME) );
        public static string TBLMAC_LVL_9M_UINAME => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_LVL_9M_UINAME) );
        public static string TBLMAC_ORIBALB_P_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_ORIBALB_P_UI) );
        public static string TBLMAC_ORIBALB_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_ORIBALB_UI) );
        public static string TBLMAC_ORIBALT_P_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_ORIBALT_P_UI) );
        public static string TBLMAC_ORIBALT_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_ORIBALT_UI) );
        /// <summary>
        /// These properties are static and get-only, so they cannot be assigned. What
        /// TBLMAC_PLANK_4_LABOR_UINAME returns depends only on what GetStr yields for its key, not
        /// on anything this property holds.
        /// </summary>
        public static string TBLMAC_PLANK_4_LABOR_UINAME => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_PLANK_4_LABOR_UINAME) );
        public static string TBLMAC_PLANK_6_LABOR_UINAME => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_PLANK_6_LABOR_UINAME) );
        public static string TBLMAC_PLANK_H4_LABOR_UINAME => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_PLANK_H4_LABOR_UINAME) );
        public static string TBLMAC_PLANK_H6_LABOR_UINAME => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_PLANK_H6_LABOR_UINAME) );
        public static string TBLMAC_PLANK_P4_LABOR_UINAME => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_PLANK_P4_LABOR_UINAME) );
        public static string TBLMAC_PLANK_P6_LABOR_UINAME => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_PLANK_P6_LABOR_UINAME) );
        public static string TBLMAC_PLANK_V_LABOR_UINAME => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_PLANK_V_LABOR_UINAME) );
        public static string TBLMAC_RAIL_LABOR_UINAME => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_RAIL_LABOR_UINAME) );
        /// <summary>
        /// The repeated _GT segments are literal text. TBLMAC_RIM_GT_GT_GT_UINAME,
        /// TBLMAC_RIM_GT_GT_UINAME and TBLMAC_RIM_GT_UINAME are three keys, and this code does not
        /// split, count or nest the segments.
        /// </summary>
        public static string TBLMAC_RIM_GT_GT_GT_UINAME => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_RIM_GT_GT_GT_UINAME) );
        public static string TBLMAC_RIM_GT_GT_UINAME => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_RIM_GT_GT_UINAME) );
        public static string TBLMAC_RIM_GT_UINAME => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_RIM_GT_UINAME) );
        /// <summary>
        /// The RIM_LVL keys use 12, 14 and 16 with no M, while the LVL keys above use 12M, 14M and
        /// 9M. The two groups share no key, so one cannot be swapped for the other by number.
        /// </summary>
        public static string TBLMAC_RIM_LVL_12_UINAME => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_RIM_LVL_12_UINAME) );
        public static string TBLMAC_RIM_LVL_14_UINAME => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_RIM_LVL_14_UINAME) );
        public static string TBLMAC_RIM_LVL_16_UINAME => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_RIM_LVL_16_UINAME) );
        public static string TBLMAC_RIM_UINAME => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_RIM_UINAME) );
        /// <summary>
        /// The _P and _SQ forms do not cover the same sizes. A _P form is listed for 2, 3, 4, 5, 6
        /// and 8, but an _SQ form only for 2, 4, 5, 6 and 8, so among these properties there is
        /// none for size 3 with _SQ.
        /// </summary>
        public static string TBLMAC_STL_POST_2_P_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_STL_POST_2_P_UI) );
        public static string TBLMAC_STL_POST_2_SQ_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_STL_POST_2_SQ_UI) );
        public static string TBLMAC_STL_POST_3_P_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_STL_POST_3_P_UI) );
        public static string TBLMAC_STL_POST_4_P_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_STL_POST_4_P_UI) );
        public static string TBLMAC_STL_POST_4_SQ_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_STL_POST_4_SQ_UI) );
        public static string TBLMAC_STL_POST_5_P_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_STL_POST_5_P_UI) );
        public static string TBLMAC_STL_POST_5_SQ_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_STL_POST_5_SQ_UI) );
        public static string TBLMAC_STL_POST_6_P_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_STL_POST_6_P_UI) );
        public static string TBLMAC_STL_POST_6_SQ_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_STL_POST_6_SQ_UI) );
        public static string TBLMAC_STL_POST_8_P_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_STL_POST_8_P_UI) );
        public static string TBLMAC_STL_POST_8_SQ_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_STL_POST_8_SQ_UI) );
        /// <summary>
        /// These LABOR_UINAME keys follow the same pattern as the rest: one fixed key for each
        /// property, with no argument and no shared state between reads.
        /// </summary>
        public static string TBLMAC_STR_RIS_LABOR_UINAME => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_STR_RIS_LABOR_UINAME) );
        public static string TBLMAC_STR_STR_LABOR_UINAME => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_STR_STR_LABOR_UINAME) );
        public static string TBLMAC_STR_TRD_LABOR_UINAME => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_STR_TRD_LABOR_UINAME) );
        public static string TBLMAC_STR_TRD_P_LABOR_UINAME => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_STR_TRD_P_LABOR_UINAME) );
        public static string TBLMAC_STRFC_P_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_STRFC_P_UI) );
        public static string TBLMAC_STRFC_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_STRFC_UI) );
        /// <summary>
        /// STRRISER has four related keys: G_P_UI, G_UI, P_UI and UI. Each is read on its own, with
        /// no fallback from the _P form to its plain partner.
        /// </summary>
        public static string TBLMAC_STRRISER_G_P_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_STRRISER_G_P_UI) );
        public static string TBLMAC_STRRISER_G_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_STRRISER_G_UI) );
        public static string TBLMAC_STRRISER_P_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_STRRISER_P_UI) );
        public static string TBLMAC_STRRISER_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_STRRISER_UI) );
        /// <summary>
        /// TBLMAC_STRRISERC_G_UI has no _P partner among these properties, unlike the STRRISER_G
        /// pair above. As with every property here, whatever value GetStr returns, or any exception
        /// it throws, passes straight to the caller, because no property wraps the call or checks
        /// its result.
        /// </summary>
        public static string TBLMAC_STRRISERC_G_UI => Sketch.Data.Res.RC.GetStr( nameof(TBLMAC_STRRISERC_G_UI) );
    }
}
