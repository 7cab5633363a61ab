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
    }
}
