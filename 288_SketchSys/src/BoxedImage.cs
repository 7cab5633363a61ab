using System;

namespace Sketch.Sys
{
    [Serializable]
    public class BoxedImage
    {
        public object Image;
        public BoxedImageTypes ImageType;
        public RenderingHint renderingHint;

        /// <summary>
        /// A null image is replaced with an empty object, so Image is never null after
        /// construction.
        /// </summary>
        public BoxedImage(object image, BoxedImageTypes imageType)
        {
            if (image == null)
            {
                Image = new object();
            }
            else
            {
                Image = image;
            }
            ImageType = imageType;
        }
    }
}
