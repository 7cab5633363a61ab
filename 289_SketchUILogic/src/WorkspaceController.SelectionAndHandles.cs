#nullable enable

using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Busi;
using Sketch.Busi.Data;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface;
using Sketch.Sys;
using RenderEngine = Sketch.Sys.RenderEngine;
using Rectangle = System.Drawing.Rectangle;
using View = Sketch.Busi.View;

namespace Sketch.UI.Logic
{
    public partial class WorkspaceController : IWorkspaceController, IManualRoofCommitter
    {
        #region Selection Modifiers
        void UpdateCustomGroupingSelections()
        {
            var groups = new List<Dimensioned>();
            foreach ( var skObj in _pSelections.Select(s => s.SktObject) )
            {
                if ( skObj.IsA(TypeID.ExteriorSurface) ) { groups.Add(( Dimensioned )skObj); }
            }

            var exSurfs = GetExteriorLevel()?.GetAllExteriorSurfaces()?.Where(exSurf => exSurf.CustomGroupId == SktID.None)?.ToList();
            SendUINotification(UINotification.UPDATE_CUSTOM_GROUPS_SELECTIONS, new List<object> { groups, exSurfs! });
        }

		void UpdateWaterMitigationZoneSelections()
		{
			var rooms = new Rooms();
			foreach (var skObj in _pSelections.Select(s => s.SktObject))
			{
				if (skObj.IsA(TypeID.Room) && !skObj.IsA(TypeID.ROOF_AREA))
				{
					rooms.Add((Room)skObj);
				}
			}

            var roomsList = GetCurrentLevel()?.ChildrenOfType<Room>()?.Where(room => room.WaterMitigationZoneId == SktID.None && !room.IsA(TypeID.ROOF_AREA))?.ToList();
			SendUINotification(UINotification.UPDATE_WATER_MITIGATION_ZONE_SELECTIONS, new List<object> {rooms, roomsList!});
		}

        public bool AppendSubSelectionIfPossible(Base skObj, string subSelect)
		{
            if (string.IsNullOrEmpty(subSelect)) { return false; }

            var pSel = _pSelections.GetById(skObj.ID);
			return pSel != null && pSel.AddSubSelect(subSelect);
		}

		#endregion

		#region Selection Management

		public bool RemoveSelection(Base skObj) { return RemoveSelection(skObj, true); }
		public bool RemoveSelection(Base skObj, bool updateUI) { return RemoveSelection(skObj, updateUI, string.Empty); }

		// remove all the edit handles for this object 
		public bool RemoveSelection(Base skObj, bool updateUI, string subSelect)
		{
			if ( skObj.Disconnected ) { return false; } // don't do anything.

			var succeeded = false;
			var pDispParams = new DisplayParams(( uint )0, GetView(), Engine);
			var ehInfos = new EHInfos(); // NOTE: This is just used as a buffer.
			skObj.GetEditHandleInfos(pDispParams, ehInfos);
            var renderSketch = Engine as IRenderSketch;

            // first find the collector edit handle for this object and remove it.
            for (var infoIdx = 0; infoIdx < ehInfos.Count; infoIdx++)
            {
                for (var i = 0; i < _pEditHandles.Count; ++i)
                {
                    var eh = _pEditHandles[ i ];
                    // A wall surface's collector handle belongs to its parent wall, so the handle
                    // is matched on the wall ID rather than on the surface's own ID.
                    if (ehInfos[infoIdx].pObj.IsA(TypeID.WallSurface) && ((WallSurface)ehInfos[infoIdx].pObj).GetWall().ID == eh.ObjPtr.ID)
                    {
                        // Remove from sketch engine edit handles
                        if (renderSketch != null)
                        {
                            renderSketch.RemoveEditHandle(eh);
                        }
                        // Remove from localized handles
                        _pEditHandles.RemoveAt(i);
                        // Only one handle is removed per info. The break also stops the index loop
                        // from running on after RemoveAt shifted the list.
                        break;
                    }
                    // continue on even if have a match because there
                    // can be both a collector and a regular edit handle. 
                    if ( eh.ObjPtr.ID == ehInfos[infoIdx].pObj.ID && eh.HandleType == ehInfos[ infoIdx ].ehType && eh.ID == ehInfos[ infoIdx ].ehID)
                    {
                        // Remove from sketch engine edit handles
                        if (renderSketch != null)
                        {
                            renderSketch.RemoveEditHandle(eh);
                        }
                        _pEditHandles.RemoveAt(i);
                        break;
                    }
                }
            }

            // The selection is removed after its handles, so the view and the UI refreshes below
            // see both changes together.
            var skObjID = skObj.ID;
			var sel = _pSelections.GetById(skObjID);
			if ( sel != null ) 
			{
				if (string.IsNullOrEmpty(subSelect))
				{
					_pSelections.Remove(skObjID);
						
					succeeded = true;
				}
				else if (sel.RemoveSubSelection(subSelect))
				{
					if (sel.SubSelectCount() == 0)
					{
						_pSelections.Remove(skObjID);
					}

					succeeded = true;
				}
			}
			
			_pView.SetSelectedObjs(_pSelections);

			ResetMeasurements();
			if ( updateUI ) { UpdateClientSelection(); }
            
            // Keep in sync with custom group selections in UI
            if (IsCustomGroupingModeOn)
            {
                UpdateCustomGroupingSelections();
            }
             
			if (IsWaterMitigationZoneModeOn)
			{
				UpdateWaterMitigationZoneSelections();
			}

            return succeeded;
		}

        public void ReSelect()
        {
            ReSelect(true);
        }
		
		public void ReSelect(bool updateClient)
		{
			// Invalid selections clear the whole list first, so only IDs that are still valid are
			// re-added.
			VerifySelections();
			// The IDs are copied before ClearSelections, because clearing empties the collection
			// being read.
			var ids = _pSelections.GetObjectIDs();
			ClearSelections();

			for ( var i = 0; i < ids.Count; i++ )
			{
				// An ID whose object no longer exists in the document is skipped rather than
				// re-added.
				var pObj = SktDoc.GetByID<Base>(ids[ i ]);
				if ( pObj != null ) 
				{
					// UI refresh is held back per object and done once after the loop.
					AddSelection(pObj, false);
				}
			}

			if ( updateClient ) { UpdateClientSelection(); }

			// reset mouse tip measurements
			_currSelOp?.ResetMeasurements();

			SendUINotification(UINotification.INVALIDATE);
		}

		public void SelectObj(Base skObj) 
		{
			ClearSelections();
			AddSelection(skObj);
			SendUINotification(UINotification.INVALIDATE);
		}
		
		public void SelectObjs(Bases skObjs, bool clearSelection = true)
		{
			if ( skObjs == null ) { return; }

			if ( clearSelection ) { ClearSelections(); }

			foreach ( var skObj in skObjs ) 
			{
				AddSelection(skObj, false);
			}

			UpdateClientSelection();
			
			SendUINotification (UINotification.INVALIDATE);
		}

		public void RemoveObjsFromSelection (Bases skObjs)
		{
			if ( skObjs == null ) { return; }

			foreach ( var skObj in skObjs ) 
			{
				RemoveSelection(skObj, false);
			}

			UpdateClientSelection();
			
			SendUINotification(UINotification.INVALIDATE);
		}

		public void UpdateClientSelection()
		{
			// While a bulk change has turned client refresh off (see SetSelections), nothing is
			// pushed to the host.
			if ( !_refreshClient ) { return; }

			// Use a Groups collection here so we can be sure we don't return the same group multiple times in the selections list. 
			var skGroups = new Groups();
			// Find all of the groups this selection belongs to. 
			foreach (var sel in _pSelections)
			{
				if (!sel.SktObject.IsA(TypeID.Dimensioned)) { continue; }

				var pDim = (Dimensioned)sel.SktObject;
				var pSktGroup = pDim.GetGroup();
				if ( pSktGroup == null ) { continue; }
                
				if ( pDim.IsA(TypeID.ExteriorSurface) ) 
				{
					var level = pSktGroup.GetLevel(); 
					// A surface on another level only counts if it is shown in the 3D oblique
					// working area of an exterior level; otherwise its group is skipped.
					if ( GetCurrentLevel() != level)
					{
						// Check if in oblique working area
						var pAnnoLayerWork = pDim.Document.GetView("--Internal Working View--");
                        if (pAnnoLayerWork == null || !ViewIs3D || !level.IsExteriorLevel || !pAnnoLayerWork.IsDisplayFlagOn(Busi.DisplayFlags.OBLIQUE_AREA))
                        { continue; }
					}
                }

                // A segment or surface group replaces any groups already collected, and the scan
                // stops, so the host sees only that one group.
                if ( pSktGroup.IsA(TypeID.SEGMENT ) || pSktGroup.IsA(TypeID.SURFACE_GROUP) ) 
                {
                    // SEGMENT and SURFACE_GROUP is always the first group in the list since there won't be more than one.
                    skGroups.Clear();
                    skGroups.Add(pSktGroup);
                    break;
                }

				// The same group can own several selected objects, so it is added only once.
				if (!skGroups.Contains(pSktGroup))
					skGroups.Add(pSktGroup);
            }

			// Format the group element list
			var grpElemCol = new GroupingElementCollection();
			for ( var i = 0; i < skGroups.Count; i++ ) 
			{
				var skGroup = skGroups[ i ];

				var grpElem = new GroupingElement();
				skGroup.InitializeGrpElem(grpElem);
				grpElemCol.Add(grpElem);
			}
			( ( Base )SktDoc ).Host.SetCurrentlySelected(grpElemCol);

            SendUINotification(UIUpdateFlags.TOOLBARS);

			// The selection notification is sent only for a new selection; the toolbar update is
			// always sent.
			if (_pSelections.IsNewSelection())
				SendUINotification(UIUpdateFlags.SELECTION);
            
			// notify the UI that the selection changed
            if (IsValbenixItemsTabSelected)
            {
                SendUINotification(UINotification.NOTIFY_VALBENIX_ITEMS_ACTION_SELECTION_CHANGED);
            }
		}

		#endregion

		#region Valbenix Items
		public void AddObjToScripter(SktID objId)
        {
	        var param = new List<object> {objId};
	        SendUINotification(UINotification.VALBENIX_ITEMS_ADD_OBJ_TO_SCRIPTER, param);
        }

		#endregion

		#region Edit Handles

		/// <summary>
		/// Clears then repopulates the client's selection handle collection.
		/// </summary>
		public bool ResetEditHandles()
		{
			// During the dimension-processing operation the handles are left as they are.
			if ( _pSelections.Any() && CurrentOpType != SKT_OP_ID.VC_SELECT_PROCESS_DIMENSION) 
			{
				_currEditOp?.DeleteEditHandles();

				var ehInfos = new EHInfos();
				var pDispParams = new DisplayParams(( uint )0, GetView(), Engine);
	           
				foreach (var selection in _pSelections)
				{
					// The buffer is reused, so it is cleared per selection to keep one object's
					// handles from being added again for the next.
					ehInfos.Clear();
					selection.SktObject.GetEditHandleInfos(pDispParams, ehInfos);
					AddEditHandles(ehInfos);  
				}
			}
			return true;
		}

        /// <summary>
        /// Rechecks if the selected objects are still valid due to the possibility of other operations messing them up;
        /// if they are invalid the selection list is cleared.
        /// Returns the validity of the Selection.
        /// </summary>
        public bool VerifySelections()
        {
	        if (!_pSelections.Invalid()) { return true;}

	        ClearSelections();
	        return false;
        }
        
		/// <summary>
		/// converts the given selection from a repair selection to our internal one, 
		/// actually adding all the objects selected during the selection process. 
		/// </summary>
        public bool SetSelections(Selections newSels)
        {
	        // Refresh is suspended so that each AddSelection does not update the client. It is
	        // turned back on before the single update below.
	        SetClientRefresh(false);
	        ClearSelections();

	        foreach (var sel in newSels)
	        {
		        // Objects are looked up by ID in this document, which keeps only selections whose
		        // object still exists here.
		        var pObj = SktDoc.GetByID<Base>(sel.SktObject.ID);
		        if ( pObj != null ) 
		        {
			        AddSelection(pObj, false); 
		        }
	        }
	        SetClientRefresh();
	        UpdateClientSelection();

	        // reset mouse tip measurements
	        _currSelOp.ResetMeasurements();

	        return true;
        }

		// if there is an active edit handle this will return it
		public EditHandle GetActiveEditHandle() 
		{
			var count = _pEditHandles.Count;
			for (var i = 0; i < count; i++) 
			{
				var eh = _pEditHandles[ i ];
				if ( eh.IsActive ) { return eh; }
			}
			return null;
		}

		public void AddEditHandles(EHInfos ehInfos)
		{
            var renderSketch = Engine as IRenderSketch;
            for (var i = 0; i < ehInfos.Count; i++) 
			{
                var eh = new EditHandle(ehInfos[ i ]);
                _pEditHandles.Add(eh);

                // Add to sketch engine edit handles
                if (renderSketch != null)
                {
                    renderSketch.AddEditHandle(eh);
                }
            }
		}

		// clears all the client's selection handles
		public void ClearEditHandles()
		{
			_pEditHandles.Clear();

            // Clear from sketch engine edit handles
            if(Engine is IRenderSketch renderSketch)
            {
                renderSketch.ClearEditHandles();
            }
        }

        #endregion

        #region View Manipulators
        // sets a flag indicating the client should be refreshed when the selections change.
        public void SetClientRefresh() { _refreshClient = true; }
        public void SetClientRefresh(bool refreshClient) { _refreshClient = refreshClient; }

        /// <summary>
        /// Zooms in/out to a point on the screen and hides or shows the selection cursor.
        /// </summary>
        public void ZoomToWinPoint(bool zoomIn, PointD point, int numZooms)
		{
			// Zero or a negative numZooms leaves the view unchanged.
			for (var i = 0; i < numZooms; ++i)
			{
				// The world point under the cursor is taken before and after each zoom step. The
				// view center is then shifted by the difference so that point stays fixed on
				// screen.
				var p1 = Engine.UnProject(point);
				if ( zoomIn ) { SendSketchMessage(MESSAGE_ID.SKE_ZOOM_IN, null); }
				else { SendSketchMessage(MESSAGE_ID.SKE_ZOOM_OUT, null); }

				var p2resize = Engine.UnProject(point) - p1;
				var pCenter = _pView.GetProjCenter() - p2resize;
				_pView.SetProjCenter(pCenter);
				ViewChanged(true);    // this will reset the measurements
			}
		}
		
		// Called when a document in the application is made the active document
		public void RefreshView()
		{
			// store the old view type before we get rid of it
			var oldType = _pView != null ? ( int )_pView.Type : 0;

			var views = new List<View>();
			SktDoc.GetViews(views, 2u); // 2: the working views
			_pView = null;
			// The first work-area view is used, and one is created when the document has none, so
			// _pView is never null after this.
			if (views.Count > 0) {
				_pView = ( View )views[ 0 ];    
			} else {
				_pView = CreateView();
			}

			_pView.SetSelectedObjs(_pSelections);

			// delete the handles (we will add them again after setting new selections in sketch object later)
			_currSelOp?.DeleteEditHandles();
			// Handles and selections are dropped because they belonged to the previous document's
			// view.
			ClearEditHandles();
			_pSelections.Clear();
            
            var updateWallSurfacesProcessor = new UpdateWallSurfacesProcessor(true);
            updateWallSurfacesProcessor.Process(SktDoc);


            //Clear out the 3d operation cursors to prevent the move cursor from
            //staying there if a door/window inserted then changing views. 
            _nav3DOp.ResetPrim();
            _currSelOp.ResetPrim();

			// signal that all user action on the document is finished
			_currSelOp.Finish();
			
			// The edit operation is reset only when the view type changes, for example from 2D to
			// 3D.
			if ( oldType != ( int )_pView.Type ) { ResetEditOp(); }
		}
		#endregion

		#region Event Handling
		// translates and reroutes sketch notifications to the Busi objects
		public void BusiToUINotify(BusiNotifyID msgID, object data) 
		{
			// check if we have additional parameter objects to send
			// shove the notification msg into the param object
			if (data != null && data.GetType() == typeof(List<object>)) {
				((List<object>)data).Insert(0, msgID);
			} else {
				var parameters = new List<object>();
				parameters.Add(msgID);
				if (data != null) {
					parameters.Add(data);
				}
				data = parameters;
			}

			SendUINotification(UINotification.BUSI_TO_UI, data);
		}

		#endregion

		#region Miscellaneous

		public void ToggleExistingProposed()
		{
		}

		// this is used for the skynet view 
		public void SetSkyNetFlag(SysCore.DisplayFlagsExt flag, bool set)
		{ 
			SetExtDisplayFlag(flag, set); 
		}
	    
		public void SetExtDisplayFlag(SysCore.DisplayFlagsExt flag, bool set)
		{
			var pView = GetView();
			pView.SetExtDisplayFlag(( uint )flag, set);
		}

		/// <summary>
		/// Load the current stylus with the given image's color.
		/// </summary>
		public void LoadStylusWithImage(int index, int extraIndex, int objID)
		{
            LoadStylusWithImage(index, extraIndex, objID, String.Empty, 0.0, 0.0);
        }

        public void LoadStylusWithImage(int index, int extraIndex, int objID, string piElementType, double height, double distFromFloor)
        {
            // A paste starts only when paste-attributes is allowed and a paste is not already
            // running.
            if (IsMessageValid(MESSAGE_ID.MSG_ID_PASTE_OR_CUT_PASTE_ATTRIBUTES) && !IsModeOn(MESSAGE_ID.MSG_ID_PASTE_OR_CUT_PASTE_ATTRIBUTES))
            {
                var pPasteOp = new PasteOp(this, UiCore.EDIT_MODE.EM_NORMAL, false, true, false);

                // Equal index and extraIndex mean the image is pasted as an underlay.
                if (index == extraIndex)
                {
                    pPasteOp.PasteAsUnderlayImage(index);
                }

                // we need these control messages. if the message being sent from the one just after the form paint needed information
                // it can pass it over this mechanism. instead of passing as parameters. 
                if (objID == (int)MESSAGE_ID.MSG_ID_PASTE_OR_CUT_PASTE_ATTRIBUTES)
                {
					pPasteOp.SetPasteDoc(objID, index, extraIndex);
				}
                else if (Symbols.GetSymbol(index, IHost) != null && Symbols.GetSymbol(index, IHost).IsPoint && string.IsNullOrEmpty(piElementType))
                {
                    pPasteOp.SetPasteDoc((int)MESSAGE_ID.SKE_SYMBOL, index);
                }
                else
                {
					pPasteOp.SetPasteDoc(objID, index, extraIndex, null, null, piElementType, height, distFromFloor);
                }

                // The new paste operation keeps the cursor of the operation it replaces.
                ResetEditOp(pPasteOp, _currEditOp.GetDefaultCursor());
                SendUINotification(UINotification.FOCUS);
            }

            if (IsModeOn(MESSAGE_ID.MSG_ID_ASSIGN_RAPID_ESTIMATE_AERIAL_IMAGES))
            {
                ChangeCorrespondenceImage(index);
            }
        }

		/// <summary>
		/// Update the current default image for correspondence
		/// </summary>
		public void ChangeCorrespondenceImage(int imageID)
		{
			CurrentObliqueImageID = imageID;

			var level = GetCurrentLevel();
			level.ClearObliqueImageCache();

			// A negative image ID clears the cache without loading a new image.
			if (CurrentObliqueImageID >= 0)
			{
				var rf = GetRoofWireFrame();
				if (rf != null)
				{
					double rotation = 0;

					var annoRect = GetAerialWorkingAnnoRect();
					if (annoRect != null)
					{
						rotation = annoRect.UnderLayImageRotation;
					}

					// IsBusy stays set until the callback runs after the oblique image info is
					// set.
					IsBusy = true;
					var dp = new DisplayParams((uint)0, GetView(), Engine);
					level.SetObliqueImageInfo(dp, () =>
					{
                        rf.UpdateCorrespondence(_pView.CurrentObliqueImageID, level.ObliqueImageHeading, rotation);
						IsBusy = false;

						SendUINotification(UINotification.INVALIDATE);
					});
				}
			}

			SendUINotification(UINotification.UPDATE_TIP_BOX);
			SendUINotification(UINotification.INVALIDATE);
		}

		public Polygons GetPolysFromSelection(List<string> badNames)
		{
			badNames.Clear();

			var selectedSurfaces = new List<ExteriorSurface>();
			foreach (var sel in _pSelections) 
			{
				if (sel.SktObject.IsA(TypeID.ExteriorSurface)) 
				{
					selectedSurfaces.Add((ExteriorSurface)sel.SktObject);
				}
			}

			var polys = GetCurrentLevel().GetExteriorWallPolysFromExSurfs(selectedSurfaces);

			// validate the polygons
			for (var i = 0; i < polys.Count; i++) 
			{
				// A polygon with fewer than three points has no area. Its surface name goes into
				// badNames, and the polygon and its matching surface are removed together so both
				// lists stay index-aligned.
				if (polys[ i ].Count < 3) 
				{
					badNames.Add(selectedSurfaces[i].Name);
					polys.RemoveAt(i);
					selectedSurfaces.RemoveAt(i);
					// Step back one index because RemoveAt shifted the next polygon into slot i;
					// without this it would be skipped.
					i--;
				}
			}
			return polys;
		}

		// access to core views, editor area etc.
		public View GetView() 
		{
			if (_pView == null)
			{
				// Every caller depends on a view, so a missing one fails here instead of further
				// on.
				throw new Exception("Workspace Controller view is missing");
			}
			// The current wire-area ID is copied to the view on every access.
			_pView.WireAreaID = WireAreaID;
			return _pView;
		}

		public Selections GetSelections() 
		{
			return _pSelections;
		}

		public EHContainer GetEditHandles() 
		{
			return _pEditHandles;
		}
		#endregion

		/// <summary>
		/// Called when world geometry changes and (possibly) invalidates the geometry 
		/// cached in the operations. Does not create geometry
		/// </summary>
		public void RefreshSelectPrim()
		{
			_currSelOp.ResetPrim();
			_nav3DOp.ResetPrim();
		}

		/// <summary>
		/// Get current system cursor
		/// </summary>
		public SelBase SelectPrim
		{
			get
			{
				switch (GetView().Type)
				{
					case View.ViewType.Camera:
						return _nav3DOp.SelectPrim;
				}

				return _currSelOp.SelectPrim;
			}
		}

		public bool AreSelectedObjectsSameType()
		{
            var pDoc = GetDoc();
			var skIDs = GetSelections().GetObjectIDs();
			return AreObjectsSameType(pDoc, skIDs);
		}

		/// <summary>
		/// The host's grouping names (database names) with their grouping types, the names a room label may take
		/// (written for this build: the tree lacks them; Sketch.UI.Controls' EditLabel and 042's label and
		/// dimensioning dialogs ask for them, and pass the dictionary back to SaveEditLabelChanges).
		/// </summary>
		public void GetRoomNamesAsync(Action<Dictionary<string, SktGroupingType>> groupNameCallback)
		{
			IHost.GetGroupNamesAsync(groupNameCallback);
		}

		public Dictionary<string, SktGroupingType> GetRoomNames()
		{
			return IHost.GetGroupNames();
		}

		/// <summary>
		/// Applies an edited label to the given object and, for groups, updates the grouping code and type.
		/// </summary>
		public void SaveEditLabelChanges(GroupingElement grpElem, string oldName, string newName, long objID, Dictionary<string, SktGroupingType> displayNames)
		{
			var skObj = SktDoc.GetByID<Base>((SktID)objID);
			if (skObj == null) { return; }

			var isGroup = skObj.IsA(TypeID.Group);
			var normalizeElem = false;

			if (grpElem == null)
			{
				grpElem = new GroupingElement();
				if (isGroup)
				{
					((Group)skObj).InitializeGrpElem(grpElem);
					// A group name is turned into a valid grouping code. Only groups need
					// normalizing when no element is passed in.
					grpElem.Code = IHost.GetValidGroupingCodeFromName(grpElem, newName);
					normalizeElem = true;
				}
				grpElem.Description = newName;

				// The group type is looked up only when the name actually changed. Exact display
				// names are matched first, then group descriptions, both ignoring case.
				if (!oldName.Equals(newName))
				{
					SktGroupingType? groupType = null;
					if (displayNames != null)
					{
						// first look for a matching display name
						foreach (var entry in displayNames)
						{
							if (string.Compare(entry.Key, newName, StringComparison.CurrentCultureIgnoreCase) == 0)
							{
								groupType = entry.Value;
								break;
							}
						}

						// then look for a matching group description
						if (groupType == null)
						{
							foreach (var entry in displayNames)
							{
								var description = IHost.GetGroupDescription(entry.Value);
								if (!string.IsNullOrEmpty(description) && string.Compare(description, newName, StringComparison.CurrentCultureIgnoreCase) == 0)
								{
									groupType = entry.Value;
									break;
								}
							}
						}
					}

					if (groupType.HasValue)
					{
						grpElem.GroupType = (int)groupType.Value;
					}
				}
			}
			else
			{
				normalizeElem = true;
			}

			if (normalizeElem)
			{
				grpElem.Description = IHost.TranslateGroupNameFromDisplay(grpElem.Description);
				var codes = new Namespace();
				GetCurrentLevel().GetDimensionedNamesAndCodes(null, codes, null);
				var code = grpElem.Code;
				// The code is made unique among the names and codes on the current level so it
				// does not collide with one already in use.
				codes.Uniquify(ref code);
				grpElem.Code = code;
			}

			// The undo point is taken before the group type and name are changed.
			AddUndo();
			// A group type of 33 or more is not applied to the group.
			if (grpElem.GroupType < 33 && isGroup)
			{
				((Group)skObj).GroupType = (SktGroupingType)grpElem.GroupType;
			}

			var nameProp = new Property(PropID.Name, IsMetric);
			nameProp.Value = grpElem.Description;
			var updateType = UpdateType.NONE;
			skObj.SetProperty(nameProp, ref updateType, null);

			if (isGroup)
			{
				new UpdateGroupingProcessor(null).Process(SktDoc);
			}

			// Reselecting rebuilds the handles and client grouping after the rename.
			ReSelect();
		}

		/// <summary>
		/// Adds a room from a captured footprint to the current level and zooms to the extents.
		/// </summary>
		public Result AutoAddRoomCapture(double height, string dispName, double latitude, double longitude, Polygon footPrintPoly, Transform transform)
		{
			var autoAdd = new AutoAddPrimitive(GetDoc(), GetCurrentLevel());
			autoAdd.Shape = AutoAddShape.Flat;
			autoAdd.Values[AutoAddValue.Height] = height;

			// Every size value is cleared so that only the footprint polygon and the height shape
			// the room.
			var zeroedValues = new[]
			{
				AutoAddValue.Length, AutoAddValue.Width, AutoAddValue.LengthB,
				AutoAddValue.LengthC, AutoAddValue.Slope, AutoAddValue.TreadOverhang,
				AutoAddValue.TreadDepth
			};
			foreach (var value in zeroedValues)
			{
				autoAdd.Values[value] = 0.0;
			}

			autoAdd.CeilingType = CeilingTypeID.FLAT_CEILING;
			autoAdd.GroupingType = SktGroupingType.Level;
			autoAdd.DispName = dispName;
			autoAdd.FootPrintPoly = footPrintPoly;
			autoAdd.Latitude = latitude;
			autoAdd.Longitude = longitude;
			autoAdd.AutoCaptured = true;
			autoAdd.Transform = transform;

			var result = autoAdd.AddPrim();
			// On failure the result is returned without zooming or refreshing.
			if (result.Code != ResultCodes.RC_OK) { return result; }

			ZoomExtents();
			RefreshSelectPrim();
			SendUINotification(UINotification.INVALIDATE);
			return result;
		}

		/// <summary>
		/// Written from Sketch.UI's (042) dimensioning dialog, beside AutoAddRoomCapture: adds a room of the given shape
		/// (an AutoAddShape value) and sizes to the current level, placed automatically when positionRoom is set, then
		/// zooms to the extents as AutoAddRoomCapture does.
		/// </summary>
		public Result AutoAddRoom(int shape, double height, double length, double width, double tallWallHeight,
			double peakHeight, double distanceToPeak, double openingHeight, double distanceToOpening, double distanceToRecess,
			double lengthA, double lengthB, double lengthC, double lengthD,
			CeilingTypeID ceilingType, SktGroupingType groupingType, string dispName, bool positionRoom)
		{
			var autoAdd = new AutoAddPrimitive(GetDoc(), GetCurrentLevel());
			autoAdd.Shape = (AutoAddShape)shape;
			autoAdd.Values[AutoAddValue.Height] = height;
			autoAdd.Values[AutoAddValue.Length] = length;
			autoAdd.Values[AutoAddValue.Width] = width;
			autoAdd.Values[AutoAddValue.TallWallHeight] = tallWallHeight;
			autoAdd.Values[AutoAddValue.PeakHeight] = peakHeight;
			autoAdd.Values[AutoAddValue.DistanceToPeak] = distanceToPeak;
			autoAdd.Values[AutoAddValue.OpeningHeight] = openingHeight;
			autoAdd.Values[AutoAddValue.DistanceToOpening] = distanceToOpening;
			autoAdd.Values[AutoAddValue.DistanceToRecess] = distanceToRecess;
			autoAdd.Values[AutoAddValue.LengthA] = lengthA;
			autoAdd.Values[AutoAddValue.LengthB] = lengthB;
			autoAdd.Values[AutoAddValue.LengthC] = lengthC;
			autoAdd.Values[AutoAddValue.LengthD] = lengthD;
			autoAdd.CeilingType = ceilingType;
			autoAdd.GroupingType = groupingType;
			autoAdd.DispName = dispName;
			autoAdd.AutoPosition = positionRoom;

			var result = autoAdd.AddPrim();
			if (result.Code != ResultCodes.RC_OK) { return result; }

			ZoomExtents();
			RefreshSelectPrim();
			SendUINotification(UINotification.INVALIDATE);
			return result;
		}

		#region TreeView Actions

		/// <summary>
		/// Confirms if label select is true for a particular selection in the tree view.
		/// </summary>
		public bool ConfirmCut(ref string message)
		{
			var selections = GetSelections();
			var selType = selections.ObjectType;

            // Add no synch messaging to the delete message, if a user deletes label selected rooms in the tree view.
            switch (selType)
            {
				case TypeID.Room:
                case TypeID.WireArea:
                    foreach (var selection in selections)
					{
						// The message is built as soon as one label-select room is found. It
						// counts every selected item, not just the label-select rooms.
						if (((Room)selection.SktObject).CeilingType == CeilingTypeID.LABEL_SELECT)
						{
							message = "";
						    Base.BuildMessageStr(ref message, Base.GetUIName(TypeID.Room), selections.Count());
                            return true;

                        }    
                    }
                    break;
			}

			return false;
		}

		public bool ConfirmDelete(ref string message)
		{
			var selections = GetSelections();
			var selType = selections.ObjectType;
            
            // Add no synch messaging to the delete message, if a user deletes label selected rooms in the tree view.
            if (!IHost.HasFeature(ClientFeature.POST_NO_SYNCHRONIZE) || selType == TypeID.SEGMENT)
            {
                // Types derived from room, other than roof areas, are named as rooms in the
                // message.
                if (Base.IsTypeDerivedFrom(selType, TypeID.Room) && selType != TypeID.ROOF_AREA) { selType = TypeID.Room; }
				var count = selections.Count();
				// A segment selection is assumed to hold two items per segment, so the count is
				// halved before it picks singular or plural; for example 6 selected items give a
				// threshold of 3. Any other type uses the raw count.
				var pluralizeThreshold = selType == TypeID.SEGMENT ? count / 2 : count;
				Base.BuildMessageStr(ref message, Base.GetUIName(selType), pluralizeThreshold);

                return true;
            }

            return false;
        }
		#endregion Tree View Actions

		public CoreEnumerations.StructureType GetCurrentStructureType()
		{
			return GetCurrentStructure().StructureType;
		}
    }
}
