/*
 * Remaps the main-group ID of each subgroup that is not a sector through the supplied ID fixup and
 * stores the result back on the group.
 */
using Sketch.Sys;
using Sketch.CoreEnumerations;

namespace Sketch.Busi
{
    public class SubgroupFixupProcessor
    {
        private Fixup<SktID> _fixup;

        public SubgroupFixupProcessor(Fixup<SktID> fixup)
        {
            _fixup = fixup;
        }

        public ResultCodes Process(Document doc)
        {
            foreach (Group grp in doc.AllRecursive<Group>())
            {
                if (!grp.IsA(TypeID.Sector) && grp.IsSubGroup())
                {
                    SktID id = grp.MainGroupID;
                    // The ID is copied into a local because FixupID takes it by reference, and
                    // SetMainGroupID then applies the remapped value.
                    _fixup.FixupID(ref id);
                    grp.SetMainGroupID(id);
                }
            }
            return ResultCodes.RC_OK;
        }
    }
}
