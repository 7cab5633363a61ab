/*
 * Lists the framing center choices with FRMC_NONE at index 0. The order is not by spacing, since
 * the 12, 30, 32 and 48 entries come before 16, 20 and the 24 variants, so any code that indexes
 * into this array depends on these exact positions.
 */
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;

#pragma warning disable SA1615 // Element return value should be documented.
namespace Sketch.Interface
{
    public static class GeneralFramingEnums
    {
        public static FramingCenterID[] gblFRAMING_CENTER = new FramingCenterID[] {
            FramingCenterID.FRMC_NONE,           // FRAMING_SPACING_NO_STUDS
            FramingCenterID.TwelveCVFour,   // FRC_12_OC_CVFOUR,
			FramingCenterID.Thirty,         // FRC_30_OC,
			FramingCenterID.Thirtytwo,
			FramingCenterID.FRMC_FOURTY_EIGHT,
            FramingCenterID.FRMC_SIXTEEN,        // FRC_16_OC
            FramingCenterID.Twenty,         // FRC_20_OC,
            FramingCenterID.FRMC_TWENTIFOUR,     // FRC_24_OC,
            FramingCenterID.TwentyFourCVOne,// FRC_24_OC_CVONE,
            FramingCenterID.TwentyFourCVTwo,// FRC_24_OC_CVTWO,
            FramingCenterID.TwentyFourCVThree // FRC_24_OC_CVTHREE,
        };
    }
}
