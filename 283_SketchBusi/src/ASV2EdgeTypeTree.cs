/*
 * Infers the roof-wire line type of an untyped edge (LineType None) from the types of the other
 * edges it is grouped with and the ASV2Angle buckets that AngleBetween reports between them.
 * GetLineType finds the unknown edge and sends it, with the remaining edges, to handlers chosen by
 * the first edge's type. These handlers pair it with the next edge and match fixed angle tables.
 * When another neighbour is also untyped, GetLineType_Unknown tries each candidate type for it and
 * keeps only results that ASV2VertexTypeTree.GetVertexType accepts. GetLineType_UseAllLineTypes
 * adds two fallbacks: pruning the list to the sector between perimeter edges, and tables for
 * groups of three or four edges. Handlers return None when more than one type fits and Invalid
 * when no table row matches.
 */
using Sketch.CoreEnumerations;
using Sketch.Interface.Extras;
using Sketch.Sys;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sketch.Busi
{
	/// <summary>
	/// Keeps no state of its own; during GetLineType_Unknown the only shared state is the LineType
	/// of the edge objects passed in, which it changes for a while.
	/// </summary>
	public static class ASV2EdgeTypeTree
	{
		/// <summary>
		/// Entry point for a whole edge group: the first untyped edge becomes the unknown and the
		/// rest are the known neighbours.
		/// </summary>
		public static RoofWireLineType GetLineType(List<ASV2Edge> edges)
		{
			if (edges == null)
				return RoofWireLineType.Invalid;
			// The list is copied because the overload below removes entries in place, and the
			// unknown is also removed here; the caller's list stays as it was.
			List<ASV2Edge> other_edges = new List<ASV2Edge>(edges);
			// The index steps back after each RemoveAt, so the element shifted into slot i is
			// still tested.
			for (int i = 0; i < other_edges.Count; ++i)
			{
				if (other_edges[i] == null)
				{
					other_edges.RemoveAt(i);
					--i;
				}
			}
			// Only the first untyped edge is taken out; any further untyped edges stay in the list
			// and make the overload go through GetLineType_Unknown.
			ASV2Edge unknown = other_edges.FirstOrDefault(e => e != null && e.LineType == RoofWireLineType.None);
			if (unknown != null)
			{
				other_edges.Remove(unknown);
				return GetLineType(other_edges, unknown);
			}
			// With no untyped edge there is nothing to infer.
			return RoofWireLineType.Invalid;
		}
		/// <summary>
		/// Unlike the overload above, this one strips null entries from the caller's list itself,
		/// so that list changes.
		/// </summary>
		public static RoofWireLineType GetLineType(List<ASV2Edge> edges, ASV2Edge unknown)
		{
			if (edges == null || unknown == null)
				return RoofWireLineType.Invalid;
			for (int i = 0; i < edges.Count; ++i)
			{
				if (edges[i] == null)
				{
					edges.RemoveAt(i);
					--i;
				}
			}
			// An unknown with no neighbours is unconstrained, so None rather than Invalid.
			if (edges.Count == 0)
				return RoofWireLineType.None;
			// A second untyped neighbour makes the tables below unusable; each candidate type for
			// it is tried instead.
			if (edges.Any(edge => edge != null && edge.LineType == RoofWireLineType.None))
				return GetLineType_Unknown(edges, unknown);
			// The first edge chooses the handler, which then looks at the next edge. Pair handlers
			// take their edges in the order Edge, Ridge, HipRidge, Valley, so [Valley, Edge]
			// reaches GetLineType_Perimeter_Valley(edge, valley) and one table serves both orders.
			switch (edges[0].LineType)
			{
			case RoofWireLineType.Edge:
				// GetRange returns a new list of the remaining edges, so handlers that add to
				// "others" do not touch this list.
				return GetLineType_Perimeter(edges[0], edges.GetRange(1, edges.Count - 1), unknown);
			case RoofWireLineType.Ridge:
				return GetLineType_FlatRidge(edges[0], edges.GetRange(1, edges.Count - 1), unknown);
			case RoofWireLineType.HipRidge:
				return GetLineType_HipRidge(edges[0], edges.GetRange(1, edges.Count - 1), unknown);
			case RoofWireLineType.Valley:
				return GetLineType_Valley(edges[0], edges.GetRange(1, edges.Count - 1), unknown);
			case RoofWireLineType.None:
				return RoofWireLineType.None;
			default:
				return RoofWireLineType.Invalid;
			}
		}
		/// <summary>
		/// Tries the plain tables first, then the perimeter-sector pruning, then the extended
		/// tables, and returns the first concrete type (neither None nor Invalid).
		/// </summary>
		public static RoofWireLineType GetLineType_UseAllLineTypes(List<ASV2Edge> edges, ASV2Edge unknown)
		{
			if (edges == null || unknown == null)
				return RoofWireLineType.Invalid;
			// This call also strips null entries from edges in place, so the loop below reads
			// LineType only on non-null edges.
			RoofWireLineType type = GetLineType(edges, unknown);
			if (type != RoofWireLineType.None && type != RoofWireLineType.Invalid)
				return type;
			int num_perims = 0;
			foreach (ASV2Edge edge in edges)
				if (edge.LineType == RoofWireLineType.Edge)
					++num_perims;
			// Pruning needs perimeters on both sides of the unknown, so one perimeter is not
			// enough.
			if (num_perims >= 2)
			{
				// PrunePerimeterEdges returns a new list, so the second GetLineType call changes
				// that list and not edges.
				type = GetLineType(PrunePerimeterEdges(edges, unknown), unknown);
				if (type != RoofWireLineType.None && type != RoofWireLineType.Invalid)
					return type;
			}
			if (edges.Count == 0)
				return RoofWireLineType.None;
			// This switch has no Edge case, so a list that starts with a perimeter reaches the
			// default and yields None. This uses the full list, not the pruned one.
			switch (edges[0].LineType)
			{
			case RoofWireLineType.Ridge:
				return GetLineType_UseAllLineTypes_FlatRidge(edges[0], edges.GetRange(1, edges.Count - 1), unknown);
			case RoofWireLineType.HipRidge:
				return GetLineType_UseAllLineTypes_HipRidge(edges[0], edges.GetRange(1, edges.Count - 1), unknown);
			case RoofWireLineType.Valley:
				return GetLineType_UseAllLineTypes_Valley(edges[0], edges.GetRange(1, edges.Count - 1), unknown);
			case RoofWireLineType.None:
				return RoofWireLineType.None;
			default:
				return RoofWireLineType.None;
			}
		}

		#region Edge with Edge to get Line Type
		/// <summary>
		/// Handles a list led by a perimeter edge. With one more neighbour it goes to a pair table;
		/// with none it decides from one angle.
		/// </summary>
		private static RoofWireLineType GetLineType_Perimeter(ASV2Edge perimeter, List<ASV2Edge> others, ASV2Edge unknown)
		{
			if (perimeter == null)
				return RoofWireLineType.Invalid;
			if (others.Count > 0)
			{
				switch (others[0].LineType)
				{
				case RoofWireLineType.Edge:
					return GetLineType_Perimeter_Perimeter(perimeter, others[0], others.GetRange(1, others.Count - 1), unknown);
				case RoofWireLineType.Ridge:
					return GetLineType_Perimeter_FlatRidge(perimeter, others[0], others.GetRange(1, others.Count - 1), unknown);
				case RoofWireLineType.HipRidge:
					return GetLineType_Perimeter_HipRidge(perimeter, others[0], others.GetRange(1, others.Count - 1), unknown);
				case RoofWireLineType.Valley:
					return GetLineType_Perimeter_Valley(perimeter, others[0], others.GetRange(1, others.Count - 1), unknown);
				default:
					return RoofWireLineType.Invalid;
				}
			}
			else
			{
				ASV2Angle angle = perimeter.AngleBetween(unknown);
				// An unknown running straight on from a perimeter (OneEighty) is taken as
				// perimeter too. At 45, 90 or 135 degrees several types fit, so None.
				if (angle == ASV2Angle.OneEighty)
					return RoofWireLineType.Edge;
				else if (angle == ASV2Angle.FortyFive)
					return RoofWireLineType.None;
				else if (angle == ASV2Angle.Ninety)
					return RoofWireLineType.None;
				else if (angle == ASV2Angle.OneThirtyFive)
					return RoofWireLineType.None;
			}
			// Reached for Zero or any other bucket the chain above does not list.
			return RoofWireLineType.Invalid;
		}
		/// <summary>
		/// This switch has no Ridge case, so two flat ridges give Invalid here; only
		/// GetLineType_UseAllLineTypes handles that pair.
		/// </summary>
		private static RoofWireLineType GetLineType_FlatRidge(ASV2Edge flatRidge, List<ASV2Edge> others, ASV2Edge unknown)
		{
			if (flatRidge == null)
				return RoofWireLineType.Invalid;
			if (others.Count > 0)
			{
				switch (others[0].LineType)
				{
				case RoofWireLineType.Edge:
					return GetLineType_Perimeter_FlatRidge(others[0], flatRidge, others.GetRange(1, others.Count - 1), unknown);
				case RoofWireLineType.HipRidge:
					return GetLineType_FlatRidge_HipRidge(flatRidge, others[0], others.GetRange(1, others.Count - 1), unknown);
				case RoofWireLineType.Valley:
					return GetLineType_FlatRidge_Valley(flatRidge, others[0], others.GetRange(1, others.Count - 1), unknown);
				default:
					return RoofWireLineType.Invalid;
				}
			}
			else
			{
				ASV2Angle angle = flatRidge.AngleBetween(unknown);
				// Single-neighbour table for a flat ridge: 45 gives Valley, 90 gives Edge, 135
				// gives HipRidge, and anything else falls through to Invalid.
				if (angle == ASV2Angle.FortyFive)
					return RoofWireLineType.Valley;
				else if (angle == ASV2Angle.Ninety)
					return RoofWireLineType.Edge;
				else if (angle == ASV2Angle.OneThirtyFive)
					return RoofWireLineType.HipRidge;
			}
			return RoofWireLineType.Invalid;
		}
		/// <summary>
		/// Dispatch for a hip ridge. The partner goes first when it ranks lower in the Edge, Ridge,
		/// HipRidge, Valley order.
		/// </summary>
		private static RoofWireLineType GetLineType_HipRidge(ASV2Edge hipRidge, List<ASV2Edge> others, ASV2Edge unknown)
		{
			if (hipRidge == null)
				return RoofWireLineType.Invalid;
			if (others.Count > 0)
			{
				switch (others[0].LineType)
				{
				case RoofWireLineType.Edge:
					return GetLineType_Perimeter_HipRidge(others[0], hipRidge, others.GetRange(1, others.Count - 1), unknown);
				case RoofWireLineType.Ridge:
					return GetLineType_FlatRidge_HipRidge(others[0], hipRidge, others.GetRange(1, others.Count - 1), unknown);
				case RoofWireLineType.HipRidge:
					return GetLineType_HipRidge_HipRidge(hipRidge, others[0], others.GetRange(1, others.Count - 1), unknown);
				case RoofWireLineType.Valley:
					return GetLineType_HipRidge_Valley(hipRidge, others[0], others.GetRange(1, others.Count - 1), unknown);
				default:
					return RoofWireLineType.Invalid;
				}
			}
			else
			{
				ASV2Angle angle = hipRidge.AngleBetween(unknown);
				// Only the 45 bucket settles the type (Edge); 90 and 135 leave it open.
				if (angle == ASV2Angle.FortyFive)
					return RoofWireLineType.Edge;
				else if (angle == ASV2Angle.Ninety)
					return RoofWireLineType.None;
				else if (angle == ASV2Angle.OneThirtyFive)
					return RoofWireLineType.None;
			}
			return RoofWireLineType.Invalid;
		}
		/// <summary>
		/// Dispatch for a valley. Each pair method gets the lower-ranked edge first.
		/// </summary>
		private static RoofWireLineType GetLineType_Valley(ASV2Edge valley, List<ASV2Edge> others, ASV2Edge unknown)
		{
			if (valley == null)
				return RoofWireLineType.Invalid;
			if (others.Count > 0)
			{
				switch (others[0].LineType)
				{
				case RoofWireLineType.Edge:
					return GetLineType_Perimeter_Valley(others[0], valley, others.GetRange(1, others.Count - 1), unknown);
				case RoofWireLineType.Ridge:
					return GetLineType_FlatRidge_Valley(others[0], valley, others.GetRange(1, others.Count - 1), unknown);
				case RoofWireLineType.HipRidge:
					return GetLineType_HipRidge_Valley(others[0], valley, others.GetRange(1, others.Count - 1), unknown);
				case RoofWireLineType.Valley:
					return GetLineType_Valley_Valley(valley, others[0], others.GetRange(1, others.Count - 1), unknown);
				default:
					return RoofWireLineType.Invalid;
				}
			}
			else
			{
				// Mirror of the hip-ridge rule: only 135 from a valley settles the type, as Edge.
				ASV2Angle angle = valley.AngleBetween(unknown);
				if (angle == ASV2Angle.FortyFive)
					return RoofWireLineType.None;
				else if (angle == ASV2Angle.Ninety)
					return RoofWireLineType.None;
				else if (angle == ASV2Angle.OneThirtyFive)
					return RoofWireLineType.Edge;
			}
			return RoofWireLineType.Invalid;
		}
		#endregion
		#region Edge Pair to determine Line Type
		/// <summary>
		/// Every pair table needs exactly two known edges besides the unknown; a third gives
		/// Invalid. angle0 is the pair's own angle, angle1 is first-to-unknown and angle2 is
		/// second-to-unknown.
		/// </summary>
		private static RoofWireLineType GetLineType_Perimeter_Perimeter(ASV2Edge perimeter1, ASV2Edge perimeter2, List<ASV2Edge> others, ASV2Edge unknown)
		{
			if (perimeter1 == null || perimeter2 == null)
				return RoofWireLineType.Invalid;
			if (others.Count > 0)
				return RoofWireLineType.Invalid;
			ASV2Angle angle0 = perimeter1.AngleBetween(perimeter2);
			ASV2Angle angle1 = perimeter1.AngleBetween(unknown);
			ASV2Angle angle2 = perimeter2.AngleBetween(unknown);
			// A straight perimeter run with the unknown at 45 on one side and 135 on the other
			// fits more than one type, so None.
			if ((angle0 == ASV2Angle.OneEighty && angle1 == ASV2Angle.FortyFive && angle2 == ASV2Angle.OneThirtyFive) || (angle0 == ASV2Angle.OneEighty && angle1 == ASV2Angle.OneThirtyFive && angle2 == ASV2Angle.FortyFive))
				return RoofWireLineType.None;
			// Unknown square to a straight perimeter run on both sides gives Ridge.
			if (angle0 == ASV2Angle.OneEighty && angle1 == ASV2Angle.Ninety && angle2 == ASV2Angle.Ninety)
				return RoofWireLineType.Ridge;
			// A 90 degree perimeter corner with the unknown at 45 to both perimeters gives
			// HipRidge; at 135 to both (below) it gives Valley.
			if (angle0 == ASV2Angle.Ninety && angle1 == ASV2Angle.FortyFive && angle2 == ASV2Angle.FortyFive)
				return RoofWireLineType.HipRidge;
			if ((angle0 == ASV2Angle.Ninety && angle1 == ASV2Angle.Ninety && angle2 == ASV2Angle.OneEighty) ||
				(angle0 == ASV2Angle.Ninety && angle1 == ASV2Angle.OneEighty && angle2 == ASV2Angle.Ninety))
				return RoofWireLineType.Edge;
			if (angle0 == ASV2Angle.Ninety && angle1 == ASV2Angle.OneThirtyFive && angle2 == ASV2Angle.OneThirtyFive)
				return RoofWireLineType.Valley;
			// Perimeters meeting at 45 or 135, with the unknown continuing one of them straight
			// (OneEighty), give Edge. The four rows cover both pair angles in both edge orders.
			if ((angle0 == ASV2Angle.OneThirtyFive && angle1 == ASV2Angle.OneEighty && angle2 == ASV2Angle.FortyFive) ||
				(angle0 == ASV2Angle.OneThirtyFive && angle1 == ASV2Angle.FortyFive && angle2 == ASV2Angle.OneEighty) ||
				(angle0 == ASV2Angle.FortyFive && angle1 == ASV2Angle.OneThirtyFive && angle2 == ASV2Angle.OneEighty) || (angle0 == ASV2Angle.FortyFive && angle1 == ASV2Angle.OneEighty && angle2 == ASV2Angle.OneThirtyFive))
				return RoofWireLineType.Edge;
			// Perimeters at 135, with the unknown at 90 to one and 45 to the other, give HipRidge.
			if ((angle0 == ASV2Angle.OneThirtyFive && angle1 == ASV2Angle.Ninety && angle2 == ASV2Angle.FortyFive) || (angle0 == ASV2Angle.OneThirtyFive && angle1 == ASV2Angle.FortyFive && angle2 == ASV2Angle.Ninety)
				)
				return RoofWireLineType.HipRidge;
			return RoofWireLineType.Invalid;
		}
		/// <summary>
		/// Only one row: perimeter square to a flat ridge, and the unknown continuing the
		/// perimeter, gives Edge.
		/// </summary>
		private static RoofWireLineType GetLineType_Perimeter_FlatRidge(ASV2Edge perimeter, ASV2Edge flatRidge, List<ASV2Edge> others, ASV2Edge unknown)
		{
			if (perimeter == null || flatRidge == null)
				return RoofWireLineType.Invalid;
			if (others.Count > 0)
				return RoofWireLineType.Invalid;
			ASV2Angle angle0 = perimeter.AngleBetween(flatRidge);
			ASV2Angle angle1 = perimeter.AngleBetween(unknown);
			ASV2Angle angle2 = flatRidge.AngleBetween(unknown);
			if (angle0 == ASV2Angle.Ninety && angle1 == ASV2Angle.OneEighty && angle2 == ASV2Angle.Ninety)
				return RoofWireLineType.Edge;
			return RoofWireLineType.Invalid;
		}
		/// <summary>
		/// Each of the three row groups gives Edge. They differ in which of perimeter and hip ridge
		/// the unknown continues or meets square.
		/// </summary>
		private static RoofWireLineType GetLineType_Perimeter_HipRidge(ASV2Edge perimeter, ASV2Edge hipRidge, List<ASV2Edge> others, ASV2Edge unknown)
		{
			if (perimeter == null || hipRidge == null)
				return RoofWireLineType.Invalid;
			if (others.Count > 0)
				return RoofWireLineType.Invalid;
			ASV2Angle angle0 = perimeter.AngleBetween(hipRidge);
			ASV2Angle angle1 = perimeter.AngleBetween(unknown);
			ASV2Angle angle2 = hipRidge.AngleBetween(unknown);
			if (angle0 == ASV2Angle.FortyFive && angle1 == ASV2Angle.Ninety && angle2 == ASV2Angle.FortyFive)
				return RoofWireLineType.Edge;
			if ((angle0 == ASV2Angle.FortyFive && angle1 == ASV2Angle.OneEighty && angle2 == ASV2Angle.OneThirtyFive) || (angle0 == ASV2Angle.OneThirtyFive && angle1 == ASV2Angle.OneEighty && angle2 == ASV2Angle.FortyFive))
				return RoofWireLineType.Edge;
			if ((angle0 == ASV2Angle.FortyFive && angle1 == ASV2Angle.OneThirtyFive && angle2 == ASV2Angle.Ninety) || (angle0 == ASV2Angle.Ninety && angle1 == ASV2Angle.OneThirtyFive && angle2 == ASV2Angle.FortyFive))
				return RoofWireLineType.Edge;
			return RoofWireLineType.Invalid;
		}
		/// <summary>
		/// A valley beside a perimeter gives Edge in two layouts: the unknown continues the
		/// perimeter, or sits at 90 to it and 135 to the valley.
		/// </summary>
		private static RoofWireLineType GetLineType_Perimeter_Valley(ASV2Edge perimeter, ASV2Edge valley, List<ASV2Edge> others, ASV2Edge unknown)
		{
			if (perimeter == null || valley == null)
				return RoofWireLineType.Invalid;
			if (others.Count > 0)
				return RoofWireLineType.Invalid;
			ASV2Angle angle0 = perimeter.AngleBetween(valley);
			ASV2Angle angle1 = perimeter.AngleBetween(unknown);
			ASV2Angle angle2 = valley.AngleBetween(unknown);
			if ((angle0 == ASV2Angle.OneThirtyFive && angle1 == ASV2Angle.OneEighty && angle2 == ASV2Angle.FortyFive) || (angle0 == ASV2Angle.FortyFive && angle1 == ASV2Angle.OneEighty && angle2 == ASV2Angle.OneThirtyFive))
				return RoofWireLineType.Edge;
			if (angle0 == ASV2Angle.OneThirtyFive && angle1 == ASV2Angle.Ninety && angle2 == ASV2Angle.OneThirtyFive)
				return RoofWireLineType.Edge;
			return RoofWireLineType.Invalid;
		}
		/// <summary>
		/// Flat ridge at 135 to the hip ridge and the unknown square to the hip: 135 from the flat
		/// ridge gives HipRidge and 45 gives Valley.
		/// </summary>
		private static RoofWireLineType GetLineType_FlatRidge_HipRidge(ASV2Edge flatRidge, ASV2Edge hipRidge, List<ASV2Edge> others, ASV2Edge unknown)
		{
			if (flatRidge == null || hipRidge == null)
				return RoofWireLineType.Invalid;
			if (others.Count > 0)
				return RoofWireLineType.Invalid;
			ASV2Angle angle0 = flatRidge.AngleBetween(hipRidge);
			ASV2Angle angle1 = flatRidge.AngleBetween(unknown);
			ASV2Angle angle2 = hipRidge.AngleBetween(unknown);
			if (angle0 == ASV2Angle.OneThirtyFive && angle1 == ASV2Angle.OneThirtyFive && angle2 == ASV2Angle.Ninety)
				return RoofWireLineType.HipRidge;
			if (angle0 == ASV2Angle.OneThirtyFive && angle1 == ASV2Angle.FortyFive && angle2 == ASV2Angle.Ninety)
				return RoofWireLineType.Valley;
			return RoofWireLineType.Invalid;
		}
		/// <summary>
		/// Flat ridge at 45 to the valley and the unknown square to the valley: 45 from the flat
		/// ridge gives Valley and 135 gives HipRidge.
		/// </summary>
		private static RoofWireLineType GetLineType_FlatRidge_Valley(ASV2Edge flatRidge, ASV2Edge valley, List<ASV2Edge> others, ASV2Edge unknown)
		{
			if (flatRidge == null || valley == null)
				return RoofWireLineType.Invalid;
			if (others.Count > 0)
				return RoofWireLineType.Invalid;
			ASV2Angle angle0 = flatRidge.AngleBetween(valley);
			ASV2Angle angle1 = flatRidge.AngleBetween(unknown);
			ASV2Angle angle2 = valley.AngleBetween(unknown);
			if (angle0 == ASV2Angle.FortyFive && angle1 == ASV2Angle.FortyFive && angle2 == ASV2Angle.Ninety)
				return RoofWireLineType.Valley;
			if (angle0 == ASV2Angle.FortyFive && angle1 == ASV2Angle.OneThirtyFive && angle2 == ASV2Angle.Ninety)
				return RoofWireLineType.HipRidge;
			return RoofWireLineType.Invalid;
		}
		/// <summary>
		/// Two hip ridges at 90 with the unknown at 135 to both give Ridge.
		/// </summary>
		private static RoofWireLineType GetLineType_HipRidge_HipRidge(ASV2Edge hipRidge1, ASV2Edge hipRidge2, List<ASV2Edge> others, ASV2Edge unknown)
		{
			if (hipRidge1 == null || hipRidge2 == null)
				return RoofWireLineType.Invalid;
			if (others.Count > 0)
				return RoofWireLineType.Invalid;
			ASV2Angle angle0 = hipRidge1.AngleBetween(hipRidge2);
			ASV2Angle angle1 = hipRidge1.AngleBetween(unknown);
			ASV2Angle angle2 = hipRidge2.AngleBetween(unknown);
			if (angle0 == ASV2Angle.Ninety && angle1 == ASV2Angle.OneThirtyFive && angle2 == ASV2Angle.OneThirtyFive)
				return RoofWireLineType.Ridge;
			return RoofWireLineType.Invalid;
		}
		/// <summary>
		/// Hip ridge square to a valley, with the unknown at 135 to the hip and 45 to the valley,
		/// gives Ridge.
		/// </summary>
		private static RoofWireLineType GetLineType_HipRidge_Valley(ASV2Edge hipRidge, ASV2Edge valley, List<ASV2Edge> others, ASV2Edge unknown)
		{
			if (hipRidge == null || valley == null)
				return RoofWireLineType.Invalid;
			if (others.Count > 0)
				return RoofWireLineType.Invalid;
			ASV2Angle angle0 = hipRidge.AngleBetween(valley);
			ASV2Angle angle1 = hipRidge.AngleBetween(unknown);
			ASV2Angle angle2 = valley.AngleBetween(unknown);
			if (angle0 == ASV2Angle.Ninety && angle1 == ASV2Angle.OneThirtyFive && angle2 == ASV2Angle.FortyFive)
				return RoofWireLineType.Ridge;
			return RoofWireLineType.Invalid;
		}
		/// <summary>
		/// Two valleys at 90 with the unknown at 45 to both give Ridge.
		/// </summary>
		private static RoofWireLineType GetLineType_Valley_Valley(ASV2Edge valley1, ASV2Edge valley2, List<ASV2Edge> others, ASV2Edge unknown)
		{
			if (valley1 == null || valley2 == null)
				return RoofWireLineType.Invalid;
			if (others.Count > 0)
				return RoofWireLineType.Invalid;
			ASV2Angle angle0 = valley1.AngleBetween(valley2);
			ASV2Angle angle1 = valley1.AngleBetween(unknown);
			ASV2Angle angle2 = valley2.AngleBetween(unknown);
			if (angle0 == ASV2Angle.Ninety && angle1 == ASV2Angle.FortyFive && angle2 == ASV2Angle.FortyFive)
				return RoofWireLineType.Ridge;
			return RoofWireLineType.Invalid;
		}
		/// <summary>
		/// Keeps only the edges in the angular sector around the unknown, out to and including the
		/// nearest perimeter on each side. Example: sorted [P1, R, U, H, P2] with U at index 2
		/// gives [H, P2, R, P1].
		/// </summary>
		private static List<ASV2Edge> PrunePerimeterEdges(List<ASV2Edge> edges, ASV2Edge unknown)
		{
			List<ASV2Edge> new_edges = new List<ASV2Edge>(edges);
			int num_perims = 0;
			foreach (ASV2Edge edge in edges)
				if (edge.LineType == RoofWireLineType.Edge)
					++num_perims;
			// With fewer than two perimeters there is no sector to cut, so an unchanged copy is
			// returned.
			if (num_perims < 2)
				return new_edges;
			// The unknown is sorted along with its neighbours, so its index marks where both walks
			// start.
			new_edges.Add(unknown);
			new_edges.Sort(new SortEdgesByAngle());
			int unknown_index = -1;
			// unknown_index stays -1 only if Equals matches no element.
			for (int i = 0; i < new_edges.Count; ++i)
			{
				if (new_edges[i].Equals(unknown))
				{
					unknown_index = i;
					break;
				}
			}
			List<ASV2Edge> selected_edges = new List<ASV2Edge>();
			// Forward walk from the slot after the unknown, wrapping from the end to index 0. It
			// stops right after adding the first perimeter it meets.
			for (int new_index = unknown_index + 1; new_index != unknown_index; ++new_index)
			{
				// The wrap happens inside the body, because the loop condition only stops at
				// unknown_index itself.
				if (new_index >= new_edges.Count)
					new_index = 0;
				selected_edges.Add(new_edges[new_index]);
				if (new_edges[new_index].LineType == RoofWireLineType.Edge)
					break;
			}
			// Backward walk, wrapping from -1 to the last index. With at least two perimeters it
			// stops on the nearest perimeter on the other side.
			for (int new_index = unknown_index - 1; new_index != unknown_index; --new_index)
			{
				if (new_index < 0)
					new_index = new_edges.Count - 1;
				selected_edges.Add(new_edges[new_index]);
				if (new_edges[new_index].LineType == RoofWireLineType.Edge)
					break;
			}
			// The unknown is not in the result. Forward-side edges come first, so the result's
			// first element can differ from the input's.
			return selected_edges;
		}
		#endregion
		#region GetLineType_UseAllLineTypes
		#region Edge with Edge to get Line Type
		/// <summary>
		/// Extended table led by a flat ridge. A lone flat ridge that the unknown continues
		/// straight (OneEighty) makes the unknown a Ridge; other angles give None.
		/// </summary>
		private static RoofWireLineType GetLineType_UseAllLineTypes_FlatRidge(ASV2Edge flatRidge, List<ASV2Edge> others, ASV2Edge unknown)
		{
			if (flatRidge == null)
				return RoofWireLineType.Invalid;
			if (others.Count > 0)
			{
				switch (others[0].LineType)
				{
				// GetRange hands a fresh list to the pair method, which may append to it before
				// passing it to the group handlers.
				case RoofWireLineType.Ridge:
					return GetLineType_UseAllLineTypes_FlatRidge_FlatRidge(flatRidge, others[0], others.GetRange(1, others.Count - 1), unknown);
				case RoofWireLineType.HipRidge:
					return GetLineType_UseAllLineTypes_FlatRidge_HipRidge(flatRidge, others[0], others.GetRange(1, others.Count - 1), unknown);
				case RoofWireLineType.Valley:
					return GetLineType_UseAllLineTypes_FlatRidge_Valley(flatRidge, others[0], others.GetRange(1, others.Count - 1), unknown);
				default:
					return RoofWireLineType.Invalid;
				}
			}
			else
			{
				ASV2Angle angle = flatRidge.AngleBetween(unknown);
				if (angle == ASV2Angle.OneEighty)
					return RoofWireLineType.Ridge;
				else if (angle == ASV2Angle.FortyFive)
					return RoofWireLineType.None;
				else if (angle == ASV2Angle.Ninety)
					return RoofWireLineType.None;
				else if (angle == ASV2Angle.OneThirtyFive)
					return RoofWireLineType.None;
			}
			return RoofWireLineType.Invalid;
		}
		/// <summary>
		/// Extended hip-ridge table: an unknown straight on from a lone hip gives Valley, 90 and
		/// 135 give None, and 45 falls through to Invalid.
		/// </summary>
		private static RoofWireLineType GetLineType_UseAllLineTypes_HipRidge(ASV2Edge hipRidge, List<ASV2Edge> others, ASV2Edge unknown)
		{
			if (hipRidge == null)
				return RoofWireLineType.Invalid;
			if (others.Count > 0)
			{
				switch (others[0].LineType)
				{
				case RoofWireLineType.Ridge:
					return GetLineType_UseAllLineTypes_FlatRidge_HipRidge(others[0], hipRidge, others.GetRange(1, others.Count - 1), unknown);
				case RoofWireLineType.HipRidge:
					return GetLineType_UseAllLineTypes_HipRidge_HipRidge(hipRidge, others[0], others.GetRange(1, others.Count - 1), unknown);
				case RoofWireLineType.Valley:
					return GetLineType_UseAllLineTypes_HipRidge_Valley(hipRidge, others[0], others.GetRange(1, others.Count - 1), unknown);
				default:
					return RoofWireLineType.Invalid;
				}
			}
			else
			{
				ASV2Angle angle = hipRidge.AngleBetween(unknown);
				if (angle == ASV2Angle.OneEighty)
					return RoofWireLineType.Valley;
				else if (angle == ASV2Angle.Ninety)
					return RoofWireLineType.None;
				else if (angle == ASV2Angle.OneThirtyFive)
					return RoofWireLineType.None;
			}
			return RoofWireLineType.Invalid;
		}
		/// <summary>
		/// Extended valley table: an unknown straight on from a lone valley gives Valley.
		/// </summary>
		private static RoofWireLineType GetLineType_UseAllLineTypes_Valley(ASV2Edge valley, List<ASV2Edge> others, ASV2Edge unknown)
		{
			if (valley == null)
				return RoofWireLineType.Invalid;
			if (others.Count > 0)
			{
				switch (others[0].LineType)
				{
				case RoofWireLineType.HipRidge:
					return GetLineType_UseAllLineTypes_HipRidge_Valley(others[0], valley, others.GetRange(1, others.Count - 1), unknown);
				case RoofWireLineType.Ridge:
					return GetLineType_UseAllLineTypes_FlatRidge_Valley(others[0], valley, others.GetRange(1, others.Count - 1), unknown);
				case RoofWireLineType.Valley:
					return GetLineType_UseAllLineTypes_Valley_Valley(valley, others[0], others.GetRange(1, others.Count - 1), unknown);
				default:
					return RoofWireLineType.Invalid;
				}
			}
			else
			{
				ASV2Angle angle = valley.AngleBetween(unknown);
				if (angle == ASV2Angle.OneEighty)
					return RoofWireLineType.Valley;
				else if (angle == ASV2Angle.FortyFive)
					return RoofWireLineType.None;
				else if (angle == ASV2Angle.Ninety)
					return RoofWireLineType.None;
				else if (angle == ASV2Angle.OneThirtyFive)
					return RoofWireLineType.None;
			}
			return RoofWireLineType.Invalid;
		}
		#endregion
		#region Edge Pair to determine Line Type
		/// <summary>
		/// With more neighbours, the two flat ridges join "others" for a group handler.
		/// ValleyHipTop needs exactly three edges, so it succeeds only if one edge was left over.
		/// </summary>
		private static RoofWireLineType GetLineType_UseAllLineTypes_FlatRidge_FlatRidge(ASV2Edge flatRidge1, ASV2Edge flatRidge2, List<ASV2Edge> others, ASV2Edge unknown)
		{
			if (flatRidge1 == null || flatRidge2 == null)
				return RoofWireLineType.Invalid;
			if (others.Count > 0)
			{
				switch (others[0].LineType)
				{
				case RoofWireLineType.HipRidge:
					others.Add(flatRidge1);
					others.Add(flatRidge2);
					return GetLineType_UseAllLineTypes_ValleyHipTop(others, unknown);
				case RoofWireLineType.Ridge:
					others.Add(flatRidge1);
					others.Add(flatRidge2);
					return GetLineType_UseAllLineTypes_OneAndAHalfGables_TwoGables(others, unknown);
				case RoofWireLineType.Valley:
					return GetLineType_UseAllLineTypes_FlatRidge_FlatRidge_Valley(flatRidge1, flatRidge2, others[0], others.GetRange(1, others.Count - 1), unknown);
				default:
					return RoofWireLineType.Invalid;
				}
			}
			else
			{
				ASV2Angle angle0 = flatRidge1.AngleBetween(flatRidge2);
				ASV2Angle angle1 = flatRidge1.AngleBetween(unknown);
				ASV2Angle angle2 = flatRidge2.AngleBetween(unknown);
				// The row order matters: 90/135/135 must be tested before the catch-all Valley row
				// below, or it would come out as Valley.
				if (angle0 == ASV2Angle.Ninety && angle1 == ASV2Angle.FortyFive && angle2 == ASV2Angle.FortyFive)
					return RoofWireLineType.Valley;
				if (angle0 == ASV2Angle.Ninety && angle1 == ASV2Angle.OneThirtyFive && angle2 == ASV2Angle.OneThirtyFive)
					return RoofWireLineType.HipRidge;
				// Catch-all: every angle either square or straight gives Ridge. Ridges square or
				// straight with the unknown at 45 or 135 to both give Valley.
				if ((angle0 == ASV2Angle.Ninety || angle0 == ASV2Angle.OneEighty) &&
					(angle1 == ASV2Angle.Ninety || angle1 == ASV2Angle.OneEighty) &&
					(angle2 == ASV2Angle.Ninety || angle2 == ASV2Angle.OneEighty))
					return RoofWireLineType.Ridge;
				if ((angle0 == ASV2Angle.Ninety || angle0 == ASV2Angle.OneEighty) &&
					(angle1 == ASV2Angle.FortyFive || angle1 == ASV2Angle.OneThirtyFive) &&
					(angle2 == ASV2Angle.FortyFive || angle2 == ASV2Angle.OneThirtyFive))
					return RoofWireLineType.Valley;
			}
			return RoofWireLineType.Invalid;
		}
		/// <summary>
		/// A third edge of type Ridge or Valley sends all three to ValleyHipTop; any other type
		/// gives Invalid.
		/// </summary>
		private static RoofWireLineType GetLineType_UseAllLineTypes_FlatRidge_HipRidge(ASV2Edge flatRidge, ASV2Edge hipRidge, List<ASV2Edge> others, ASV2Edge unknown)
		{
			if (flatRidge == null || hipRidge == null)
				return RoofWireLineType.Invalid;
			if (others.Count > 0)
			{
				switch (others[0].LineType)
				{
				case RoofWireLineType.Ridge:
				case RoofWireLineType.Valley:
					others.Add(flatRidge);
					others.Add(hipRidge);
					return GetLineType_UseAllLineTypes_ValleyHipTop(others, unknown);
				default:
					return RoofWireLineType.Invalid;
				}
			}
			else
			{
				ASV2Angle angle0 = flatRidge.AngleBetween(hipRidge);
				ASV2Angle angle1 = flatRidge.AngleBetween(unknown);
				ASV2Angle angle2 = hipRidge.AngleBetween(unknown);
				// Flat ridge at 135 to the hip: an unknown that continues the hip gives Valley,
				// and one square to the ridge gives Ridge.
				if (angle0 == ASV2Angle.OneThirtyFive && angle1 == ASV2Angle.FortyFive && angle2 == ASV2Angle.OneEighty)
					return RoofWireLineType.Valley;
				if (angle0 == ASV2Angle.OneThirtyFive && angle1 == ASV2Angle.Ninety && angle2 == ASV2Angle.OneThirtyFive)
					return RoofWireLineType.Ridge;
			}
			return RoofWireLineType.Invalid;
		}
		/// <summary>
		/// A second Ridge goes to the triplet table as (flatRidge, other ridge, valley), keeping
		/// both flats ahead of the valley.
		/// </summary>
		private static RoofWireLineType GetLineType_UseAllLineTypes_FlatRidge_Valley(ASV2Edge flatRidge, ASV2Edge valley, List<ASV2Edge> others, ASV2Edge unknown)
		{
			if (flatRidge == null || valley == null)
				return RoofWireLineType.Invalid;
			if (others.Count > 0)
			{
				switch (others[0].LineType)
				{
				case RoofWireLineType.HipRidge:
					others.Add(flatRidge);
					others.Add(valley);
					return GetLineType_UseAllLineTypes_ValleyHipTop(others, unknown);
				case RoofWireLineType.Ridge:
					return GetLineType_UseAllLineTypes_FlatRidge_FlatRidge_Valley(flatRidge, others[0], valley, others.GetRange(1, others.Count - 1), unknown);
				case RoofWireLineType.Valley:
					others.Add(flatRidge);
					others.Add(valley);
					return GetLineType_UseAllLineTypes_OneAndAHalfGables_TwoGables(others, unknown);
				default:
					return RoofWireLineType.Invalid;
				}
			}
			else
			{
				ASV2Angle angle0 = flatRidge.AngleBetween(valley);
				ASV2Angle angle1 = flatRidge.AngleBetween(unknown);
				ASV2Angle angle2 = valley.AngleBetween(unknown);
				// The Ridge and HipRidge rows are tested before the looser Valley row, which would
				// otherwise also accept the HipRidge pattern.
				if (angle0 == ASV2Angle.FortyFive && angle1 == ASV2Angle.Ninety && angle2 == ASV2Angle.FortyFive)
					return RoofWireLineType.Ridge;
				if (angle0 == ASV2Angle.FortyFive && angle1 == ASV2Angle.OneThirtyFive && angle2 == ASV2Angle.OneEighty)
					return RoofWireLineType.HipRidge;
				if ((angle0 == ASV2Angle.FortyFive || angle0 == ASV2Angle.OneThirtyFive) &&
					(angle1 == ASV2Angle.FortyFive || angle1 == ASV2Angle.OneThirtyFive) &&
					(angle2 == ASV2Angle.OneEighty || angle2 == ASV2Angle.Ninety))
					return RoofWireLineType.Valley;
			}
			return RoofWireLineType.Invalid;
		}
		/// <summary>
		/// A third hip sends all three to FourHips, which needs exactly three hips besides the
		/// unknown.
		/// </summary>
		private static RoofWireLineType GetLineType_UseAllLineTypes_HipRidge_HipRidge(ASV2Edge hipRidge1, ASV2Edge hipRidge2, List<ASV2Edge> others, ASV2Edge unknown)
		{
			if (hipRidge1 == null || hipRidge2 == null)
				return RoofWireLineType.Invalid;
			if (others.Count > 0)
			{
				if (others[0].LineType == RoofWireLineType.HipRidge)
				{
					others.Add(hipRidge1);
					others.Add(hipRidge2);
					return GetLineType_UseAllLineTypes_FourHips(others, unknown);
				}
				else
					return RoofWireLineType.Invalid;
			}
			else
			{
				ASV2Angle angle0 = hipRidge1.AngleBetween(hipRidge2);
				ASV2Angle angle1 = hipRidge1.AngleBetween(unknown);
				ASV2Angle angle2 = hipRidge2.AngleBetween(unknown);
				// Two hips, and the unknown, all at 90 or 180 to each other, give HipRidge.
				if ((angle0 == ASV2Angle.OneEighty || angle0 == ASV2Angle.Ninety) &&
					(angle1 == ASV2Angle.OneEighty || angle1 == ASV2Angle.Ninety) &&
					(angle2 == ASV2Angle.OneEighty || angle2 == ASV2Angle.Ninety))
					return RoofWireLineType.HipRidge;
			}
			return RoofWireLineType.Invalid;
		}
		/// <summary>
		/// A third edge of type Ridge or HipRidge sends the group to ValleyHipTop.
		/// </summary>
		private static RoofWireLineType GetLineType_UseAllLineTypes_HipRidge_Valley(ASV2Edge hipRidge, ASV2Edge valley, List<ASV2Edge> others, ASV2Edge unknown)
		{
			if (hipRidge == null || valley == null)
				return RoofWireLineType.Invalid;
			if (others.Count > 0)
			{
				switch (others[0].LineType)
				{
				case RoofWireLineType.Ridge:
				case RoofWireLineType.HipRidge:
					others.Add(hipRidge);
					others.Add(valley);
					return GetLineType_UseAllLineTypes_ValleyHipTop(others, unknown);
				default:
					return RoofWireLineType.Invalid;
				}
			}
			else
			{
				ASV2Angle angle0 = hipRidge.AngleBetween(valley);
				ASV2Angle angle1 = hipRidge.AngleBetween(unknown);
				ASV2Angle angle2 = valley.AngleBetween(unknown);
				// A hip and valley in line, with the unknown at 135 to the hip and 45 to the
				// valley, give Ridge.
				if (angle0 == ASV2Angle.OneEighty && angle1 == ASV2Angle.OneThirtyFive && angle2 == ASV2Angle.FortyFive)
					return RoofWireLineType.Ridge;
			}
			return RoofWireLineType.Invalid;
		}
		/// <summary>
		/// A third edge of type Ridge sends the group to the gable table; with no third edge, two
		/// valleys square or straight with the unknown at 45 or 135 to both give Ridge.
		/// </summary>
		private static RoofWireLineType GetLineType_UseAllLineTypes_Valley_Valley(ASV2Edge valley1, ASV2Edge valley2, List<ASV2Edge> others, ASV2Edge unknown)
		{
			if (valley1 == null || valley2 == null)
				return RoofWireLineType.Invalid;
			if (others.Count > 0)
			{
				if (others[0].LineType == RoofWireLineType.Ridge)
				{
					others.Add(valley1);
					others.Add(valley2);
					return GetLineType_UseAllLineTypes_OneAndAHalfGables_TwoGables(others, unknown);
				}
				else
					return RoofWireLineType.Invalid;
			}
			else
			{
				ASV2Angle angle0 = valley1.AngleBetween(valley2);
				ASV2Angle angle1 = valley1.AngleBetween(unknown);
				ASV2Angle angle2 = valley2.AngleBetween(unknown);
				if ((angle0 == ASV2Angle.OneEighty || angle0 == ASV2Angle.Ninety) &&
					(angle1 == ASV2Angle.FortyFive || angle1 == ASV2Angle.OneThirtyFive) &&
					(angle2 == ASV2Angle.FortyFive || angle2 == ASV2Angle.OneThirtyFive))
					return RoofWireLineType.Ridge;
			}
			return RoofWireLineType.Invalid;
		}
		#endregion
		#region Edge Triplet to determine Line Type
		/// <summary>
		/// Two flat ridges plus a valley. A fourth neighbour of type Ridge or Valley goes to the
		/// gable table; any other type gives Invalid.
		/// </summary>
		private static RoofWireLineType GetLineType_UseAllLineTypes_FlatRidge_FlatRidge_Valley(ASV2Edge flatRidge1, ASV2Edge flatRidge2, ASV2Edge valley, List<ASV2Edge> others, ASV2Edge unknown)
		{
			if (flatRidge1 == null || flatRidge2 == null || valley == null)
				return RoofWireLineType.Invalid;
			if (others.Count > 0)
			{
				switch (others[0].LineType)
				{
				case RoofWireLineType.Ridge:
				case RoofWireLineType.Valley:
					others.Add(flatRidge1);
					others.Add(flatRidge2);
					others.Add(valley);
					return GetLineType_UseAllLineTypes_OneAndAHalfGables_TwoGables(others, unknown);
				default:
					return RoofWireLineType.Invalid;
				}
			}
			else
			{
				ASV2Angle angleFF = flatRidge1.AngleBetween(flatRidge2);
				ASV2Angle angleFV = flatRidge1.AngleBetween(valley);
				ASV2Angle angleFU = flatRidge1.AngleBetween(unknown);
				ASV2Angle angleSV = flatRidge2.AngleBetween(valley);
				ASV2Angle angleSU = flatRidge2.AngleBetween(unknown);
				ASV2Angle angleVU = valley.AngleBetween(unknown);
				// Ridges square to each other, each at 45 to the valley and 135 to the unknown,
				// with the unknown opposite the valley: HipRidge.
				if (angleFF == ASV2Angle.Ninety &&
					angleFV == ASV2Angle.FortyFive && angleFU == ASV2Angle.OneThirtyFive &&
					angleSV == ASV2Angle.FortyFive && angleSU == ASV2Angle.OneThirtyFive &&
					angleVU == ASV2Angle.OneEighty)
					return RoofWireLineType.HipRidge;
				else
				{
					// If that layout does not match, the three still get the gable test, which
					// accepts only Ridge and Valley edges.
					others.Add(flatRidge1);
					others.Add(flatRidge2);
					others.Add(valley);
					return GetLineType_UseAllLineTypes_OneAndAHalfGables_TwoGables(others, unknown);
				}
			}
		}
		/// <summary>
		/// Handles exactly three known edges: one flat ridge with a hip and a valley, or two flat
		/// ridges with one hip or one valley.
		/// </summary>
		private static RoofWireLineType GetLineType_UseAllLineTypes_ValleyHipTop(List<ASV2Edge> others, ASV2Edge unknown)
		{
			if (others.Count != 3)
				return RoofWireLineType.Invalid;
			ASV2Edge flatRidge1 = null;
			ASV2Edge flatRidge2 = null;
			ASV2Edge hipRidge = null;
			ASV2Edge valley = null;
			// A third flat ridge, a second hip, a second valley or any other type gives Invalid at
			// once.
			foreach (ASV2Edge edge in others)
			{
				switch (edge.LineType)
				{
				case RoofWireLineType.Ridge:
					if (flatRidge1 == null)
						flatRidge1 = edge;
					else if (flatRidge2 == null)
						flatRidge2 = edge;
					else
						return RoofWireLineType.Invalid;
					break;
				case RoofWireLineType.HipRidge:
					if (hipRidge != null)
						return RoofWireLineType.Invalid;
					hipRidge = edge;
					break;
				case RoofWireLineType.Valley:
					if (valley != null)
						return RoofWireLineType.Invalid;
					valley = edge;
					break;
				default:
					return RoofWireLineType.Invalid;
				}
			}
			// At least one flat ridge is required in every accepted layout.
			if (flatRidge1 == null)
				return RoofWireLineType.Invalid;
			if (flatRidge2 == null)
			{
				if (hipRidge == null || valley == null)
					return RoofWireLineType.Invalid;
				ASV2Angle angleFHV = flatRidge1.AngleBetween(hipRidge);
				ASV2Angle angleFVV = flatRidge1.AngleBetween(valley);
				ASV2Angle angleFU = flatRidge1.AngleBetween(unknown);
				ASV2Angle angleHVV = hipRidge.AngleBetween(valley);
				ASV2Angle angleHU = hipRidge.AngleBetween(unknown);
				ASV2Angle angleVU = valley.AngleBetween(unknown);
				// One flat ridge with the hip and valley in line (OneEighty): the unknown square
				// to the ridge and opposite-leaning to the hip gives Ridge.
				if (angleFHV == ASV2Angle.OneThirtyFive && angleFVV == ASV2Angle.FortyFive && angleFU == ASV2Angle.Ninety &&
					angleHVV == ASV2Angle.OneEighty && angleHU == ASV2Angle.OneThirtyFive && angleVU == ASV2Angle.FortyFive)
					return RoofWireLineType.Ridge;
				else
					return RoofWireLineType.Invalid;
			}
			else if (hipRidge == null)
			{
				if (valley == null)
					return RoofWireLineType.Invalid;
				ASV2Angle angleFF = flatRidge1.AngleBetween(flatRidge2);
				ASV2Angle angleFV = flatRidge1.AngleBetween(valley);
				ASV2Angle angleFU = flatRidge1.AngleBetween(unknown);
				ASV2Angle angleFV2 = flatRidge2.AngleBetween(valley);
				ASV2Angle angleFU2 = flatRidge2.AngleBetween(unknown);
				ASV2Angle angleVU = valley.AngleBetween(unknown);
				// Two square flat ridges with the unknown opposite the valley: HipRidge.
				if (angleFF == ASV2Angle.Ninety && angleFV == ASV2Angle.FortyFive && angleFU == ASV2Angle.OneThirtyFive &&
					angleFV2 == ASV2Angle.FortyFive && angleFU2 == ASV2Angle.OneThirtyFive && angleVU == ASV2Angle.OneEighty)
					return RoofWireLineType.HipRidge;
				else
					return RoofWireLineType.Invalid;
			}
			else if (valley == null)
			{
				ASV2Angle angleFF = flatRidge1.AngleBetween(flatRidge2);
				ASV2Angle angleFH = flatRidge1.AngleBetween(hipRidge);
				ASV2Angle angleFU = flatRidge1.AngleBetween(unknown);
				ASV2Angle angleFH2 = flatRidge2.AngleBetween(hipRidge);
				ASV2Angle angleFU2 = flatRidge2.AngleBetween(unknown);
				ASV2Angle angleHU = hipRidge.AngleBetween(unknown);
				// Two square flat ridges with the unknown opposite the hip: Valley.
				if (angleFF == ASV2Angle.Ninety && angleFH == ASV2Angle.OneThirtyFive && angleFU == ASV2Angle.FortyFive &&
					angleFH2 == ASV2Angle.OneThirtyFive && angleFU2 == ASV2Angle.FortyFive && angleHU == ASV2Angle.OneEighty)
					return RoofWireLineType.Valley;
				else
					return RoofWireLineType.Invalid;
			}
			return RoofWireLineType.Invalid;
		}
		/// <summary>
		/// Needs exactly three known hips; the unknown is tested as a fourth.
		/// </summary>
		private static RoofWireLineType GetLineType_UseAllLineTypes_FourHips(List<ASV2Edge> others, ASV2Edge unknown)
		{
			if (others.Count != 3)
				return RoofWireLineType.Invalid;
			ASV2Edge hip1 = others[0];
			ASV2Edge hip2 = others[1];
			ASV2Edge hip3 = others[2];
			if (hip1 == null || hip1.LineType != RoofWireLineType.HipRidge ||
				hip2 == null || hip2.LineType != RoofWireLineType.HipRidge ||
				hip3 == null || hip3.LineType != RoofWireLineType.HipRidge)
				return RoofWireLineType.Invalid;
			ASV2Angle angle12 = hip1.AngleBetween(hip2);
			ASV2Angle angle13 = hip1.AngleBetween(hip3);
			ASV2Angle angle1U = hip1.AngleBetween(unknown);
			ASV2Angle angle23 = hip2.AngleBetween(hip3);
			ASV2Angle angle2U = hip2.AngleBetween(unknown);
			ASV2Angle angle3U = hip3.AngleBetween(unknown);
			// The three rows are the three ways to pair four hips into two straight (OneEighty)
			// pairs with 90 between neighbours. Row one: hip1 opposite hip3, hip2 opposite the
			// unknown. Row two: hip1 opposite hip2. Row three: hip1 opposite the unknown.
			if ((angle12 == ASV2Angle.Ninety && angle13 == ASV2Angle.OneEighty && angle1U == ASV2Angle.Ninety && angle23 == ASV2Angle.Ninety && angle2U == ASV2Angle.OneEighty && angle3U == ASV2Angle.Ninety) ||
				(angle12 == ASV2Angle.OneEighty && angle13 == ASV2Angle.Ninety && angle1U == ASV2Angle.Ninety && angle23 == ASV2Angle.Ninety && angle2U == ASV2Angle.Ninety && angle3U == ASV2Angle.OneEighty) ||
				(angle12 == ASV2Angle.Ninety && angle13 == ASV2Angle.Ninety && angle1U == ASV2Angle.OneEighty && angle23 == ASV2Angle.OneEighty && angle2U == ASV2Angle.Ninety && angle3U == ASV2Angle.Ninety))
				return RoofWireLineType.HipRidge;
			return RoofWireLineType.Invalid;
		}
		/// <summary>
		/// Splits the group into flat ridges and valleys; any other type gives Invalid. The flat
		/// and valley groups are each checked for a consistent layout, then one angle decides the
		/// type.
		/// </summary>
		private static RoofWireLineType GetLineType_UseAllLineTypes_OneAndAHalfGables_TwoGables(List<ASV2Edge> others, ASV2Edge unknown)
		{
			List<ASV2Edge> flat = new List<ASV2Edge>();
			List<ASV2Edge> valley = new List<ASV2Edge>();
			foreach (ASV2Edge edge in others)
			{
				switch (edge.LineType)
				{
				case RoofWireLineType.Ridge:
					flat.Add(edge);
					break;
				case RoofWireLineType.Valley:
					valley.Add(edge);
					break;
				default:
					return RoofWireLineType.Invalid;
				}
			}
			// An edge in the Zero bucket with the unknown makes the whole group Invalid.
			if (others.Any(edge => edge == null || edge.AngleBetween(unknown) == ASV2Angle.Zero))
				return RoofWireLineType.Invalid;
			// Each pair of flat ridges is rejected if it falls in the Zero, 45 or 135 bucket;
			// other buckets such as 90 and 180 pass.
			for (int i = 0; i < flat.Count; ++i)
			{
				ASV2Edge edge0 = flat[i];
				if (edge0 == null)
					return RoofWireLineType.Invalid;
				for (int j = i + 1; j < flat.Count; ++j)
				{
					ASV2Edge edge1 = flat[j];
					if (edge1 == null)
						return RoofWireLineType.Invalid;
					ASV2Angle angle0 = edge0.AngleBetween(edge1);
					switch (angle0)
					{
					case ASV2Angle.Zero:
					case ASV2Angle.OneThirtyFive:
					case ASV2Angle.FortyFive:
						return RoofWireLineType.Invalid;
					}
				}
			}
			// The same pairwise rule is applied to the valleys.
			for (int i = 0; i < valley.Count; ++i)
			{
				ASV2Edge edge0 = valley[i];
				if (edge0 == null)
					return RoofWireLineType.Invalid;
				for (int j = i + 1; j < valley.Count; ++j)
				{
					ASV2Edge edge1 = valley[j];
					if (edge1 == null)
						return RoofWireLineType.Invalid;
					ASV2Angle angle0 = edge0.AngleBetween(edge1);
					switch (angle0)
					{
					case ASV2Angle.Zero:
					case ASV2Angle.OneThirtyFive:
					case ASV2Angle.FortyFive:
						return RoofWireLineType.Invalid;
					}
				}
			}
			// Only the first flat and the first valley are compared; they must not be square or in
			// line.
			if (flat.Count > 0 && valley.Count > 0)
			{
				ASV2Edge edge0 = flat[0];
				ASV2Edge edge1 = valley[0];
				if (edge0 == null || edge1 == null)
					return RoofWireLineType.Invalid;
				ASV2Angle angle = edge0.AngleBetween(edge1);
				if (angle == ASV2Angle.OneEighty || angle == ASV2Angle.Ninety)
					return RoofWireLineType.Invalid;
			}
			// A flat ridge decides first. Example: flat[0] at 90 to the unknown gives Ridge, and
			// at 45 it gives Valley. With no flat ridge, valley[0] decides with the results
			// reversed.
			if (flat.Count > 0)
			{
				ASV2Angle angle = flat[0].AngleBetween(unknown);
				if (angle == ASV2Angle.Ninety || angle == ASV2Angle.OneEighty)
					return RoofWireLineType.Ridge;
				else
					return RoofWireLineType.Valley;
			}
			else if (valley.Count > 0)
			{
				ASV2Angle angle = valley[0].AngleBetween(unknown);
				if (angle == ASV2Angle.Ninety || angle == ASV2Angle.OneEighty)
					return RoofWireLineType.Valley;
				else
					return RoofWireLineType.Ridge;
			}
			return RoofWireLineType.Invalid;
		}
		#endregion
		#endregion
		#region Get Line Type from multiple edges that include an unknown edge
		/// <summary>
		/// Another neighbour is also untyped. It is set to Ridge, HipRidge, Edge and Valley in
		/// turn, and each trial infers the unknown's type again and checks the whole vertex.
		/// </summary>
		private static RoofWireLineType GetLineType_Unknown(List<ASV2Edge> edges, ASV2Edge unknown)
		{
			// First throws if no edge is untyped; the only caller comes here after the same test
			// with Any.
			ASV2Edge undetermined = edges.First(e => e != null && e.LineType == RoofWireLineType.None);
			RoofWireLineType[] estimates = new RoofWireLineType[4];
			ASV2VertexType[] types = new ASV2VertexType[4];
			List<ASV2VertexType>[] lists = new List<ASV2VertexType>[4];
			undetermined.LineType = RoofWireLineType.Ridge;
			// The estimate is also written into unknown.LineType so that GetVertexType sees the
			// candidate. If a further untyped edge remains, this call recurses into
			// GetLineType_Unknown again.
			estimates[0] = unknown.LineType = GetLineType(edges, unknown);
			// The unknown is appended for the vertex check and removed by its last index, which
			// leaves edges as it was.
			edges.Add(unknown);
			types[0] = ASV2VertexTypeTree.GetVertexType(edges, out lists[0]);
			edges.RemoveAt(edges.Count - 1);
			// Reset so the next trial starts from an untyped unknown, as the tables expect.
			unknown.LineType = RoofWireLineType.None;
			undetermined.LineType = RoofWireLineType.HipRidge;
			estimates[1] = unknown.LineType = GetLineType(edges, unknown);
			edges.Add(unknown);
			types[1] = ASV2VertexTypeTree.GetVertexType(edges, out lists[1]);
			edges.RemoveAt(edges.Count - 1);
			unknown.LineType = RoofWireLineType.None;
			undetermined.LineType = RoofWireLineType.Edge;
			estimates[2] = unknown.LineType = GetLineType(edges, unknown);
			edges.Add(unknown);
			types[2] = ASV2VertexTypeTree.GetVertexType(edges, out lists[2]);
			edges.RemoveAt(edges.Count - 1);
			unknown.LineType = RoofWireLineType.None;
			undetermined.LineType = RoofWireLineType.Valley;
			estimates[3] = unknown.LineType = GetLineType(edges, unknown);
			edges.Add(unknown);
			types[3] = ASV2VertexTypeTree.GetVertexType(edges, out lists[3]);
			edges.RemoveAt(edges.Count - 1);
			unknown.LineType = RoofWireLineType.None;
			// Restores the undetermined edge, so the edge objects go back to the LineType they had
			// on entry.
			undetermined.LineType = RoofWireLineType.None;
			HashSet<RoofWireLineType> estimate_set = new HashSet<RoofWireLineType>();
			for (int i = 0; i < 4; ++i)
			{
				// A trial counts only if both the vertex type and the estimate are valid; the set
				// keeps each distinct estimate once.
				if (types[i] != ASV2VertexType.Invalid && estimates[i] != RoofWireLineType.Invalid)
					estimate_set.Add(estimates[i]);
			}
			if (estimate_set.Count == 0)
				return RoofWireLineType.Invalid;
			else if (estimate_set.Count == 1)
				return estimate_set.First();
			// Different candidates for the undetermined edge lead to different answers for the
			// unknown, so None.
			return RoofWireLineType.None;
		}
		#endregion

		/// <summary>
		/// Orders edges that share an endpoint by the polar angle of their direction away from that
		/// shared point. PrunePerimeterEdges uses this order to walk around the vertex.
		/// </summary>
		private class SortEdgesByAngle : Comparer<ASV2Edge>
		{
			public override int Compare(ASV2Edge e0, ASV2Edge e1)
			{
				// Nulls sort after every non-null edge.
				if (e0 == null && e1 == null)
					return 0;
				if (e0 == null)
					return 1;
				if (e1 == null)
					return -1;
				LineSeg seg0 = e0.LineSeg;
				LineSeg seg1 = e1.LineSeg;
				PointD start0 = seg0.P0;
				PointD end0 = seg0.P1;
				PointD start1 = seg1.P0;
				PointD end1 = seg1.P1;
				PointD dir0, dir1;
				// The endpoint the two segments share is tested in four combinations, and each
				// direction is taken from that endpoint outward. Segments with no shared endpoint
				// compare as equal.
				if (start0 == start1)
				{
					dir0 = PointD.NormalizedVectorXY(start0, end0);
					dir1 = PointD.NormalizedVectorXY(start1, end1);
				}
				else if (start0 == end1)
				{
					dir0 = PointD.NormalizedVectorXY(start0, end0);
					dir1 = PointD.NormalizedVectorXY(end1, start1);
				}
				else if (end0 == start1)
				{
					dir0 = PointD.NormalizedVectorXY(end0, start0);
					dir1 = PointD.NormalizedVectorXY(start1, end1);
				}
				else if (end0 == end1)
				{
					dir0 = PointD.NormalizedVectorXY(end0, start0);
					dir1 = PointD.NormalizedVectorXY(end1, start1);
				}
				else
					return 0;
				// Atan2 gives angles from -pi to pi: a direction (1,0) gives 0 and (0,1) gives
				// pi/2, so the first sorts before the second.
				double angle0 = Math.Atan2(dir0.Y, dir0.X);
				double angle1 = Math.Atan2(dir1.Y, dir1.X);
				// SktMathExt.LT decides the order; when neither angle is less than the other, the
				// edges compare as equal.
				if (SktMathExt.LT(angle0, angle1))
					return -1;
				if (SktMathExt.LT(angle1, angle0))
					return 1;
				return 0;
			}
		}
	}
}
