/*
 * Takes a rectangle, rotation angle and image bytes, and returns image bytes.
 */
using System;

namespace Sketch.Interface {
	public interface ISketchOpenCV {
		Byte[] GrabCutFromFile(int rectX, int rectY, int rectWidth, int rectHeight, double rotationAngle, Byte[] imageBytes);
	}
}
