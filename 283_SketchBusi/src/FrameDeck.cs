/*
 * Lays out deck framing for each queued deck and turns the layout into take-off items.
 * AddFloorSection captures a deck's outline, holes, catalog choices and include flags. Execute
 * then runs each queued section in turn: it resets the per-section part lists and reloads the
 * plank, beam, post, joist and facing-board catalog items. It frames beams, joists, planks, end
 * boards and extra beam plies as line segments, adds posts and footings, and appends the take-off
 * lines to _materials. The queue is emptied after the run, so decks must be added again before the
 * next Execute. The public getters see only the last section's parts.
 */
using System;
using System.Collections.Generic;
using Sketch.Sys;
using Sketch.Interface.Extras;
using Sketch.Interface;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;

namespace Sketch.Busi
{
	[Serializable]
	public class FrameDeck : FrameBase, IDeckFramer
	{
		public const int CONCRETE = 5505;
		public const int POST_ANCHORS = 1322;

		/// <summary>
		/// Fallback sizes are applied only when a catalog item is missing and the host has no price
		/// list. With a price list present, a missing item makes the Add methods skip that part
		/// instead.
		/// </summary>
		private const double DEFAULT_JOIST_DEPTH = 190.5;
		private const double DEFAULT_JOIST_WIDTH = 1206.5;
		private const double DEFAULT_FACING_BOARD_DEPTH = 190.5;
		private const double DEFAULT_FACING_BOARD_WIDTH = 1206.5;
		private const double DEFAULT_BEAM_DEPTH = 190.5;
		private const double DEFAULT_BEAM_WIDTH = 1206.5;
		private const double DEFAULT_PLANK_DEPTH = 190.5;
		private const double DEFAULT_PLANK_WIDTH = 698.5;

		/// <summary>
		/// True only while beam sticks are cut in FrameBeams and AddExtraBeams, so that
		/// IntersectAddStick calls FramePosts for each beam piece it keeps.
		/// </summary>
		private bool _addPost = false;
		/// <summary>
		/// Non-null only during FrameJoists. It collects the indices of holes crossed since the
		/// last joist that crossed no hole; null turns off joist doubling for every other stick
		/// type.
		/// </summary>
		private HashSet<int> _pHolesSinceFullJoist = null;
		/// <summary>
		/// The joist doubled just before a run of hole-cut joists. When the next uncut joist is
		/// added, it is paired with that joist's double to place cross beams.
		/// </summary>
		private FramingItem _pPrevDblJoist = null;
		/// <summary>
		/// Catalog items reloaded for every section by Execute; any of them may be null when the
		/// host cannot resolve the persist name.
		/// </summary>
		private SKDDItem _plankItem;
		private SKDDItem _beamItem;
		private SKDDItem _postItem;
		private SKDDItem _joistItem;
		private SKDDItem _facingBoardItem;

		/// <summary>
		/// Per-section part lists, cleared at the start of each section. Items carry the section's
		/// ObjectID, and later steps (hangers, blocking, plies, footings) read the lists filled by
		/// earlier ones.
		/// </summary>
		private readonly FramingItems _joists = new FramingItems();
		private readonly FramingItems _joistHangers = new FramingItems();
		private readonly FramingItems _ledgerBolts = new FramingItems();
		/// <summary>
		/// Drawing planks keep the exact cut line inside the floor. _planks holds the same planks
		/// extended for the planking angle, and only _planks goes into the take-off.
		/// </summary>
		private readonly FramingItems _drawingPlanks = new FramingItems();
		private readonly FramingItems _planks = new FramingItems();
		private readonly FramingItems _posts = new FramingItems();
		private readonly FramingItems _beams = new FramingItems();
		private readonly FramingItems _facingBoard = new FramingItems();
		private readonly FramingItems _crossBeams = new FramingItems();
		private readonly FootingItems _footings = new FootingItems();
		/// <summary>
		/// Sections queued by AddFloorSection and consumed, then cleared, by Execute.
		/// </summary>
		private readonly List<DeckFloorSection> _floorSections = new List<DeckFloorSection>();

		public FrameDeck(IHost host, bool isMetric)
			: base(host, isMetric)
		{
			// Created once here; Execute clears it on every run, so it holds only the latest run's
			// take-off lines.
			this._materials = new TakeOffItemCollection();
		}

		//==========================================================
		public override bool Execute(Level pLevel, bool generateItems)
		{
			this._pLevel = pLevel;
			// Clearing here means GenerateItems pushes only what this run produced.
			this._materials.Clear();
			this._generateItems = generateItems;

			// Each section is framed independently; its lists are emptied first so parts from a
			// previous deck are neither counted nor intersected again.
			for (int i = 0; i < this._floorSections.Count; i++)
			{
				this._joists.Clear();
				this._joistHangers.Clear();
				this._ledgerBolts.Clear();
				this._planks.Clear();
				this._beams.Clear();
				this._crossBeams.Clear();
				this._drawingPlanks.Clear();
				this._facingBoard.Clear();
				this._footings.Clear();
				this._posts.Clear();

				DeckFloorSection section = this._floorSections[i];
				SktID roomID = section.deck.ID;
				string roomName = section.deck.Name;

				// Each catalog item is looked up by a tag prefix plus the section's chosen persist
				// name, scoped to the deck's ID and name.
				this._plankItem = this._iHost.LoadDDItemFromPersistName("SKDDDP", section.PlankType,
					(long)roomID, roomName);
				if (this._plankItem != null)
				{
					// A zero or negative plank width or depth is replaced so plank spacing and z
					// placement have a positive size to work with.
					if (SktMathExt.LE0(this._plankItem.Width))
					{
						this._plankItem.Width = DEFAULT_PLANK_WIDTH;
					}
					if (SktMathExt.LE0(this._plankItem.Depth))
					{
						this._plankItem.Depth = DEFAULT_PLANK_DEPTH;
					}
				}
				this._beamItem = this._iHost.LoadDDItemFromPersistName("SKDDDB", section.BeamType,
					(long)roomID, roomName);
				this._postItem = this._iHost.LoadDDItemFromPersistName("SKDDDFP", section.PostType,
					(long)roomID, roomName);
				this._joistItem = this._iHost.LoadDDItemFromPersistName("SKDDDJ", section.JoistType,
					(long)roomID, roomName);
				this._facingBoardItem = this._iHost.LoadDDItemFromPersistName("SKDDFB", section.FacingBoard,
					(long)roomID, roomName);

				// Take-off is produced only when the polygon could be framed (at least three
				// vertices).
				if (this.Execute(section))
				{
					this.ProduceTakeOffItems(section);
				}
			}
			this._floorSections.Clear();

			// Always reports success, even when some or all sections were skipped.
			return true;
		}

		public void GenerateItems(int grpID, bool removeOnly)
		{
			// Sends the collected _materials to the estimate under the DeckFraming algorithm;
			// removeOnly and the group ID are passed through unchanged.
			this.AddItemsToEstimate(AlgorithmType.DeckFraming, grpID, removeOnly);
		}

		//===================================================================
		private bool Execute(DeckFloorSection section)
		{
			// A polygon with fewer than three vertices encloses no area, so nothing is framed or
			// taken off.
			if (section.Poly.Count < 3)
			{
				return false;
			}
			// Reverses the section's polygon in place so every later geometry step sees
			// counter-clockwise winding.
			if (!section.Poly.IsCCWXY())
			{
				section.Poly.Reverse();
			}

			this.FrameDeckParts(section);

			// With FootingCountMethod the deck supplies a fixed post and footing count. Without
			// it, posts were already placed along each beam by FramePosts during FrameDeckParts,
			// and footings follow the post count.
			if (section.deck.FootingCountMethod)
			{
				this.ProducePostsAndFootings(section);
			}
			else
			{
				this.ProduceFootings(section);
			}

			return true;
		}

		private void ProducePostsAndFootings(DeckFloorSection section)
		{
			// Runs only for concrete footing construction in count mode; the second test repeats
			// the caller's condition.
			if (section.deck.DeckFootingConstruction != FootingConstructionID.FC_CONCRETE ||
				section.deck.FootingCountMethod == false)
			{
				return;
			}

			// Posts go first because AddFootings places one footing item at the base of every post
			// in _posts.
			this.AddPosts(section);
			this.AddFootings(section);
			this.AddPostAnchors(section);
		}

		/// <summary>
		/// Sets PerpVec to the deck orientation rotated by rotationAngle and OrientVec to that
		/// vector rotated a further 90 degrees. Sticks later run along OrientVec and are stepped
		/// along PerpVec, so beams (0), joists (90) and planks (planking angle) cross at the
		/// intended angles.
		/// </summary>
		private static void FindOrientation(DeckFloorSection section, double rotationAngle)
		{
			section.PerpVec = section.deck.Orientation;
			section.OrientVec = section.PerpVec;
			section.OrientVec = section.OrientVec.RotateXY(Angle.ToTurnDegrees(rotationAngle));
			section.PerpVec = section.OrientVec;
			section.OrientVec = section.OrientVec.RotateXY90();
		}

		//===================================================================
		private static double GetIntersectionLine(DeckFloorSection section, out LineSeg isectLine)
		{
			// Rotates a copy of the polygon so OrientVec lies along the axis and takes the top
			// edge of its bounding box. It then rotates that edge back, giving a line parallel to
			// OrientVec on one side of the deck.
			double orientationAngle = section.OrientVec.Angle;
			GeomD surface = new Polygon(section.Poly);
			surface.RotateXY(Angle.ToTurnDegrees(-orientationAngle));

			BoundingCube bc = surface.GetBoundingCube();
			isectLine = new LineSeg(bc.TopLeftXY, bc.TopRightXY);
			isectLine = isectLine.RotateXY(Angle.ToTurnDegrees(orientationAngle));

			// Extending both ends by the polygon's XY diagonal guarantees the line spans the whole
			// deck whatever its offset. The same diagonal is returned so callers can size the
			// stick count to cover the full width.
			bc = section.Poly.GetBoundingCube();
			double lenIsectLine = bc.DiagonalLengthXY;
			isectLine = isectLine.Extend(lenIsectLine, LineSeg.ExtendDirection.Both);

			return lenIsectLine;
		}

		private void FindSticks(DeckFloorSection section, int numSticks, LineSeg isectLine, LUMBER type)
		{
			// PerpVec must already be scaled to the stick spacing by the caller; each stick is the
			// previous line moved by one PerpVec. The return value of each cut is ignored.
			LineSeg workingLine = isectLine;
			for (int i = 0; i < numSticks; i++)
			{
				LineSeg stickLine = workingLine;
				IntersectAddStick(section, stickLine, type);
				workingLine = workingLine.Translate(section.PerpVec);
			}
		}

		private bool IntersectAddStick(DeckFloorSection section, LineSeg isectLine, LUMBER type)
		{
			return this.IntersectAddStick(section, isectLine, type, null);
		}

		/// <summary>
		/// Cuts one infinite-like stick against the floor outline, holes and optionally beams, then
		/// keeps each span whose midpoint lies inside the floor and outside every hole. Example:
		/// outline crossings at t=0 and t=10 and hole crossings at t=4 and t=6 give spans 0-4, 4-6
		/// and 6-10; 4-6 lies in the hole and is dropped.
		/// </summary>
		private bool IntersectAddStick(DeckFloorSection section, LineSeg isectLine, LUMBER type, FramingItems addedItems)
		{
			GeomD isectPoints = new GeomD();
			bool rval = false;

			// All kept pieces take the z of the stick's start point before the Add methods reset z
			// for their part type.
			PointD zPoint = isectLine.P0;

			// When beams sit in the joist plane, joists are also broken at beam center lines, and
			// every such piece gets a hanger at both ends.
			bool isectBeams = (type == LUMBER.JOIST && section.deck.BeamFraming == DeckBeamFraming.InJoists);
			HashSet<int> intersectedHoles;
			if (this.GetIntersectionPoints(section, isectLine, isectBeams, isectPoints, out intersectedHoles))
			{
				bool doubleUp = false;
				// Joist doubling runs only during FrameJoists with JoistFraming holes. The first
				// hole-cut stick doubles the previous joist and hole indices accumulate. The next
				// stick that crosses no hole triggers doubleUp, which doubles its first kept piece
				// and places cross beams between the two doubles.
				if (this._pHolesSinceFullJoist != null && section.HoleFraming == DeckHoleFraming.JoistFraming)
				{
					if (intersectedHoles.Count > 0)
					{
						this._pHolesSinceFullJoist.UnionWith(intersectedHoles);
						if (this._pPrevDblJoist == null)
						{
							this._pPrevDblJoist = this.DoubleUpPreviousJoist(section);
						}
					}
					else if (this._pPrevDblJoist != null)
					{
						doubleUp = true;
					}
				}

				// Touching contacts can report the same vertex from two sides; duplicates would
				// otherwise create zero-length spans between consecutive points.
				isectPoints.RemoveDuplicatePointsXY();
				// Ordering by position along the stick is what makes each consecutive pair a span.
				this.SortIntersectionPointsByT(isectLine, isectPoints);

				// GetSide(j) joins point j to point j+1, so the loop stops one short of the last
				// point and never forms a span wrapping back to the first.
				for (int i = isectPoints.Count - 1, j = 0; j < i; j++)
				{
					LineSeg line = isectPoints.GetSide(j);
					line = line.SetZs(zPoint.Z);
					PointD midPoint = line.GetMidPoint();
					if (IsPtInsideFloorPoly(section, midPoint))
					{
						FramingItem itm = null;
						rval = true;
						if (type == LUMBER.JOIST)
						{
							itm = this.AddJoist(section, line);
							if (isectBeams)
							{
								this.AddJoistHangers(section, itm, 2);
							}

							// Only the first kept piece of the uncut stick is doubled, because
							// doubleUp is reset here and the hole set is emptied for the next run.
							if (doubleUp)
							{
								FramingItem prevItm2 = this.DoubleUpPreviousJoist(section);
								this.AddCrossBeams(section, this._pHolesSinceFullJoist, this._pPrevDblJoist, prevItm2);
								this._pPrevDblJoist = null;
								doubleUp = false;
								this._pHolesSinceFullJoist.Clear();
							}
						}
						else if (type == LUMBER.PLANK)
						{
							itm = this.AddDrawingPlank(section, line);
							double plankingAngle = section.deck.PlankingAngle;
							FramingItem fi = new FramingItem();
							fi.Material = this._plankItem;
							// Half the plank width drives the end extension; the fixed value
							// applies only when there is no plank item.
							double plankWidth = 381.0;
							if (fi.Material != null)
							{
								plankWidth = fi.GetActualWidth() / 2.0;
							}
							// Planks laid at an angle are lengthened at both ends by half-width
							// divided by tan(angle), so their cut corners reach the deck edge.
							// Example: half-width 50 at 45 degrees adds 50 to each end; near 90
							// degrees the extension shrinks toward zero.
							if (!SktMathExt.EQ0(plankingAngle))
							{
								double tanLen = Math.Abs(plankWidth / Math.Tan(Angle.DegToRad(plankingAngle)));
								line = line.Extend(tanLen, LineSeg.ExtendDirection.Both);
							}
							this.AddPlank(section, line);
						}
						else if (type == LUMBER.BEAM)
						{
							itm = this.AddBeam(section, line);
							if (this._addPost) this.FramePosts(section, line);
						}
						else if (type == LUMBER.FACING_BOARD)
						{
							itm = this.AddFacingBoard(section, line);
						}
						// addedItems lets FrameBeams gather the beam pieces of one stick for
						// blocking; pieces without a stored item are not collected.
						if (addedItems != null && itm != null) addedItems.Add(itm);
					}
				}
			}

			// True when at least one span survived the inside test, which AddExtraBeams uses to
			// stop adding posts.
			return rval;
		}
		//===================================================================


		private void FrameDeckParts(DeckFloorSection section)
		{
			// Order matters. Beams come first because in-joist framing and blocking use _beams.
			// End boards follow the joists because AddLedgerJoistHangers scans _joists. Plies come
			// last and shift beams that the joists were already cut against.
			this.FrameBeams(section);
			this.FrameJoists(section);
			this.FramePlanks(section);
			this.FrameEndBoards(section);
			this.FrameBeamsAddPlys(section);
		}

		//===================================================================
		private void FrameEndBoards(DeckFloorSection section)
		{
			foreach (Wall wall in section.deck.GetWalls())
			{
				// Arced walls get no end board, ledger or facing board.
				if (wall.IsArcedWall)
				{
					continue;
				}

				// A ledger is stored as a joist along the wall's surface line facing this deck,
				// bolted along its length. It gets joist hangers only when beams are neither in
				// the joist plane nor absent.
				if (wall.EndBoardFraming == DeckEndBoardFraming.Ledger)
				{
					LineSeg line = GetEndBoardLine(section, wall);
					FramingItem itm = this.AddJoist(section, line);
					this.AddLedgerBolts(section, itm);
					if (section.deck.BeamFraming != DeckBeamFraming.InJoists &&
						section.deck.BeamFraming != DeckBeamFraming.None)
					{
						this.AddLedgerJoistHangers(section, itm);
					}

				}
				else if (wall.EndBoardFraming == DeckEndBoardFraming.Fascia ||
					wall.EndBoardFraming == DeckEndBoardFraming.Beam)
				{
					// Fascia and beam end boards both add a rim joist and a facing board on the
					// same line; beam end boards also get a beam from AddExtraBeams.
					LineSeg line = GetEndBoardLine(section, wall);
					this.AddJoist(section, line);
					this.AddFacingBoard(section, line);
				}
			}

			this.FrameFacingBoardsInHole(section);
		}

		//===================================================================
		private void AddLedgerBolts(DeckFloorSection section, FramingItem pLedgerItem)
		{
			// A zero bolt spacing means no ledger bolts are placed.
			double spacing = section.deck.LedgerBoltSpacing;
			if (SktMathExt.EQ0(spacing))
			{
				return;
			}

			// The bolt item code comes from the ledger material's additional item tagged for lag
			// bolts; bolt width comes from the price list and stays 0 without one.
			string ledgerBoltHItmNum = pLedgerItem.Material.GetAdditionalItemCode("SKDDDJ_LAG");
			FramingItem fiLedgerBoltTempl = new FramingItem();
			fiLedgerBoltTempl.ObjectID = section.ObjectID;
			fiLedgerBoltTempl.Material = new SKDDItem("SKDDDJ_LAG", ledgerBoltHItmNum, this.Translator);

			double ledgerBoltHWidth = 0d;
			IPriceList pl = this._iHost.GetIPriceList(false);
			if (pl != null)
			{
				ledgerBoltHWidth = SKDDTags.GetItemWidth(pl, ledgerBoltHItmNum);
			}

			PointD pDir = pLedgerItem.CenterLine.GetVector();
			PointD ldgStickP0 = pLedgerItem.CenterLine.P0;
			
			// Bolts need to be inset a bit, looks better
			double ldgStickWidth = pLedgerItem.GetActualWidth();
			// Bolts are placed in two rows, a quarter of the ledger width above and below its
			// center.
			double zPlane1 = ldgStickP0.Z + ldgStickWidth / 4;
			double zPlane2 = ldgStickP0.Z - ldgStickWidth / 4;

			// create a line segment from the center line of the ledger
			// and locate it away from the edge by one half the width of the
			// ledger bolt...
			// then we're going to create perpendicular bars to the ledger
			// and along this line segment
			PointD horiz = pDir.RotateXY90() * (ledgerBoltHWidth / 2);
			// Builds a short bar across the ledger, starting half a bolt width off the center line
			// and resized to one bolt width back across it, so each bolt is drawn perpendicular to
			// the ledger.
			PointD ledBoltBarP0 = ldgStickP0 + horiz;
			horiz = horiz.ScaledVector(-ledgerBoltHWidth);
			PointD ledBoltBarP1 = ledBoltBarP0 + horiz;

			LineSeg ledBoltBarLine = new LineSeg(ledBoltBarP0, ledBoltBarP1);

			// We are going to start by locating ledger bolts a certain distance
			// from the end of the ledger board

			double lenLDGItem = pLedgerItem.CenterLine.GetLength();
			// Bolt count fits whole spacings into the ledger length, and the leftover is split
			// evenly between both ends. Example: length 1000 and spacing 400 give 3 bolts with 100
			// at each end.
			int numBolts = (int)(lenLDGItem / spacing) + 1;
			double xtraLen = (lenLDGItem - (spacing * (numBolts - 1))) / 2.0;
			double lenFromLdgEP = fiLedgerBoltTempl.GetActualWidth() * 2;
			bool triedTrimAfter = false;
			// If the end margin is less than two bolt widths it is raised to that minimum. The
			// last bolt is then pulled back so it keeps the same margin from the far end.
			if (SktMathExt.LT(xtraLen, lenFromLdgEP))
			{
				xtraLen = lenFromLdgEP;
				triedTrimAfter = true;
			}

			pDir *= xtraLen;

			ledBoltBarLine = ledBoltBarLine.Translate(pDir);

			// Now we need to cut the offset scalar vector by the item
			// spacing so as not to repeat ourselves

			pDir = pDir.ScaledVector(spacing);

			// now for each ledger bolt required for this span
			// add a ledger bolt...
			do
			{
				// Two bolts are added per pass, each a new item copied from the template, once at
				// each z plane.
				FramingItem ledgerBoltItem = new FramingItem(fiLedgerBoltTempl);
				ledgerBoltItem.CenterLine = ledBoltBarLine.SetZs(zPlane1);
				_ledgerBolts.Add(ledgerBoltItem);

				ledgerBoltItem = new FramingItem(fiLedgerBoltTempl);
				ledgerBoltItem.CenterLine = ledBoltBarLine.SetZs(zPlane2);
				_ledgerBolts.Add(ledgerBoltItem);

				numBolts--;
				ledBoltBarLine = ledBoltBarLine.Translate(pDir);
				// Before the final pass the bar is stepped back by twice the margin. Example:
				// length 1000, spacing 500, bolt width 20: margin raised to 40, pairs at 40, 540
				// and 960.
				if (numBolts == 1 && triedTrimAfter)
				{
					pDir = pDir.ScaledVector(-2 * xtraLen);
					ledBoltBarLine = ledBoltBarLine.Translate(pDir);
				}
			}
			while (numBolts > 0);
		}

		/// <summary>
		/// Add the ledger joist hangers to a ledger line based upon
		/// the intersection of the joists with the ledger
		/// </summary>
		/// <param name="section"></param>
		/// <param name="ledgerItem"></param>
		private void AddLedgerJoistHangers(DeckFloorSection section, FramingItem ledgerItem)
		{
			// walk the joists and determine if they intersect
			// the ledger item

			int numJoists = this._joists.Count;
			// Only joists whose center line crosses the ledger in XY get a hanger, placed at the
			// joist end nearer the crossing.
			PointD ldgP0 = ledgerItem.CenterLine.P0;
			PointD ldgP1 = ledgerItem.CenterLine.P1;

			for (int i = 0; i < numJoists; i++)
			{
				FramingItem itemJoist = this._joists[i];

				PointD pIntersection;
				uint numTimes;
				bool hasTouchingSegments;

				if (itemJoist.CenterLine.IntersectsXY(ledgerItem.CenterLine, out numTimes,
					out hasTouchingSegments, out pIntersection))
				{
					PointD p0 = itemJoist.CenterLine.P0;
					PointD p1 = itemJoist.CenterLine.P1;
					int end = 0;
					double dist0 = p0.Distance2D(pIntersection);
					double dist1 = p1.Distance2D(pIntersection);
					if (dist0 > dist1)
					{
						end = 1;
					}
					// Crossings within 10 * 25.4 of either ledger end get no hanger.
					if (ldgP0.Distance2D(pIntersection) > 10 * 25.4 &&
						ldgP1.Distance2D(pIntersection) > 10 * 25.4)
					{
						AddJoistHangers(section, itemJoist, end);
					}
				}
			}
		}

		/// <summary>
		/// For holes that needed facing boards a special case
		/// call is made to build facing boards all around...
		/// This is kept apart from the ledger board ends.
		/// </summary>
		/// <param name="section"></param>
		private void FrameFacingBoardsInHole(DeckFloorSection section)
		{
			// With hole framing off, hole edges get no facing boards here.
			if (section.HoleFraming == DeckHoleFraming.None)
			{
				return;
			}

			// This call requires holes to gen their own facing boards...
			int numHolePolys = section.HolePolys.Count;
			if (numHolePolys > 0)
			{
				for (int holeNum = 0; holeNum < numHolePolys; holeNum++)
				{
					Polygon holePoly = section.HolePolys[holeNum];
					for (int sideNum = 0; sideNum < holePoly.Count; sideNum++)
					{
						LineSeg line = holePoly.GetSide(sideNum);
						// Hole sides already carrying a cross beam (checked by
						// FrameBase.LineOnBeam) are left without a facing board.
						if (!LineOnBeam(line, this._crossBeams))
						{
							AddFacingBoard(section, line);
						}
					}
				}
			}
		}

		private void FrameJoists(DeckFloorSection section)
		{
			// A 90 degree turn makes joists run perpendicular to the beams framed at 0 degrees.
			FindOrientation(section, 90.0);

			LineSeg isectLine;
			double isectLineLen = GetIntersectionLine(section, out isectLine);

			// Stick count covers the whole diagonal at the joist spacing. Example: diagonal 5000
			// and spacing 400 give 13 sticks.
			int numSticks = (int)((isectLineLen / FramingItem.FRMC_GetInSKU(section.Center, this._isMetric)) + 1);
			section.PerpVec = section.PerpVec.ScaledVector(FramingItem.FRMC_GetInSKU(section.Center, this._isMetric));
			// The first joist is moved one spacing off the bounding-box edge instead of sitting on
			// it.
			isectLine = isectLine.Translate(section.PerpVec);

			// Hole tracking is switched on only for the joist pass and switched off afterwards, so
			// planks and beams never trigger doubling.
			this._pHolesSinceFullJoist = new HashSet<int>();
			this._pPrevDblJoist = null;
			this.FindSticks(section, numSticks, isectLine, LUMBER.JOIST);
			this._pHolesSinceFullJoist = null;
		}

		private void FramePlanks(DeckFloorSection section)
		{
			double plankingAngle = section.deck.PlankingAngle;
			// Planks are laid by the deck's planking angle rather than relative to the beams.
			FindOrientation(section, plankingAngle);

			double isectLineLen;
			LineSeg isectLine;
			isectLineLen = GetIntersectionLine(section, out isectLine);

			FramingItem fi = new FramingItem();
			fi.Material = this._plankItem;
			// Without a plank item, planking proceeds on fallback sizes only when there is no
			// price list; with a price list the section gets no planks at all.
			if (fi.Material == null)
			{
				if (this._iHost.GetIPriceList(false) == null)
				{
					// oops could not create planking - no plank item in database
					// and no pricelist to fall back on.

					// do our best....
					SKDDItem setItem = new SKDDItem("SKDDDP", "",Translator);
					setItem.Width = DEFAULT_PLANK_WIDTH;
					setItem.Depth = DEFAULT_PLANK_DEPTH;

					fi.Material = setItem;
				}
				else
				{
					// dude the planking profile is messed up...
					return;
				}
			}
			section.OrientVec = section.OrientVec.Normalize();
			PointD delta = section.OrientVec * (fi.GetActualWidth() / 2);
			isectLine = isectLine.Translate(delta);
			// Each plank advances by its width plus the deck's spacing gap, and a zero step would
			// make the count divide by zero. Example: width 140 and gap 5 step 145, so a diagonal
			// of 2900 gives 21 sticks.
			double deltaMove = fi.GetActualWidth() + section.deck.PlankingSpacingDist;
			if (SktMath.CompareDoubles(deltaMove, 0) == 0)
			{
				return; // can't decipher item OR item spacing is zero
			}
			int numSticks = (int)(isectLineLen / deltaMove + 1);
			section.PerpVec = section.PerpVec.ScaledVector(deltaMove);
			this.FindSticks(section, numSticks, isectLine, LUMBER.PLANK);
		}

		private void FrameBeams(DeckFloorSection section)
		{
			// Beams run along the base orientation; joists are turned 90 degrees from this.
			FindOrientation(section, 0);

			LineSeg stick;
			double isectLineLen = GetIntersectionLine(section, out stick);

			// Beam spacing comes from the section's FloorBeamSpacing setting converted by
			// FramingItem.FRMBC_GetInSKU for the unit system.
			double deckBeamSpacing = FramingItem.FRMBC_GetInSKU(section.FloorBeamSpacing, this._isMetric);
			int numSticks = (int)((isectLineLen / deckBeamSpacing) + 1);
			section.PerpVec = section.PerpVec.ScaledVector(deckBeamSpacing);
			stick = stick.Translate(section.PerpVec);
			for (int i = 0; i < numSticks; i++)
			{
				LineSeg workingStick = stick;
				// Posts are wanted only for these regular beam sticks, so the flag wraps just this
				// cut.
				this._addPost = true; // <========== See good section about posts
				FramingItems addedBeams = new FramingItems();
				this.IntersectAddStick(section, workingStick, LUMBER.BEAM, addedBeams);
				this._addPost = false;
				// Blocking is built from just this stick's beam pieces.
				if (section.deck.BeamFraming == DeckBeamFraming.UnderJoistsWithBlocking)
				{
					this.AddJoistBlocking(section, addedBeams);
				}
				stick = stick.Translate(section.PerpVec);
			}
			// Extra beams come after the regular grid so that end-board and hole beams are added
			// on top of it.
			this.AddExtraBeams(section);
		}

		// Add additional plys to beams...
		// good post contains more on posts...
		private void FrameBeamsAddPlys(DeckFloorSection section)
		{
			// A single-member beam needs no extra plies.
			int numPlys = section.deck.NumBeamMembers;
			if (numPlys <= 1)
			{
				return;
			}

			// the beams that we add will offset by the beam depth
			FramingItem frasmeItm = new FramingItem();
			frasmeItm.Material = this._beamItem;
			if (frasmeItm.Material == null)
			{
                // this is just an item not having an
                // associated tag string... 
                // NOT GOOD...
                return;
			}
			double beamDepth = frasmeItm.GetActualDepth();

			FindOrientation(section, 0);
			PointD perpVec = section.PerpVec.Normalize();

			// move out the existing beam by 1/2 of numPlys minus...
			PointD pAdjustMove = perpVec;
			// Existing beams are shifted back by half the extra plies so the group centers on the
			// original line. Example: 3 plies of depth 50 shift the beam by -50, then plies at 0
			// and +50.
			perpVec *= -(((beamDepth * numPlys) / 2.0) - (beamDepth / 2.0));
			pAdjustMove *= beamDepth;

			// Only beams present before this loop are processed, so the plies added inside it are
			// not offset and multiplied again.
			int begPatch = this._beams.Count;
			int count = 0;
			while (count < begPatch)
			{
				FramingItem beamstick = this._beams[count];
				if (beamstick.ObjectID == section.ObjectID)
				{
					beamstick.CenterLine = beamstick.CenterLine.Translate(perpVec);
					LineSeg line = beamstick.CenterLine;

					for (int i = 1; i < numPlys; i++)
					{
						line = line.Translate(pAdjustMove);
						this.AddBeam(section, line);
					}
				}
				count++;
			}
		}
		
		//===================================================================
		// This is a good portion of code dealing with the part of the frame
		// algorithm that builds posts.  See flow identification from
		// section.deck.DeckFootingConstruction
		//===================================================================
		private void FramePosts(DeckFloorSection section, LineSeg stick)
		{
			this.FramePosts(section, stick, false);
		}

		private void FramePosts(DeckFloorSection section, LineSeg stick, bool oneEndOnly)
		{
			// Posts along beams are placed only for concrete footings when the deck does not use a
			// fixed footing count.
			if (section.deck.DeckFootingConstruction != FootingConstructionID.FC_CONCRETE ||
				section.deck.FootingCountMethod == true)
			{
				return;
			}

			FramingItem beam = new FramingItem();
			double pfd = section.deck.FootingPostSpacing;

			beam.Material = this._beamItem;
			if (beam.Material == null)
			{
				return;
			}
			// The post tops sit one beam width below the floor elevation, and posts run down
			// PostDepth from there.
			double beamWidth = beam.GetActualWidth();

			beam.Material = this._postItem;
			if (beam.Material == null)
			{
				return;
			}
			double postWidth = beam.GetActualWidth();
			double zVal = section.FloorElev - (beamWidth);
			double len = stick.GetLength();
			int numOfPosts = 0;
			if (pfd != 0.0)
			{
				// Number of bays is the beam length over post spacing rounded up, or 0 when
				// spacing is 0. The intermediate post count is one less, but never negative.
				numOfPosts = (int)Math.Ceiling(len / pfd);
			}
			int numOfPostsC = ((numOfPosts - 1) > 0) ? (numOfPosts - 1) : 0;

			PointD sP = stick.P0;
			PointD cP = stick.P0;

			cP = cP.SetZ(zVal);
			sP = sP.SetZ(zVal - section.deck.PostDepth);
			LineSeg line = new LineSeg(sP, cP);

			// create endpost1 posts
			PointD sP1 = stick.P1;
			PointD cP1 = stick.P1;

			cP1 = cP1.SetZ(zVal);
			sP1 = sP1.SetZ(zVal - section.deck.PostDepth);
			LineSeg line1 = new LineSeg(sP1, cP1);

			// if onceOnly than don't add second post...
			if (oneEndOnly)
			{
				this.AddPost(section, line);
				return;
			}

			LineSeg usLeftLine = line;
			// End posts are moved one post width inward from each beam end.
			PointD pntTrans = stick.GetVector() * postWidth;
			line = line.Translate(pntTrans);

			// add the first post
			this.AddPost(section, line);

			line1 = line1.Translate(-pntTrans);
			this.AddPost(section, line1);

			// A beam shorter than the spacing gets only its two end posts.
			if (len < pfd)
			{
				// no more posts needed
				return;
			}

			// Intermediate posts fall at whole multiples of the spacing from the un-inset start.
			// Posts within two post widths of the far end post are dropped. Example: length 3700,
			// spacing 1800, post width 100: candidates at 1800 and 3600, and 3600 is skipped.
			PointD workingTrans = stick.GetVector() * pfd;

			for (int count = 0; count < numOfPostsC; count++)
			{
				// add the next post
				usLeftLine = usLeftLine.Translate(workingTrans);
				PointD p0 = usLeftLine.P0;
				PointD p1 = line1.P0;
				if (p0.Distance2D(p1) > (postWidth * 2))
				{
					this.AddPost(section, usLeftLine);
				}
			}
		}

		/// <summary>
		/// This is a special function to call just
		/// for the pair of cantilevered and/or
		/// holed piers/beams
		/// </summary>
		/// <param name="section"></param>
		private void AddExtraBeams(DeckFloorSection section)
		{
			// With no beam item no extra beams or their posts are produced.
			if (_beamItem == null) return;

			foreach (Wall wall in section.deck.GetWalls())
			{
				// Cantilevers need to add extra beams
				Transform ts = wall.ElevationTrans;
				FramingItem fi = new FramingItem();
				fi.Material = this._beamItem;
				LineSeg line;

				// Extra plies of an end-board beam step along the wall normal by one beam depth
				// each.
				PointD translateDir = wall.GetNormal() * fi.GetActualDepth();
				
				if (wall.EndBoardFraming == DeckEndBoardFraming.Beam)
				{
					// The wall's surface line is moved by the wall's elevation transform before
					// being cut like any beam stick.
					line = GetEndBoardLine(section, wall);
					line = line.Transform(ts);
					this._addPost = true;
					// Posts are enabled for the first member; once it yields a piece the flag is
					// cleared so later plies add no posts.
					if (IntersectAddStick(section, line, LUMBER.BEAM))
					{
					// we don't need to add a post at the end of a cantilever
					// because the cantilever is probably to resting on a post the
					// other side...
						this._addPost = false;
					}

					for (int i = 1; i < section.deck.NumBeamMembers; i++)
					{
						line = line.Translate(translateDir);
						this.IntersectAddStick(section, line, LUMBER.BEAM);
					}
				}
			}

			int numPolys = section.HolePolys.Count;

			// With cross-beam hole framing every hole side becomes a beam with one post at its
			// start.
			if (numPolys > 0 && section.HoleFraming == DeckHoleFraming.CrossBeams)
			{
				for (int holeNum = 0; holeNum < numPolys; holeNum++)
				{
					Polygon holePoly = section.HolePolys[holeNum];
					for (int sideNum = 0; sideNum < holePoly.Count; sideNum++)
					{
						LineSeg line = holePoly.GetSide(sideNum);
						this.AddBeam(section, line);
						this.FramePosts(section, line, true);
					}
				}
			}
		}

		//==================================================================================
		private void AddJoistBlocking(DeckFloorSection section, FramingItems beams)
		{
			double joistSpacing = FramingItem.FRMC_GetInSKU(section.Center, this._isMetric);
			// Joist spacing under 10 * 25.4 disables blocking.
			if (joistSpacing < (10 * 25.4))
			{
				return;
			}

			int numBeams = beams.Count;
			for (int i = 0; i < numBeams; i++)
			{
				FramingItem beamItem = beams[i];
				double beamItemLen = beamItem.CenterLine.GetLength();
				// A beam piece no longer than the spacing gets one blocking joist along its whole
				// length.
				if (beamItemLen <= joistSpacing)
				{
					this.AddJoist(section, beamItem.CenterLine);
					continue;
				}

				PointD dir = beamItem.CenterLine.GetVector() * joistSpacing;
				PointD p0 = beamItem.CenterLine.P0;
				PointD p1 = p0 + dir;
				LineSeg line = new LineSeg(p0, p1);

				int numJoists = 1;
				// Blocking pieces one spacing long are laid end to end while the next multiple
				// stays under the beam length.
				while (joistSpacing * numJoists < beamItemLen)
				{
					this.AddJoist(section, line);
					line = line.Translate(dir);
					numJoists++;
				}
				numJoists--;

				// The leftover piece is added only when longer than 15 * 25.4. Example: beam 1000
				// and spacing 400 give pieces 0-400 and 400-800, leaving 200, which is too short
				// to add.
				double extra = beamItemLen - (numJoists * joistSpacing);
				if (extra > 15 * 25.4)
				{
					dir = dir.ScaledVector(extra);
					p0 = line.P0;
					p1 = p0 + dir;
					line = new LineSeg(p0, p1);
					this.AddJoist(section, line);
				}
			}
		}

		//===================================================================
		private void AddPost(DeckFloorSection section, LineSeg post)
		{
			FramingItem fi = new FramingItem();
			fi.Material = _postItem;
			// Without a post item nothing is stored, so footings and anchors based on _posts see
			// no post here.
			if (fi.Material == null)
			{
				return;
			}
			fi.ObjectID = section.ObjectID;
			fi.CenterLine = post;
			this._posts.Add(fi);
		}

		private void AddFooting(DeckFloorSection section, LineSeg footing)
		{
			FootingItem ftg = new FootingItem();
			ftg._Material = section.FootingType;
			ftg._height = section.deck.FootingDepth;
			ftg._diameter = section.deck.FootingDiameter;
			ftg._ObjectID = section.deck.ID;
			// Footings sit at the post line's P0, which the post builders set to the bottom of the
			// post.
			PointD footPoint = footing.P0;
			ftg._TopPoint = footPoint;
			this._footings.Add(ftg);
		}

		private void AddCrossBeams(DeckFloorSection section, IEnumerable<int> holes, FramingItem pJoist1, FramingItem pJoist2)
		{
			// We are looking to add a cross beam adjacent to each
			// particular hole corner that has not a complete joist...
			PointD ptL1, ptL2;
			// FrameBase.GetClosestPt supplies two points near the crossed holes along the first
			// doubled joist. Each yields a cross beam if a perpendicular line reaches the second
			// doubled joist.
			GetClosestPt(pJoist1, holes, section, out ptL1, out ptL2);

			LineSeg beamLine;

			// There are two possibilities of cross beam passing through line 1...
			if (FrameBase.GetPerpIntersectingLine(ptL1, pJoist1.CenterLine, pJoist2.CenterLine, out beamLine))
			{
				this.AddCrossBeam(section, beamLine);
			}

			if (FrameBase.GetPerpIntersectingLine(ptL2, pJoist1.CenterLine, pJoist2.CenterLine, out beamLine))
			{
				this.AddCrossBeam(section, beamLine);
			}
		}

		private bool GetIntersectionPoints(DeckFloorSection section, LineSeg line, bool isectBeams, GeomD intersectPoints, out HashSet<int> intersectedHoles)
		{
			// The hole set is rebuilt on every call, so an empty set means this stick crossed no
			// hole edge.
			intersectedHoles = new HashSet<int>();

			//===========================================================
			// Find intersections with the floor polygon
			int numFloorSegments = section.Poly.Count;
			for (int i = 0; i < numFloorSegments; i++)
			{
				LineSeg segment = section.Poly.GetSide(i);
				PointD isectPoint;
				uint times;
				bool hasTouch;
				// A clean crossing adds one point; a touching contact adds both ends of the
				// outline side.
				if (line.IntersectsXY(segment, out times, out hasTouch, out isectPoint))
				{
					intersectPoints.AddPoint(isectPoint);
				}
				else if (hasTouch)
				{
					// we have two points probably need both...
					isectPoint = segment.P0;
					intersectPoints.AddPoint(isectPoint);
					isectPoint = segment.P1;
					intersectPoints.AddPoint(isectPoint);
				}
			}
			//===========================================================
			// Find intersections with the deck beams - if wanted
			if (isectBeams)
			{
				int numBeams = this._beams.Count;
				for (int bNum = 0; bNum < numBeams; bNum++)
				{
					FramingItem beamItem = this._beams[bNum];
					// Only beams belonging to this section split the stick.
					if (beamItem.ObjectID == section.ObjectID)
					{
						PointD intersectPoint;
						uint times;
						bool hasTouch;
						if (line.IntersectsXY(beamItem.CenterLine, out times, out hasTouch, out intersectPoint))
						{
							intersectPoints.AddPoint(intersectPoint);
						}
						else if (hasTouch)
						{
							// we have two points probably need both...
							intersectPoint = beamItem.CenterLine.P0;
							intersectPoints.AddPoint(intersectPoint);
							intersectPoint = beamItem.CenterLine.P1;
							intersectPoints.AddPoint(intersectPoint);
						}
					}
				}
			}
			//===========================================================
			// Find hole intersections
			if (!isectBeams || section.HoleFraming != DeckHoleFraming.CrossBeams)
			{
				int numHolePolys = section.HolePolys.Count;
				for (int holeNum = 0; holeNum < numHolePolys; holeNum++)
				{
					Polygon holePoly = section.HolePolys[holeNum];
					for (int sideNum = 0; sideNum < holePoly.Count; sideNum++)
					{
						LineSeg segment = holePoly.GetSide(sideNum);
						PointD intersectPoint;
						uint times;
						bool hasTouch;
						if (line.IntersectsXY(segment, out times, out hasTouch, out intersectPoint))
						{
							intersectPoints.AddPoint(intersectPoint);
							intersectedHoles.Add(holeNum);
						}
					}
				}
			}

			// False when the stick misses the deck entirely, which makes IntersectAddStick add
			// nothing.
			return intersectPoints.Count != 0;
		}

		private static bool IsPtInsideFloorPoly(DeckFloorSection section, PointD pt)
		{
			// A point counts as floor only when it is inside the outline and outside every hole.
			if (!section.Poly.IsPtInside(pt))
			{
				return false;
			}
			int numHolePolys = section.HolePolys.Count;
			for (int holeNum = 0; holeNum < numHolePolys; holeNum++)
			{
				if (section.HolePolys[holeNum].IsPtInside(pt))
				{
					return false;
				}
			}
			return true;
		}

		private FramingItem AddJoist(DeckFloorSection section, LineSeg joist)
		{
			FramingItem joistItem = new FramingItem();

			joistItem.Material = this._joistItem;
			// With a price list present but no joist item, the returned item is neither stored nor
			// given a center line.
			if (joistItem.Material == null)
			{
				if (this._iHost.GetIPriceList(false) == null)
				{
					// oops - no joist padlock and no pricelist to fall back on
					// do our best
					SKDDItem setItem = new SKDDItem("SKDDDJ", "", this.Translator);
					setItem.Width = DEFAULT_JOIST_WIDTH;
					setItem.Depth = DEFAULT_JOIST_DEPTH;
					joistItem.Material = setItem;
				}
				else
				{
					// dude it's your price list that's corrupt... 
					// you decide a good course of action in response to
					// this message.
					return joistItem;
				}
			}
			joistItem.ObjectID = section.ObjectID;

			// MaxLength is the beam spacing rounded and divided by 1524 or 5000 by unit system; a
			// spacing of 3048 gives 2.0 when not metric.
			double next = SktMath.RoundDoubleToInt(FramingItem.FRMBC_GetInSKU(section.FloorBeamSpacing,
				this._isMetric));
			if (!this._isMetric)
			{
				next /= 1524.0;
			}
			else
			{
				next /= 5000.0;
			}

			joistItem.MaxLength = next;

			double zLevel = 0.0;
			// The joist's width is used as its vertical size, centering it half a width below the
			// floor elevation.
			zLevel = section.FloorElev - (joistItem.GetActualWidth() / 2.0);

			joistItem.CenterLine = joist.SetZs(zLevel);
			this._joists.Add(joistItem);
			return joistItem;
		}

		/// <summary>
		/// Add joist hangers for a given joist - all joists have them because
		/// the beams are below them in z space
		/// </summary>
		/// <param name="section"></param>
		/// <param name="pJoist"></param>
		/// <param name="ends"></param>
		private void AddJoistHangers(DeckFloorSection section, FramingItem pJoist, int ends)
		{
			// ends == 2 adds hangers at end 1 then end 0; any other value adds one hanger at that
			// end index.
			int iters = (ends == 2) ? 2 : 1;
			for (int i = iters; i > 0; i--)
			{
				FramingItem jh = new FramingItem();
				string jitemName = pJoist.Material.GetAdditionalItemCode("SKDDDJ_HNGR");
				jh.Material = new SKDDItem("SKDDDJ_HNGR", jitemName, this.Translator);

				jh.ObjectID = section.ObjectID;

				int whichEnd = (ends == 2) ? i - 1 : ends;
				PointD ptEnd = pJoist.CenterLine.GetPoint(whichEnd);
				PointD dir = pJoist.CenterLine.GetVector();
				// At end 1 the direction is reversed so the hanger always points into the joist,
				// one hanger depth long.
				if (whichEnd == 1)
				{
					dir = -dir;
				}
				dir = dir.ScaledVector(jh.GetActualDepth());
				PointD newPt = ptEnd + dir;

				double hangerWidth = jh.GetActualWidth();
				double joistWidth = pJoist.GetActualWidth();
				// Centers the hanger vertically on the joist. Example: joist width 184 and hanger
				// width 140 lower it by 22.
				double zOffset = (joistWidth - hangerWidth) / 2;

				// center the joist hanger over the joist using the
				// width of the joist hanger and the width of the joist
				jh.CenterLine = new LineSeg(ptEnd, newPt);
				jh.CenterLine = jh.CenterLine.SetZs(ptEnd.Z - zOffset);

				this._joistHangers.Add(jh);
			}
		}

		/// <summary>
		/// Function replicates the previous joist one directly above it to meet deck code for
		/// joists on edge of holes
		/// </summary>
		/// <returns>FramingItem</returns>
		private FramingItem DoubleUpPreviousJoist(DeckFloorSection section)
		{
			if (this._joists.Count == 0)
			{
				return null;
			}

			// The most recently added joist is the one beside the hole.
			FramingItem pPreviousJoist = this._joists[this._joists.Count - 1];
			if (pPreviousJoist == null)
			{
				return null;
			}

			double previousJoistDepth = pPreviousJoist.GetActualDepth();
			// translate one up there - 
			LineSeg prevJoistLine = pPreviousJoist.CenterLine;
			// The vectors are turned in XY, so the existing joist shifts half its depth to one
			// side and a new joist is added half a depth to the other side, keeping the pair
			// centered on the old line.
			PointD zUp = pPreviousJoist.CenterLine.GetVector() * (previousJoistDepth / 2);
			PointD zDown = zUp;
			zUp = zUp.RotateXYMinus90();
			zDown = zDown.RotateXY90();

			// We just move the joist and add nethe joist
			pPreviousJoist.CenterLine = pPreviousJoist.CenterLine.Translate(zUp);

			// We move the line and add the joist
			prevJoistLine = prevJoistLine.Translate(zDown);

			return this.AddJoist(section, prevJoistLine);
		}

		private FramingItem AddFacingBoard(DeckFloorSection section, LineSeg facingBoard)
		{
			FramingItem fbItem = new FramingItem();

			fbItem.Material = this._facingBoardItem;
			// Same fallback rule as joists: fallback sizes without a price list, nothing stored
			// with one.
			if (fbItem.Material == null)
			{
				if (this._iHost.GetIPriceList(false) == null)
				{
					SKDDItem setItem = new SKDDItem("SKDDFB", "", this.Translator);
					setItem.Width = DEFAULT_FACING_BOARD_WIDTH;
					setItem.Depth = DEFAULT_FACING_BOARD_DEPTH;

					fbItem.Material = setItem;
				}
				else
				{
					// be sure to check your price list...
					return fbItem;
				}
			}
			fbItem.ObjectID = section.ObjectID;

			// FInd the necessary z level to place the facing board
			double zLivel = 0.0;
			// Facing boards are centered half their width below the floor elevation, like joists.
			zLivel = section.FloorElev - (fbItem.GetActualWidth() / 2.0);

			fbItem.CenterLine = facingBoard.SetZs(zLivel);
			this._facingBoard.Add(fbItem);
			return fbItem;
		}

		private FramingItem AddBeam(DeckFloorSection section, LineSeg beam)
		{
			FramingItem fbBeam = new FramingItem();
			fbBeam.Material = this._beamItem;
			// With a price list present but no beam item the beam is not stored.
			IPriceList pl = this._iHost.GetIPriceList(false);
			if (fbBeam.Material == null)
			{
                // In the case that the beam is not found in the library or
                // the library does not have the correct profile support
                // then we need to gather the profile information from
                // the pricelist (if it exists)

                // If the profile information is not in the database OR in the
                // pricelist then so be it....

                // Again - we want this object around in case we need it
                // if it is not body kicks - there is no sense in finding the
                // beam width and depth
				if (pl == null)
				{
					SKDDItem setItem = new SKDDItem("SKDDDB", "", this.Translator);
					setItem.Width = DEFAULT_BEAM_WIDTH;
					setItem.Depth = DEFAULT_BEAM_DEPTH;

					fbBeam.Material = setItem;
				}
				else
				{
					// beam width messed up in profiles
					return fbBeam;
				}
			}
			fbBeam.ObjectID = section.ObjectID;
			fbBeam.CenterLine = beam;
			// Stored before its z is set; the same instance is adjusted afterwards.
			this._beams.Add(fbBeam);
			// Find the necessary z level to place the beam...
			double joistWidth = 0.0;
			// Beams under the joists drop a further joist width, using the joist item, a fixed
			// width with a price list, or the fallback width without one.
			if (section.deck.BeamFraming == DeckBeamFraming.UnderJoists ||
				section.deck.BeamFraming == DeckBeamFraming.UnderJoistsWithBlocking)
			{
				FramingItem fsJoist = new FramingItem();
				fsJoist.Material = this._joistItem;
				joistWidth = 1016.0;
				if (fsJoist.Material != null)
				{
					joistWidth = fsJoist.GetActualWidth();
				}
				else if (pl == null)
				{
					joistWidth = DEFAULT_JOIST_WIDTH;
				}
			}
			fbBeam.CenterLine = fbBeam.CenterLine.SetZs(section.FloorElev - (fbBeam.GetActualWidth() / 2.0)
				- joistWidth);

			return fbBeam;
		}

		private void AddCrossBeam(DeckFloorSection section, LineSeg beamLine)
		{
			FramingItem cbItem = new FramingItem();

			// Cross beams use the joist material and are skipped when there is none.
			cbItem.Material = this._joistItem;
			if (cbItem.Material == null)
			{
				return;
			}
			cbItem.ObjectID = section.ObjectID;

			double zLevel = 0.0;
			zLevel = section.FloorElev - (cbItem.GetActualWidth() / 2.0);

			cbItem.CenterLine = beamLine.SetZs(zLevel);
			this._crossBeams.Add(cbItem);
		}

		private void AddPlank(DeckFloorSection section, LineSeg plank)
		{
			FramingItem fsPlank = new FramingItem();
			fsPlank.Material = this._plankItem;

			if (fsPlank.Material == null)
			{
				if (this._iHost.GetIPriceList(false) == null)
				{
					SKDDItem setItem = new SKDDItem("SKDDDP", "", this.Translator);
					setItem.Width = DEFAULT_PLANK_WIDTH;
					setItem.Depth = DEFAULT_PLANK_DEPTH;

					fsPlank.Material = setItem;
				}
				else
				{
					// check the planking profile 
					return;
				}
			}

			fsPlank.ObjectID = section.ObjectID;
			double zLevel = 0.0;
			// Planks sit on top of the floor elevation, centered half their depth above it.
			zLevel = section.FloorElev + (fsPlank.GetActualDepth() / 2);

			fsPlank.CenterLine = plank.SetZs(zLevel);
			this._planks.Add(fsPlank);
		}

		private FramingItem AddDrawingPlank(DeckFloorSection section, LineSeg plank)
		{
			FramingItem fsPlank = new FramingItem();
			fsPlank.Material = this._plankItem;
			if (fsPlank.Material == null)
			{
				// Drawing planks have no fallback; without a plank item an unstored item is
				// returned.
				return fsPlank;
			}

			fsPlank.ObjectID = section.ObjectID;
			double zLevel = 0.0;
			zLevel = section.FloorElev + (fsPlank.GetActualDepth() / 2);

			fsPlank.CenterLine = plank.SetZs(zLevel);
			this._drawingPlanks.Add(fsPlank);

			return fsPlank;
		}

		private void ProduceTakeOffItems(DeckFloorSection section)
		{
			// The include flags from AddFloorSection decide what reaches the take-off; geometry is
			// still built for drawing either way.
			if (section.addJoist)
			{
				this.ProduceFrameItems(this._joists);
				// Hangers and ledger bolts are counted one each rather than cut from stock
				// lengths.
				this.ProduceFrameItemsEach(this._joistHangers); // <============
				this.ProduceJoistLabor(section, this._joists);
				this.ProduceFrameItemsEach(this._ledgerBolts); // <============
			}
			if (section.addBeam) this.ProduceFrameItems(this._beams);
			if (section.addJoist)
			{
				this.ProduceFrameItems(this._crossBeams);
				this.ProduceJoistLabor(section, this._crossBeams);
			}
			if (section.addPlanking)
			{
				this.ProduceFrameItems(this._planks);
				this.ProducePlankLabor(section);
			}
			// In count mode posts were already added by AddPosts, so skipping them here avoids
			// counting them twice.
			if (section.addPost && !section.deck.FootingCountMethod) this.ProduceFrameItems(this._posts);
			if (section.addFacing) this.ProduceFrameItems(this._facingBoard);

			// Collates the whole accumulated collection after each section.
			this._materials.Collate();
		}

		private void ProduceFrameItems(FramingItems items)
		{
			FramingItemCutter fic = new FramingItemCutter();
			// Linear parts go through FramingItemCutter, which turns the list into take-off items
			// using the host.
			TakeOffItemCollection toic = fic.GetTakeOffItems(items, this._iHost, false);
			this._materials.AddRange(toic);
		}

		private void ProduceFrameItemsEach(FramingItems items)
		{
			int count = items.Count;
			for (int i = 0; i < count; i++)
			{
				FramingItem fi = items[i];
				TakeOffItem toi = new TakeOffItem(this._isMetric);
				// Items without a material produce no line.
				if (fi.Material != null)
				{
					toi.Code = fi.Material.ItemCode;
					toi.Desc = fi.Material.DisplayName;
					toi.LinIDs = "";
					toi.ObjectID = fi.ObjectID;
					toi.Qty = 1;
					toi.Unit = TakeOffItemUnit.EA;
					this._materials.Add(toi);
				}
			}
		}

		/// <summary>
		/// For DECK joists and/or beams - we produce labor on this quantity
		/// </summary>
		/// <param name="section"></param>
		/// <param name="materialItems"></param>
		private void ProduceJoistLabor(DeckFloorSection section, FramingItems materialItems)
		{
			int count = materialItems.Count;
			for (int i = 0; i < count; i++)
			{
				FramingItem fi = materialItems[i];
				double len = fi.GetLength();
				// Every stored joist and cross beam has a material, since AddJoist and
				// AddCrossBeam only store items that have one. Parts whose labor item is missing
				// or codeless add no labor.
				SKDDItem swItem = fi.Material.GetAdditionalItem(SKDDTags.GetLaborTag(fi.Material.TagName));
				if ((swItem != null) && !String.IsNullOrEmpty(swItem.ItemCode))
				{
					TakeOffItem toic = new TakeOffItem(this._isMetric);
					toic.Code = swItem.ItemCode;
					toic.Desc = swItem.DisplayName;
					toic.LinIDs = "";
					toic.ObjectID = fi.ObjectID;

					if (!this._isMetric)
					{
						// Labor quantity is length divided by 1524 or 5000 by unit system; a
						// 3048-long joist gives 2 when not metric.
						toic.Qty = len / 1524;
					}
					else
					{
						toic.Qty = len / 5000;
					}

					toic.Unit = TakeOffItemUnit.LF;
					toic.IsLabor = true;
					toic.LaborDesc = swItem.DisplayName;
					this._materials.Add(toic);
				}
			}
		}

		private void ProducePlankLabor(DeckFloorSection section)
		{
			if (this._plankItem == null)
			{
				return;
			}

			SKDDItem itmLabor = this._plankItem.GetAdditionalItem(SKDDTags.GetLaborTag(this._plankItem.TagName));
			if (itmLabor == null || String.IsNullOrEmpty(itmLabor.ItemCode))
			{
				return;
			}
			TakeOffItem toic = new TakeOffItem(this._isMetric);
			toic.Code = itmLabor.ItemCode;
			toic.Desc = itmLabor.DisplayName;
			toic.LinIDs = "";
			toic.ObjectID = section.ObjectID;
			toic.IsLabor = true;
			toic.LaborDesc = itmLabor.DisplayName;
            // Evaluate the square footage variable stored in the deck.
            string sfarearchtag = section.deck.FormatLongVarName("SF");
		    double sfarea = 0.0d;
		    // One labor line per section is added, sized from the deck's SF variable, or 0 when
		    // the variable cannot be evaluated.
		    if (section.deck.GetVariable(sfarearchtag, out sfarea, null, false) == true)
		    {
                toic.Qty = sfarea;
		    }
		    else
		    {
                toic.Qty = 0.0d;
		    }
			toic.Unit = TakeOffItemUnit.SF;
			this._materials.Add(toic);
		}

		//==================================================================================
		private void ProduceFootings(DeckFloorSection section)
		{
			if (section.deck.DeckFootingConstruction != FootingConstructionID.FC_CONCRETE ||
				section.deck.FootingCountMethod == true)
			{
				return;
			}

			// Here the posts placed along beams determine both the footing and the anchor count.
			this.AddFootings(section, this._posts.Count);
			this.AddPostAnchors(section, this._posts.Count);
		}

		private void AddPostAnchors(DeckFloorSection section)
		{
			this.AddPostAnchors(section, section.deck.FootingNum);
		}

		private void AddFootings(DeckFloorSection section)
		{
			this.AddFootings(section, section.deck.FootingNum);
		}

		private void AddPosts(DeckFloorSection section)
		{
			FramingItemCutter cutter = new FramingItemCutter();

			// Count mode spreads the deck's fixed number of posts along the first beam, or along
			// the room polygon's first side when there are no beams.
			int numPosts = section.deck.FootingNumPosts;
			FramingItem temp = new FramingItem();

			temp.Material = this._beamItem;
			double beamWidth = 0.5 * 1016.0;
			if (temp.Material != null)
			{
				beamWidth = temp.GetActualWidth();
			}

			temp.Material = this._postItem;
			double postWidth = 0.5 * 1016.0;
			if (temp.Material != null)
			{
				postWidth = temp.GetActualWidth();
			}

			double jWidth = 0.0;

			if (section.deck.BeamFraming == DeckBeamFraming.UnderJoists ||
				section.deck.BeamFraming == DeckBeamFraming.UnderJoistsWithBlocking)
			{
				temp.Material = this._joistItem;
				jWidth = 0.5 * 1016.0;
				if (temp.Material != null)
				{
					jWidth = temp.GetActualWidth();
				}
			}

			// Post tops sit below the beam, and below the joists as well when beams hang under
			// them.
			double zVal = section.FloorElev - (beamWidth + jWidth);
			GeomD room = section.deck.GetRoomPolygon(false, false);
			PointD p0 = room.P0;
			PointD p1 = room.P1;
			LineSeg line;
			if (this._beams.Count > 0)
			{
				line = this._beams[0].CenterLine;
			}
			else
			{
				line = new LineSeg(p0, p1);
			}
			// Posts are spaced at length over count after a one-post-width inset. Example: beam
			// 6000, 3 posts, width 100 give posts at 100, 2100 and 4100; a count of 0 adds none.
			double longBeamLen = line.GetLength() / numPosts;
			PointD sP = line.P0;
			PointD cP = line.P0;

			cP = cP.SetZ(zVal);
			sP = sP.SetZ(zVal - section.deck.PostDepth);
			LineSeg stick = new LineSeg(sP, cP);

			if (numPosts > 0)
			{
				PointD pntTrans = line.GetVector() * postWidth;
				stick = stick.Translate(pntTrans);
				this.AddPost(section, stick);
			}

			PointD deltaTrans = line.GetVector() * longBeamLen;

			for (int i = 1; i < numPosts; i++)
			{
				// add the next post
				stick = stick.Translate(deltaTrans);
				this.AddPost(section, stick);
			}

			TakeOffItemCollection postTakeOffs = cutter.GetTakeOffItems(this._posts, this._iHost, false);

			// Post take-off is added here in count mode because ProduceTakeOffItems leaves posts
			// out in this mode.
			if (section.addPost)
			{
				this._materials.AddRange(postTakeOffs);
			}
		}
		//==================================================================================
		private void AddPostAnchors(DeckFloorSection section, int numCaps)
		{
			if (this._iHost.GetIPriceList(false) == null)
			{
				return;
			}

			FramingItem temp = new FramingItem();
			temp.Material = this._postItem;
			double localPostWidth = 0.5 * 1016.0;
			if (temp.Material != null)
			{
				localPostWidth = temp.GetActualWidth();
			}
			bool isFoot;
			if (!this._isMetric)
			{
				// The post width decides between the SKDDDA4 and SKDDDA6 anchor tags, matched
				// against 508 or 500 by unit system.
				isFoot = localPostWidth.EQ(508);
			}
			else
			{
				isFoot = localPostWidth.EQ(500);
			}

			TakeOffItem toic = new TakeOffItem(this._isMetric);
			// Get first profile title - ONLY reason - ONLY one post anchor
			// profile...
			SKDDItem swItem = this._iHost.GetIPriceList(false).GetTaggedPLSingleItem(isFoot ? "SKDDDA4" :
				"SKDDDA6", this.ProfileCode, this.Translator);
			if (swItem != null)
			{
				toic.Code = swItem.ItemCode;
				toic.Desc = swItem.DisplayName;
				toic.LinIDs = "";
				toic.ObjectID = section.deck.ID;
				// One line with the whole anchor count, added only when footings are included.
				toic.Qty = numCaps;
				toic.Unit = TakeOffItemUnit.EA;

				if (section.addFooting)
				{
					this._materials.Add(toic);
				}
			}
		}

		private void AddFootings(DeckFloorSection section, int numFootings)
		{
			double footingDeepEA, footingWidthEA;
			if (!this._isMetric)
			{
				footingDeepEA = section.deck.FootingDepth / 1524;
				footingWidthEA = ((section.deck.FootingDiameter / 1524) / 2);
			}
			else
			{
				footingDeepEA = section.deck.FootingDepth / 5000;
				footingWidthEA = ((section.deck.FootingDiameter / 5000) / 2);
			}

			// Each footing is a cylinder of radius half the diameter and the given depth, after
			// dividing by 1524 or 5000. Example, not metric: depth 3048 and diameter 1524 give
			// about 1.571 each; 4 footings total 6.283, divided by 27 about 0.233.
			double footingCubicEA = Math.PI * (footingWidthEA * footingWidthEA) * footingDeepEA;
			double footingTotalCubic = numFootings * footingCubicEA;

			TakeOffItem toic = new TakeOffItem(this._isMetric);
			toic.Code = FootingMaterial.GetCode(section.deck.FootingType);
			IPriceList pl = this._iHost.GetIPriceList(false);
			IPLItem plItem = (pl != null) ? pl.GetPLItem(toic.Code) : null;
			string plItemDesc = (plItem != null) ? plItem.Description : String.Empty;
			toic.Desc = plItemDesc;
			toic.LinIDs = "";
			toic.ObjectID = section.deck.ID;
			if (!this._isMetric)
			{
				// FOOT3
				toic.Qty = footingTotalCubic / (3.0 * 3.0 * 3.0);
			}
			else
			{
				//M3
				toic.Qty = footingTotalCubic;
			}

			toic.Unit = TakeOffItemUnit.CF;

			if (section.addFooting)
			{
				this._materials.Add(toic);
			}

			// Add all the footings to the takeoff section
			int count = this._posts.Count;
			// Footing drawing items follow _posts, one per post, regardless of numFootings.
			for (int i = 0; i < count; i++)
			{
				FramingItem post = this._posts[i];
				this.AddFooting(section, post.CenterLine);
			}
		}

		//==================================================================================
		public void AddFloorSection(Deck pDeck)
		{
			DeckFloorSection section = new DeckFloorSection();
			section.deck = pDeck;
			section.Poly = pDeck.InteriorPolygon;
			Polygons holes = new Polygons();
			
			// Holes come from sectors flagged as holes and from hole shapes on the deck surface.
			foreach (Sector cutOutVar in pDeck.GetSectors())
			{
				if (cutOutVar.Hole)
				{
					Polygon poly0 = cutOutVar.InteriorPolygon;
					holes.Add(poly0);
				}
			}
			foreach (Shape holeShape in ShapeIterator.GetShapesOnSurface(pDeck))
			{
				if (holeShape.Hole)
				{
					holes.Add(holeShape.GetPolygon());
				}
			}
			section.JoistType = pDeck.JoistType;
			section.PlankType = pDeck.PlankingType;
			section.BeamType = pDeck.BeamType;
			section.FacingBoard = pDeck.FacingBoardType;
			section.FloorBeamSpacing = pDeck.DeckBeamSpacing;
			section.PostType = pDeck.PostType;
			section.FootingType = pDeck.FootingType;
			section.addJoist = section.addBeam = section.addFacing =
				section.addFooting = section.addPlanking =
				section.addPost = true;

			IPriceList pl = this._iHost.GetIPriceList(false);
			// A missing or NONE_OPTION type still gets the price list default so geometry can be
			// drawn, but that part is left out of the take-off.
			if (String.IsNullOrEmpty(section.PlankType) || section.PlankType == "NONE_OPTION")
			{
				section.PlankType = (pl != null)
					? pl.GetDefaultPersistName("SKDDDP", this.ProfileCode, this.Translator)
					: "NONE_OPTION";
				section.addPlanking = false;
			}
			if (String.IsNullOrEmpty(section.JoistType) || section.JoistType == "NONE_OPTION")
			{
				section.JoistType = (pl != null)
					? pl.GetDefaultPersistName("SKDDDJ", this.ProfileCode, this.Translator)
					: "NONE_OPTION";
				section.addJoist = false;
			}
			if (String.IsNullOrEmpty(section.BeamType) || section.BeamType == "NONE_OPTION")
			{
				section.BeamType = (pl != null)
					? pl.GetDefaultPersistName("SKDDDB", this.ProfileCode, this.Translator)
					: "NONE_OPTION";
				section.addBeam = false;
			}
			if (String.IsNullOrEmpty(section.FacingBoard) || section.FacingBoard == "NONE_OPTION")
			{
				section.FacingBoard = (pl != null)
					? pl.GetDefaultPersistName("SKDDFB", this.ProfileCode, this.Translator)
					: "NONE_OPTION";

				// don't put the facing boards in the takeoff
				section.addFacing = false;
			}
			if (String.IsNullOrEmpty(section.PostType) || section.PostType == "NONE_OPTION")
			{
				section.PostType = (pl != null)
					? pl.GetDefaultPersistName("SKDDDFP", this.ProfileCode, this.Translator)
					: "NONE_OPTION";

				// don't put the posts in the takeoff
				section.addPost = false;
			}
			if (section.FootingType == FootingMaterialID.None)
			{
				// don't show the footings in the takeoff
				section.addFooting = false;
			}

			section.Center = pDeck.GetFloorCenters();
			section.HoleFraming = pDeck.HoleFraming;
			section.HolePolys.AddRange(holes);

			double floorElev = pDeck.GetLevel().FloorElev + pDeck.FloorLevelOffset;
			section.FloorElev = floorElev;
			section.ObjectID = pDeck.ID;
			PointD orientVec = pDeck.FloorFrameOrientation;
			// The deck's frame orientation is copied only when non-zero.
			if (!orientVec.X.EQ0() || !orientVec.Y.EQ0())
			{
				section.OrientVec = orientVec;
			}
			// Cleaning the outline removes tails, duplicate points and colinear sides, which would
			// otherwise add extra intersection points; z is then set to the floor elevation.
			section.Poly.TrimTails();
			section.Poly.RemoveDuplicatePointsXY();
			section.Poly.CoalesceColinearSidesXY();
			section.Poly.SetZs(floorElev);
			this._floorSections.Add(section);
		}

		private static LineSeg GetEndBoardLine(DeckFloorSection section, Wall pWall)
		{
			// Uses the wall surface on the side that faces this deck.
			int side = pWall.GetSide(section.deck.ID);
			return pWall.GetSurfaceLine(side);
		}


		[Serializable]
		protected class DeckFloorSection : FrameBase.FloorSection
		{
			public Deck deck;
			public FramingCenterID Center;
			public string JoistType;
			public string BeamType;
			public string FacingBoard;
			public string PlankType;
			public string PostType;
			public FootingMaterialID FootingType;
			public bool DoHoleBeams = false;
			public FramingCenterBeamID FloorBeamSpacing;
			public DeckHoleFraming HoleFraming;
			public PointD OrientVec;
			public PointD PerpVec;
			public bool addJoist;
			public bool addBeam;
			public bool addFacing;
			public bool addFooting;
			public bool addPlanking;
			public bool addPost;
		}

		/// <summary>
		/// These return the live lists of the last section processed; the next Execute clears and
		/// refills them.
		/// </summary>
		public FramingItems GetJoists()
		{
			return this._joists;
		}

		public FramingItems GetPosts()
		{
			return this._posts;
		}

		public FramingItems GetPlanks()
		{
			return this._planks;
		}

		public FramingItems GetBeams()
		{
			return this._beams;
		}

		public FramingItems GetCrossBeams()
		{
			return this._crossBeams;
		}

		public FramingItems GetDrawingPlanks()
		{
			return this._drawingPlanks;
		}

		public FramingItems GetFacingBoards()
		{
			return this._facingBoard;
		}

		public FootingItems GetFootings()
		{
			return this._footings;
		}

		public FramingItems GetJoistHangers()
		{
			return this._joistHangers;
		}

		public FramingItems GetLedgerBolts()
		{
			return this._ledgerBolts;
		}
	}
}
