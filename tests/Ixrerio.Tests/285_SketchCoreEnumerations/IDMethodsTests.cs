/*
 * Checks that sketch IDs and face IDs parse from text and turn into face names and back. It also
 * checks that unparsable or out-of-range values come out as none, as invalid or as null.
 */
using Sketch.CoreEnumerations;
using Xunit;

namespace Ixrerio.Tests
{
    public class IDMethodsTests
    {
        [Fact]
        public void FaceNameRoundTrips()
        {
            Assert.True("12".TryParse(out SktFaceID face));
            Assert.Equal("F12", face.ToFaceName());
            // The prefixed name "F12" must lead back to the same ID that was parsed from the bare
            // "12".
            Assert.Equal(face, "F12".FaceIDFromFaceName());
            Assert.Equal("FRAMED", SketchResIDAttribute.GetSketchResID(ConstructionType.Framed));
        }

        [Fact]
        public void BadTextGivesNone()
        {
            Assert.False("abc".TryParse(out SktID id));
            Assert.True(id.IsNone());
            Assert.False(((SktID)(-4)).IsValid());
            Assert.Equal(SktFaceID.None, "Fx".FaceIDFromFaceName());
            // A value cast from 7 is expected to carry no resource ID, so the lookup gives null.
            Assert.Null(SketchResIDAttribute.GetSketchResID((ConstructionType)7));
        }
    }
}
