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
        HostSideStrictRoomNaming
    }
}
