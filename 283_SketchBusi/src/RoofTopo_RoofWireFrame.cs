/*
 * Converts a roof wire frame into roof topography. The constructor adds every wire face, then
 * calls FinishTopography, so that step sees the complete set of faces. Each face first adds its
 * outline lines and then its hole lines, and only then builds the RoofTopoFace, whose slope needs
 * those lines and vertices already stored. Lines are keyed by wire line ID, so an edge shared by
 * two faces becomes a single RoofTopoLine.
 */
using System.Collections.Generic;
using Sketch.CoreEnumerations;
using Sketch.Interface.Extras;
using TopoID = Sketch.Busi.RoofTopo.TopoID;

namespace Sketch.Busi
{
	public class RoofTopo_RoofWireFrame : RoofTopo
	{
		public RoofTopo_RoofWireFrame(RoofWireFrame rwFrame)
			: base(rwFrame.BuildNumber)
		{
			RoofID = rwFrame.Parent.ID;
			BuildTopography(rwFrame);
			FinishTopography();
		}

		protected void BuildTopography(RoofWireFrame rwFrame)
		{
			foreach (RoofWireFace face in rwFrame.GetFaces())
			{
				AddFace(face, rwFrame);
			}
		}

		protected void AddFace(RoofWireFace rwFace, RoofWireFrame rwFrame)
		{
			RoofWireLines polygonAsRoofWireLines = rwFace.PolygonAsRoofWireLines;
			// A face with no outline lines is skipped entirely.
			if (polygonAsRoofWireLines.Count == 0)
			{
				return;
			}
			List<TopoID> outlineLineIDs = new List<TopoID>(polygonAsRoofWireLines.Count);
			foreach (RoofWireLine wireLine in polygonAsRoofWireLines)
			{
				RoofTopoLine roofTopoLine = AddLine(wireLine, rwFrame, rwFace);
				// Lines whose endpoints cannot be resolved come back null and are left out of the
				// outline.
				if (roofTopoLine != null)
				{
					outlineLineIDs.Add(roofTopoLine.TopoID);
				}
			}
			List<SktID> holeSrcIds = new List<SktID>();
			// Fills holeSrcIds alongside the returned list, and the loop below reads it by the
			// same index.
			List<RoofWireLines> holesAsRoofWireLines = rwFace.GetHolesAsRoofWireLines(holeSrcIds);
			List<RoofTopoHole> holes = null;
			if (holesAsRoofWireLines != null && holesAsRoofWireLines.Count > 0)
			{
				holes = new List<RoofTopoHole>(holesAsRoofWireLines.Count);
				int holeIndex = 0;
				foreach (RoofWireLines holeWireLines in holesAsRoofWireLines)
				{
					List<RoofWireLine> holeLines = holeWireLines;
					List<TopoID> holeLineIDs = new List<TopoID>(holeLines.Count);
					foreach (RoofWireLine holeWireLine in holeLines)
					{
						RoofTopoLine holeTopoLine = AddLine(holeWireLine, rwFrame, rwFace);
						if (holeTopoLine != null)
						{
							// IsHole is set on the stored line itself, so a line first added as
							// part of an outline is also marked once it appears in a hole.
							holeTopoLine.IsHole = true;
							holeLineIDs.Add(holeTopoLine.TopoID);
						}
					}
					SktID srcID = holeSrcIds[holeIndex];
					RoofTopoHole roofTopoHole = new RoofTopoHole(NextID(srcID), srcID, rwFace.FacePlaneEq, holeLineIDs);
					holes.Add(roofTopoHole);
					holeIndex++;
				}
			}
			RoofTopoFace face = new RoofTopoFace(this, NextID(rwFace.ID), rwFace.ID, rwFace.FacePlaneEq, outlineLineIDs, holes);
			AddFace(face);
		}

		protected RoofTopoLine AddLine(RoofWireLine rwLine, RoofWireFrame rwFrame, RoofWireFace rwFace)
		{
			// An existing line with this wire ID is returned as is, keeping its first vertices and
			// type.
			RoofTopoLine line = GetLine(rwLine.ID);
			if (line != null)
			{
				return line;
			}
			RoofTopoVertex roofTopoVertex = FindOrCreateVertex(rwFrame, rwFace, rwLine.Pt0Id);
			RoofTopoVertex v = FindOrCreateVertex(rwFrame, rwFace, rwLine.Pt1Id);
			if (roofTopoVertex == null || v == null)
			{
				return null;
			}
			RoofTopoLine.LineTypeFlags flags = ConvertLineType(rwLine.LineType, roofTopoVertex, v);
			line = new RoofTopoLine(NextID(rwLine.ID), rwLine.ID, roofTopoVertex.TopoID, v.TopoID, flags, rwLine.Overhang);
			AddLine(line);
			return line;
		}

		/// <summary>
		/// Looks up the point's position in the context of this face, reuses a vertex matching the
		/// source ID and position, or adds one. Returns null if the frame has no such point.
		/// </summary>
		protected RoofTopoVertex FindOrCreateVertex(RoofWireFrame rwFrame, RoofWireFace rwFace, SktID srcVertId)
		{
			if (rwFrame.GetPoint(srcVertId, rwFace, out var value))
			{
				RoofTopoVertex roofTopoVertex = GetVertex(srcVertId, value);
				if (roofTopoVertex == null)
				{
					roofTopoVertex = AddVertex(srcVertId, value);
				}
				return roofTopoVertex;
			}
			return null;
		}

		/// <summary>
		/// Wire types not listed here map to None.
		/// </summary>
		protected RoofTopoLine.LineTypeFlags ConvertLineType(RoofWireLineType rwLineType, RoofTopoVertex v0, RoofTopoVertex v1)
		{
			RoofTopoLine.LineTypeFlags result = RoofTopoLine.LineTypeFlags.None;
			switch (rwLineType)
			{
			case RoofWireLineType.Edge:
				// An edge becomes an Eave when its ends are level and a Rake otherwise.
				result = ((!LineIsFlat(v0, v1)) ? RoofTopoLine.LineTypeFlags.Rake : RoofTopoLine.LineTypeFlags.Eave);
				break;
			case RoofWireLineType.Flash:
				result = RoofTopoLine.LineTypeFlags.Flash;
				break;
			case RoofWireLineType.StepFlash:
				result = RoofTopoLine.LineTypeFlags.StepFlash;
				break;
			case RoofWireLineType.Ridge:
				result = RoofTopoLine.LineTypeFlags.Ridge;
				break;
			case RoofWireLineType.HipRidge:
				result = RoofTopoLine.LineTypeFlags.HipRidge;
				break;
			case RoofWireLineType.TransitionRidge:
				result = RoofTopoLine.LineTypeFlags.TransitionRidge;
				break;
			case RoofWireLineType.Valley:
				result = RoofTopoLine.LineTypeFlags.Valley;
				break;
			case RoofWireLineType.TransitionValley:
				result = RoofTopoLine.LineTypeFlags.TransitionValley;
				break;
			case RoofWireLineType.Hole:
				// Hole lines get None for BuildNumber up to 1299. From 1300 on, they get Flash
				// when level and StepFlash when sloped.
				result = (((int)BuildNumber < 1300) ? RoofTopoLine.LineTypeFlags.None : ((!LineIsFlat(v0, v1)) ? RoofTopoLine.LineTypeFlags.StepFlash : RoofTopoLine.LineTypeFlags.Flash));
				break;
			}
			return result;
		}

		/// <summary>
		/// Compares Z values only, passing 6.0 as the tolerance to SktMathExt.EQ.
		/// </summary>
		public static bool LineIsFlat(RoofTopoVertex v0, RoofTopoVertex v1)
		{
			return SktMathExt.EQ(v0._pos.Z, v1._pos.Z, 6.0);
		}
	}
}
