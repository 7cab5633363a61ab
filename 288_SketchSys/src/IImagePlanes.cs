/*
 * Internal contract that exposes a read-only integer Height and Width.
 */
namespace Sketch.Sys
{
  interface IImagePlanes
  {
    int Height { get; }
    int Width { get; }
  }
}
