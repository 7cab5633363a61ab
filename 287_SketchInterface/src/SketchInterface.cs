namespace Sketch.Interface
{
    /// <summary>
    /// Values are implicit after LineItems = 0, so each member's number depends on its position;
    /// reordering or inserting changes the numbers of the later members.
    /// </summary>
    public enum ClientFeature
    {
        LineItems = 0,
        HandlesUndos,
        Metric,
        CarpetEstimator,
        UploadToGallery,
        SFGalleryLogin,
        GalleryLink,
        SymbolsList,
        AllowRoofImportFromFile,
        AllowRoofLineHotKeys,
        SketchDebugOption,
        AerialImageryTools,
        AerialImageryLicenseAgreement,
        GlobalFeature,
        MetalStud,
        WallLining,
        MasonryFinish,
        DisableManualFlooringCuts,
        SeperateStructuresOnReport,
        UsbrimeRelRoofTransitionVars,
        RoofsExcludeUngroupedValleys,
        ShowRoomAreas,
        RoundMeasurementsToFoot,
        Standalone,
        ValbenixItems,
        ValbenixItemsScripts,
        WaterMitigation,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        CF_RENDER_HOME_CONTINENTAL,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        FloorConstructionMethod,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        SW2_RESPECT_LABEL_BOUNDING_BOXES,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        IDCF_DESIGN_CENTER,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        ClientDoesNotSupportFencing,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        CF_HORIZONTAL_RAILS,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        RoofingEngineering,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        API,
        CF_HIDE_ROOF_UI,
        Concrete,
        FRAMING_AND_ESTIMATING,
        ROLL_ZOOM,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        RAILINGS_ON_STAIRS,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        STAIR_FRAMING,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        CF_SHOW_PER_LEVEL_MEASUREMENTS,
        CpPrintSingleLevel,
        // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
        Openings,
        ClientCode,
        FloorPlanValidation,
        RFG_USE_MICROPIXELS_TRUE,
        // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
        BASIC_SKETCH,
        POST_NO_SYNCHRONIZE,
        ROOM_INTERIOR_SELF_INTERSECT_VALIDATION,
        // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
        CLIENT_FEATURE_KEYIN_MEASUREMENT_CAPABLE,
        EG,
        AutoFixRoomShapes,
        // Named by 042 (Sketch.UI), which no version of the enum held; added at the end, no number moved.
        INCH,
        SPEED_UP_DLG,
        CCInsuranceB,
        CompPriceInSketch,
        PlotWindowUseExpandedScales,
    }

    /// <summary>
    /// Numbered by position from 0, so new flags belong at the end to keep existing values.
    /// </summary>
    public enum CoolNewFeature
    {
        CustomGroupingMode = 0,
        RefShapes,
        MaterialShapeTrim,
        VerticalSectorEditing,
        ElevationView3D,
        Filament,
        PointClouds,
        ObjFiles,
        // Named by 289 (Sketch.UI.Logic), which no version of the enum held; added at the end, no number moved.
        // CoolNewFeatures.IsOn has no branch for it, so it reads as off.
        NewSelectionMode,
        // Named by 275 (EldeRex), which no version of the enum held; added at the end, no number moved.
        // CoolNewFeatures.IsOn has no branch for them, so they read as off.
        ElevationViewStack,
        ShapeLossReferenceGeometry,
        cf_AVPolylines_O_SK
    }

}
