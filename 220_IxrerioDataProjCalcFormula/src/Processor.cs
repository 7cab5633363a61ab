/*
 * Turns a formula code into a formula object bound to a symbol-tree storage, then runs it.
 * GetFormula matches the upper-cased code to a formula class, whose constructor loads its saved
 * inputs from the storage. Calculate wraps that lookup and the formula's own Calculate for callers
 * that want only a quantity. An unknown code yields null, which Calculate reports as false.
 */
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjCalcFormula
{
    

    public class Processor 
    {
        /// <summary>
        /// The decimals a calculated answer keeps, as BaseFormula rounds its answers. Named by
        /// Ixrerio.Busi.EstimateData (125), which rounds an evaluated age to it.
        /// </summary>
        public const int DecPlaces = 2;

        /// <summary>
        /// Returns false, with qty left at 0, when either argument is null or the code is unknown;
        /// otherwise qty holds the formula's answer. An exception from a formula constructor, such
        /// as a failed unboxing of stored settings, or from Calculate is caught here, and qty then
        /// stays 0.
        /// </summary>
        public static bool Calculate(string formula, ABSymbolTree3Doc storage, out double qty)
        { 
            qty = 0;

            try
            {
                // GetFormula calls ToUpper on the code, so a null code is screened out before the
                // call.
                var formulaObj = (formula == null || storage == null) ? null : GetFormula(formula, storage);
                if (formulaObj == null)
                    return false;

                qty = formulaObj.Calculate();
            }
            catch
            {}

            return true;
        }

        [CanBeNull]
        public static BaseFormula GetFormula([NotNull] string formula, [NotNull] ABSymbolTree3Doc storage)
        {
            // Upper-casing first makes the match case-insensitive, so "vrf" and "VRF" both give
            // FormulaVRF; a new formula class needs its own case here, or its code falls to
            // default.
            switch (formula.ToUpper())
            {
                case "BF":
                    return new FormulaBF(storage);

                case "CB":
                    return new FormulaCB(storage);

                case "COL":
                    return new FormulaCOL(storage);

                case "DK":
                    return new FormulaDK(storage);

                case "DRM":
                    return new FormulaDRM(storage);

                case "FTG":
                    return new FormulaFTG(storage);

                case "FW":
                    return new FormulaFW(storage);

                case "GAMB":
                    return new FormulaGAMB(storage);

                case "GRF":
                    return new FormulaGRF(storage);

                case "GRF2":
                    return new FormulaGRF2(storage);

                case "GRFW":
                    return new FormulaGRFW(storage);

                case "HFR":
                    return new FormulaHFR(storage);

                case "HFRT":
                    return new FormulaHFRT(storage);

                case "HFTR":
                    return new FormulaHFTR(storage);

                case "HRF":
                    return new FormulaHRF(storage);

                case "HRF2":
                    return new FormulaHRF2(storage);

                case "HRFW":
                    return new FormulaHRFW(storage);

                case "JSTBF":
                    return new FormulaJSTBF(storage);

                case "JSTLF":
                    return new FormulaJSTLF(storage);

                case "MANS":
                    return new FormulaMANS(storage);

                // Each code is matched exactly after upper-casing, so MASWALL and TRMASWAL below
                // select different classes.
                case "MASWALL":
                    return new FormulaMASWALL(storage);

                case "MONO":
                    return new FormulaMONO(storage);

                case "RCIR":
                    return new FormulaRCIR(storage);

                case "RCON":
                    return new FormulaRCON(storage);

                case "SL":
                    return new FormulaSL(storage);

                case "STB":
                    return new FormulaSTB(storage);

                case "STN":
                    return new FormulaSTN(storage);

                case "STP":
                    return new FormulaSTP(storage);

                case "TR":
                    return new FormulaTR(storage);

                case "TRAY":
                    return new FormulaTRAY(storage);

                case "TRCNCWAL":
                    return new FormulaTRCNCWAL(storage);

                // The shown classes pass these same strings, TRMASWAL, VRF and VRFT, to their base
                // constructor as FORMULA_NAME.
                case "TRMASWAL":
                    return new FormulaTRMASWAL(storage);

                case "VRF":
                    return new FormulaVRF(storage);

                case "VRFT":
                    return new FormulaVRFT(storage);

                // Any code not listed returns null, which callers must check, as Calculate does.
                default:
                    return null;
            }
        }   


        private double CalculateBF(ABSymbolTree3Doc storage)
        {
            return 0;
        }

        
    }
}
