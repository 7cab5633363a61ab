/*
 * Holds one renderable piece: a color and a flat float coordinate list built from tessellation
 * data. Setting TessInfo rebuilds the list according to FillType, so FillType has to be set before
 * TessInfo for the right content.
 */
using System.Collections.Generic;

using Sketch.Sys;

namespace Shared.Util
{
	/// <summary>
	/// A coherent unit that will be rendered.
	/// Usually this means it has ONE color with ONE
	/// polygon or geometry route.
	/// </summary>
	public class RenderUnit
	{
		public RenderFillType FillType {
			get;
			set;
		}

		private TessInfo _tessInfo;

		public TessInfo TessInfo {
			get
			{
				return _tessInfo;
			}
			set 
			{
				_tessInfo = value;
				// Cleared first so each assignment replaces the coordinates rather than appending
				// to them.
				_coords.Clear();

				switch (FillType)
				{
					case RenderFillType.RFT_OUTLINE:
					{
						AddTessInfoPolyPoints(_tessInfo._originalpolys);
						break;
					}
					case RenderFillType.RFT_BOTH:
					{
						// Both: tessellated coordinates come first, then outline points appended
						// to the same list.
						AddTessInfoCoords(_tessInfo.GetCoords());
						AddTessInfoPolyPoints(_tessInfo._originalpolys);
						break;
					}
					case RenderFillType.RFT_FILL:
					// Any fill type not listed is treated as a plain fill.
					default:
					{
						AddTessInfoCoords(_tessInfo.GetCoords());
						break;
					}
				}
			}
		}

		private void AddTessInfoCoords(List<double> coords)
		{
			foreach(var coord in coords)
			{
				// Doubles are narrowed to float, losing precision beyond float range.
				_coords.Add((float)coord);
			}
		}

		private void AddTessInfoPolyPoints(Polygons polys)
		{
			foreach(Polygon poly in polys)
			{
				foreach (var poly2 in poly.GetPoints())
				{
					_coords.Add((float)poly2);
				}
			}
		}

		public System.Drawing.Color Color {
			get;
			set;
		}

		private List<float> _coords = new List<float>();

		public List<float> Coords {
			get
			{
				// Returns the live list, so caller changes show here until TessInfo is set again.
				return _coords;
			}
		}

		public RenderUnit () {}
	}
}
