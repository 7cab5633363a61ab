using Sketch.Busi;
using Sketch.Busi.Data;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Geometry;
using Sketch.Interface;
using Sketch.Sys;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Sketch.UI.Logic {
	/// <summary>
	/// Signature for handlers of workspace UI events; the sender is the object that raised the
	/// event and args carries the event details.
	/// </summary>
	public delegate void WorkspaceUIEventHandler(object sender, WorkspaceUIEventArgs args);

	/// <summary>The workspace controller.</summary>
	public interface IWorkspaceController : IManualRoofCommitter {
		/// <summary>Marks the given anno rect ID as cropped so that the UI can do an DI animation.</summary>
		long CroppedAnnoRectID { set; }
		/// <summary>Gets the ID of the currently zoomed in oblique image.  Otherwise, defaults to -1.</summary>
		int CurrentObliqueImageID { get; }
		/// <summary>Gets the current document.</summary>
		/// <value>The document.</value>
		Document SktDoc { get; }
		/// <summary>Whether the aerial image crop is done (WorkspaceController's; CropOp reads it).</summary>
		bool IsCropDone { get; }
		
		/// <summary>The document preferences object in the current document.</summary>
		DocumentPreferences DocPrefs { get; }
		/// <summary>Gets the Drawing engine.</summary>
		RenderEngine Engine { get; }
		/// <summary>The interface to the host (Task Manager or stand alone) object.</summary>
		IHost IHost { get; }		
		/// <summary>Gets a value indicating whether this instance is in ALT mode. ALT: end angle edit lock. </summary>
		bool IsAltMode { get; }
		/// <summary>Gets a value indicating whether this instance is in COPY mode. </summary>
		bool IsCopyMode { get; }
		/// <summary>Gets a value indicating whether this instance is multi selection mode by default. </summary>
		bool IsMultiSelectByDefault { get; }
		/// <summary>Gets a value indicating whether this instance is multi selection mode. CTRL key.</summary>
		bool IsMultiSelectMode { get; }
		/// <summary>User preference for measurement system (Metric / Inches). </summary>
		bool IsMetric { get; }
		/// <summary>Gets a value indicating whether this instance is shift mode. SHIFT key. </summary>
		bool IsShiftMode { get; }
		/// <summary>Sets a bool indicating whether the UI is busy.</summary>
		bool IsBusy { set; }
		/// <summary>Gets the rectangle containing a window centered on the cursor location.  </summary>
		Rect PadRect { get; }
		/// <summary>Gets a value indicating whether the Sketch document is read only in some way (off line, preview, etc). </summary>
		bool ReadOnly { get; }
		/// <summary>Gets the sketch mode (none, zoom, pan or rotate) SKM_NONE, SKM_ZOOM, SKM_PAN, SKM_ROTATE</summary>
		SketchMode SkMode { get; }
		/// <summary>Gets a value indicating whether the view is 3D view. </summary>
		bool ViewIs3D { get; }
		/// <summary>
		/// Indicated whether the message for line item losses (a warning) should be sent when an underpaid line 
		/// item is estimated into a structure.  The flag should only be turned on once during the session -- for
		/// one sketch document.
		/// </summary>
		bool SendLineItemLossMessage { get; set; }		
		/// <summary>Gets a value indicating whether the view type is sketch plan view. </summary>
		bool ViewIsPlan { get; }		
		/// <summary>The Platform UI environment needs to create a RenderableGeometryBuilder provided it is perpared to load a TrueType font (.ttf) file.
		/// This binary file should be provided along with other required Fonts.
		/// </summary>
		RenderableGeometryBuilder GeometryBuilder();
		/// <summary>
		/// Read-only for consumers of the controller; callers can query this state but never set it
		/// through this contract.
		/// </summary>
		bool IsValbenixItemsTabSelected
		{
			get;
		}
		/// <summary>The Sketch Logger</summary>
		ISketchLogger Logger { get; }
		/// <summary>Gets the current document being viewed or worked on.</summary>
		/// <returns>The selected sketch document, or null if no document is selected.</returns>
		/// <remarks>Deprecated. Use SktDoc</remarks>
		Document GetDoc();
		/// <summary>Registers edit handles to the logic so they can be rendered by the UI.</summary>
		/// <param name="ehInfos">The edit handles to render.</param>
		void AddEditHandles(EHInfos ehInfos);
		/// <summary>Clears the previously registered edit handlees from the logic.</summary>
		void ClearEditHandles();
		/// <summary>Opens the edit field for measurement handles.</summary>
		/// <param name="location">The location of the field.</param>
		/// <param name="initalValue">The inital value to use in the field.</param>
		/// <param name="lockOption">The initial lock option to use in the field.</param>
		void EditMeasurement(PointD location, double initalValue, LockOptions lockOption);
		/// <summary>Gets the active edit handle.</summary>
		/// <returns>The active edit handle.</returns>
		EditHandle GetActiveEditHandle();
		/// <summary>Gets the edit handle container containing the current edit handles in the editop.</summary>
		/// <returns>The edit handle container containing the current edit handles in the editop.</returns>
		EHContainer GetEditHandles();
		/// <summary>Resets the active edit operation to the operation.</summary>
		void ResetEditOp();
		/// <summary>Resets the active edit operation to the next edit operation and calls the original edit operation's Finish() method.</summary>
		/// <param name="pNextOp">The next edit operation.</param>
		void ResetEditOp(EditOp pNextOp);
		/// <summary>Resets the active edit operation to the next edit operation.</summary>
		/// <param name="pNextOp">The next edit operation.</param>
		/// <param name="idCursor">The new cursor to show.</param>
		/// <param name="finishPrev">True to call the current edit operations Finish() method.</param>
		void ResetEditOp(EditOp pNextOp, int idCursor, bool finishPrev);
		/// <summary>
		/// Notifies the current edit operation about the mouse move. This will if applicable, update the edit measurement
		/// view, and call MouseMove on the current edit operation. UIInfo data must be set first.
		/// </summary>
		/// <param name="info">The UI information required for knowing where the cursor is etc.</param>
		void CurrentEditOpMouseMove(UIInfo info);
		/// <summary>Starts the edit measurement (only for measurement edit operations).</summary>
		void CurrentEditOpStartEditMeasurement();
		/// <summary>Copies the given selections into the logic.</summary>
		/// <param name="copy">The selections to copy into the logic.</param>
		void CopySelections(Selections copy);
		/// <summary>Resets the edit handles in the logic.</summary>
		bool ResetEditHandles();
		/// <summary>Gets the selected objects in the logic.</summary>
		/// <returns>The selected objects in the logic.</returns>
		Base[] GetSelectedObjs();
		/// <summary> Selects the roof faces in the given list of face ids.</summary>
		/// <param name="data">The face ids to select.</param>
		void SelectGroups(List<uint> data);
		/// <summary>Gets the aerial working anno rect (gets current aerial image data).</summary>
		/// <returns>Gets the AnnoRectNew containing the current ariel picture.</returns>
		AnnoRectNew GetAerialWorkingAnnoRect();
		/// <summary>Determines whether the given mode is on.</summary>
		/// <param name="id">The mode to check.</param>
		/// <returns>True if the given mode is on.</returns>
		bool IsModeOn(MESSAGE_ID id);
		/// <summary>Gets the current level.</summary>
		/// <returns>The current level.</returns>
		Level GetCurrentLevel();
		/// <summary>Gets the level names and codes from the document.</summary>
		/// <param name="nsNames">The namespace containing the level names.</param>
		/// <param name="nsCodes">The namespace containing the level codes.</param>
		void GetLevelNamesAndCodes(out Namespace nsNames, out Namespace nsCodes);
		/// <summary>Gets the data in the document about the level properties. This is a matched up index list
		/// for level names and level codes.</summary>
		/// <returns>A list of level prop data which contain matched up names and codes.</returns>
		List<LevelPropData> GetLevelPropData();
		/// <summary>Sets the current level to the level the given object is in.</summary>
		/// <param name="objPtr">The object to find the level for.</param>
		void SetCurrentLevelToObjectLevel(Base objPtr);
		/// <summary>Sets the current level to the level with the given level id..</summary>
		/// <param name="levID">The id of the level to set.</param>
		/// <returns>True if the level was found.</returns>
		bool SetCurrentLevel(long levID);
		/// <summary>
		/// Sends a UI notification to the UI pipeline.
		/// This is the preferred pipeline to notify the UI events that is fully decoupled from the business logic.
		/// </summary>
		/// <param name="msgID">The Notification ID.</param>
		/// <param name="data">The Notification Data.</param>
		void BusiToUINotify(BusiNotifyID msgID, object data);		
		/// <summary>Sends a UI notification to the UI pipeline.</summary>
		/// <param name="flags">The flags for which UI items to update.</param>
		void SendUINotification(UIUpdateFlags flags);
		/// <summary>Sends a UI notification.</summary>
		/// <param name="notification">The UI notification to send.</param>
		void SendUINotification(UINotification notification);
		/// <summary>Sends a UI notification.</summary>
		/// <param name="notification">The UI notification to send.</param>
		/// <param name="data">The data to send with the notification.</param>
		void SendUINotification(UINotification notification, object data);
		/// <summary>Sends a UI notification.</summary>
		/// <param name="notification">The UI notification to send.</param>
		/// <param name="flags">The flags for which UI items to update.</param>
		void SendUINotification(UINotification notification, UIUpdateFlags flags);
		/// <summary>Sends a UI notification.</summary>
		/// <param name="notification">The UI notification to send.</param>
		/// <param name="flags">The flags for which UI items to update.</param>
		/// <param name="data">The data to send with the notification.</param>
		void SendUINotification(UINotification notification, UIUpdateFlags flags, object data);
		/// <summary>Sends a sketch message.</summary>
		/// <param name="message">The sketch message to send.</param>
		void SendSketchMessage(MESSAGE_ID message);
		/// <summary>This function calls Select on the workspace controller's SelectPrim member.
		/// Its really only useful for telling the system to re-select the last point (tip ring).</summary>
		void RefreshSelectPrim();
		/// <summary>Gets the roof wire frame.</summary>
		/// <returns>the roof wire frame.</returns>
		RoofWireFrame GetRoofWireFrame();
		/// <summary>Gets the roof selections.</summary>
		/// <returns>The roof selections.</returns>
		Selections GetRoofWireFrameGroups();
		/// <summary>Updates the scroll bars.</summary>
		void DoUpdateScrollBars();
		/// <summary>Runs the algorithms.</summary>
		void RunAlogorithms();
		/// <summary> Updates after property change.</summary>
		/// <param name="didMainUpdateAlready">True if the main update was already done.</param>
		/// <param name="updateFlags">The update flags for which UI items to update.</param>
		void UpdateAfterPropertyChange(bool didMainUpdateAlready, UpdateType updateFlags);
		/// <summary>Clears the selections.</summary>
		void ClearSelections();
		/// <summary>Clears the selections.</summary>
		/// <param name="delEditHandles">Deletes the swatches if <c>True</c>.</param>
		void ClearSelections(bool delEditHandles);
		/// <summary>Clears the selections.</summary>
		/// <param name="delEditHandles">Deletes the swatches if <c>True</c>.</param>
		/// <param name="updateUI">Updates the UI if true.</param>
		void ClearSelections(bool delEditHandles, bool updateUI);
		/// <summary>Adds a skecth object to the selection (optionally) updates the UI.</summary>
		/// <param name="skObj">The object to add to the selection.</param>
		/// <returns><c>True</c> if the object was added to the selections.</returns>
		bool AddSelection(Base skObj);
		/// <summary>Adds a skecth object to the selection (optionally) updates the UI.</summary>
		/// <param name="skObj">The object to add to the selection.</param>
		/// <param name="updateUI">Updates the UI if true.</param>
		/// <returns><c>True</c> if the object was added to the selections.</returns>
		bool AddSelection(Base skObj, bool updateUI);
		/// <summary>Adds a skecth object to the selection (optionally) updates the UI, specifies the subselection.</summary>
		/// <param name="skObj">The object to add to the selection.</param>
		/// <param name="updateUI">Updates the UI if true.</param>
		/// <param name="subSelect"> Pass <c>null</c> to add a normal selection or <c>wall-height</c> to add a subselection.</param>
		/// <returns><c>True</c> if the object was added to the selections.</returns>
		bool AddSelection(Base skObj, bool updateUI, string subSelect);
		/// <summary>Gets the current selections.</summary>
		/// <returns>The current selections.</returns>
		Selections GetSelections();
		/// <summary>Determines whether the specified search id is selected.</summary>
		/// <param name="srchID">The search id.</param>
		/// <returns>
		///   <c>True</c> if the specified search id is selected; otherwise, <c>false</c>.
		/// </returns>
		bool IsSelected(long srchID);
		/// <summary>Determines whether the specified search id is selected with a specific subselection.</summary>
		/// <param name="srchID">The search id.</param>
		/// <param name="subSelect">The subselection to search for.  Pass <c>null</c> to search for a normal selection or <c>wall-height</c> to search for a subselection.</param>
		/// <returns>
		///   <c>True</c> if the specified search id is selected; otherwise, <c>false</c>.
		/// </returns>		
		bool IsSelected(long srchID, string subSelect);		
		/// <summary>If the selections are not valid, go through the selections and tell </summary>
		/// <remarks> 
		/// what it is pointing to. If it is a 3D object, replace it with the 3D version
		/// If the selection doesn't exist at all, delete it.
		/// </remarks>
		void ReSelect();
		/// <summary>Sets the selections ref parameter.</summary>
		/// <param name="newSels">The selections.</param>
		/// <returns>True of the selections were set.</returns>
		bool SetSelections(Selections newSels);
		/// <summary>Updates the client selections.</summary>
		void UpdateClientSelection();
		/// <summary>Determines whether the selections are valid.</summary>
		bool VerifySelections();
		/// <summary>Sets the client refresh flag.</summary>
		void SetClientRefresh();
		/// <summary>Sets the client refresh flag.</summary>
		/// <param name="refreshClient">True to refresh the client.</param>
		void SetClientRefresh(bool refreshClient);
		/// <summary>Adds an undo snapshot.</summary>
		void AddUndo();
		/// <summary>Pops an undo snapshot.</summary>
		void PopUndo();
		/// <summary>Does an undo.</summary>
		void Undo();
		/// <summary>Does an undo.  If the resetEditOp flag is false then do NOT reset the layout editop state since we might still be in the layout editop.</summary>
		/// <param name="resetEditOp">True to reset the edit operation after undo.</param>
		void Undo(bool resetEditOp);
		/// <summary>Gets the sketch view.</summary>
		/// <returns>The view.</returns>
		View GetView();
		/// <summary>Tells the logic that the view has changed.</summary>
		/// <param name="fakeMouseMove">True if the view change should act like a mouse move.</param>
		void ViewChanged(bool fakeMouseMove);
		/// <summary>Zooms to the given win point.</summary>
		/// <param name="zoomIn">True to zoom in.</param>
		/// <param name="point">The point to zoom into.</param>
		/// <param name="numZooms">The number of zooms.</param>
		void ZoomToWinPoint(bool zoomIn, PointD point, int numZooms);
		/// <summary>Zooms to objects 2D.</summary>
		/// <param name="bc">The bounding cube to zoom to.</param>
		void ZoomToObjs2D(ref BoundingCube bc);
		/// <summary>Sets the non-hoover object highlight ids.</summary>
		/// <param name="ids">The ids to highlight.</param>
		void SetNonHoverHighlightObjIDs(Dictionary<SktID, string> ids);
		/// <summary>Updates the scrollbar.</summary>
		void UpdateScrollbar();
		/// <summary>Determines whether all the each selected room is related.</summary>
		/// <param name="mainRoom">The main parent room is returned here if the child rooms have a parent.</param>
		/// <returns>True if any of the selected rooms are major rooms.</returns>
		bool AreSelectedRoomsRelated(out Room mainRoom);
		/// <summary>Generates the exterior walls for the given levels.</summary>
		/// <param name="levelData">The data of the levels to generate the walls for.</param>
		/// <param name="nsCodes">The namespace containing the level codes.</param>
		/// <param name="badRoofNames">The list of roofs (names) the walls could not be generated for.</param>
		/// <returns>True if the exterior walls were generated.</returns>
		bool GenerateExteriorWalls(List<LevelData> levelData, Namespace nsCodes, List<string> badRoofNames);
		/// <summary>Sets if the roof has a perimeter or not.</summary>
		bool HasPerimeter { set; }
		/// <summary>Gets the primitive used for selection.</summary>
		SelBase SelectPrim { get; }
		/// <summary>Gets the view type.</summary>
		/// <returns>The view type.</returns>
		View.ViewType GetViewType();		
		/// <summary>Update the roof name annotations.</summary>
		void UpdateRoofAnnotations();
		/// <summary>Gets the roof annotation label.</summary>
		/// <param name="roofAnno">The label.</param>
		void GetRoofAnnotationLabel(out Lbl roofAnno);
		/// <summary>The currently running operation is finished.</summary>
		void OperationFinished();
		/// <summary>Remove a skecth object from the current selections.</summary>
		/// <param name="skObj">The object to be removed from the current selections.</param>
		/// <returns><c>True</c> if the specified object was removed from the selection.</returns>
		bool RemoveSelection(Base skObj);
		/// <summary>Remove a skecth object from the current selections and specify the subselection to remove.</summary>
		/// <param name="skObj">The object to be removed from the current selections.</param>
		/// <param name="updateUI"><c>True</c>to update the UI.</param>
		/// <param name="subSelect">The subselection to remove: pass <c>null</c> to delete normal item selections.</param>
		/// <returns><c>True</c> if the specifed object was removed.</returns>
		bool RemoveSelection(Base skObj, bool updateUI, string subSelect);
		/// <summary>Selects an object and adds it to the selection list.</summary>
		/// <param name="skObj">The object to select.</param>
		void SelectObj(Base skObj);
		/// <summary>Selects objects and adds them to the selection list.</summary>
		/// <param name="skObjs">The objects to select.</param>
		/// <param name="clearSelection"> Pass <c>true</c> to clear the selection first.  Pass <c>false</c> to leave the selection alone. default=true.</param>
		void SelectObjs(Bases skObjs, bool clearSelection = true);
		
		/// <summary>Adds the given object to the scripter (used for recording service items).</summary>
		/// <param name="objId"></param>
		void AddObjToScripter(SktID objId);
		/// <summary>Gets the selected polygons.</summary>
		/// <param name="badNames">The list of bad polygons (names).</param>
		/// <returns>The selected polygons.</returns>
		Polygons GetPolysFromSelection(List<string> badNames);
		
		/// <summary>Gets the string in the given item evaluated into a number (if possible).</summary>
		/// <param name="item">The item.</param>
		/// <returns>The evaluated Sketch calc or the string in the items (if it was not possible to evaluate).</returns>
		string GetEvaluatedSketchCalc(ISketchTransferItemDoc item);
	}

	/// <summary>Enumeration of mouse buttons.</summary>
	[Flags]
	[Serializable]
	public enum MButtonStates : uint
	{
		/// <summary>No button pressed</summary>
		NONE = 0x0,
		/// <summary>Left mouse button pressed</summary>
		LEFT = 0x1,
		/// <summary>Right mouse button pressed</summary>
		RIGHT = 0x2,
		/// <summary>Middle mouse button pressed</summary>
		MIDDLE = 0x4
	}
		
	/// <summary>Enumeration a list of available rotation directions</summary>
	[Serializable]
	public enum RotateDir
	{
		/// <summary>clockwise rotation</summary>
		CW,
		/// <summary>counterclockwise rotation</summary>
		CCW
	}

	/// <summary>Scroll commands for the SketchView control - Windows OS dependant</summary>
	[Serializable]
	public enum ScrollCommand
	{
		/// <summary>Unknown scroll type</summary>
		NONE = 0x0000,
		// WM_HSCROLL
		/// <summary>Unknown horizontal scroll</summary>
		SCROLLEND, //	   End Scroll.
		/// <summary>Left scroll action</summary>
		PAGELEFT, //	   Scroll to left
		/// <summary>Right scroll action</summary>
		PAGERIGHT, //	   Scroll to right
		/// <summary>Arrow left scroll action</summary>
		LINELEFT, //	   Scroll one line left
		/// <summary>Arrow right scroll action</summary>
		LINERIGHT, //	   Scroll one line right
		/// <summary>Horizontal slider position scroll</summary>
		HSLIDEPOS, //	   Scroll to Absolute Position Horizontal.  The current position is specified by the nPos parameter.
		// WM_VSCROLL
		/// <summary>Arrow up scroll action</summary>
		LINEUP, //	   Scroll one line up
		/// <summary>Arrow down scroll action</summary>
		LINEDOWN, //	   Scroll one line down
		/// <summary>Page up scroll action</summary>
		PAGEUP, //    Scroll page up
		/// <summary>Page down scroll action</summary>
		PAGEDOWN, //    Scroll page down
		/// <summary>Vertical slider position scroll</summary>
		VSLIDEPOS //    Scroll to Absolute Position Vertical. The current position is specified by the nPos parameter.
	}

	/// <summary>The state machine enumeration.</summary>
	public enum StateMachine
	{
		/// <summary>Initial state.</summary>
		INITIAL,

		/// <summary>The creating vertices state.</summary>
		CREATING_VERTICES,
		/// <summary>The move vertex state.</summary>
		MOVE_VERTEX
	}

	/// <summary>This delegate declares a method signature of the action to execute when the smart tag is clicked.</summary>
	/// <param name="tag">The tag that was clicked by the user.</param>
	/// <param name="info">Lots of data about what is going on in the system.</param>
	internal delegate void SmartTagActionImpl(SmartTagObject tag, UIInfo info);

	/// <summary>An engine to help reposition smart tag components.</summary>
	internal interface SmartTagContainerLayoutEngine
	{
		
		/// <summary>Sets the anchor of the specified smart tag component to the specified reference.</summary>
		/// <param name="reference">The reference to attach the specified component to.</param>
		/// <param name="component">The anchor component to attach.</param>
		/// <returns><c>True</c> if the anchor was set.</returns>
		bool SetAnchor(SmartTagComponent reference, SmartTagComponent component);
	}

	/// <summary>The notification IDs.</summary>
	[Serializable]
	public enum UINotification
	{
		/// <summary>Event from business to the UI passing an object as data (id.data).</summary>
		BUSI_TO_UI,

		/// <summary>Update flags are also sent.</summary>
		FLAG_ONLY,
		/// <summary>Tells the UI to invalidate and redraw, but doesn't update other UI elements.</summary>
		INVALIDATE,
		/// <summary>Does the same thing as Invalidate, but does not notify other UIs.</summary>
		INVALIDATE_ONLY,
		/// <summary>Invalidates the level tabs display.</summary>
		INVALIDATE_GRID,
		/// <summary>Focus has changed on the workspace (e.g. from a level tab).</summary>
		FOCUS,
		/// <summary>The view type (2's, 2FR etc) has changed.</summary>
		VIEW_TYPE_CHANGE,	
		/// <summary>If the view point changed (during 3d spin), need to run a fake mouse move to place 
		/// the cursor in its correct position.</summary>
		FAKE_MOUSEMOVE,
		/// <summary>A warning message should be displayed.</summary>
		WARNING_MESSAGE,
		/// <summary>An info message should be displayed.</summary>
		INFO_MESSAGE,
		/// <summary>The mouse cursor needs to be changed.</summary>
		SET_CURSOR,
		/// <summary>Start editing the field for measurement.</summary>
		EDIT_MEASUREMENT,
		/// <summary>Start editing two surface measurement.</summary>
		EDIT_TWO_SURFACE_MEASUREMENT,
		/// <summary>Confirm of the two surface measurement editing should be displayed.</summary>
		CONFIRM_TWO_SURFACE_MEASUREMENT,
		/// <summary>Report the two surface measurement editing value (to the logic).</summary>
		SEND_TWO_SURFACE_MEASUREMENT_VALUE,
		/// <summary>The dialog that allows the user to change the eave hights for lines.</summary>
		SHOW_EAVEHT_DLG,
		/// <summary>Edit text on annotations.</summary>
		SHOW_TEXT_ED,
		/// <summary>Show the properties dialog for the active object.</summary>
		SHOW_PROPS,
		/// <summary>Show the properties dialog for the level.</summary>
		SHOW_LEVEL_PROPS,
		
		/// <summary>A time is not being started.</summary>
		START_TIMER,
		/// <summary>A timer is not being stopped.</summary>
		STOP_TIMER,
		/// <summary>Sets the toolbar selection.</summary>
		SET_TOOLBAR_SELECT,
		/// <summary>Changes the toolbar selection.</summary>
		CHANGE_TOOLBAR_SELECT,
		/// <summary>Paints something on the canvas.</summary>
		PAINT,
		
		/// <summary>Turn on the image editing dialog.</summary>
		EDIT_IMAGE,
		/// <summary>Scale the selections.</summary>
		SCALE_DLG,
		/// <summary>Show the scope tool tip.</summary>
		SHOW_TOOL_TIP,
		/// <summary>Shows the scope tool tip.</summary>
		SHOW_SCOPE_TOOL_TIP,
		/// <summary>Hides the scope tool tip.</summary>
		HIDE_SCOPE_TOOL_TIP,
		/// <summary>Update the scope status.</summary>
		SCOPE_STATUS_TIMER,
		/// <summary>Clears the scope tool tip.</summary>
		CLEAR_SCOPE_TOOL_TIP,
		/// <summary>Adds a scope tool tip line.</summary>
		ADD_SCOPE_TOOL_TIP_LINE,
		/// <summary>Shows the rename text dialog.</summary>
		RENAME,
		/// <summary>Sets the cursor position for editing areas.</summary>
		SET_CURSOR_POSITION,
		/// <summary>Modifies the scope item.</summary>
		MODIFY_SCOPE_ITEM,
		/// <summary>Adds items to the estimate.</summary>
		ADD_ITEMS_TO_ESTIMATE,
		/// <summary>Shows the bad items dialog.</summary>
		SHOW_BADITEM_DLG,
		/// <summary>Loads the imported docs.</summary>
		LOAD_IMPORTED_DOCS,
		/// <summary>Loads the imported xml.</summary>
		LOAD_IMPORTED_XML,
		/// <summary>Data was imported.</summary>
		DATA_IMPORTED,
		/// <summary>Updates the anno/help box.</summary>
		UPDATE_TIP_BOX,
		/// <summary>Sets the asv2 interface.</summary>
		SET_ASV2_INTERFACE,
		/// <summary>Shows the OK cancel dialog.</summary>
		OK_CANCEL_MESSAGE,
		// For Levels tab
		/// <summary>Updates the level tabs.</summary>
		UPDATE_LEVELS_TAB,
		/// <summary>Shows the dimension room dialog.</summary>
		SHOW_DIM_ROOM_DLG,
		/// <summary>Shows the roof height dialog.</summary>
		SHOW_ROOF_HT_DLG,
		/// <summary>Shows the custom roof dialog.</summary>
		SHOW_CUSTOM_ROOF_DLG,
		/// <summary>Shows the generate exterior wall dialog.</summary>
		SHOW_GENERATE_EXT_WALLS_DLG,
		/// <summary>Shows the generate exterior wall dialog 2.</summary>
		SHOW_GENERATE_EXT_WALLS_DLG2,
		/// <summary>Shows the change exterior wall width dialog.</summary>
		SHOW_CHANGE_EXT_WALLS_WIDTH_DLG,
		/// <summary>Shows the import roof dialog.</summary>
		SHOW_IMPORT_ROOF,
		/// <summary>Shows the print level dialog.</summary>
		SHOW_PRINT_LEVEL,
		/// <summary>Shows the flooring cuts dialog.</summary>
		SHOW_FLOORING_CUTS,

		// Preferences
		/// <summary>Shows the document preferences dialog.</summary>
		SHOW_DOC_PREFS,
		/// <summary>Shows the user preferences dialog.</summary>
		SHOW_USER_PREFS,
		/// <summary>Shows the view properties dialog.</summary>
		SHOW_VIEW_PROPS,
					
		// Templates in task management dialog.
		/// <summary>Loads the sketch template dialog.</summary>
		SHOW_LOAD_TEMPLATE,
		/// <summary>Saves the sketch template.</summary>
		SHOW_SAVE_TEMPLATE,
				
		/// <summary>Inspects the sketch (troubleshoot dialog).</summary>
		SHOW_INSPECT_SKETCH,
		/// <summary>Shows a list of macros.</summary>
		SHOW_MACRO_LIST,
		/// <summary>Shows a properties pop up dialog.</summary>
		SHOW_PROPERTIES_POPUP,
		/// <summary>Shows the rename sketch dialog.</summary>
		SHOW_RENAME_SKETCH,
		
		/// <summary>Inverts the sketch underlay image.</summary>
		INVERT_UNDERLAY_IMAGE,
		/// <summary>Imports an underlay image for the current sketch.</summary>
		IMPORT_UNDERLAY_IMAGE,
		
		/// <summary>Shows the photo data view.</summary>
		SHOW_PHOTODATA_VIEW,
		/// <summary>Combines selected rooms.</summary>
		COMBINE_ROOMS,
		/// <summary>Separates selected rooms.</summary>
		SEPARATE_ROOMS,
		/// <summary>Exports roof data to a file.</summary>
		EXPORT_ROOF,
		/// <summary>Exports the current roof annotation to Excel.</summary>
		EXPORT_ROOF_ANNOTATION_TO_EXCEL,         
		/// <summary>Exports level data to a file.</summary>
		EXPORT_LEVEL,            
		/// <summary>Shows the online template dialog.</summary>
		ONLINE_TEMPLATE,        
		/// <summary>Dumps symbols for debugging.</summary>
		DEBUG_DUMP_SYMBOLS,        	
		/// <summary>Shows grouping debug info.</summary>
		DEBUG_SHOW_GROUPING,
		/// <summary>Toggles debug recording.</summary>
		DEBUG_RECORD,
		/// <summary>Loads the rendering instance data (for regression testings).</summary>
		UIR_LOAD,		
		/// <summary>Changes the existing proposed sketch item.</summary>
		CHANGE_EXISTING_PROPOSED,
		/// <summary>Copies the existing sketch item.</summary>
		COPY_EXISTING,
		/// <summary>Shows the save view dialog.</summary>
		SAVE_VIEW,
		/// <summary>Shows the load view dialog.</summary>
		LOAD_VIEW,
		/// <summary>Confirms deleting sketch item.</summary>
		CONFIRM_DELETE,
		/// <summary>Confirms deleting a level.</summary>
		CONFIRM_DELETE_LEVEL,
		/// <summary>Confirms deleting a sketch document.</summary>
		CONFIRM_DELETE_SKETCH_DOC,
		/// <summary>Starts skynet crop segmenting.</summary>
		SKYNET_CROP_SEGMENTER,
		/// <summary>Starts skynet segment select.</summary>
		SKYNET_SEGMENT_SELECT,
		/// <summary>Updates the bottombar.</summary>
		UPDATE_BOTTOM_BAR,
		/// <summary>Asks UIA to split the sketch screen.</summary>
		SPLIT_SKETCH_SCREEN,
		/// <summary>Asks UIA to exit split (image inspection) mode.</summary>
		EXIT_SPLIT_MODE,
		/// <summary>Creates a new sketch.</summary>
		ADD_NEW_SKETCH,
		/// <summary>Represents a global estimate change.</summary>
		GLOBAL_EST_CHANGE,
		/// <summary>Updates the top tool bar.</summary>
		UPDATE_TOOL_BAR,
		/// <summary>Updates the menu items.</summary>
		UPDATE_WINDOW_MENU,
		/// <summary>Enters or exits skynet.</summary>
		ENTER_EXIT_SKYNET,
		/// <summary>Notifies of a change in the roof face height.</summary>
		ROOF_FACE_HEIGHT,
		/// <summary>Meta-notification to close property popups in the UI.</summary>
		CLOSE_PROP_POPUP,
		/// <summary>Control sketch to execute UI RI regression testing</summary>
		UI_RI_REGRESSION_TEST,
		/// <summary>Control sketch to execute NO-UI RI regression testing</summary>
		NOUI_RI_REGRESSION_TEST,
		/// <summary>Notification to change the modifier mode.</summary>
		UPDATE_MODIFIER_MODE,
		/// <summary>Notifies of a change in the underlay icon.</summary>
		UNDERLAY_ICON,
		/// <summary>Request the UI to generate symbol images</summary>
		SYMBOL_IMAGE_GENERATE,
		/// <summary>Request the UI to setup testing for a symbol modeification.</summary>
		TEST_NEW_SYMBOL,
		/// <summary>An event to notify a change in the current sketch doc</summary>
		CHANGE_SKETCH_DOC,
		/// <summary>Update scrollbars if needed.</summary>
		UPDATE_SCROLL_BAR,
		/// <summary>Event to launch template gallery</summary>
		LAUNCH_TEMPLATE_GALLERY,

		/// <summary>An import floorplan notification.</summary>
		IMPORT_FLOORPLAN,
		/// <summary>An export floorplan notification.</summary>
		EXPORT_FLOORPLAN,
		/// <summary>Tells the UI to 'Reset and Select' objects.</summary>
		RESET_AND_SELECT,
		/// <summary>Tells the UI to setup the bottom bar.</summary>
		SETUP_BOTTOMBAR_FOR_FLOORING_CUTS_DLG,

		/// <summary>Show the editor for price list errors.</summary>
		SHOW_PRICE_LIST_ERRORS,

		#region Valbenix Items

		/// <summary>Valbenix Items - A notification on whether to show the disabled questions</summary>
		VALBENIX_ITEMS_SHOW_DISABLED_QUESTIONS,

		/// <summary>Valbenix Items - Notification of a selection change</summary>
		NOTIFY_VALBENIX_ITEMS_ACTION_SELECTION_CHANGED,
			
		/// <summary>Valbenix Items - Notification of a display change</summary>
		NOTIFY_VALBENIX_ITEMS_ACTION_DISPLAY_CHANGED,

		/// <summary>Valbenix Items - Notification of an anno update</summary>
		NOTIFY_VALBENIX_ITEMS_ACTION_ANNO_UPDATE,

		/// <summary>Valbenix Items - Notification of the ValbenixActionsItems raising an event that items toggled</summary>
		VALBENIX_ITEMS_ACTIONS_ITEMS_TOGGLE,

		/// <summary>Valbenix Items - Notification to add an object to the scripter</summary>
		VALBENIX_ITEMS_ADD_OBJ_TO_SCRIPTER,

		/// <summary>Valbenix Items - Notification to ctrl-z the scripter</summary>
		VALBENIX_ITEMS_UNDO,

		/// <summary>Valbenix Items - Notification to shift-ctrl-z the scripter</summary>
		VALBENIX_ITEMS_REDO,

		/// <summary>Valbenix Items - Notification to reset the scripter answers</summary>
		VALBENIX_ITEMS_RESET_SCRIPTER_ANSWERS,

		/// <summary>Valbenix Items - Notification to reset the scripter answers on selected objects</summary>
		VALBENIX_ITEMS_RESET_SCRIPTER_ANS_SEL_OBJS,

		/// <summary>Valbenix Items - Notification to set the face data on selected roof faces</summary>
		VALBENIX_ITEMS_SET_FACE_DATA,
			
		/// <summary>Valbenix Items - Notification to set the elevation data on selected odd walls</summary>
		VALBENIX_ITEMS_SET_ELEVATION_DATA,

		/// <summary>Valbenix Items - Notification to display the replace face dialog</summary>
		VALBENIX_ITEMS_SET_FACE_REPLACE,

		#endregion

		#region Image Inspection

		/// <summary>Image Inspection - aerial face is selected notification</summary>
		NOTIFY_IMAGE_INSPECTION_FACE_UPDATED,
		/// <summary>Image Inspection - face is selected for valbenix items trades notification</summary>
		NOTIFY_IMAGE_INSPECTION_FACE_VALBENIX_ITEMS_ACTION_UPDATE,
		/// <summary>Image Inspection - Notification of a selected face id change</summary>
		NOTIFY_IMAGE_INSPECTION_FACE_CHANGED,
		/// <summary>Image Inspection - Notification of a selected face id</summary>
		NOTIFY_IMAGE_INSPECTION_FACE_SELECTED,
		/// <summary>Image Inspection - Notification of a image changed</summary>
		NOTIFY_IMAGE_INSPECTION_IMAGE_CHANGED,
		/// <summary>Image Inspection - Notification of a image view changed</summary>
		NOTIFY_IMAGE_INSPECTION_IMAGE_VIEWED_CHANGED,

		/// <summary>Image Inspection - Notification of a request to go to the next or prev elevation</summary>
		NOTIFY_IMAGE_INSPECTION_NEXT_PREV_ELEVATION,
		/// <summary>Image Inspection request to enter mode.</summary>
		NOTIFY_ENTER_IMAGE_MODE,
		/// <summary>Requests the UI to update sketch tab UI.</summary>
		NOTIFY_DADDY_CHANGE_SKETCH_SUBTAB,
		/// <summary>Shows the material texture dialog.</summary>
		SHOW_TEXTURE_DIALOG,

		/// <summary>Confirms deleting material shapes.</summary>
		CONFIRM_DELETE_MATERIAL_SHAPES,
		/// <summary>Shows the object properties dialog.</summary>
		SHOW_OBJ_PROPS,
		/// <summary>Shows the sketch booboo dialog.</summary>
		SHOW_CORRUPTIONS,

		#endregion

		#region custom grouping
		/// <summary>Custom Groups - hides or shows custom groups view</summary>
		TOGGLE_CUSTOM_GROUPS_VIEW,
	    /// <summary>Custom Groups - updates the displayed groups</summary>
		UPDATE_CUSTOM_GROUPS_VIEW,
		/// <summary>Custom Groups - add a face to a custom group</summary>
		ADD_TO_CUSTOM_GROUPS_VIEW,
		/// <summary>Custom Groups - deletes a face from a group</summary>
		DELETE_FROM_CUSTOM_GROUPS_VIEW,
		/// <summary>Custom Groups - shows a confirmation dialog before deleting a group</summary>
		CONFIRM_DELETE_CUSTOM_GROUP,
		/// <summary>Custom Groups - refreshes the displayed groups</summary>
		REFRESH_CUSTOM_GROUPS_VIEW,
		/// <summary>Custom Groups - updates the displayed selections</summary>
		UPDATE_CUSTOM_GROUPS_SELECTIONS,
		#endregion

		#region misc		
		///<summary> disable an autosave</summary>
		DISABLE_AUTOSAVE,
		#endregion
		
		#region service item profile defaults
		/// <summary>Valbenix Items - Notification to write profile defaults</summary>
		VALBENIX_ITEMS_WRITE_PROFILE_DEFAULTS,
		#endregion
		
		// RWF Selects Feature

		/// <summary>Find objects: select or highlight.</summary>
		FIND_OBJECT,
		
		#region Image Registration

		///<summary> notification that underlying images may not be registered.</summary>
		PROMPT_IMPORT_GROUND_IMAGES,
		/// <summary>notify Image Inspection Align Mode Changed.</summary>
		NOTIFY_IMAGE_INSPECTION_ALIGN_MODE_CHANGED,
		/// <summary>notify Image Inspection is Allowing Recalculation of orientation.</summary>
		IMAGE_INSPECTION_P2P_ALLOW_RESECTIONING,
		/// <summary> notify Image Inspection Undo P2P Image Point.</summary>
		IMAGE_INSPECTION_P2P_UNDO_IMAGE_POINT,
		/// <summary>notify Image PointInspection to send model points and ids.</summary>
		IMAGE_INSPECTION_P2P_SEND_MODEL_POINTS_AND_IDS,
		/// <summary>notify Image Inspection to retrieve the new model points and ids.</summary>
		IMAGE_INSPECTION_P2P_RETRIEVE_MODEL_POINTS_AND_IDS,
		#endregion Image Registration

		/// <summary>Notify UI and logic to execute a sector/shape conversion.</summary>
		CONVERT_SECTORS_TO_SHAPES,
		/// <summary>Notify to resequence a Sketch to its natural order.</summary>
		RESEQUENCE_IDS,

		#region Water Mitigation Zones

		/// <summary>Water Mitigation Zones - hides or shows water mitigation zone view</summary>
		TOGGLE_WATER_MITIGATION_ZONE_VIEW,
		/// <summary>Water Mitigation Zones - updates the displayed water mitigation zones</summary>
		UPDATE_WATER_MITIGATION_ZONE_VIEW,
		/// <summary>Water Mitigation Zones - add items to a water mitigation zone</summary>
		ADD_TO_WATER_MITIGATION_ZONE_VIEW,
		/// <summary>Water Mitigation Zones - deletes items from a group</summary>
		DELETE_FROM_WATER_MITIGATION_ZONE_VIEW,
		/// <summary>Water Mitigation Zone - shows a confirmation dialog before deleting a group</summary>
		CONFIRM_DELETE_WATER_MITIGATION_ZONE,
		/// <summary>Water Mitigation Zone - refreshes the displayed zones</summary>
		REFRESH_WATER_MITIGATION_ZONE_VIEW,
		/// <summary>Water Mitigation Zone - updates the displayed selections</summary>
		UPDATE_WATER_MITIGATION_ZONE_SELECTIONS,
		/// <summary>Valbenix Items - refreshes enabled toolbar buttons to the Valbenix Items view for editing selected rooms</summary>
		REFRESH_VALBENIX_ITEMS_SELECTION_TOOLBAR_BUTTONS,

		/// <summary>Imports an ortho with its points.</summary>
		IMPORT_POINT_CLOUD,

		#endregion water mitigation zones

		#region Debug Only Notifications

		/// <summary>Used for debug purposes to upload render assets (drawing tips) to the back end server.</summary>
		RENDER_ASSETS_UPLOAD,

		/// <summary>Requests a reset of the service item selections, and of the item answers, before an upload.</summary>
		VALBENIX_ITEMS_RESET_SCRIPTER,

		/// <summary>Used for debug purposes to notify when a documents roof faces will be changed to a RWF.</summary>
		STDROOF_TO_RWF_CONVERT_WARNING,

		#endregion Debug Only Notifications

		// Named by 260 (Shared.Project's AddEditSketchModel), which no version of the enum held; added at the end, no number moved.
		/// <summary>A sketch document was added (data: its SketchDocPropData).</summary>
		NEW_SKETCH_ADDED,
		/// <summary>The elevation shell of the sketch document at that index is to close (data: the index).</summary>
		ELEV_SHELL_CLOSE,
		/// <summary>A sketch document was renamed (data: its SketchDocPropData).</summary>
		SKETCH_RENAME,
		// Named by 260 (Shared.Project's AddGroupHelper), which no version of the enum held; added at the end, no number moved.
		/// <summary>The sketch's groups changed (a group was added).</summary>
		SKETCH_CHANGED,
		// Named by 275 (the Android app's sketch screens), which no version of the enum held; added at the end, no number moved.
		// The app sends Touch and REBUILD_EDIT_BAR to its own listeners; the built controller sends none of them.
		Touch,
		REBUILD_EDIT_BAR,
		UNTransaction
	}

	/// <summary>An enumeration of UI flags that can optionally be set when posting a notification to the UI.
	/// These will tell the UI what needs to change without causing a lot of cross-firing.</summary>
	[Flags]
	[Serializable]
	public enum UIUpdateFlags : uint
	{
		/// <summary>No change - a flag is required but none is needed in most applications.</summary>
		NONE = 0x0000,
		/// <summary>An item was added to the list.</summary>
		ITEM_LIST = 0x0001,
		/// <summary>Update the scroll bars on the UI.</summary>
		SCROLLBARS = 0x0002,
		/// <summary>Update the states of the toolbars on the UI.</summary>
		TOOLBARS = 0x0004,
		/// <summary>The underlay image needs to be refreshed.</summary>
		UNDERLAY = 0x0008,
		/// <summary>Existing properties have changed</summary>
		EXIST_PROP = 0x0010,
		/// <summary>Indicates that the tab of levels needs updating.
		/// The idea is that we're changing because a level was added, changed, or other things in this category.</summary>
		LEVEL_TABS = 0x0020,
		/// <summary>The document tabs need to be updated.</summary>
		DOC_TABS = 0x0040,
		/// <summary>The zoom tool rectangle has changed.</summary>
		ZOOM_TOOL = 0x0080,
		/// <summary>The roof toolbar needs to be updated</summary>
		ROOF_TBAR = 0x0100,
		/// <summary>The stair toolbar needs to be updated</summary>
		STAIR_TBAR = 0x0200,
		/// <summary>The draw lines toolbar needs to be updated</summary>
		DRAW_LINES_TBAR = 0x0400,
		/// <summary>The aerial correspondence points need to be updated</summary>
		CORRESPOND = 0x0800,
		/// <summary>The selections need to be updated.</summary>
		SELECTION = 0x1000
	}

	#region UiCore Stuff

	/// <summary>A snippet of code from the logic that is copied into the UI.</summary>
	[Serializable]
	public static class UiCore
	{
		/// <summary>The edit mode.</summary>
		public enum EDIT_MODE
		{
			/// <summary>Normal mode.</summary>
			EM_NORMAL,
			/// <summary>For infoview estimator mode.</summary>
			EM_CARPET_ESTIMATOR,
			/// <summary>Currently have objects you can paste (items were recently copied)</summary>
			EM_COPY
		}

		/// <summary>Timers the controller starts itself (auto-scroll). Written from WorkspaceController's
		/// uses; the id only has to differ from the ops' own timers (ZoomOp 0x971,
		/// SkyNetCorrespondenceSelectOp 1985).</summary>
		public enum TIMER_ID { TIMER_AUTO_SCROLL = 0x972,
			// Named by SelectOp's Timer handler (tooltip timer), which no version of the enum held; added at the end, no number moved.
			TIMER_TOOLTIP }

		/// <summary>Timer intervals in milliseconds, as the ops pass them with START_TIMER (the
		/// auto-scroll interval is a guess; the tree does not give it).</summary>
		public enum TIMER_VALUE { VALUE_AUTO_SCROLL = 100 }

		/// <summary>The EditOp's return value from its methods.</summary>
		[Flags]
		public enum EDIT_OP_RET : uint
		{
			/// <summary>No error. edit op still active.</summary>
			OPR_SUCCESS = 0x000,
			/// <summary>Edit Op is done and inactive.</summary>
			OPR_DONE = 0x001,
			/// <summary>Edit Op returns some objects to handle.</summary>
			OPR_LEFTOVER = 0x002,
			/// <summary>Next OP is waiting.</summary>
			OPR_NEXTOP = 0x004,
			/// <summary>Op not handled (Keep on looking)</summary>
			OPR_NOT_HANDLED = 0x010,
			/// <summary>Error occurred.</summary>
			OPR_ERROR = 0x80000000,
			// Named by 289, which no version of the enum held; added at the end, no number moved.
			OPR_HANDLED = 0x020,
			// Named by 289, which no version of the enum held; added at the end, no number moved.
			OPR_RESET_EDITOP = 0x040,
			// Named by 289, which no version of the enum held; added at the end, no number moved.
			OPR_EXPERIMENTAL_TRICKLE_DOWN = 0x080,
			// Named by 289, which no version of the enum held; added at the end, no number moved.
			OPR_RERUN = 0x100,
		}

		/// <summary>The navigation mode.</summary>
		[Serializable]
		public enum NAV_MODE
		{
			/// <summary>For spin navigation.</summary>
			NAV_SPIN,
			/// <summary>For zoom navigation.</summary>
			NAV_ZOOM,
			/// <summary>For pan navigation.</summary>
			NAV_PAN
		}

		/// <summary>The point use type enumeration.</summary>
		public enum PT_USE_TYPE
		{
			/// <summary>NORMAL: snap to rings, points, walls... default.</summary>
			PT_NORMAL,
			/// <summary>LITERAL: place exactly where the user clicked!</summary>
			PT_LITERAL,
			/// <summary>NON_SNAPPING: used in ITEMS polygon selection on ALT + LButton.</summary>
			PT_NON_SNAPPING,
			// Named by 289, which no version of the enum held; added at the end, no number moved.
			PT_NONE,
			// Named by 289, which no version of the enum held; added at the end, no number moved.
			PT_FRAC,
			// Named by 289, which no version of the enum held; added at the end, no number moved.
			PT_AUTOCAD,
			// Named by 289, which no version of the enum held; added at the end, no number moved.
			PT_SKETCH,
		}

		/// <summary>The key board state.</summary>
		public enum KEYBOARD_STATE
		{
			/// <summary>Keyboard isn't active.</summary>
			KB_INACTIVE,
			/// <summary>Keyboard is active.</summary>
			KB_ACTIVE,
			/// <summary>Keyboard is being processed.</summary>
			KB_PROCESSING
		}
	}
	#endregion
}
