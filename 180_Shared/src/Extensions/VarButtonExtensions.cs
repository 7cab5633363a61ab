/*
 * Produces display text for calculator variable buttons. NameDisplayString turns a button's Name
 * code into display text through the supplied Translator. ToolTipDisplayString maps known codes to
 * RS resource strings. Localize combines both into a new VarButton that keeps the original Type,
 * and codes without a resource keep the button's existing ToolTip.
 */
using System;
using Core.Data.CalculatorData;
using Core.Interface.ITables;
using Core.Sys.NoRes;

namespace Shared.Extensions
{
    public static class VarButtonExtensions
    {
        /// <summary>
        /// The Translator decides the text; this method only passes the Name code through.
        /// </summary>
        public static string NameDisplayString(this VarButton button, Translator translator) {
            return translator.VarCodeToDisplay(button.Name);
        }

        public static string ToolTipDisplayString(this VarButton button) {
            // Matching is exact and case-sensitive, so "gla" or "GLA " falls to the default. A
            // null Name also reaches the default, since a switch on a null string matches no case.
            switch (button.Name) {
                case "C":
                    return Shared.Res.RS.DIM_DESC_C;
                case "F":
                    return Shared.Res.RS.DIM_DESC_F;
                case "GLA":
                    return Shared.Res.RS.DIM_DESC_GLA;
                case "HIP":
                    // Several codes use a TOTAL_, IXRERIO_ or NUMBER_OF_ resource instead of the
                    // DIM_DESC_ pattern, so the resource name cannot be derived from the code.
                    return Shared.Res.RS.TOTAL_HIP_LEN;
                case "HH":
                    return Shared.Res.RS.DIM_DESC_HH;
                case "LL":
                    return Shared.Res.RS.DIM_DESC_LL;
                case "LW":
                    return Shared.Res.RS.DIM_DESC_LW;
                case "M2":
                    return Shared.Res.RS.DIM_DESC_M2;
                case "P":
                    return Shared.Res.RS.IXRERIO_TOTAL_PERIM_LEN;
                case "PC":
                    return Shared.Res.RS.DIM_DESC_PC;
                case "PF":
                    return Shared.Res.RS.DIM_DESC_PF;
                case "R":
                    return Shared.Res.RS.TOTAL_RIDGE_LEN;
                case "SF":
                    return Shared.Res.RS.IXRERIO_SURFACE_AREA;
                case "SH":
                    return Shared.Res.RS.DIM_DESC_SH;
                case "SQ":
                    return Shared.Res.RS.NUMBER_OF_SQUARES;
                case "SW":
                    return Shared.Res.RS.DIM_DESC_SW;
                case "SY":
                    return Shared.Res.RS.DIM_DESC_SY;
                case "W":
                    return Shared.Res.RS.DIM_DESC_W;
                case "WW":
                    return Shared.Res.RS.DIM_DESC_WW;
                case "WC":
                    return Shared.Res.RS.DIM_DESC_WC;
                case "V":
                    return Shared.Res.RS.DIM_DESC_V;
                case "VAL":
                    return Shared.Res.RS.TOTAL_VAL_LEN;
                case "EPW":
                    return Shared.Res.RS.DIM_DESC_EPW;
                case "EW":
                    return Shared.Res.RS.DIM_DESC_EW;
                case "FLM":
                    return Shared.Res.RS.DIM_DESC_FLM;
                case "FLF":
                    return Shared.Res.RS.DIM_DESC_FLF;
                case "IW":
                    return Shared.Res.RS.DIM_DESC_IW;
                case "RSM":
                    return Shared.Res.RS.DIM_DESC_RSM;
                case "RSF":
                    return Shared.Res.RS.DIM_DESC_RSF;
                case "RSQ":
                    return Shared.Res.RS.DIM_DESC_RSQ;
                case "TSM":
                    return Shared.Res.RS.DIM_DESC_TSM;
                case "TSF":
                    return Shared.Res.RS.DIM_DESC_TSF;
                default:
                    // Unmapped codes keep whatever tooltip the button already carries.
                    return button.ToolTip;
            }
        }

        /// <summary>
        /// Returns a new button and leaves the one passed in unchanged. Both texts are computed
        /// from the original Name, so the tooltip lookup uses the code and not its translated form.
        /// </summary>
        public static VarButton Localize(this VarButton button, Translator translator) {
            return new VarButton(NameDisplayString(button, translator), ToolTipDisplayString(button), button.Type);
        }
    }
}
