/*
 * Holds an image's name, raw byte data, width and height as plain settable properties with no
 * checks or change notification.
 */
using System.Collections.Concurrent;
using System.Windows;
using Core.Data;

using Core.Sys;
using PixelFormat = System.Windows.Media.PixelFormat;

namespace Core.MP.Model
{
    public class FullImageModel : IModel
    {
        public string Name { get; set; }

        public byte[] ImageData { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }
    }
}
