/*
 * String keys for dimension variables used by estimate extensions. The value of each constant
 * equals its own name, so callers can use the key without retyping the literal. Since these are
 * const, each value is copied into the code that uses it, so changing one means rebuilding those
 * callers.
 */
namespace Jalterel.Core.Project.Extensions.EstimateDoc
{
    public static class DimVarConstants
    {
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
        public const string V = "V";
        public const string VAL = "VAL";
    }
}
