/*
 * Lets the user place a missing-wall section, a door or a window on a wall by hovering over it and
 * dragging along it. A temporary WallOpening is created in the constructor and acts as the
 * template. It holds the chosen type, name, code and preference defaults, and InitializeOpening
 * rebuilds it at construction and whenever F1 cycles the type. When the button is up, mouse moves
 * go to Hover, which picks the wall under the cursor and seeds the segment selector; when the
 * button is down they go to Drag, which stretches that segment, and Paint draws from this shared
 * state. AddOpening turns a wall and a start/end parameter pair into an edit, and
 * FinalizeAddOpening validates the result, records a loaded scope item and hands the opening to
 * snapped exterior surfaces.
 */
using System;
using System.Collections.Generic;
using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.UI.Logic
{
	[Serializable]
	public partial class MissingWallOp : EditOp
	{
		/// <summary>
		/// Segment selector that Hover seeds at the snapped wall point and Drag extends; Paint
		/// shows it only while the left button is down.
		/// </summary>
		private readonly WallSegSel _wallSeg;
		/// <summary>
		/// ID of the wall found by the last Hover, reset to 0 when none; Paint keeps drawing
		/// measurements after release only while this is valid.
		/// </summary>
		private SktID _lastWallID = 0;
		/// <summary>
		/// Not readonly because F1 and CopyWallOpeningFrom change it; the template and cursor must
		/// be refreshed after each change.
		/// </summary>
		private WOPTypeID _wopType;
		/// <summary>
		/// The value -1 keeps the preference value. Any other value is cast to a window style or a
		/// door type, depending on _wopType; _shapeStyle is cast the same way to a window shape or
		/// a door style.
		/// </summary>
		private readonly int _specType;
		private readonly int _shapeStyle;
		/// <summary>
		/// Template opening created as a temporary document object; AddOpening passes it to the
		/// wall's AddOpening rather than inserting it directly.
		/// </summary>
		private readonly WallOpening _pWallOpen;
		private readonly bool _paste;
		/// <summary>
		/// Set when the last hover from MouseMove found no wall; SetCursorID then gives it priority
		/// over the opening-type cursor.
		/// </summary>
		private bool _error = false;

		public MissingWallOp(IWorkspaceController wc, WOPTypeID wopType, bool paste, int specType, int shapeStyle)
			: base(SKT_OP_ID.OP_MISSING_WALL, wc)
		{
			_wopType = wopType;
			_pWallOpen = null;
			_paste = paste;
			_specType = specType;
			_shapeStyle = shapeStyle;

			_wallSeg = new WallSegSel();
			_pScopePrim = new ScopePrim(_wc.GetDoc(), _wc.IsMetric);
			_pWallOpen = _wc.GetDoc().Manager.CreateTempObject<WallOpening>();
			// The scope primitive and template must exist before InitializeOpening writes type,
			// name and defaults into _pWallOpen, and SetCursorID reads the type afterwards.
			InitializeOpening();
			SetCursorID();
		}

		public override UiCore.EDIT_OP_RET MouseMove(UIInfo info, UiCore.PT_USE_TYPE usePtAs)
		{
			PointD cursorPos = info.GetCursorPos(usePtAs);
			// With a scope item loaded, its selections and tooltip follow the cursor on every
			// move, whether or not the button is down.
			if (_pScopePrim.Loaded())
			{
				LoadScopeSelections(info, usePtAs);
				SetScopeToolTip(info);
			}

			// Cleared first so a drag never shows the error cursor; only a hover that finds no
			// wall sets it again.
			_error = false;
			if (info.IsLButtonDown())
			{
				Drag(cursorPos, true);
			}
			else
			{
				_error = !Hover(ref cursorPos, true);
			}

			// A valid scope removal overrides the cursor with 105; otherwise SetCursorID picks
			// from _error and _wopType.
			if (_pScopePrim.ValidRemove())
				_cursorID = 105;
			else
				SetCursorID();
			_measurements.Update();
			_wc.SendUINotification(UINotification.SET_CURSOR, _cursorID);
			return UiCore.EDIT_OP_RET.OPR_SUCCESS;
		}

		public override UiCore.EDIT_OP_RET HandleSpecialKeyDownMessages(UIInfo info, MESSAGE_ID msg)
		{
			if (msg == MESSAGE_ID.MESSAGE_ID_F1 && !_wc.IsCopyMode && !_wc.IsShiftMode && !_wc.IsAltMode)
			{
				if (_pScopePrim.Loaded() && !info.IsLButtonDown()) // Don't change opening type if dragging scope
					return UiCore.EDIT_OP_RET.OPR_NOT_HANDLED;

				// F1 cycles standard to door to window and back to standard; any other type is
				// left unchanged but the template is still reinitialized.
				switch (_wopType)
				{
					case WOPTypeID.SKT_WOP_STANDARD:
						_wopType = WOPTypeID.SKT_WOP_DOOR;
						break;
					case WOPTypeID.SKT_WOP_WINDOW:
						_wopType = WOPTypeID.SKT_WOP_STANDARD;
						break;
					case WOPTypeID.SKT_WOP_DOOR:
						_wopType = WOPTypeID.SKT_WOP_WINDOW;
						break;
				}

				// The template is rebuilt so that name, code, preference defaults and spec
				// overrides match the new type before the cursor and toolbars refresh.
				InitializeOpening();

				SetCursorID();
				_wc.SendUINotification(UINotification.SET_CURSOR, _cursorID);
				_wc.SendUINotification(UINotification.FLAG_ONLY, UIUpdateFlags.TOOLBARS);
				return UiCore.EDIT_OP_RET.OPR_SUCCESS;
			}
			return base.HandleSpecialKeyDownMessages(info, msg);
		}

		public override void Finish()
		{
			// The scope tooltip is hidden only when a scope item is loaded, matching the condition
			// under which Paint shows it.
			if (_pScopePrim.Loaded())
				_wc.SendUINotification(UINotification.HIDE_SCOPE_TOOL_TIP);
			_wc.SendUINotification(UINotification.INVALIDATE);
		}

		public override UiCore.EDIT_OP_RET Paint(UIInfo info)
		{
			DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
			// During a drag both the segment and measurements are drawn; after release,
			// measurements alone stay visible while Hover last found a wall.
			if (info.IsLButtonDown())
			{
				_wallSeg.Display(dp);
				_measurements.Display(dp);
			}
			else if (_lastWallID.IsValid())
			{
				_measurements.Display(dp);
			}
			if (_pScopePrim.Loaded())
			{
				_pScopePrim.DisplayTemp(dp);
			}
			if (_pScopePrim.Loaded())
				_wc.SendUINotification(UINotification.SHOW_SCOPE_TOOL_TIP);
			return UiCore.EDIT_OP_RET.OPR_SUCCESS;
		}

		public override void ViewChanged(UIInfo info)
		{
			// View changes reuse the world position without a repaint request; the hover result is
			// discarded here, so _error keeps its previous value.
			PointD ptWorld = info.PosWorld;
			if (info.IsLButtonDown())
			{
				Drag(ptWorld, false);
			}
			else
			{
				Hover(ref ptWorld, false);
			}
		}

		public override void MakeCurrent(bool current)
		{
			// Display flag 1 on the view is switched on while this operation is current and off
			// when it is not.
			_wc.GetView().SetDisplayFlag(1u, current);
			_wc.SendUINotification(UINotification.INVALIDATE);
		}

		public override UiCore.EDIT_OP_RET SetPointer(UIInfo info)
		{
			// Same rule as in MouseMove: a valid scope removal forces cursor 105, otherwise the
			// base pointer logic applies.
			if (_pScopePrim.ValidRemove())
			{
				_cursorID = 105;
				_wc.SendUINotification(UINotification.SET_CURSOR, _cursorID);
				return UiCore.EDIT_OP_RET.OPR_SUCCESS;
			}
			return base.SetPointer(info);
		}

		public WOPTypeID GetWopType()
		{
			return _wopType;
		}

		public void CopyWallOpeningFrom(WallOpening pCopy)
		{
			// The template keeps its own IDs, and the type is read back so F1 cycling and cursors
			// start from the copied opening; InitializeOpening is not run, so preferences do not
			// replace the copied settings.
			_pWallOpen.CopyFromKeepIDs(pCopy);
			_wopType = _pWallOpen.OpeningType;
		}

		/// <summary>
		/// Named by MouseMove and ViewChanged; no version held it. Written from them, Drag and
		/// SnapToMiddleOfWall (assumed): the wall under the point is picked, the point snaps to the
		/// wall's middle, and the segment selector starts there, so a drag with the button down
		/// (Drag) runs from it; the wall's ID is kept for Paint. False when no wall is under the
		/// point, which MouseMove shows as the error cursor.
		/// </summary>
		private bool Hover(ref PointD point, bool redraw)
		{
			DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
			WallBase pWall = null;
			// Only the first selection candidate is used; a candidate that is not a WallBase
			// counts as no wall.
			if (_wc.SelectPrim.Select(dp, new UnProjectData(false, point)))
			{
				pWall = _wc.SelectPrim.GetFirstCandidate() as WallBase;
			}

			if (pWall == null)
			{
				_lastWallID = 0;
			}
			else
			{
				// The ref point itself is snapped, so the caller and the segment selector both see
				// the midpoint when it is within snap distance.
				point = SnapToMiddleOfWall(pWall, point);
				_lastWallID = pWall.ID;
				_wallSeg.BeginDrag(pWall, pWall.ID, point);
			}

			if (redraw)
				_wc.SendUINotification(UINotification.PAINT);
			return pWall != null;
		}

		private void Drag(PointD point, bool redraw)
		{
			// Extends the segment from the point where the last successful Hover began it.
			_wallSeg.DragToBetweenSurfaces(point);

			if (redraw)
				_wc.SendUINotification(UINotification.PAINT);
		}

		private void InitializeOpening()
		{
			Document doc = _wc.GetDoc();
			_pWallOpen.OpeningType = _wopType;
			SetOpeningName(_wopType, doc.Host);
			// Preferences load after the type and name, and window or door overrides are then
			// layered on top, so explicit spec and shape values win.
			_pWallOpen.InitializeFromUserPrefs(doc);

			if (_wopType == WOPTypeID.SKT_WOP_WINDOW)
			{
				if (_specType != -1)
					_pWallOpen.WindowType = (WindowStyleID)_specType;
				if (_shapeStyle != -1)
					_pWallOpen.Shape = (WOPShapeID)_shapeStyle;
			}
			else if (_wopType == WOPTypeID.SKT_WOP_DOOR)
			{
				if (_specType != -1)
					_pWallOpen.DoorType = (DoorTypeID)_specType;
				// Overhead doors take the document's overhead width and height, replacing the
				// preference dimensions just loaded.
				if (_pWallOpen.DoorType == DoorTypeID.SKT_DT_OVERHEAD)
				{
					_pWallOpen.Width = doc.DimDefs.OverheadDoorWidth;
					_pWallOpen.Height = doc.DimDefs.OverheadDoorHeight;
				}
				// If assigning the door style throws ArgumentException, the standard style is used
				// instead.
				try
				{
					if (_shapeStyle != -1)
						_pWallOpen.DoorStyle = (DoorStyleID)_shapeStyle;
				}
				catch (ArgumentException)
				{
					_pWallOpen.DoorStyle = DoorStyleID.STANDARD;
				}
			}
		}

		private void SetOpeningName(WOPTypeID type, IHost host)
		{
			String name = null;

			switch (type)
			{
				case WOPTypeID.SKT_WOP_DOOR:
					name = "Door";
					break;
				case WOPTypeID.SKT_WOP_STANDARD:
					name = "MissingWall";
					break;
				case WOPTypeID.SKT_WOP_WINDOW:
					name = "Window";
					break;
			}

			// Types other than door, missing wall and window leave the name and code as they were;
			// the code is derived from the name through the host, and AddOpening later makes it
			// unique.
			if (name != null)
			{
				_pWallOpen.Name = name;
				_pWallOpen.Code = Dimensioned.GetValidCodeFromName(host, name);
			}
		}

		/// <summary>
		/// Returns whether the wall changed. Equal startT and endT mean a click: on an existing
		/// opening the click applies the loaded scope item, restores a missing wall or deletes the
		/// opening, and a standard template that cannot fit toggles the whole wall. Otherwise the
		/// template is added, placed, sized and given door defaults before FinalizeAddOpening.
		/// itemsPasted reports whether clipboard line items were attached.
		/// </summary>
		private bool AddOpening(WallBase pWall, double startT, double endT, WOPTypeID type, WallOpening pWallOpen, bool paste, out bool itemsPasted)
		{
			itemsPasted = false;

			// See if t click was over opening
			SktID openID = pWall.GetOpeningAt(startT);
			// The lookup uses startT only, so a drag that starts over an existing opening falls
			// through and adds a new one.
			if (SktMathExt.EQ(startT, endT) && openID.IsValid())
			{
				bool wasMissing = pWall.IsMissing();

				// Add item to opening
				if (_pScopePrim.Loaded())
				{
					// An opening on a wall that is missing top to bottom with zero thickness takes
					// no scope item.
					if (wasMissing && pWall.IsMissingTopToBottom() && pWall.Thickness == 0)
						return false;

					// The ID may belong to an opening held by a snapped exterior surface, so those
					// surfaces are searched in order and the first match wins.
					Base tempOp = pWall.GetByID<Base>(openID);
					if (tempOp == null || !tempOp.IsA(TypeID.WallOpening))
					{
						// Try with parallel surfaces
						IEnumerable<ExteriorSurface> exteriorSurfaces = pWall.GetAllSnappedExteriorSurfaces();
						foreach (ExteriorSurface surface in exteriorSurfaces)
						{
							tempOp = surface.GetByID<Base>(openID);
							if (tempOp != null)
								break;
						}
						if (tempOp == null)
							return false;
					}

					WallOpening pOp = (WallOpening)tempOp;
					// The loaded item's definition is applied to the found opening;
					// FinalizeAddOpening then validates it and records the scope selections.
					IItemDef2 pItemDef = _pScopePrim.Item.ItemDef;
					pOp.InitializeFromItemDef(pItemDef, null, false);

					// If parallel, proceed to FinalizeAddOpening to sync with others
					return FinalizeAddOpening(pWall, pOp); // Can use pOp here
				}

				// Without a scope item, a click on an opening of a missing wall restores the wall
				// rather than deleting the opening.
				if (wasMissing) // Toggle off
				{
					pWall.SetIsMissing(false);
					return true;
				}

				// Delete existing opening
				pWall.DeleteByID(openID);
				return true;
			}

			// See if t click was on a missing wall
			if (SktMathExt.EQ(startT, endT) && type == WOPTypeID.SKT_WOP_STANDARD)
			{
				// A standard template with zero width, or at least as wide as the wall, toggles
				// the whole wall. Free-standing walls are refused, railing walls switch deck
				// railing construction between none and framed, and other walls flip their missing
				// flag. Example: a wall 96 long and a template 120 wide toggle the wall.
				if (pWall.GetLength() <= pWallOpen.Width || pWallOpen.Width == 0)
				{
					if (pWall.IsFreeStanding())
						return false;

					if (pWall.IsA(TypeID.RailingWall))
						((RailingWall)pWall).DeckRailingConstruction = ((RailingWall)pWall).DeckRailingConstruction == WallConstructionID.WC_NONE ? WallConstructionID.WC_FRAMED : WallConstructionID.WC_NONE;
					else
						pWall.SetIsMissing(!pWall.IsMissing());
					return true;
				}
			}

			// Only allow hollow openings on polygonal walls
			bool isHollow = _wopType == WOPTypeID.SKT_WOP_DOOR && _pWallOpen.DoorType == DoorTypeID.HOLLOW;
			// Railing walls take no doors or windows; hollow doors go only on polygonal wall
			// segments, and those segments take only hollow doors. These checks read _wopType and
			// _pWallOpen rather than the type and pWallOpen arguments.
			if ((pWall.IsA(TypeID.RailingWall) && (_wopType == WOPTypeID.SKT_WOP_DOOR || _wopType == WOPTypeID.SKT_WOP_WINDOW)) ||
				 (!pWall.IsA(TypeID.POLYGONALWALLSEGMENT) && isHollow) ||
				 (pWall.IsA(TypeID.POLYGONALWALLSEGMENT) && !isHollow))
				return false;

			// Add opening
			Fixup<SktID> fixup = new Fixup<SktID>();
			WallOpening pNewWop = pWall.AddOpening(pWallOpen, fixup);
			Group group = pNewWop.GetGroup();
			// An opening whose group is filtered is removed at once; a tooltip names the group
			// only when a scope item is loaded.
			if (group != null && group.IsFiltered)
			{
				pWall.DeleteByID(pNewWop.ID);
				if (_pScopePrim.Loaded())
					DisplayGroupFilteredTooltip(group.GroupDesc);
				return false;
			}
			// Codes are gathered with validation off from the opening's level and the exterior
			// levels chosen by PopulateNamespaces, and the new code is then made unique among
			// them.
			Namespace codes = new Namespace();
			codes.SetValidation(false);
			PopulateNamespaces(pNewWop.GetLevel(), codes);
			string code = pNewWop.Code;
			codes.Uniquify(ref code);
			pNewWop.Code = code;

			// If the clipboard holds line-item paste info, its items are pasted with the template
			// mapped to the new opening, so they attach to the new opening.
			Document pClipboardDoc = DocLoader.LoadClipboard(_wc.GetDoc().Manager, 0, null);
			if (pClipboardDoc != null)
			{
				LineItemPasteInfo pLineItemInfo = pClipboardDoc.GetFirstChildOfType<LineItemPasteInfo>();

				if (pLineItemInfo != null)
				{
					Dictionary<Dimensioned, Dimensioned> doorMap = new Dictionary<Dimensioned, Dimensioned>() { { pWallOpen, pNewWop } }; // Add this door->pWall mapping
					itemsPasted = pLineItemInfo.PasteItems(_wc.GetDoc(), doorMap);
				}
			}

			// The center polygon is first collapsed onto the wall's first base-line endpoint; the
			// placement below then moves the opening.
			PointD zeroPt = pWall.GetBaseLineEndPoint(0);
			Polygon centerPoly = new Polygon(zeroPt, zeroPt, zeroPt, zeroPt);
			pNewWop.SetCenterPoly(centerPoly);

			// A click centers the template width at startT; an opening wider than the wall is
			// removed and false returned.
			if (SktMathExt.EQ(startT, endT))
			{
				double width = pWallOpen.Width;
				if (pWall.GetLength() < width)
				{
					pWall.DeleteByID(pNewWop.ID);
					return false;
				}

				double center = startT;
				pNewWop.MoveCenterPoint(center);
				pNewWop.SetWidth(width);

				// An invalid clicked center is pushed toward the nearer end, keeping half the
				// width, the minimum gap and half the thickness clear. Example: length 120, width
				// 36, gap 4, thickness 6 and a click at 0.7 give (120 - (18 + 4 + 3)) / 120 ≈
				// 0.79. If the opening is still invalid, it is centered at 0.5.
				if (!pNewWop.IsValid)
				{
					double wallLen = pWall.GetLength();
					double wallThickness = pWall.Thickness;
					if (SktMath.DoubleGT(center, 0.5))
						center = (wallLen - (0.5 * width + DimDefs.MinDistOpeningFromWall + wallThickness / 2)) / wallLen;
					else
						center = (0.5 * width + DimDefs.MinDistOpeningFromWall + wallThickness / 2) / wallLen;

					pNewWop.MoveCenterPoint(center);
					pNewWop.ValidatePosition();
					if (!pNewWop.IsValid)
					{
						pNewWop.MoveCenterPoint(0.5);
						pNewWop.ValidatePosition();
					}
				}
			}
			else
			{
				// A drag sets each end separately; the flag updates then reorder the ends and
				// refresh their attachments.
				pNewWop.MoveEndPoint(0, startT, true, true, false);
				pNewWop.MoveEndPoint(1, endT, true, true, false);

				// Make sure start point is to left of end point
				pNewWop.UpdateReversedFlag();
				pNewWop.UpdateAttachmentFlags();
			}
			pNewWop.SetBaseHeight(pWallOpen.BaseHeight, true);
			pNewWop.SetHeight(pWallOpen.Height);

			// Dragged a height that was too tall for wall
			if (!pNewWop.IsValid && pNewWop.OpeningType == WOPTypeID.SKT_WOP_WINDOW)
			{
				// An invalid window is centered vertically: the sill height is half the gap
				// between the wall height and the window height. Example: a wall 96 high and a
				// window 60 high give a sill of 18.
				double sillHeight = (WallOpening.HelperWallHeight(pWall) - pWallOpen.Height) * 0.5;
				pNewWop.SetBaseHeight(sillHeight, true);
			}

			pNewWop.Shape = pWallOpen.Shape;

			IItemDef2 openItemDef = null;
			if (_pScopePrim.Loaded())
				openItemDef = _pScopePrim.Item.ItemDef;

			if (pNewWop.OpeningType == WOPTypeID.SKT_WOP_DOOR)
			{
				// Width-based door defaults apply only without a door scope item and when not
				// pasting. On interior walls (rooms on both sides), doors become overhead double
				// doors above the overhead width, or double doors above the double-door width. On
				// polygonal segments they become double gates above the gate minimum. On exterior
				// walls they become overhead doors, raised to the overhead height if lower, or
				// double doors.
				if (openItemDef == null || !openItemDef.IsDoor) // don't set defaults if we have an item
				{
					if (!paste)
					{
						// We only want to use the auto-width adjustment on click since we have a door style set up for drag
						double width = pNewWop.Width;
						DimDefs dimDefs = DimDefs;
						if (pWall.Room0.IsValid() && pWall.Room1.IsValid())
						{
							// Interior opening
							if (width > dimDefs.OverheadDoorWidth)
							{
								pNewWop.DoorType = DoorTypeID.SKT_DT_OVERHEAD;
								pNewWop.DoubleDoor = true;
							}
							else if (width > dimDefs.DoubleDoorWidth)
								pNewWop.DoubleDoor = true;
						}
						else if (pWall.IsA(TypeID.POLYGONALWALLSEGMENT))
						{
							pNewWop.DoubleDoor = width > dimDefs.MinDefaultDoubleGateWidth;
						}
						else
						{
							// Exterior opening
							if (width > dimDefs.OverheadDoorWidth)
							{
								pNewWop.DoorType = DoorTypeID.SKT_DT_OVERHEAD;
								if (pNewWop.Height < dimDefs.OverheadDoorHeight)
									pNewWop.SetHeight(dimDefs.OverheadDoorHeight);
							}
							else if (width > dimDefs.DoubleDoorWidth)
								pNewWop.DoubleDoor = true;
						}
					}
				}
			}
			// Openings on railing walls and polygonal segments reach the wall top, and hollow
			// doors also take the full wall height.
			if (pWall.IsA(TypeID.RailingWall) || pWall.IsA(TypeID.POLYGONALWALLSEGMENT))
				pNewWop.GoesToTopOfWall = true;

			if (pNewWop.OpeningType == WOPTypeID.SKT_WOP_DOOR && pNewWop.DoorType == DoorTypeID.HOLLOW)
				pNewWop.Height = pWall.WallHeight;

			return FinalizeAddOpening(pWall, pNewWop);
		}

		/// <summary>
		/// Fills codes with the code of each level in scope and of every Dimensioned under it. An
		/// interior level is paired with only the first exterior level found, while an exterior
		/// level brings in all levels. Null arguments leave codes untouched.
		/// </summary>
		private void PopulateNamespaces(Level level, Namespace codes)
		{
			if (level == null || codes == null)
				return;

			codes.Clear();

			IEnumerable<Level> levels = _wc.GetDoc().GetAllLevels();
			IEnumerable<Level> allLevels;
			if (level.IsExteriorLevel)
			{
				allLevels = levels;
			}
			else
			{
				Levels levelList = new Levels();
				levelList.Add(level);
				foreach (Level activeLevel in levels)
				{
					if (activeLevel.IsExteriorLevel)
					{
						levelList.Add(activeLevel);
						break;
					}
				}
				allLevels = levelList;
			}

			foreach (Level activeLevel in allLevels)
			{
				codes.Add(activeLevel.Code);
				foreach (Dimensioned dimensioned in activeLevel.AllRecursive<Dimensioned>())
					codes.Add(dimensioned.Code);
			}
		}

		/// <summary>
		/// Shared last step for new openings and for openings that receive a scope item. An invalid
		/// opening is deleted and false is returned. With a scope item loaded, the opening is
		/// marked as a line item and its variable candidates become the scope selections before the
		/// item is added. Snapped exterior surfaces are then tried in order until one reports true.
		/// </summary>
		private bool FinalizeAddOpening(WallBase pWall, WallOpening pWop)
		{
			// If we dropped it in an invalid place, remove it
			if (!pWop.IsValid)
			{
				pWall.DeleteByID(pWop.ID);
				return false;
			}

			if (_pScopePrim.Loaded())
			{
				VariableRefs vr = new VariableRefs();
				DisplayParams dp = new DisplayParams(0, _wc.GetView(), _wc.Engine);
				PointD ptUser = PointD.Origin; // User doesn't really have a user point if dragged.  This should work.
				pWop.IsLineItem = true;
				pWop.GetVariableCandidates(dp, ptUser, vr, true, false);
				_pScopePrim.SetSelections(vr);
				_pScopePrim.AddItem();
			}

			// After opening is completely added, steal the opening from the surfaces
			// Necessary to keep attached items and dimensions
			WallBases surfaces = new WallBases();
			surfaces.Add(pWall);
			IEnumerable<ExteriorSurface> exteriorSurfaces = pWall.GetAllSnappedExteriorSurfaces();
			foreach (ExteriorSurface surface in exteriorSurfaces)
			{
				if (surface.StealOpeningsFromSnappedWalls(surfaces))
					break;
			}
			return true;
		}

		private void SetCursorID()
		{
			// _error takes priority; otherwise each opening type has its own cursor ID, and any
			// other type gets the default cursor.
			if (_error)
			{
				_cursorID = 2; // arrow
				return;
			}
			if (_wopType == WOPTypeID.SKT_WOP_STANDARD)
				_cursorID = 113;
			else if (_wopType == WOPTypeID.SKT_WOP_DOOR)
				_cursorID = 107;
			else if (_wopType == WOPTypeID.SKT_WOP_WINDOW)
				_cursorID = 143;
			else
				SetDefaultCursor();
		}

		/// <summary>
		/// A null wall, or a point farther than the document merge snap distance from the
		/// center-line midpoint, is returned unchanged. Example: a midpoint at (50,0), a point at
		/// (51,0) and a snap distance of 2 return (50,0).
		/// </summary>
		private PointD SnapToMiddleOfWall(WallBase pWall, PointD point)
		{
			if (pWall == null)
				return point;

			Document doc = _wc.GetDoc();
			PointD half = pWall.GetCenterLine().GetMidPoint();

			if (point.Distance2D(half) < doc.DocPrefs.MergeSnapDist)
				return half;
			return point;
		}
	}
}
