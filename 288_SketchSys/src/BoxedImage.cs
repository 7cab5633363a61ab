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
        /// The WPF BitmapSource of the image, made once by the WPF renderer and kept here (typed
        /// object so that the class loads where WPF is absent, as under Mono).
        /// </summary>
        [NonSerialized]
        public object ImageBitmapSource;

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
