/*
 * Holds a separator character and two static defaults, portrait paper orientation and an
 * OrientationDataLoad of All; being static, they are shared across the whole process.
 */
namespace Core.Rpt.Data
{
    //**********************************************************************
    public class OrientationData
    {
        public const char SEPARATOR = '|';

        //********************************************************************
        public OrientationData()
        {
        }
        public static PaperOrientation orientationType = PaperOrientation.Portrait;
        public static OrientationDataLoad orientationDataLoad = OrientationDataLoad.All;
    }
}
