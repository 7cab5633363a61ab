// XVWriterAgr: the agricultural valuation writer, which no part holds. Written from its callers (StructureAgr,
// StructureSectionAgr, UseAgr, ResultsAgr), which keep it as their writer and call only XVWriter's own members;
// the writer's body (its pages, navigation and toolbar) is in no part, so it stays abstract.
namespace XV.UI.Agricultural
{
    /// <summary>The agricultural valuation writer the agricultural pages belong to.</summary>
    public abstract class XVWriterAgr : XVWriter
    {
    }
}
