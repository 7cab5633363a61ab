// A stand-in for the Office core interop assembly (office.dll, namespace Microsoft.Office.Core), written
// for this project from the calls in 161_JalterelCoreThirdParty: only the shape types Jalterel.Core.ThirdParty's
// WordBusi names (the Word stand-in's Shape.Type returns this enum). The values are Office's own.
namespace Microsoft.Office.Core
{
    public enum MsoShapeType
    {
        msoGroup = 6,
        msoCanvas = 20,
        msoDiagram = 21
    }
}
