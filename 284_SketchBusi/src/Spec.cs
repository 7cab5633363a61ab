namespace Sketch.Busi
{
/// <summary>
/// Values are implicit from 0 in declared order; adding members anywhere but the end shifts every
/// later value.
/// </summary>
public enum Spec
{
    UsbrimeRelRoofTransitionVars = 0,
    RoofsExcludeUngroupedValleys,
    ShowRoomAreas,
    AllowHidePerLevelMeasurements,
    UseCorrectFlopTransform1,
    AllowCustomReportGroups,
    HideAerialSketchTab, 
    NewFeature_ImageInspectionElevations,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    Deck,
    // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
    Detail,
}
}
