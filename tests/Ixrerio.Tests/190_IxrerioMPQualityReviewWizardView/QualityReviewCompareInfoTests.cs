/*
 * Tests the room mapping on the compare-info page. A RoomGroup runs its change callback when its
 * selection moves between two options that share a room name. The view model shows an original
 * room's items tree even when no current room has been picked.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using Ixrerio.MP.QualityReviewWizard.ViewModel;
using Xunit;

namespace Ixrerio.Tests
{
    /// <summary>
    /// Room mapping on the quality review's compare-info page (190's RoomGroup and CompareInfoViewModel).
    /// </summary>
    public class QualityReviewCompareInfoTests
    {
        private static RoomGroup NewRoom(int id, string name, ObservableCollection<KeyValuePair<int, string>> options, List<RoomGroup> changed)
        {
            // The callback records each room whose mapping changed, so a test can count the calls.
            return new RoomGroup(id, name, options, "Not mapped", room => changed.Add(room));
        }

        [Fact]
        public void RoomGroup_PickingAnotherRoomOfTheSameName_RunsTheMappingCallback()
        {
            var options = new ObservableCollection<KeyValuePair<int, string>>
            {
                new KeyValuePair<int, string>(5, "Kitchen"),
                new KeyValuePair<int, string>(7, "Kitchen")
            };
            var changed = new List<RoomGroup>();
            RoomGroup room = NewRoom(1, "Kitchen", options, changed);
            room.SelectedMapping = options[0];
            // The callback from the first selection is cleared, so only the switch to the second
            // Kitchen is counted.
            changed.Clear();

            room.SelectedMapping = options[1];

            Assert.Single(changed);
            Assert.Equal(7, room.SelectedMapping.Key);
        }

        [Fact]
        public void CompareInfo_SelectingAnOriginalRoomBeforeAnyCurrentRoom_ShowsItsItems()
        {
            // The constructor needs a whole estimate pair; the room setters use none of it.
            var viewModel = (CompareInfoViewModel)FormatterServices.GetUninitializedObject(typeof(CompareInfoViewModel));
            RoomGroup original = NewRoom(1, "Kitchen", new ObservableCollection<KeyValuePair<int, string>>(), new List<RoomGroup>());

            viewModel.SelectedOriginalRoom = original;

            Assert.Same(original.ItemsGroup, viewModel.OriginalItemsTree);
            Assert.Null(viewModel.CurrentItemsTree);
        }
    }
}
