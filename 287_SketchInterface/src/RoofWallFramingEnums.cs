/*
 * Lists three stud spacing choices: FRMC_SIXTEEN, Twenty and TwentyFourCVOne. These sit at indices
 * 0, 1 and 3 of RoofFramingEnums.gblFRC, so positions differ between the two tables.
 */
using Sketch.CoreInterface;
using CoreFramingCenters = Sketch.CoreEnumerations.FramingCenterID;
#pragma warning disable SA1615 // Element return value should be documented.
namespace Sketch.Interface
{
    public static class RoofWallFramingEnums
    {
        public static CoreFramingCenters[] StudCenters = {
			CoreFramingCenters.FRMC_SIXTEEN,         //Stud Centers.Sixteen          
			CoreFramingCenters.Twenty,          //Stud Centers.Twenty       
			CoreFramingCenters.TwentyFourCVOne, //Stud Centers.TwentyFourCVOne  			
        };
    }
}
