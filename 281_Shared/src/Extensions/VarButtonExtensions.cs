/*
 * Localizes calculator variable buttons. The name goes through a Translator, and the tooltip is
 * chosen from RS by the button's code name. Localize combines both into a new VarButton with the
 * same Type and leaves the original button unchanged.
 */
using static Core.Data.CalculatorData;
using Core.Interface.ITables;
using Shared.Res;

namespace Shared.Extensions
{
    public static class VarButtonExtensions
    {
        /// <summary>
        /// Passes the untranslated Name straight to translator.VarCodeToDisplay.
        /// </summary>
        public static string NameDisplayString(this VarButton button, Translator translator) => translator.VarCodeToDisplay(button.Name);

        public static string ToolTipDisplayString(this VarButton button)
        {
            // Matches the exact, case-sensitive code name; any other name, including null, keeps
            // the button's existing ToolTip.
            switch (button.Name)
            {
                case "C": return RS.DIM_DESC_C;
                case "F": return RS.DIM_DESC_F;
                case "GLA": return RS.DIM_DESC_GLA;
                case "HIP": return RS.TOTAL_HIP_LEN;
                case "HH": return RS.DIM_DESC_HH;
                case "LL": return RS.DIM_DESC_LL;
                case "LW": return RS.DIM_DESC_LW;
                case "M2": return RS.DIM_DESC_M2;
                case "P": return RS.IXRERIO_TOTAL_PERIM_LEN;
                case "PC": return RS.DIM_DESC_PC;
                case "PF": return RS.DIM_DESC_PF;
                case "R": return RS.TOTAL_RIDGE_LEN;
                case "SF": return RS.IXRERIO_SURFACE_AREA;
                case "SH": return RS.DIM_DESC_SH;
                case "SQ": return RS.NUMBER_OF_SQUARES;
                case "SW": return RS.DIM_DESC_SW;
                case "SY": return RS.DIM_DESC_SY;
                case "W": return RS.DIM_DESC_W;
                case "WW": return RS.DIM_DESC_WW;
                case "WC": return RS.DIM_DESC_WC;
                case "V": return RS.DIM_DESC_V;
                case "VAL": return RS.TOTAL_VAL_LEN;
                case "EPW": return RS.DIM_DESC_EPW;
                case "EW": return RS.DIM_DESC_EW;
                case "FLM": return RS.DIM_DESC_FLM;
                case "FLF": return RS.DIM_DESC_FLF;
                case "IW": return RS.DIM_DESC_IW;
                case "RSM": return RS.DIM_DESC_RSM;
                case "RSF": return RS.DIM_DESC_RSF;
                case "RSQ": return RS.DIM_DESC_RSQ;
                case "TSM": return RS.DIM_DESC_TSM;
                case "TSF": return RS.DIM_DESC_TSF;
                default: return button.ToolTip;
            }
        }

        /// <summary>
        /// Both lookups read the original button, so the tooltip is keyed on the code name, not the
        /// translated one; calling Localize on an already localized button can therefore fall back
        /// to that button's current ToolTip.
        /// </summary>
        public static VarButton Localize(this VarButton button, Translator translator) => new VarButton(button.NameDisplayString(translator), button.ToolTipDisplayString(), button.Type);
    }
}
