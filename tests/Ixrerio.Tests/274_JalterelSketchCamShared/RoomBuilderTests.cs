using System.Collections.Generic;
using Jalterel.SketchCam.Shared;
using Sketch.Sys;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// SketchCam's room outline from measured walls (RoomBuilder.MakePPPoly): the last wall and the
    /// first are extended to meet, so a measurement that falls short still closes the room.
    /// </summary>
    public class RoomBuilderTests
    {
        [Fact]
        public void ShortLastWallIsExtendedToCloseTheRoom()
        {
            var walls = new List<PPWall>
            {
                new PPWall { WallVector = new PointD(1, 0), WallLengthFromSAS = 10000 },
                new PPWall { WallVector = new PointD(0, 1), WallLengthFromSAS = 8000 },
                new PPWall { WallVector = new PointD(-1, 0), WallLengthFromSAS = 10000 },
                new PPWall { WallVector = new PointD(0, -1), WallLengthFromSAS = 7500 },  // 500 short
            };

            Polygon room = RoomBuilder.MakePPPoly(walls, true);

            Assert.Equal(4, room.Count);
            Assert.Equal(new PointD(0, 0), room[0]);
            Assert.Equal(80000000, room.Area(), 0);
        }

        [Theory]
        [InlineData("10'6", 10.5)]
        [InlineData("10'6\"", 10.5)]
        [InlineData("10'", 10.0)]
        [InlineData("10 6", 10.5)]
        public void TypedWallLengthKeepsItsInches(string typed, double expectedFeet)
        {
            var builder = new RoomBuilder(false);

            Assert.True(builder.SetEnteredWalMagnitude(typed));
            Assert.Equal(expectedFeet, builder.UserWallMagnitude, 9);
        }
    }
}
