/*
 * Turns a numeric unit identifier into a short unit code with a single switch over values of the
 * eUnit enumeration, each cast to int. The class holds no state, so the static Convert method can
 * be called at any time and in any order. Each listed unit maps to one fixed code, and any other
 * number gives an empty string.
 */
using System;
using Jalterel.Core.CalcDefinitions;

namespace Jalterel.Rules.EvaluationObjects.Conversions
{
    /// <summary>
    /// This class only groups the static lookup. It has no fields and nothing to set up before
    /// Convert is called.
    /// </summary>
    class InspectionTagUnitToUnitConverter
    {
        /// <summary>
        /// Takes a plain int rather than an eUnit, so callers can pass a stored or raw identifier.
        /// For example, passing (int)eUnit.eUnit_Each returns "EA", and passing
        /// (int)eUnit.eUnit_Ton returns "TN".
        /// </summary>
        internal static string Convert(int unitId)
        {
            // Each case label casts an enum member to int, which keeps it a compile-time constant.
            // Two members with the same numeric value would be duplicate case labels and would not
            // compile, so every unit listed here has its own distinct number.
            switch (unitId)
            {
                case (int) eUnit.eUnit_Bundle:
                    return "BF";
                case (int)eUnit.eUnit_Each:
                    return "EA";
                case (int)eUnit.eUnit_Hour:
                    return "HR";
                case (int)eUnit.eUnit_LinearFoot:
                    return "LF";
                case (int)eUnit.eUnit_Roll:
                    return "RL";
                case (int)eUnit.eUnit_SquareFoot:
                    return "SF";
                case (int)eUnit.eUnit_Square:
                    return "SQ";
                case (int)eUnit.eUnit_SquareYard:
                    return "SY";
                //"MN";
                case (int)eUnit.eUnit_MinimumUnit:
                    return "MN";
                //"GL";
                case (int)eUnit.eUnit_Gallon:
                    return "GL";
                //"BX";
                case (int)eUnit.eUnit_Box:
                    return "BX";
                case (int)eUnit.eUnit_Share:
                    return "SH";

                //LY - eUnit_Lay;
                case (int)eUnit.eUnit_Lay:
                    return "LY";

                //QT - eUnit_Quote; "Quote"
                case (int)eUnit.eUnit_Quote:
                    return "QT";

                //TB - eUnit_Tube; "Tube"
                case (int)eUnit.eUnit_Tube:
                    return "TB";

                //5G - eUnit_5Gallons; "5-gallon Container"
                case (int)eUnit.eUnit_5Gallons:
                    return "5G";

                case (int)eUnit.eUnit_Ton:
                    return "TN";

                //ms
                case (int)eUnit.eUnit_ManSK:
                    return "MS";

                //ml
                case (int)eUnit.eUnit_MiniLite:
                    return "ML";

                //mb
                case (int)eUnit.eUnit_MultipleBag:
                    return "MB";

                //plank
                case (int)eUnit.eUnit_Plank:
                    return "PL";

                case (int)eUnit.eUnit_Pail:
                    return "BG";

                //bung
                case (int)eUnit.eUnit_Bung:
                    return "BN";

                //CF - eUnit_CubicFoot;
                case (int)eUnit.eUnit_CubicFoot:
                    return "CF";

                //PT - eUnit_Quart; "Quart (liquid)
                case (int)eUnit.eUnit_Quart:
                    return "PT";

                //CR - eUnit_Carton; "Carton"
                case (int)eUnit.eUnit_Carton:
                    return "CR";

                //DA - eUnit_5DozenSets; "5-dozen-sets"
                case (int)eUnit.eUnit_5DozenSets:
                    return "DA";

                case (int)eUnit.eUnit_Lights:
                    return "LO";

                case (int)eUnit.eUnit_MobileHome:
                    return "MO";

                //WK - eUnit_Week; "Week"
                case (int)eUnit.eUnit_Week:
                    return "WK";

                //LB - eUnit_FluidDram; "fluid dram"
                case (int)eUnit.eUnit_FluidDram:
                    return "LB";

                //RM - eUnit_Ream; "Ream"
                case (int)eUnit.eUnit_Ream:
                    return "RM";

                //UN
                case (int)eUnit.eUnit_Unit:
                    return "UN";

                // 105 - eUnit_UnitInch; "Unit-inch"
                case (int)eUnit.eUnit_UnitInch:
                    return "UI";
                // Any identifier not listed above gives an empty string instead of an exception.
                // This includes ids outside the enumeration and members that have no case here.
                // Callers must check for this empty result themselves.
                default:
                    return "";
            }
        }
    }
}
