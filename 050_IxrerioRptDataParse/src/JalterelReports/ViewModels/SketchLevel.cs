/*
 * Builds one sketch level's view model. It renders the level image and one thumbnail per room
 * through the supplied delegates, writes each image through the resource factory, and keeps the
 * resulting addresses plus a label. A render that fails gets the shared failed-image address
 * instead of throwing.
 */
namespace Ixrerio.Rpt.DataParse.JalterelReports.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using global::Sketch.CoreInterface;
    using Ixrerio.Rpt.DataParse.JalterelReports.ViewModels.WebResources;

    public class SketchLevel
    {
        public SketchGroupingThumbnail[] SketchGroupingThumbnails { get; }

        public bool HasSketchGroupings => SketchGroupingThumbnails.Any();

        public string ImageSrc { get; }

        public string LevelLabel { get; }

        public SketchLevel(
            Func<IRoom, Core.Sys.Result<byte[]>> makeThumbnail,
            Func<ILevel, Core.Sys.Result<byte[]>> makeLevelImage,
            Func<ILevel, string> makeLabel,
            IWebResourceFactory resourceFactory,
            ILevel level)
        {
            // Overload resolution picks the ILevel version here, which returns the address as a
            // string; the room version returns a Uri.
            this.ImageSrc = this.MakeImageResource(makeLevelImage, resourceFactory, level);
            this.LevelLabel = makeLabel(level);
            // MakeGroupingThumbnails is lazy, and ToArray runs it now. Every room image is
            // therefore rendered and written during construction, and HasSketchGroupings is false
            // only when the level has no rooms.
            this.SketchGroupingThumbnails = this.MakeGroupingThumbnails(makeThumbnail, resourceFactory, level).ToArray();
        }

        /// <summary>
        /// Walks rooms with the level's cursor API: GetFirstRoom gives null on an empty level,
        /// which yields nothing, and GetNextRoom moves the passed room wrapper on until it returns false.
        /// </summary>
        private IEnumerable<SketchGroupingThumbnail> MakeGroupingThumbnails(
            Func<IRoom, Core.Sys.Result<byte[]>> makeThumbnail,
            IWebResourceFactory resourceFactory,
            ILevel level)
        {
            IRoom room = level.GetFirstRoom();
            if (room != null)
            {
                // The first room is handled before the loop because GetNextRoom is only used to
                // step forward from a room already processed.
                var src = this.MakeImageResource(makeThumbnail, resourceFactory, room);
                yield return new SketchGroupingThumbnail { ThumbnailImageSrc = src };

                while (level.GetNextRoom(room))
                {
                    // room now refers to the next room, so this renders that room and not the
                    // previous one.
                    src = this.MakeImageResource(makeThumbnail, resourceFactory, room);
                    yield return new SketchGroupingThumbnail { ThumbnailImageSrc = src };
                }
            }
        }

        private Uri MakeImageResource(
            Func<IRoom, Core.Sys.Result<byte[]>> makeThumbnail,
            IWebResourceFactory resourceFactory,
            IRoom room)
        {
            var imageResult = makeThumbnail(room);
            if (imageResult.IsFailure)
            {
                // A failed render never calls the factory, so no file is written for this room.
                return ImageResource.FailedImageResource.Src;
            }

            var image = imageResult.Value;
            // The requested file name is the room's Name plus .jpg, so rooms with equal names ask
            // the factory for the same name.
            string name = this.NameThumbnail(room);
            return resourceFactory.MakeImageResource(name, image).Src;
        }

        private string MakeImageResource(
            Func<ILevel, Core.Sys.Result<byte[]>> makeLevelImage,
            IWebResourceFactory resourceFactory,
            ILevel level)
        {
            var imageResult = makeLevelImage(level);
            if (imageResult.IsFailure)
            {
                return ImageResource.FailedImageResource.Src.ToString();
            }

            var image = imageResult.Value;
            string name = this.NameImage(level);
            return resourceFactory.MakeImageResource(name, image).Src.ToString();
        }

        private string NameThumbnail(INamed room)
        {
            return room.Name + ".jpg";
        }

        private string NameImage(INamed level)
        {
            return level.Name + ".jpg";
        }
    }
}
