/*
 * Sketch print options: a collection of named settings with document indexes, plus a template name
 * and flags for level images, carpet roll cuts, dimensions, takeoffs and roof annotations.
 */
using System;
using Sketch.CoreEnumerations;
using Jalterel.Core.Pricelist;

namespace Jalterel.Core.Project
{
    public interface ISketchOptSetting
    {
        String Name { get; set; }
        int DocIndex { get; set; }
    }

    public interface ISketchOptSettings : ICollectionDoc<ISketchOptSetting>
    {
        string TemplateName { get; set; }

        /// <summary>
        /// Existing and proposed level images are chosen separately.
        /// </summary>
        bool PrintExistLevImgs { get; set; }

        bool PrintProposedLevImgs { get; set; }

        bool PrintWFImgs { get; set; }

        bool PrintCarpetRollCut { get; set; }

        bool PrintWithoutDimensions { get; set; }

        /// <summary>
        /// Seven independent takeoff flags follow, one for each takeoff named.
        /// </summary>
        bool PrintFloorFramingTakeoff { get; set; }

        bool PrintDeckFramingTakeoff { get; set; }

        bool PrintStaircaseFramingTakeoff { get; set; }

        bool PrintFlooringTakeoff { get; set; }

        bool PrintFtgsFoundationTakeoff { get; set; }

        bool PrintRoofFramingTakeoff { get; set; }

        bool PrintWallFramingTakeoff { get; set; }

        bool PrintRoofAnnotations { get; set; }

    }
}
