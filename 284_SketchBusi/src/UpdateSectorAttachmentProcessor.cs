/*
 * Updates the attached flags of each listed sector found under the given object, using the focus
 * point. If the sector's group is a Roof2, that group is marked dirty; if it is a level,
 * attachment is cleared on the sector's walls.
 */
using Sketch.Sys;

namespace Sketch.Busi
{
    public class UpdateSectorAttachmentProcessor
    {
        private SktIDs _sectorIDs;
        private PointD _focusPt;

        public UpdateSectorAttachmentProcessor(SktIDs sectorIDs, PointD focusPt)
        {
            _sectorIDs = sectorIDs;
            _focusPt = focusPt;
        }

        public ResultCodes Process(Base pObject)
        {
            for (int i = 0; i < _sectorIDs.Count; i++)
            {
                Sector s = pObject.GetByID<Sector>(_sectorIDs[i]);
                if (s != null)
                {
                    s.UpdateAttachedFlags(_focusPt);
                    // Only Roof2 and Level groups get this follow-up work, while sectors in any
                    // other group only have their flags updated.
                    if (s.GetGroup().IsA(TypeID.Roof2))
                        s.GetGroup().Dirty = true;
                    else if (s.GetGroup().IsA(TypeID.Level))
                    {
                        foreach (Wall w in s.GetWalls())
                        {
                            // Both wall ends, 0 and 1, are cleared along with the wall's overall
                            // attached flag.
                            w.SetAttached(false);
                            w.SetEndAttached(0, false);
                            w.SetEndAttached(1, false);
                        }
                    }
                }
            }

            return ResultCodes.RC_OK;
        }
    }
}
