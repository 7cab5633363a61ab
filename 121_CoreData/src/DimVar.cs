using Core.Sys;

namespace Core.Data
{
    /** NOTE/WARNING - THESE CONSTANTS MATCH THOSE IN PLI/SOURCE/BASE/Dim_Vars.cs
     * 
     *     This class provides constants for some frequently used DIM vars.  This makes
     *  it easier to keep track of where they are used, and, coupled with some grep
     *  commands, helps find legacy references that should be marked as obsolete.
     *  
     */

    [ClassCertified(NoMonetaryCalculations = true)]
    public static class DimVar
    {
        /// <summary>
        /// These names are used as DIM var keys, so the text of each value must match them exactly.
        /// </summary>
        public const string C = "C";
        public const string F = "F";
        public const string GLA = "GLA";
        public const string HIP = "HIP";
        public const string HH = "HH";
        public const string LL = "LL";
        public const string LW = "LW";
        public const string M2 = "M2";
        public const string P = "P";
        public const string PC = "PC";
        public const string PF = "PF";
        public const string R = "R";
        public const string SF = "SF";
        public const string SH = "SH";
        public const string SQ = "SQ";
        public const string SW = "SW";
        public const string SY = "SY";
        public const string W = "W";
        public const string WW = "WW";
        public const string WC = "WC";
        /// <summary>
        /// Each constant's value is its own name spelled the same way, so renaming a constant
        /// changes the key it looks up.
        /// </summary>
        public const string V = "V";
        public const string VAL = "VAL";
    };
}
