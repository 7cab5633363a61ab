using Sketch.Busi;
using Sketch.CoreEnumerations;
using Sketch.Interface;
using Sketch.Sys;
using System;
using static Sketch.UI.Logic.UiCore;

namespace Sketch.UI.Logic
{
	[Serializable]
	public class VertexMoveOp : EditOp
	{
		/// <summary>
		/// The undo snapshot is taken on construction, before any movement, so clicking a handle
		/// without dragging still records a step.
		/// </summary>
		public VertexMoveOp( IWorkspaceController pWkspace, EditHandle edHandle, UIInfo info )
			: base( SKT_OP_ID.OP_VERTEX_MOVE, pWkspace )
		{
			// Add undo info here so it is lost if user just clicks on a handle.
			_wc.AddUndo();
			_edHandle = edHandle;
			_prim = new VertexMove( pWkspace.GetDoc() );
			_prim.IsOrthoConstrainEvent += IsOrthoConstrain;

			if ( edHandle.BreakObj != null )
			{
				// A Break vertex is being moved. Convert the vertex move
				// into a wall-break-move.
				Break breakObj = edHandle.BreakObj;
				int wallNum = edHandle.ID;
				Level level = _wc.GetCurrentLevel();
				WallBreakPrim wbp = new WallBreakPrim();
				PointD snappedPt = PointD.Origin;
				Base obj = wbp.DoBreak( level, breakObj, wallNum, snappedPt );
				// If the break conversion yields nothing, the constructor returns early and skips
				// projection setup.
				if ( obj == null )
					return;

				DeleteEditHandles();

				// If a LevelVertex was returned, the last wall was essentially hit or
				// the distance between a pair of walls was minimized. In either case,
				// the circle (of the sketch or break) has changed and the names used to
				// label the components of the break are no longer valid. Generate new
				// names and re-label the components.
				if ( obj.IsA( TypeID.LevelVertex ) )
				{
					// Collects the names already on the level so each renamed wall gets a code
					// that is unique among them.
					Namespace ns = new Namespace();
					level.GetDimensionedNamesAndCodes( null, ns, null );
					foreach ( Wall wall in ( (LevelVertex)obj ).GetWalls() )
					{
						string code = wall.Code;
						ns.Uniquify( ref code );
						wall.Code = code;
						wall.Name = code;
					}
				}

				EHInfos eHInfos = new EHInfos();
				DisplayParams dp = new DisplayParams( 0, _wc.GetView(), _wc.Engine );
				obj.GetEditHandleInfos( dp, eHInfos );

				_wc.AddEditHandles( eHInfos );
				EHContainer pEHs = _wc.GetEditHandles();
				// With no edit handles, the constructor returns without choosing a vertex or
				// setting up projection.
				if ( pEHs == null || pEHs.Count <= 0 )
					return;

				EditHandle firstHandle = pEHs[0];
				_edHandle = firstHandle;
				( (VertexMove)_prim ).SetMoveVertex( firstHandle.GetObjID() );

				DisplayEditHandles( dp );
			}
			else
			{
				_prim.SetupMsrMode( edHandle.HandleType, _wc.GetSelections() );
				( (VertexMove)_prim ).SetMoveVertex( edHandle.GetObjID() );
			}

			DeriveProjectionData( out _mouseProjection, _wc, null, edHandle.HotSpot, null );
		}

		public override EDIT_OP_RET LButtonDown( UIInfo info, PT_USE_TYPE usePtAs )
		{
			if ( KeyboardState == KEYBOARD_STATE.KB_ACTIVE )
			{
				return EDIT_OP_RET.OPR_SUCCESS;
			}

			if ( _wc.IsModeOn( MESSAGE_ID.MSG_SET_MOVING_SKYNET_MODE ) )
			{
				_nextEditOp = new MoveSkyNetOp( _wc );
				return EDIT_OP_RET.OPR_DONE | EDIT_OP_RET.OPR_LEFTOVER | EDIT_OP_RET.OPR_NEXTOP;
			}

			_wc.GetView().SetDisplayFlag( 1048576u, true );
			UpdateMeasurements();
			return CommonLButtonDown( info, usePtAs );
		}

		public override EDIT_OP_RET LButtonUp(UIInfo info, PT_USE_TYPE usePtAs)
		{
			// An extra release after keyboard entry, skynet mode or measurement editing only
			// clears the editing flag and commits nothing.
			if (KeyboardState == KEYBOARD_STATE.KB_ACTIVE || _wc.IsModeOn(MESSAGE_ID.MSG_SET_MOVING_SKYNET_MODE) || _isEditingMsr)
			{
				_isEditingMsr = false;
				return EDIT_OP_RET.OPR_SUCCESS;
			}

			EDIT_OP_RET ret = CommonLButtonUp(info, usePtAs);

			if ( ret == EDIT_OP_RET.OPR_DONE )
			{
				_wc.ClearSelections();
				return ret;
			}

			Document doc = _wc.GetDoc();
			doc.SetModified( true );

			// Returns an error instead of dereferencing when no handle is set.
			if ( _edHandle == null )
				return EDIT_OP_RET.OPR_ERROR;

			SktID idMoved = _edHandle.GetObjID();

			// Things got rearranged only if we moved a LevelVertex.
			if ( !_edHandle.ObjPtr.IsA( TypeID.LevelVertex ) )
				return ret;

			LevelVertex lv = (LevelVertex)_edHandle.ObjPtr;
			SktID origVertID = lv.ID;
			SktIDs wIDs = lv.GetWallIDs();
			Level level = _wc.GetCurrentLevel();
			// Cleanup must run before walls are updated, so that a duplicate vertex left on top of
			// another is merged first.
			level.Cleanup(); // to remove overlaying duplicate vertex, if any.

			foreach ( SktID wID in wIDs )
			{
				Wall wall = doc.GetByID<Wall>( wID );
				if ( wall == null )
					continue;

				// The wall end is looked up by the original vertex ID read before cleanup, since
				// walls are still tied to that ID.
				int end = wall.GetEnd( origVertID );
				wall.UpdateObjectsVM( end );
				wall.UpdateSectorsVM( origVertID );
				wall.UpdateShapesVM( origVertID, out Polygons _ );
			}

			CropAffectedAreas();

			// Cleanup again to remove any collinear vertices that got created
			// in the area changes above. SC #25230
			_wc.GetCurrentLevel().Cleanup();

			// Order matters: crop areas, clean up collinear vertices, run update algorithms,
			// recompute flooring, then regroup, so each step sees the result of the one before.
			new UpdateAlgorithmProcessor().Process(doc);

			// Recompute flooring areas. SC #17441.
			doc.UpdateFlooring();

			// Update any fusing of shapes or areas. SC #13688C11.
			new UpdateGroupingProcessor( null ).Process( doc );

			bool gotoStandardExit = false;

			// The moved object can vanish during cleanup. In that case, or when reselection fails,
			// the operation is removed from the workspace.
			if ( _wc.SktDoc.GetByID<Base>( idMoved ) != null )
			{
				if ( ReSelectCurrent() )
				{
					( (VertexMove)_prim ).SetMoveVertex( idMoved );
					// Measurements need to refreshed since there might have been an undo.
					UpdateMeasurements();
					SetDragStarted( false );
					gotoStandardExit = true;
				}
			}

			if ( !gotoStandardExit )
				CleanEditOpFromWorkspace();

			_wc.SendUINotification( UINotification.INVALIDATE );

			// UIExchangeFromSketch is API needed by scripts when objects have changed.
			doc.Host.UIExchangeFromSketch();

			if ( _wc.IHost.HasFeature( ClientFeature.ROOM_INTERIOR_SELF_INTERSECT_VALIDATION )
				&& _wc.GetCurrentLevel().RoomInteriorSelfIntersectsValidate() )
			{
				// When the client enables self-intersection validation and a room interior
				// intersects itself, the whole move is undone and the operation ends.
				_wc.Undo( false );
				return EDIT_OP_RET.OPR_DONE;
			}

			( (VertexMove)_prim ).AngleArcMeasurementsClear();

			return ret;
		}

		public override EDIT_OP_RET MouseMove( UIInfo info, PT_USE_TYPE usePtAs )
		{
			if ( KeyboardState == KEYBOARD_STATE.KB_ACTIVE || _wc.IsModeOn( MESSAGE_ID.MSG_SET_MOVING_SKYNET_MODE ) || _isEditingMsr )
			{
				return EDIT_OP_RET.OPR_SUCCESS;
			}

			EDIT_OP_RET ret = EDIT_OP_RET.OPR_SUCCESS;

			// Points are processed only while the left button is held or for literal points.
			// Without ortho constraint, the raw non-snapped point is used.
			if ( info.IsLButtonDown() || usePtAs == PT_USE_TYPE.PT_LITERAL )
			{
				// If not orthogonal constraining we want to use the NonSnapping point.
				if ( !_prim.IsOrthoConstrain() )
					usePtAs = PT_USE_TYPE.PT_NON_SNAPPING;

				UpdateMeasurements();

				ret = CommonMouseMove( info, usePtAs );
			}

			return ret;
		}

		public override EDIT_OP_RET Paint( UIInfo info )
		{
			if ( _prim != null )
			{
				DisplayParams dp = new DisplayParams( 0, _wc.GetView(), _wc.Engine );
				( (VertexMove)_prim ).AngleArcMeasurementsDisplay( dp );
			}

			return base.Paint( info );
		}

		public override EDIT_OP_RET HandleSpecialKeyUpMessages( UIInfo info, MESSAGE_ID msg )
		{
			// A null info is reported as not handled rather than passed to the base.
			if ( info == null )
				return EDIT_OP_RET.OPR_NOT_HANDLED;

			if ( HandleShiftKey( info, true, msg ) )
				return EDIT_OP_RET.OPR_SUCCESS;

			return base.HandleSpecialKeyUpMessages( info, msg );
		}

		public override EDIT_OP_RET HandleSpecialKeyDownMessages( UIInfo info, MESSAGE_ID msg )
		{
			if ( info == null )
				return EDIT_OP_RET.OPR_NOT_HANDLED;

			if ( HandleShiftKey( info, false, msg ) )
				return EDIT_OP_RET.OPR_SUCCESS;

			if ( msg == MESSAGE_ID.SKE_ESCAPE )
				CleanUpLevelOnRButtonDownOrEscape();
			return base.HandleSpecialKeyDownMessages( info, msg );
		}

		public override void Finish()
		{
			// Clears the display flag that LButtonDown set, so the view returns to normal after
			// the operation.
			_wc.GetView().SetDisplayFlag( 1048576u, false );
			_wc.SendUINotification( UINotification.INVALIDATE );
		}

		public override ValidationErrorType GetCurrentValidationErrorType()
		{
			// Without a temporary document there is nothing to validate, so the result is no
			// error.
			Document tempdoc = ( (VertexMove)_prim ).GetTempDoc();
			if ( tempdoc == null )
				return ValidationErrorType.None;
			else
				return tempdoc.CurrentValidationErrorType;
		}

		public override bool NeedsResetOnLevelChange()
		{
			return true;
		}

		/// <summary>
		/// Gathers each wall meeting the moved vertex, plus the valid rooms on either side, and
		/// crops shapes to them.
		/// </summary>
		private void CropAffectedAreas()
		{
			if ( _edHandle == null )
				return;
			LevelVertex lv = _edHandle.ObjPtr as LevelVertex;
			if ( lv == null )
				return;

			Level level = _wc.GetCurrentLevel();
			Dimensioneds dimds = new Dimensioneds();

			foreach ( Wall wall in lv.GetWalls() )
			{
				dimds.Add( wall );
				if ( wall.Room0.IsValid() )
				{
					Room room = level.GetByID<Room>( wall.Room0 );
					dimds.Add( room );
				}
				if ( wall.Room1.IsValid() )
				{
					Room room = level.GetByID<Room>( wall.Room1 );
					dimds.Add( room );
				}
			}

			Shape.CropShapesOnObjects( dimds, out Polygons _ );
		}
	}
}
