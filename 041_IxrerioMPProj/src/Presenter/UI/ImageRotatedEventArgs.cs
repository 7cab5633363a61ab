/*
 * Event data that carries the PhotoObject whose image was rotated.
 */
using System;
using Ixrerio.Busi;

namespace Ixrerio.MP.Proj.Presenter.UI
{
    public class ImageRotatedEventArgs : EventArgs
    {
        public PhotoObject Image { get; private set; }

        public ImageRotatedEventArgs(PhotoObject plo)
        {
            Image = plo;
        }
    }
}
