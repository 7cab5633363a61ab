/*
 * Holds print settings, with the constructor setting the defaults: 10 for both font sizes, 1.25
 * for label room area spacing, and portrait paper.
 */
namespace Sketch.Interface
{
    public class PrintOptionsData
    {
        /// <summary>
        /// Portrait is value 0, which is also the enum's default.
        /// </summary>
        public enum PaperOrientationMode
        {
            Portrait,
            Landscape,
        }
        public int BaseFontPts { get; set; }
        public int MsrFontPts { get; set; }
        public double LabelRoomAreaSpacing { get; set; }
        public PaperOrientationMode PaperOrientation { get; set; }

        public PrintOptionsData()
        {
            BaseFontPts = 10;
            MsrFontPts = 10;
            LabelRoomAreaSpacing = 1.25;
            PaperOrientation = PaperOrientationMode.Portrait;
        }
    }
}
