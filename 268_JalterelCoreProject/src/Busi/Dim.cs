using System;

namespace Jalterel.Core.Project.Busi
{
    /// <summary>
    /// Standard sketch dimension variables and helpers to split a variable into sketch prefix, base
    /// name and subroom number.
    /// </summary>
    public static class Dim
    {
        public struct VarStruct
        {
            private string _nameRes;

            public string Var { get; internal set; }
            internal string NameRes { set { _nameRes = value; } }
        }

        /// <summary>
        /// Only exact matches on Var count as legal, so order doesn't matter for matching, but both
        /// one- and two-letter forms such as "W" and "WW" must be listed.
        /// </summary>
        private static VarStruct[] InitDimVars()
        {
            return new[]
            {
                new VarStruct
                {
                    Var = "WW",
                    NameRes = "DIM_NAME_WW"
                },
                new VarStruct
                {
                    Var = "WC",
                    NameRes = "DIM_NAME_WC"
                },
                new VarStruct
                {
                    Var = "W",
                    NameRes = "DIM_NAME_W"
                },
                new VarStruct
                {
                    Var = "SY",
                    NameRes = "DIM_NAME_SY"
                },
                new VarStruct
                {
                    Var = "SW",
                    NameRes = "DIM_NAME_SW"
                },
                new VarStruct
                {
                    Var = "PF",
                    NameRes = "DIM_NAME_PF"
                },
                new VarStruct
                {
                    Var = "PC",
                    NameRes = "DIM_NAME_PC"
                },
                new VarStruct
                {
                    Var = "LW",
                    NameRes = "DIM_NAME_LW"
                },
                new VarStruct
                {
                    Var = "LL",
                    NameRes = "DIM_NAME_LL"
                },
                new VarStruct
                {
                    Var = "HH",
                    NameRes = "DIM_NAME_HH"
                },
                new VarStruct
                {
                    Var = "SH",
                    NameRes = "DIM_NAME_SH"
                },
                new VarStruct
                {
                    Var = "F",
                    NameRes = "DIM_NAME_F"
                },
                new VarStruct
                {
                    Var = "C",
                    NameRes = "DIM_NAME_C"
                },
                new VarStruct
                {
                    Var = "P",
                    NameRes = "DIM_NAME_P"
                },
                new VarStruct
                {
                    Var = "V",
                    NameRes = "DIM_NAME_V"
                },
                new VarStruct
                {
                    Var = "SQ",
                    NameRes = "DIM_NAME_SQ"
                },
                new VarStruct
                {
                    Var = "R",
                    NameRes = "DIM_NAME_R"
                },
                new VarStruct
                {
                    Var = "HIP",
                    NameRes = "DIM_NAME_HIP"
                },
                new VarStruct
                {
                    Var = "VAL",
                    NameRes = "DIM_NAME_VAL"
                },
                new VarStruct
                {
                    Var = "M2",
                    NameRes = "DIM_NAME_M2"
                }
            };
        }

        /// <summary>
        /// Public mutable static field; replacing it or its elements changes what IsLegalVariable
        /// accepts.
        /// </summary>
        public static VarStruct[] Vars = InitDimVars();

        public static bool IsLegalVariable(string var)
        {
            // D2161 & D2352: Truncate trailing digits if less than 1000 - but NOT sub-room.
            //
            // NOTE: anything goes after the first non-digit (eg, "L1-34SomeRandomStuffXYZ")
            // - at the server, "SomeRandomStuffXYZ" will be truncated to match the 1st six characters of variables
            GetVariableBreakdown(var, out string sketchPart, out string baseVar, out var subroomNum);
            // Base names are matched case-insensitively against the uppercase table.
            string partToMatch = baseVar.ToUpper();

            // look of equality with any standard variable
            var len = Vars.Length;
            for (int i = 0; i < len; i++)
            {
                if (partToMatch == Vars[i].Var)
                {
                    // don't worry about the sketchPart - the prefix 'E1--2.' behaves badly - it's an odd thing and not handling it is probably OK
                    return (subroomNum < 1000) ? true : false;
                }
            }

            return false;
        }

        /// <summary>
        /// Example: "E1.8.23" has no letters after the first period and "SQ6" gives baseVar "SQ",
        /// subroom 6; "E1.SQ6" gives sketchPart "E1", "SQ", 6. Throws if var is null.
        /// </summary>
        public static void GetVariableBreakdown(string var, out string sketchPart, out string baseVar, out int subroomNum)
        {
            var len = var.Length;
            var startingPoint = 0;

            // first we look for the sketch part - the initial component that breaks down to something like E1.8.23
            var periodIndex = var.IndexOf('.');
            // Only the first period separates the sketch part, so "E1.8.SQ6" keeps "8.SQ" as the
            // base variable.
            if (periodIndex < 0)
            {
                sketchPart = null;
            }
            else
            {
                sketchPart = var.Substring(0, periodIndex);
                startingPoint = periodIndex + 1;
            }

            // now we try to identify the base variable (eg, SQ) and subroom number (eg, 6 in the string SQ6)
            baseVar = "";
            // The base name is every character up to the first digit, whatever those characters
            // are.
            for ( ; startingPoint < len && char.IsDigit(var[startingPoint]) == false; startingPoint++)
            {
                baseVar = baseVar + var[startingPoint];
            }

            if (startingPoint == len)
            {
                // -1 means no subroom number; AssembleVariableFromBreakdown omits the number for
                // any negative value.
                subroomNum = -1;
                return;
            }

            string subroomNumString = var.Substring(startingPoint);
            if (int.TryParse(subroomNumString, out subroomNum) == false)
            {
                // if we didn't get a number here, the var was malformed
                // - treat it like a valid variable and cross our fingers
                baseVar += subroomNumString;
                subroomNum = -1;
            }
        }

        /// <summary>
        /// Reverses GetVariableBreakdown: ("E1", "SQ", 6) gives "E1.SQ6", and a null sketch part
        /// with -1 gives just "SQ".
        /// </summary>
        public static string AssembleVariableFromBreakdown(string sketchPart, string baseVar, int subroomNum)
        {
            string result = (sketchPart != null) ? sketchPart + "." : "";

            result += baseVar;

            if (subroomNum >= 0)
            {
                result += subroomNum;
            }

            return result;
        }

    }

}
