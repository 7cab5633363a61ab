/*
 * Copies sketch option settings onto another instance and replaces the destination's items. It
 * clears the item list, assigns the template name and print flags, then recreates each source item
 * with the destination's CreateItem and fills it through the single-setting CopyTo.
 */
using Jalterel.Core.Project.Extensions.Sketch;

namespace Jalterel.Core.Project.Extensions
{
    public static class SketchOptSettingsExtensions
    {
        public static void CopyTo(this ISketchOptSettings source, ISketchOptSettings dest)
        {
            // Clearing first makes the copy a replacement rather than an append, so repeated
            // copies do not pile up duplicate items.
            dest.Items.Clear();

            dest.TemplateName = source.TemplateName;
            dest.PrintExistLevImgs = source.PrintExistLevImgs;
            dest.PrintProposedLevImgs = source.PrintProposedLevImgs;
            dest.PrintWFImgs = source.PrintWFImgs;
            dest.PrintCarpetRollCut = source.PrintCarpetRollCut;

            dest.PrintWithoutDimensions = source.PrintWithoutDimensions;
            dest.PrintFloorFramingTakeoff = source.PrintFloorFramingTakeoff;
            dest.PrintDeckFramingTakeoff = source.PrintDeckFramingTakeoff;
            dest.PrintStaircaseFramingTakeoff = source.PrintStaircaseFramingTakeoff;
            dest.PrintFlooringTakeoff = source.PrintFlooringTakeoff;
            dest.PrintFtgsFoundationTakeoff = source.PrintFtgsFoundationTakeoff;
            dest.PrintRoofFramingTakeoff = source.PrintRoofFramingTakeoff;
            dest.PrintWallFramingTakeoff = source.PrintWallFramingTakeoff;
            dest.PrintRoofAnnotations = source.PrintRoofAnnotations;

            foreach(var item in source.Items)
            {
                // Items come from the destination's own factory, so the destination never holds
                // the source's item objects.
                var itemDest = dest.CreateItem();
                item.CopyTo(itemDest);
                dest.Items.Add(itemDest);
            }
        }
    }
}
