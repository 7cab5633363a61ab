/*
 * Wraps a WorkspaceController so that calls made through the IWorkspaceController surface can be
 * captured and replayed later. Most members log the current method and its arguments on a
 * UIRecorder and then forward to the wrapped controller, so the log keeps the order of calls.
 * Plain getters, the message availability checks and a handful of other methods forward without
 * logging. RecordInit captures the window state and an XML copy of the document, then subscribes
 * to the controller's UINotify so notifications raised during calls are logged and re-raised to
 * this wrapper's subscribers. EndRecording writes out the initial document state that only
 * RecordInit sets here, together with the logged calls and a final snapshot.
 */
using Sketch;
using Sketch.CoreEnumerations;
using Sketch.Sys.Symbols;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Xml;
using Sketch.Busi;
using Sketch.Sys;
using Sketch.UI;
using Sketch.CoreInterface;
using Sketch.UI.Interface;
using Sketch.Interface;

namespace Sketch.UI.Logic
{
	/// <summary>
	/// Implements <see cref="IWorkspaceController"/>.  It records the calls to this interface and passes them
	/// to the underlying <see cref="WorkspaceController"/>.
	/// </summary>
	public class WorkspaceRecorder : IWorkspaceController, IManualRoofCommitter
	{
		/// <summary>
		/// Holds the logged calls, window state, initial document XML and notification types. A
		/// constructor builds it from the wrapped controller's host, state variables, current
		/// validation error display infos and document preferences, and it is kept as is when _wc
		/// is later replaced by WorkspaceControllerInit or RecordInit.
		/// </summary>
		private UIRecorder<WorkspaceController> _recorder;
		/// <summary>
		/// The property document and provider name stored by RecordProperty. EndRecording writes
		/// them only when both are non-null, and each RecordProperty call overwrites the previous
		/// pair.
		/// </summary>
		private ISketchXMLDocument _propertyDoc;
		private string _providerName;

		/// <summary>
		/// Raised only through OnBusyEvent; no member of this class wires the wrapped controller's
		/// busy state to it.
		/// </summary>
		public virtual event EventHandler<BusyIndicatorEventArgs> BusyEvent;

		public void OnBusyEvent(BusyIndicatorEventArgs e)
		{
			// Copying the delegate to a local before the null check means a subscriber removed
			// between the check and the call cannot cause a null invoke.
			EventHandler<BusyIndicatorEventArgs> handler = BusyEvent;

			if (handler != null)
			{
				handler(this, e);
			}
		}

		/// <summary>
		/// Subscribers see this wrapper as sender when OnUINotify raises it, but the controller's
		/// original sender when RecordNotificationEvent re-raises it.
		/// </summary>
		public virtual event WorkspaceUIEventHandler UINotify;

		/// <summary>
		/// This fires whenever the view and selection need to be updated.
		/// </summary>
		public void OnUINotify(WorkspaceUIEventArgs args)
		{
            // Same local-copy pattern as OnBusyEvent, so the handler read for the null check is
            // the one invoked.
            WorkspaceUIEventHandler handler = UINotify;
			if (handler != null)
            {
                handler(this, args);
            }
        }

		/// <summary>
		/// Internal method to record UI notifications which the server controller tells the UI to do.
		/// </summary>
		private void RecordNotificationEvent(object sender, WorkspaceUIEventArgs args)
		{
			// Invalidate, cursor and tip-box notifications are still passed on to subscribers but
			// are left out of the log; every other notification type is logged.
			bool recordEvent = true;
			switch (args.Notification)
			{
				case UINotification.INVALIDATE_ONLY:
                case UINotification.SET_CURSOR:
                case UINotification.UPDATE_TIP_BOX:
                    recordEvent = false;
					break;
			}

			if (recordEvent) 
			{
				// The flag brackets the re-raise, so while subscribers handle this notification
				// the recorder knows it is inside a notification handler, including during any
				// wrapper calls the UI makes in response.
				_recorder.InEventHandler = true;
				// The notification type is logged before subscribers run, so it comes ahead of any
				// calls they make while handling it.
				_recorder.AddNotificationType(args.Notification);
			}

            // Passes on the sender it received from the controller rather than this wrapper. The
            // null-conditional invoke reads the event field once.
            UINotify?.Invoke(sender, args);

			// Cleared only when it was set above; notifications that are not logged never touch
			// the flag.
			if (recordEvent) 
			{
				_recorder.InEventHandler = false;
			}
		}

		/// <summary>
		/// Private reference to the workspace controller
		/// </summary>
		private WorkspaceController _wc = new WorkspaceController();

        /// <summary>
        /// If the undelying IWorkspaceController is a WorkspaceController, then that controller is wrapped
        /// and recorded.  Recording can be turned off later, or can record behavior at a future time.
        /// </summary>
        public WorkspaceRecorder(IWorkspaceController wc)
		{
			// Precondition: wc must be a WorkspaceController, because the as-cast yields null for
			// any other implementation and the next line reads members of _wc. Unlike the other
			// constructor, no window state is logged here.
			_wc = wc as WorkspaceController;
		
			// The recorder takes the controller's host, state variables, validation error display
			// infos and document preferences as they are at construction time.
			_recorder = new UIRecorder<WorkspaceController>(_wc.IHost, _wc.StateVars, _wc.Doc.GetAllValidationErrorDisplayInfos(), _wc.DocPrefs);
		}

		/// <summary>
		/// If you know that the underlying IWorkspaceController is a WorkspaceController, then that controller is wrapped
		/// and recorded.  Recording can be turned off later, or can record behavior at a future time.
		/// </summary>
		public WorkspaceRecorder(WorkspaceController wc, Size wkspSize)
		{
			// A null wc keeps the WorkspaceController created by the field initializer, so _wc
			// always has a value after this constructor.
			if (wc != null)
			{
				_wc = wc;
			}

			_recorder = new UIRecorder<WorkspaceController>(_wc.IHost, _wc.StateVars, _wc.Doc.GetAllValidationErrorDisplayInfos(), _wc.DocPrefs);
		
			// Uses this class's own GetView, so capturing the viewport also adds a GetView entry
			// to the log. The int casts truncate the workspace size, so a width of 1024.7 is
			// logged as 1024.
			_recorder.RecordWindowState(96, 96, GetView().GetViewPort(), (int)wkspSize.Width, (int)wkspSize.Height);
		}

		/// <summary>
		/// This method is used in UnitTests to allow playbacks to initialize their workspace controller.
		/// </summary>
		public void WorkspaceControllerInit(IWorkspaceController wc)
		{
			// wrap the passed in controller with the record
			_wc = wc as WorkspaceController;
		}

		/// <summary>
		/// When recording, a string with all the initial sketch information is stored.  This includes a deep clone
		/// of the document, along with window and selection information.
		/// </summary>
		public void RecordInit(IWorkspaceController wc, Size wkspSize)
		{
			// wrap the passed in controller with the record
			_wc = wc as WorkspaceController;
			// A non-WorkspaceController argument is rejected here before anything is captured,
			// unlike the first constructor.
			if (_wc == null)
            {
                throw new Exception("WorkspaceRecorder was set to null");
            }

            // Get the initial selection for the test.  It is possible that there are selections but include all Line Items,
            // and all levels of Line Items, so check them all.
            List<ISketchTransferItemDoc> trItems = new List<ISketchTransferItemDoc>();
			// The document's group parent ID is the root for the line-item gathering below.
			int firstID = Doc.GroupParentID;

			// Line items under the group parent are appended to trItems, the IDs under that same
			// parent are collected into ids, and then the items for ID 0 are appended to the same
			// trItems list.
			IHost.GetLinItems(firstID, trItems, true);
			List<uint> ids = new List<uint>();
			IHost.GetAllLinItemIDs((uint)firstID, ids);
			IHost.GetLinItems(0, trItems, true);

            // Captures the window state from the new controller's view; like the constructor, this
            // goes through the wrapper's GetView and so is itself logged.
            _recorder.RecordWindowState(96, 96, GetView().GetViewPort(), (int)wkspSize.Width, (int)wkspSize.Height);


            // Must clone the Document since later changes will not be part of the deep copy.
            // Everything you need in order to clone the XOutStream.

            // First convert the document to an XML doc, since the external XML data is not hydrated
            // unless we specifically go to the xml.  We are not currently exporting the document because
            // it has internal references to many things and we won't have those (such as a RenderEngine, etc...).
            ISketchXMLDocument newDoc = new SketchXMLDocument();
            // XOutStream writes the live document into the fresh SketchXMLDocument; only its root
            // element is kept below.
            XOutStream newWriter = new XOutStream(newDoc);
            newWriter.Write(_wc.Doc); 
            
            // When the root is not a SketchXMLElement, InitialDocState is left unchanged, and
            // EndRecording imports whatever value it already held.
            SketchXMLElement ele = newDoc.DocumentElement as SketchXMLElement;
            if (ele != null)
            {
                // Then store the XML
				_recorder.InitialDocState = ele.InnerNode as XmlElement;
            }

			// Subscribing last means notifications raised while the snapshot above is taken are
			// not logged. Each call to RecordInit adds another subscription, and
			// ToWorkspaceController(true) removes one.
			_wc.UINotify += new WorkspaceUIEventHandler(RecordNotificationEvent);
		}

		#region Engine init calls

		/// <summary>
		/// Engine initialization is forwarded without a log entry, so it is not part of the
		/// recording.
		/// </summary>
		public void PostEngineInit()
		{
			_wc.PostEngineInit();
		}

		/// <summary>
		/// Forwarded without logging, like PostEngineInit.
		/// </summary>
		public void PreEngineInit(long viewID)
		{
			_wc.PreEngineInit(viewID);
		}

		#endregion

		#region Public record utilities

		/// <summary>
		/// Since the DeltaDNA data for properties can only be played back on a method that passes back the
		/// saved properties, we need to store the properties that are being played back.  This function
		/// stores what to playback saved properties during  imports (except the dummy ones, or Export).
		/// </summary>
		public void RecordProperty(ISketchXMLDocument propertyDoc, string providerName)
		{
			// Only the latest pair is kept. ImportXML calls this after each import, so
			// EndRecording writes out the last imported document.
			_propertyDoc = propertyDoc;
			_providerName = providerName;
		}

		/// <summary>
		/// Called by the user to write the recorded method to an XMLDocument.
		/// </summary>
		public XmlDocument EndRecording()
		{
			// The XACTDOC root gets its children in a fixed order: window state, initial document,
			// logged calls, final snapshot, and then the optional property and provider elements.
			XmlDocument doc = new XmlDocument();
			XmlElement xactDoc = doc.CreateElement("XACTDOC");
			doc.AppendChild(xactDoc);

			// first add the window state
			XmlNode import = doc.ImportNode(_recorder.WindowState, true);
			// ImportNode is needed because these nodes belong to other XmlDocument instances, and
			// AppendChild rejects a node from a different document. The deep import copies the
			// whole subtree.
			xactDoc.AppendChild(import);

			// Next add the initial Document state
			import = doc.ImportNode(_recorder.InitialDocState, true);
			// The initial document element comes from RecordInit and goes second, after the window
			// state.
			xactDoc.AppendChild(import);

			// Then add what we recorded
			XmlElement recordedXml = _recorder.ToXml(doc);
			// ToXml receives doc, so the element it returns is appended directly, without an
			// import.
			xactDoc.AppendChild(recordedXml);


            // finally the post-action state
            SnapShot snapShot = new SnapShot();
			// The snapshot is taken from the wrapped controller's document when EndRecording runs,
			// so it holds the state after the logged calls. TestingSnapShot fills the SnapShot
			// passed to it.
			this.Doc.TestingSnapShot(snapShot);
			import = doc.ImportNode(snapShot.ToXml().DocumentElement, true);
			// The snapshot serializes to its own XmlDocument, so its root is imported like the
			// earlier nodes.
			xactDoc.AppendChild(import);

			// lastly, any property docs
			if (_propertyDoc != null && _providerName != null)
			{
				// Both the property document and the provider name must be non-null for either of
				// the two elements to be written.
				XmlElement properties = doc.CreateElement("PROPERTY");
				XmlDocument propDoc = new System.Xml.XmlDocument();
				// The property document is an ISketchXMLDocument rather than a System.Xml
				// document, so it is re-parsed from its OuterXml and then imported under the
				// PROPERTY element.
				propDoc.LoadXml(_propertyDoc.OuterXml);
				XmlNode propNode = doc.ImportNode(propDoc.DocumentElement, true);
				properties.AppendChild(propNode);
				xactDoc.AppendChild(properties);

				// Setting InnerText escapes any XML special characters in the provider name.
				XmlElement providerName = doc.CreateElement("PROVIDER_NAME");
				providerName.InnerText = _providerName;
				xactDoc.AppendChild(providerName);
			}

            // Ending the recording does not change IsRecordingOn here; that flag is set separately
            // through the property.
            return doc;
		}

		#endregion

		#region IWorkspaceController pass-through methods

		/// <summary>
		/// Read-only properties in this region forward to the wrapped controller without logging,
		/// so reads never appear in the recording.
		/// </summary>
		public Level CurrentLevel
		{
			get { return _wc.CurrentLevel; }
		}

		public SKT_OP_ID CurrentOpType
		{
			get { return _wc.CurrentOpType; }
		}

		public bool CurrentStructureIsExisting
		{
			get { return _wc.CurrentStructureIsExisting; }
		}

		public string CurrentStructureName
		{
			get { return _wc.CurrentStructureName; }
		}

		public bool DistoEnabled
		{
			get { return _wc.DistoEnabled; }
		}

		/// <summary>
		/// Always the document of the current _wc, which is what RecordInit serializes and
		/// EndRecording snapshots.
		/// </summary>
		public Document Doc
		{
			get { return _wc.Doc; }
		}

		public DocumentPreferences DocPrefs
		{
			get { return _wc.DocPrefs; }
		}

		/// <summary>
		/// The host that RecordInit uses to gather line items.
		/// </summary>
		public IHost IHost
		{
			get { return _wc.IHost; }
		}

		public bool IsCropDone
		{
			get { return _wc.IsCropDone; }
		}

		public bool IsMetric
		{
			get { return _wc.IsMetric; }
		}

		public bool IsMultiSelectMode
		{
			get { return _wc.IsMultiSelectMode; }
		}

		public bool ShouldDisplayUnderlay
		{
			get { return _wc.ShouldDisplayUnderlay; }
		}

		public bool AnimationStarted
		{
			get { return _wc.AnimationStarted; }
		}

		public StateVariables StateVars
		{
			get { return _wc.StateVars; }
		}

		public bool TabletMode
		{
			get { return _wc.TabletMode; }
		}

		public bool ViewIs3D
		{
			get { return _wc.ViewIs3D; }
		}

		/// <summary>
		/// Its setter forwards without logging, unlike the setters in the next region.
		/// </summary>
		public bool SendLineItemLossMessage
		{
			get { return _wc.SendLineItemLossMessage; }
			set { _wc.SendLineItemLossMessage = value;}
		}	
		
		public bool ViewIsElevation
		{
			get { return _wc.ViewIsElevation; }

		}

		public bool ViewIsPlan
		{
			get { return _wc.ViewIsPlan; }
		}

		public bool ViewIsSuperDetail
		{
			get { return _wc.ViewIsSuperDetail; }
		}

		#region Get-Set properties

		public bool IsExtLevelSelected
		{
			get { return _wc.IsExtLevelSelected; }
		}

		public bool HasManualRollCuts
		{
			get { return _wc.HasManualRollCuts; }
		}

		/// <summary>
		/// Setters in this region log the new value first and then assign it on the controller;
		/// getters are not logged. MethodInfo.GetCurrentMethod inside a setter returns the set_
		/// accessor, so the entry names that accessor rather than the property.
		/// </summary>
		public AerialSketchInterface ASV2Int
		{
			get
			{
				return _wc.ASV2Int;
			}
			set
			{
				_recorder.Record(MethodInfo.GetCurrentMethod(), value);
				_wc.ASV2Int = value;
			}
		}

		public long CroppedAnnoRectID
		{
			get
			{
				return _wc.CroppedAnnoRectID;
			}
			set
			{
				_recorder.Record(MethodInfo.GetCurrentMethod(), value);
				_wc.CroppedAnnoRectID = value;
			}
		}

		public int CurrentObliqueImageID
		{
			get
			{
				return _wc.CurrentObliqueImageID;
			}
			set
			{
				_recorder.Record(MethodInfo.GetCurrentMethod(), value);
				_wc.CurrentObliqueImageID = value;
			}
		}

		public bool DisplayThirdPartyRoofSymbol
		{
			get
			{
				return _wc.DisplayThirdPartyRoofSymbol;
			}
		}

		public string DocCode
		{
			get
			{
				return _wc.DocCode;
			}
			set
			{
				_recorder.Record(MethodInfo.GetCurrentMethod(), value);
				_wc.DocCode = value;
			}
		}

		/// <summary>
		/// The engine object itself is passed to the recorder as the logged value.
		/// </summary>
		public RenderEngine Engine
		{
			get
			{
				return _wc.Engine;
			}
			set
			{
				_recorder.Record(MethodInfo.GetCurrentMethod(), value);
				_wc.Engine = value;
			}
		}

		public bool IsAltMode
		{
			get
			{
				return _wc.IsAltMode;
			}
			set
			{
				_recorder.Record(MethodInfo.GetCurrentMethod(), value);
				_wc.IsAltMode = value;
			}
		}

		public bool IsBusy
		{
			get
			{
				return _wc.IsBusy;
			}
			set
			{
				_recorder.Record(MethodInfo.GetCurrentMethod(), value);
				_wc.IsBusy = value;
			}
		}

		public bool IsCopyMode
		{
			get
			{
				return _wc.IsCopyMode;
			}
			set
			{
				_recorder.Record(MethodInfo.GetCurrentMethod(), value);
				_wc.IsCopyMode = value;
			}
		}

		public bool IsMultiSelectByDefault
		{
			get
			{
				return _wc.IsMultiSelectByDefault;
			}
			set
			{
				_recorder.Record(MethodInfo.GetCurrentMethod(), value);
				_wc.IsMultiSelectByDefault = value;
			}
		}

		/// <summary>
		/// Turning playback on or off is logged like the other setters in this region.
		/// </summary>
		public bool IsPlaybackOn
		{
			get
			{
				return _wc.IsPlaybackOn;
			}
			set
			{
				_recorder.Record(MethodInfo.GetCurrentMethod(), value);
				_wc.IsPlaybackOn = value;
			}
		}

		public bool IsRecordingOn
		{
			get
			{
				// this is meant to signal that the recording flag knows the truth about whether this is being recorded.
				return _wc.IsRecordingOn;
			}
			// The only setter in this region that is not logged; the flag is stored on the wrapped
			// controller, not on the wrapper.
			set
			{
				// this is meant to signal that the recording flag knows the truth about whether this is being recorded.
				// Therefore, we need to be able to set the flag, since it is set to false when the EndRecording is called.
				_wc.IsRecordingOn = value;
			}
		}

		public bool IsShiftMode
		{
			get
			{
				return _wc.IsShiftMode;
			}
			set
			{
				_recorder.Record(MethodInfo.GetCurrentMethod(), value);
				_wc.IsShiftMode = value;
			}
		}

		public bool IsUndoingInAerial
		{
			get
			{
				return _wc.IsUndoingInAerial;
			}
			set
			{
				_recorder.Record(MethodInfo.GetCurrentMethod(), value);
				_wc.IsUndoingInAerial = value;
			}
		}

		public Sketch.Sys.Rect PadRect
		{
			get
			{
				return _wc.PadRect;
			}
			set
			{
				_recorder.Record(MethodInfo.GetCurrentMethod(), value);
				_wc.PadRect = value;
			}
		}

		public bool ReadOnly
		{
			get
			{
				return _wc.ReadOnly;
			}
			set
			{
				_recorder.Record(MethodInfo.GetCurrentMethod(), value);
				_wc.ReadOnly = value;
			}
		}

		public SplitScreen ScreenSplitMode
		{
			get
			{
				return _wc.ScreenSplitMode;
			}
			set
			{
				_recorder.Record(MethodInfo.GetCurrentMethod(), value);
				_wc.ScreenSplitMode = value;
			}
		}

		public bool SkipUpdate
		{
			get
			{
				return _wc.SkipUpdate;
			}
			set
			{
				_recorder.Record(MethodInfo.GetCurrentMethod(), value);
				_wc.SkipUpdate = value;
			}
		}

		public SketchMode SkMode
		{
			get
			{
				return _wc.SkMode;
			}
			set
			{
				_recorder.Record(MethodInfo.GetCurrentMethod(), value);
				_wc.SkMode = value;
			}
		}

		public string TabText
		{
			get
			{
				return _wc.TabText;
			}
			set
			{
				_recorder.Record(MethodInfo.GetCurrentMethod(), value);
				_wc.TabText = value;
			}
		}

		public bool ViewIs3D2D
		{
			get
			{
				return _wc.ViewIs3D2D;
			}
			set
			{
				_recorder.Record(MethodInfo.GetCurrentMethod(), value);
				_wc.ViewIs3D2D = value;
			}
		}

		// Not yet recorded properties

		public bool HasPerimeter
		{
			// HasPerimeter, LastZoom and SelectPrim are plain auto-properties on the wrapper. They
			// are neither logged nor forwarded, so their values are separate from anything the
			// controller holds.
			get;
			set;
		}

		public double LastZoom
		{
			get;
			set;
		}

		public SelBase SelectPrim
		{
			get;
			// SelectPrim can be assigned only from inside this class.
			private set;
		}

		public int WireAreaID
		{
			get
			{
				return _wc.WireAreaID;
			}
			set
			{
				_recorder.Record(MethodInfo.GetCurrentMethod(), value);
				_wc.WireAreaID = value;
			}
		}

		public WrapDocument WrapDoc
		{
			get
			{
				return _wc.WrapDoc;
			}
			set
			{
				_recorder.Record(MethodInfo.GetCurrentMethod(), value);
				_wc.WrapDoc = value;
			}
		}

		public bool ZoomExtentOnNewDoc
		{
			get
			{
				return _wc.ZoomExtentOnNewDoc;
			}
			set
			{
				_recorder.Record(MethodInfo.GetCurrentMethod(), value);
				_wc.ZoomExtentOnNewDoc = value;
			}
		}

		/// <summary>
		/// These four document and level indices are also stored only on the wrapper and never
		/// reach the wrapped controller.
		/// </summary>
		public int CurrentSketchDocIndex { get; set; }

		public long CurrentSketchLevelID { get; set; }

		public int PrevSketchDocIndex { get; set; }

		public long PrevSketchLevelID { get; set; }

		/// <summary>
		/// Tab-selection state is read-only and forwarded without logging.
		/// </summary>
		public bool IsValbenixItemsTabSelected
        {
			get
			{
				return _wc.IsValbenixItemsTabSelected;
			}
		}

		public bool IsImageInspectionTabSelected
		{
			get
			{
				return _wc.IsImageInspectionTabSelected;
			}
		}

		public bool CanValbenixItemsRedo
		{
			get
			{
				return _wc.CanValbenixItemsRedo;
			}
			set
			{
				_recorder.Record(MethodInfo.GetCurrentMethod(), value);
				_wc.CanValbenixItemsRedo = value;
			}
		}

		public bool CanValbenixItemsUndo
		{
			get
			{
				return _wc.CanValbenixItemsUndo;
			}
			set
			{
				_recorder.Record(MethodInfo.GetCurrentMethod(), value);
				_wc.CanValbenixItemsUndo = value;
			}
		}

		public bool HasValbenixItemFilters
		{
			get
			{
				// The doubled semicolon is an empty statement; the getter simply returns the
				// controller's value.
				return _wc.HasValbenixItemFilters; ;
			}
			set
			{
				_recorder.Record(MethodInfo.GetCurrentMethod(), value);
				_wc.HasValbenixItemFilters = value;
			}
		}

		public bool ValbenixItemsConflictResNeeded
		{
			get
			{
				return _wc.ValbenixItemsConflictResNeeded;
			}
			set
			{
				_recorder.Record(MethodInfo.GetCurrentMethod(), value);
				_wc.ValbenixItemsConflictResNeeded = value;
			}
		}

		public List<string> ValbenixItemsTip
		{
			get
			{
				return _wc.ValbenixItemsTip;
			}
			set
			{
				_recorder.Record(MethodInfo.GetCurrentMethod(), value);
				_wc.ValbenixItemsTip = value;
			}
		}

		/// <summary>
		/// The logger is held on the wrapper and is not passed to the wrapped controller.
		/// </summary>
		public ISketchLogger Logger { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// Methods in this region log the current method and their arguments before forwarding, so
		/// the log follows call order and keeps a call even when the controller then throws.
		/// MethodInfo.GetCurrentMethod returns the exact overload, which keeps families such as
		/// SetCurrentLevel apart in the log.
		/// </summary>
		public void AdvanceCurrentOpToolTipIndex(TipBoxType type)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), type);
			_wc.AdvanceCurrentOpToolTipIndex(type);
		}

		public int CloseCurrentTip(TipBoxType type)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), type);
			// The controller's return value is passed back to the caller but not logged; only the
			// inputs are recorded.
			return _wc.CloseCurrentTip(type);
		}

		public void FlooringCutsDialogImport(Object matGroup)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), matGroup);
			_wc.FlooringCutsDialogImport(matGroup);
		}

		public bool FlooringCutsDialogExport(List<Object> matGroups)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), matGroups);
			return _wc.FlooringCutsDialogExport(matGroups);
		}

		public void TurnOffDimensionedDialogFlagsForSelected()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.TurnOffDimensionedDialogFlagsForSelected();
		}
        
        public bool CurrentEditOpContextMenu(UIInfo info)
        {
            _recorder.Record(MethodInfo.GetCurrentMethod(), info);
            return _wc.CurrentEditOpContextMenu(info);
        }

        public void CurrentEditOpDoubleClick(UIInfo info)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), info);
            _wc.CurrentEditOpDoubleClick(info);
        }

        public bool CurrentEditOpHasScopeOrPhotoLoaded()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
            return _wc.CurrentEditOpHasScopeOrPhotoLoaded();
        }

        public bool CurrentEditOpIsPaste()
        {
            _recorder.Record(MethodInfo.GetCurrentMethod());
            return _wc.CurrentEditOpIsPaste();
        }

        /// <summary>
        /// Both the UI info and the message ID are logged for key events.
        /// </summary>
        public bool CurrentEditOpKeyDown(UIInfo info, MESSAGE_ID msg)
        {
            _recorder.Record(MethodInfo.GetCurrentMethod(), info, msg);
            return _wc.CurrentEditOpKeyDown(info, msg);
        }

        public void CurrentEditOpKeyUp(UIInfo info, MESSAGE_ID msg)
        {
            _recorder.Record(MethodInfo.GetCurrentMethod(), info, msg);
            _wc.CurrentEditOpKeyUp(info, msg);
        }

        public void CurrentEditOpLButtonDown(UIInfo info)
        {
            _recorder.Record(MethodInfo.GetCurrentMethod(), info);
            _wc.CurrentEditOpLButtonDown(info);
        }

        public void CurrentEditOpLButtonUp(UIInfo info)
        {
            _recorder.Record(MethodInfo.GetCurrentMethod(), info);
            _wc.CurrentEditOpLButtonUp(info);
        }

        public void CurrentEditOpMouseEnter(UIInfo info)
        {
            _recorder.Record(MethodInfo.GetCurrentMethod(), info);
            _wc.CurrentEditOpMouseEnter(info);
        }

        public void CurrentEditOpMouseLeave(UIInfo info)
        {
            _recorder.Record(MethodInfo.GetCurrentMethod(), info);
            _wc.CurrentEditOpMouseLeave(info);
        }

        /// <summary>
        /// Every mouse move gets its own entry, so the log grows with pointer movement.
        /// </summary>
        public void CurrentEditOpMouseMove(UIInfo info)
        {
            _recorder.Record(MethodInfo.GetCurrentMethod(), info);
            _wc.CurrentEditOpMouseMove(info);
        }

        /// <summary>
        /// Paint calls are logged as well, each with its UIInfo.
        /// </summary>
        public void CurrentEditOpPaint(UIInfo info)
        {
            _recorder.Record(MethodInfo.GetCurrentMethod(), info);
            _wc.CurrentEditOpPaint(info);
        }

        public void CurrentEditOpRButtonDown(UIInfo info)
        {
            _recorder.Record(MethodInfo.GetCurrentMethod(), info);
            _wc.CurrentEditOpRButtonDown(info);
        }

        public void CurrentEditOpTimer(UIInfo info)
        {
            _recorder.Record(MethodInfo.GetCurrentMethod(), info);
            _wc.CurrentEditOpTimer(info);
        }

		/// <summary>
		/// Only newValue and newLockOption go into the log; trial is passed to the controller
		/// alone.
		/// </summary>
		public void CurrentEditOpUpdateMeasurement(double newValue, LockOptions newLockOption, bool trial)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), newValue, newLockOption);
			_wc.CurrentEditOpUpdateMeasurement(newValue, newLockOption, trial);
		}

		public void ToggleEditMsrSide()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.ToggleEditMsrSide();
		}

		public void CurrentEditOpConfirmMeasurement()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.CurrentEditOpConfirmMeasurement();
		}

		public void CurrentEditOpCancelMeasurement()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.CurrentEditOpCancelMeasurement();
		}

		public void CurrentEditOpStartEditMeasurement()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.CurrentEditOpStartEditMeasurement();
		}

		public void CurrentEditOpViewChanged(UIInfo info)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), info);
			_wc.CurrentEditOpViewChanged(info);
		}
		public void ResetMeasurements()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.ResetMeasurements();
		}

		public void SetCopyExisting(bool copy)
        {
            _recorder.Record(MethodInfo.GetCurrentMethod(), copy);
            _wc.SetCopyExisting(copy);
        }

        public void HandleCopyCutOrDelete(MESSAGE_ID message)
        {
            _recorder.Record(MethodInfo.GetCurrentMethod(), message);
            _wc.HandleCopyCutOrDelete(message);
        }

        /// <summary>
        /// Queries like this one are still logged, unlike IsMessageAvailable and IsMessageValid
        /// further down.
        /// </summary>
        public bool ShouldCopyFromExisting()
        {
            _recorder.Record(MethodInfo.GetCurrentMethod());
            return _wc.ShouldCopyFromExisting();
        }

		public void CopyUnderlayFromExisting()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.CopyUnderlayFromExisting();

		}
        public void ToggleDebugFlag(DEBUG_FLAGS flag)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), flag);
            _wc.ToggleDebugFlag(flag);
        }

        public bool DebugFlagOn(DEBUG_FLAGS flag)
        {
            _recorder.Record(MethodInfo.GetCurrentMethod(), flag);
            return _wc.DebugFlagOn(flag);
        }

        /// <summary>
        /// GetDoc is logged, while the Doc property reads the controller without a log entry.
        /// </summary>
        public Document GetDoc()
        {
            _recorder.Record(MethodInfo.GetCurrentMethod());
            return _wc.GetDoc();
        }

        public GroupingElement GetDocGroupingElement()
        {
            _recorder.Record(MethodInfo.GetCurrentMethod());
            return _wc.GetDocGroupingElement();
        }

		public bool ResetEditHandles()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			return _wc.ResetEditHandles();
		}

		public EHContainer GetEditHandles()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			return _wc.GetEditHandles();
		}

		public void FinishEditAndSelect()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.FinishEditAndSelect();
		}

		public EditHandle GetActiveEditHandle()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			return _wc.GetActiveEditHandle();
		}

		public void EditMeasurement(PointD location, double initalValue, LockOptions lockOption)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), location, initalValue, lockOption);
			_wc.EditMeasurement(location, initalValue, lockOption);
		}

		public void AddEditHandles(EHInfos ehInfos)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), ehInfos);
			_wc.AddEditHandles(ehInfos);
		}

		public void SetUnderlayViewOptions(bool auto, bool on, long id)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), auto, on, id);
			_wc.SetUnderlayViewOptions(auto, on, id);
		}

		public bool UseExistingProposed()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			return _wc.UseExistingProposed();
		}

		/// <summary>
		/// The whole image byte array is passed to the recorder along with its size, scale,
		/// provider and position arguments.
		/// </summary>
		public void SetImportedUnderlay(Byte[] imageBytes, int imageWidth, int imageHeight, double skuPerPixelX, double skuPerPixelY, bool isAerial, string providerID, int origProjImageID, 
			PointD iconPos, bool centerImage)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), imageBytes, imageWidth, imageHeight, skuPerPixelX, skuPerPixelY, isAerial, providerID, origProjImageID, iconPos, centerImage);
			_wc.SetImportedUnderlay(imageBytes, imageWidth, imageHeight, skuPerPixelX, skuPerPixelY, isAerial, providerID, origProjImageID, iconPos, centerImage);
		}

		public void DoUpdateUnderlayCombo()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.DoUpdateUnderlayCombo();
		}

		public bool HasAerialUnderlayImage()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			return _wc.HasAerialUnderlayImage();
		}

		/// <summary>
		/// The shorter overload without icon position and centering; it is logged as its own
		/// method.
		/// </summary>
		public void SetImportedUnderlay(Byte[] imageBytes, int imageWidth, int imageHeight, double skuPerPixelX, double skuPerPixelY, bool isAerial, string providerID, Int32 origProjImageID)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), imageBytes, imageWidth, imageHeight, skuPerPixelX, skuPerPixelY, isAerial, providerID, origProjImageID);
			_wc.SetImportedUnderlay(imageBytes, imageWidth, imageHeight, skuPerPixelX, skuPerPixelY, isAerial, providerID, origProjImageID);
		}

		public void RemoveDeletedImagesCorrespondenceData(List<Object> data)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), data);
			_wc.RemoveDeletedImagesCorrespondenceData(data);
		}

		/// <summary>
		/// Each LoadStylusWithImage overload logs itself and forwards to the matching controller
		/// overload.
		/// </summary>
		public void LoadStylusWithImage(int index)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), index);
			_wc.LoadStylusWithImage(index);
        }

		public void LoadStylusWithImage(int index, int objID)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), index, objID);
			_wc.LoadStylusWithImage(index, objID);
		}

		public void LoadStylusWithImage(int index, int extraIndex, int objID)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), index, extraIndex, objID);
			_wc.LoadStylusWithImage(index, extraIndex, objID);
		}

		public AnnoRectNew GetAerialWorkingAnnoRect()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			return _wc.GetAerialWorkingAnnoRect();
		}

		public bool IsModeOn(MESSAGE_ID id)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), id);
			return _wc.IsModeOn(id);
		}

        public bool IsModeOn(MESSAGE_ID id, List<Object> data)
        {
            _recorder.Record(MethodInfo.GetCurrentMethod(), id, data);
            return _wc.IsModeOn(id, data);
        }

		public bool IsValidPath(IDs path)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), path);
			return _wc.IsValidPath(path);
		}

		public void ToggleFullscreenMode()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.ToggleFullscreenMode();
		}

		public void UpdateLevelsWithLevelPropData(List<LevelPropData> levelData)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), levelData);
			_wc.UpdateLevelsWithLevelPropData(levelData);
		}

		/// <summary>
		/// Each SetCurrentLevel overload forwards to the controller overload with the same
		/// parameters, not to a shorter overload on this wrapper, so one call gives exactly one
		/// entry.
		/// </summary>
		public bool SetCurrentLevel(Int64 levID)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), levID);
			return _wc.SetCurrentLevel(levID);
		}

		public bool SetCurrentLevel(Int64 levID, bool elevSelect)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), levID, elevSelect);
			return _wc.SetCurrentLevel(levID, elevSelect);
		}

		public bool SetCurrentLevel(Int64 levID, bool elevSelect, bool forceUpdate)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), levID, elevSelect, forceUpdate);
			return _wc.SetCurrentLevel(levID, elevSelect, forceUpdate);
		}

		public bool SetCurrentLevel(Int64 levID, bool elevSelect, bool forceUpdate, bool updateLevelsTab)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), levID, elevSelect, forceUpdate, updateLevelsTab);
			return _wc.SetCurrentLevel(levID, elevSelect, forceUpdate, updateLevelsTab);
		}

		public bool SetCurrentLevel(Int64 levID, bool elevSelect, bool forceUpdate, bool updateLevelsTab, bool canOmitSave)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), levID, elevSelect, forceUpdate, updateLevelsTab, canOmitSave);
			return _wc.SetCurrentLevel(levID, elevSelect, forceUpdate, updateLevelsTab, canOmitSave);
		}

		public void SetCurrentLevelToObjectLevel(Base objPtr)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), objPtr);
			_wc.SetCurrentLevelToObjectLevel(objPtr);
		}

		public ObservableCollection<LevelPropData> GetObservableLevelPropData()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			return _wc.GetObservableLevelPropData();
		}

		public List<LevelPropData> GetLevelPropData()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			return _wc.GetLevelPropData();
		}

		public Level GetCurrentLevel()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			return _wc.GetCurrentLevel();
		}

		/// <summary>
		/// The level ID is logged before the controller acts on it, so the entry is present whether
		/// the delete returns true or false.
		/// </summary>
		public bool DelLevel(Int64 levelID)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), levelID);
			return _wc.DelLevel(levelID);
		}

		public void ChangeLevel(uint grpID)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), grpID);
			_wc.ChangeLevel(grpID);
		}

		public void ToggleDisplayAllLevels()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.ToggleDisplayAllLevels();
		}

		public void SetDisplayAllLevels(bool displayAll)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), displayAll);
			_wc.SetDisplayAllLevels(displayAll);
		}

		public Level GetExteriorLevel()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			return _wc.GetExteriorLevel();
		}
		public void LoadRecentTemplate(int index)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), index);
			_wc.LoadRecentTemplate(index);
		}

		public void LoadScope(ISketchTransferItemDoc mainItem, List<ISketchTransferItemDoc> relatedItems)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), mainItem, relatedItems);
			_wc.LoadScope(mainItem, relatedItems);
		}

		public void LoadStylusWithItem(bool doubleClick, ISketchTransferItemDoc trItem)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), doubleClick, trItem);
			_wc.LoadStylusWithItem(doubleClick, trItem);
		}

		public void SetSkyNetFlag(SysCore.DisplayFlagsExt flag, bool set)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), flag, set);
			_wc.SetSkyNetFlag(flag, set);
		}

		public void SendSketchMessage(MESSAGE_ID message)
        {
			// In Cad and Roof mode, the UI has to keep track of what tool it is in.  So when certain messages are
			// sent, we need to go through the UI and not directly to the controller.  We have decided that these
			// messages are not important when playing back.
			if (IsUIRecorderMessage(message))
			{
				// These messages reach the controller without a log entry. If the controller
				// raises UINotify while handling them, those notifications are still logged by
				// RecordNotificationEvent.
				_wc.SendSketchMessage(message);
				return;
			}
			_recorder.Record(MethodInfo.GetCurrentMethod(), message);
			_wc.SendSketchMessage(message);
        }

		/// <summary>
		/// Lists the four messages that skip logging in both SendSketchMessage overloads. For
		/// example, HANDLE_CAD_MODE returns true and is forwarded without a log entry, while any
		/// other ID returns false and is logged.
		/// </summary>
		private static bool IsUIRecorderMessage(MESSAGE_ID message)
		{
			switch (message)
			{
                case MESSAGE_ID.INDUSTRY_MODE:
                case MESSAGE_ID.CAD_RECENT_TEMPLATE:
                case MESSAGE_ID.HANDLE_CAD_MODE:

                case MESSAGE_ID.EDT_SECOND_TRIP__LAST_COPY_PASTE_TYPE__BUSI:

					return true;
			}
			return false;
		}

		/// <summary>
		/// Uses the same bypass as the one-argument overload; otherwise the data list is logged
		/// together with the message.
		/// </summary>
		public bool SendSketchMessage(MESSAGE_ID message, List<Object> data)
        {
			// In Cad and Roof mode, the UI has to keep track of what tool it is in.  So when certain messages are
			// sent, we need to go through the UI and not directly to the controller.  We have decided that these
			// messages are not important when playing back.
			if (IsUIRecorderMessage(message))
			{
				return _wc.SendSketchMessage(message, data);
			}
			_recorder.Record(MethodInfo.GetCurrentMethod(), message, data);
			return _wc.SendSketchMessage(message, data);
        }

        /// <summary>
        /// The availability and validity checks in the next four methods forward without logging.
        /// </summary>
        public bool IsMessageAvailable(MESSAGE_ID id)
        {
            return _wc.IsMessageAvailable(id);
        }

        public bool IsMessageAvailable(MESSAGE_ID id, List<string> data)
        {
            return _wc.IsMessageAvailable(id, data);
        }

        public bool IsMessageValid(MESSAGE_ID id)
        {
            return _wc.IsMessageValid(id);
        }

        public bool IsMessageValid(MESSAGE_ID id, List<Object> data)
        {
            return _wc.IsMessageValid(id, data);
        }

		/// <summary>
		/// Unlike the availability checks, fetching message data is logged.
		/// </summary>
		public List<Object> GetMessageData(MESSAGE_ID message)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), message);
			return _wc.GetMessageData(message);
        }

		public GroupingElementCollection GetSelectedMainGroups()
        {
            _recorder.Record(MethodInfo.GetCurrentMethod());
			return _wc.GetSelectedMainGroups();
        }

        public bool GroupExists(int grpID)
        {
            _recorder.Record(MethodInfo.GetCurrentMethod(), grpID);
            return _wc.GroupExists(grpID);
        }

        public StringBuilder GetGroupMarks()
        {
            _recorder.Record(MethodInfo.GetCurrentMethod());
            return _wc.GetGroupMarks();
        }

        public Base SelectObjForContextMenu(UIInfo info)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), info);
            return _wc.SelectObjForContextMenu(info);
        }

		public Groups GetGroups(List<int> groupIds)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), groupIds);
			return _wc.GetGroups(groupIds);
        }

		public void SelectGroups(List<uint> data)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), data);
			_wc.SelectGroups(data);
        }

		public void ResetEditOp()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.ResetEditOp();
		}

		public void ResetEditOp(EditOp pNextOp)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), pNextOp);
			_wc.ResetEditOp(pNextOp);
		}

		public void ResetEditOp(EditOp pNextOp, int idCursor)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), pNextOp, idCursor);
			_wc.ResetEditOp(pNextOp, idCursor);
		}

		public void ResetEditOp(EditOp pNextOp, Int32 idCursor, bool finishPrev)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), pNextOp, idCursor, finishPrev);
			_wc.ResetEditOp(pNextOp, idCursor, finishPrev);
		}

		/// <summary>
		/// Saves the current manual roof changes and wathces for the roof select op.  Resets the select
		/// edit op to get visual update.
		/// </summary>
		/// <param name="param">Parameters to record and play back</param>
		public void CommitManualRoofChanges(SktID roofId, IManualRoofParameters param)
		{
			// Enters the shared path with recording set to true, so a direct call is logged.
			RecordOrPlaybackCommitManualRoofChanges(true, roofId, param);
		}

		/// <summary>
		/// Saves the current manual roof changes and wathces for the roof select op.  Resets the select
		/// edit op to get visual update.
		/// </summary>
		public void RecordOrPlaybackCommitManualRoofChanges(bool recording, SktID roofId, IManualRoofParameters param)
		{
			// The entry is logged against this RecordOrPlayback method with false in place of the
			// recording flag. When that entry is invoked again with its logged arguments, it
			// forwards to the controller without adding a second entry.
			if (recording)
			{
				_recorder.Record(MethodInfo.GetCurrentMethod(), false, roofId, param);
			}
			_wc.CommitManualRoofChanges(roofId, param);
		}

		/// <summary>
		/// Saves the current dormer roof changes and wathces for the roof select op.  Resets the select
		/// edit op to get visual update.
		/// </summary>
		/// <param name="param">Parameters to record and play back</param>
		public void CommitDormerRoofChanges(SktID roofId, DormerRoofParameters param)
		{
			// Same shared path as the manual roof commit, with recording set to true.
			RecordOrPlaybackCommitDormerRoofChanges(true, roofId, param);
		}

		/// <summary>
		/// Saves the current manual roof changes and wathces for the roof select op.  Resets the select
		/// edit op to get visual update.
		/// </summary>
		public void RecordOrPlaybackCommitDormerRoofChanges(bool recording, SktID roofId, DormerRoofParameters param)
		{
			if (recording)
			{
				// As in the manual roof variant, false is logged in place of the flag so that
				// invoking the logged entry does not log again.
				_recorder.Record(MethodInfo.GetCurrentMethod(), false, roofId, param);
			}
			_wc.CommitDormerRoofChanges(roofId, param);
		}

		/// <summary>
		/// Set the dormer properties in the adjust height dialog in the DormerSelectRoofEditOp with the new values.
		/// </summary>
		public void SetDormerProperties(double newEaveHeight, double newSlope, double newEaveOver, double newRakeOver)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), newEaveHeight, newSlope, newEaveOver, newRakeOver);
			_wc.SetDormerProperties(newEaveHeight, newSlope, newEaveOver, newRakeOver);
		}

		/// <summary>
		/// Get the selected roof and corresponding faces in the roof select edit op to show in the UI dialog.
		/// </summary>
		/// <returns>The paths to the roof faces to get heights</returns>
		public IDs GetRoofFacesToAdjustHeight()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			return _wc.GetRoofFacesToAdjustHeight();
		}

		/// <summary>
		/// Restarts the current edit op with the change to get the third-party roof.
		/// Also, gets the parameters need to create the third-party symbol and edit handles.
		/// </summary>
		/// <returns>True is successful, else false</returns>
		public bool GetThirdPartyRoof(int roofID, bool asWireFrame, bool isProperty, bool isInterior)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), roofID, asWireFrame, isProperty, isInterior);
			return _wc.GetThirdPartyRoof(roofID, asWireFrame, isProperty, isInterior);
		}

		public RoofWireFrame GetRoofWireFrame()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			return _wc.GetRoofWireFrame();
		}

		public Selections GetRoofWireFrameGroups()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			return _wc.GetRoofWireFrameGroups();
		}

		public StdRoof2 GetFirstSelectedRoof()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			return _wc.GetFirstSelectedRoof();
		}

		/// <summary>
		/// Find selected roof walls and adjust them to be the default wall height.
		/// </summary>
		public void ExtendRoofWallsByDefaultHeight()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.ExtendRoofWallsByDefaultHeight();
		}

		public void ScaleRoofs(double scale)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), scale);
			_wc.ScaleRoofs(scale);
		}

		/// <summary>
		/// Checks to see if AutoScroll is enabled and if we need to auto scroll
		/// </summary>
		/// <param name="info">The current EO UIInfo</param>
		public void CheckAutoScroll(UIInfo info)
		{
			// Logged as CheckAutoScroll but forwarded to the controller's CurrentEditOpMouseMove
			// with the same info.
			_recorder.Record(MethodInfo.GetCurrentMethod(), info);
			_wc.CurrentEditOpMouseMove(info);
		}

		/// <summary>
		/// Sends notifications to the UI to update the UI scrollbars, if any.
		/// </summary>
		public void DoUpdateScrollBars()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.DoUpdateScrollBars();
		}

		/// <summary>
		/// All twenty-one parameters are logged in declaration order.
		/// </summary>
		public Result AutoAddRoom(int shape, double height, double length, double width, double tallWallHeight, double peakHeight, double distanceToPeak, double openingHeight, double distanceToOpening, double distanceToRecess, double lengthA, double lengthB, double lengthC, double lengthD, double atticHeight, double atticWidth, double distanceToAttic, CeilingTypeID ceilingType, SktGroupingType groupingType, string dispName, bool positionRoom)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), shape, height, length, width, tallWallHeight, peakHeight, distanceToPeak, openingHeight, distanceToOpening, distanceToRecess, lengthA, lengthB, lengthC, lengthD, atticHeight, atticWidth, distanceToAttic, ceilingType, groupingType, dispName, positionRoom);
			return _wc.AutoAddRoom(shape, height, length, width, tallWallHeight, peakHeight, distanceToPeak, openingHeight, distanceToOpening, distanceToRecess, lengthA, lengthB, lengthC, lengthD,
				atticHeight, atticWidth, distanceToAttic, ceilingType, groupingType, dispName, positionRoom);
		}

		/// <summary>
		/// The async room-name request is forwarded without logging, and this wrapper never calls
		/// the callback itself.
		/// </summary>
		public void GetRoomNamesAsync(Action<Dictionary<string, SktGroupingType>> groupNameCallback)
        {
			_wc.GetRoomNamesAsync(groupNameCallback);
        }

		public Result SeparateRooms()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			return _wc.SeparateRooms();
		}

		public Walls GetSelectedExteriorWalls()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			return _wc.GetSelectedExteriorWalls();
		}

		public Result CombineRooms(bool warn)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), warn);
			return _wc.CombineRooms(warn);
		}

		public Polygons GetPolysFromSelection(List<string> badNames)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), badNames);
			return _wc.GetPolysFromSelection(badNames);
		}

		public void RefreshSelectPrim()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.RefreshSelectPrim();
		}

		/// <summary>
		/// Gets the selected object ID's and reselects those objects.
		/// </summary>
		public void ReSelect()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.ReSelect();
		}

		public void ReSelect(bool updateClient)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), updateClient);
			_wc.ReSelect(updateClient);
		}

		/// <summary>
		/// Rebuild the list of selected objects for update after a controller elevator move.
		/// </summary>
		public void ElevatorSelect(long levID, long unID)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), levID, unID);
			_wc.ElevatorSelect(levID, unID);
		}

		/// <summary>
		/// The new selection set object is logged as passed in, before the controller applies it.
		/// </summary>
		public bool SetSelections(Selections newSels)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), newSels);
			return _wc.SetSelections(newSels);
		}

		public bool IsSelected(long srchID)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), srchID);
			return _wc.IsSelected(srchID);
        }

		public bool IsSelected(long srchID, String subSelect)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), srchID, subSelect);
			return _wc.IsSelected(srchID, subSelect);
        }

		/// <summary>
		/// GetSelectedObjs
		/// </summary>
		public Base[] GetSelectedObjs()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			return _wc.GetSelectedObjs();
		}

		public PointD? GetSelectionPropertyHotspot()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			return _wc.GetSelectionPropertyHotspot();
		}

		public Selections GetSelections()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			return _wc.GetSelections();
		}

		public Base GetLastSelectedObject()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			return _wc.GetLastSelectedObject();
		}

		public void CopySelections(Selections copy)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), copy);
			_wc.CopySelections(copy);
		}

		public void ClearSelections()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.ClearSelections();
		}

		public void ClearSelections(bool delEditHandles)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), delEditHandles);
			_wc.ClearSelections(delEditHandles);
		}

		public void ClearSelections(bool delEditHandles, bool updateUI)
		{ 
			_recorder.Record(MethodInfo.GetCurrentMethod(), delEditHandles, updateUI);
			_wc.ClearSelections(delEditHandles, updateUI);
		}



		public void ValbenixItemsAddSelections(IEnumerable<int> ids)
		{ 
			_recorder.Record(MethodInfo.GetCurrentMethod(), ids);
			_wc.ValbenixItemsAddSelections(ids);
		}

		public void ValbenixItemsAddSelection(int id)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), id);
			_wc.ValbenixItemsAddSelection(id);
		}
		public void RemoveValbenixItemsAnnotation()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.RemoveValbenixItemsAnnotation();
		}

		public bool AddSelection(Base skObj)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), skObj);
			return _wc.AddSelection(skObj);
		}

		public bool AddSelection(Base skObj, Boolean updateUI)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), skObj, updateUI);
			return _wc.AddSelection(skObj, updateUI);
		}

		public bool AddSelection(Base skObj, Boolean updateUI, String subSelect)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), skObj, updateUI, subSelect);
			return _wc.AddSelection(skObj, updateUI, subSelect);
		}

		public void UpdateClientSelection()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.UpdateClientSelection();
		}

		public bool VerifySelections()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			return _wc.VerifySelections();
		}

		/// <summary>
		/// The six SendUINotification overloads are each logged as method calls. If the controller
		/// raises UINotify in response, those notifications are logged again as notification types,
		/// unless they are invalidate, cursor or tip-box notifications.
		/// </summary>
		public void SendUINotification(UIUpdateFlags flags)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), flags);
			_wc.SendUINotification(flags);
		}

		public void SendUINotification(UINotification notification)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), notification);
			_wc.SendUINotification(notification);
		}

		public void SendUINotification(UINotification notification, object data)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), notification, data);
			_wc.SendUINotification(notification, data);
		}

		public void SendUINotification(UIUpdateFlags flags, object data)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), flags, data);
			_wc.SendUINotification(flags, data);
		}

		public void SendUINotification(UINotification notification, UIUpdateFlags flags)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), notification, flags);
			_wc.SendUINotification(notification, flags);
		}

		public void SendUINotification(UINotification notification, UIUpdateFlags flags, object data)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), notification, flags, data);
			_wc.SendUINotification(notification, flags, data);
		}

		public void RunAlogorithms()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.RunAlogorithms();
		}

		public void SetClientRefresh()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.SetClientRefresh();
		}

		public void SetClientRefresh(Boolean refreshClient)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), refreshClient);
			_wc.SetClientRefresh(refreshClient);
		}

		public void SetModifierMode(bool isCtrl, bool isShift, bool isAlt)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), isCtrl, isShift, isAlt);
			_wc.SetModifierMode(isCtrl, isShift, isAlt);
		}

		public void ToggleExistingProposed()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.ToggleExistingProposed();
		}

		/// <summary>
		/// Logged with false for rec whatever the caller passed, while the controller receives the
		/// caller's rec. As with the roof commit methods, invoking the logged entry runs with rec
		/// false.
		/// </summary>
		public void RecordOrPlayPropertyChange(bool rec, Int64 oID, Property prop, UpdateType flags, List<Property> props)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), false, oID, prop, flags, props);
			_wc.RecordOrPlayPropertyChange(rec, oID, prop, flags, props);
		}

		public void UpdateAfterPropertyChange(Boolean didMainUpdateAlready, UpdateType updateFlags)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), didMainUpdateAlready, updateFlags);
			// Goes through this wrapper's own three-argument overload, so one call logs two
			// entries: this two-argument call and then the three-argument call with null IDs.
			UpdateAfterPropertyChange(didMainUpdateAlready, updateFlags, null);
		}

		public void UpdateAfterPropertyChange(Boolean didMainUpdateAlready, UpdateType updateFlags, IDs affectedIDs)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), didMainUpdateAlready, updateFlags, affectedIDs);
			_wc.UpdateAfterPropertyChange(didMainUpdateAlready, updateFlags, affectedIDs);
		}

		/// <summary>
		/// Undo-stack operations are each logged before forwarding. The Undo overloads log their
		/// flags, so Undo() and Undo(true) are separate entries.
		/// </summary>
		public void AddUndo()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.AddUndo();
		}

		public void ClearUndo()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.ClearUndo();
		}

		public void PopUndo()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.PopUndo();
		}

		public void Redo()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.Redo();
		}

		public void Undo()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.Undo();
		}

		public void Undo(bool resetEditOp)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), resetEditOp);
			_wc.Undo(resetEditOp);
		}

		public void Undo(bool resetEditOp, bool updateClient)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), resetEditOp, updateClient);
			_wc.Undo(resetEditOp, updateClient);
		}

		/// <summary>
		/// The viewport rectangle is logged before the controller applies it.
		/// </summary>
		public void SetViewPort(Sketch.Sys.Rect rect)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), rect);
			_wc.SetViewPort(rect);
		}

		public void SetViewPPI(int x, int y)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), x, y);
			_wc.SetViewPPI(x, y);
		}

		public void ViewChanged()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.ViewChanged();
		}

		public void ViewChanged(bool fakeMouseMove)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), fakeMouseMove);
			_wc.ViewChanged(fakeMouseMove);
		}

		public void ViewChanged(bool fakeMouseMove, bool restoreView)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), fakeMouseMove, restoreView);
			_wc.ViewChanged(fakeMouseMove, restoreView);
		}

		public void ViewChanged(bool fakeMouseMove, bool restoreView, bool viewPropsChanged)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), fakeMouseMove, restoreView, viewPropsChanged);
			_wc.ViewChanged(fakeMouseMove, restoreView, viewPropsChanged);
		}
		
		public void SaveView(String name)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), name);
			_wc.SaveView(name);
		}

        public void RefreshView()
        {
			_recorder.Record(MethodInfo.GetCurrentMethod());
            _wc.RefreshView();
        }

		public void LoadView(View loadView)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), loadView);
			_wc.LoadView(loadView);
		}

		/// <summary>
		/// The constructor and RecordInit also call this method when capturing the window state, so
		/// those captures add GetView entries.
		/// </summary>
		public View GetView()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			return _wc.GetView();
		}

		public View GetView(int viewID)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), viewID);
			return _wc.GetView(viewID);
		}
		
		public List<string> GetViewList()
        {
			_recorder.Record(MethodInfo.GetCurrentMethod());
			return _wc.GetViewList();
        }

		public void ChangeViewType(View.ViewType viewType)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), viewType);
			_wc.ChangeViewType(viewType);
		}

		/// <summary>
		/// Only msg is logged; updateLevelsTab is passed to the controller but does not appear in
		/// the entry.
		/// </summary>
		public void ChangeViewType(MESSAGE_ID msg, bool updateLevelsTab)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), msg);
			_wc.ChangeViewType(msg, updateLevelsTab);
        }

		/// <summary>
		/// Only the method is logged; the ids dictionary goes to the controller without being
		/// recorded.
		/// </summary>
		public void SetNonHoverHighlightObjIDs(Dictionary<long, string> ids)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.SetNonHoverHighlightObjIDs(ids);
		}

		public void StartAnimation()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.StartAnimation();
		}

		public void StopAnimation()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.StopAnimation();
		}

		public void RestartAnimation()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.RestartAnimation();
		}

		public Polygon GetBoundingPolyForObj(Int64 id, RenderEngine engine)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), id, engine);
			return _wc.GetBoundingPolyForObj(id, engine);
		}

		public void SetExtDisplayFlag(SysCore.DisplayFlagsExt flag, bool set)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), flag, set);
			_wc.SetExtDisplayFlag(flag, set);
		}

		
		/// <summary>
		/// The ref heights are logged with their values before the call; the values the controller
		/// writes back into them are not in the log.
		/// </summary>
		public bool AdjustRoofHeight(double newHeight, IDs path, ref double leftHeight, ref double rightHeight, ref double maxRidgeHeight, ref double minHeight)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), newHeight, path, leftHeight, rightHeight, maxRidgeHeight, minHeight);
			return _wc.AdjustRoofHeight(newHeight, path, ref leftHeight, ref rightHeight, ref maxRidgeHeight, ref minHeight);
        }

		/// <summary>
		/// Forwards first, because mainRoom is an out parameter that has no value until the
		/// controller returns. The entry then holds the room the controller produced, and the
		/// returned flag is not logged.
		/// </summary>
		public Boolean AreSelectedRoomsRelated(out Room mainRoom)
		{
			var rv =  _wc.AreSelectedRoomsRelated(out mainRoom);
			_recorder.Record(MethodInfo.GetCurrentMethod(), mainRoom);
			return rv;
		}

		public bool AreSelectedObjectsSameType()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			return _wc.AreSelectedObjectsSameType();
		}

		public void CommitAdjustRoofHeight(bool commit, IDs objPath)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), commit, objPath);
			_wc.CommitAdjustRoofHeight(commit, objPath);
        }

		public void CommitAdjustRoofHeight(bool commit, Sketch.Sys.IDs objs, double height, bool aboveElevation)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), commit, objs, height, aboveElevation);
			_wc.CommitAdjustRoofHeight(commit, objs, height, aboveElevation);
		}

        public void ConfigureEngine(RenderEngine pDrawEngine)
        {
            _recorder.Record(MethodInfo.GetCurrentMethod(), pDrawEngine);
            _wc.ConfigureEngine(pDrawEngine);
        }

        public void DrawDoc(RenderEngine engine)
        {
            _recorder.Record(MethodInfo.GetCurrentMethod(), engine);
            _wc.DrawDoc(engine);
        }

		public Boolean GenerateExteriorWalls(List<LevelData> levelData, Namespace nsCodes, List<String> badRoofNames)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), levelData, nsCodes, badRoofNames);
			return _wc.GenerateExteriorWalls(levelData, nsCodes, badRoofNames);
        }

		public Boolean GenerateRoomFromExSurfs(List<LevelData> levelData, Namespace nsCodes, List<String> badNames)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), levelData, nsCodes, badNames);
			return _wc.GenerateRoomFromExSurfs(levelData, nsCodes, badNames);
        }

		public void ResolveEngine()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.ResolveEngine();
		}

		/// <summary>
		/// Reads the controller's zoom, which is separate from the wrapper's LastZoom property.
		/// </summary>
		public double GetZoom()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			return _wc.GetZoom();
		}

		public void SetZoom(double zoom)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), zoom);
			_wc.SetZoom(zoom);
		}

		public void SetPinchPoint(Sketch.Sys.PointD pt)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), pt);
			_wc.SetPinchPoint(pt);
		}

		public void ClearFocusRect()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.ClearFocusRect();
		}

		public void PinchZoom(double zoomValue)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), zoomValue);
			_wc.PinchZoom(zoomValue);
		}

		public void SetPanPoint(Sketch.Sys.PointD panPoint)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), panPoint);
			_wc.SetPanPoint(panPoint);
		}

		public void Pan(Sketch.Sys.PointD point)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), point);
			_wc.Pan(point);
		}

		public void Scroll(UIInfo info)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), info);
			_wc.Scroll(info);
		}

		public void AutoScroll(UIInfo info)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), info);
			_wc.AutoScroll(info);
		}

		public bool InAutoScrollZone(UIInfo info)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), info);
			return _wc.InAutoScrollZone(info);
		}

		public void SetProperty(Property prop, Properties depProps)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), prop, depProps);
			_wc.SetProperty(prop, depProps);
		}

        public double GetLowestLevelElevation()
        {
            _recorder.Record(MethodInfo.GetCurrentMethod());
            return _wc.GetLowestLevelElevation();
        }

		public void UseNew3DNav(bool useIt)
        {
            _recorder.Record(MethodInfo.GetCurrentMethod(), useIt);
            _wc.UseNew3DNav(useIt);
        }

		public View.ViewType GetViewType()
        {
			_recorder.Record(MethodInfo.GetCurrentMethod());
			return _wc.GetViewType();
        }

		public bool LastPasteWasValid()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			return _wc.LastPasteWasValid();
		}

		/// <summary>
		/// The file name string is logged together with the ID and drop point.
		/// </summary>
		public void DropImageToCurrentLevel(int id, string file, PointD pt)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), id, file, pt);
			_wc.DropImageToCurrentLevel(id, file, pt);
        }

		public Group GetGroupForItemDrop(PointD pt)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), pt);
			return _wc.GetGroupForItemDrop(pt);
        }

		public Base GetSketchObject(UIInfo info)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), info);
			return _wc.GetSketchObject(info);
        }

		public bool IsClickInterior(UIInfo info, Base wall)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), info, wall);
			return _wc.IsClickInterior(info, wall);
        }

		public void SelectSurfaces(UIInfo info, Base wall, bool interior, bool all)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), info, wall, interior, all);
			_wc.SelectSurfaces(info, wall, interior, all);
        }

		public void AdjustViewTopLeft(double topOffset, double leftOffset)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), topOffset, leftOffset);
			_wc.AdjustViewTopLeft(topOffset, leftOffset);
        }

		public void SetViewTopLeft(double top, double left)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), top, left);
			_wc.SetViewTopLeft(top, left);
        }

		public void SetSelectedRoomCeilingToNonStd(UpdateType updateFlags)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), updateFlags);
			_wc.SetSelectedRoomCeilingToNonStd(updateFlags);
        }

		public Dictionary<string, SktGroupingType> GetRoomNames()
        {
			_recorder.Record(MethodInfo.GetCurrentMethod());
			return _wc.GetRoomNames();
        }

		public void UpdateExteriorWallThickness(Walls walls, double thickness)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), walls, thickness);
			_wc.UpdateExteriorWallThickness(walls, thickness);
        }

		public void ExportRoofAndReImport(bool asLines)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), asLines);
			_wc.ExportRoofAndReImport(asLines);
		}

		public PointD GetPropertiesDisplayPoint()
        {
			_recorder.Record(MethodInfo.GetCurrentMethod());
			return _wc.GetPropertiesDisplayPoint();
		}

		public void PasteText(string str)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), str);
			_wc.PasteText(str);
		}

		public void PasteSymbol(Symbol symbol)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), symbol);
			_wc.PasteSymbol(symbol);
		}

        public void ResetEditOpIfNotSelect()
        {
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.ResetEditOpIfNotSelect();
        }

		public void HandleLevelDelete()
        {
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.HandleLevelDelete();
        }

		public void RemoveExtraRoofAnnotations()
        {
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.RemoveExtraRoofAnnotations();
        }

		public void SetRoofAnnotation()
        {
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.SetRoofAnnotation();
        }

		public void UpdateValbenixItemsAnnotations()
        {
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.UpdateValbenixItemsAnnotations();
        }

		public void RemoveExtraValbenixItemsAnnotations()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.RemoveExtraValbenixItemsAnnotations();
		}

		public void SetValbenixItemsAnnotation()
        {
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.SetValbenixItemsAnnotation();
        }

		public List<AnnoRectNew> GetAerialAnnoRects()
        {
			_recorder.Record(MethodInfo.GetCurrentMethod());
			return _wc.GetAerialAnnoRects();
        }

		public bool CheckFlooring()
        {
			_recorder.Record(MethodInfo.GetCurrentMethod());
			return _wc.CheckFlooring();
        }

		public bool CheckSelectionForFlooring()
        {
			_recorder.Record(MethodInfo.GetCurrentMethod());
			return _wc.CheckSelectionForFlooring();
        }

		public bool CanSaveSelected()
        {
			_recorder.Record(MethodInfo.GetCurrentMethod());
			return _wc.CanSaveSelected();
        }

		public GroupingElementCollection GetSelectedGrpElems()
        {
			_recorder.Record(MethodInfo.GetCurrentMethod());
			return _wc.GetSelectedGrpElems();
        }

		public void ZoomSeletion()
        {
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.ZoomSeletion();
        }

        /// <summary>
        /// The five sizes are logged in parameter order: workspace height and width, picker height
        /// and width, then toolbar height.
        /// </summary>
        public void WorkspacePickerSizeUpdated(int workspaceHeight, int workspaceWidth, int pickerHeight, int pickerWidth, int toolbarHeight)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), workspaceHeight, workspaceWidth, pickerHeight, pickerWidth, toolbarHeight);
			_wc.WorkspacePickerSizeUpdated(workspaceHeight, workspaceWidth, pickerHeight, pickerWidth, toolbarHeight);
        }

		/// <summary>
		/// The two-argument overload; its entry is separate from the three-argument overload that
		/// takes the trial flag.
		/// </summary>
		public void CurrentEditOpUpdateMeasurement(double newValue, LockOptions newLockOption)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), newValue, newLockOption);
			_wc.CurrentEditOpUpdateMeasurement(newValue, newLockOption);
		}

		public void ZoomToTypes(TypeIDs types, bool getDerived)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), types, getDerived);
			_wc.ZoomToTypes(types, getDerived);
		}

		public void UpdateRoofAnnotations()
        {
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.UpdateRoofAnnotations();
        }

		public void RemoveRoofAnnotation()
        {
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.RemoveRoofAnnotation();
        }

		public void OperationFinished()
        {
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.OperationFinished();
        }

		public List<LevelInfo> GetSortedLevelInfo()
        {
			_recorder.Record(MethodInfo.GetCurrentMethod());
			return _wc.GetSortedLevelInfo();
        }

		public List<object> GetLevelInfos()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			return _wc.GetLevelInfos();
		}

		public void UpdateAlgorithms()
        {
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.UpdateAlgorithms();
        }

		public void UpdateFlooring()
        {
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.UpdateFlooring();
        }

		public void ValbenixItemsRemoveSelection(int id)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), id);
			_wc.ValbenixItemsRemoveSelection(id);
        }

		public bool RemoveSelection(Base skObj)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), skObj);
			return _wc.RemoveSelection(skObj);
        }

		public bool RemoveSelection(Base skObj, bool updateUI)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), skObj, updateUI);
			return _wc.RemoveSelection(skObj, updateUI);
        }

		public bool RemoveSelection(Base skObj, bool updateUI, string subSelect)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), skObj, updateUI, subSelect);
			return _wc.RemoveSelection(skObj, updateUI, subSelect);
        }

		public void SelectObj(Base skObj)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), skObj);
			_wc.SelectObj(skObj);
        }

		/// <summary>
		/// clearSelection defaults to true and is logged with its actual value, so a call that
		/// omits it is recorded with true.
		/// </summary>
		public void SelectObjs(Bases skObjs, bool clearSelection = true)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), skObjs, clearSelection);
			_wc.SelectObjs(skObjs, clearSelection);
        }

		/// <summary>
		/// Removes a list of sketch objects from the current selections.
		/// </summary>
		public void RemoveObjsFromSelection(Bases skObjs)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), skObjs);
			_wc.RemoveObjsFromSelection(skObjs);
        }

		public void ConfigureCorrespondenceView()
        {
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.ConfigureCorrespondenceView();
        }

		public void ChangeCorrespondenceImage(int imageID)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), imageID);
			_wc.ChangeCorrespondenceImage(imageID);
        }

		public void AddObjToScripter(int objId)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), objId);
			_wc.AddObjToScripter(objId);
		}

		public void ValbenixItemsDeleteObjById(int objId)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), objId);
			_wc.ValbenixItemsDeleteObjById(objId);
		}

		public void LoadRecentTemplateCallback(bool obj)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), obj);
			_wc.LoadRecentTemplateCallback(obj);
        }

		public void SaveTemplateData(bool shared, string templateName)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), shared, templateName);
			_wc.SaveTemplateData(shared, templateName);
        }

		/// <summary>
		/// Label edits are forwarded without logging.
		/// </summary>
		public void SaveEditLabelChanges(GroupingElement grpElem, string oldName, string newName, Int64 objID,
			Dictionary<string, SktGroupingType> displayNames)
        {
			_wc.SaveEditLabelChanges(grpElem, oldName, newName, objID, displayNames);
        }

		public Result AutoAddRoomCapture(double height, string dispName, double latitude, double longitude, Polygon footPrintPoly, Transform transform)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), height, dispName, latitude, longitude, footPrintPoly, transform);
			return _wc.AutoAddRoomCapture(height, dispName, latitude, longitude, footPrintPoly, transform);
        }

		public bool IsCurrentStructureProposed()
        {
			_recorder.Record(MethodInfo.GetCurrentMethod());
			return _wc.IsCurrentStructureProposed();
        }

		public void SetTextEditorText(string text, Int32 color, string fontName, Int32 fontPtSize, RenderFontStyle fontStyle,
			Boolean newLabel, Boolean dialogResult)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), text, color, fontName, fontPtSize, fontStyle, newLabel, dialogResult);
			_wc.SetTextEditorText(text, color, fontName, fontPtSize, fontStyle, newLabel, dialogResult);
        }

		public StructureType GetCurrentStructureType()
        {
			_recorder.Record(MethodInfo.GetCurrentMethod());
			return _wc.GetCurrentStructureType();
        }

		public string GetEvaluatedSketchCalc(ISketchTransferItemDoc item)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), item);
			return _wc.GetEvaluatedSketchCalc(item);
        }

		public void Zoom(UIInfo info)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), info);
			_wc.Zoom(info);
        }

		public void ZoomExtents()
        {
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.ZoomExtents();
        }

        public int ImportSketchData()
        {
            _recorder.Record(MethodInfo.GetCurrentMethod());
            return _wc.ImportSketchData();
        }

        /// <summary>
        /// Adding items to the estimate is forwarded without logging.
        /// </summary>
        public void AddItemsToEstimate(List<ISketchTransferItemDoc> items, GroupingElementCollection elems)
        {
            _wc.AddItemsToEstimate(items, elems);
        }

        public void UpdateScrollbar()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.UpdateScrollbar();
		}

		public void BusiToUINotify(BusiNotifyID msgID, Object data)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), msgID, data);
			_wc.BusiToUINotify(msgID, data);
		}
		public void DrawSymbol(RenderEngine engine, Symbol symbol)
		{
			_recorder.Record(MethodInfo.GetCurrentMethod(), engine, symbol);
			_wc.DrawSymbol(engine, symbol);
		}

		public void EnsureExistingStructureAdded()
		{
			_recorder.Record(MethodInfo.GetCurrentMethod());
			_wc.EnsureExistingStructureAdded();
		}

		public void ReCropClosedEvent(Boolean confirmed)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), confirmed);
			_wc.ReCropClosedEvent(confirmed);
        }

		public void ReFindPerimeterClosedEvent(Boolean confirmed)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), confirmed);
			_wc.ReFindPerimeterClosedEvent(confirmed);
        }

		public bool NameCheckCB(string name)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), name);
			return _wc.NameCheckCB(name);
        }

		public bool CurrentEditCanOmitGrandTotalUpdate()
        {
			_recorder.Record(MethodInfo.GetCurrentMethod());
			return _wc.CurrentEditCanOmitGrandTotalUpdate();
        }

		/// <summary>
		/// The message is logged as passed in; any text the controller writes back through the ref
		/// is not recorded.
		/// </summary>
		public bool ConfirmCut(ref string message)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), message);
			return _wc.ConfirmCut(ref message);
        }

		/// <summary>
		/// updateFlags is logged with its incoming value, before the controller can change it
		/// through the ref.
		/// </summary>
		public void SetProperty(Property prop, ref UpdateType updateFlags, Properties depProps, bool updateAfter)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), prop, updateFlags, depProps, updateAfter);
			_wc.SetProperty(prop, ref updateFlags, depProps, updateAfter);
        }

		/// <summary>
		/// The corners are logged before the controller can update them through the refs.
		/// </summary>
		public void ZoomToObjs2D(ref PointD lo, ref PointD hi)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), lo, hi);
			_wc.ZoomToObjs2D(ref lo, ref hi);
        }

		public bool ConfirmDelete(ref string message)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), message);
			return _wc.ConfirmDelete(ref message);
        }

		/// <summary>
		/// All ref values are logged as inputs; the roof path and heights the controller returns
		/// through them are not recorded.
		/// </summary>
		public bool GetRoofToAdjustHeight(ref IDs path, ref double leftHeight, ref double rightHeight, ref double maxRidgeHeight, ref double minHeight)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), path, leftHeight, rightHeight, maxRidgeHeight, minHeight);
			return _wc.GetRoofToAdjustHeight(ref path, ref leftHeight, ref rightHeight, ref maxRidgeHeight, ref minHeight);
        }

		public void ZoomToWinPoint(bool zoomIn, PointD point)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), zoomIn, point);
			_wc.ZoomToWinPoint(zoomIn, point);
        }

		public void ZoomToWinPoint(bool zoomIn, PointD point, int numZooms)
        {
			_recorder.Record(MethodInfo.GetCurrentMethod(), zoomIn, point, numZooms);
			_wc.ZoomToWinPoint(zoomIn, point, numZooms);
        }

		/// <summary>
		/// Runs the controller first so that currIdx holds its output. The entry logs type and that
		/// index, but not the returned tip list.
		/// </summary>
		public List<String> GetTipInfo(TipBoxType type, out Int32 currIdx)
        {
			List<string> rv =  _wc.GetTipInfo(type, out currIdx);
			_recorder.Record(MethodInfo.GetCurrentMethod(), type, currIdx);
			return rv;
        }

		/// <summary>
		/// The out heights exist only after the controller returns, so they are logged afterwards
		/// as outputs.
		/// </summary>
		public void GetLevelHights(out double baseHeight, out double heightToNext)
        {
			_wc.GetLevelHights(out baseHeight, out heightToNext);
			_recorder.Record(MethodInfo.GetCurrentMethod(), baseHeight, heightToNext);
		}

		public void GetValbenixItemsAnnotationLabel(out Lbl ValbenixAnno)
        {
			_wc.GetValbenixItemsAnnotationLabel(out ValbenixAnno);
			_recorder.Record(MethodInfo.GetCurrentMethod(), ValbenixAnno);
		}

		/// <summary>
		/// Logs both the input point and the window point the controller projected it to.
		/// </summary>
		public void Project(PointD pt, out PointD winPt)
        {
			_wc.Project(pt, out winPt);
			_recorder.Record(MethodInfo.GetCurrentMethod(), pt, winPt);
        }

		public void GetViewEyePos(out PointD eye)
        {
			_wc.GetViewEyePos(out eye);
			_recorder.Record(MethodInfo.GetCurrentMethod(), eye);
        }

		public List<string> GetTranslatedLevelNames(out string currLevName)
        {
			List<string> rv = _wc.GetTranslatedLevelNames(out currLevName);
			_recorder.Record(MethodInfo.GetCurrentMethod(), currLevName);
			return rv;
        }

		/// <summary>
		/// The out document name is logged after the controller fills it in; the bool result is
		/// returned but not logged.
		/// </summary>
		public bool AddDocWithChildrenToGrouping(out string docName)
        {
			bool rv =  _wc.AddDocWithChildrenToGrouping(out docName);
			_recorder.Record(MethodInfo.GetCurrentMethod(), docName);
			return rv;
        }

		public void GetRoofAnnotationLabel(out Lbl roofAnno)
        {
			_wc.GetRoofAnnotationLabel(out roofAnno);
			_recorder.Record(MethodInfo.GetCurrentMethod(), roofAnno);
        }

		public bool AddImportedDocToGrouping(out string docName)
        {
			bool rv = _wc.AddImportedDocToGrouping(out docName);
			_recorder.Record(MethodInfo.GetCurrentMethod(), docName);
			return rv;
        }

        /// <summary>
        /// The entry holds name, code, elevation, direction, structure and the new level ID
        /// produced by the controller; isCopy and sourceLevID are passed on but not logged.
        /// </summary>
        public bool AddLevel(String name, String code, double elev, bool above, StructureType whichStruct,
           out long newLevelID, bool isCopy, long sourceLevID)
        {
			bool rv = _wc.AddLevel(name, code, elev, above, whichStruct, out newLevelID, isCopy, sourceLevID);
			_recorder.Record(MethodInfo.GetCurrentMethod(), name, code, elev, above, whichStruct, newLevelID);
			return rv;
        }

		/// <summary>
		/// All five out values are logged after the controller sets them.
		/// </summary>
		public bool GetEditLabelData(out PointD labelPt, out Int64 objID, out String objCode, out String objName, out bool isRoom)
        {
			bool rv = _wc.GetEditLabelData(out labelPt, out objID, out objCode, out objName, out isRoom);
			_recorder.Record(MethodInfo.GetCurrentMethod(), labelPt, objID, objCode, objName, isRoom);
			return rv;
        }

		public void GetLevelNamesAndCodes(out Namespace nsNames, out Namespace nsCodes)
        {
			_wc.GetLevelNamesAndCodes(out nsNames, out nsCodes);
			_recorder.Record(MethodInfo.GetCurrentMethod(), nsNames, nsCodes);
        }

		/// <summary>
		/// Runs the import, then stores the document and provider name for EndRecording's PROPERTY
		/// block, then logs the call with badVars and allTotals as produced by the import. Because
		/// the import runs first, one that throws leaves neither an entry nor a stored property
		/// document.
		/// </summary>
		public bool ImportXML(ISketchXMLDocument doc, string providerName, int importID, bool useDefaultLevel, out List<string> badVars, bool testMode, out List<object> allTotals)
        {
			bool rv = _wc.ImportXML(doc, providerName, importID, useDefaultLevel, out badVars, testMode, out allTotals);
			this.RecordProperty(doc, providerName);
			_recorder.Record(MethodInfo.GetCurrentMethod(), doc, providerName, importID, useDefaultLevel, badVars, testMode, allTotals);
			return rv;
        }

		/// <summary>
		/// Like ImportXML, the outputs badVars and results are logged after the controller returns.
		/// </summary>
		public bool GetThirdPartyRoof(bool asLines, bool asWireFrame, string[] fileNames, out List<string> badVars, bool testMode, out List<object> results)
        {
			bool rv = _wc.GetThirdPartyRoof(asLines, asWireFrame, fileNames, out badVars, testMode, out results);
			_recorder.Record(MethodInfo.GetCurrentMethod(), asLines, asWireFrame, fileNames, badVars, testMode, results);
			return rv;
		}
		#endregion

		#endregion

		#region Interface Changes

		/// <summary>
		/// The explicit cast returns the wrapped controller and leaves the notification
		/// subscription in place, so its notifications keep being logged.
		/// </summary>
		public static explicit operator WorkspaceController(WorkspaceRecorder wr)
		{
			return wr.ToWorkspaceController(false);
		}
		
		public WorkspaceController ToWorkspaceController(bool restoreUINotify)
		{
			if (restoreUINotify)
			{
				// Delegate removal matches by target and method, so a new delegate built from
				// RecordNotificationEvent removes one that RecordInit added. When RecordInit never
				// subscribed, the removal does nothing.
				_wc.UINotify -= new WorkspaceUIEventHandler(RecordNotificationEvent);
			}

			// Returns the same controller instance; calls made on it directly do not pass through
			// the recorder.
			return _wc;
		}
		#endregion
	}
}
