namespace Sketch.Interface
{
    /// <summary>
    /// String codes for measurement variables used in estimate formulas. Formulas match these codes
    /// as text, so changing a value affects every formula that uses it.
    /// </summary>
    public static class DimVars
    {
        #region constants

        // base units:
        public const string C = "C";                    // Corners

        public const string CF = "CF";                  // Cubic Feet

        public const string CY = "CY";                  // Cubic Yards

        public const string EA = "EA";                  // Each

        public const string EW = "EW";                  // Exterior Walls

        public const string EPW = "EPW";                // Exterior Walls with Piers    

        public const string F = "F";                    // Floors

        public const string FLF = "FLF";                // Fascia Linear Feet

        /// <summary>
        /// The code text contains a plus sign, so it is not the same as the constant name.
        /// </summary>
        public const string FWC = "F+WC";               // Floors+Wall Covering

        public const string HH = "HH";                  // Half-Hips

        public const string IW = "IW";                  // Interior Walls

        public const string L = "L";                    // Lengths

        public const string LF = "LF";                  // Linear Feet

        public const string LL = "LL";                  // Lower Levels

        public const string LM = "LM";                  // Linear Meters

        public const string PC = "PC";                  // Ceilings

        public const string PCL = "PCL";                // Ceilings partially covered by lower level

        public const string PF = "PF";                  // Floors

        public const string SF = "SF";                  // Square Feet

        public const string SH = "SH";                  // Stair Hole Count

        public const string M2 = "M2";                  // Square Meters

        public const string SQ = "SQ";                  // Squares

        public const string SY = "SY";                  // Square Yards

        public const string TRMB = "TRMB";

        public const string TRMC = "TRMC";

        public const string TRMS = "TRMS";

        public const string TRMT = "TRMT";

        public const string TSF = "TSF";

        public const string V = "V";                    // Vertexes

        public const string W = "W";                    // Width

        public const string WW = "WW";                  // Walls

        public const string WC = "WC";                  // Wall Covering - replaces "W"

        public const string WLF = "WLF";                // Walls Linear Feet

        public const string WLM = "WLM";                // Walls Linear Meters

        // segment calculations:

        public const string FLR_RMV = "FLR_RMV";        // remove flooring

        public const string FLR_RPL = "FLR_RPL";        // replace flooring

        // capless variables:

        public const string TSM = "TSM";

        public const string FLM = "FLM";

        public const string WOSF = "WOSF";

        public const string WOSFD = "WOSFD";

        public const string WOLF = "WOLF";

        public const string WOP = "WOP";

        public const string EWOSF = "EWOSF";

        public const string EWOSFD = "EWOSFD";

        public const string EWOLF = "EWOLF";

        public const string EWOP = "EWOP";

        /// <summary>
        /// Contains FLR_RPL as a substring, so EnumMethods.IsFlooring treats it as flooring.
        /// </summary>
        public const string FLR_RPL_AS = "FLR_RPL_AS";  // Remove and Replace on Side A

        /// <summary>
        /// Contains FLR_RMV as a substring, so EnumMethods.IsFlooring treats it as flooring.
        /// </summary>
        public const string FLR_RMV_AS = "FLR_RMV_AS";  // Remove on Side A

        public const string FLR_RPL_BS = "FLR_RPL_BS";  // Remove and Replace on Side B

        public const string FLR_RMV_BS = "FLR_RMV_BS";  // Remove on Side B

        // gable, flat wall formulas that account for sides:

        public const string FWCAS = "FWCAS";             // Floors+Walls Covering on Side A

        public const string WCAS = "WCAS";              // Walls Covering on Side A

        public const string WAS = "WAS";                // Wall Area on Side A

        public const string FWCBS = "FWCBS";             // Floors+Walls Covering on Side B

        public const string WCBS = "WCBS";              // Walls Covering on Side B

        public const string WBS = "WBS";                // Wall Area on Side B

        public const string FBS = "FBS";                // Floor Area on Side B

        public const string FAS = "FAS";                // Floor Area on Side A

        // wall only variables:
        public const string CAS = "CAS";                // Corner on Side A

        public const string CBS = "CBS";                // Corner on Side B

        /// <summary>
        /// The string value is "PBS", not "PFBS"; formulas must use the value.
        /// </summary>
        public const string PFBS = "PBS";               // Perimeter Floor on Side B

        /// <summary>
        /// The string value is "PAS", not "PFAS".
        /// </summary>
        public const string PFAS = "PAS";               // Perimeter Floor on Side A

        public const string PCBS = "PCBS";              // Perimeter Ceiling on Side B

        public const string PCAS = "PCAS";              // Perimeter Ceiling on Side A

        public const string VAS = "VAS";                // Vertexes on Side A

        public const string VBS = "VBS";                // Vertexes on Side B

        // capless variables:

        public const string SFAS = "SFAS";              //Square Feet A Side

        public const string SFBS = "SFBS";              //Square Feet B Side

        public const string M2AS = "M2AS";              //Square Meters on A

        public const string M2BS = "M2BS";              //Square Meters on B

        public const string SYAS = "SYAS";              //Square Yards on A

        public const string SYBS = "SYBS";              //Square Yards on B

        // RoofCAD dimension variables:

        public const string RC = "RC";                  // Roof Cuts (Valleys, Hips, Ridges, Step Cuts, Rakes, Shed Walls and Headwalls)

        public const string TC = "TC";                  // Total Cuts (RC plus Eaves)

        public const string HIP = "HIP";                // Hips

        public const string IWS = "IWS";                // Installer Waste System

        public const string VAL = "VAL";                // Valleys

        public const string P = "P";                    // Perimeter (of the structure - same as sketch ORF, roof only)

        public const string EAVE = "EAVE";              // Eaves (Lowest horizontal edges of the roof - only edges with overhangs)

        public const string RAKE = "RAKE";              // RAKE

        public const string R = "R";                    // Rakes (Roof edges which are not directly below a structure - does not account for shed wall conversions)

        public const string RSF = "RSF";                // Roof Style Factor (sq.feet/base surface area of calculated roof)

        public const string RSM = "RSM";                // Roof Style Factor (square meters)

        public const string RSQ = "RSQ";                // Roof Style Factor (squares)

        public const string FLASH = "FLASH";            // Flashing

        public const string STEPFLASH = "STEPFLASH";    // Step Flashing

        public const string TRID = "TRID";              // Triangular Roof Centroid Distance Factor sum

        public const string TVAL = "TVAL";              // Topside Valley Linear Feet

        public const string ULAY = "ULAY";              // Underlay (roof)

        // liv/nliv:

        public const string LIV = "LIV";                // Living Space Area

        public const string NLIV = "NLIV";              // Non-Living Space Area

        #endregion constants

        //NOTE: Technically PC (Perimiter ceiling) should also get included here, but our systems that convert units in and out of the calculator app do not recognize PC

        public static string GetMetricUnit(string unit)
        {
            string retUnit = unit;

            switch (unit)
            {
                case CF:
                case CY:
                    retUnit = "M3";
                    break;

                case LF:
                    retUnit = LM;
                    break;

                case SF:
                case SY:
                    retUnit = M2;
                    break;
            }

            return retUnit;
        }
    }
}
