using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

using Sketch.Sys;
using Sketch.Utils;

using Sketch.CoreEnumerations;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.CoreInterface;

namespace Sketch.Busi
{
	[Serializable()]
	public class WallSurface : Dimensioned, ICanHostShape, IHasPolygon, IHasGroup, IDumpableObject
	{
		public Polygon GetPolygon()
		{
			return GetSurfacePolyCopy();
		}
		
		public Group GetLocalGroup()
		{
			return GetWall().GetGroup(Side);
		}

		public Group GetContainedGroup()
		{
			return GetWall().GetGroup(Side);
		}
		
        #region STATIC (TypeIDs)
        protected static void AddToTypeIDs(TypeIDs typeIDs)
        {
            Dimensioned.AddToTypeIDs(typeIDs);

            typeIDs.Add(TypeID.WallSurface);
        }

        private static TypeIDs InitTypeIDs()
        {
            TypeIDs typeIDs = new TypeIDs();
            AddToTypeIDs(typeIDs);
            return typeIDs;
        }
        #endregion// STATIC (TypeIDs)

		#region CONSTRUCTOR 

		/// <summary>
		/// New surfaces start with no side (-1) and an invalid colour, meaning no colour of their
		/// own. Lining starts at NONE_OPTION unless the price list supplies defaults.
		/// </summary>
		public WallSurface(ObjectsContainer container, SktID objID) : base(container, TypeID.WallSurface, objID, _typeIDs)
		{
			_surfacePoly = new Polygon();
			_arcedSurfacePolys = new Polygons();
			_side = -1;

			_surfaceTextureID = 0;
			_surfaceColor = SysCore.InvalidColor;

			_sheathing = string.Empty;

			_liningBoard = "NONE_OPTION";
			_liningFinish = "NONE_OPTION";

			IHost host = Host;
			IPriceList prcLst = host.GetIPriceList(false); //don't show message
			if (prcLst != null)
			{
				LiningBoard = prcLst.GetDefaultPersistName("SKDDWLB", host.ProfileCode, host.Translator);
				LiningFinish = prcLst.GetDefaultPersistName("SKDDWLF", host.ProfileCode, host.Translator);
			}

			ClearRenderList();

			Code = "WS";
			// Name and label are set only for new objects. A document being read keeps its stored
			// values.
			if (!container.IsReading)
			{
				Name = "WS";
				ShowLabel = false;
			}
		}

		public void InitializeFromOpts(IWallSurfaceConstrOpts opts)
		{
			if (opts != null)
			{
				LiningLayer = opts.LiningLayer;
				LiningBoard = opts.LiningBoard;
				LiningFinish = opts.LiningFinish;
            }
        }
        #endregion // CONSTRUCTOR 
		
		#region attributes

		public String Sheathing
		{
			get { return _sheathing; }
			set
			{
				_sheathing = value;
				UpdateFlag = UpdateType.All;
			}
		}

		public int SurfaceColor
		{
			get { return _surfaceColor; }
			set
			{
				_surfaceColor = value;
			}
		}

		public void SetSurfaceTextureID(int value)
		{
			_surfaceTextureID = value;
		}

		public int GetSurfaceTextureID(View view)
		{
			//this method assumes we've got the new global textures stuff in place.
			if (view == null)
				return 0;
			else
			{
				DrawingProps drp = GetDrawingProps();
				return view.GetTexture(_surfaceTextureID, drp);
			}
		}

		public SktMaterialInfo GetRenderMaterialSurface()
		{
			return _renderMaterialSurface;
		}

		public int Side
		{
			get { return _side; }
			set { _side = value; }
		}

		public SharedBalusterProps RailProps
		{
			get { return SharedBalusterProps.GetRailProps(this); }
		}

		public bool HasRail
		{
			get { return SharedBalusterProps.GetHasRail(this); }
			set
			{
				if (!value)
				{
					DeleteChildrenByType(TypeID.SharedBalusterProps);
				}
				else
				{
					RailProps.HasRail = true;
				}
			}
		}

		public LiningConstructionID LiningConstID
		{
			get { return _liningID; }
			set { _liningID = value; }
		}

		public string LiningBoard
		{
			get
			{
                if (_liningBoard == null)
                {
                    _liningBoard = "NONE_OPTION";
                }
				return _liningBoard;
			}
			set
			{
				_liningBoard = value;
			}
		}

		public string LiningFinish
		{
			get
			{
                if (_liningFinish == null)
                {
                    _liningFinish = "NONE_OPTION";
                }
				return _liningFinish;
			}
			set
			{
				_liningFinish = value;
			}
		}

		public LiningLayerID LiningLayer
		{
			get
			{
				return _numLiningLayer;
			}
			set
			{
				_numLiningLayer = value;
			}
		}
		#endregion // attributes
		#region propUI
		public override bool IsValidProperty(Property prop)
		{
			if (prop == null)
			{
				return false;
			}

			bool valid = false;
			WallBase wall = GetWall();
			if (SharedBalusterProps.IsHandledProp(prop.ID))
			{
				Room room = wall.GetRoom(_side);
				if ((room != null) && room.IsA(TypeID.Staircase))
				{
					valid = RailProps.IsValidProperty(prop);
				}
			}
			else
			{
				switch (prop.ID)
				{
					case PropID.COLOR:
					case PropID.TEXTUREID:
					case PropID.RenderMaterial:
						valid = true;
						break;

					case PropID.Lining:
						valid = Host.HasFeature(ClientFeature.WallLining);
						break;

					case PropID.SHEATHING:
						if (wall.WallConstruction == WallConstructionID.WC_FRAMED)
						{
							// Sheathing shows only on stud walls that have no room on this side or
							// face a Deck.
							if (wall.GetRoomID(Side).IsNone())
							{
								valid = true; //no Room, Sketch should show these props
							}
							else
							{
								Room rm = GetRoom();
								if ((rm != null) && rm.IsA(TypeID.Deck))
								{
									valid = true;
								}
							}
						}
						break;

					case PropID.WallLiningLayers:
					case PropID.WallLiningBoard:
					case PropID.WallLiningFinish:
						valid = (_liningID == LiningConstructionID.Yes);
						break;

					case PropID.Name:
					case PropID.ShowLabel:
						//wall surface don't show these
						break;

					default:
						valid = base.IsValidProperty(prop);
						break;
				}
			}

			return valid;
		}
		#endregion // propUI
		#region Misc methods
		public WallBase GetWall()
		{
			return (WallBase)Parent;
		}

		public Room GetRoom()
		{
			if (_side == -1 || Parent == null)
			{
				return null;
			}
			WallBase wall = GetWall();
			return wall.GetRoom(_side);
		}
		#endregion // Misc methods

		#region Clone()/Transform()
		protected override bool CopyFrom(Base srcObj, Fixup<SktID> fixup, SktIDPath pPath)
		{
			if (!base.CopyFrom(srcObj, fixup, pPath))
			{
				return false;
			}

			if (!srcObj.IsA(TypeID.WallSurface))
			{
				return false;
			}

			WallSurface srcWallSurface = (WallSurface)srcObj;

			_surfacePoly.Set(srcWallSurface._surfacePoly);
			SetStairsPoly(srcWallSurface._stairsPoly);
			SetUnderStairsPoly(srcWallSurface._understairsPoly);

			_side = srcWallSurface._side;

			// Colour, texture and material carry over only between parents of the same sketch
			// type.
			if ((Parent != null) && !ReferenceEquals(srcObj.Parent, null) && (Parent.SketchType == srcObj.Parent.SketchType))
			{
                // wall port
                _surfaceColor = srcWallSurface._surfaceColor;
                _surfaceTextureID = srcWallSurface._surfaceTextureID;
                _renderMaterialSurface = srcWallSurface._renderMaterialSurface;
            }

			_sheathing = srcWallSurface._sheathing;

			_liningBoard = srcWallSurface._liningBoard;
			_liningFinish = srcWallSurface._liningFinish;
			_numLiningLayer = srcWallSurface._numLiningLayer;
			_liningID = srcWallSurface._liningID;

			//arcedSurfacePolys
			_arcedSurfacePolys.Clear();
			foreach (Polygon poly in srcWallSurface._arcedSurfacePolys)
			{
				_arcedSurfacePolys.Add(new Polygon(poly));
			}

			ClearRenderList();

			return true;
		}

		public override void Transform(Transform transform, Base pSource)
		{
			if (pSource != null)
			{
				WallSurface pSrc = (WallSurface)pSource;
				_surfacePoly.Set(new Polygon(pSrc._surfacePoly));

				//arcedSurfacePolys
				_arcedSurfacePolys.Clear();
				foreach (Polygon poly in pSrc._arcedSurfacePolys)
				{
					_arcedSurfacePolys.Add(new Polygon(poly));
				}

				SetStairsPoly(pSrc._stairsPoly);
				SetUnderStairsPoly(pSrc._understairsPoly);
			}

			WallBase wall = GetWall();
			if (!wall.ViewedInElevation)
			{
				_surfacePoly.Transform(transform);
				_stairsPoly?.Transform(transform);
				_understairsPoly?.Transform(transform);
				if (wall.IsArcedWall)
				{
					_arcedSurfacePolys.Transform(transform);
				}
			}

			ClearRenderList();
			base.Transform(transform, pSource);
		}
		#endregion // Clone()/Transform()
		#region File Conversions
		public override bool ConvertClientData()
		{
			if (!base.ConvertClientData())
			{
				return false;
			}

			int ordinal = Document.ConvertedVersion;

			// Documents older than shared baluster props get a default child. Older sheathing
			// values stored as numbers are converted to persist names.
			if (ordinal <= (int)SketchVersion.SKT_VERSION_2012_275UC)
			{
				this.AddChildObject<SharedBalusterProps>().SetPrefOptionsToDefaults();
			}

			if (ordinal <= (int)SketchVersion.SKT_VERSION_2010_272)
			{
				if (int.TryParse(Sheathing, out int enumVal))
				{
					string persistName = SheathingMaterial.GetCode((SheathingMaterialID)enumVal) ?? "";
					Sheathing = persistName;
                }
            }

			return true;
		}
		#endregion // File Conversions
		#region Reading and Writing
		//-----------------------------------------------------------------------------
		public override bool Read(InStream stream)
		{
			if (!base.Read(stream))
			{
				return false;
			}

			// Each field keeps its current value when the tag is absent, so defaults survive on
			// older files.
			stream.ReadField(SketchTag.ATTR_SKT_FN_SIDE, ref _side);
			stream.ReadField(SketchTag.ATTR_SKT_FN_COLOR, ref _surfaceColor);
			stream.ReadField(SketchTag.ATTR_SKT_FN_TEXTURE_ID, ref _surfaceTextureID);
			_renderMaterialSurface = SktMaterialInfo.Read(stream, SketchTag.ATTR_SKT_RENDER_MTL_SURFACE);

			stream.ReadField(SketchTag.ATTR_SKT_FN_LINING_FINISH, ref _liningFinish);
			stream.ReadField(SketchTag.ATTR_SKT_FN_LINING_BOARD, ref _liningBoard);

			int enumVal = (int)_numLiningLayer;
			stream.ReadField(SketchTag.ATTR_SKT_FN_LINING_LAYER, ref enumVal);
			_numLiningLayer = (LiningLayerID)enumVal;

			enumVal = (int)_liningID;
			stream.ReadField(SketchTag.ATTR_SKT_FN_WALLSURF_LINING_ID, ref enumVal);
			_liningID = (LiningConstructionID)enumVal;

			string sheathing = _sheathing;
			stream.ReadField(SketchTag.ATTR_SKT_FN_SHEATHING, ref sheathing);
			_sheathing = sheathing;

			return true;
		}
		
		[SktSketchSchemaElement(ClassName = "Sketch.Busi.RefPoint", IsContainedChoice = true, Recurrance = SktRecurrance.ZeroToMany)]
		[SktSketchSchemaElement(ClassName = "Sketch.Busi.Dimensioned", IsContainedChoice = true, Recurrance = SktRecurrance.ZeroToMany)]
		public override void Write(OutStream stream)
		{
			base.Write(stream);

			stream.WriteField(SketchTag.ATTR_SKT_FN_SIDE, _side, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_COLOR, _surfaceColor, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_TEXTURE_ID, _surfaceTextureID, false);
			_renderMaterialSurface?.Write(stream, SketchTag.ATTR_SKT_RENDER_MTL_SURFACE, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_SHEATHING, _sheathing, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_LINING_LAYER, (int)_numLiningLayer, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_LINING_BOARD, _liningBoard, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_LINING_FINISH, _liningFinish, false);
			stream.WriteField(SketchTag.ATTR_SKT_FN_WALLSURF_LINING_ID, (int)_liningID, false);
		}
		#endregion // Reading and Writing
		#region EditHandles
		//-----------------------------------------------------------------------------
		public override Boolean GetEditHandleInfos(DisplayParams dp, EHInfos ehInfos)
		{
			if (dp.view.Type != View.ViewType.Camera)
			{
				return false;
			}

			WallSurface pWallSurface = this;
			WallBase wb = pWallSurface.GetWall();

			if (wb.IsA(TypeID.SectorWall))
			{
				Sector sector = ((SectorWall)wb).GetSector();
				if ((sector != null) && sector.HasSlope)
				{
					return false;
				}
			}

			if (!wb.IsA(TypeID.Wall))
			{
				return false;
			}
            
            Wall pWall = (Wall)wb;
			Room pRoom = pWallSurface.GetRoom();

			if (pRoom != null)
			{
				if (pRoom.IsA(TypeID.Staircase))
				{
					//get staircase room
					Staircase pStaircase = (Staircase)pRoom;

					//get edit handle info of staircase room wall surface
					return GetEditHandleInfosStaircase(dp, ehInfos, pWallSurface, pWall, pStaircase);
				}

				if (pRoom.IsA(TypeID.Sector))
				{
					Sector pSectorRoom = (Sector)pRoom;

					return GetEditHandleInfosSector(dp, ehInfos, pWallSurface, pWall, pSectorRoom);
				}
			}
			//a regular room or Deck
			return GetEditHandleInfosStandardWall(dp, ehInfos, pWallSurface, pWall, pRoom);
		}
		
		//-----------------------------------------------------------------------------
		public bool GetEditHandleInfosStandardWall(
											DisplayParams dp, EHInfos ehInfos, 
											WallSurface surface, 
											Wall w,
											Room rm)
		{
			double baseHeight = 0.0;

			bool isMissing = w.IsMissing();
			if ((rm != null) && rm.SketchType == TypeID.Deck)
			{
				//we don't want Deck wall surface edit handle to snap on the base Ceiling
				isMissing = true;
			}

            if (!w.IsArcedWall)
            {
                var deriveCenterHandle = new EditHandleInfo.DerivePosition((EditHandleRederiveInfo rederiveInfo) =>
                    {
                        if (!surface.Disconnected && surface.IsValid)
                        {
                            rederiveInfo.RotationNormal = surface.GetSurfaceNormal();
                            if (isMissing)
                            {
                                LineSeg surfLine = surface.GetSurfaceLine();
                                rederiveInfo.Position = surfLine.GetMidPoint();
                                // baseHeight is captured by the corner-handle closures below. The
                                // centre handle must rederive first, otherwise corners sit at
                                // height 0.
                                baseHeight = rederiveInfo.Position.Z;
                            }
                            else
                            {
                                rederiveInfo.Position = surface.GetSurfacePolyNoCopy().GetBoundingCubeCenter();
                                baseHeight = rederiveInfo.Position.Z;
                            }


                            return true;
                        }
                        return false;
                    });
                var ehInfoMove = new EditHandleInfo(surface, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0,
                                                    true,
                                                    deriveCenterHandle);

                ehInfos.Add(ehInfoMove);
            }
            else
            {
                var deriveCenterHandle = new EditHandleInfo.DerivePosition((EditHandleRederiveInfo rederiveInfo) =>
                {
                    if (surface.IsValid)
                    {
                        rederiveInfo.RotationNormal = surface.GetSurfaceNormal();
                        if (isMissing)
                        {
                            LineSeg surfLine = surface.GetSurfaceLine();
                            rederiveInfo.Position = surfLine.GetMidPoint();
                            baseHeight = rederiveInfo.Position.Z;
                        }
                        else
                        {
                            rederiveInfo.Position = surface.GetSurfacePolyNoCopy().GetBoundingCubeCenter();
                            baseHeight = rederiveInfo.Position.Z;
                        }
                        //Set the position of the handle directly over the ctrl point of the wall
                        rederiveInfo.Position = w.ArcCntrlPt.SetZ(baseHeight);


                        return true;
                    }
                    return false;
                });
                var ehInfoMove = new EditHandleInfo(surface, SKT_EH_TYPE_ID.SKT_EHT_WALL_ARC, 0,
                                                    true,
                                                    deriveCenterHandle);

                ehInfos.Add(ehInfoMove);
            }

			// Need to find the lefthand and righthand vertices
			LineSeg surfaceLoc = surface.GetSurfaceLine();
			PointD pointVertex0 = surfaceLoc.P0;
			PointD pointVertex1 = surfaceLoc.P1;
			LevelVertex vertex0 = w.GetVertex(0);
			LevelVertex vertex1 = w.GetVertex(1);
			int side0 = 0;
			int side1 = 1;
			double Length0 = vertex0.Point.Distance2D(pointVertex0);
			double Length1 = vertex0.Point.Distance2D(pointVertex1);
			// Picks the surface end nearer wall vertex 0, so each corner handle is bound to the
			// vertex it actually moves. Without this, a reversed side-1 surface line would attach
			// handles to the opposite vertices.
			if (Length0 > Length1)
			{
				side0 = 1;
				side1 = 0;
				LevelVertex tmpVtx = vertex0;
				vertex0 = vertex1;
				vertex1 = tmpVtx;
			}

			EditHandleInfo.DerivePosition deriveCornerHandle0 = new EditHandleInfo.DerivePosition((EditHandleRederiveInfo rederiveInfo) =>
			{
				if (surface.IsValid)
				{
					rederiveInfo.Position = surface.GetSurfaceLine().GetPoint(side0);
					rederiveInfo.Position = rederiveInfo.Position.SetZ(baseHeight);
					VertexEditHandleData vertexData0 = new VertexEditHandleData(vertex0);
					rederiveInfo.RotationNormal = vertexData0.GetRotationalNormalXY(w, surface);

					return true;
				}
				return false;
			});
			EditHandleInfo ehInfoMove0 = new EditHandleInfo(vertex0, SKT_EH_TYPE_ID.SKT_EHT_CORNER_MOVE, 0,
																			true, // bDefault
																			deriveCornerHandle0);
			ehInfos.Add(ehInfoMove0);

			EditHandleInfo.DerivePosition deriveCornerHandle1 = new EditHandleInfo.DerivePosition((EditHandleRederiveInfo rederiveInfo) =>
			{
				if (surface.IsValid)
				{
					rederiveInfo.Position = surface.GetSurfaceLine().GetPoint(side1);
					rederiveInfo.Position = rederiveInfo.Position.SetZ(baseHeight);
					VertexEditHandleData vertexData1 = new VertexEditHandleData(vertex1);
					rederiveInfo.RotationNormal = vertexData1.GetRotationalNormalXY(w, surface);
					return true;
				}
				return false;
			});
			EditHandleInfo ehInfoMove1 = new EditHandleInfo(vertex1, SKT_EH_TYPE_ID.SKT_EHT_CORNER_MOVE, 0,
																			true, // bDefault
																			deriveCornerHandle1);
			ehInfos.Add(ehInfoMove1);

			return true;
		}

		//-----------------------------------------------------------------------------
		public bool GetEditHandleInfosStaircase(DisplayParams dp, EHInfos ehInfos, WallSurface surface, Wall w,
			Staircase staircase)
		{
			if (staircase == null)
			{
				return false;
			}


			bool isMissing = w.IsMissing();
			
            if (!w.IsArcedWall)
            {
                var deriveCenterHandle = new EditHandleInfo.DerivePosition((EditHandleRederiveInfo rederiveInfo) =>
                    {
                        if (surface.IsValid && staircase.IsValid)
                        {
                            Polygon pStairPolygon = surface.GetSurfacePolyNoCopy();
                            rederiveInfo.RotationNormal = pStairPolygon.GetSurfaceNormal();
                            rederiveInfo.Position = pStairPolygon.GetBoundingCubeCenter();
                            rederiveInfo.Position = rederiveInfo.Position.SetZ(staircase.GetEditHandleHeightAlongStairs(
                                rederiveInfo.Position.X, rederiveInfo.Position.Y));

                            return true;
                        }
                        return false;
                    });
                var ehInfoMove = new EditHandleInfo(surface, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0,
                                                    true,
                                                    deriveCenterHandle);
                ehInfos.Add(ehInfoMove);
            }
            else
            {
                var deriveCenterHandle = new EditHandleInfo.DerivePosition((EditHandleRederiveInfo rederiveInfo) =>
                {
                    if (surface.IsValid)
                    {
                        rederiveInfo.RotationNormal = surface.GetSurfaceNormal();
                        double z;
                        if (isMissing)
                        {
                            LineSeg surfLine = surface.GetSurfaceLine();
                            rederiveInfo.Position = surfLine.GetMidPoint();
                        }
                        else
                        {
                            rederiveInfo.Position = surface.GetSurfacePolyNoCopy().GetBoundingCubeCenter();
                        }
                        z = staircase.GetEditHandleHeightAlongStairs(rederiveInfo.Position.X,
                                rederiveInfo.Position.Y);
                        //Set the position of the handle directly over the ctrl point of the wall
                        rederiveInfo.Position = w.ArcCntrlPt.SetZ(z);


                        return true;
                    }
                    return false;
                });
                var ehInfoMove = new EditHandleInfo(surface, SKT_EH_TYPE_ID.SKT_EHT_WALL_ARC, 0,
                                                    true,
                                                    deriveCenterHandle);
                ehInfos.Add(ehInfoMove);
            }

			// Need to find the lefthand and righthand vertices
			LineSeg lineSeg = surface.GetSurfaceLine();
			PointD pointVertex0 = lineSeg.P0;
			PointD pointVertex1 = lineSeg.P1;
			if (!surface.GetWall().IsA(TypeID.Wall))
			{
				return false;
			}
			LevelVertex vertex0 = w.GetVertex(0);
			LevelVertex vertex1 = w.GetVertex(1);
			double Length0 = vertex0.Point.Distance2D(pointVertex0);
			double Length1 = vertex0.Point.Distance2D(pointVertex1);
			// Here the points themselves are swapped as well as the vertices, because the corner
			// closures use the captured points rather than re-reading the surface line.
			if (Length0 > Length1)
			{
				PointD tmpPt = pointVertex0;
				pointVertex0 = pointVertex1;
				pointVertex1 = tmpPt;
				LevelVertex tmpVtx = vertex0;
				vertex0 = vertex1;
				vertex1 = tmpVtx;
			}

			EditHandleInfo.DerivePosition deriveCornerHandle0 = new EditHandleInfo.DerivePosition((EditHandleRederiveInfo rederiveInfo) =>
			{
				if (staircase.IsValid)
				{
					rederiveInfo.Position = pointVertex0.SetZ(
						staircase.GetEditHandleHeightAlongStairs(pointVertex0.X, pointVertex0.Y));

					VertexEditHandleData vertexData0 = new VertexEditHandleData(vertex0);
					rederiveInfo.RotationNormal = vertexData0.GetRotationalNormalXY(w, surface);

					return true;
				}
				return false;
			});
			EditHandleInfo ehInfoMove0 = new EditHandleInfo(vertex0, SKT_EH_TYPE_ID.SKT_EHT_CORNER_MOVE, 0,
																			true, // bDefault
																			deriveCornerHandle0);
			ehInfos.Add(ehInfoMove0);

			EditHandleInfo.DerivePosition deriveCornerHandle1 = new EditHandleInfo.DerivePosition((EditHandleRederiveInfo rederiveInfo) =>
			{
				if (staircase.IsValid)
				{
					rederiveInfo.Position = pointVertex1.SetZ(
							staircase.GetEditHandleHeightAlongStairs(pointVertex1.X, pointVertex1.Y));
					VertexEditHandleData vertexData1 = new VertexEditHandleData(vertex1);
					rederiveInfo.RotationNormal = vertexData1.GetRotationalNormalXY(w, surface);

					return true;
				}
				return false;
			});
			EditHandleInfo ehInfoMove1 = new EditHandleInfo(vertex1, SKT_EH_TYPE_ID.SKT_EHT_CORNER_MOVE, 0,
                                                            true, // bDefault
                                                            deriveCornerHandle1);
			ehInfos.Add(ehInfoMove1);

			return (false);
		}

		//-----------------------------------------------------------------------------
		public bool GetEditHandleInfosSector(DisplayParams dp, EHInfos ehInfos, WallSurface surface, Wall w,
			Sector sectorRoom)
		{
			LineSeg surfaceLoc = GetSurfaceLine();
			EditHandleInfo ehInfo;
			EditHandleInfo.DerivePosition deriveCenterHandle = new EditHandleInfo.DerivePosition((EditHandleRederiveInfo rederiveInfo) =>
			{
				if (IsValid)
				{
					LineSeg surfaceLoc2 = GetSurfaceLine();

					PointD point = surfaceLoc2.GetMidPoint();

					// Places the handle halfway up the sector at this XY position.
					sectorRoom.ProjectToCorrectHeight(ref point, 0.5, 0);

					rederiveInfo.Position = point;
					rederiveInfo.RotationNormal = new PointD(1, 0, 0).RotateXY(Angle.ToTurnDegrees(surfaceLoc2.GetAngleXY()));

					return true;
				}
				return false;
			});
			ehInfo = new EditHandleInfo(this, SKT_EH_TYPE_ID.SKT_EHT_MOVE, 0,
												true, // bDefault
												deriveCenterHandle);
			ehInfos.Add(ehInfo);

			// Need to find the lefthand and righthand vertices
			PointD pointVertex0 = surfaceLoc.P0;
			PointD pointVertex1 = surfaceLoc.P1;
			LevelVertex vertex0 = w.GetVertex(0);
			LevelVertex vertex1 = w.GetVertex(1);
			int side0 = 0;
			int side1 = 1;
			double Length0 = vertex0.Point.Distance2D(pointVertex0);
			double Length1 = vertex0.Point.Distance2D(pointVertex1);
			if (Length0 > Length1)
			{
				side0 = 1;
				side1 = 0;
				LevelVertex tmpVtx = vertex0;
				vertex0 = vertex1;
				vertex1 = tmpVtx;
			}

			EditHandleInfo.DerivePosition deriveCornerHandle0 = new EditHandleInfo.DerivePosition((EditHandleRederiveInfo rederiveInfo) =>
			{
				if (IsValid)
				{
					PointD vertPt = GetSurfaceLine().GetPoint(side0);

					sectorRoom.ProjectToCorrectHeight(ref vertPt, 0.5, 0);

					rederiveInfo.Position = vertPt;

					VertexEditHandleData vertexData0 = new VertexEditHandleData(vertex0);
					rederiveInfo.RotationNormal = vertexData0.GetRotationalNormalXY(w, surface);

					return true;
				}
				return false;
			});
			ehInfo = new EditHandleInfo(vertex0, SKT_EH_TYPE_ID.SKT_EHT_CORNER_MOVE, 0,
																			true, // bDefault
																			deriveCornerHandle0);
			ehInfos.Add(ehInfo);

			EditHandleInfo.DerivePosition deriveCornerHandle1 = new EditHandleInfo.DerivePosition((EditHandleRederiveInfo rederiveInfo) =>
			{
				if (IsValid)
				{
					PointD vertPt = GetSurfaceLine().GetPoint(side1);

					sectorRoom.ProjectToCorrectHeight(ref vertPt, 0.5, 0);

					rederiveInfo.Position = vertPt;

					VertexEditHandleData vertexData1 = new VertexEditHandleData(vertex1);
					rederiveInfo.RotationNormal = vertexData1.GetRotationalNormalXY(w, surface);

					return true;
				}
				return false;
			});
			ehInfo = new EditHandleInfo(vertex1, SKT_EH_TYPE_ID.SKT_EHT_CORNER_MOVE, 0,
																			true, // bDefault
																			deriveCornerHandle1);
			ehInfos.Add(ehInfo);

			return true;
		}

		// End of edit handles
		#endregion // EditHandles
		#region Polygons
		//-----------------------------------------------------------------------------
		public Polygon GetSurfacePolyCopy()
		{
			return new Polygon(GetSurfacePolyNoCopy());
		}

		//-----------------------------------------------------------------------------
		public Polygon GetSurfacePolyNoCopy()
		{
			WallBase wall = GetWall();
			// While a staircase wall is recalculating, callers get the stairs polygon instead of
			// the plain surface polygon. The live instance is returned, so callers must not mutate
			// it.
			if (wall.IsA(TypeID.StaircaseWall) && (_stairsPoly != null) && wall.IsCalculatingVars)
			{
                return _stairsPoly;
            }
            return _surfacePoly;
        }

		//-----------------------------------------------------------------------------
		public void SetSurfacePoly(Polygon poly)
		{
			_surfacePoly.Set(poly);
			ClearRenderList();
        }

		//-----------------------------------------------------------------------------
		public void SetStairsPoly(Polygon stairPoly)
		{
			if (stairPoly != null)
			{
				_stairsPoly = new Polygon();
				_stairsPoly.Set(stairPoly);
			}
			else
			{
				_stairsPoly = null;
			}
		}

		//-----------------------------------------------------------------------------
		public void SetUnderStairsPoly(Polygon underStairsPoly)
		{
			if (underStairsPoly != null)
			{
				_understairsPoly = new Polygon();
				_understairsPoly.Set(underStairsPoly);
			}
			else
			{
				_understairsPoly = null;
			}
		}

		//-----------------------------------------------------------------------------
		public Polygons GetArcedSurfacePolys()
		{
			Polygons polys = new Polygons();
			foreach (Polygon poly in _arcedSurfacePolys)
			{
				polys.Add(new Polygon(poly));
			}
			return (polys);
		}

		//-----------------------------------------------------------------------------
		public void SetArcedSurfacePolys(Polygons polys)
		{
			_arcedSurfacePolys.Clear();
			_arcedSurfacePolys.AddRange(polys);
			ClearRenderList();
		}

		//-----------------------------------------------------------------------------
		public LineSeg GetSurfaceLine()
		{
			if (_surfacePoly.Count == 0)
			{
				return LineSeg.Empty;
            }

			PointD p0, p1;
			p0 = _surfacePoly.P0;
			p1 = _surfacePoly.P1;

			LineSeg surfaceLine;
			// Side 1 reverses the first polygon edge, so the surface line always runs in this
			// face's own direction. Callers use P0 and P1 as this face's left and right ends.
			if (_side == 1)
			{
				surfaceLine = new LineSeg(p1, p0);
			}
			else
			{
				surfaceLine = new LineSeg(p0, p1);
            }

			return surfaceLine;
        }

		//-----------------------------------------------------------------------------
		public PointD GetSurfaceNormal()
		{
			//Do not call _surfacePoly.GetFlopNormal(). It returns -normal when the _surfacePoly was mirrored
			return (_surfacePoly.GetSurfaceNormal(true));
		}
		#endregion // Polygons
		#region Groups

		public override Group GetGroup()
		{
			WallBase wall = GetWall();

			//valid code
			Group group = wall.GetGroup(_side);

			if (group == null)
			{
				//alternative group, should never need it, except if the code is invalid, which shouldn't happen
				group = wall.GetLevel().GetGroup();
			}

			return group.GetGroup();
		}

		#endregion // Groups

		#region Variables

		private double calculateWallTopArea()
		{
			//calculate surface area of the top of a freestanding wall
			double area = 0;

			WallBase wallBase = GetWall();

			//only calculate the area for free standing walls, virtual walls should not show an area
			if (wallBase.IsFreeStanding() && _side != -1)
			{
				LineSeg lineSeg = null;
				// The side opposite _side names the end to check. If the wall is missing there,
				// the top area is zero.
				int ndefaultSide = (_side == 0) ? 1 : 0;	//get the small wall end

				if (wallBase.IsMissingAtEnd(ndefaultSide))			// repro MS-3351/3354
				{
					return 0;
				}
				else
				{
					lineSeg = wallBase.GetFreeEndCap(_side);
				}
				
				//from the line segment calculate the area of the wall used to form lines.
				if (lineSeg != null)
				{
					area = lineSeg.GetLength() * wallBase.GetMaxSurfaceHeight();
				}
			}

			// Converts internal area units to square feet or square metres. 2322576 is 1524
			// squared, so 1524 internal units make one foot; 2.5e7 is 5000 squared, so 5000 units
			// make one metre. Example: a 3048 by 2438.4 end cap is 7,432,243 square units, which
			// is 3.2 square feet.
			return area / (GetIsMetric() ? 2.5e7 : 2322576.0);
		}

		//--------------------------------------------------------------------
		public override VariableDefs GetVariableDefs(bool inclSubgroups, bool includeNonLineItemVariables)
		{
			VariableDefs retVal = new VariableDefs();

			//INCOMING MATERIALS - specific variable names PF, PC, SF, M2

            if (!GetIsMetric())
            {
                retVal.Add(new VariableDef("PF", SKT_DIM_UNIT.SKT_DIM_FOOT, 1, RC.GetStr("PERIMETER_OF_FLOOR")));
                retVal.Add(new VariableDef("PC", SKT_DIM_UNIT.SKT_DIM_FOOT, 1, RC.GetStr("PERIMETER_OF_CEILING")));
                retVal.Add(new VariableDef("SF", SKT_DIM_UNIT.SKT_DIM_FOOT, 2, RC.GetStr("AREA_LOWERCASE")));
            }
            else
            {
                retVal.Add(new VariableDef("PF", SKT_DIM_UNIT.SKT_DIM_METER, 1, RC.GetStr("PERIMETER_OF_FLOOR")));
                retVal.Add(new VariableDef("PC", SKT_DIM_UNIT.SKT_DIM_METER, 1, RC.GetStr("PERIMETER_OF_CEILING")));
                retVal.Add(new VariableDef("M2", SKT_DIM_UNIT.SKT_DIM_METER, 2, RC.GetStr("AREA_LOWERCASE")));
            }

			if (SurfaceIsOnStaircase())
			{
				if (!GetIsMetric())
				{
					retVal.Add(new VariableDef("SFBS", SKT_DIM_UNIT.SKT_DIM_FOOT, 2, RC.GetStr("APDUI_WALLSURF_BELOW_STAIRCASE")));
				}
				else
				{
					retVal.Add(new VariableDef("M2BS", SKT_DIM_UNIT.SKT_DIM_METER, 2, RC.GetStr("APDUI_WALLSURF_BELOW_STAIRCASE")));
				}
			}

			//NON INCOMING MATERIALS - these variables are used in Export and report presentations only
			if (includeNonLineItemVariables)
			{
				SKT_DIM_UNIT unit = (GetIsMetric() ? SKT_DIM_UNIT.SKT_DIM_METER : SKT_DIM_UNIT.SKT_DIM_INCH);

				retVal.Add(new VariableDef("AR", unit, 1, RS.VAR_ARC_RADIUS));
				retVal.Add(new VariableDef("WAA", unit, 2, RS.VAR_WALL_AFFECTED_AREA));
				retVal.Add(new VariableDef("LAA", unit, 1, RS.VAR_LINEAR_AFFECTED_AREA));
				retVal.Add(new VariableDef("PW", unit, 1, RS.VAR_PERIMETER_WALL));
			}

			return retVal;
		}

		//--------------------------------------------------------------------

		public override bool GetVariable(string variable, out double value, ISketchTransferItemDoc item, bool includeNonLineItemVariables)
		{
			value = 0;

			WallBase wall = GetWall();
			bool isArcedWall = wall.IsArcedWall;
			string varName = variable;

			UnformatVarName(ref varName);
			varName = varName.ToUpper();

			bool isMetric = GetIsMetric();

			if (varName.Equals("EA"))
			{
				// each
				value = 1;
				return true;
			}

			double freeStandingEndLength = 0.0; //end cap length of a freestanding wall
			double freeStandingMaxSurfHeight = 0.0; //end cap max height of a freestanding wall
			var buildVersion = BuildNumber;

			//line item for free standing walls
			if (wall.IsFreeStanding())
			{
				// Picks the end opposite this surface's side. If the wall is missing at that end,
				// the free-standing end cap adds nothing to LL, SF, PF or PC.
				int ndefaultSide = (_side == 0) ? 1 : 0;	//get the small wall end

				if (!wall.IsMissingAtEnd(ndefaultSide))
				{
					//missing on small side is same as true being
					LineSeg lineSeg = wall.GetFreeEndCap(_side);
					
					//if we don't have a line segment to use then it's not a free standing wall
					if (lineSeg != null)
					{
						freeStandingEndLength = lineSeg.GetLength();
					}

					freeStandingMaxSurfHeight = wall.GetMaxSurfaceHeight();
				}
			}

			//we need to account for free standing walls to start at the base...
			if (varName.Equals("LL"))
			{
				if (isArcedWall)
				{
					Arc arc = wall.GetArcInfo(Side);
					value = arc.Length;
					// Internal length units to feet (1524 per foot) or metres (5000 per metre). An
					// arc of 7620 units reports 5 feet.
					value = value / (isMetric ? 5000.0 : 1524.0);
					return true;
				}

				if (_surfacePoly.Count >= 2)
				{
					value += _surfacePoly.GetSideLength(0);

					// Builds older than b300 take opening deductions across both sides of the
					// wall. Newer builds pass _side so only openings on this face are deducted.
					// Keep this branch so older documents keep their quantities.
					if (buildVersion < SketchBuildNumberEnum.BUILD_2015_DEC)
					{
						value -= wall.GetWallOpeningContributions("PF", true, false);
					}
					else
					{
						value -= wall.GetWallOpeningContributions("PF", true, true, _side);
					}

					value += freeStandingEndLength;
					value = value / (isMetric ? 5000.0 : 1524.0);
				}
				return true;
			}

			if (varName.Equals("WW"))
			{
				BoundingCube bbox = GetBoundingCube();
				if (!wall.ViewedInElevation)
				{
					value = bbox.DeltaZ;
				}
				else
				{
					value = bbox.DeltaY;
				}

				value = value / (isMetric ? 5000.0 : 1524.0);
				return true;
			}

			if (varName.Equals("SF") || varName.Equals("M2"))
			{
				Room room = wall.GetRoom(_side);

				if ((room == null) || !room.IsA(TypeID.Staircase))
				{
					if (isArcedWall)
					{
						value = ((Wall)wall).CalculateAreaQty(_side);
					}
					else
					{
						//adjusted area calculation for a staircase wall
						var poly = _stairsPoly ?? _surfacePoly; // safe even for an empty Polygon

						double area = Math.Abs(poly.Area());
						// The opening deduction category changed at b400. Older documents keep the
						// "W" category so their saved estimates do not shift.
						string actReplaceCat = (buildVersion < SketchBuildNumberEnum.BUILD_2016_APR) ? "W" : "WOSFD";
						if (buildVersion < SketchBuildNumberEnum.BUILD_2015_DEC)
						{
							area -= wall.GetWallOpeningContributions(actReplaceCat, true, false);
						}
						else
						{
							area -= wall.GetWallOpeningContributions(actReplaceCat, true, true, _side);
						}

						value = area;
					}

					//line item for free standing walls
					value = value + (freeStandingEndLength * freeStandingMaxSurfHeight);

					//Open Issue: In certain cases we're also accounting for areas that intersects a Ceiling - see MS 3297
					value = value - BlockAreaContributions(false);

					value = value / (isMetric ? 2.5e7 : 2322576.0);
				}
				else
				{
					Staircase staircase = (Staircase)room;
					double spot = 0;

					staircase.CalcWallArea(wall.ID, out spot, isMetric, false);
					value = spot;
				}
				return true;
			}
			//changed to exclude small difference in lengths (usually caused by wall triming)
			if (varName.Equals("PF"))
			{
				if (_surfacePoly.Count >= 2)
				{
					if (isArcedWall)
					{
						value += ((Wall)wall).CalcArcPF(_side);
					}
					else
					{
						value += _surfacePoly.GetSideLength(0);
						value += freeStandingEndLength;
					}

					if (buildVersion < SketchBuildNumberEnum.BUILD_2015_DEC)
					{
						value -= wall.GetWallOpeningContributions("PF", true, false);
					}
					else
					{
						value -= wall.GetWallOpeningContributions("PF", true, true, _side);
					}
					value -= BlockAreaContributions(true); //linear block contributions	
					value = value / (isMetric ? 5000.0 : 1524.0);
				}
				return true;
			}
			//Changed to take second side instead of second to last
			if (varName.Equals("PC"))
			{
				if (isArcedWall)
				{

					if (wall.IsPeakedOrSlopedWall(0) || wall.IsPeakedOrSlopedWall(1))
					{
						value += wall.GetWallPC(_side);
					}
					else
					{
						value += ((Wall)wall).CalcArcPF(_side);
					}
					value = value / (isMetric ? 5000.0 : 1524.0);
					return true;
				}

				if (_surfacePoly.Count >= 2)
				{
                    int ncount = _surfacePoly.Count;
					// Sums only the sides from index 2 through Count-2. Side 0 is the floor edge
					// counted by PF, and sides 1 and Count-1 are the vertical end edges. On a
					// 4-point rectangle only side 2, the top edge, is summed; on a peaked 5-point
					// surface sides 2 and 3 are summed.
					for (int i = 2; i <= ncount - 2; i++)
					{
						value += _surfacePoly.GetSideLength(i);
					}

					if (buildVersion < SketchBuildNumberEnum.BUILD_2015_DEC)
					{
						value -= wall.GetWallOpeningContributions("PC", true, false);
					}
					else
					{
						value -= wall.GetWallOpeningContributions("PC", true, true, _side);
					}

					Room room = wall.GetRoom(_side);
					if (room != null)
					{
						// MS-3137, MS-3134
						if (room.CeilingType != CeilingTypeID.CT_VAULTED && room.CeilingType != CeilingTypeID.SLOPED_CEILING)
						{
							value -= BlockAreaContributions(true, true); //linear block contributions
						}
					}

					value += freeStandingEndLength;
					value = value / (isMetric ? 5000.0 : 1524.0);
				}
				return true;
			}

			if (varName.Equals("SFAS") || varName.Equals("M2AS"))
			{
				value = CalcSFAS();
				return true;
			}

			if (varName.Equals("SFBS") || varName.Equals("M2BS"))
			{
				value = CalcSFBS();
				return true;
			}

			//Not incoming materials, used for non presentation of Reports and Exports
			if (includeNonLineItemVariables && (varName != null))
			{
				switch (varName)
				{
					case "AR":	//Wall Surfaces
					{
						WallBase pWall = GetWall();
						if (pWall.IsArcedWall && !pWall.GetArcInfo().Flat)
						{
							value = Dimensioned.LinearUnits(pWall.GetArcRadius(), isMetric, String.Empty);
						}
						else
						{
							value = 0;
						}
						return (true);
					}
					case "WAA":	//Wall surfaces
					{
						value = Dimensioned.AreaUnits(GetAffectedArea(), isMetric, String.Empty);
						return (true);
					}
					case "LAA":	//Wall surfaces
					{
						value = Dimensioned.LinearUnits(GetLinearAffectedArea(true), isMetric, String.Empty);
						return (true);
					}
					case "PW":	//Wall surfaces
					{
						Polygon poly = _stairsPoly ?? _surfacePoly; // safe even for an empty Polygon
						value = poly.Perimeter();
						value -= wall.GetWallOpeningContributions("PF", true, true, _side);
						value -= wall.GetWallOpeningContributions("PC", true, true, _side);
						value = Dimensioned.LinearUnits(value, isMetric, String.Empty);
						return (true);
					}
				}
			}

			return false;
		}

		//--------------------------------------------------------------------
		// Calculate total area to deduct from SF due to Blocks overlapping my surface
		// If linearOnly, calculate total linear footage instead of area
		private double BlockAreaContributions(bool linearOnly)
		{
			return BlockAreaContributions(linearOnly, false);
		}

		//--------------------------------------------------------------------
		// Calculate total area to deduct from SF due to Blocks overlapping my surface
		// If linearOnly, calculate total linear footage instead of area
		private double BlockAreaContributions(bool linearOnly, bool isCeiling)
		{
			Room room = GetRoom();

			if (room == null)
			{
				return 0;
			}

			IEnumerable<Sector> ptLocalGroups = room.GetSectors();

			// If this is a sub group of another group
			if (room.IsSubGroup())
			{
				Group pMainGroup = room.GetMainGroup(); // parent group
				if ((pMainGroup != null) && pMainGroup.IsA(TypeID.Room))
				{
					Room ptRoom = (Room)pMainGroup;
					IEnumerable<Sector> ptMainGroups = ptRoom.GetSectors();

					ptLocalGroups = ptLocalGroups.Concat(ptMainGroups);
				}
			}

			LineSeg surfaceLoc = GetSurfaceLine();
			double area = 0;

			foreach (Sector pBlock in ptLocalGroups)
			{
				if (pBlock.IsRefObject)
				{
					if (pBlock.ExcludeAreaBehind || pBlock.ExcludeLinearBehind || pBlock.ExcludeLinearBehindCeiling)
					{
						// Calculate total exclusion

						// Assume:
						// Sectors should be 5 degrees from 90 or 180 (so divisible by 5)
						// Sectors should be planar vertically.

						//Start height of projection
						double ceilingHeight = room.CeilingHeight;

						//for a non flat ceiling,  we use the left wall surface height as the ceiling height
						if (room.CeilingType == CeilingTypeID.CT_VAULTED ||
							room.CeilingType == CeilingTypeID.SLOPED_CEILING ||
							room.CeilingType == CeilingTypeID.MATCH_ROOM_ABOVE)
						{
							BoundingCube leftWallSurfaceBoundBox = _surfacePoly.GetBoundingCube();
							double leftWallSurfaceHeight = leftWallSurfaceBoundBox.DeltaZ;
							// For non-flat ceilings the surface's own height can exceed the room's
							// nominal ceiling height. The larger of the two is used so blocks
							// reaching the top are still clipped.
							ceilingHeight = Math.Max(ceilingHeight, leftWallSurfaceHeight);
						}

						//calculate a bool flag for checking slab type and base height
						bool isFloorSlabInRoom = !isCeiling && SktMathExt.LE0(pBlock.BaseHeight) &&
													SktMathExt.GT0(pBlock.BaseHeight + pBlock.Height);

						bool isCeilingSlabInRoom = isCeiling && SktMathExt.LT(pBlock.BaseHeight, ceilingHeight) &&
													SktMathExt.GE(pBlock.BaseHeight + pBlock.Height, ceilingHeight);

						Polygon derivedPoly = pBlock.InteriorPolygon;

						for (int nSideIndex = 0, nCount = derivedPoly?.Count ?? 0; nSideIndex < nCount; nSideIndex++)
						{
							PointD side0, side1;
							derivedPoly.GetSide(nSideIndex, out side0, out side1);

							double dist0 = surfaceLoc.DistanceXY(side0);
							double dist1 = surfaceLoc.DistanceXY(side1);

							// The block side must lie within 127 units of the surface line at both
							// endpoints, which is one twelfth of a foot (1524/12). Sides further
							// away overlap nothing.
							if (SktMathExt.EQ0(dist0, 127) && SktMathExt.EQ0(dist1, 127))
							{
								PointD pt0Snapped = surfaceLoc.SnapPointXY(side0);
								PointD pt1Snapped = surfaceLoc.SnapPointXY(side1);

								LineSeg lineProjecting = new LineSeg(pt0Snapped, pt1Snapped);
								var referLineList = new List<LineSeg> { surfaceLoc };
								var projectingLineList = new List<LineSeg> { lineProjecting };
								var overLapping = new List<LineSeg>();
								LineSeg.GetOverlappingSegments(referLineList, projectingLineList,
									overLapping, 0.001);

								if (overLapping.Count > 0)
								{
									double length = overLapping[0].GetLengthXY();

									//WS-31153: Some Sector's ExcludeAreaFloor is false and ExcludeLinearFloor is true. 
									//So add the additional bool parameter to prevent from deducting their areas.
									if (linearOnly)
									{
										if ((pBlock.ExcludeLinearBehind && isFloorSlabInRoom) ||
											(pBlock.ExcludeLinearBehindCeiling && isCeilingSlabInRoom))
										{
											area += length;
										}
									}
									else
									{
										if (pBlock.ExcludeAreaBehind)
										{
											var height = pBlock.Height;
											double sectorHeadHeight = pBlock.BaseHeight + pBlock.Height;

											if ((room.CeilingType == CeilingTypeID.CT_VAULTED ||
													room.CeilingType == CeilingTypeID.SLOPED_CEILING ||
													room.CeilingType == CeilingTypeID.MATCH_ROOM_ABOVE) &&
												SktMathExt.GT(sectorHeadHeight, room.CeilingHeight))
											{
												// Sector reaching above a non-flat ceiling adds no area
											}
											else
											{
												// Clamps the block's vertical span to the band from
												// floor (0) to ceiling height. Example: ceiling
												// 3000, block base 1000 and height 2500 gives head
												// 3500 and a contribution height of 3000-1000=2000.
												if (SktMathExt.GE(pBlock.BaseHeight, ceilingHeight) ||
													SktMathExt.LE0(sectorHeadHeight))
												{
													// If Sector isn't contained by room bounds, no contribution
													height = 0;
												}
												else if (SktMathExt.GE(sectorHeadHeight, ceilingHeight) &&
														SktMathExt.LE0(pBlock.BaseHeight))
												{
													// Sector projects beyond ceiling and floor
													// Assume user wants to use ceiling height, not slab size
													height = ceilingHeight;
												}
												else if (SktMathExt.GE(sectorHeadHeight, ceilingHeight))
												{
													// Floor sector within ceiling bounds, reduce height contribution
													height = ceilingHeight - pBlock.BaseHeight;
												}
												else if (SktMathExt.LE0(pBlock.BaseHeight))
												{
													// Ceiling sector within floor bounds, height contribution is all of it
													height = sectorHeadHeight;
												}

												area += length * height;
											}
										}
									}
								}
							}
						}
					}
				}
			}

			return area;
		}

		//--------------------------------------------------------------------

		// area of space surface where space is above stairs
		private double CalcSFAS()
		{
			return CalcSFHelper(false);
		}

		//--------------------------------------------------------------------

		// area of space surface where space is below stairs
		private double CalcSFBS()
		{
			return CalcSFHelper(true);
		}

		//--------------------------------------------------------------------
		private double CalcSFHelper(bool calcBelowStairs)
		{
			bool isMetric = GetIsMetric();
			WallBase wall = GetWall();

			double posArea = 0.0;

			Room pRoomOnSide = wall.GetRoom(_side);
			if (pRoomOnSide != null)
			{
				if (pRoomOnSide.IsA(TypeID.Staircase))
				{
					double calcArea;
					((Staircase)pRoomOnSide).CalcWallArea(wall.ID, out calcArea, isMetric, calcBelowStairs);
					posArea += calcArea;
				}
			}

			return (posArea);
		}

		//--------------------------------------------------------------------
		//the surface is located in a room that happens to be a staircase
		private bool SurfaceIsOnStaircase()
		{
			Room pRoomOnSide = GetRoom();

			if (pRoomOnSide != null)
			{
				if (pRoomOnSide.IsA(TypeID.Staircase))
				{
					return (true);
				}
			}
			return (false);
		}

		#endregion // Variables

		#region polygon helper methods

		//--------------------------------------------------------------------
		public Polygon UnderstairsPoly
		{
			get { return _understairsPoly; }
			set
			{
				SetUnderStairsPoly(value);
			}
		}

		//--------------------------------------------------------------------
		//updating the given stair polygon to return as the "right" polygon for Side direction
		private Polygon ValidateStairPolygon(Polygon stairPoly)
		{
			if (stairPoly == null)
			{
				return null;
			}

			// Duplicate and colinear points are removed first, so a clean rectangle comes back to
			// exactly 4 points before the count check below.
			stairPoly.RemoveDuplicatePoints(true, 0.001);
			stairPoly.CoalesceColinearSides();

			//reverse stair polygons whose surface normals are opposite
			if (stairPoly.GetSurfaceNormal().DotProduct(_surfacePoly.GetSurfaceNormal()) < 0)
			{
				stairPoly.Reverse();
			}

			// check trimmed stair polygon: an arced wall may split the stair polygon's lower edge into 2 sides
			if (stairPoly.Count != 4)
			{
				return stairPoly;
            }
            return RotatePointIndices(stairPoly);
        }

		//--------------------------------------------------------------------
		private Polygon RotatePointIndices(Polygon poly)
		{
			GeomD geomClone = new Polygon(poly);
			int zMinIndex1 = geomClone.GetMinZPointIndex();

			//remove the lower lefthand side and find a new lowestZ
			geomClone.RemovePoint(zMinIndex1);
			int zMinIndex2 = geomClone.GetMinZPointIndex();

			//need to check the new index if the removed index showes up before the new index
			if (zMinIndex2 >= zMinIndex1)
			{
				zMinIndex2 += 1;
			}

			//clone again to do rotating
			Polygon resultPoly = new Polygon(poly);

			// ShiftStartTo to Min Z index
			resultPoly.ShiftStartTo(Math.Min(zMinIndex1, zMinIndex2));
			return resultPoly;
		}

		#endregion //polygon helper methods

		#region SelectstiveViewing methods

		//-------------------------------------------------------------
		protected override bool GetSelectiveViewFlags(out SelectiveViewFlags hide, out SelectiveViewFlags outline)
		{
			if (GetWall().IsA(TypeID.RoofWall))
			{
				hide = SelectiveViewFlags.ROOFS_HIDE;
				outline = SelectiveViewFlags.ROOMS_HIDE;
			}
			else
			{
				hide = SelectiveViewFlags.ROOMS_HIDE;
				outline = SelectiveViewFlags.ROOMS_HIDE;
			}

			return true;
		}

		//-------------------------------------------------------------
		public override bool IsSelectiveViewFlagOn(uint flag, View view)
		{
			SelectiveViewFlags hideFlag;
			SelectiveViewFlags outlineFlag;
			GetSelectiveViewFlags(out hideFlag, out outlineFlag);

			bool result;
			bool checkOutline;
			if (view != null)
			{
				result = view.IsSelectiveViewFlagOn(flag);
				// && binds tighter than ||. Outline checking is on when the requested flag is the
				// hide flag and is set, or whenever the view's hide flag is set.
				checkOutline = result && flag == (uint)hideFlag || view.IsSelectiveViewFlagOn((uint)hideFlag);
			}
			else
			{
				result = checkOutline = false;
			}

			bool isFilteredOut = false;
			if (!checkOutline)
			{
				isFilteredOut = FilterOut();
			}

			if (isFilteredOut)
			{
				// A filtered-out surface reports only its hide flag as on, so it hides rather than
				// outlines.
				result = (flag == (uint)hideFlag);
			}

			return (result);
		}

		//--------------------------------------------------------------------
		protected override FilteredState DetermineFilteredState()
		{
			bool isFilteredOut = false;

			Room room = GetRoom();
			if (room != null)
			{
				isFilteredOut = room.FilterOut();
			}
			else
			{
				Wall wall = GetWall() as Wall; // Note: the wall could be a StaircaseWall, so need the check
				if (wall != null)
				{
					// With no room on this side, filtering follows the room on the opposite side
					// of the wall.
					int otherSide = (Side == 0) ? 1 : 0;
					room = wall.GetRoom(otherSide);
					if (room != null)
					{
						isFilteredOut = room.FilterOut();
					}
				}
			}

			return (isFilteredOut ? FilteredState.FS_FILTERED : FilteredState.FS_NOT_FILTERED);
		}

		//-------------------------------------------------------------
		public override void PlanDisplay(DisplayParams dp)
		{
			WallBase wall = GetWall();
			SelectiveViewMode mode = (wall.GetSelectiveViewMode(_piElementType, _piElementClass, dp));
			if (mode == SelectiveViewMode.HIDE)
			{
				return;
			}
			if (dp.view.ImageInspectionModeIsOn())
			{
				return;
			}
			Boolean outline = (mode == SelectiveViewMode.OUTLINE);

			Boolean forceSolid =
				(((dp.dispFlags & (uint)DisplayFlags.DRAW_UNSET) > 0)
				 || dp.view.IsDisplayFlagOn((uint)ViewDisplayFlags.RENDERED)) | outline;
			dp.engine.SetZOrder(forceSolid ? SysCore.Z_ORDER_SURFACES_IN_PLAN_VIEW : SysCore.Z_ORDER_FILL_SUPPRESSED);

			if (!wall.ViewedInElevation || ((dp.dispFlags & (uint)DisplayFlags.DRAW_UNSET) <= 0))
			{
				RenderFillType rft;
				if (!wall.IsA(TypeID.RoofWall) &&
					StandardSetDrawProps(dp, (int)DrawingProps.INSIDE_WALL_SURFACE, out rft))
				{
					//draw Staircase hatch(behind surfaces)
					if (dp.view.IsDisplayFlagOn((uint)DisplayFlags.VIEW_UNSET)
						&& !SktMath.IsFlagOn(dp.dispFlags, (uint)DisplayFlags.DRAW_UNSET)
						&& !SktMath.IsFlagOn(dp.dispFlags, (uint)DisplayFlags.DRAW_UNSET)
						&& (GetRoom() != null)
						&& GetRoom().IsA(TypeID.Staircase))
					{
						DrawProps.GetDrawProp((DrawingProps)TypeID.Staircase).SetProps(dp.engine);
						dp.engine.SetZOrder(SysCore.Z_ORDER_ROOM_FILL);
					}

					if (outline)
					{
						StandardSetDrawProps(dp, (int)DrawingProps.INSIDE_WALL_SURFACE, out rft);
						rft = RenderFillType.RFT_NONE;
					}

					if ((dp.dispFlags & (uint)DisplayFlags.DRAW_UNSET) > 0)
					{
						dp.engine.SetLineStyle(RenderLineStyle.RLS_DOT);
					}
					if (dp.view.IsObjSelected(ID))
					{
						dp.engine.SetLineWidth(2.0);
					}

					Level level = dp.view.GetCurrentLevel();
					if (level != null && level.IsMsrMode && SktMath.IsFlagOn(dp.dispFlags, (uint)DisplayFlags.DRAW_UNSET))
					{
						bool isInMultiRms = false;
						for (int n = 0; n < 2 /* a wall has two rooms, Room0 and Room1 */; n++)
						{
							SktID id = wall.GetRoomID(n);
							if (id.IsValid() && level.MultiOpRoomIDs != null && level.MultiOpRoomIDs.Contains(id))
							{
								isInMultiRms = true;
								break;
							}
						}

						if (isInMultiRms)
						{
							int pencolor = dp.engine.GetPenColor();
							if (SktMath.IsFlagOn(dp.dispFlags, (uint)DisplayFlags.DRAW_UNSET))
							{
								pencolor = SysCore.STDCOLOR_RED;
							}

							if (SktMath.IsFlagOn(dp.dispFlags, (uint)DisplayFlags.DRAW_UNSET))
							{
								pencolor = SysCore.STDCOLOR_BLUE;
							}

							dp.engine.SetPenColor(pencolor);
						}
					}
					if (wall.ViewedInElevation && (wall.ViewedSurface == _side))
					{
						Polygon poly = new Polygon(_stairsPoly ?? _surfacePoly);

						Transform trans = wall.ElevationTrans;
						poly.Transform(trans);
						dp.engine.Polygon(poly, rft);
						if (_understairsPoly != null)
						{
							Polygon poly2 = new Polygon(_understairsPoly);
							poly2.Transform(trans);
							dp.engine.Polygon(poly2, rft);
						}
					}
					else
					{
						GeomD segs = wall.GetPlanSurfaceSegments(_side);

						if ((dp.dispFlags & (uint)DisplayFlags.DRAW_UNSET) > 0
						    || (segs.Count == 0
						        && !wall.IsMissingTopToBottom() &&
						        ((dp.dispFlags & (uint)DisplayFlags.DRAW_UNSET) > 0
						         ||
						         (dp.dispFlags & (uint)DisplayFlags.DRAW_UNSET) > 0)))
						{
							if (wall.IsArcedWall)
							{
								Arc arc = wall.GetArcInfo(_side);
								dp.engine.Arc(arc.Center, arc.Radius, RenderFillType.RFT_NONE, arc.StartAngle, arc.EndAngle);
							}
							else
							{
								PointD p0 = _surfacePoly.P0;
								PointD p1 = _surfacePoly.P1;
								dp.engine.Line(p0, p1);
							}
						}
						else
						{
							if (wall.IsArcedWall)
							{
								PathInfo path = new PathInfo(true);
								var wallSideArcs = wall.GetSurfaceArcs(_side);

								foreach (var arc in wallSideArcs)
								{
									Arc arc2 = arc;
									path.StartFigure();
									path.AddArc(in arc2, false);
								}
								dp.engine.Path(RenderFillType.RFT_NONE, path);
							}
							else
							{
								int segsCount = segs.Count;
								// Plan segments come in point pairs: sides 0, 2, 4 and so on are
								// drawn, and the gaps between pairs are skipped.
								for (int i = 0; i < segsCount - 1; i += 2)
								{
									var line = segs.GetSide(i);
									dp.engine.Line(line);
								}
							}
						}
					}
				}
			}

			base.PlanDisplay(dp);
		}
		
		//--------------------------------------------------------------------
		public override void ClearRenderList()
		{
			base.ClearRenderList();

			//also clear BalusterProps
			var pBPArray = AllRecursiveOfTypes<SharedHandrailProps>(new TypeIDs(TypeID.SharedHandrailProps), true);
			foreach (SharedHandrailProps pBP in pBPArray)
			{
				pBP.MarkDirtyCode();
			}

			//also clear the Level's affected areas of this wall
			Base ptrParent = Parent;
			while (ptrParent != null)
			{
				if (ptrParent is Level ptrLevel)
				{
					foreach (var affectedArea in 
									ptrLevel.GetWallAffectedAreas().Where(
										(AffectedArea aa) => aa.ContainWallID == GetWall().ID))
					{
						affectedArea.ClearRenderList();

					}

					break;
				}
				ptrParent = ptrParent.Parent;
			}
		}

		//-------------------------------------------------------------
		public override void CameraDisplay(DisplayParams dp)
		{
			WallBase wall = GetWall();

			SelectiveViewMode mode = GetSelectiveViewMode(_piElementType, _piElementClass, dp);
			if (mode == SelectiveViewMode.HIDE)
			{
				return;
			}

			RenderFillType rft = ((dp.view.IsDisplayFlagOn((uint)ViewDisplayFlags.WIRE))
														|| (mode == SelectiveViewMode.OUTLINE))
										? RenderFillType.RFT_NONE : RenderFillType.RFT_FILL;

			//For camera view, force select a wall surface to be its type defined color on the back face of the world, if its exterior is checked on
			if (IsExteriorAndMeDisplay(dp))
			{
				//GetPickedColor and IsOccluded operate by disregarding attributes we set above.
				//They use the color that we would normally set and also assume that we are solid fill for testing occlusion.
				if (IsExteriorSnappedToMe())
				{
					rft = RenderFillType.RFT_NONE;
				}
			}

			if (wall.IsA(TypeID.RoofWall))
			{
				base.CameraDisplay(dp);
				return;
			}

			if (wall.WallConstruction == WallConstructionID.WC_FRAMED ||
				wall.WallConstruction == WallConstructionID.WC_FRAMED)
			{
				if (dp.view.IsDisplayFlagOn((uint)DisplayFlags.VIEW_UNSET))
				{
					if (dp.view.Type == View.ViewType.Elevation3D)
					{
						if ((dp.view.ElevationWallID == wall.ID) &&
							(dp.view.ElevationWallSurface == _side))
						{
							DrawElevation3DLabels(dp, wall);
						}
					}
					base.CameraDisplay(dp);
					return;
				}
			}

			bool render = true;

			WallOpening wopn = wall.GetAllOverlappingWallOpenings().FirstOrDefault();
			if (wopn != null && 
				wopn.OpeningType == WOPTypeID.SKT_WOP_DOOR && 
				wopn.IsCompletelyCoveringWall(wall))
			{
				render = false;
			}

			if (RenderListIsEmpty())
			{
				// The render list is rebuilt lazily. ClearRenderList empties it, and the next
				// display or selection repopulates it.
				DisplayClippedSurfacePolys(dp.view);
			}

			if (render)
			{
				//wall core surface
				RenderWallSurface(dp, rft);
			}
            
            if(wall.IsArcedWall)
            {
                //add outline lines around the wall surface
                for(int i = 0; i < _arcedSurfacePolys.Count; i++)
                {
                    Polygon poly = new Polygon(_arcedSurfacePolys[i]);
                    AdjustPolyIfThinWall(poly);
                    
                    // The first arced segment draws the left edge (side 3) and the last draws the
                    // right edge (side 1). Inner seams are left out so the outline reads as one
                    // surface.
                    if(i == 0)
                    {
                        LineSeg left = poly.GetSide(3);
                        dp.engine.LineStrip(left.GetPoints());
                    }
                    if(i == _arcedSurfacePolys.Count - 1)
                    {
                        LineSeg right = poly.GetSide(1);
                        dp.engine.LineStrip(right.GetPoints());
                    }

                    LineSeg bot  = poly.GetSide(0);
                    LineSeg top  = poly.GetSide(2);
                    dp.engine.LineStrip(bot.GetPoints());
                    dp.engine.LineStrip(top.GetPoints());
                }
            }

			base.CameraDisplay(dp);
		}
		
		//************
		public void FillRenderList(Polygons polys, View view)
		{
			List<double> normals = new List<double>();
			foreach (Polygon pPoly in polys)
			{
				PointD norm = pPoly.GetSurfaceNormal(false);
				normals.Add(norm.X);
				normals.Add(norm.Y);
				normals.Add(norm.Z);
			}

			TessInfo theInfo = new TessInfo();
			theInfo.Tesselate(polys, normals);

			int texID = GetSurfaceTextureID(view);
			if (texID != 0)
			{
				Polygon poly = _stairsPoly ?? _surfacePoly;
				{
					if (poly.Count > 0)
					{
						Texture texture = new Texture(texID, Host);
						int glTexID = texture.GetID();

						if (glTexID != 0)
						{
							GeomD texCoords = new GeomD();
							PointD origin = poly.P0;
							PointD direction = poly.GetSideVector(1);

							texture.CalculateCoords(theInfo, origin, direction, texCoords);

							var pPts = texCoords.GetPoints();
							RenderList.TexturedPolygon(theInfo, pPts, glTexID, 0);
						}
						else
						{
							RenderList.Polygon(theInfo, 0);
						}
					}
				}
			}
			else
			{
				RenderList.Polygon(theInfo, 0);
			}

			// The caller's polygon list is emptied after tessellation. DisplayClippedSurfacePolys
			// reuses the list for the next arc segment.
			polys.Clear();
			return;
		}

		//************
		public DrawingProps GetDrawingProps()
		{
			//for Fence
			if (IsA(TypeID.Fence) || ((Parent != null) && Parent.IsA(TypeID.Fence)))
			{
				return (DrawingProps)TypeID.Fence;
			}
			//for Walls
			else if (SurfaceColor != SysCore.InvalidColor)
			{
				return (DrawingProps)TypeID.WallSurface;
			}
			//for Staircases
			else if (GetRoom() != null  && GetRoom().SketchType != TypeID.Deck)
			{
				return (DrawingProps)TypeID.WallSurface;
			}
			else
			{
				//for Rooms
				return (DrawingProps)TypeID.Room;
			}
		}

		//-------------------------------------------------------------
		public void RenderWallSurface(DisplayParams dp, RenderFillType rft)
		{
			SelectiveViewMode mode = GetSelectiveViewMode(_piElementType, _piElementClass, dp);
			if (mode == SelectiveViewMode.HIDE)
			{
				return;
			}
			DrawProps.GetDrawProp(GetDrawingProps()).SetProps(dp.engine);

			if (SurfaceColor == SysCore.InvalidColor)
			{
				WallBase wall = GetWall();
				DrawProps.GetDrawProp(GetDrawingProps()).SetProps(dp.engine);
				
				if (wall.WallConstruction == WallConstructionID.WC_CONCRETE || wall.WallConstruction == WallConstructionID.WC_CONCRETE)
				{
					dp.engine.SetPenColor(SysCore.STDCOLOR_CONCRETE);
					dp.engine.SetFillColor(SysCore.STDCOLOR_CONCRETE);
				}
				else if (GetSurfaceTextureID(dp.view) != 0)
				{
					dp.engine.SetFillColor(SysCore.InvalidColor);
				}
				else if (dp.view.Type == View.ViewType.Elevation3D)
				{
					Wall pWall = GetWall() as Wall;
					if ((pWall != null) && pWall.IsSideExterior(_side))
					{
						if (dp.view.ElevationWallSurface == _side)
						{
							dp.engine.SetFillColor(SysCore.STDCOLOR_ELEVATION_3D_EXT);
						}
						else
						{
							return;
						}
					}
					else
					{
						if (dp.view.ElevationWallSurface == _side)
						{
							dp.engine.SetFillColor(SysCore.STDCOLOR_ELEVATION_3D_INT);
							dp.engine.SetPenColor(SysCore.STDCOLOR_BLACK);
							rft = RenderFillType.RFT_BOTH;
						}
						else
						{
							rft = RenderFillType.RFT_NONE;
							dp.engine.SetPenColor(SysCore.STDCOLOR_RED);
						}
					}
				}
			}
			else
			{
				if (dp.view.IsDisplayFlagOn((uint)DisplayFlags.VIEW_UNSET)
					|| dp.view.IsDisplayFlagOn((uint)ViewDisplayFlags.SHADED))
				{
					dp.engine.SetFillColor(SurfaceColor);
				}
			}

			if (ShouldDrawWithZoneColor())
			{
				dp.engine.SetFillColor(GetZoneColor());
			}

			SetHighlightColorCamera(dp.engine, dp.view, ID); // normal highlight

			if (mode == SelectiveViewMode.OUTLINE)
			{
				int color = SysCore.GRAY(210);
				dp.engine.SetPenColor(color);
				dp.engine.SetFillColor(color);
			}

			RenderList.Render(0, dp.engine, dp.view.DisplayFlagsValue, rft);
		}

		//-------------------------------------------------------------
		private void DrawElevation3DLabels(DisplayParams dp, WallBase pWall)
		{
			double vpSctRatio = 1;
			Rect viewPt = dp.view.GetViewPort();
			if (viewPt.Height != 0)
			{
				vpSctRatio = viewPt.Width / viewPt.Height;
			}

			BoundingCube bbox = GetSurfacePolyNoCopy().GetBoundingCube();

			double bboxDiagonal2DLength = bbox.DiagonalLengthXY;
			double bboxDeltaZ = bbox.DeltaZ;
			double BBoxSctRatio = (bboxDeltaZ != 0) ? (bboxDiagonal2DLength / bboxDeltaZ) : 1;

			// Enlarges text when the surface is wider relative to its height than the viewport is,
			// never below the minimum size.
			double fitRatio = Math.Max(1, (BBoxSctRatio / vpSctRatio));

			double fitSize = MIN_TEXT_SIZE_ELEVATION_LABEL * fitRatio;

			PointD midTop_WorldCoord = bbox.CenterPoint;
			midTop_WorldCoord = midTop_WorldCoord.SetZ(bbox.Hi.Z + fitSize * VERT_TEXT_OFFSET_MULT);

			PointD tmpLookPos, lookAt, up;
			dp.engine.GetLookAt(out tmpLookPos, out lookAt, out up);

			PointD zVec = PointD.NormalizedVector(tmpLookPos, lookAt);
			PointD xVec = PointD.CrossProduct(zVec, up).Normalize();
			Mat4 mat = new Mat4();
			mat.Set3x3Col(xVec, up, zVec);
			mat.Scale(new PointD(fitSize, fitSize, fitSize));
			mat.Translate(midTop_WorldCoord);
			mat.Translate(-zVec);

			string roomSideStr = RS.SKWALL_WALL_ELEVATION_VIEW;
			Room rm = pWall.GetRoom(_side);
			roomSideStr = roomSideStr.Replace("%", ((rm == null) ? RS.SKWALL_EXTERIOR : rm.Code));

			if (dp.view.IsDisplayFlagOn((uint)DisplayFlags.VIEW_UNSET))
			{
				roomSideStr += " - " + Code;
			}

			dp.engine.SetLineWidth(0.5);
			dp.engine.SetPenColor(SysCore.STDCOLOR_BLACK);
			dp.engine.Text3DOutline(roomSideStr, mat, SK_TEXT_JUSTIFY.SK_TEXT_LEFT, SK_TEXT_JUSTIFY_VERTICAL.SK_TEXT_CENTER);


			// Draw the floor room name for 3D elevation wall
			Room pFloorRoom = pWall.GetRoom(_side ^ 1);
			if (pFloorRoom != null)
			{
				PointD normal = GetSurfaceNormal();
				//NOTE: Do not use GetSurfaceLevel(), so we can get exact floor Z (Slope issue).
				double floorZ = pFloorRoom.FloorLevelOffset +
					pFloorRoom.GetLevel().FloorElev;

				bool thicknessFound;
				PointD LabelOffset_0 = PointD.CrossProduct(new PointD(0, 0, 1), normal) * (((bboxDiagonal2DLength / 2) - pFloorRoom.GetWallThickness(out thicknessFound)));
				midTop_WorldCoord += LabelOffset_0;
				midTop_WorldCoord = midTop_WorldCoord.SetZ(floorZ);

				// Moves the floor label two twelfths of a foot (2 × 127) off the surface along its
				// normal.
				PointD LabelOffset_1 = normal * 127.0 * 2.0;
				midTop_WorldCoord += LabelOffset_1;

				mat = new Mat4();
				mat.Set3x3Col(xVec, up, zVec);
				mat.Scale(new PointD(fitSize, fitSize, fitSize));
				mat.Translate(midTop_WorldCoord);

				dp.engine.SetLineWidth(0.5);
				dp.engine.SetPenColor(SysCore.STDCOLOR_BLACK);
				dp.engine.Text3DOutline(RS.FLOOR, mat, SK_TEXT_JUSTIFY.SK_TEXT_CENTER, SK_TEXT_JUSTIFY_VERTICAL.SK_TEXT_CENTER);
			}
		}

		//-------------------------------------------------------------
		public override int PlanSelect(DisplayParams dp, PointD pt, SelectionRecord record = null)
		{
			if (!CanSelect(dp))
			{
				return 0;
			}

			PointD ptNewPos = pt;

			WallBase wallBase = GetWall();

			if (wallBase.ViewedInElevation)
			{
				//the wall view is transform to the upfront pos (same as Door) in elevation view
				//so we need to transform the wall surface poly as well
				Transform trans = wallBase.ElevationTrans;
				Polygon poly = new Polygon(_stairsPoly ?? _surfacePoly);
				poly.Transform(trans);

				if ((wallBase.ViewedSurface == Side) && poly.IsPtInside(pt))
				{
					return 1;
				}

				return 0;
			}

			double distEps = dp.view.GetSelectionDistance();

			if (wallBase.IsArcedWall)
			{
				Arc arc = wallBase.GetArcInfo(_side);
				double distAlongArc = arc.SnapPoint(pt, out ptNewPos);

				if ((distAlongArc < 0) || (distAlongArc > 1))
				{
					return 0;
				}

				// Check for roof wall surface on bottom, not selected.
				if (!wallBase.IsA(TypeID.RoofWall))
				{
					Arc arc2 = wallBase.GetArcInfo(SktMathExt.Other(_side));

					if (arc2.SnapPoint(pt).Distance2D(pt) < ptNewPos.Distance2D(pt))
					{
						return 0;
					}
				}
			}
			else
			{
				LineSeg line = _surfacePoly.GetSide(0);
				double distAlongLine = line.SnapPointXY(pt, out ptNewPos);

				if ((distAlongLine < 0) || (distAlongLine > 1))
				{
					return 0;
				}

				// Check for roof wall surface on bottom, not selected.
				if (!wallBase.IsA(TypeID.RoofWall))
				{
					PointD normal = line.GetVector();
					normal = normal.RotateXYMinus90();
					PointD pos_vector = PointD.Vector(ptNewPos, pt);
					if (SktMath.Fsign(normal.DotProduct(pos_vector)) < 0)
					{
						return (0); // "thru" edit selection long the bottom
					}
				}
			}
			// Select the closest surface segment that satisfies dist
			// to avoid picking both sides of the list if zoomed in.
			double distToNewPt = pt.Distance2D(ptNewPos);
			if (distToNewPt <= distEps)
			{
				record?.SetAsLinearDistance(distToNewPt, false);
				return (1);
			}
			return (0);
		}

		//-------------------------------------------------------------
		public override int PlanSelect(DisplayParams dp, Rect rect)
		{
			if (!CanSelect(dp))
			{
				return 0;
			}

			if (GetWall().IsArcedWall)
			{
				{
					foreach (var poly in _arcedSurfacePolys)
					{
						var line = poly.GetSide(0);
						if (rect.Overlap(line))
						{
							return 1;
						}
					}
					return 0;
				}
			}

			{
				LineSeg line = _surfacePoly.GetSide(0);
				if (!rect.Overlap(line))
				{
					return 0;
				}
			}
			return 1;
		}

		public override void SelectBuddies(Bases buddies, DisplayParams dp, PointD pt)
		{
			List<WallSurface> buddyList = GetLevel().FindAdjacentWallSurfaces(this, null);

			Room room = GetRoom();
			if ((room != null) && !room.IsSubGroup())
			{
				Groups subGroups = new Groups();
				room.GetSubGroups(subGroups);

				foreach (Group pg in subGroups)
				{
					Room groupRoom = pg as Room;
					if (groupRoom != null)
					{
						buddyList.AddRange(groupRoom.GetAllInteriorWallSurfaces());
					}
				}
			}

			if (buddyList.Count > 0)
			{
				buddies.AddRange(buddyList);
			}
		}

		//-------------------------------------------------------------
		public override bool CanSelect(DisplayParams dp, bool lblDisplay)
		{
			if (dp.view.ImageInspectionModeIsOn())
			{
				return false;
			}

			return base.CanSelect(dp, lblDisplay);
		}

		//-------------------------------------------------------------
		public override bool CanSelect(DisplayParams dp)
		{
			if (dp.view.ImageInspectionModeIsOn())
			{
				return false;
			}

			if (_surfacePoly.Count == 0)
			{
				return (false);
			}
			WallBase wall = GetWall();
			SelectiveViewMode mode = (wall.GetSelectiveViewMode(_piElementType, _piElementClass, dp));
			if (mode == SelectiveViewMode.HIDE || mode == SelectiveViewMode.OUTLINE)
			{
				return (false);
			}

			if (wall.IsA(TypeID.SectorWall) || (wall.IsA(TypeID.RoofWall) && 
				!((RoofWall)wall).IsVisible()))
			{
				return false;
			}

			if (!wall.ViewedInElevation &&
				dp.view.Type == View.ViewType.Elevation)
			{
				return (false);
			}

			//can't select Staircase wall surface if the Staircase room is displayed under the staircase
			if (dp.view.IsDisplayFlagOn((uint)DisplayFlags.VIEW_UNSET))
			{
				Room room = GetRoom();
				if (!(room != null && room.IsA(TypeID.Staircase)))
				{
					return (false);
				}
			}

			return (true);
		}

		//-------------------------------------------------------------
		public override int CameraSelect(DisplayParams dp, PointD nearPt, PointD farPt, out PointD intersectPt, out double t)
		{
			if (dp.view.ImageInspectionModeIsOn())
			{
				intersectPt = PointD.Origin;
				t = 0;
				return (0);
			}

			WallBase wall = GetWall();
			SelectiveViewMode mode = (wall.GetSelectiveViewMode(_piElementType, _piElementClass, dp));
			if (wall.IsA(TypeID.SectorWall) || wall.IsA(TypeID.RoofWall) || mode == SelectiveViewMode.HIDE || mode == SelectiveViewMode.OUTLINE)
			{
				intersectPt = PointD.Origin;
				t = 0;
				return (0);
			}

			if (RenderListIsEmpty())
			{
				DisplayClippedSurfacePolys(dp.view);
				RenderList.SetWasRendered(true);
			}

			return base.CameraSelect(dp, nearPt, farPt, out intersectPt, out t);
		}

		//------------------------------------------------------
		public override bool GetVariableCandidates(DisplayParams dp, PointD pt, VariableRefs variables, bool buddy, bool defaultsOnly)
		{
			// Adds area, PF and PC variables. Under a visible staircase, area switches to the
			// below-stairs variant.
			if ((defaultsOnly || (PlanSelect(dp, pt) != 0)) || buddy)
			{
				string fillAreaVar = (!GetIsMetric() ?
										(SurfaceIsOnStaircase() && dp.view.IsDisplayFlagOn((uint)DisplayFlags.VIEW_UNSET)
											? "SFBS" : "SF")
										:
										(SurfaceIsOnStaircase() && dp.view.IsDisplayFlagOn((uint)DisplayFlags.VIEW_UNSET)
											? "M2BS" : "M2"));

				variables.Add(CreateVariableRef(FormatLongVarName(fillAreaVar)));
				variables.Add(CreateVariableRef(FormatLongVarName("PF")));
				variables.Add(CreateVariableRef(FormatLongVarName("PC")));

				return true;
			}

			return (false);
		}

		//--------------------------------------------------------------------
		public override void GetVariableRules(ExpressionEvaluator evaluator)
		{
			Room room = GetRoom();

			Dimensioned pBase = (room != null) ? (Dimensioned)room : (Dimensioned)GetWall().Parent;
			pBase.GetVariableRules(evaluator);
		}
		#endregion // SelectstiveViewing methods
		#region Misc Methods
		//-----------------------------------------------------------------------------
		public override void WallMoved()
		{

			foreach (Dimensioned dimObj in ChildrenOfType<Dimensioned>())
			{
				dimObj.WallMoved();
			}
		}

		//-----------------------------------------------------------------------------
		public override void VertexMoved(int end)
		{
			foreach (Dimensioned dimObj in ChildrenOfType<Dimensioned>())
			{
				// By calling VertexMoved(), it will update the DimPoint if it should.
				dimObj.VertexMoved(end);
			}
		}

		//-----------------------------------------------------------------------------
		public void UpdateRefPtsWB(double offset)
		{
			foreach (RefPoint refPt in ChildrenOfType<RefPoint>())
			{
				PointD pos = refPt.Position;
				pos = pos.AddZ(offset);
				refPt.Position = pos;
			}
		}
		
		//-----------------------------------------------------------------------------
		public void CleanupAttachedObjects()
		{
			SktIDs deleteList = new SktIDs();

			// delete all attached objects that are no longer valid
			foreach (Dimensioned dimObj in ChildrenOfType<Dimensioned>())
			{
				if (!dimObj.IsValid)
				{
					deleteList.Add(dimObj.ID);
				}
			}

			DeleteByIDs(deleteList);
		}

		//-----------------------------------------------------------------------------
		public void DeleteAttachedObjects()
		{
			DeleteChildrenByType(TypeID.Dimensioned);
		}

		//-----------------------------------------------------------------------------
		public void UpdateAttachedObjects()
		{
			foreach (Dimensioned pobj in ChildrenOfType<Dimensioned>())
			{
				SktID theGroupID = pobj.ContainGroupID;

				Group obGroup = pobj.GetGroup();
				SktID newGroupID = obGroup.ID;

				// MS 3973, make sure the changed surface and all its children that are archetypes are up to date.
				pobj.ContainGroupID = newGroupID;

				pobj.WallMoved();

				if (theGroupID != newGroupID)
				{
					string strCode = pobj.Code;
					pobj.MakeCodeUnique(ref strCode, obGroup);
					pobj.ReCode(strCode, obGroup);
				}
			}
		}

		//-----------------------------------------------------------------------------
		public override void GetProperties(Properties props)
		{
			base.GetProperties(props);

			AddProperty(PropID.SHEATHING, props);

			RailProps.GetProperties(props);

			if (Host.HasFeature(ClientFeature.WallLining))
			{
				AddProperty(PropID.Lining, props);
				AddProperty(PropID.WallLiningLayers, props);
				AddProperty(PropID.WallLiningBoard, props);
				AddProperty(PropID.WallLiningFinish, props);
			}
		}

		//-----------------------------------------------------------------------------
		public override bool GetProperty(PropID id, Property property)
		{
			if (SharedBalusterProps.IsHandledProp(id))
			{
				return RailProps.GetProperty(id, property);
			}
			switch (id)
			{
				case PropID.COLOR:
					if (_surfaceColor == SysCore.InvalidColor && _surfaceTextureID == 0)
					{
						property.Value = DrawProps.GetDrawProp(GetDrawingProps()).FillColor;
					}
					else
					{
						property.Value = _surfaceColor;
					}
					break;
				case PropID.TEXTUREID:
					property.Value = _surfaceTextureID;
					break;
				case PropID.RenderMaterial:
					property.Value = _renderMaterialSurface;
					property.UIName = RS.SKPROPDEF_RENDER_MATERIAL_SURFACE;
					property.Category = PROP_GROUP_ID.DISPLAY;
					break;
				case PropID.SHEATHING:
					property.LoadFromSKDDItems(Host, "SKDDWSG", Sheathing, (long)ID, Name, GetLevel());
					break;
				case PropID.Lining:
					property.Value = _liningID;
					property.AddOption(LiningConstructionID.None, RC.GetStr(LiningConstructionID.None.
								GetSketchResID()));
					property.AddOption(LiningConstructionID.Yes, RC.GetStr(LiningConstructionID.Yes.
								GetSketchResID()));
					break;
				case PropID.WallLiningBoard:
					property.LoadFromSKDDItems(Host, "SKDDWLB", _liningBoard, (long)ID, Name, GetLevel());
					break;
				case PropID.WallLiningFinish:
					property.LoadFromSKDDItems(Host, "SKDDWLF", _liningFinish, (long)ID, Name, GetLevel());
					break;
				case PropID.WallLiningLayers:
					property.Value = _numLiningLayer;
					property.AddOption(LiningLayerID.SINGLE, RC.GetStr(LiningLayerID.SINGLE.GetSketchResID()));
					property.AddOption(LiningLayerID.DOUBLE, RC.GetStr(LiningLayerID.DOUBLE.GetSketchResID()));
					break;
				default:
					return base.GetProperty(id, property);
			}

			return true;
		}

		//-----------------------------------------------------------------------------
		public override Result SetProperty(Property prop, ref UpdateType updateFlags, Properties dependentProps)
		{
			Result res = new Result();

			PropID propID = prop.ID;
			if (SharedBalusterProps.IsHandledProp(propID))
			{
				res = RailProps.SetProperty(prop, ref updateFlags, dependentProps);

				// added to fix MS-3015, repro:
				//  - Select a wall surface
				//  - Select Hand Rail Wall Surface visible = true
				//  - Draw BC1 wall thicker (3" works)
				// top wall surface extruded stays same, not updated with changes to wall
				WallBase wall = GetWall();
				wall.Dirty = true;
				return res;
			}
			else
			{
				switch (propID)
				{
					case PropID.COLOR:
						_surfaceColor = (int)prop.Value;
						ClearRenderList();
						break;
					case PropID.TEXTUREID:
						_surfaceTextureID = (int)prop.Value;
						// A new texture also resets the colour to the default fill colour for the
						// current drawing props.
						_surfaceColor = DefaultFillColorIfNoTexture(GetDrawingProps(), _surfaceTextureID);
						ClearRenderList();
						break;
					case PropID.RenderMaterial:
						_renderMaterialSurface = (SktMaterialInfo)prop.Value;
						RenderListClear();
						UpdateConnectedWallSurfaces();
						break;
					case PropID.SHEATHING:
						_sheathing = ((SKDDItem)prop.Value).PersistName;
						updateFlags |= UpdateType.UPDATETYPE_CODE;
						updateFlags |= UpdateType.Selected;
						break;
					case PropID.Lining:
						_liningID = (LiningConstructionID)prop.Value;
						updateFlags |= UpdateType.UPDATETYPE_CODE;
						updateFlags |= UpdateType.Selected;
						Dirty = true;
						break;
					case PropID.WallLiningLayers:
						LiningLayer = (LiningLayerID)prop.Value;
						updateFlags |= UpdateType.UPDATETYPE_CODE;
						updateFlags |= UpdateType.Selected;
						Dirty = true;
						break;
					case PropID.WallLiningBoard:
						LiningBoard = ((SKDDItem)prop.Value).PersistName;
						updateFlags |= UpdateType.UPDATETYPE_CODE;
						updateFlags |= UpdateType.Selected;
						Dirty = true;
						break;
					case PropID.WallLiningFinish:
						LiningFinish = ((SKDDItem)prop.Value).PersistName;
						updateFlags |= UpdateType.UPDATETYPE_CODE;
						updateFlags |= UpdateType.Selected;
						Dirty = true;
						break;
					default:
						return base.SetProperty(prop, ref updateFlags, dependentProps);
				}
			}

			return res;
		}
		#endregion // Misc Methods
		#region Code snippets
		public bool ArePtsInside(GeomD geom, bool strictlyInside)
		{
			WallBase pWall = GetWall();

			Transform trans = new Transform();
			pWall.GetElevationTransforms(trans, null, _side);

			Polygons pPolys = pWall.GetSurfacePolys(_side);
			pPolys.Transform(trans);

			foreach (PointD pt in geom)
			{
				PointD pt1;
				if (!pWall.ViewedInElevation)
				{
					pt1 = trans.Matrix.Transform(pt);
				}
				else
				{
					pt1 = pt;
				}
				bool ptFound = false;
				foreach (Polygon pPoly in pPolys)
				{
					if (pPoly.IsPtInside(pt1, strictlyInside))
					{
						ptFound = true;
						break;
					}
				}
				if (!ptFound)
				{
					return false;
				}
			}
			return true;
		}

		//-------------------------------------------------------
		public override bool HasPropertiesHotspot()
		{
			return (true);
		}

		//------------------------------------------------------
		public override string GetDefaultCode()
		{
			return ("WS");
		}

		public override void GetBuddies(Bases buddies, PointD pt, DisplayParams dp)
		{
			if ((dp.view.IsDisplayFlagOn((uint)DisplayFlags.VIEW_UNSET)) &&
				(dp.view.Type == View.ViewType.Camera))
			{
				Room ptLocatedRoom = GetRoom();
				if (ptLocatedRoom != null)
				{
					//only look for exterior surfaces
					return;
				}

				IEnumerable<Level> lvlsToSearch;
				if ((dp.view.IsDisplayFlagOn((uint)DisplayFlags.VIEW_UNSET)))
				{
					lvlsToSearch = Document.GetAllLevels();
				}
				else
				{
					Level pLevel = GetLevel();
					lvlsToSearch = new Levels() { pLevel };
				}

				Polygon thisPoly = GetSurfacePolyNoCopy();
				PlaneEq thisPlane = thisPoly.CalcPlaneEquation();
				foreach (Level pLevel in lvlsToSearch)
				{
					foreach (Wall pWall in pLevel.GetWalls(true))
					{
						foreach (WallSurface pSurface in pWall.GetWallSurfaces())
						{
							if ((pSurface.ID != ID) && (pSurface.GetRoom() == null))
							{
								// For an exterior WallSurface
								Polygon poly = pSurface.GetSurfacePolyNoCopy();
								if (poly.Count >= 3)
								{
									// use first 3 points to calc the plane equation
									PlaneEq plane = poly.CalcPlaneEquation();

									PointD point = poly.P0;
									if (PlaneEq.AreEqualSets(thisPlane, plane, point))
									{
										buddies.Add(pSurface);
									}
								}
							}
						}
					}
				}

				// Include any adjacent roof wall surfaces.
				foreach (RoofWall pRoofWall in Document.GetAllRoofWallsInLevels(lvlsToSearch))
				{
					foreach (Polygon poly in pRoofWall.GetSurfacePolys(0))
					{
						if (poly.Count >= 3)
						{
							// use first 3 points to calc the plane equation
							PlaneEq plane = poly.CalcPlaneEquation();

							PointD point = poly.P0;
							if (PlaneEq.AreEqualSets(thisPlane, plane, point))
							{
								buddies.Add(pRoofWall);
								break;
							}

						}
					}
				}
			}
			else if (dp.view.Type != View.ViewType.Camera)
			{
				TypeID sketchType = this.GetWall().SketchType;

				List<WallSurface> closeWallSurfaces = GetLevel().FindAdjacentWallSurfaces(this, null);
				Room room = GetRoom();

				if ((room != null) && !room.IsSubGroup())
				{
					Groups subGroups = new Groups();
					room.GetSubGroups(subGroups);

					foreach (Group pg in subGroups)
					{
						closeWallSurfaces.AddRange(((Room)pg).GetAllInteriorWallSurfaces());
					}
				}

				for (int i = 0; i < closeWallSurfaces.Count; i++)
				{
					if ((closeWallSurfaces[i] != this) && (closeWallSurfaces[i].GetWall().SketchType == sketchType))
					{
						buddies.Add(closeWallSurfaces[i]);
					}
				}
			}

			if (buddies.Count > 0)
			{
				// Now, let's refine the buddies. This means go down the line of buddies, finding out the 
				// extents of all the buddies. Eliminate them from buddy list as we add them to the refined buddies. 
				// Add a refined buddy to itself. Start over again until all the buddies are absorbed into some refined
				// buddy. If you don't do this when snapping, the Sketch breaks, because the first buddy in the list 
				// will not be perfectly colinear, but will have worse X and Y values, so the snap will be bad.

				LineSeg orig = GetSurfaceLine();
				PointD cumulativeMin = orig.P0;
				PointD cumulativeMax = orig.P1;
				Bases immobile = new Bases();
				Bases inWork = new Bases(buddies);
				inWork.Remove(this);

				for (int i = 0; i < inWork.Count; i++)
				{
					Base buddy = inWork[i];
					LineSeg buddySurfaceLine = null;
					if (buddy.IsA(TypeID.WallSurface))
					{
						buddySurfaceLine = ((WallSurface)inWork[i]).GetSurfaceLine();
					}
					else if (buddy.IsA(TypeID.RoofWall))
					{
						buddySurfaceLine = ((RoofWall)buddy).GetSurfaceLine(0);
					}
					else
					{
						inWork.Remove(buddy);
						continue;
					}
					PointD buddyMin = buddySurfaceLine.P0;
					PointD buddyMax = buddySurfaceLine.P1;

					double minT = orig.SnapTXY(buddyMin);
					double maxT = orig.SnapTXY(buddyMax);

					//calculate if either min or max point are snapping to linseg with range between 0 and 1
					//or calculate if the both min and max point are outside the end points of linseg range
					//or calculate if the distance between end points is close enough 
					if (SktMathExt.Range0_1(minT) || SktMathExt.Range0_1(maxT) ||
						((minT < 0 && maxT > 1) || (maxT < 0 && minT > 1)) ||
						((cumulativeMin.Distance2D(buddyMin) < 127 ||
						 cumulativeMin.Distance2D(buddyMax) < 127 ||
						 cumulativeMax.Distance2D(buddyMin) < 127 ||
						 cumulativeMax.Distance2D(buddyMax) < 127)))
					{
						var surfaceLocs = new List<LineSeg> { orig, buddySurfaceLine };
						orig = LineSeg.GetExtentsXY(surfaceLocs);
						cumulativeMin = orig.P0;
						cumulativeMax = orig.P1;
						inWork.Remove(buddy);
						immobile.Add(buddy);
						// Whenever a buddy extends the extent, the scan restarts from the start (i
						// becomes 0 after ++), so buddies rejected earlier are retested against
						// the wider extent. The loop ends once a full pass absorbs nothing.
						i = -1;
					}
				}
				buddies.Clear();
				buddies.AddRange(immobile);
			}
		}

		//--------------------------------------------------------------------
		public override bool ShouldDrawWithZoneColor()
		{
			Room room = GetRoom();

			if (room == null)
			{
				return false;
			}

			return room.ShouldDrawWithZoneColor();
		}

		//--------------------------------------------------------------------
		public override int GetZoneColor()
		{
			Room room = GetRoom();
			if (room != null)
			{
				return room.GetZoneColor();
			}
			return base.GetZoneColor();
		}

		private void UpdateConnectedWallSurfaces()
		{
			List<WallBase> connectedWalls = new List<WallBase>();
			for (int i = 0; i <= 1; i++)
			{
				LevelVertex vertex = GetWall().GetVertex(i);
				connectedWalls.AddRange(vertex.GetWalls());
			}

			foreach (WallBase wall in connectedWalls)
			{
				foreach (WallOpening wallOpening in wall.GetAllOverlappingWallOpenings())
				{
					wallOpening.MarkDirtyCode();
				}
			}
		}

		//--------------------------------------------------------------------
		private bool IsExteriorAndMeDisplay(DisplayParams dp)
		{
			Level level = GetLevel();
			IEnumerable<Level> levels = dp.view.GetVisibleLevels();
			var isWallLevelInclude = false;
			var isExteriorLevelInclude = false;

			foreach (Level lvl in levels)
			{
				if (lvl.IsExteriorLevel)
				{
					isExteriorLevelInclude = true;
				}
				if (lvl == level)
				{
					isWallLevelInclude = true;
				}

				if (isExteriorLevelInclude && isWallLevelInclude)
				{
					return true;
				}
			}
			return false;
		}

		//--------------------------------------------------------------------
		private bool IsExteriorSnappedToMe()
		{
			foreach (ExteriorSurface extSur in GetWall().GetAllSnappedExteriorSurfaces())
			{
				if (extSur.SharedSnapRecordIDs.Contains(ID))
				{
					return true;
				}
			}
			return false;
		}

		private void AdjustPolyIfThinWall(Polygon poly)
		{
			WallBase wall = GetWall();
			double thickness = wall.Thickness;

			//Only displace the WallSurface if it is a thin wall
			if (thickness <= 63.5)
			{
				if (wall.IsArcedWall)
				{
					PointD center = wall.GetArcCenter();
					double radius = wall.GetArcRadius();
					// A thin wall's surface is pushed out so it sits 63.5 units from the centre
					// (half a 127 wall). Arced walls are scaled about the arc centre. Example:
					// radius 10000 and thickness 20 gives a scale of 10043.5/10000; side 0 uses
					// the inverse, moving inward.
					double scaleFactor = (radius + 63.5 - thickness) / radius;
					if (_side == 0)
					{
						scaleFactor = 1 / scaleFactor;
					}
					PointD scale = new PointD(scaleFactor, scaleFactor, 1);

					poly.Scale(scale, center);
				}
				else
				{
					// Straight walls shift along the normal by 63.5 minus the thickness. A
					// 20-thick wall moves 43.5 outward.
					PointD displacement = GetSurfaceNormal() * (63.5 - thickness);
					poly.Translate(displacement);
				}
			}
		}

		//--------------------------------------------------------------------
		//determine if we need to flip the acr surface polys
		//used by both DisplayClippedSurfacePolys and GetClippedSurfacePolys
		public bool NeedToFlipArcedWallWinding(out bool arcIsConcave)
		{
			var wall = GetWall();
			arcIsConcave = wall.IsArcConcave();
			// For concave walls, what we need to do is flip side
			bool reversed = (arcIsConcave) ? _side == 0 : _side == 1;

			//special case for partial walls above stairs - WS-37339
			StaircaseWall staircaseWall = wall as StaircaseWall;
			if (staircaseWall != null)
			{
				var staircase = staircaseWall.GetStaircase(_side, true);

				if (staircaseWall.WallType == StaircaseWallType.PARTIAL_MISSING_ABOVE_STAIRS
					|| staircaseWall.WallType == StaircaseWallType.MISSING_ABOVE_STAIRS)
				{
					if ((staircase != null) && staircase.IsALanding())
					{
						return (!reversed);
					}
				}
			}

			return reversed;
		}

		//--------------------------------------------------------------------
		public void GetClippedSurfacePolys(List<Polygons> clipPolyList)
		{
			if (GetWall().IsArcedWall)
			{
				bool arcIsConcave;
				bool reversed = NeedToFlipArcedWallWinding(out arcIsConcave);

				foreach (Polygon p in _arcedSurfacePolys)
				{
					Polygons polys = new Polygons();
					Polygon poly = new Polygon(p);
					if (reversed)
					{
						poly.Reverse();
					}

					//Build the Composite Surface
					GetClippedSurfacePolys(poly, polys);
					clipPolyList.Add(polys);
				}
			}
			else
			{
				Polygons polys = new Polygons();
				Polygon poly = new Polygon(_stairsPoly ?? _surfacePoly);
				// fix bug 2587 (WS-2765)
				if (_stairsPoly != null)
				{
					ValidateStairPolygon(poly);
				}

				//Build the Composite Surface
				GetClippedSurfacePolys(poly, polys);
				clipPolyList.Add(polys);
			}
		}

		//-------------------------------------------------------------
		//display the clipped polygons without a cutaway 3D display
		private void DisplayClippedSurfacePolys(View view)
		{
			Polygons allPolys = new Polygons();
			if (GetWall().IsArcedWall)
			{
				foreach (Polygon p in _arcedSurfacePolys)
				{
					allPolys.Clear();
					Polygon poly = new Polygon(p);
					GetClippedSurfacePolys(poly, allPolys);
					FillRenderList(allPolys, view);
				}

			}
			else
			{
				Polygon poly = new Polygon(_stairsPoly ?? _surfacePoly);
				// fix bug 2587 (WS-2765)
				if (_stairsPoly != null)
				{
					ValidateStairPolygon(poly);
				}

				//Build the Composite Surface
				GetClippedSurfacePolys(poly, allPolys);
				FillRenderList(allPolys, view);
			}
		}

		//--------------------------------------------------------------------
		public void GetClippedSurfacePolys(Polygon poly, Polygons clipPolys)
		{
			AdjustPolyIfThinWall(poly);

			WallBase wall = GetWall();
			PointD startingPolyNormal = poly.GetSurfaceNormal();

			Transform xyPolyMatrix = new Transform();
			Transform xyInvPolyMatrix = new Transform();

			poly.DeprecatedGetFlopXYMatrix(xyPolyMatrix, xyInvPolyMatrix);
			poly.Transform(xyPolyMatrix);

			// Need the polygon transformed to xy plane to begin if we do any boolean operations.
			// We'll set it back if any boolean ops are done and we get some results

			Polygons basePolys = new Polygons();
			basePolys.Add(poly);

			BoundingCube polyBBC = poly.GetBoundingCube();
			PointD zLoBound, zHiBound;
			zLoBound = polyBBC.Lo.AddZ(-127.0);
			zHiBound = polyBBC.Hi.AddZ(127.0);

			Rect surfaceBameRectEps = new Rect(polyBBC.Lo.X - 127.0,
											   polyBBC.Hi.Y + 127.0,
											   polyBBC.DeltaX + 254.0,
											   polyBBC.DeltaY + 254.0);

			//remove overlapping openings
			WallOpenings pOpenings = new WallOpenings();
			wall.GetAllOverlappingOpenings_oldMethod(pOpenings);

			{
				foreach (WallOpening opening in pOpenings)
				{
					if (wall.IsArcedWall || opening.IsCompletelyCoveringWall(wall))
					{
						Polygons opening_polys = new Polygons();
						opening.GetShapePolys(opening_polys, _side);

						Polygons overlap_polys = new Polygons();

						foreach (Polygon opening_poly in opening_polys)
						{
							opening_poly.Transform(xyPolyMatrix);
							BoundingCube bboxXY = opening_poly.GetBoundingCube();
							Rect openingRect = bboxXY.GetRectXY();
							if (surfaceBameRectEps.Overlap(openingRect))
							{
								if (wall.IsArcedWall)
								{
									if (SktMathExt.LE(polyBBC.Lo.Z, zHiBound.Z) &&
										SktMathExt.LE(zLoBound.Z, polyBBC.Hi.Z))
									{
										overlap_polys.Add(opening_poly);
									}
								}
								else
								{
									overlap_polys.Add(opening_poly);
								}
							}
						}

						Polygons truncated_polys = new Polygons(); // Polygons of the substraction result
						basePolys = PolygonsEpsilon.AminusBXY(basePolys, overlap_polys, truncated_polys, 0.000001);
					}
					else
					{
						//for non-arced we should include any wall openings that are not on the bottom of the wall
						foreach (Polygon opening_poly in opening.GetSurfacePolys(wall, _side))
						{
							PointD opening_poly_surface_normal = opening_poly.GetSurfaceNormal();
							opening_poly.Transform(xyPolyMatrix);
							if (!opening_poly.IsEmpty())
							{
								// Opening polygons facing the same way as the surface are
								// reversed, so they act as holes in basePolys.
								if (opening_poly_surface_normal == startingPolyNormal)
								{
									opening_poly.Reverse();
								}
								basePolys.Add(opening_poly);
							}
						}
						if (poly.Count == 4)
						{
							PointD p1 = poly.P1;
							PointD p2 = poly.P2;
							PointD vectorX = PointD.NormalizedVectorXY(p1, p2);
							LineSeg lineLower = poly.GetSide(0);
							//Line segment for upper horizontal side
							LineSeg lineUpper = poly.GetSide(2);
							for (int i = 1; i < basePolys.Count; ++i)
							{
								Polygon openingClipPoly = basePolys[i];
								for (int j = 0; j < openingClipPoly.Count; j++)
								{
									PointD openingTestPoint = openingClipPoly[j];
									//add 1 to check both points on the lower and upper line segments
									if (lineLower.DistanceXY(openingTestPoint) <= 1.0)
									{
										// Opening points within 1 unit of the bottom or top edge
										// are nudged one unit along the wall. Otherwise they would
										// touch the outline exactly and break tessellation.
										openingTestPoint += vectorX;
										openingClipPoly.SetPoint(j, openingTestPoint);
									}
									else if (lineUpper.DistanceXY(openingTestPoint) <= 1.0)
									{
										openingTestPoint -= vectorX;
										openingClipPoly.SetPoint(j, openingTestPoint);
									}
								}
							}
						}
					}
				}
			}

			foreach (Polygon cPoly in basePolys)
			{
				cPoly.Transform(xyInvPolyMatrix);
				clipPolys.Add(cPoly);
			}
		}

		//-------------------------------------------------------------
		public void GetWallCutAwayPolys(List<Polygons> polysList)
		{
			WallBase wall = GetWall();
			//the current wall surface can not be rendered
			StaircaseWall stairsWall = wall as StaircaseWall;
			if (stairsWall != null)
			{
				if ((stairsWall.WallType == StaircaseWallType.MISSING)
					|| (stairsWall.WallType == StaircaseWallType.MISSING_ABOVE_STAIRS))
				{
					return;
				}
			}

			PointDs ceilingPts = GetCeilingPoints();
			PointDs ledgePts = GetLedgePoints(ceilingPts);

			//wall surface or ceiling has no point so just return right now
			if ((ceilingPts.Count == 0) || (ledgePts.Count == 0))
			{
				return;
			}

			LineSegs ridges = GetCeilingRidges();

			// Special case for round and concave walls when both sides are on the same room.

			// We need to check for special cases with surfaces being on the same room,
			// and ONLY rendering out the cutaway surface for the Upper-most reference
			// surface. 

			List<WallOpening> allWallOpenings = wall.GetAllOverlappingWallOpenings().ToList();
			BuildCenterLineCutAwayPolys(polysList, ledgePts, ridges, GetAllWallOpeningPolys(allWallOpenings));

			List<double> holeHeights = null;
			//only build a cut away polygon for non-zero thickness wall
			if (SktMathExt.GT(wall.Thickness, 0, 1))
			{
				bool renderTopCutAway = true;

				foreach (WallOpening wopn in allWallOpenings)
				{
					if (wopn.OpeningType == WOPTypeID.SKT_WOP_DOOR && wall.IsMissing())
					{
						if (wopn.GoesToTopOfWall)
						{
							renderTopCutAway = false;
						}

						holeHeights = new List<double>();
						holeHeights.Add(wopn.BaseElevation);
						holeHeights.Add(wopn.Height + wopn.BaseElevation);
					}
				}

				if (renderTopCutAway)
				{
					BuildTopCutAwayPolys(polysList, ceilingPts, ledgePts, ridges);
				}

				BuildExternalJointCutAwayPolys(polysList, ceilingPts, ledgePts);
				BuildInternalEndCapCutAwayPolys(polysList, ceilingPts, ledgePts, holeHeights);
			}
		}

		//-------------------------------------------------------------
		public PointDs GetCeilingPoints()
		{
			//make sure we need to update the ceiling Z values during partial missing stair walls rendering
			bool reversed = false;
			PointDs ptList = null;

			WallBase pWall = GetWall();
			if (pWall.IsArcedWall)
			{
				ptList = new PointDs(_arcedSurfacePolys.Count * 2);

				bool needToFlip = NeedToFlipArcedWallWinding(out var arcIsConcave);

				Polygons arcedSurfacePolysTemp = new Polygons();
				foreach (Polygon poly in _arcedSurfacePolys)
				{
					Polygon p = new Polygon(poly);
					arcedSurfacePolysTemp.Add(p);
				}

				StaircaseWall pStaircaseWall = pWall as StaircaseWall;
				if (pStaircaseWall != null)
				{
					bool isNeedReverseStairPolygon = false;
					Staircase pStaircase = pStaircaseWall.GetStaircase(_side, false);
					if (pStaircase == null)
					{
						pStaircase = pStaircaseWall.GetStaircase((_side + 1) % 2, false);
						isNeedReverseStairPolygon = true;
					}

					if ((pStaircase != null) && pStaircase.IsALanding())
					{
						if (pStaircaseWall.WallType == StaircaseWallType.PARTIAL_MISSING_ABOVE_STAIRS)
						{
							//modification for third floor WS-37339
							//we only need to set the values for proper sides of the partial missing wall
							for (int k = 0; k < arcedSurfacePolysTemp.Count; k++)
							{
								arcedSurfacePolysTemp[k] = ValidateStairPolygon(arcedSurfacePolysTemp[k]);
							}
							
							if (isNeedReverseStairPolygon)
							{
								reversed = true;
								arcedSurfacePolysTemp.Reverse();
							}
						}
					}
				}

				Polygon firstPoly = arcedSurfacePolysTemp[0];
				ptList.Add(firstPoly.GetPoint(firstPoly.Count - 1));

				foreach (Polygon p in arcedSurfacePolysTemp)
				{
					for (int i = p.Count - 1; i > 2; i--)
					{
						ptList.Add(p.GetPoint(i));
					}
				}

				PointD lastPt = arcedSurfacePolysTemp[arcedSurfacePolysTemp.Count - 1].GetPoint(2);
				ptList.Add(lastPt);
				// The last point is added twice on purpose. GetLedgePoints and
				// BuildTopCutAwayPolys pair points by index, and they expect this count.
				ptList.Add(lastPt);

				if (needToFlip == false)
				{
					ptList.Reverse();
				}
			}
			else
			{
				Polygon stairPoly = new Polygon(_stairsPoly ?? _surfacePoly);
				// fix bug 2587 (WS-2765)
				if (_stairsPoly != null)
				{
					stairPoly = ValidateStairPolygon(stairPoly);
				}

				ptList = new PointDs(stairPoly.Count);
				// Starts at point 2 because points 0 and 1 are the bottom edge (see
				// RotatePointIndices). Points 2 onward are the top, or ceiling, outline.
				for (int i = 2; i < stairPoly.Count; i++)
				{
					ptList.Add(stairPoly.GetPoint(i));
				}
			}

			if (reversed)
			{
				ptList.Reverse();
			}

			return ptList;
		}

		//---------------------------------
		protected PointDs GetLedgePoints(PointDs ceilingPts)
		{
			WallBase wall = GetWall();
			PointDs ledges = new PointDs(ceilingPts.Count);
			LineSeg centerLine = wall.GetCenterLine();

			PointD pt0 = centerLine.P0; // the flattened Z
			PointD pt1 = centerLine.P1; // the flattened Z
			StaircaseWall pStaircaseWall = wall as StaircaseWall;
			bool addFlatLedges = false;

			//this function potentially overrides the ctrl points z values
			wall.SnapZtoCeiling_New(ref pt0, _side);
			wall.SnapZtoCeiling_New(ref pt1, _side);

			if (wall.IsArcedWall)
			{
				PlaneEq stairsEq = PlaneEq.Empty;

				if ((pStaircaseWall != null) && (pStaircaseWall.WallType == StaircaseWallType.PARTIAL_MISSING_ABOVE_STAIRS))
				{
					Staircase pStaircase = pStaircaseWall.GetStaircase(_side, true);
					if ((pStaircase != null) && !pStaircase.IsALanding())
					{
						// The +1/2 Height ensures the ledge is below the stair polys. Thus avoiding the GL
						// triangulation revealing lines through the stairs

						double offset = (pStaircase.TreadBaseHeight == 0)
											? (pStaircaseWall.PartialMissingWallHeight + pStaircase.AllStairs[0].Height)
											: pStaircaseWall.PartialMissingWallHeight;

						PointD offsetPt = new PointD(0, 0, offset);

						pStaircase.GetStairPlaneEq(out var stairPlaneEq, null, offsetPt);
						pt0 = pt0.SetZ(stairPlaneEq.GetZ(pt0.X, pt0.Y));
						pt1 = pt1.SetZ(stairPlaneEq.GetZ(pt1.X, pt1.Y));

						stairsEq = stairPlaneEq;
					}
					else if ((pStaircase != null) && pStaircase.IsALanding())
					{
						addFlatLedges = true;
					}
				}

				Arc arc = wall.GetArcInfo();

				// Flip the winding order if the arc surface is flipped because the cutaway polygon winding need to be matched with the surface polys
				bool needReverseWinding = NeedToFlipArcedWallWinding(out var arcIsConcave);
				// Ledge endpoints follow the same winding as the ceiling points. Otherwise each
				// cutaway quad would twist.
				bool ccwOrder = (arcIsConcave == needReverseWinding);

				ledges.Add(ccwOrder ? pt1 : pt0);
				for (int i = 1; i < ceilingPts.Count - 1; i++)
				{
					PointD ceilPt = ceilingPts[i];
					PointD arcPt = arc.GetPointOnArc(ceilPt, true);
					arc.ConstrainPointToArc(ref arcPt);

					if ((pStaircaseWall != null) && stairsEq.IsValid)
					{
						arcPt = arcPt.SetZ(stairsEq.GetZ(arcPt.X, arcPt.Y));
					}
					else
					{
						wall.SnapZtoCeiling_New(ref arcPt, _side);
					}
					ledges.Add(arcPt);
				}
				ledges.Add(ccwOrder ? pt0 : pt1);
			}
			else if (pStaircaseWall != null)
			{
				if (_side == 0)
				{
					// For display reversal, swap points
					PointD tmpPt = pt0;
					pt0 = pt1;
					pt1 = tmpPt;
				}

				Polygon stairPoly = new Polygon(_stairsPoly ?? _surfacePoly);
				// fix bug 2587 (WS-2765)
				if (_stairsPoly != null)
				{
					ValidateStairPolygon(stairPoly);
				}

				// Render the cutaway strictly on the plane of the stair rect bottom line
				LineSeg line = new LineSeg(stairPoly.GetPoint(2), stairPoly.GetPoint(3));
				LineSeg lineCpy = new LineSeg(line.P0.NoZ(), line.P1.NoZ());
				double tempT0 = lineCpy.SnapT(pt0);
				double tempT1 = lineCpy.SnapT(pt1);

				PointD newPt0 = line.GetPointByT(tempT0);
				PointD newPt1 = line.GetPointByT(tempT1);

				pt0 = pt0.SetZ(newPt0.Z);
				pt1 = pt1.SetZ(newPt1.Z);

				ledges.Add(pt0);
				ledges.Add(pt1);
			}
			else
			{
				if (_side == 0)
				{
					// For display reversal, swap points
					PointD tmpPt = pt0;
					pt0 = pt1;
					pt1 = tmpPt;
				}

				ledges.Add(pt0);
				for (int i = 1; i < ceilingPts.Count - 1; i++)
				{
					PointD ceilPt = ceilingPts[i];
					PointD line = centerLine.SnapPoint(ceilPt);
					wall.SnapZtoCeiling_New(ref line, _side);
					ledges.Add(line);
				}
				ledges.Add(pt1);
			}

			if (addFlatLedges)
			{
				// If there was no snapping, z might come back messed up, so copy over the
				// exact ceiling z value to assure no tilting of the ledge vertices.

				double fltZ = ceilingPts[0].Z;
				for (int i = 0; i < ledges.Count; i++)
				{
					ledges[i] = ledges[i].SetZ(fltZ);
				}
			}

			return ledges;
		}

		//-------------------------------------------------------------
		//3D WALL CUTAWAY
		// ledgePt0 is below ceilingPt0 which is CCW wind
		// ceilingPt1 is below ledgePt0 which is CW wind
		// We have to reverse the winding between the first polygon and subsequent ones
		//************
		protected void BuildTopCutAwayPolys(List<Polygons> polysList, PointDs ceilingPts, PointDs ledgePts,
											LineSegs ridges)
		{
			if (ceilingPts.Count != ledgePts.Count)
			{
				return;
			}
			Polygons up = null;
			Polygons dn = null;

			//if only 1 polygon, skip this stuff
			if (ridges.Count > 0)
			{
				up = new Polygons(4);
				dn = new Polygons(4);
			}

			//If the hole found in the polygon (because it's a ridge or whatever), then
			//break the polygon and continue the CW winding

			PointD allNormal = new PointD(0, 0, 1);
			WallBase wall = GetWall();
			//side view render

			PointD ledgePt0 = ledgePts[0];
			PointD ceilingPt0 = ceilingPts[0];

			for (int ptIdx1 = 0; ptIdx1 < ceilingPts.Count - 1; ptIdx1++)
			{
				Polygon clipPoly;
				PointD ledgePt1 = ledgePts[ptIdx1 + 1];
				PointD ceilingPt1 = ceilingPts[ptIdx1 + 1];

				bool ledgeSame = ledgePt0.IsEqual(ledgePt1, 1);
				bool ceilSame = ceilingPt0.IsEqual(ceilingPt1, 1);

				if (ledgeSame)
				{
					if (ceilSame)
					{
						clipPoly = null;
					}
					else
					{
						clipPoly = new Polygon(ledgePt0, ceilingPt1, ceilingPt0);
					}
				}
				else if (ceilSame)
				{
					clipPoly = new Polygon(ledgePt0, ledgePt1, ceilingPt0);
				}
				else
				{
					clipPoly = new Polygon(ledgePt0, ledgePt1, ceilingPt1, ceilingPt0);
				}

				if (clipPoly != null)
				{
					// Cutaway tops must face up, so Z is positive.
					if (clipPoly.GetSurfaceNormal().DotProduct(allNormal) < 0)
					{
						clipPoly.Reverse();
					}

					if (ridges.Count == 0)
					{
						Polygons polys = new Polygons(1);
						polys.Add(clipPoly);
						polysList.Add(polys);
					}
					else
					{
						Polygons temp1 = new Polygons(1);
						temp1.Add(clipPoly);

						bool didCutPolygon = false;
						foreach (LineSeg ridge in ridges)
						{
							// Each ridge can split every piece in two. Pieces are re-split ridge
							// after ridge, and sloped pieces are re-snapped to the ceiling
							// afterwards.
							Polygons temp2 = new Polygons(temp1.Count * 2);
							foreach (Polygon poly in temp1)
							{
								if (poly.LineIntersectXY(ridge, up, dn, 1))
								{
									up.ReverseWindings();
									dn.ReverseWindings();
									temp2.AddRange(up);
									temp2.AddRange(dn);

									up.Clear();
									dn.Clear();

									didCutPolygon = true;
								}
								else
								{
									temp2.Add(poly);
								}
							}
							temp1 = temp2;
						}

						//the following function is to trim the sloped polys and adjust their Z value (sloped ceiling)
						if (didCutPolygon)
						{
							wall.SnapZtoCeiling(temp1, _side, true);
						}

						foreach (Polygon temp in temp1)
						{
							Polygons polys = new Polygons(1);
							polys.Add(temp);
							polysList.Add(polys);
						}
					}
				}

				ledgePt0 = ledgePt1;
				ceilingPt0 = ceilingPt1;
			}
		}

		//-------------------------------------------------------------
		private Polygons GetAllWallOpeningPolys(IEnumerable<WallOpening> wallOpenings)
		{
			Polygons polys = new Polygons();
			foreach (WallOpening wOpng in wallOpenings)
			{
				polys.Add(wOpng.GetPolygon());
			}

			return polys;
		}

		//-------------------------------------------------------------
		//Intersect all the opnenigs, doors/ heaters,etc with the CL polygon
		//Returns a list of the intersected polygons
		//Because we are still in the center line, we can check for X/Y only, and simply transform in
		//calculated XY plane
		private Polygons GetOpeningsIntersectionWithCenterLinePoly(Polygon centerLine, Polygons openings)
		{
			//Keep this var in the function to keep the function able to run multithread if needed.
			Polygon projectingCL = new Polygon(centerLine);

			Mat4 xyPolyMatrix = new Mat4();
			Mat4 xyInvPolyMatrix = new Mat4();

			//We can use any poly for the flop to xy planes, because it only check for the calc normal and not the exact point
			projectingCL.GetFlopXYMatrix(xyPolyMatrix, xyInvPolyMatrix);
			projectingCL.Transform(xyPolyMatrix);

			Polygons polyx = new Polygons();
			foreach (var opening in openings)
			{
				var p = new Polygon(opening);
				p.Transform(xyPolyMatrix);
				polyx.AddRange(PolygonsEpsilon.IntersectAllPolysXY(projectingCL, p, 0.001));
			}

			foreach (Polygon p in polyx)
			{
				p.Transform(xyInvPolyMatrix);
			}

			return polyx;
		}

		//-------------------------------------------------------------
		//Build the city limit poly below the ledge and between 3D cutaway, the subtract all the vertices that needs to be subtracted
		//A little like what we do with the wall side ctrl poly, we need to make this poly flush in relation with the other halfs
		protected void BuildCenterLineCutAwayPolys(List<Polygons> polysList, PointDs ledgePts, LineSegs ridges,
											   Polygons wallOpeningsPolys)
		{
			WallBase wall = GetWall();
			int otherSide = 1 - _side;

			//common room.
			//For instance, a stair room, which is slope sector room, has slope AFF.
			//It can only render the cut away surface in upper-most surface,
			//and doesn't render under his lower surface.
			Room currentRoom = GetRoom();
			Room otherRoom = wall.GetRoom(otherSide);
			if (currentRoom == null || otherRoom == null || currentRoom == otherRoom)
			{
				return;
			}
			WallSurface otherWS = wall.GetSurface(otherSide);
			var ceilingPts = otherWS.GetCeilingPoints();
			var ledgePts1 = otherWS.GetLedgePoints(ceilingPts);
			
			if (ledgePts.Count == ledgePts1.Count)
			{
				bool pointSame = true;
				int lastPointIndex = ledgePts.Count - 1;
				for (int pointIndex = 0; pointIndex < ledgePts.Count; ++pointIndex)
				{
					PointD point = ledgePts[pointIndex];
					// Compares against the other side's ledge in reverse order. If both ledges
					// coincide, the other surface already covers the centre-line cutaway.
					if (!point.IsEqual(ledgePts1[lastPointIndex], 1))
					{
						pointSame = false;
						break;
					}

					--lastPointIndex;
				}

				if (pointSame)
				{
					return;
				}
			}

			double leftPolyMaxZ = ledgePts[0].Z;
			double leftPolyMinZ = leftPolyMaxZ;
			foreach (PointD point in ledgePts)
			{
				leftPolyMaxZ = Math.Max(leftPolyMaxZ, point.Z);
				leftPolyMinZ = Math.Min(leftPolyMinZ, point.Z);
			}

			double rightPolyMaxZ = ledgePts1[0].Z;
			double rightPolyMinZ = rightPolyMaxZ;
			foreach (PointD point in ledgePts1)
			{
				rightPolyMaxZ = Math.Max(rightPolyMaxZ, point.Z);
				rightPolyMinZ = Math.Min(rightPolyMinZ, point.Z);
			}

			// This side renders the centre-line strip only when its ledge rises above the other
			// side's lowest ledge point, within 1 unit.
			if (SktMathExt.LE(leftPolyMaxZ, rightPolyMinZ, 1))
			{
				return;
			}
			
			double heightZ = Math.Min(leftPolyMinZ, rightPolyMinZ);
			var p0 = ledgePts[0];
			PointD p100 = new PointD(p0.X, p0.Y, heightZ);
			var cutAwayPoly = new Polygons(2);
			for (int indx = 0; indx < ledgePts.Count - 1; indx++)
			{
				var p101 = ledgePts[indx + 1];
				PointD p001 = new PointD(p101.X, p101.Y, heightZ);

				//skip if next point is same
				if (p0.IsEqual(p101, 1))
				{
					p0 = p101;
					p100 = p001;
					continue;
				}
				Polygon poly;
				var segArray = new PointDs(2);

				//If there are no antagonist ridge in the polygon, skip this and simply push the polygongs
				if (RidgeIntersectsSegment(ridges, p101, p0, segArray))
				{
					poly = new Polygon(segArray.Count + 4);
                    poly.AddPoint(p101);
					poly.AddPoints(segArray);
					poly.AddPoint(p0);
					poly.AddPoint(p100);
					poly.AddPoint(p001);

					segArray.Clear();
				}
				else
				{
					poly = new Polygon(p101, p0, p100, p001);
				}

				var pPolys = new Polygons(1);
				pPolys.Add(poly);
				pPolys.AddRange(GetOpeningsIntersectionWithCenterLinePoly(poly, wallOpeningsPolys));
				polysList.Add(pPolys);

				p0 = p101;
				p100 = p001;
			}
		}

		//-------------------------------------------------------------
		//Intersect the ridge with the center line means that the vertices are added /moved to fit the projecting segment
		//return false if nothing has been intersected
		protected bool RidgeIntersectsSegment(LineSegs ridges, PointD segPt0, PointD segPt1, PointDs intersectPts)
		{
			if (ridges.Count <= 0)
			{
				return (false);
			}

			WallBase wall = GetWall();

			LineSeg projectingLine = new LineSeg(segPt0, segPt1);
			projectingLine.GetNonNormalizedVector();

			var intersections = new SortedDictionary<double, PointD>();

			foreach (LineSeg ridge in ridges)
			{
				PointD crossPoint;
				bool isColinear;
				uint overlapType;
				
				// we do have contact?
				if (projectingLine.IntersectsXY(ridge, out overlapType, out isColinear, out crossPoint, 1, true, false))
				{
					if (!isColinear && (overlapType & (1u | 2u)) == 0 /* not at this line's P0 or P1 (IntersectsXY atEndPoint bits 1, 2) */)
					{
						wall.SnapZtoCeiling_New(ref crossPoint, _side);

						double dist = projectingLine.SnapTXY(crossPoint);
						intersections.AddIfNotExists(dist, crossPoint);
					}
				}
			}

			if (intersections.Count > 0)
			{
				intersectPts.AddRange(intersections.Values);
				return (true);
			}

			return (false);
		}

		protected void BuildExternalJointCutAwayPolys(List<Polygons> polysList, PointDs ceilingPts, PointDs ledgePts)
		{
			//Only exterior wall ends need their end cap polygons, do not render on on these polys
			if (GetRoom() != null)
			{
				return;
			}

			bool skipCap = false;
			WallBase wall = GetWall();

			StaircaseWall pStaircase = wall as StaircaseWall;

			for (int end = 0; end <= 1; end++)
			{
				bool renderCap = false;
				LevelVertex vertex = wall.GetVertex(end);
				if (vertex != null)
				{
					PointD vPt = vertex.Point;

					if (pStaircase != null)
					{
						vPt = wall.GetCenterLine().GetPoint(end);

						if (wall.IsArcedWall)
						{
							if ((pStaircase != null) && (pStaircase.WallType == StaircaseWallType.PARTIAL_MISSING_ABOVE_STAIRS))
							{
								Staircase pStairs = pStaircase.GetStaircase(_side, true);
								if (pStairs != null)
								{
									skipCap = pStairs.IsALanding();

									double offset = (pStairs.TreadBaseHeight == 0)
										? (pStaircase.PartialMissingWallHeight + pStairs.AllStairs[0].Height)
															: pStaircase.PartialMissingWallHeight;
									pStairs.GetStairPlaneEq(out var result, null, new PointD(0, 0, offset));
									if (result.IsValid)
									{
										vPt = vPt.SetZ(result.GetZ(vPt.X, vPt.Y));
									}
								}
							}
							else
							{
								wall.SnapZtoCeiling_New(ref vPt, _side);
							}
						}
						else
						{
							Polygon stairPoly = new Polygon(_stairsPoly ?? _surfacePoly);
							// fix bug 2587 (WS-2765)
							if (_stairsPoly != null)
							{
								ValidateStairPolygon(stairPoly);
							}

							// Render the cutaway strictly on the plane of the stair rect bottom line
							LineSeg line = new LineSeg(stairPoly.GetPoint(2), stairPoly.GetPoint(3));
							double t = new LineSeg(line.P0.NoZ(), line.P1.NoZ()).SnapT(vPt);
							PointD newPt = line.GetPointByT(t);
							vPt = vPt.SetZ(newPt.Z);
						}
					}
					else
					{
						wall.SnapZtoCeiling_New(ref vPt, _side);
					}

					// We only need to generate the end cap if there are any jokers at the corner
					foreach (Wall w in vertex.GetWalls())
					{
						if (w != wall)
						{
							if (SktMathExt.LT(w.Thickness, wall.Thickness, 1))
							{
								renderCap = true;
								break;
							}
							else if (pStaircase != null)
							{
								renderCap = true;
								break;
							}
							else
							{
								//a taller wall needs a cap based on their ceiling height
								PointD ptOther = vertex.Point;
								w.SnapZtoCeiling(ref ptOther, 0);
								double Z0 = ptOther.Z;
								w.SnapZtoCeiling(ref ptOther, 1);
								var minHeight = Math.Min(Z0, ptOther.Z);

								if (SktMathExt.LT(minHeight, vPt.Z, 1))
								{
									renderCap = true;
									break;
								}

								//MS-3627
								//check ceilingtype for inside corner case,caused by MS-2669
								Room wm0 = w.GetRoom(0);
								Room wm1 = w.GetRoom(1);
								if (CeilingMayBeSlopedAtWall(wm0) || CeilingMayBeSlopedAtWall(wm1))
								{
									renderCap = true;
									break;
								}
							}
						}
					}

					//3d wall cutaway for Sloped Ceiling
					if (renderCap)
					{
						double surfBaseZ = GetWallBottomZ(wall, true);
						Polygon endCap = GetEndCap(ceilingPts, end, vPt, surfBaseZ, skipCap);

						var capPolys = new Polygons();
						capPolys.Add(endCap);
						polysList.Add(capPolys);
					}
				}
			}
		}

		//-------------------------------------------------------------
		protected void BuildInternalEndCapCutAwayPolys(List<Polygons> polysList,
													PointDs ceilingPts, PointDs ledgePts, List<double> holeHeights)
		{
			//For internal wall ends joints, in the same room only one surface produces the end cap.
			//It does not matter which side, but when the ledge is not render (same height), we don't want
			//the cap rendered twice.

			bool skipCap = false;
			Room room = GetRoom();
			WallBase wall = GetWall();

			for (int end = 0; end <= 1; end++)
			{
				bool renderCap = false;
				LevelVertex vertex = wall.GetVertex(end);
				if (vertex != null)
				{
					PointD vPt = vertex.Point;

					StaircaseWall pStaircase = wall as StaircaseWall;
					if (pStaircase != null)
					{
						if (wall.IsArcedWall)
						{
							if ((pStaircase != null) && (pStaircase.WallType == StaircaseWallType.PARTIAL_MISSING_ABOVE_STAIRS))
							{
								Staircase pStairs = pStaircase.GetStaircase(_side, true);
								if (pStairs != null)
								{
									skipCap = pStairs.IsALanding();
									double offset = (pStairs.TreadBaseHeight == 0)
										? (pStaircase.PartialMissingWallHeight + pStairs.AllStairs[0].Height)
															: pStaircase.PartialMissingWallHeight;
									pStairs.GetStairPlaneEq(out var result, null, new PointD(0, 0, offset));
									if (result.IsValid)
									{
										vPt = vPt.SetZ(result.GetZ(vPt.X, vPt.Y));
									}
								}
							}
							else
							{
								wall.SnapZtoCeiling_New(ref vPt, _side);
							}
						}
						else
						{
							vPt = wall.GetCenterLine().GetPoint(end);
							Polygon stairPoly = new Polygon(_stairsPoly ?? _surfacePoly);
							// fix bug 2587 (WS-2765)
							if (_stairsPoly != null)
							{
								ValidateStairPolygon(stairPoly);
							}

							// Render the cutaway strictly on the plane of the stair rect bottom line
							LineSeg line = new LineSeg(stairPoly.GetPoint(2), stairPoly.GetPoint(3));
							double t = new LineSeg(line.P0.NoZ(), line.P1.NoZ()).SnapT(vPt);
							PointD newPt = line.GetPointByT(t);
							vPt = vPt.SetZ(newPt.Z);
						}
					}
					else
					{
						wall.SnapZtoCeiling_New(ref vPt, _side);
					}

					int jokerCount = vertex.GetWalls().Count();

					// When we have multiple walls, we have to execute some checks to know who renders
					// the cap.
					if (jokerCount == 1)
					{
						// Faster cheaper validation test
						renderCap = true;
					}
					else if (room != null)
					{
						IEnumerator walls = vertex.GetWalls().GetEnumerator();

						// Go around the walls
						// We ask for each wall on that vertex (except ourselves), if they are one of them is someone
						// loosly connected on our room (the room that we want to render the cap). If that's the case
						// we know that he will render the cap.
						for (int i = 0; i < jokerCount; i++)
						{
							walls.MoveNext();
							Wall pJokerWall = (Wall)walls.Current;

							if (pJokerWall != wall)
							{
								if (pJokerWall.IsMissing() || pJokerWall is StaircaseWall)
								{
									// Only deal with missing opewnings or Staircase Walls
									// Other wall types should have cut aways since they are walls
									if ((pJokerWall.GetSurface(0).GetRoom() == room) || (pJokerWall.GetSurface(1).GetRoom() == room))
									{
										renderCap = true;
										break;
									}
								}
							}
						}
					}

					if (!renderCap) continue;

					double surfaceBaseZ = GetWallBottomZ(wall, false);

					Polygon endCap = GetEndCap(ceilingPts, end, vPt, surfaceBaseZ, skipCap);
					Polygons cutAways = CutEndCap(holeHeights, endCap);
					polysList.Add(cutAways);
				}
			}
		}

		//-------------------------------------------------------------
		private Polygon GetEndCap(PointDs ceilingPts, int end, PointD vertPt, double bottomZ, bool partialArcedLanding)
		{
			PointD midPt;
			PointD zPt;
			Polygon endCap;

			//arced: polygon winding order depends on the center line direction and on ccw/cw rotate value
			if (partialArcedLanding ^ (end == _side))
			{
				midPt = ceilingPts[ceilingPts.Count - 1];
			}
			else
			{
				midPt = ceilingPts[0];
			}
			
			//clockwise order
			zPt = new PointD(vertPt.X, vertPt.Y, bottomZ);
			PointD lowPt = new PointD(midPt.X, midPt.Y, bottomZ);
			if (end == _side)
			{
				endCap = new Polygon(vertPt, zPt, lowPt, midPt);
			}
			else
			{
				endCap = new Polygon(vertPt, midPt, lowPt, zPt);
			}
			return endCap;
		}

		//-------------------------------------------------------------
		private static Polygons CutEndCap(List<double> holeHeights, Polygon capPoly)
		{
			if (holeHeights == null)
			{
				var polys = new Polygons();
				polys.Add(capPoly);
				return polys;
			}

			PointD normal = capPoly.GetSurfaceNormal();
            // Horizontal lines of 1524 units, one foot, are run at the door's bottom and top
            // heights. The cap is split at them and only the parts outside the door span are kept.
            PointD vecToWall = PointD.CrossProduct(new PointD(0, 0, 1), normal) * 1524.0; // offset away from wall
            PointD firstPoint = capPoly[0];
            //use the known wall direction, but z for hole line top and bottom
            PointD holePt = firstPoint.SetZ(holeHeights[0]);
            LineSeg lSeg1 = new LineSeg(holePt, holePt + vecToWall);
            firstPoint = capPoly[0];
            PointD holePt2 = firstPoint.SetZ(holeHeights[1]);
            LineSeg lSeg2 = new LineSeg(holePt2, holePt2 + vecToWall);
            LineSeg lSegUpDown = new LineSeg(PointD.Origin, new PointD(0, 0, 1));

            Mat4 stdFlop;
            Mat4 invFlop;

            //We can use any poly for the flop to xy planes, because it only check for the calc normal and not the exact point
            capPoly.GetFlopXYMatrix(out stdFlop, out invFlop);

            Polygon normalizedPoly = new Polygon(capPoly);
            normalizedPoly.Transform(stdFlop);

            LineSeg normLSeg1 = lSeg1.Transform(stdFlop);
            LineSeg normLSeg2 = lSeg2.Transform(stdFlop);
            LineSeg normLSegUD = lSegUpDown.Transform(stdFlop);

            Polygons inters1up = new Polygons();
            Polygons inters1down = new Polygons();
            normalizedPoly.LineIntersectXY(normLSeg1, inters1up, inters1down);

            Polygons inters2up = new Polygons();
            Polygons inters2down = new Polygons();
            normalizedPoly.LineIntersectXY(normLSeg2, inters2up, inters2down);

            bool winded = (PointD.CrossProductXY(normLSeg1.GetVectorXY(), normLSegUD.GetVector()) > 0);
            Polygons includedPolys = new Polygons();
            //need to reorder polys, because they are going to be called by index
            if (winded)
            {
                includedPolys.AddRange(inters1down);
                includedPolys.AddRange(inters2up);
            }
            else
            {
                includedPolys.AddRange(inters1up);
                includedPolys.AddRange(inters2down);
            }
            //drop self intersecting polygons
            Polygons capPolys = new Polygons();

            foreach (Polygon includedPoly in includedPolys)
            {
                if (!includedPoly.SelfIntersect())
                {
                    capPolys.Add(includedPoly);
                }
            }

            foreach (Polygon capPoly_itr in capPolys)
            {
                capPoly_itr.Transform(invFlop);

                firstPoint = capPoly_itr.GetSurfaceNormal();
                // Pieces are turned back to face the original cap normal after the inverse
                // transform.
                if (firstPoint.DotProduct(normal) < 0)
                {
                    capPoly_itr.Reverse();
                }
            }


            return (capPolys);
        }

		//-------------------------------------------------------------
		//Test that the first point of the cap poly of this surface is greater than z of all other surfaces.
		//If true, this surface renders an End Cap, else it doesn't because another surface will for him, with best alignement.
		protected bool EndCapIsInHighestOfTwo(int end, PointD capFirstPt)
		{
			//parrallel shallow end joints never render 3d wall cutaway due to shared snapping
			LevelVertex vertex = GetWall().GetVertex(end);
			if ((vertex != null) && (vertex.GetWalls().Count() == 1))
			{
				return (true);
			}

			Room room = GetRoom();
			if (room != null)
			{
				// perform this check if we have a room, even if we have a missing opening that has no wall crossing (chopped-out-centroid)
				int jokerCount = vertex.GetWalls().Count();
				if (jokerCount > 1)
				{
					IEnumerator walls = vertex.GetWalls().GetEnumerator();

					for (int i = 0; i < jokerCount; i++)
					{
						walls.MoveNext();
						Wall pJokerWall = walls.Current as Wall;

						if (pJokerWall == GetWall())
						{
							continue;
						}

						if (pJokerWall.IsMissing() || ((pJokerWall as StaircaseWall) != null))
						// Only deal with missing openings and staircase walls
						{
							PointD wcapTestPt0 = GetWall().GetCenterLine().P0;
							PointD wcapTestPt1 = GetWall().GetCenterLine().P1;

							PointD jcapTestPt0 = pJokerWall.GetCenterLine().P0;
							PointD jcapTestPt1 = pJokerWall.GetCenterLine().P1;

							if (wcapTestPt0.Equals(jcapTestPt0) || wcapTestPt0.Equals(jcapTestPt1))
							{
								if ((pJokerWall.GetSurface(0).GetRoom() == room) ||
									(pJokerWall.GetSurface(1).GetRoom() == room))
								{
									if (capFirstPt.Z < pJokerWall.GetRoom(0).CeilingHeight ||
										capFirstPt.Z < pJokerWall.GetRoom(1).CeilingHeight)
									{
										return false; // don't draw anything, I'm not the tallest guy on the block
									}
								}
							}
						}
					}
				}
			}
			return (true);
		}

		//-------------------------------------------------------------
		private double GetWallBottomZ(WallBase wall, bool exteriorWall)
		{
			double surfBaseZ = 0;

			Level level = wall.GetLevel();
			if (level != null)
			{
				surfBaseZ += level.FloorElev;
			}

			// A wall with no room on either side is based at the level floor elevation only.
			if ((wall.Room0 == SktID.None) && (wall.Room1 == SktID.None))
			{
				// Exterior wall surface.
				return (surfBaseZ);
			}

			if (exteriorWall)
			{
				Room com = wall.GetRoom(SktMathExt.Other(_side));
				surfBaseZ += com != null ? com.FloorHeight : 0;
				if (wall.ExtendExtSurfaceDown)
				{
					surfBaseZ -= wall.ExtendExtSurfaceDownLength;
				}
			}
			else
			{
				// An interior cap rests on this side's room floor. This assumes GetRoom(_side) is
				// non-null here.
				surfBaseZ += wall.GetRoom(_side).FloorHeight;
			}
			return (surfBaseZ);
		}

		//--------------------------------------------------------------------
		public LineSegs GetCeilingRidges()
		{
			WallBase wall = GetWall();

			LineSegs ridges = new LineSegs(2);
			Room room = GetRoom();
			if (room == null)
			{
				if (_side == -1)
				{
					return (ridges);
				}

				int otherSide = 1 - _side;
				room = wall.GetRoom(otherSide);
				if (room == null)
				{
					return (ridges);
				}
			}

			//Get the ridges
			room.GetCeilingRidges(ridges);

			return (ridges);
		}

		//----------------
		protected bool CeilingMayBeSlopedAtWall(Room room)
		{
			if (room == null)
			{
				return (false);
			}

			CeilingTypeID ceilingType = room.CeilingType;
			if (ceilingType == CeilingTypeID.FLAT_CEILING
				|| ceilingType == CeilingTypeID.MATCH_ROOM_ABOVE)
			{
				return (false);
			}

			return (true);
		}

		public override bool GetMeasurements(Measurements mmts, uint sets, bool is3D)
		{
			Document doc = Document;
			if (!Measurable.AllowMeasurements(doc, this))
			{
				return false;
			}
			if (is3D)
			{
				uint linFlag = (uint)MSR_TYPE.MSR_B_IN;

				//roofs use distance from camera
				mmts.Add(new LinearMeasurement(this, (MSR_TYPE)linFlag, true, doc));
				mmts.Add(new LinearMeasurement(this, MSR_TYPE.MSR_A_IN, true, doc));
			}
			return true;
		}

		public override bool GetLinearMeasurement(LinearMeasurement mmt, out PointD pt0, out PointD pt1)
		{
			pt0 = pt1 = PointD.Origin;

			if (mmt.Is3D)
			{
				switch (mmt.GetID())
				{
					// Top of Wall Surface (Width)
					// Offset toward Camera
					case (uint)MSR_TYPE.MSR_B_IN:

						WallBase wb = GetWall();

						pt0 = _surfacePoly.P0;
						pt1 = _surfacePoly.P1;

						if (wb.IsA(TypeID.SectorWall))
						{
							Sector pSector = ((SectorWall)wb).GetSector();

							if (pSector == null)
							{
								return false;
							}

							double heightOffset = 0;

							if (pSector.IsRefObject)
							{
								// 762 is half a foot (1524/2). It lifts the width measurement for
								// reference sectors.
								heightOffset = 762.0;
							}

							PointD ptProjected;
							if (!pSector.ProjectToCorrectHeight(ref pt0, 1, ref pt1, 1, heightOffset, out ptProjected))
							{
								return false;
							}

							if (!pSector.IsRefObject)
							{
								var pPoly = pSector.InteriorPolygon;

								if (pSector.IsVertical)
								{
									// offset from Extents of Sector, rotate on end point vector and perp

									//use some surface normal
									PointD vec = pPoly.GetSurfaceNormal();
									mmt.Container3D.Add(new LMC_OffsetAlongVec(vec, false, true, true));
								}
								else
								{
									// offset from pt0

									mmt.Container3D.Add(new LMC_OffsetAlongVec(ptProjected, false, true, true));
								}
							}
						}
						else
						{
							//Polygon points are orderd so that points 0 and 1 are the top
							BoundingCube surfBox = _surfacePoly.GetBoundingCube();
							double HeightOffset = surfBox.DeltaZ;

							PointD planeNpc = _surfacePoly.GetSurfaceNormal();
							mmt.Container3D.Add(new LMC_FilterCameraBlockedByPlane(planeNpc));
							mmt.Container3D.Add(new LMC_OffsetAlongVec(planeNpc, false, true, true));

							pt0 = pt0.AddZ(HeightOffset);
							pt1 = pt1.AddZ(HeightOffset);
						}

						break;

					// Area
					case (uint)MSR_TYPE.MSR_A_IN:

						if (!SktMath.IsFlagOn(mmt.GetID(), (uint)MSR_TYPE.MSR_A_IN))
						{
							return false;
						}

						if (GetWall().IsA(TypeID.SectorWall))
						{
							return false;
						}

						uint flag = mmt.GetID();

						SktMath.ClearFlag(ref flag, (uint)MSR_TYPE.MSR_A_IN);

						PointD npc = _surfacePoly.GetSurfaceNormal();

						PointD Lo = _surfacePoly.P0;
						PointD Hi = _surfacePoly.P1;

						BoundingCube bbox = _surfacePoly.GetBoundingCube();

						PointD hVec = Hi - Lo;

						// place the label at a quarter of the surface width
						double perFactor = (hVec.Magnitude) * .25;
						PointD halfWayPoint = PointD.GetMidPoint(Lo, Hi);

						pt0 = halfWayPoint.SetZ(bbox.Hi.Z);
						pt1 = pt0.SetZ(bbox.Lo.Z);
						mmt.Container3D.Add(new LMC_FilterCameraBlockedByPlane(npc));
						mmt.Container3D.Add(new LMC_OffsetAlongVec(npc, false, true, false));

						//rotate on Z vec, csv the default offset is "away"
						mmt.Container3D.Add(new LMC_OffsetAlongVec(hVec, perFactor, false, true));

						break;
				}
				return true;
			}
			return false;
		}


		//-----------------------------------------------------------------------------
		public string DumpPoints()
		{
			return _surfacePoly.DumpPoints();
		}

		public IEnumerable<AffectedArea> GetAffectedAreas()
		{
			List <AffectedArea> result = new List<AffectedArea>();
			var room = GetRoom();
			if (room != null)
			{
				result.AddRange(room.GetWallAffectedAreas().Where((AffectedArea area) => area.SurfaceID == ID));
			}
			return result;
		}

		//Returns the product of the fixed sized 2D Area of the covering
		//Note that is is slightly different from (h * w) for a small non rectangle(a triangle)
		//and that is not the sum of its AffectedArea::CalculateArea() values, which 
		//may be taking perspective into account for the affected components.
		public double GetAffectedArea()
		{
			var room = GetRoom();
			double dfTotalArea = 0;
			if (room != null)
			{
				dfTotalArea = GetAffectedAreas().Sum((AffectedArea area) => area.GetArea());
			}
			return dfTotalArea;
		}

		//returns the sum of the <Covering, Wall> affected area of the attached coverings		
		public double GetLinearAffectedArea(bool deductOpenings)
		{
			var room = GetRoom();
			double dfTotalArea = 0;
			if (room != null)
			{
				dfTotalArea = room.GetLinearAffectedArea(deductOpenings, new List<WallBase> { GetWall() });
			}
			return dfTotalArea;
		}

		#endregion // Code snippets

		public class VertexEditHandleData
		{
			public List<WallData> WallDataList;

			public VertexEditHandleData(LevelVertex pVertex)
			{
				WallDataList = new List<WallData>();

				// Find adjoining walls

				SktID theVertexID = pVertex.ID;
				var pLocWalls = new Walls(
					pVertex.GetLevel().GetWalls(true).WherbrimeRel(
						(Wall p) => p.HasVertexID(theVertexID)
					));

				if (!pLocWalls.Any())
				{
					return;
				}
				int nWallCount = pLocWalls.Count;
				// r is the index of the last sorted angle. Each earlier wall bisects toward the
				// next angle, and the last wraps to the first plus 360. Example: angles 0 and 90
				// give bisectors 45 and 225.
				int r = nWallCount - 1;

				List<double> lAngles = new List<double>(nWallCount);

				int nExter = 0;

				// Find wall angles

				foreach (Wall pWall in pLocWalls)
				{
					if (pWall.IsZeroLength())
					{
						++nExter;
						continue;
					}

					double dfAngle = MakeAngle0360(VertexEditHandleData.AngleFromThisVertex(pVertex, pWall));
					lAngles.Add(dfAngle);
				}

				nWallCount -= nExter;
				r -= nExter;


				if (nWallCount == 0)
				{
					return;
				}

				// Only one wall, angle is easy
				if (nWallCount == 1)
				{
					WallData walldata = new WallData();

					walldata.PtrWall = pLocWalls[0];
					walldata.WallAngle = lAngles[0];
					// A lone wall points the handle straight back along itself, 180 degrees from
					// the wall direction.
					walldata.BiSectionAngle = MakeAngle0360(VertexEditHandleData.AngleFromThisVertex(pVertex, pLocWalls[0]) + 180);
					WallDataList.Add(walldata);

					return;
				}

				List<double> lBisections = new List<double>(nWallCount);
				lBisections.AddRange(lAngles);

				lBisections.Sort();

				for (int i = 0; i < r; i++)
				{
					double dfAngle = lBisections[i];
					Wall firstWall = null;
					for (int j = 0; j < nWallCount; j++)
					{
						if (lAngles[j] == dfAngle)
						{
							firstWall = pLocWalls[j];
							break;
						}
					}

					if (firstWall != null)
					{
						WallData walldata = new WallData();
						walldata.PtrWall = firstWall;
						walldata.WallAngle = dfAngle;
						walldata.BiSectionAngle = 0.5 * (dfAngle + lBisections[i + 1]);
						WallDataList.Add(walldata);
					}
				}

				// The last wall
				{
					Wall firstWall = null;
					double dfAngle = lBisections[r];
					for (int i = 0; i < nWallCount; i++)
					{
						if (lAngles[i] == dfAngle)
						{
							firstWall = pLocWalls[i];
							break;
						}
					}

					if (firstWall != null)
					{
						WallData walldata = new WallData();
						walldata.PtrWall = firstWall;
						walldata.WallAngle = dfAngle;
						double dfAngle2 = lBisections[0] + 360.0;
						walldata.BiSectionAngle = 0.5 * (dfAngle2 + dfAngle);
						WallDataList.Add(walldata);
					}
				}
			}

			public static double MakeAngle0360(double angle)
			{
				return (Angle.KeepInRange(angle, false));
			}

			// find the angle between the horizontal and the wall relative to the selected lvlx
			// The problem is that we need to find out how off is the wall from a perfect angle
			// We cannot use the deltax and delta y of the wall to derive the right angle (more than one)
			// We have to determine the rotational delta from the center point of the wall forward or
			// rearward, which is a bit of a pain

			private static double AngleFromThisVertex(LevelVertex lvlx, Wall tWall)
			{
				LevelVertex tmp0 = tWall.GetVertex(0);
				LevelVertex tmp1 = tWall.GetVertex(1);

				//Eliminate the coincidents here

				PointD start;
				PointD end;
				if (tmp0 == lvlx)
				{
					start = tmp0.Point;
					end = tmp1.Point;
				}
				else
				{
					start = tmp1.Point;
					end = tmp0.Point;
				}

				return (start.AngleToPointXY(end));
			}

			//--------------------------------------------------------------------
			public double AngleByWallSurface(Wall tWall, WallSurface wallSurface)
			{
				int count = WallDataList.Count;
				if (count == 1)
				{
					return WallDataList[0].BiSectionAngle;
				}

				PointD wallSurfaceNormal;
				if (tWall.IsA(TypeID.SectorWall))
				{
					wallSurfaceNormal = -(tWall.GetNormal());
				}
				else
				{
					wallSurfaceNormal = wallSurface.GetSurfaceNormal();
				}

				// Converts the surface normal into a wall direction, 90 degrees behind it, so it
				// can be compared with stored wall angles.
				double angleMyWall = MakeAngle0360(wallSurfaceNormal.Angle - 90);
				for (int i = 0; i < count; ++i)
				{
					WallData wData = WallDataList[i];
					if (wData.PtrWall == tWall)
					{
						if (SktMathExt.EQ(wData.WallAngle, angleMyWall))
						{
							return wData.BiSectionAngle;
						}
						else
						{
							// When this face is the wall's other side, the bisector before it in
							// sorted order is used, wrapping from index 0 to the last.
							int previousWallIdx = i - 1;
							if (previousWallIdx < 0)
							{
								previousWallIdx = count - 1;
							}
							return WallDataList[previousWallIdx].BiSectionAngle;
						}
					}
				}
				return 0;
			}

			//------------------------------------------------------
			public PointD GetRotationalNormalXY(Wall tWall, WallSurface wallSurface)
			{
				double myNorm = AngleByWallSurface(tWall, wallSurface);
				PointD vec = new PointD(1, 0, 0);
				vec = vec.RotateXY(Angle.ToTurnDegrees(myNorm));

				return (vec);
			}

			//------------------------------------------------------
			public List<double> BuildBisectionList()
			{
				int wallCount = WallDataList.Count;
				List<double> angles = new List<double>(wallCount);

				for (int i = 0; i < wallCount; i++)
				{
					angles.Add(WallDataList[i].BiSectionAngle);
				}

				return angles;
			}
			public class WallData
			{
				public Wall PtrWall;
				public double BiSectionAngle;
				public double WallAngle;

			}
		}

		#region field
		private static readonly TypeIDs _typeIDs = InitTypeIDs();
		private int _side;
		private int _surfaceColor;

		//if this goes away, we need to update WallDef::ChangeMaterial & associated
		private int _surfaceTextureID;

		//wall surface material
		private SktMaterialInfo _renderMaterialSurface;
		
		private String _sheathing;
		private Polygon _surfacePoly;

		//Understairs polygon - mutually exclusive to _stairsPoly; if non-null then this surface is under stairs  (kind of a hack but works)
		private Polygon _understairsPoly;
		private Polygon _stairsPoly;
		
		// array of polygons representing a curved surface
		private Polygons _arcedSurfacePolys;

		//lining construction
		private LiningConstructionID _liningID;

		private string _liningBoard;
		private string _liningFinish;

		//type of wall surface liner, yield 1 sheets or 2 sheets
		private LiningLayerID _numLiningLayer;

		private const double MIN_TEXT_SIZE_ELEVATION_LABEL = 635.0; // Lower bound for text size
		private const double VERT_TEXT_OFFSET_MULT = 0.15; // 15 percent of the height
		#endregion // field
	}
}
