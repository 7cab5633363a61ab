namespace Jalterel.Core.Project
{
    using Jalterel.Core.Pricelist;

    /// <summary>
    /// Collection of sketch option entries plus flags that choose which sketch pages print.
    /// </summary>
    public interface ISketchOptSettings : ICollectionDoc<ISketchOptSetting>
    {
        // Gets or sets a value indicating whether Existing Level images should be printed.
        bool PrintExistLevImgs { get; set; }

        // Gets or sets a value indicating whether Proposed Level images should be printed.
        bool PrintProposedLevImgs { get; set; }

        // Gets or sets a value indicating whether WF images should be printed.
        bool PrintWFImgs { get; set; }

        // Gets or sets a value indicating whether to print carpet roll cut.
        bool PrintCarpetRollCut { get; set; }

        // Gets or sets a value indicating whether levels should print with or without dimension images.
        bool PrintWithoutDimensions { get; set; }

        // Gets or sets a value indicating whether to print the floor framing takeoff.
        bool PrintFloorFramingTakeoff { get; set; }

        // Gets or sets a value indicating whether to print the deck framing takeoff.
        bool PrintDeckFramingTakeoff { get; set; }
        // Gets or sets a value indicating whether to print staircase framing takeoff
        bool PrintStaircaseFramingTakeoff { get; set; }

        // Gets or sets a value indicating whether to print the flooring takeoff.
        bool PrintFlooringTakeoff { get; set; }

        // Gets or sets a value indicating whether to print the foundations takeoff.
        bool PrintFtgsFoundationTakeoff { get; set; }

        // Gets or sets a value indicating whether to print the roof framing takeoff.
        bool PrintRoofFramingTakeoff { get; set; }

        // Gets or sets a value indicating whether to print the wall framing takeoff.
        bool PrintWallFramingTakeoff { get; set; }

        // Gets or sets a value indicating whether to print the roof lines and annotations.
        bool PrintRoofAnnotations { get; set; }

        // Gets or sets a value indicating which sketch template to use.
        string TemplateName { get; set; }
    }
}
