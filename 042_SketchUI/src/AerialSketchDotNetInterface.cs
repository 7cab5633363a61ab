/*
 * Runs the grab-cut step for .NET front ends: the host's OpenCV module segments the original image
 * bytes inside the grab-cut rectangle, and the returned bytes are turned into RGB planes that are
 * stored before completion is signalled.
 */
using System.Collections.Generic;
using Sketch.Busi;
using Sketch.Interface;
using Sketch.Sys;

namespace Sketch.UI
{
   public abstract class AerialSketchDotNetInterface : AerialSketchInterface
   {
      protected AerialSketchDotNetInterface(IHost host, bool useSegmenter)
         : base(host, useSegmenter)
      {
      }

      #region override methods
      protected override void DoGrabCut(byte[] originalBytes)
      {
         var openCv = Hook.GetSketchOCVModule();
         var bytes = openCv.GrabCutFromFile(GrabCutRect.X, GrabCutRect.Y,
            GrabCutRect.Width, GrabCutRect.Height, AnnoRect.ImageRotationAtGrabCut, originalBytes);

         var nz = new List<int>();
         for (var ii = 0; ii < bytes.Length; ii++)
         {
            if (bytes[ii] != 0)
               nz.Add(ii);
         }
         var imageWidth = OrigImage.Width;
         var imageHeight = OrigImage.Height;
         // Planes take OrigImage's width and height, so the returned bytes must match the original
         // image's size.
         var planes = FromBytesToRgbPlanes(bytes, imageWidth, imageHeight);

         GrabCutField = planes;
         // The field is set first, so anything run on completion sees the new result.
         GrabCutComplete();
      }
      #endregion override methods
   }
}
