namespace Core.Interface.ITables
{
    /// <summary>
    /// The licence (key code) IDs that CoreStateBase asks ProfileMethods.IsIDAllowed about. The
    /// numbers are those the other version of CoreStateBase (243_CoreInterfaceITables) passes for
    /// the same availability checks. JOBVIEWEXPORT, ProjectManagement and PSAEXPORT have no ID in
    /// the tree (243 answers those checks without a key code, two of them false): they take IDs no
    /// licence holds, so their checks answer false.
    /// </summary>
    internal enum Keys
    {
        FILTER_TO_FLOORING = 150,
        TIME_N_MATERIAL = 170,
        ExportHeader = 177,
        ExportCoversheet = 178,
        ExportCoverages = 179,
        ExportLineItems = 180,
        ExportLineBreakdown = 181,
        ExportRecapByRoom = 182,
        ExportRecapByCategory = 183,
        ExportReportTotals = 184,
        ITELSUBMIT = 196,
        EagleView = 197,
        ROOF_GEOESTIMATOR_TAB = 198,
        IsDemo = 199,
        ROOF_ALTABEX_LOOKUP = 205,
        AIPhotoConsult = 226,
        AerialImagery = 239,
        ROOF_SKETCH_EXPORT = 244,
        ImportExportAPI = 338,
        AltaBexLookup = 364,
        FemaFloodProjectType = 374,
        XactContentsIsLimitedAccess = 375,
        ROOF_I_CATALOG = 376,
        VALUATION360 = 377,
        JOBVIEWEXPORT = -1,
        ProjectManagement = -2,
        PSAEXPORT = -3,
    }
}
