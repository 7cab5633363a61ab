/*
 * Gives unique names to the faces of each listed roof, passing the shared face-ID fixup to
 * StdRoof2 or RoofWireFrameGroup objects. IDs that are not found, or that name objects of any
 * other type, are skipped.
 */
using Sketch.CoreEnumerations;
using Sketch.Sys;

namespace Sketch.Busi
{
    public class UniquifyRoofFaceProcessor
    {
        private SktIDs _roofIDs;
        private Fixup<SktFaceID> _faceIDFixup;
        
        public UniquifyRoofFaceProcessor(SktIDs roofIDs, Fixup<SktFaceID> faceIDFixup)
        {
            _roofIDs = roofIDs;
            _faceIDFixup = faceIDFixup;
        }

        public ResultCodes Process(Document doc)
        {
            for (int i = 0; i < _roofIDs.Count; i++)
            {
                Base pObject = doc.GetByID<Base>(_roofIDs[i]);
                if (pObject != null)
                {
                    // IsA decides the cast, so a Roof2 object is treated as a StdRoof2. Both kinds
                    // receive the same true flag and the same fixup.
                    if (pObject.IsA(TypeID.Roof2))
                        ((StdRoof2)pObject).GiveFacesUniqueNames(true, _faceIDFixup);
                    else if (pObject.IsA(TypeID.RoofWireFrameGroup))
                        ((RoofWireFrameGroup)pObject).GiveFacesUniqueNames(true, _faceIDFixup);
                }
            }

            return ResultCodes.RC_OK;
        }
    }
}
