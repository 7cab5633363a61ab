/*
 * Holds the working values of one calculation for an XVDataMH object. The constructor allocates
 * four two-element arrays, shares the rooms document taken from XVDataMH, and starts InputData as
 * a new empty symbol tree. The remaining numeric properties start at zero until set.
 * MhEvalHandlerS reads InputData and element 1 of StructX and StructY when it resolves variables.
 */
using Core.Sys;


namespace XV
{
    public class XVDataMHCalc
    {
        //======================================================================
        public XVDataMHCalc([NotNull] XVDataMH xvData)
        {
            // Each array has exactly two elements, so only indices 0 and 1 are valid; code that
            // reads them, such as MhEvalHandlerS, depends on that length.
            StructY = new double[2];
            StructX = new double[2];
            EPW = new double[2];
            FinishedSF = new double[2];
            // Taken from the XVDataMH object passed in, so this calc works on that object's rooms.
            Rooms = xvData.XVRooms;
            // Starts empty, so IV_ lookups through MhEvalHandlerS find only data that is added
            // after construction.
            InputData = new ABSymbolTree3Doc();
        }
        //======================================================================
        #region Properties ===================================================
        [NotNull]
        public XVRoomsDoc Rooms { get; set; }
        [NotNull]
        public ABSymbolTree3Doc InputData { get; set; }
        //----------------------------------------------------------------------
        public double FinBaseFrac { get; set; }
        public double OneStoryFrac { get; set; }
        //----------------------------------------------------------------------
        public double CalculatedTotalRoomSF { get; set; }
        public double TotalRoomSF { get; set; }
        public double AdditionalSF { get; set; }
        public double TotalSF { get; set; }
        //----------------------------------------------------------------------
        public double GarageAttachedSF { get; set; }
        public double GarageBasementSF { get; set; }
        [NotNull]
        public double[] FinishedSF { get; set; }
        public double FirstFloorSF { get; set; }
        public double BasementSF { get; set; }
        public double TotalFinishedSF { get; set; }
        public double TotalStructureSF { get; set; }
        public double NumACSNPOBLivingSpaceAbove { get; set; }
        //----------------------------------------------------------------------
        public int NumQualityPoints { get; set; }
        public int NumSunRooms { get; set; }
        public int NumDecks { get; set; }
        public int NumLiving { get; set; }
        public int NumBathFull { get; set; }
        public int NumKitchen { get; set; }
        public int NumAttachedCarSpaces { get; set; }
        public int NumAcsNotPartOfBasement { get; set; }
        public int TotalNumConsRooms { get; set; }
        public int TotalLivingSpacesRooms { get; set; }
        [NotNull]
        public double[] EPW { get; set; }
        [NotNull]
        public double[] StructX { get; set; }
        [NotNull]
        public double[] StructY { get; set; }
        public int NumOffsets { get; set; }
        public double TotalC { get; set; }
        public double TotalW { get; set; }
        public double TotalWC { get; set; }
        public double TotalPC { get; set; }
        public double TotalPF { get; set; }
        #endregion
        //======================================================================
    }
}
