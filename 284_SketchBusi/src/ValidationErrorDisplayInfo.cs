/*
 * Records one validation failure for a document: an error type, optional geometry as polygons,
 * line segments and points, and an optional message, plus a routine that draws that geometry in
 * red. Each static Add overload builds a record from the pieces it receives, leaves the others
 * null and passes it to the document through AddValidationErrorDisplayInfo. A null document makes
 * every Add overload do nothing. Display2D later draws only the geometry collections that are not
 * null.
 */
using System;

using Sketch.Sys;

namespace Sketch.Busi
{
	public class ValidationErrorDisplayInfo
	{
		/// <summary>
		/// Neither the constructor nor the Add overloads set ID, so it stays 0 until something else
		/// assigns it.
		/// </summary>
		public long ID { get; set; }

		public ValidationErrorType Type { get; set; }

		public Polygons Polys { get; set; }

		public LineSegs Lines { get; set; }

		public PointDs Points { get; set; }

		public string ErrorMsg { get; set; }


		/// <summary>
		/// Any of the geometry arguments and the message may be null; Display2D checks each
		/// collection before drawing it.
		/// </summary>
		public ValidationErrorDisplayInfo(ValidationErrorType type, Polygons invalidPolys, LineSegs invalidLines, PointDs invalidPoints, string errorMessage)
		{
			Construct(type, invalidPolys, invalidLines, invalidPoints, errorMessage);
		}

		/// <summary>
		/// Records an error with only its type. A null document discards the error quietly instead
		/// of throwing.
		/// </summary>
		public static void Add(Document doc, ValidationErrorType type)
		{
			if (doc != null)
			{
				ValidationErrorDisplayInfo info = new ValidationErrorDisplayInfo(type, null, null, null, null);
				doc.AddValidationErrorDisplayInfo(info);
			}
		}


		public static void Add(Document doc, ValidationErrorType type, string errorMessage)
		{
			if (doc != null)
			{
				ValidationErrorDisplayInfo info = new ValidationErrorDisplayInfo(type, null, null, null, errorMessage);
				doc.AddValidationErrorDisplayInfo(info);
			}
		}

		public static void Add(Document doc, ValidationErrorType type, Polygons invalidPolys, string errorMessage)
		{
			if (doc != null)
			{
				ValidationErrorDisplayInfo info = new ValidationErrorDisplayInfo(type, invalidPolys, null, null, errorMessage);
				doc.AddValidationErrorDisplayInfo(info);
			}
		}

		public static void Add(Document doc, ValidationErrorType type, LineSegs invalidLines, string errorMessage)
		{
			if (doc != null)
			{
				ValidationErrorDisplayInfo info = new ValidationErrorDisplayInfo(type, null, invalidLines, null, errorMessage);
				doc.AddValidationErrorDisplayInfo(info);
			}
		}

		public static void Add(Document doc, ValidationErrorType type, PointDs invalidPoints, string errorMessage)
		{
			if (doc != null)
			{
				ValidationErrorDisplayInfo info = new ValidationErrorDisplayInfo(type, null, null, invalidPoints, errorMessage);
				doc.AddValidationErrorDisplayInfo(info);
			}
		}

		public static void Add(Document doc, ValidationErrorType type, Polygons invalidPolys, LineSegs invalidLines, string errorMessage)
		{
			if (doc != null)
			{
				ValidationErrorDisplayInfo info = new ValidationErrorDisplayInfo(type, invalidPolys, invalidLines, null, errorMessage);
				doc.AddValidationErrorDisplayInfo(info);
			}
		}

		/// <summary>
		/// Only this overload can carry polygons, lines and points together. The narrower overloads
		/// pass null for whatever they omit.
		/// </summary>
		public static void Add(Document doc, ValidationErrorType type, Polygons invalidPolys, LineSegs invalidLines, PointDs invalidPoints, string errorMessage)
		{
			if (doc != null)
			{
				ValidationErrorDisplayInfo info = new ValidationErrorDisplayInfo(type, invalidPolys, invalidLines, invalidPoints, errorMessage);
				doc.AddValidationErrorDisplayInfo(info);
			}
		}


		private void Construct(ValidationErrorType type, Polygons invalidPolys, LineSegs invalidLines, PointDs invalidPoints, string errorMessage)
		{
			Type = type;
			Polys = invalidPolys;
			Lines = invalidLines;
			Points = invalidPoints;
			ErrorMsg = errorMessage;
		}


		public void Display2D(DisplayParams dp)
		{
			// Drawing state is set before any shape, so polygons, lines and point boxes all share
			// the same red pen and fill and the same z-order.
			dp.engine.SetZOrder(10);
			dp.engine.SetPenColor(SysCore.STDCOLOR_RED);
			dp.engine.SetLineWidth(2.0);
			dp.engine.SetFillColor(SysCore.STDCOLOR_RED);

			if (Polys != null)
				foreach (Polygon poly in this.Polys)
					dp.engine.Polygon(poly, RenderFillType.RFT_FILL);

			if (Lines != null)
				foreach (LineSeg line in this.Lines)
					dp.engine.Line(line);

			// Each point is drawn as a filled box of fixed size 1016.0 centred on it.
			if (Points != null)
				for (int i = 0; i < Points.Count; i++)
					dp.engine.DrawCenteredBox(Points[i], 1016.0, RenderFillType.RFT_FILL);
		}


		public void Display3D(DisplayParams dp)
		{
		}
	}
}
