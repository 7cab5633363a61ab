/*
 * Rewrites a roof XML document so that a polygon whose first two lines both start at the same
 * point has its first line replaced by a reversed copy, then serializes the document to bytes. For
 * each ROOF under a STRUCTURES child of the head element, GetLines indexes the roof's LINE
 * elements by id and finds the highest numeric id suffix. ProcessPolygon then checks each face
 * polygon against that lookup and uses the shared running maximum to number any new line. Each new
 * line is appended to the same LINES element. Any exception is caught and returned as text instead
 * of bytes.
 */
using System;
using System.Collections.Generic;
using Core.Sys;
using Core.Sys.ScaledXML;

namespace Ixrerio.Busi.EstimateData
{
	internal static class FixRoofMeasurements
	{
		private static readonly XMLTag TAG_STRUCTURES = XMLTagStrings.GetTag("STRUCTURES");
		private static readonly XMLTag TAG_ROOF = XMLTagStrings.GetTag("ROOF");
		private static readonly XMLTag ATTR_ID = XMLTagStrings.GetTag("id");
		private static readonly XMLTag TAG_FACES = XMLTagStrings.GetTag("FACES");
		private static readonly XMLTag TAG_FACE = XMLTagStrings.GetTag("FACE");
		private static readonly XMLTag TAG_LINES = XMLTagStrings.GetTag("LINES");
		private static readonly XMLTag TAG_LINE = XMLTagStrings.GetTag("LINE");
		private static readonly XMLTag TAG_POLYGON = XMLTagStrings.GetTag("POLYGON");
		private static readonly XMLTag ATTR_PATH = XMLTagStrings.GetTag("path");
		private static readonly XMLTag ATTR_TYPE = XMLTagStrings.GetTag("type");

		#region Interface

		/// <summary>
		/// The document passed in is changed in place. On success this returns the written bytes
		/// and sets reason to null; on any exception it returns null and sets reason to the
		/// exception text.
		/// </summary>
		public static byte[] Fix([NotNull] Document roofDocument, out string reason)
		{
			reason = null;
			try
			{
				Element head = roofDocument.HeadElement;

				for (Element structures = head.FirstChild; structures != null; structures = structures.NextSib)
				{
					if (structures.Tag == TAG_STRUCTURES)
					{
						for (Element roof = structures.GetFirstChildByTag(TAG_ROOF); roof != null; roof = roof.NextSib)
						{
							// The lookup and the id maximum are rebuilt for each roof, so new ids
							// are numbered within that roof's own LINES element.
							int maxLineID = 0;
							Dictionary<string, Element> lineLookup = new Dictionary<string, Element>();
							Element lines = roof.GetFirstChildByTag(TAG_LINES);
							// A roof without a LINES element is skipped, including its faces.
							if (lines != null)
							{
								GetLines(lines, lineLookup, ref maxLineID);

								Element faces = roof.GetFirstChildByTag(TAG_FACES);
								if (faces != null)
								{
									for (Element face = faces.GetFirstChildByTag(TAG_FACE); face != null; face = face.NextSib)
									{
										for (Element polygon = face.GetFirstChildByTag(TAG_POLYGON); polygon != null; polygon = polygon.NextSib)
										{
											ProcessPolygon(roofDocument, lines, lineLookup, ref maxLineID, polygon);
										}
									}
								}
							}
						}
					}
				}

				byte[] arr;
				roofDocument.Write(out arr, false, true);

				return arr;
			}
			catch (Exception ex)
			{
				reason = ex.ToString();
				return null;
			}
		}

		private static void ProcessPolygon([NotNull] Document roofDocument, [NotNull] Element lines, [NotNull] IDictionary < string, Element> lineLookup, ref int maxLineID, [NotNull] Element polygon)
		{
			string[] points;
			// The polygon path is a comma-separated list of line ids, for example "L3,L7,L2". A
			// polygon without a path is left unchanged.
			string path = polygon.GetAttributeValue(ATTR_PATH);
			if (path == null)
				return;

			points = path.Split(',');
			if (points.Length >= 2)
			{
				string l0 = points[0];
				string l1 = points[1];

				Element lineElement0, lineElement1;

				// Both of the first two ids must name lines in this roof; otherwise the polygon is
				// left as it is.
				if (lineLookup.TryGetValue(l0, out lineElement0) && lineLookup.TryGetValue(l1, out lineElement1))
				{
					string[] linePoints0 = lineElement0.GetAttributeValue(ATTR_PATH).Split(',');
					string[] linePoints1 = lineElement1.GetAttributeValue(ATTR_PATH).Split(',');

					// The fix applies only when each of the two line paths holds exactly two point
					// ids.
					if (linePoints0.Length == 2 && linePoints1.Length == 2)
					{
						string l0p0 = linePoints0[0];
						string l0p1 = linePoints0[1];

						// This is the start point of the second line, compared against the start of
						// the first.
						string l1p0 = linePoints1[0];

						// Example: L3 has path "P1,P2" and L7 has path "P1,P5", so both start at
						// P1. With maxLineID 9, a new line L10 with path "P2,P1" is appended, and
						// the polygon path "L3,L7,L2" becomes "L10,L7,L2". L3 itself stays in
						// LINES.
						if (l0p0 == l1p0)
						{
							// replace the first line in the polygon declaration with a new, reversed line
							string newPath = $"{l0p1},{l0p0}";

							string newID = "L" + (++maxLineID);

							Element newLine = roofDocument.CreateElement(TAG_LINE);
							newLine.SetAttributeValue(ATTR_ID, newID);
							newLine.SetAttributeValue(ATTR_TYPE, "");
							newLine.SetAttributeValue(ATTR_PATH, newPath);

							lines.AppendChild(newLine);

							// The path is known to contain a comma here, so rest is everything
							// after the first id.
							int indexOfComma = path.IndexOf(',');
							string rest = path.Substring(startIndex: indexOfComma + 1);

							string newPolyPath = $"{newID},{rest}";
							polygon.SetAttributeValue(ATTR_PATH, newPolyPath);
						}
					}
				}
			}
		}

		private static void GetLines([NotNull] Element lines, [NotNull] IDictionary<string, Element> lineLookup, ref int maxLineID)
		{
			for (Element line = lines.GetFirstChildByTag(TAG_LINE); line != null; line = line.NextSib)
			{
				string id = line.GetAttributeValue(ATTR_ID);
				// A duplicate id overwrites the earlier entry, so the last such line wins. A null
				// id throws, and Fix turns that into a null result.
				lineLookup[id] = line;

				// The first character is dropped before parsing, so "L12" gives 12. Ids whose
				// remainder is not an integer do not affect the maximum.
				id = id.Substring(1);
				int idValue;
				if (int.TryParse(id, out idValue))
				{
					if (idValue > maxLineID)
						maxLineID = idValue;
				}
			}
		}

		#endregion
	}
}
