/*
 * Exposes 129 named strings as read-only static properties of RS, each obtained by passing a fixed
 * key literal to RC.GetStr and returning that call's result unchanged. Every key matches its
 * property's name and is built from the PROJCALCFORMULA_UI_ prefix, a group token such as GRFW or
 * STB, and a field token. The two lone keys NAME and NEVER_REACHED have no group token. The
 * properties hold no state and store nothing, so each read calls RC.GetStr afresh and they need no
 * order of calls among themselves.
 */
#region Using Directives

using System;
using Core.Sys;

#endregion

namespace Ixrerio.Data.Res {
    #region RS

    public static partial class RS {

        #region Properties
        
        /// <summary>
        /// Each property here has the same shape: a [NotNull] mark on a getter-only static String
        /// whose body passes a literal key to RC.GetStr. The literal, not the property name,
        /// decides which entry is fetched. Renaming the property leaves the key untouched, while
        /// editing the literal alone changes what callers receive. For example, reading
        /// RS.PROJCALCFORMULA_UI_GRFW_RAFTER2_LENGTH calls RC.GetStr with the text
        /// PROJCALCFORMULA_UI_GRFW_RAFTER2_LENGTH and hands back its result.
        /// </summary>
        [NotNull]
        public static String PROJCALCFORMULA_UI_GRFW_RAFTER2_LENGTH {
            // The getter has no backing field, so each access repeats the RC.GetStr call. A caller
            // that reads the same text many times in a loop can keep it in a local once. The
            // [NotNull] mark is a declaration only: no null check happens here, and whatever
            // RC.GetStr returns is passed straight through.
            get { return RC.GetStr("PROJCALCFORMULA_UI_GRFW_RAFTER2_LENGTH"); }
        }
        
        /// <summary>
        /// GRFW keys name ROOF1, ROOF2 and ROOF3 parts. ROOF1 has only this LENGTH entry, while
        /// ROOF2 and ROOF3 each carry ERROR, LENGTH, RAFTER_LENGTH and WIDTH.
        /// </summary>
        [NotNull]
        public static String PROJCALCFORMULA_UI_GRFW_ROOF1_LENGTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_GRFW_ROOF1_LENGTH"); }
        }
        
        /// <summary>
        /// Entries run in key order, with an underscore sorting ahead of digits and letters. Within
        /// a roof index the ERROR key therefore comes first, since E precedes L, R and W, so
        /// ROOF2_ERROR sits ahead of ROOF2_LENGTH, ROOF2_RAFTER_LENGTH and ROOF2_WIDTH.
        /// </summary>
        [NotNull]
        public static String PROJCALCFORMULA_UI_GRFW_ROOF2_ERROR {
            get { return RC.GetStr("PROJCALCFORMULA_UI_GRFW_ROOF2_ERROR"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_GRFW_ROOF2_LENGTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_GRFW_ROOF2_LENGTH"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_GRFW_ROOF2_RAFTER_LENGTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_GRFW_ROOF2_RAFTER_LENGTH"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_GRFW_ROOF2_WIDTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_GRFW_ROOF2_WIDTH"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_GRFW_ROOF3_ERROR {
            get { return RC.GetStr("PROJCALCFORMULA_UI_GRFW_ROOF3_ERROR"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_GRFW_ROOF3_LENGTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_GRFW_ROOF3_LENGTH"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_GRFW_ROOF3_RAFTER_LENGTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_GRFW_ROOF3_RAFTER_LENGTH"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_GRFW_ROOF3_WIDTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_GRFW_ROOF3_WIDTH"); }
        }
        
        /// <summary>
        /// WASTE closes the GRFW group of 11 keys. A new GRFW key whose field token sorts after
        /// WASTE belongs below this entry and above the HFR group.
        /// </summary>
        [NotNull]
        public static String PROJCALCFORMULA_UI_GRFW_WASTE {
            get { return RC.GetStr("PROJCALCFORMULA_UI_GRFW_WASTE"); }
        }
        
        /// <summary>
        /// HFR opens a group of six keys: COUNT, INFO, three RAFTER entries for CENTER, LENGTH and
        /// WIDTH, and ROOF_LENGTH.
        /// </summary>
        [NotNull]
        public static String PROJCALCFORMULA_UI_HFR_COUNT {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HFR_COUNT"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_HFR_INFO {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HFR_INFO"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_HFR_RAFTER_CENTER {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HFR_RAFTER_CENTER"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_HFR_RAFTER_LENGTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HFR_RAFTER_LENGTH"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_HFR_RAFTER_WIDTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HFR_RAFTER_WIDTH"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_HFR_ROOF_LENGTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HFR_ROOF_LENGTH"); }
        }
        
        /// <summary>
        /// HFRT follows HFR because the HFR keys continue with an underscore, and the underscore
        /// sorts ahead of T in this list's order. The two groups share field tokens but no keys,
        /// since the group token is part of every literal.
        /// </summary>
        [NotNull]
        public static String PROJCALCFORMULA_UI_HFRT_COUNT {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HFRT_COUNT"); }
        }
        
        /// <summary>
        /// COUNT2 is a separate key, not an indexed form of COUNT. The trailing 2 is part of the
        /// literal, so RC.GetStr receives PROJCALCFORMULA_UI_HFRT_COUNT2 as a whole.
        /// </summary>
        [NotNull]
        public static String PROJCALCFORMULA_UI_HFRT_COUNT2 {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HFRT_COUNT2"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_HFRT_INFO {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HFRT_INFO"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_HFRT_LENGTH_ERROR {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HFRT_LENGTH_ERROR"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_HFRT_RAFTER_CENTER {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HFRT_RAFTER_CENTER"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_HFRT_RAFTER_LENGTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HFRT_RAFTER_LENGTH"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_HFRT_RAFTER_WIDTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HFRT_RAFTER_WIDTH"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_HFRT_ROOF_LENGTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HFRT_ROOF_LENGTH"); }
        }
        
        /// <summary>
        /// ROOF_LENGTH sorts ahead of the ROOF2_ keys because the underscore comes before the digit
        /// 2 here. The five ROOF2_ keys that follow repeat the RAFTER trio of CENTER, LENGTH and
        /// WIDTH and add FASCIA_LENGTH and LENGTH.
        /// </summary>
        [NotNull]
        public static String PROJCALCFORMULA_UI_HFRT_ROOF2_FASCIA_LENGTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HFRT_ROOF2_FASCIA_LENGTH"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_HFRT_ROOF2_LENGTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HFRT_ROOF2_LENGTH"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_HFRT_ROOF2_RAFTER_CENTER {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HFRT_ROOF2_RAFTER_CENTER"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_HFRT_ROOF2_RAFTER_LENGTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HFRT_ROOF2_RAFTER_LENGTH"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_HFRT_ROOF2_RAFTER_WIDTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HFRT_ROOF2_RAFTER_WIDTH"); }
        }
        
        /// <summary>
        /// HFTR and HFRT use the same four letters in a different order. A swapped pair in a
        /// literal still compiles and, for the field tokens both groups share, fetches the other
        /// group's entry. Checking each literal against its property name catches this.
        /// </summary>
        [NotNull]
        public static String PROJCALCFORMULA_UI_HFTR_COUNT {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HFTR_COUNT"); }
        }
        
        /// <summary>
        /// FASCIA_LENGTH appears directly under HFTR, whereas HFRT keeps its fascia entry under
        /// ROOF2_, so the two keys are not interchangeable.
        /// </summary>
        [NotNull]
        public static String PROJCALCFORMULA_UI_HFTR_FASCIA_LENGTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HFTR_FASCIA_LENGTH"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_HFTR_INFO {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HFTR_INFO"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_HFTR_LENGTH_ERROR {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HFTR_LENGTH_ERROR"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_HFTR_RAFTER_CENTER {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HFTR_RAFTER_CENTER"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_HFTR_RAFTER_LENGTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HFTR_RAFTER_LENGTH"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_HFTR_RAFTER_WIDTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HFTR_RAFTER_WIDTH"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_HFTR_ROOF_LENGTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HFTR_ROOF_LENGTH"); }
        }
        
        /// <summary>
        /// HRF opens with a single BUNDLE key, then repeats a LENGTH, RISE and WIDTH triple for
        /// ROOF1, ROOF2 and ROOF3. It has ERROR keys only for ROOF2 and ROOF3, the same pattern as
        /// GRFW.
        /// </summary>
        [NotNull]
        public static String PROJCALCFORMULA_UI_HRF_BUNDLE {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HRF_BUNDLE"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_HRF_ROOF1_LENGTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HRF_ROOF1_LENGTH"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_HRF_ROOF1_RISE {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HRF_ROOF1_RISE"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_HRF_ROOF1_WIDTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HRF_ROOF1_WIDTH"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_HRF_ROOF2_ERROR {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HRF_ROOF2_ERROR"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_HRF_ROOF2_LENGTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HRF_ROOF2_LENGTH"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_HRF_ROOF2_RISE {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HRF_ROOF2_RISE"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_HRF_ROOF2_WIDTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HRF_ROOF2_WIDTH"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_HRF_ROOF3_ERROR {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HRF_ROOF3_ERROR"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_HRF_ROOF3_LENGTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HRF_ROOF3_LENGTH"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_HRF_ROOF3_RISE {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HRF_ROOF3_RISE"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_HRF_ROOF3_WIDTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HRF_ROOF3_WIDTH"); }
        }
        
        /// <summary>
        /// HRF2 is its own group token, not the HRF group with an index. Its keys sort after every
        /// HRF_ key and before HRFW, and it has RAFTER_LENGTH entries where HRF has RISE entries.
        /// </summary>
        [NotNull]
        public static String PROJCALCFORMULA_UI_HRF2_BUNDLE {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HRF2_BUNDLE"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_HRF2_RAFTER_LENGTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HRF2_RAFTER_LENGTH"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_HRF2_ROOF1_LENGTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HRF2_ROOF1_LENGTH"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_HRF2_ROOF1_WIDTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HRF2_ROOF1_WIDTH"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_HRF2_ROOF2_LENGTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HRF2_ROOF2_LENGTH"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_HRF2_ROOF2_RAFTER_LENGTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HRF2_ROOF2_RAFTER_LENGTH"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_HRF2_ROOF3_LENGTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HRF2_ROOF3_LENGTH"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_HRF2_ROOF3_RAFTER_LENGTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HRF2_ROOF3_RAFTER_LENGTH"); }
        }
        
        /// <summary>
        /// HRFW holds just this WASTE key, placed after HRF2 because the digit 2 sorts before W.
        /// </summary>
        [NotNull]
        public static String PROJCALCFORMULA_UI_HRFW_WASTE {
            get { return RC.GetStr("PROJCALCFORMULA_UI_HRFW_WASTE"); }
        }
        
        /// <summary>
        /// JSTBF and JSTLF share the CENTER, COUNT, ERROR, LENGTH and WIDTH field tokens, and only
        /// the group token tells them apart. When entries are copied from one group to the other,
        /// every copied literal needs its group token changed too.
        /// </summary>
        [NotNull]
        public static String PROJCALCFORMULA_UI_JSTBF_CENTER {
            get { return RC.GetStr("PROJCALCFORMULA_UI_JSTBF_CENTER"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_JSTBF_COUNT {
            get { return RC.GetStr("PROJCALCFORMULA_UI_JSTBF_COUNT"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_JSTBF_ERROR {
            get { return RC.GetStr("PROJCALCFORMULA_UI_JSTBF_ERROR"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_JSTBF_HEIGHT {
            get { return RC.GetStr("PROJCALCFORMULA_UI_JSTBF_HEIGHT"); }
        }
        
        /// <summary>
        /// JOIST_SYS is the one JSTBF field token with an underscore inside it, and it is passed to
        /// RC.GetStr whole like the others.
        /// </summary>
        [NotNull]
        public static String PROJCALCFORMULA_UI_JSTBF_JOIST_SYS {
            get { return RC.GetStr("PROJCALCFORMULA_UI_JSTBF_JOIST_SYS"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_JSTBF_LENGTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_JSTBF_LENGTH"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_JSTBF_WIDTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_JSTBF_WIDTH"); }
        }
        
        /// <summary>
        /// JSTLF has INFO where JSTBF has HEIGHT and JOIST_SYS; otherwise the two groups list the
        /// same field tokens.
        /// </summary>
        [NotNull]
        public static String PROJCALCFORMULA_UI_JSTLF_CENTER {
            get { return RC.GetStr("PROJCALCFORMULA_UI_JSTLF_CENTER"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_JSTLF_COUNT {
            get { return RC.GetStr("PROJCALCFORMULA_UI_JSTLF_COUNT"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_JSTLF_ERROR {
            get { return RC.GetStr("PROJCALCFORMULA_UI_JSTLF_ERROR"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_JSTLF_INFO {
            get { return RC.GetStr("PROJCALCFORMULA_UI_JSTLF_INFO"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_JSTLF_LENGTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_JSTLF_LENGTH"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_JSTLF_WIDTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_JSTLF_WIDTH"); }
        }
        
        /// <summary>
        /// MANS sets its dimensions in LOWER and UPPER pairs of LENGTH and WIDTH. It carries four
        /// ERROR keys: DIM_ERROR, LENGTH_ERROR, UPPER_DIM_ERROR and WIDTH_ERROR.
        /// </summary>
        [NotNull]
        public static String PROJCALCFORMULA_UI_MANS_BUNDLE {
            get { return RC.GetStr("PROJCALCFORMULA_UI_MANS_BUNDLE"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_MANS_DIM_ERROR {
            get { return RC.GetStr("PROJCALCFORMULA_UI_MANS_DIM_ERROR"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_MANS_LENGTH_ERROR {
            get { return RC.GetStr("PROJCALCFORMULA_UI_MANS_LENGTH_ERROR"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_MANS_LOWER_LENGTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_MANS_LOWER_LENGTH"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_MANS_LOWER_WIDTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_MANS_LOWER_WIDTH"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_MANS_RAFTER_LENGTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_MANS_RAFTER_LENGTH"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_MANS_UPPER_DIM_ERROR {
            get { return RC.GetStr("PROJCALCFORMULA_UI_MANS_UPPER_DIM_ERROR"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_MANS_UPPER_LENGTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_MANS_UPPER_LENGTH"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_MANS_UPPER_WIDTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_MANS_UPPER_WIDTH"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_MANS_WASTE {
            get { return RC.GetStr("PROJCALCFORMULA_UI_MANS_WASTE"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_MANS_WIDTH_ERROR {
            get { return RC.GetStr("PROJCALCFORMULA_UI_MANS_WIDTH_ERROR"); }
        }
        
        /// <summary>
        /// MASWALL sorts after MANS because N precedes S at the third letter, and holds four keys:
        /// COUNT, HEIGHT, LENGTH and THICK.
        /// </summary>
        [NotNull]
        public static String PROJCALCFORMULA_UI_MASWALL_COUNT {
            get { return RC.GetStr("PROJCALCFORMULA_UI_MASWALL_COUNT"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_MASWALL_HEIGHT {
            get { return RC.GetStr("PROJCALCFORMULA_UI_MASWALL_HEIGHT"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_MASWALL_LENGTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_MASWALL_LENGTH"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_MASWALL_THICK {
            get { return RC.GetStr("PROJCALCFORMULA_UI_MASWALL_THICK"); }
        }
        
        /// <summary>
        /// MONO mixes plain field tokens with INT_ and PER_ subgroups. The INT_ set has DEPTH,
        /// ERROR, LENGTH and WIDTH, and the PER_ set has DEPTH, LENGTH_ERROR and WIDTTH.
        /// </summary>
        [NotNull]
        public static String PROJCALCFORMULA_UI_MONO_DIM_ERROR {
            get { return RC.GetStr("PROJCALCFORMULA_UI_MONO_DIM_ERROR"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_MONO_INT_DEPTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_MONO_INT_DEPTH"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_MONO_INT_ERROR {
            get { return RC.GetStr("PROJCALCFORMULA_UI_MONO_INT_ERROR"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_MONO_INT_LENGTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_MONO_INT_LENGTH"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_MONO_INT_WIDTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_MONO_INT_WIDTH"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_MONO_LENGTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_MONO_LENGTH"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_MONO_PER_DEPTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_MONO_PER_DEPTH"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_MONO_PER_LENGTH_ERROR {
            get { return RC.GetStr("PROJCALCFORMULA_UI_MONO_PER_LENGTH_ERROR"); }
        }
        
        /// <summary>
        /// The key literal and the property name carry the same spelling, so callers must use this
        /// identifier exactly as written.
        /// </summary>
        [NotNull]
        public static String PROJCALCFORMULA_UI_MONO_PER_WIDTTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_MONO_PER_WIDTTH"); }
        }
        
        /// <summary>
        /// PERIMETER comes after every PER_ key because the underscore sorts ahead of I. It is a
        /// separate key, not a member of the PER_ subgroup.
        /// </summary>
        [NotNull]
        public static String PROJCALCFORMULA_UI_MONO_PERIMETER {
            get { return RC.GetStr("PROJCALCFORMULA_UI_MONO_PERIMETER"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_MONO_THICK {
            get { return RC.GetStr("PROJCALCFORMULA_UI_MONO_THICK"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_MONO_WIDTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_MONO_WIDTH"); }
        }
        
        /// <summary>
        /// NAME and NEVER_REACHED have no group token. They sit between MONO and RCIR purely by
        /// sort order on the text after the prefix.
        /// </summary>
        [NotNull]
        public static String PROJCALCFORMULA_UI_NAME {
            get { return RC.GetStr("PROJCALCFORMULA_UI_NAME"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_NEVER_REACHED {
            get { return RC.GetStr("PROJCALCFORMULA_UI_NEVER_REACHED"); }
        }
        
        /// <summary>
        /// RCIR and RCON both have BUNDLE, DIAMETER and WASTE keys; RCON adds LENGTH and
        /// LENGTH_ERROR.
        /// </summary>
        [NotNull]
        public static String PROJCALCFORMULA_UI_RCIR_BUNDLE {
            get { return RC.GetStr("PROJCALCFORMULA_UI_RCIR_BUNDLE"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_RCIR_DIAMETER {
            get { return RC.GetStr("PROJCALCFORMULA_UI_RCIR_DIAMETER"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_RCIR_WASTE {
            get { return RC.GetStr("PROJCALCFORMULA_UI_RCIR_WASTE"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_RCON_BUNDLE {
            get { return RC.GetStr("PROJCALCFORMULA_UI_RCON_BUNDLE"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_RCON_DIAMETER {
            get { return RC.GetStr("PROJCALCFORMULA_UI_RCON_DIAMETER"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_RCON_LENGTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_RCON_LENGTH"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_RCON_LENGTH_ERROR {
            get { return RC.GetStr("PROJCALCFORMULA_UI_RCON_LENGTH_ERROR"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_RCON_WASTE {
            get { return RC.GetStr("PROJCALCFORMULA_UI_RCON_WASTE"); }
        }
        
        /// <summary>
        /// SL holds a DIM_ERROR key alongside its LENGTH, THICK and WIDTH keys.
        /// </summary>
        [NotNull]
        public static String PROJCALCFORMULA_UI_SL_DIM_ERROR {
            get { return RC.GetStr("PROJCALCFORMULA_UI_SL_DIM_ERROR"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_SL_LENGTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_SL_LENGTH"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_SL_THICK {
            get { return RC.GetStr("PROJCALCFORMULA_UI_SL_THICK"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_SL_WIDTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_SL_WIDTH"); }
        }
        
        /// <summary>
        /// STB is the largest group in this list, with 16 keys running from CODE_ERROR to
        /// TOP_PLATES.
        /// </summary>
        [NotNull]
        public static String PROJCALCFORMULA_UI_STB_CODE_ERROR {
            get { return RC.GetStr("PROJCALCFORMULA_UI_STB_CODE_ERROR"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_STB_CORNER_COUNT {
            get { return RC.GetStr("PROJCALCFORMULA_UI_STB_CORNER_COUNT"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_STB_DIM_ERROR {
            get { return RC.GetStr("PROJCALCFORMULA_UI_STB_DIM_ERROR"); }
        }
        
        /// <summary>
        /// HEAD_ERROR and HEADER are distinct keys despite the shared start. HEAD_ERROR sorts first
        /// since the underscore precedes E, and HEADER is then followed by its COUNT, LENGTH, THICK
        /// and WIDTH variants.
        /// </summary>
        [NotNull]
        public static String PROJCALCFORMULA_UI_STB_HEAD_ERROR {
            get { return RC.GetStr("PROJCALCFORMULA_UI_STB_HEAD_ERROR"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_STB_HEADER {
            get { return RC.GetStr("PROJCALCFORMULA_UI_STB_HEADER"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_STB_HEADER_COUNT {
            get { return RC.GetStr("PROJCALCFORMULA_UI_STB_HEADER_COUNT"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_STB_HEADER_LENGTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_STB_HEADER_LENGTH"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_STB_HEADER_THICK {
            get { return RC.GetStr("PROJCALCFORMULA_UI_STB_HEADER_THICK"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_STB_HEADER_WIDTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_STB_HEADER_WIDTH"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_STB_INFO {
            get { return RC.GetStr("PROJCALCFORMULA_UI_STB_INFO"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_STB_LAM {
            get { return RC.GetStr("PROJCALCFORMULA_UI_STB_LAM"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_STB_PLATE_COUNT {
            get { return RC.GetStr("PROJCALCFORMULA_UI_STB_PLATE_COUNT"); }
        }
        
        /// <summary>
        /// The STUD keys use the CENTER, LENGTH and WIDTH trio that the RAFTER entries of HFR, HFRT
        /// and HFTR also use, each under its own literal.
        /// </summary>
        [NotNull]
        public static String PROJCALCFORMULA_UI_STB_STUD_CENTER {
            get { return RC.GetStr("PROJCALCFORMULA_UI_STB_STUD_CENTER"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_STB_STUD_LENGTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_STB_STUD_LENGTH"); }
        }
        
        [NotNull]
        public static String PROJCALCFORMULA_UI_STB_STUD_WIDTH {
            get { return RC.GetStr("PROJCALCFORMULA_UI_STB_STUD_WIDTH"); }
        }
        
        /// <summary>
        /// TOP_PLATES is the last key here. A new key that sorts after it goes below this entry and
        /// still inside the Properties region, so the list stays one sorted run.
        /// </summary>
        [NotNull]
        public static String PROJCALCFORMULA_UI_STB_TOP_PLATES {
            get { return RC.GetStr("PROJCALCFORMULA_UI_STB_TOP_PLATES"); }
        }
        
        #endregion
    }

    #endregion
}
