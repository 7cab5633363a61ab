/*
 * Translates numeric phase IDs into localized description strings and gives those IDs in a fixed
 * display order. GetNthPhaseCodeOrderedByDescription returns an ID for each index from 0 to 46,
 * and each such ID is one that GetDescFromID knows. A caller can step n upward from zero and pass
 * each returned ID to GetDescFromID to build an ordered list of descriptions. The class holds no
 * state, so the two static methods can be called in any order.
 */
using System.Diagnostics.CodeAnalysis;
using Core.Sys;
using Ixrerio.Data.Res;

namespace Ixrerio.Data.ProjPLShared
{
    /// <summary>
    /// Every member is static and only maps one value to another, so no instance of this class is
    /// needed.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class Phase
    {
        /// <summary>
        /// Given a phase ID returns the description of the phase
        /// </summary>
        /// <param name="phaseID">The ID of the phase for which we want its description</param>
        /// <returns>A string containing the description of the phase</returns>
        public static string GetDescFromID( int phaseID )
        {
            // Only the 47 IDs listed here have a description, and the numbering has gaps, for
            // example 4, 6 and 12 are not listed. Adding a phase means adding a case here and also
            // giving it a slot in the ordering switch below.
            switch ( phaseID )
            {
                case 3: return RS.PHASE_3_DESC;
                case 5: return RS.PHASE_5_DESC;
                case 10: return RS.PHASE_10_DESC;
                case 11: return RS.PHASE_11_DESC;
                case 20: return RS.PHASE_20_DESC;
                case 21: return RS.PHASE_21_DESC;
                case 22: return RS.PHASE_22_DESC;
                case 23: return RS.PHASE_23_DESC;
                case 24: return RS.PHASE_24_DESC;
                case 25: return RS.PHASE_25_DESC;
                case 27: return RS.PHASE_27_DESC;
                case 34: return RS.PHASE_34_DESC;
                case 36: return RS.PHASE_36_DESC;
                case 37: return RS.PHASE_37_DESC;
                case 39: return RS.PHASE_39_DESC;
                case 40: return RS.PHASE_40_DESC;
                case 42: return RS.PHASE_42_DESC;
                case 44: return RS.PHASE_44_DESC;
                case 47: return RS.PHASE_47_DESC;
                case 50: return RS.PHASE_50_DESC;
                case 51: return RS.PHASE_51_DESC;
                case 59: return RS.PHASE_59_DESC;
                case 61: return RS.PHASE_61_DESC;
                case 64: return RS.PHASE_64_DESC;
                case 66: return RS.PHASE_66_DESC;
                case 69: return RS.PHASE_69_DESC;
                case 70: return RS.PHASE_70_DESC;
                case 73: return RS.PHASE_73_DESC;
                case 74: return RS.PHASE_74_DESC;
                case 76: return RS.PHASE_76_DESC;
                case 78: return RS.PHASE_78_DESC;
                case 79: return RS.PHASE_79_DESC;
                case 81: return RS.PHASE_81_DESC;
                case 86: return RS.PHASE_86_DESC;
                case 93: return RS.PHASE_93_DESC;
                case 95: return RS.PHASE_95_DESC;
                case 99: return RS.PHASE_99_DESC;
                case 101: return RS.PHASE_101_DESC;
                case 103: return RS.PHASE_103_DESC;
                case 104: return RS.PHASE_104_DESC;
                case 105: return RS.PHASE_105_DESC;
                case 106: return RS.PHASE_106_DESC;
                case 107: return RS.PHASE_107_DESC;
                case 108: return RS.PHASE_108_DESC;
                case 109: return RS.PHASE_109_DESC;
                case 110: return RS.PHASE_110_DESC;
                case 112: return RS.PHASE_112_DESC;
                // An unknown ID gives an empty string rather than null or an exception, so callers
                // cannot tell an unknown ID from a blank description. For example,
                // GetDescFromID(4) returns "".
                default: return "";
            }
        }

        /// <summary>
        /// Returns the nth phase number in the descriptions ordering
        /// </summary>
        /// <param name="n">the nth phase</param>
        /// <returns>phaseID</returns>
        public static int GetNthPhaseCodeOrderedByDescription( int n )
        {
            // The order is written out by hand and is not worked out from the description text at
            // run time. If the resource strings change, this ordering stays as it is until these
            // cases are edited.
            switch ( n )
            {
                // Example: n = 0 returns 27, and GetDescFromID(27) then returns RS.PHASE_27_DESC,
                // the first entry in this ordering.
                case 0: return 27;
                case 1: return 64;
                case 2: return 66;
                case 3: return 21;
                case 4: return 95;
                case 5: return 103;
                case 6: return 104;
                case 7: return 34;
                case 8: return 10;
                case 9: return 50;
                case 10: return 36;
                case 11: return 37;
                case 12: return 69;
                case 13: return 70;
                case 14: return 23;
                case 15: return 25;
                case 16: return 5;
                case 17: return 11;
                case 18: return 22;
                case 19: return 61;
                case 20: return 106;
                case 21: return 86;
                case 22: return 3;
                case 23: return 108;
                case 24: return 24;
                case 25: return 107;
                case 26: return 39;
                case 27: return 93;
                case 28: return 51;
                case 29: return 40;
                case 30: return 105;
                case 31: return 81;
                case 32: return 73;
                case 33: return 74;
                case 34: return 20;
                case 35: return 110;
                case 36: return 42;
                case 37: return 99;
                case 38: return 79;
                case 39: return 109;
                case 40: return 101;
                case 41: return 59;
                case 42: return 76;
                case 43: return 78;
                case 44: return 44;
                case 45: return 47;
                // Index 46 is the last valid slot, so there are 47 slots and each ID from
                // GetDescFromID appears exactly once across them.
                case 46: return 112;
                
                // Any n outside 0 to 46, including negative values, returns 0. Zero is not a phase
                // ID, so a caller can use it to stop a loop, and GetDescFromID(0) returns "".
                default: return 0;
            }

        }

    }
}
