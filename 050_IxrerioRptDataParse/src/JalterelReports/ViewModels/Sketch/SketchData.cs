/*
 * Builds sketch view data for a report: the levels of room structures across every document in a
 * sketch, plus grouping thumbnails. For each document index, a TransformsSketchLevels is made with
 * closures that render a level image, a room thumbnail and a level label for that document. Each
 * level of each room structure is then turned into a SketchLevel, and only those with sketch
 * groupings are kept. Levels from all documents are concatenated and wrapped in
 * LevelsWithSketchGroupings, which supplies both arrays. A null sketch leaves both arrays empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Core.Sys.Functional;
using Shared.Logging;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using StructureType = Sketch.CoreEnumerations.StructureType;
using Ixrerio.Rpt.DataParse.JalterelReports.ViewModels.WebResources;

namespace Ixrerio.Rpt.DataParse.JalterelReports.ViewModels.Sketch
{
    public class SketchData
    {
        public SketchGroupingThumbnail[] SketchGroupingThumbnails { get;  } = new SketchGroupingThumbnail[0];

        public SketchLevel[] LevelsWithSketchGroupings { get; } = new SketchLevel[0];

        /// <summary>
        /// Passed as the display flags to both the level image and the thumbnail image requests.
        /// </summary>
        private readonly uint _displayFlags = 1;

        public SketchData(IWebResourceFactory resourceFactory, IDocument sketch)
        {
            // Returning early keeps the empty-array initializers, so consumers see no levels
            // rather than null.
            if (sketch == null)
            {
                return;
            }
            var levels = GetLevelsWithSketchGroupings(resourceFactory, sketch);
            LevelsWithSketchGroupings = levels.AsArray;
            SketchGroupingThumbnails = levels.GroupingThumbnails;
        }

        private LevelsWithSketchGroupings GetLevelsWithSketchGroupings(IWebResourceFactory resourceFactory, IDocument sketch)
        {
            var sketchLevels = Enumerable.Empty<SketchLevel>();
            for (var docIndex = 0; docIndex < sketch.DocCount; docIndex++)
            {
                var sketchStructures = sketch.GetStructures(docIndex);
                var transformer = MakeTransformer(resourceFactory, sketch, docIndex);

                // Concat stays lazy, but the transformer and structures are per-iteration locals,
                // so each document's levels use that document's closures when finally enumerated.
                sketchLevels = sketchLevels.Concat(GetLevelsWithSketchGroupings(transformer, sketchStructures));
            }

            // Forces the deferred query once, so the transforms run a single time instead of on
            // each enumeration.
            var sketchLevelsArray = sketchLevels.ToArray();

            return new LevelsWithSketchGroupings(sketchLevelsArray);
        }

        private TransformsSketchLevels MakeTransformer(IWebResourceFactory resourceFactory, IDocument sketch, int sketchDocIndex)
        {
            return new TransformsSketchLevels(
                MakeThumbnail(sketch),
                MakeLevelImage(sketch, sketchDocIndex),
                MakeLevelLabel(sketch.GetName(sketchDocIndex)),
                resourceFactory);
        }

        private Func<ILevel, string> MakeLevelLabel(string sketchName)
        {
            // For a sketch named House and a level named First Floor, the label is "House - First
            // Floor".
            return level => $"{sketchName} - {level.Name}";
        }

        private IEnumerable<SketchLevel> GetLevelsWithSketchGroupings(TransformsSketchLevels transformer, List<IStructure> sketchStructures)
        {
            // Only Room structures contribute levels; other structure types are skipped.
            return sketchStructures
                .Where(structure => structure.StructureType == StructureType.Room)
                .SelectMany(structure => GetLevelsWithSketchGroupings(transformer, structure));
        }

        private IEnumerable<SketchLevel> GetLevelsWithSketchGroupings(TransformsSketchLevels transformer, IStructure sketchStructure)
        {
            // Levels are transformed first, and those without sketch groupings are then dropped.
            return sketchStructure.GetLevels()
                .Select(level => transformer.Transform(level))
                .Where(level => level.HasSketchGroupings);
        }

        private Func<ILevel, Result<byte[]>> MakeLevelImage(IDocument sketch, int sketchDocIndex)
        {
            // Renders the level at 800 by 1100 for the document index captured here, and turns a
            // null byte array into a failed result.
            return level =>
                sketch.GetLevelPrintImage(sketchDocIndex, new SketchRect {Width = 800, Height = 1100 }, level.ID, _displayFlags, true)
                    .Map(imageBytes => imageBytes != null ? imageBytes.ToResult() : Result<byte[]>.Fail());
        }

        private Func<IRoom, Result<byte[]>> MakeThumbnail(IDocument sketch)
        {
            // Thumbnails are 200 by 200 and are chosen by the room's GroupID; a null byte array
            // likewise becomes a failure.
            return room =>
                sketch.GetSketchGroupingImage(new SketchRect { Width = 200, Height = 200 }, room.GroupID, 0, _displayFlags)
                    .Map(imageBytes => imageBytes != null ? imageBytes.ToResult() : Result<byte[]>.Fail());
        }
    }

    /// <summary>
    /// Carries one document's closures and the resource factory, so every level from that document
    /// becomes a SketchLevel built with the same four collaborators.
    /// </summary>
    public class TransformsSketchLevels
    {
        internal SketchLevel Transform(ILevel level)
        {
            // Builds a new SketchLevel on each call; nothing is cached between levels.
            return new SketchLevel(MakeRoomThumbnail, MakeLevelImage, MakeLevelLabel, ResourceFactory, level);
        }

        public TransformsSketchLevels(
            Func<IRoom, Result<byte[]>> makeThumbnail,
            Func<ILevel, Result<byte[]>> makeLevelImage,
            Func<ILevel, string> makeLevelLabel,
            IWebResourceFactory resourceFactory)
        {
            MakeRoomThumbnail = makeThumbnail;
            MakeLevelImage = makeLevelImage;
            MakeLevelLabel = makeLevelLabel;
            ResourceFactory = resourceFactory;
        }

        private IWebResourceFactory ResourceFactory { get; }
        private Func<IRoom, Result<byte[]>> MakeRoomThumbnail { get; }
        private Func<ILevel, Result<byte[]>> MakeLevelImage { get; }
        private Func<ILevel, string> MakeLevelLabel { get; }
    }
}
