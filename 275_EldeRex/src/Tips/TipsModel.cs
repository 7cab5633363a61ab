/*
 * Holds the catalogue of tips, grouped by the tip version that introduced them and built once in
 * the constructor. GetAllTips returns every tip, and GetTipsFromLastViewed returns only groups
 * whose version is above the given one. TipsActivity uses that to show only tips added since the
 * user last viewed them. Each of the four groups holds one tip, keyed by a private enum value.
 */
namespace EldeRex.Tips
{
    using System.Collections.Generic;
    using Jalterel.Core.Project;
    using Shared.Res;
    using System.Linq;

    public class TipsModel
    {
        /// <summary>
        /// TipsActivity stores this as the last viewed version, so a group keyed above it would
        /// keep reappearing, and one keyed at or below it would never show to users who already
        /// stored this value.
        /// </summary>
        public const int HighestTipVersion = 4;
        private Dictionary<int, List<TipsData>> _tipsByVersion = new Dictionary<int, List<TipsData>>();

        /// <summary>
        /// The numeric values are the dictionary keys, and Dictionary.Add throws on a repeated key,
        /// so each value has to be distinct.
        /// </summary>
        private enum Tips
        {
            ProjectPreview = 1,
            PreciseAngle = 2,
            GroupedItems = 3,
            StairRotate = 4
        }

        public TipsModel()
        {
            CreateDictionaryOfTips();
        }

        /// <summary>
        /// Gets all the tips with a HighestTipVersionViewed value greater than the one specified.
        /// </summary>
        public List<TipsData> GetTipsFromLastViewed(int highestTipsVersionViewed)
        {
            // Example: with 2 passed, groups 3 and 4 are returned; with 4 or higher the list is
            // empty, and with 0 every tip is returned.
            return _tipsByVersion
                .Where(pair => pair.Key > highestTipsVersionViewed)
                .SelectMany(pair => pair.Value)
                .ToList();
        }

        public List<TipsData> GetAllTips()
        {
            return _tipsByVersion
                .SelectMany(pair => pair.Value)
                .ToList();
        }

        /// <summary>
        /// Groups are added in ascending version order, each through its own method.
        /// </summary>
        void CreateDictionaryOfTips()
        {
            AddProjectPreviewTipGroup();
            AddPreciseAngleTipGroup();
            AddGroupedItemsTipGroup();
            AddStairRotationTipGroup();
        }

        void AddProjectPreviewTipGroup()
        {
            var projectPreviewTips = new List<TipsData>
            {
                new TipsData()
                {
                    Title = RS.LBL_PROJECT_PREVIEW,
                    Description = RS.LONG_PRESS_EXPLANATION,
                    MediaResource = Resource.Drawable.TapHold
                }
            };
            _tipsByVersion.Add((int)Tips.ProjectPreview, projectPreviewTips);
        }

        void AddPreciseAngleTipGroup()
        {
            var preciseAngleTips = new List<TipsData>
            {
                new TipsData()
                {
                    Title = RS.LBL_PRECISE_ANGLE,
                    Description = RS.LONG_PRESS_ANGLE,
                    MediaResource = Resource.Drawable.TapHoldAngle
                }
            };
            _tipsByVersion.Add((int)Tips.PreciseAngle, preciseAngleTips);
        }

        void AddGroupedItemsTipGroup()
        {
            var groupedItemsTips = new List<TipsData>
            {
                new TipsData()
                {
                    Title = RS.LBL_GROUPED_ITEMS,
                    Description = RS.GROUPED_ITEMS,
                    MediaResource = Resource.Drawable.Tips_GroupedItems
                }
            };
            _tipsByVersion.Add((int)Tips.GroupedItems, groupedItemsTips);
        }

        void AddStairRotationTipGroup()
        {
            var stairRotationTips = new List<TipsData>
            {
                new TipsData()
                {
                    Title = RS.STAIRCASES_IN_SKETCH,
                    Description = RS.STAIRCASES_IN_SKETCH_DESCRIPTION,
                    MediaResource = Resource.Drawable.RotatbrimeRelForStairTips
                }
            };

            // Keyed as 4, matching HighestTipVersion.
            _tipsByVersion.Add((int)Tips.StairRotate, stairRotationTips);
        }
    }
}
