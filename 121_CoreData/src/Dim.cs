using System;
using Core.Sys;

namespace Core.Data
{
    [ClassCertified(NoMonetaryCalculations = true)]
    public static class Dim
    {
        #region private Constants

        /// <summary>
        /// Highest subroom suffix accepted by IsLegalVariable.
        /// </summary>
        private const Int32 MAX_SUBROOM_NUM = 999;

        private static VarStruct[] InitDimVars()
        {
            // Array size must match the number of entries filled below; unfilled slots would hold
            // null Var values.
            VarStruct[] vars = new VarStruct[20];

            // WW	Wall Width - Wall area divided by wall height 
            vars[0].Var = "WW";
            vars[0].NameRes = "DIM_NAME_WW";
            // WC	Wall Circumference - Wall area divided by height. 
            vars[1].Var = "WC";
            vars[1].NameRes = "DIM_NAME_WC";
            // W	Wall Area - Extrapolated Wall area
            vars[2].Var = "W";
            vars[2].NameRes = "DIM_NAME_W";
            // SY	Square Yards - Floor area divided by 9 (3 ft x 3 ft). 
            vars[3].Var = "SY";
            vars[3].NameRes = "DIM_NAME_SY";
            // SW	Square Walls - Wall area divided by 100 (10 ft x 10 ft square). 
            vars[4].Var = "SW";
            vars[4].NameRes = "DIM_NAME_SW";
            // PF	Ceiling Perimeter - Ceiling perimeter equals the square root of ceiling area times four. 
            vars[5].Var = "PF";
            vars[5].NameRes = "DIM_NAME_PF";
            // PC	Valley Centerline Length - Valley centerline length.
            vars[6].Var = "PC";
            vars[6].NameRes = "DIM_NAME_PC";
            // LW	Lineal Walls - Wall length only. 
            vars[7].Var = "LW";
            vars[7].NameRes = "DIM_NAME_LW";
            // LL	Wall Length - Floor perimeter or length. Equals the floor area multiplied by 4 then square rooted.
            vars[8].Var = "LL";
            vars[8].NameRes = "DIM_NAME_LL";
            // HH	Wall Height - Wall height only. 
            vars[9].Var = "HH";
            vars[9].NameRes = "DIM_NAME_HH";
            // SH	Stair Height - Stair height only.
            vars[10].Var = "SH";
            vars[10].NameRes = "DIM_NAME_SH";
            // F	Floor Area - Floor area only.
            vars[11].Var = "F";
            vars[11].NameRes = "DIM_NAME_F";
            // C	Ceiling Area - Ceiling area only.
            vars[12].Var = "C";
            vars[12].NameRes = "DIM_NAME_C";
            // P	Pitched Area - For pitched areas, the area as seen from overhead.
            vars[13].Var = "P";
            vars[13].NameRes = "DIM_NAME_P";
            // V	Floor or Ceiling Volume. Volume of room, Floor or Ceiling area times height.
            vars[14].Var = "V";
            vars[14].NameRes = "DIM_NAME_V";
            // SQ	Squares, Floor area divided by 100.
            vars[15].Var = "SQ";
            vars[15].NameRes = "DIM_NAME_SQ";
            // R	Furring Strip Run, Total length of furring strip installation (based upon even number of strips).
            vars[16].Var = "R";
            vars[16].NameRes = "DIM_NAME_R";
            // HIP	Hip Roof Length (Hip and Ridge Total length)
            vars[17].Var = "HIP";
            vars[17].NameRes = "DIM_NAME_HIP";
            // VAL	Valley Length, Valley centerline length.
            vars[18].Var = "VAL";
            vars[18].NameRes = "DIM_NAME_VAL";
            // M2	Square Meters
            vars[19].Var = "M2";
            // M2 has no case in GetDimStringName, so its Name is an empty string.
            vars[19].NameRes = "DIM_NAME_M2";

            return vars;
        }

        #endregion

        #region public Properties

        /// <summary>
        /// Public static field, so callers can replace or modify the table that IsLegalVariable
        /// searches.
        /// </summary>
        public static VarStruct[] Vars = InitDimVars();

        #endregion

        #region public Methods

        #region Static

        public static bool IsLegalVariable([NotNull] String var)
        {
            String baseVar;
            Int32 subroomNum;
            String sketchPart;

            // A sketch prefix before a dot is split off and ignored for the legality check.
            GetVariableBreakdown(var, out sketchPart, out baseVar, out subroomNum);

            // Matching is case-insensitive only on the variable side; the table entries are upper
            // case.
            baseVar = baseVar.ToUpper();

            Int32 len = Vars.Length;
            for (Int32 i = 0; i < len; ++i) {
                if (baseVar == Vars[i].Var)
                {
                    // For Subroom support
                    if (subroomNum > MAX_SUBROOM_NUM) // The max subroom is limited to 999
                    {
                        return false;
                    }
                    return true; // Found a match.
                }
            }

            return false;
        }

        /// <summary>
        /// Gets the variable sub room number.
        /// </summary>
        /// <param name="var">The variable.</param>
        /// <param name="subroomNum">The sub room mum.</param>
        /// <returns>Returns true if subroom </returns>
        public static bool GetVariableSubroomNumber([NotNull] String var, out Int32 subroomNum)
        {
            // Returns false with 0 when the name is letters only; otherwise the trailing text
            // after the letters is converted, e.g. "F12" gives 12.
            subroomNum = 0;

            Int32 i = 0;
            Int32 len = var.Length;

            // Count back for the subrom number                
            for (; i < len && Char.IsLetter(var[i]); ++i)
            {
            }

            // If number > 0 is the subroom number
            if (i != len)
            {
                // Convert.ToInt32 throws if the remainder is not a valid integer, such as "F1A" or
                // a dotted name.
                subroomNum = Convert.ToInt32(var.Substring(i));
                return true;
            }
            // Must be a main room 
            return false;
        }

        /// <summary>
        /// Leading letters only, e.g. "WW3" gives "WW" and "A.F2" gives "A".
        /// </summary>
        public static String GetVariableBase([NotNull] String var)
        {
            String baseVar = "";

            for (Int32 i = 0, j = var.Length; i < j && Char.IsLetter(var[i]); ++i)
            {
                baseVar += var[i];
            }

            return baseVar;
        }

        /// <summary>
        /// Splits "sketch.BASEnn": e.g. "S1.F12" gives sketchPart "S1", baseVar "F", subroomNum 12;
        /// with no dot sketchPart is null.
        /// </summary>
        public static void GetVariableBreakdown([NotNull] String var, out String sketchPart, [NotNull] out String baseVar, out Int32 subroomNum)
        {
            Int32 len = var.Length;
            Int32 index;

            Int32 dotIndex = var.IndexOf('.');

            if (dotIndex < 0)
            {
                sketchPart = null;
                index = 0;
            }
            else
            {
                sketchPart = var.Substring(0, dotIndex);
                index = dotIndex + 1;
            }

            // In the Global build, M2 is read as a whole so its digit is not taken as subroom 2;
            // elsewhere "M2" becomes base "M" and subroom 2.
            if (BuildType.Product == BuildProductEnum.Global && index + 2 <= var.Length && var.Substring(index, 2) == "M2")
            {
                baseVar = "M2";
                index += 2;
            }
            else
            {
                baseVar = "";
                // The base runs up to the first digit, so letters after digits end up in the
                // subroom text.
                while (index < len && !Char.IsDigit(var[index]))
                {
                    baseVar += var[index];
                    ++index;
                }
            }

            if (index == len)
            {
                // -1 means no subroom and is what AssembleVariableFromBreakdown treats as "omit".
                subroomNum = -1;
            }
            else
            {
                String subroomString = var.Substring(index);
                if (!SysConvert.StringToInt(subroomString, out subroomNum))
                {
                    // A suffix that does not parse as an integer is folded back into the base,
                    // e.g. "F1X" gives base "F1X" and subroom -1.
                    baseVar += subroomString;
                    subroomNum = -1;
                }
            }
        }

        /// <summary>
        /// Reverses GetVariableBreakdown: ("S1", "F", 12) gives "S1.F12"; a negative subroom adds
        /// no digits.
        /// </summary>
        public static String AssembleVariableFromBreakdown(String sketchPart, String baseVar, Int32 subroomNum)
        {
            String var = sketchPart == null ? "" : sketchPart + ".";
            var += baseVar;
            if (subroomNum >= 0)
            {
                var += subroomNum.ToString();
            }

            return var;
        }

        #endregion

        #endregion

        #region Element Structure

        public struct VarStruct
        {
            public String Var
            {
                get; internal set;
            }

            [NotNull]
            internal string NameRes
            {
                get; set;
            }

            public string Name
            {
                get
                {
                    return GetDimStringName();
                }
            }

            /// <summary>
            /// Resource key to localized name; unknown keys give an empty string.
            /// </summary>
            private string GetDimStringName()
            {
                switch (NameRes)
                {
                    case "DIM_NAME_C":return Res.RS.DIM_NAME_C;
                    case "DIM_NAME_F":return Res.RS.DIM_NAME_F;
                    case "DIM_NAME_HH":return Res.RS.DIM_NAME_HH;
                    case "DIM_NAME_LL":return Res.RS.DIM_NAME_LL;
                    case "DIM_NAME_LW":return Res.RS.DIM_NAME_LW;
                    case "DIM_NAME_P":return Res.RS.DIM_NAME_P;
                    case "DIM_NAME_PC":return Res.RS.DIM_NAME_PC;
                    case "DIM_NAME_PF":return Res.RS.DIM_NAME_PF;
                    case "DIM_NAME_R":return Res.RS.DIM_NAME_R;
                    case "DIM_NAME_SH":return Res.RS.DIM_NAME_SH;
                    case "DIM_NAME_SQ":return Res.RS.DIM_NAME_SQ;
                    case "DIM_NAME_SW":return Res.RS.DIM_NAME_SW;
                    case "DIM_NAME_SY":return Res.RS.DIM_NAME_SY;
                    case "DIM_NAME_V":return Res.RS.DIM_NAME_V;
                    case "DIM_NAME_W":return Res.RS.DIM_NAME_W;
                    case "DIM_NAME_WC":return Res.RS.DIM_NAME_WC;
                    case "DIM_NAME_WW":return Res.RS.DIM_NAME_WW;
                    default:
                        return String.Empty;
                }
            }
        };
        #endregion
    }
}
