/*
 * Checks two list documents from the project data: where an image lands when inserted before an ID
 * that the image list lacks, and how a session list groups runs of sessions by the same user into
 * ownerships.
 */
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Xunit;

namespace Ixrerio.Tests
{
    public class ProjDocListTests
    {
        [Fact]
        public void PhotoInsertedBeforeAnAbsentIDGoesFirst()
        {
            var images = new ProjImagesDoc();
            images.Add(new ProjImageDoc { ID = 1 });
            images.Add(new ProjImageDoc { ID = 2 });

            // ID 99 is not in the list; with the last argument true, the test expects the new
            // image to land at the front, ahead of IDs 1 and 2.
            images.Insert(new ProjImageDoc { ID = 3 }, 99, true);

            ProjImageDoc first;
            Assert.True(images.GetFirst(out first));
            Assert.Equal(3, first.ID);
        }

        [Fact]
        public void UsersAABAGiveThreeOwnershipsTheLastStartingAtTheFourthSession()
        {
            var stats = new SessionStatsDoc();
            foreach (string user in new[] { "A", "A", "B", "A" })
                stats.Add(new SessionDoc { UserID = user, EndTime = new XWDateTime(2024, 1, 2) });

            SessionDoc start, end;
            // The users A,A | B | A form ownerships 0, 1 and 2. Index 2 is the last run, and its
            // start is expected to carry ID 4, so Add numbers sessions from 1 in order.
            Assert.True(stats.GetNthOwner(2, out start, out end));
            Assert.Equal(4, start.ID);
            Assert.Equal("A", end.UserID);
        }
    }
}
