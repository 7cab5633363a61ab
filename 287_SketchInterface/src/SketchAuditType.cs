namespace Sketch.Interface
{
    /// <summary>
    /// Kinds of actions recorded for auditing sketch changes, mostly wizards and imports.
    /// </summary>
    public enum SketchAuditType
    {
        ElectricalWizard,
        PlumbingWizard,
        InsulationWizard,
        HVACWizard,
        PlaceMark,
        ThirdPartyRoof,
        PasteFromClipboard,
        SketchTemplate,
        ImportThirdPartyFloorPlan,
        // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
        MoveObjectFromEstimate,
    }
}
