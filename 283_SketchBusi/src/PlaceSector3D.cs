using System;
using System.Collections.Generic;

using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Busi
{
	/// <summary>
	/// Places a sector (flat area) or a box-shaped reference object on a level, room, wall surface,
	/// roof, roof wire face, roof wall or exterior surface. Hover builds and checks a preview
	/// polygon; Place clones the working sector into the level and creates its edge walls.
	/// </summary>
	public class PlaceSector3D : Place3D
	{
		#region Constructor, Destructor
		/// <summary>
		/// A fixed-size placement is used only for a reference-object message whose item def gives
		/// both dimensions (neither is -1) and whose unit is "EA". In that case the sector is
		/// cloned from the default reference object instead of being drawn by the user.
		/// </summary>
		public PlaceSector3D(Document document, MESSAGE_ID message, Sketch.CoreInterface.ISketchTransferItemDoc trItem, string piElementType = null, string piElementClass = null) : base(document)
		{
			_pSect = null;
			_sectPoly = new Polygon();
			_sectFixedSize = false;
			Sketch.CoreInterface.IItemDef2 itemDef = null;
			AllowPlaceOnLevel = true;
			if (trItem != null)
			{
				itemDef = trItem.ItemDef;
				if (itemDef != null && message == MESSAGE_ID.SKE_REF_OBJECT)
				{
					PointD fixedPlaceSize = new PointD(itemDef.GetDefDimensions(out _));
					// -1.0 in either dimension means the item def has no fixed size, so the user
					// drags out the area instead.
					_sectFixedSize = fixedPlaceSize.X != -1.0 && fixedPlaceSize.Y != -1.0 && trItem.Unit == "EA";
				}
			}
			if (_sectFixedSize)
			{
				Document tempDoc = DocLoader.LoadDefaultObject((uint)MESSAGE_ID.SKE_REF_OBJECT, document, 0, 0);
				// Returning here leaves _pSect null, so later members that dereference it
				// (DoHover, Place) would not work for this instance.
				if (tempDoc == null) return; // not expected
				Base tempContainer = tempDoc.GetByID<Base>(tempDoc.GetPasteInfo().ContainerID);
				_pSect = tempContainer.GetFirstChildOfType<Sector>();
				string internalCode = document.Host.BuildCode(trItem.Cat, trItem.Sel);
				// The anchor comes from the paste info of the loaded document, so the item def is
				// initialized relative to where the template was saved.
				_sectFixedSizeAnchor = tempDoc.GetPasteInfo().AnchorPoint;
				_pSect.InitializeFromItemDef(itemDef, true, _sectFixedSizeAnchor, internalCode);
			}
			else
			{
				_pSect = document.Manager.CreateTempObject<Sector>(TypeID.Sector);
				_pSect.SetupPIElementType(piElementType, piElementClass);
				_pSect.Name = "Area1";
				if (message == MESSAGE_ID.SKE_REF_OBJECT)
				{
					_pSect.IsRefObject = true;
					_pSect.SetRefObjectDefaults();
					_pSect.Height = document.DimDefs.DefaultRefObjHeight;
				}
			}
		}
		/// <summary>
		/// Move constructor: the working sector is a clone of the existing one, and the original is
		/// then deleted. Place recreates it at the new location.
		/// </summary>
		public PlaceSector3D(Document document, Sector pSect) : base(document)
		{
			_pSect = pSect.CloneWithNewIDs<Sector>(null); // if we stop it this way we need to clone in its entirety and delete
			// The clone keeps no wall IDs; Place builds new edge walls for the sector it creates.
			_pSect.ClearWallIDs();
			_sectPoly = pSect.InteriorPolygon;
			// The original normal is kept so that the moved polygon keeps its tilt when it is
			// transformed onto a new host in DoHover.
			_origNormal = _sectPoly.GetSurfaceNormal();
			_isMove = true;
			AllowPlaceOnLevel = true;
			// Paste info must be loaded from the original before it is deleted below.
			LoadPasteInfo(pSect);
			SktIDs idSet = new SktIDs(new SktID[] { pSect.ID });
			CopyGroupsAndSectors copyops = new CopyGroupsAndSectors(pSect.GetLevel());
			copyops.Delete(idSet, true);
		}
		#endregion
		public bool NeedsToBeOnRoof { get { return _pSect != null && _pSect.NeedsToBeOnRoof; } }
		/// <summary>
		/// Rebuilds the preview on each hover and records in _lastPosValid whether Place may accept
		/// this position. A fixed-size sector keeps its polygon and is only translated.
		/// </summary>
		public override void DoHover(DisplayParams dp, Base pCand, PointD startPt, PointD endPt)
		{
			if (!_sectFixedSize) _sectPoly.Clear();
			_lastPosValid = true;
			// check obj
			if (pCand == null)
			{
				// With no candidate, both points are snapped to the floor and the floor level
				// becomes the host.
				startPt = SnapToFloor(startPt);
				endPt = SnapToFloor(endPt);
				pCand = _floorLevel;
			}
			else
			{
				// need to see if we can snap to the closest roof ptr
				if (pCand.IsA(TypeID.Roof2) || pCand.IsA(TypeID.RoofWireFace))
				{
					// snap the z to the min z (as if we were on the floor)
					double minZ = Math.Min(startPt.Z, endPt.Z);
					// On a roof both points use the lower Z, so the dragged rectangle is built as
					// if on the floor; Validate then tests it against the roof faces.
					startPt = startPt.SetZ(minZ);
					endPt = endPt.SetZ(minZ);
				}
			}

			// make sure we aren't in Ref Object Mode and on a wall or in move mode and on a wall or ceiling (as needed)
			if (pCand == null || _pSect.IsRefObject && (pCand.IsA(TypeID.WallSurface) || pCand.IsA(TypeID.ExteriorSurface))
				|| (_isMove && _pSect.IsVertical && !(pCand.IsA(TypeID.WallSurface) || pCand.IsA(TypeID.ExteriorSurface) || pCand.IsA(TypeID.RoofWall) || pCand.IsA(TypeID.Wall)))
				|| (_isMove && !_pSect.IsVertical && !(pCand.IsA(TypeID.Level) || pCand.IsA(TypeID.Room) || pCand.IsA(TypeID.Roof2) || pCand.IsA(TypeID.RoofWireFace))))
			{
				_hoverObj = null;
				_lastPosValid = false;
				return;
			}

			// arced walls not allowed
			if (pCand.IsA(TypeID.WallSurface) && ((WallSurface)pCand).GetWall().IsArcedWall)
			{
				_hoverObj = null;
				_lastPosValid = false;
				return;
			}

			// RoofWall or RoofSoffit becomes the roof, wall, whatever
			if (pCand.IsA(TypeID.WallSurface) && ((WallSurface)pCand).GetWall().IsA(TypeID.RoofWall))
				pCand = ((WallSurface)pCand).GetWall();

			// save the candidate
			_hoverObj = pCand;

			// get a local coord system
			Place3D.GetLocalAxis(dp, pCand, out PointD xAxis, out PointD yAxis, out PointD normal, out Polygon facePoly);

			// snap to the local coord system
			if (!_sectFixedSize)
			{
				if (!_isMove && startPt != endPt)
				{
					// The drag vector is split along the host normal: endPt1 and endPt0 are offset
					// by its normal component, so the quad spans the drag. For example, with
					// normal (0,0,1), start (0,0,0) and end (10,5,8), the corners are (0,0,0),
					// (0,0,8), (10,5,8) and (10,5,0).
					PointD vector = PointD.Vector(startPt, endPt);
					double val1 = vector.DotProduct(normal);
					normal *= val1;
					PointD endPt1 = startPt + normal;
					PointD endPt0 = endPt - normal;
					_sectPoly.SetAsQuad(startPt, endPt1, endPt, endPt0);
				}
				else if (_isMove)
				{
					// When we are placing a tilted section, we want the tilt to behave
					// like it does when we move it in the CAD.
					Polygon sectorInteriorPoly = _pSect.InteriorPolygon;
					if (pCand.IsA(TypeID.Level))
					{
						sectorInteriorPoly = _pSect.GetSlopedPoly();

						// add some offset so that the Z you see initially is halfway over the
						// polygon
						double deltaZ = sectorInteriorPoly.GetBoundingCube().DeltaZ;
						// On a level, the sloped polygon is raised by half its height, so the Z
						// first shown sits halfway over it. For example, a slope 40 tall adds 20.
						endPt = endPt.AddZ(deltaZ * 0.5);
					}

					Transform(sectorInteriorPoly, endPt, xAxis, _origNormal);
					_sectPoly.Set(sectorInteriorPoly);
				}

				if (_sectPoly.Count > 0)
				{
					// Winding is fixed before validation and measurements, because both depend on
					// the polygon's normal.
					ReversePolyIfNecessary(_sectPoly, pCand);
					_lastPosValid = Validate(pCand);
					GetMeasurements(dp, pCand);
				}
			}
			else
			{
				Transform xform = new Transform();
				// The fixed-size sector is moved by its interior centre: it is translated to the
				// origin and then to the cursor at the host's Z.
				PointD sectOrigin = _pSect.InteriorPolygon.GetCenterPoint();
				xform.Translate(-sectOrigin);

				double zValue = 0.0;
				bool addTranslate = false;

				if (pCand.IsA(TypeID.Floor) || pCand.IsA(TypeID.Room) || pCand.IsA(TypeID.RoofWireFace))
				{
					// A face needs at least three points to define a plane. Otherwise addTranslate
					// stays false and the position is invalid.
					if (facePoly.Count > 2)
					{
						PlaneEq facePlane = facePoly.CalcPlaneEquation();
						zValue = startPt.ProjectZToPlane(ref facePlane).Z;
						addTranslate = true;
					}
				}
				else
				if (pCand.IsA(TypeID.Level))
				{
					zValue = ((Level)pCand).FloorElev;
					addTranslate = true;
				}

				sectOrigin = startPt.SetZ(zValue);

				xform.Translate(sectOrigin);
				_pSect.TransformSector(xform);
				// Hosts other than floor systems, rooms, wire faces and levels leave addTranslate
				// false, so a fixed-size object is shown but never valid there.
				_lastPosValid = addTranslate && Validate(pCand);
			}
		}
		/// <summary>
		/// Checks that the preview polygon lies on its host. A sector host is replaced by the wall
		/// surface, exterior surface or group that contains it.
		/// </summary>
		protected override bool Validate(Base pObj)
		{
			if (!base.Validate(pObj)) return false;

			Polygon poly;
			if (_sectFixedSize) poly = _pSect.InteriorPolygon;
			else poly = _sectPoly;

			// adjust x,y,calculate z as need be
			Base pBase = pObj;
			if (pBase.IsA(TypeID.Sector))
			{
				Sector sector = (Sector)pBase;
				WallBase pWB = sector.GetContainWall();
				if (pWB != null) pBase = pWB.GetSurface(sector.ContainWallSurface);
				else
				{
					ExteriorSurface pEX = sector.GetContainExteriorSurface();
					if (pEX != null) pBase = pEX;
					else pBase = sector.GetGroup();
				}
			}

			if (pBase == null || !IsValidType(pBase)) return false;

			// intersection test for surface on or mostly on wall
			if (pBase.IsA(TypeID.WallSurface) || pBase.IsA(TypeID.RoofWall))
			{
				bool isWall = pBase.IsA(TypeID.WallSurface);
				Transform wallToLocal = new Transform();
				WallBase pWall = isWall ? ((WallSurface)pBase).GetWall() : (WallBase)pBase;
				int side = isWall ? ((WallSurface)pBase).Side : 0;

				pWall.GetElevationTransforms(wallToLocal, null, side);
				GeomD wallSectPol = new Polygon();
				Polygons wallPolys = pWall.GetSurfacePolys(side);
				wallPolys.Transform(wallToLocal);
				wallSectPol.Set(poly);
				wallSectPol.Transform(wallToLocal);

				// must be inside - for now just test the corners
				foreach (PointD pt in wallSectPol) 
				{
					bool inside = false;
					foreach (Polygon wallPoly in wallPolys)
					{
						if (wallPoly.IsPtInside(pt))
						{
							inside = true;
							break; // this poly is good for this pt
						}
					}

					if (!inside) return false;
				}
			}

			// intersection test for surface on a roof or roof face
			else
			if (pBase.IsA(TypeID.Roof2) || pBase.IsA(TypeID.RoofWireFace))
			{
				GeomD sectPoly = new GeomD(poly);
				// The placement is accepted if any result reports IN_POLY, so one point on a roof
				// face is enough.
				List<PointsInPoly> results = PtInPoly.AllPointsInRoofOrWireFrameFace(pBase.GetLevel(), sectPoly);
				bool foundSpot = false;
				for (int i = 0; i < results.Count; i++)
				{
					if (results[i] == PointsInPoly.ALL_IN_POLY)
					{
						foundSpot = true;
						break;
					}
				}

				if (!foundSpot) return false;
			}

			else

			if (pBase.IsA(TypeID.Room))
			{
				// The 0.001 value is the tolerance used for the inside test.
				if (poly.Count > 0 && !((Room)pBase).InteriorPolygon.IsPolyInsidePoly(poly, 0.001, true)) return false;
			}

			else
			if (pBase.IsA(TypeID.ExteriorSurface))
			{
				// intersection testing for surface on or mostly on an exterior surface
				if (poly.Count > 0)
				{
					// get the ext surface in local coords
					ExteriorSurface pEx = (ExteriorSurface)pBase;
					Transform poly2Local = new Transform();
					pEx.GetElevationTransforms(poly2Local, null); // no local coords for now...
					Polygon srfPoly = pEx.GetSurfacePolyCopy();
					srfPoly.Transform(poly2Local);

					// transform our section to local coords 
					Polygon sectPoly = new Polygon(poly);
					sectPoly.Transform(poly2Local);

					// test
					if (!srfPoly.IsPolyInsidePoly(sectPoly, 0.001, true)) return false;
				}
			}
			
			return true;
		}
		/// <summary>
		/// Draws the preview in black when the position is valid and red when it is not. A
		/// reference object is drawn as a box extruded along the facing normal.
		/// </summary>
		public override void DisplayTemp(DisplayParams dp)
		{
			Polygon poly = _sectFixedSize ? _pSect.InteriorPolygon : _sectPoly;
			// A fixed-size object with no host is drawn with its own display, and _hoverObj is not
			// dereferenced.
			if (_sectFixedSize && _hoverObj == null) { _pSect.CameraDisplay(dp); return; }
			if (poly.Count == 0) return;

			Polygon displayPoly = new Polygon(poly);

			// get the normal
			PointD planeNormal;
			if (_sectFixedSize)
			{
				if (_hoverObj.IsA(TypeID.RoofWireFace))
				{
					PlaneEq plane = ((RoofWireFace)_hoverObj).FacePlaneEq;
					displayPoly.ProjectZToPlane(plane);
					planeNormal = plane.GetNormal();
				}
				else if (_hoverObj.IsA(TypeID.Roof2))
				{
					Roof2 roof2 = (Roof2)_hoverObj;
					SktFaceID faceId = roof2.GetSelectedFace();
					Polygon facePoly = new Polygon();
					roof2.GetFacePolygon(faceId, facePoly);
					PlaneEq plane = facePoly.CalcPlaneEquation();
					displayPoly.ProjectZToPlane(plane);
					planeNormal = plane.GetNormal();
				}
				else
				{
					planeNormal = displayPoly.GetSurfaceNormal();
				}
			} else
			{
				planeNormal = displayPoly.GetSurfaceNormal();
			}
			
			dp.view.GetCamera(out PointD eye, out PointD lookAt, out _);
			PointD cameraToObj = PointD.NormalizedVector(eye, lookAt);
			// The normal is flipped toward the camera, so the face and the box extrude toward the
			// viewer.
			if (cameraToObj.DotProduct(planeNormal) > 0.0) planeNormal = -planeNormal;

			dp.engine.BeginImmediateModeCapture();

			// Move the drawing plane so that it fully covers dxf/dwgs that are directly beneath the 3D object 
			// and those which are encasing it.

			PointD cover = planeNormal * 127.0;
			// The preview is lifted 127 units along the normal, so it is drawn over drawings lying
			// at or around the plane.
			displayPoly.Translate(cover);

			dp.engine.SetPenColor(_lastPosValid ? SysCore.STDCOLOR_BLACK : SysCore.STDCOLOR_RED);
			dp.engine.Polygon(displayPoly, planeNormal, RenderFillType.RFT_FILL);

			// ref objs are boxes that get rendered from the _sectPoly
			if (_pSect.IsRefObject)
			{
				// create the edges and bottom/top
				double height = _pSect.Height;
				PointD heightVec = planeNormal * height;
				for (int i = 0; i < displayPoly.Count; i++)
				{
					LineSeg line = displayPoly.GetSide(i);
					PointD bot0 = line.P0;
					PointD bot1 = line.P1;
					// The top corners are paired in reverse order, so each side face is wound as a
					// quad from bot0 to bot1 to top0 to top1.
					PointD top0 = bot1 + heightVec;
					PointD top1 = bot0 + heightVec;

					Polygon face = new Polygon(bot0, bot1, top0, top1);
					PointD faceNormal = face.GetSurfaceNormal();
					dp.engine.Polygon(face, faceNormal, RenderFillType.RFT_FILL);
				}

				Polygon top = new Polygon(displayPoly);
				top.Translate(heightVec);
				dp.engine.Polygon(top, planeNormal, RenderFillType.RFT_FILL);
			}

			dp.engine.EndImmediateModeCapture();
		}
		/// <summary>
		/// Creates the final sector under the host's level and returns it, or null if the host is
		/// invalid, the position failed validation, or no polygon exists. When the user only
		/// clicked (withItem is false), an empty polygon takes the whole host surface.
		/// </summary>
		public override Base Place(DisplayParams dp, Base pCand, bool withItem, out bool needsClearSelection)
		{
			needsClearSelection = false;
			if (pCand == null && !_pSect.IsVertical) pCand = _floorLevel;
			// _lastPosValid comes from the last hover, so Place must follow a DoHover at the same
			// position.
			if (pCand == null || !_lastPosValid || !IsValidType(pCand)) return null;

			Group pContainGroup = null;
			Group pDimGroup = null;
			Level pLevel = null;
			int contWallSide = 0;
			SktID contWallId = 0;
			bool onWall = false;
			SktFaceID roofFaceId = 0;
			SktFaceID facePolyId = 0;
			SktID exSrfId = 0;
			bool var3D = false;

			if (pCand.IsA(TypeID.WallSurface))
			{
				WallSurface wallSrf = (WallSurface)pCand;
				if (!_sectFixedSize && _sectPoly.Count == 0)
				{
					if (withItem) return null;
					_sectPoly = wallSrf.GetSurfacePolyCopy();
				}
				WallBase wall = wallSrf.GetWall();
				contWallSide = ((WallSurface)pCand).Side;
				pContainGroup = wall.GetGroup(contWallSide);
				pDimGroup = pContainGroup;
				contWallId = wall.ID;
				pLevel = wall.GetLevel();
				onWall = true;
			}
			else if (pCand.IsA(TypeID.Room))
			{
				Room room = (Room)pCand;
				if (!_sectFixedSize && _sectPoly.Count == 0)
				{
					if (withItem) return null;
					_sectPoly = room.InteriorPolygon;
				}
				pDimGroup = room;
				pContainGroup = room.GetGroup();
				pLevel = room.GetLevel();

			}
			else if (pCand.IsA(TypeID.Roof2))
			{
				Roof2 pRoof = (Roof2)pCand;
				roofFaceId = pRoof.GetSelectedFace();
				if (!_sectFixedSize && _sectPoly.Count == 0)
				{
					if (withItem) return null;
					// we are always going to have a 0 Z so there is not really a point in creating the 3D version,
					// but we might want to do this later if the section is part of an assembly
					pRoof.GetFacePolygon(roofFaceId, _sectPoly);
					double minZ = _sectPoly.GetMinZ();
					// All Z values are flattened to the lowest one. Roof-hosted polygons are later
					// set to the floor elevation through var3D.
					_sectPoly.SetZs(minZ);
				}
				pDimGroup = pRoof;
				pContainGroup = pRoof.GetGroup();
				pLevel = pRoof.GetLevel();
				var3D = true;
			}
			else if (pCand.IsA(TypeID.RoofWireFace))
			{
				RoofWireFace pRWF = (RoofWireFace)pCand;
				facePolyId = pRWF.FaceID;
				if (!_sectFixedSize && _sectPoly.Count == 0)
				{
					if (withItem) return null;
					_sectPoly = pRWF.Polygon3D();
					double minZ = _sectPoly.GetMinZ();
					_sectPoly.SetZs(minZ);
				}
				pContainGroup = pRWF.GetGroup();
				pDimGroup = pContainGroup;
				pLevel = pRWF.GetLevel();
				var3D = true;
			}

			else
			if (pCand.IsA(TypeID.RoofWall))
			{
				// A roof wall never supplies a default polygon, so a dragged one is required.
				if (_sectPoly.Count == 0) return null;
				Roof2 roof = ((RoofWall)pCand).GetRoof();
				if (roof != null)
				{
					pDimGroup = roof;
					pContainGroup = roof.GetGroup();
					pLevel = roof.GetLevel();
					onWall = true;			// counterintuitive, but we want to snapshot the roof wall's path at this point
					contWallSide = 0;
					contWallId = pCand.ID;
				}
			}

			else
			if (pCand.IsA(TypeID.ExteriorSurface))
			{
				ExteriorSurface pExS = (ExteriorSurface)pCand;
				if (!_sectFixedSize && _sectPoly.Count == 0)
				{
					if (withItem) return null;
					_sectPoly = pExS.GetSurfacePolyCopy();
				}
				exSrfId = pExS.ID;
				pContainGroup = pExS.GetGroup();
				pDimGroup = pContainGroup;
				pLevel = pExS.GetLevel();
				onWall = true;	// everything else has onWall = true
			}

			else if (pCand.IsA(TypeID.Level))
			{
				// New user-drawn sectors on a level must have their first two sides at least
				// _minRectSize (6) long. Moves and fixed-size objects skip this check.
				if (!_isMove && !_sectFixedSize)
				{
					if (_sectPoly.Count == 0) return null;
					// prevent narrow sectors (6 inches at least)
					if (_sectPoly.Count > 2)
					{
						LineSeg side0 = _sectPoly.GetSide(0);
						LineSeg side1 = _sectPoly.GetSide(1);
						if (SktMathExt.LT(side0.GetLength(), _minRectSize) || SktMathExt.LT(side1.GetLength(), _minRectSize)) return null;
					}
				}
				Level pLf = (Level)pCand;
				pContainGroup = pLf.GetGroup();
				pDimGroup = pContainGroup;
				pLevel = pLf;
			}
			else return null;
			if (pLevel == null || pContainGroup == null || pDimGroup == null)
				return null;

			// The placed sector is a new clone, so _pSect stays reusable for further placements.
			// All container links are reset before only the applicable ones are set.
			Sector pNewSector = _pSect.CloneWithNewIDs<Sector>(null);
			pNewSector.ContainRoofFace = 0;
			pNewSector.ContainWireFace = 0;
			pNewSector.ContainWallID = 0;
			pNewSector.ContainWallSurface = 0;
			pNewSector.ContainExteriorSurfaceID = 0;
			if (!pContainGroup.IsSubGroup()) pContainGroup = pContainGroup.GetGroup();
			pNewSector.ContainGroupID = pDimGroup.ID; 	// set this regardless; we, or later the stretcher, can connect it to the room

			if (IDMethods.IsValid(contWallId))
			{
				pNewSector.ContainWallID = contWallId;
				pNewSector.ContainWallSurface = contWallSide;
			}
			if (IDMethods.IsValid(roofFaceId))
			{
				pNewSector.ContainRoofFace = roofFaceId;
			}
			if (IDMethods.IsValid(facePolyId))
			{
				pNewSector.ContainWireFace = facePolyId;
			}
			if (IDMethods.IsValid(exSrfId))
			{
				pNewSector.ContainExteriorSurfaceID = exSrfId;
			}

			// copy and transform the _sectPoly by the _reversedir, set it to the sector, and use it to make 
			// the sct walls
			if (!_sectFixedSize)
			{
				Polygon sectPoly = new Polygon(_sectPoly);
				ReversePolyIfNecessary(sectPoly, pCand);

				if (var3D)
				{
					sectPoly.SetZs(pLevel.FloorElev);
				}
				else
				{
					if (pNewSector.IsVertical)
					{
						Place3D.GetLocalAxis(dp, pCand, out PointD xAxis, out _, out _, out Polygon _);
						PointD toBack = xAxis * 127.0;
						// Vertical sectors are shifted 127 along the host's local x axis.
						sectPoly.Translate(toBack);
					}
					if (_pSect.HasSlope)
					{
						double minZ = _pSect.InteriorPolygon.GetMinZ();
						sectPoly.SetZs(minZ);
					}
				}
				pNewSector.SetInteriorPolygon(sectPoly);
			}

			if (pContainGroup.IsA(TypeID.Floor))  
				_pSect.AutoStretch = false;  // because who cares where the walls are on a floor system

			// must set the code after the sector is attached to a wall
			_pSect.SetWallCodeAndAbbrev(TypeID.Sector, contWallId, pContainGroup, pLevel);
			pNewSector.Code = _pSect.Code;

			// add any containers and namespaces
			PopulateNamespaces(pLevel);
			pNewSector.MoveUnder(pLevel);
			// Names are made unique only after the sector is under the level.
			PasteItemsMakeNamesUnique(_pSect, pNewSector);
			pNewSector.AutoStretch = false;			// in case it was copied, now we want to make sure there are no walls
			pNewSector.ShowLabel = !pNewSector.IsSkylight && !pNewSector.IsRoofPanel; // don't show labels for skylights and panels for now

			pNewSector.InitializeFromUserPrefs(pLevel.Document, false);
			pNewSector.AbbrevNum = _pSect.AbbrevNum;
			CreateWalls(pNewSector, pLevel, onWall);

			// Wall holes and (skylights/roof panels by extension) will change the interior
			// polys of their owners, so we update right after we create
			pNewSector.UpdateSkylightRoofWireHole();

			if (pNewSector.Hole) pLevel.UpdateMaterialAlgorithms();

			return pNewSector;
		}
		/// <summary>
		/// Fills trans with a rotation into the polygon's vertical plane and revTrans with its
		/// inverse. Both stay identity for a flat polygon, which still returns true. It returns
		/// false for fewer than 3 points.
		/// </summary>
		public bool GetElevationTransform(Polygon poly, Transform trans, Transform revTrans)
		{
			trans.Identity(); revTrans.Identity();
			if (poly.Count < 3) return false;

			// convert this guy to the plane of the wall - using angles
			if (poly.IsFlat(out _)) return true;

			BoundingCube cube = poly.GetBoundingCube();
			PointD center = cube.CenterPoint;

			// The z component of the normal will tell us if this is a pitched plane (0 < z < 1)
			// compute an angle relative to the plane's X and Y.
			PointD planeNormal = poly.GetSurfaceNormal();
			double xNorm = planeNormal.X;
			PointD yNormal = new PointD(0.0, 1.0, 0.0);
			
			double degrees = Angle.RadToDeg(Math.Acos(planeNormal.DotProduct(yNormal)));
			// The angle to +Y is folded into 0..90, and its sign is taken from the normal's X.
			if (degrees > 90.0) degrees = 180.0 - degrees;
			if (xNorm < 0.0) degrees = -degrees;

			Mat4 mat = new Mat4();
			Mat4 revMat = new Mat4();

			mat.TranslateXY(-center);
			mat.RotateXY(Angle.ToTurnDegrees(degrees));
			mat.RotateYZ(Angle.Turn.Neg90_0);

			revMat.RotateYZ(Angle.Turn.Deg90_0);
			revMat.RotateXY(Angle.ToTurnDegrees(-degrees));
			revMat.TranslateXY(center);

			trans.Set(mat, Sketch.Sys.Transform.TransformFlags.TRANSLATE | Sketch.Sys.Transform.TransformFlags.ROTATE);
			revTrans.Set(revMat, Sketch.Sys.Transform.TransformFlags.TRANSLATE | Sketch.Sys.Transform.TransformFlags.ROTATE);
			return true;
		}
		#region PlaceSector3D Private helpers
		/// <summary>
		/// Sets the winding relative to the host. Plain walls and exterior surfaces want the sector
		/// normal not opposite to the host normal. Wall surfaces want it opposite. All other hosts
		/// end up clockwise in XY.
		/// </summary>
		private void ReversePolyIfNecessary(Polygon poly, Base pCand)
		{
			bool reverse = false;
			PointD sectNom = poly.GetSurfaceNormal();
			if (pCand != null && pCand.IsA(TypeID.Wall))
			{
				PointD wallNom = ((WallBase)pCand).GetNormal();
				reverse = sectNom.IsOpposite(wallNom);
			}
			else if (pCand != null && pCand.IsA(TypeID.ExteriorSurface))
			{
				PointD exsNom = ((ExteriorSurface)pCand).GetSurfacePolyCopy().GetSurfaceNormal();
				reverse = sectNom.IsOpposite(exsNom);
			}
			else if (pCand != null && pCand.IsA(TypeID.WallSurface))
			{
				PointD nom = ((WallSurface)pCand).GetSurfaceNormal();
				reverse = !sectNom.IsOpposite(nom);
			}
			// Ceiling or Floor Case or Anything else where on normal always has counter clockwise
			else
			{
				reverse = poly.IsCCWXY();
			}

			if (reverse) poly.Reverse();
		}

		/// <summary>
		/// In the simple case, one level vertex and one sector wall are made per polygon point, and
		/// wall i joins vertex i to vertex (i+1) mod n. In the fixed-size case, the template's
		/// vertices and sector walls are cloned and their IDs remapped through fixup.
		/// </summary>
		private void CreateWalls(Sector pNewSector, Level pLevel, bool onWall)
		{
			// get a namespace of the dimensioned names within the level or group
			Namespace ns = new Namespace();
			pLevel.GetDimensionedNamesAndCodes(null, ns, null);

			Polygon poly = pNewSector.InteriorPolygon;
			int numPts = poly.Count;

			// Simple case:  Not using an item def with walls
			if (!_sectFixedSize)
			{
				// create a set of level vertices
				LevelVerts verts = new LevelVerts();
				for (int i = 0; i < numPts; i++)
				{
					LevelVertex v = pLevel.AddChildObject<LevelVertex>();
					verts.Add(v);
					verts[i].Point = poly[i];
				}

				// create the walls
				ObjectsContainer walls = pNewSector.Manager.CreateTempContainer();
				for (int i = 0; i < numPts; i++)
				{
					SectorWall pW = walls.CreateObject<SectorWall>();
					pW.SetRoomID(0, pNewSector.ID);

					// set the vertex IDs and positions
					InitWall(pNewSector, pW, verts[i], verts[(i + 1) % numPts], onWall);
					UniquifyWallNames(ns, pW);

					// attach the wall to the vertex and the sector
					pNewSector.AddWallID(pW.ID);
					pW.MoveUnder(pLevel);
				}
			}
			else
			// Complex case: We are copying the reference object's walls,
			// wall surfaces and vertices
			{
				// create walls and verts as in the simple case but use their id's to create new walls / verts
				LevelVerts verts = _pSect.GetVerts();
				Fixup<SktID> fixup = new Fixup<SktID>();
				Bases templates = new Bases();
				foreach (LevelVertex v in verts)
				{
					LevelVertex pNewVert = v.CloneWithNewIDs<LevelVertex>(fixup);
					pNewVert.MoveUnder(pLevel);
					templates.Add(pNewVert);
				}
				foreach (Wall pW in _pSect.GetWalls())
				{
					if (pW.IsA(TypeID.SectorWall))
					{
						SectorWall pNewWall = ((SectorWall)pW).CloneWithNewIDs<SectorWall>(fixup);
						UniquifyWallNames(ns, pNewWall);
						pNewWall.FixupIDs(fixup);
						pNewWall.MoveUnder(pLevel);
						templates.Add(pNewWall);
					}
				}

				// Fixup any of the wall / surface / sector IDs from the reference
				// sector
				fixup.AddFixup(_pSect.ID, pNewSector.ID);
				pNewSector.FixupIDs(fixup);
				foreach (Base template in templates)
				{
					template.FixupIDs(fixup);
				}
			}
		}
		/// <summary>
		/// Each new code is added to the namespace at once, so later walls and surfaces in the same
		/// sector cannot reuse it. Both surfaces (0 and 1) are handled.
		/// </summary>
		private void UniquifyWallNames(Namespace ns, Wall pWall)
		{
			string wCode = pWall.Code;
			ns.Uniquify(ref wCode);
			pWall.Code = wCode;
			ns.Add(wCode);

			for (int j = 0; j < 2; j++)
			{
				WallSurface pSurf = pWall.GetSurface(j);
				string sCode = pSurf.Code;
				ns.Uniquify(ref sCode);
				pSurf.Code = sCode;
				ns.Add(sCode);
			}
		}
		// initializing walls requires doing several things
		//	1) Set the vertex IDs 
		//	2) Set the ends
		//	3) Make a rectangular face for the details of a level dimension
		//	4) Set thickness to default thickness
		//	5) Mark the wall "on wall" or "zero thickness"
		public static void InitWall(Sector pNewSector, SectorWall pWall, LevelVertex pVert0, LevelVertex pVert1, bool onWall)
		{
			PointD pt0 = pVert0.Point;
			PointD pt1 = pVert1.Point;

			//	1) Set Vertices
			pVert0.AddWallID(pWall.ID);
			pVert1.AddWallID(pWall.ID);
			pWall.SetVertexIDs(pVert0.ID, pVert1.ID);

			//	4) Set Thickness, make it default
			pWall.SetThickness(0.0, false);			// don't save default thickness (SetThickness will get it)

			//  5) On Wall
			pWall.SetOnWall(onWall);

			//	2) Set ends
			pWall.SetEnd(pVert0.ID, pt0);
			pWall.SetEnd(pVert1.ID, pt1);

			//	3) Center Poly
			PointD projNormal = PointD.Origin;
			if (pNewSector != null && pNewSector.InteriorPolygon != null)
			{
				projNormal = pNewSector.InteriorPolygon.GetSurfaceNormal();
				// The centre polygon extends 12192 units against the sector normal, forming a deep
				// rectangle behind the edge.
				projNormal *= -12192.0;
			}

			PointD o3 = pt1 + projNormal;
			PointD o4 = pt0 + projNormal;
			Polygon poly = new Polygon(pt0, pt1, o3, o4);
			pWall.CenterPoly = poly;
		}
		#endregion
		#region Measurements
		public override bool ShouldDisplayMeasurements() { return _measurements3d.Count > 0 && _sectPoly.Count > 0; }
		/// <summary>
		/// Measures from the midpoint of the given side outward to the farthest surface point,
		/// perpendicular to the side within the sector plane. If no point lies beyond the side (max
		/// distance ≤ 0), both outputs are the origin.
		/// </summary>
		public static void Get3DMeasurementPoints(Polygon sectorPoly, Polygons surfacePolys, int sectorSide, out PointD pt0, out PointD pt1)
		{
			PointD normal = sectorPoly.GetSurfaceNormal();
			LineSeg line = sectorPoly.GetSide(sectorSide);
			PointD origin = line.GetMidPoint();
			PointD perpToLine = (PointD.CrossProduct(line.GetVector(), normal)).Normalize();
			double maxDist = double.MinValue;

			foreach (Polygon poly in surfacePolys)
			{
				for (int i = 0; i < poly.Count; i++)
				{
					double thisDist = perpToLine.DotProduct(poly[i] - origin);
					if (thisDist > maxDist) maxDist = thisDist;
				}
			}

			if (maxDist <= 0.0)
			{
				pt0 = PointD.Origin;
				pt1 = PointD.Origin;
				return;
			}
			else
			{
				pt1 = origin + perpToLine * maxDist;
				pt0 = origin;
			}
		}
		public override bool GetMeasurements(Measurements mmts, uint sets, bool is3D)
		{
			// section prop has no 2D measurements
			if (!is3D) return false;

			// addl failures required for 3D
			if (_hoverObj == null) return false;
			else
			{
				Base pCand = _hoverObj;
				if (!_lastPosValid || !IsValidType(pCand)) return false;
			}

			// There are two measurements per side: IDs 0..n-1 are the side lengths, and IDs
			// n..2n-1 are the distances out to the host surface.
			int totalMeasurements = _sectPoly.Count * 2;
			for (int i = 0; i < totalMeasurements; i++) mmts.Add(new LinearMeasurement(this, (MSR_TYPE)i, true, _document));

			return true;
		}
		public override bool GetLinearMeasurement(LinearMeasurement mmt, out PointD pt0, out PointD pt1)
		{
			pt0 = pt1 = PointD.Origin;
			if (mmt == null || !mmt.Is3D) return false;

			if (_hoverObj == null) return false;
			else
			{
				Base pCand = _hoverObj;
				PointD zOffNormal = _sectPoly.GetSurfaceNormal();
				int mmtId = (int)mmt.GetID();
				Polygons surfacePolys;
				Polygon normPoly;
				if (mmtId < _sectPoly.Count)
				{
					LineSeg side = _sectPoly.GetSide(mmtId);
					pt0 = side.P0;
					pt1 = side.P1;

					Polygon roofFacePoly = GetRoofFacePoly(pCand);
					if (roofFacePoly != null)
					{
						PlaneEq facePlane = roofFacePoly.CalcPlaneEquation();
						pt0 = pt0.ProjectZToPlane(ref facePlane);
						pt1 = pt1.ProjectZToPlane(ref facePlane);
						zOffNormal = roofFacePoly.GetSurfaceNormal();
					}

					mmt.Container3D.Add(new LMC_OffsetAlongVec(zOffNormal, false, true, true));

					return true;
				}
				mmtId -= _sectPoly.Count;
				// IDs at or beyond twice the side count are rejected here.
				if (mmtId >= _sectPoly.Count) return false;

				// 2d failed, this is a 3d measurement
				surfacePolys = null;
				normPoly = _sectPoly;

				if (pCand.IsA(TypeID.WallSurface))
				{
					Polygon wallPoly = new Polygon(((WallSurface)pCand).GetSurfacePolyCopy());
					Polygons wallPolyGroup = new Polygons();
					wallPolyGroup.Add(wallPoly);
					surfacePolys = wallPolyGroup;
				}
				else if (pCand.IsA(TypeID.Room))
				{
					Polygon intPoly = ((Room)pCand).InteriorPolygon;
					Polygons intPolyGroup = new Polygons();
					intPolyGroup.Add(intPoly);
					surfacePolys = intPolyGroup;
				}
				else 

				if (pCand.IsA(TypeID.Roof2) || pCand.IsA(TypeID.RoofWireFace))
				{
					Polygon facePoly = GetRoofFacePoly(pCand);
					if (facePoly != null)
					{
						PlaneEq facePlane = facePoly.CalcPlaneEquation();
						normPoly = new Polygon(_sectPoly);
						zOffNormal = facePoly.GetSurfaceNormal();
						normPoly.ProjectZToPlane(facePlane);
						Polygons facePolyGroup = new Polygons();
						facePolyGroup.Add(facePoly);
						surfacePolys = facePolyGroup;
					}
				}
				else 
				
				if (pCand.IsA(TypeID.RoofWall))
				{
					surfacePolys = ((RoofWall)pCand).GetSurfacePolys(0);
				}
				if (surfacePolys != null)
					MeasurableHelper.GetOutside3DMeasurementPoints(normPoly, surfacePolys, mmtId, out pt0, out pt1);

				mmt.Container3D.Add(new LMC_OffsetAlongVec(zOffNormal, false, true, true));
			}

			return true;
		}
		#endregion
		#region Private Helpers
		private Polygon GetRoofFacePoly(Base pCand)
		{
			if (pCand == null) return null;
			else if (pCand.IsA(TypeID.Roof2))
			{
				Roof2 pRoof = (Roof2)pCand;
				Polygon facePoly = new Polygon();
				SktFaceID faceID = pRoof.GetSelectedFace();
				pRoof.GetFacePolygon(faceID, facePoly);
				return facePoly;
			}
			else if (pCand.IsA(TypeID.RoofWireFace))
			{
				return ((RoofWireFace)pCand).Polygon3D();
			}
			return null;
		}
		#endregion
		#region Private Data
		private Sector _pSect;					// sector object
		private bool _sectFixedSize;			// determines if we are using sets with mobile objects, which essentially means using a clone of the reference object
		private Polygon _sectPoly;				// polygon describing the sector
		private PointD _sectFixedSizeAnchor;	// the location of the anchor for a clone of a mobile object that was saved from within sketch
		private PointD _origNormal;
		private const double _minRectSize = 6.0;
		#endregion
	}
}
