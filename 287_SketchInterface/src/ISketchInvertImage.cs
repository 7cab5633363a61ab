/*
 * Takes image bytes and returns the inverted image as bytes.
 */
using System;

namespace Sketch.Interface {
	public interface ISketchInvertImage {
		Byte[] InvertImage(Byte[] imageBytes);
	}
}
