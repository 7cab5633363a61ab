/*
 * Maps a direction vector through the view, projection and model matrices that Render3dTo2d
 * applies to points.
 */
using System;

namespace Sketch.Sys
{
	[Serializable]
	public class Render3dTo2dOrtho : Render3dTo2d
	{

		public PointD ProjectVector(PointD vec) {
			Mat4 xform = GetViewMatrix() * _projection * _model;
			return xform.TransformVector(vec);
		}
	}
}
