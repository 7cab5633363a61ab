using Sketch.Data.Res;
using Sketch.CoreEnumerations;

namespace Sketch.Interface
{
    public enum DocumentFeatures
    {
        /// <summary>
        /// Only the first member is numbered, so later members take 1, 2 and 3 by position;
        /// inserting a member renumbers those after it.
        /// </summary>
        AddLineItems = 0,
        EditFeaturesFinishes,
        HostSideDimensioning,
        HostSideStrictRoomNaming,
        // Named by 283/284 (Sketch.Busi), which no version of the enum held; added at the end, no number moved.
        CheckMediaAssocations,
        EnableRestrictedDiagramming
    }
}
