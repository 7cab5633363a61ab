/*
 * Backs a popup that shows one grouping of the estimate on three tabs: grouping edit, sketch or
 * dimensions, and variables. Setting Marks starts the flow. When exactly one grouping is marked,
 * its GroupingDoc is loaded into GrpDoc, which retitles the popup, enables the other tabs, saves
 * pending pad edits and refreshes whichever tab is current. Any other mark count disables the
 * extra tabs and falls back to the edit tab. Three events of the inner GroupingPadModel are
 * relayed to this model's subscribers, with fixed results when none listen. Sketch images are
 * rendered from the estimate's sketch document into ImageSize, using level lists that are refilled
 * before every render.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Core.Data.Estimation;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.EWD.Presenter;
using Ixrerio.MP.Proj.Model.Dim;
using Sketch.Interface;

namespace Ixrerio.MP.EWD.Model
{
    public class EditGroupingPopupModel : IModel
    {
        /// <summary>
        /// These three lists run in parallel: index i in _names, _docs and _ids all describe the
        /// same sketch level. UpdateLevelNamesAndIds refills them together, and GetLevel's index is
        /// used to read the other two.
        /// </summary>
        private readonly List<int> _docs = new List<int>();
        private readonly List<Sketch.CoreEnumerations.SktID> _ids = new List<Sketch.CoreEnumerations.SktID>();
        private readonly List<string> _names = new List<string>();
        /// <summary>
        /// Held around each image render so that two renders never run at once on this model.
        /// </summary>
        private readonly object _lockObj = new object();
        /// <summary>
        /// Bitmask of sketch print options built once in the constructor and passed to every image
        /// render.
        /// </summary>
        private readonly uint SKETCH_PRINT_FLAGS;

        #region Constructor

	    /// <summary>
	    /// Raised by OnChange with the name of the property that changed, so bound views can
	    /// refresh.
	    /// </summary>
	    internal event Action<string> PropertyChanged;

        /// <summary>
        /// Relays the restore-point requests that DimControlModel raises.
        /// </summary>
        public event Action<string> SaveRestorePoint;

        /// <summary>
        /// The grouping pad is built and hooked up first. Edpl is stored before DimControlModel is
        /// created from it, and Xm8State and ED are stored before DimAllVarsSLModel uses them.
        /// </summary>
        public EditGroupingPopupModel([NotNull] EDPL edpl, bool readOnly, [NotNull] List<CoverageDataRow> coverages,
                                      [NotNull] GoToSketchDelegate goToSketchDelegate,
                                      DefaultGroupSizesDoc sizesDoc, bool isExpressView)
        {
            this.GroupPadModel = new GroupingPadModel(edpl, readOnly, coverages, edpl.ED.Xm8State.Xm8Tables.GroupCode,
                sizesDoc, isExpressView);
            this.GroupPadModel.GroupingsEdited += GroupingPadGroupingsEdited;
            this.GroupPadModel.GroupingStateChangedToAdding += GroupingPadGroupingStateChangedToAdding;
            this.GroupPadModel.GroupingStateChangedToEditing += GroupingPadGroupingStateChangedToEditing;
            // The mask starts at zero and gains one bit for each of the six print options below.
            this.SKETCH_PRINT_FLAGS = 0;
            SysMath.SetFlag(ref SKETCH_PRINT_FLAGS, (uint) FlagEnum.PRINT_NO_OPENING_ID);
            SysMath.SetFlag(ref SKETCH_PRINT_FLAGS, (uint) FlagEnum.SHOW_AREA_OPENINGS);
            SysMath.SetFlag(ref SKETCH_PRINT_FLAGS, (uint) FlagEnum.PRINT_NO_FLOORPLAN_PAGE_NUMBERS);
            SysMath.SetFlag(ref SKETCH_PRINT_FLAGS, (uint) FlagEnum.PRINT_NO_AREA_SCALE);
            SysMath.SetFlag(ref SKETCH_PRINT_FLAGS, (uint) FlagEnum.SHOW_DISTANCE);
            SysMath.SetFlag(ref SKETCH_PRINT_FLAGS, (uint) FlagEnum.SHOW_MODEL_UNITS);
            this.EditGroupingHeader = RS.EDIT_GROUPING;
            this.VariablesHeader = RS.VARIABLES;

            this.SketchDelegate = goToSketchDelegate;
            this.Xm8State = edpl.ED.Xm8State;
            this.ED = edpl.ED;
            this.Edpl = edpl;
            this.SizesDoc = sizesDoc;
			this.DimControlModel = new DimControlModel(this.Edpl);
	        this.DimAllVarsSLModel = new DimAllVarsSLModel(Xm8State, ED);
            this.DimControlModel.SaveRestorePoint += s => this.SaveRestorePoint.RunAction(s);
            // GrpDoc has not been set yet, so this fills the level lists but leaves SketchDrawing
            // null.
            this.UpdatbrimeRel();
        }
		
        /// <summary>
        /// Write-only integer entry point for the tab state. It stores the state before showing the
        /// tab and raises no PopupState change. The state is kept even when ShowTab returns early
        /// because Marks is null.
        /// </summary>
        public int CurrentPopupState
	    {
            set
            {
			    this._popupState = (EditGroupingPopupState)value;
			    ShowTab(this._popupState);
            }
        }
        #endregion

        #region Properties
        
        private string _editGroupingHeader;
        public string EditGroupingHeader
        {
            get { return _editGroupingHeader; }
            set
            {
                _editGroupingHeader = value;
                this.OnChange("EditGroupingHeader");
            }
        }

        private string _variablesHeader;
        public string VariablesHeader
        {
            get { return _variablesHeader; }
            set
            {
                _variablesHeader = value;
                this.OnChange("VariablesHeader");
            }

        }

        private string _sketchDimHeader;
        public string SketchDimHeader
        {
            get { return _sketchDimHeader; }
            set
            {
                _sketchDimHeader = value;
                this.OnChange("SketchDimHeader");
            }
        }

        private UIElement _sketchDrawing;
        [NotNull]
        public UIElement SketchDrawing
        {
            get { return _sketchDrawing; }
            private set
            {
                _sketchDrawing = value;
                this.OnChange("SketchDrawing");
            }
        }

        /// <summary>
        /// The edit-pad source object; DimControlModel is built from it and ED and Xm8State are
        /// read from it.
        /// </summary>
        protected EDPL Edpl { get; set; }
        internal IXm8State Xm8State { get; private set; }

        public GroupingPadModel GroupPadModel { get; set; }

        public DimControlModel DimControlModel { get; set; }
        public DimAllVarsSLModel DimAllVarsSLModel { get; set; }
        private bool _selectedSketchDim;
        public bool IsSelectedSketchDim
        {
            get
            { 
                return _selectedSketchDim;
            }
            set
            { 
                _selectedSketchDim = value;
                this.OnChange("IsSelectedSketchDim");
            }
        }

        private bool _selectedEditGroup;
        public bool IsSelectedEditGroup
        {
            get
            { 
                return _selectedEditGroup;
            }
            set
            { 
                _selectedEditGroup = value;
                this.OnChange("IsSelectedEditGroup");
            }
        }

        private bool _selectedVariables;
        public bool IsSelectedVariables
        {
            get
            { 
                return _selectedVariables;
            }
            set
            { 
                _selectedVariables = value;
                this.OnChange("IsSelectedVariables");
            }
        }

        private bool _showSketch;
        public bool ShowSketch
        {
            get
            { 
                return _showSketch;
            }
            set
            { 
                _showSketch = value;
                this.OnChange("ShowSketch");
            }
        }

        private bool _showDimensions;
        public bool ShowDimensions
        {
            get
            { 
                return _showDimensions;
            }
            set
            { 
                _showDimensions = value;
                this.OnChange("ShowDimensions");
            }
        }

        private bool _enabledSketchDim;
        public bool IsEnabledSketchDim
        {
            get
            { 
                return _enabledSketchDim;
            }
            set
            { 
                _enabledSketchDim = value;
                this.OnChange("IsEnabledSketchDim");
            }
        }
        private bool _enabledVariables;

        public bool IsEnabledVariables
        {
            get
            {
                return _enabledVariables;
            }
            set
            {
                _enabledVariables = value;
                this.OnChange("IsEnabledVariables");
            }
        }

        private GroupMarks _marks;
        /// <summary>
        /// If there is more then one marked then no visible controls to change
        /// </summary>
        public GroupMarks Marks
        {
            // The setter loads the marked grouping through HandleMarksChanged before it notifies
            // listeners. It expects a non-null GroupMarks, because the handler reads Count.
            get { return _marks; }
            set 
            {
                _marks = value;
                this.HandleMarksChanged();
                this.OnChange("Marks");
            }
        }

        private GroupingDoc _grpDoc;
        public GroupingDoc GrpDoc
        {
            // The setter runs HandleGrpChanged, which sets the title, tab enabling, tab content
            // and label, before it notifies listeners.
            get { return _grpDoc; }
            set
            {
                _grpDoc = value;
                HandleGrpChanged();
                this.OnChange("GrpDoc");
            }
        }
        private string _text;

        public string Text
        {
            get { return _text; }
            set
            {
                this._text = value;
                this.OnChange("Text");
            }
        }

        [NotNull]
        internal EstData ED { get;
            private set; }

        internal string InitialDefaultSizeName { get; set; }
        private EditGroupingPopupState _popupState;

        /// <summary>
        /// ShowTab runs with the new value before that value is stored. If the dimensions tab falls
        /// back to Edit, the stored state still ends up as the requested value.
        /// </summary>
        public EditGroupingPopupState PopupState
        {
            get { return _popupState; }
            set
            {
                this.ShowTab(value);
                this._popupState = value;
                this.OnChange("PopupState");
            }
        }

        public delegate void GoToSketchDelegate(Int32 id, String sketch, Boolean toExtents);

        private GoToSketchDelegate _GoToSketchDelegate;

        public GoToSketchDelegate SketchDelegate
        {
            get { return _GoToSketchDelegate; }
            set { _GoToSketchDelegate = value; }
        }

        internal DefaultGroupSizesDoc SizesDoc { get; private set; }
        private Rect _imageSize;

        /// <summary>
        /// A new rectangle re-renders the sketch at once. Renders return null while the width or
        /// height is zero, as in the default Rect.
        /// </summary>
        public Rect ImageSize
        {
            get { return this._imageSize; }
            set
            {
                this._imageSize = value;
                this.UpdatbrimeRel();
            }
        }
        /// <summary>
        /// Outward copies of the grouping pad events. Each matching GroupingPad... method below
        /// fires one of them and supplies a default result when nobody has subscribed.
        /// </summary>
        public event Action<GroupingItem[], GroupingAddMethod, Action<bool>> GroupingsAdded;
        public event Func<GroupingItem[], Boolean> GroupingsEdited;
        public event Func<GroupingPadButtonsState> GroupingStateChangedToAdding;
        public event Func<Boolean> GroupingStateChangedToEditing;
        public event Func<GroupingItem[], Boolean> GroupingsGrouped;
        public event Action<GroupingNotification> GroupingNotify;

        /// <summary>
        /// Subscribers receive onComplete. When there is no subscriber, onComplete is called with
        /// false.
        /// </summary>
        internal void GroupingPadGroupingsAdded(GroupingItem[] items, GroupingAddMethod wayToAdd, Action<bool> onComplete)
        {
            if (this.GroupingsAdded != null)
            {
                this.GroupingsAdded(items, wayToAdd, onComplete);
            }
            else
            {
                onComplete(false);
            }
        }

        /// <summary>
        /// Returns the subscriber's answer, or false when no one is subscribed.
        /// </summary>
        internal Boolean GroupingPadGroupingsEdited(GroupingItem[] item)
        {
            Boolean result = false;
            if (this.GroupingsEdited != null)
                result = this.GroupingsEdited(item);

            return result;
        }
                 
        /// <summary>
        /// Falls back to AllOff when nobody supplies a button state.
        /// </summary>
        internal GroupingPadButtonsState GroupingPadGroupingStateChangedToAdding()
        {
            if (this.GroupingStateChangedToAdding != null)
                return this.GroupingStateChangedToAdding();
            return GroupingPadButtonsState.AllOff;
        }

        /// <summary>
        /// Returns false when no subscriber decides.
        /// </summary>
        internal Boolean GroupingPadGroupingStateChangedToEditing()
        {
            if (this.GroupingStateChangedToEditing != null)
                return this.GroupingStateChangedToEditing();
            return false;
        }

        /// <summary>
        /// Returns false when no subscriber handles the grouping.
        /// </summary>
        internal Boolean GroupingPadGroupingsGrouped(GroupingItem[] items)
        {
            if (this.GroupingsGrouped != null)
                return this.GroupingsGrouped(items);
            return false;
        }

        /// <summary>
        /// Dropped silently when no one listens.
        /// </summary>
        internal void GroupingPadGroupingNotify(GroupingNotification notification)
        {
            if (this.GroupingNotify != null)
                this.GroupingNotify(notification);
        }

        #endregion

        #region Implementation


        private void OnChange(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(propertyName);
            }
        }
	    /// <summary>
	    /// Only a single mark picks a grouping. Zero or several marks both take the else branch.
	    /// </summary>
	    private void HandleMarksChanged()
        {
            if (_marks.Count == 1)
            {
                GroupingDoc grpDoc;
                // The first and only marked ID is looked up in the estimate. Assigning it through
                // the GrpDoc property, not the field, is what triggers HandleGrpChanged.
                ED.Get(_marks.GetMarkedGrpIDs()[0], out grpDoc);
                GrpDoc = grpDoc;
            }
            else
            {
                //turn off "sketch dim" button (when more than one grouping is selected)
                this.IsEnabledSketchDim = false;
                this.IsEnabledVariables = false;
                //change the title on Group popup (when more than one  selected)
                this.SetPopupTitle(true);

                //Go to the correct tab (if more than one is selected)
                this.ShowTab(EditGroupingPopupState.Edit);
            }
        }

		/// <summary>
		/// Reapplies the UI for a newly selected grouping.
		/// </summary>
		private void HandleGrpChanged()
        {
            //change the popup title per the Selected Group
            this.SetPopupTitle(false);
            //turn on the "sketch and dim" buttons
            this.IsEnabledSketchDim = true;
            this.IsEnabledVariables = true;
            // saves the changes when we go to another grouping in case the  "no changes made popup" interferes 
            if (this.GroupPadModel.GroupingChanged)
            {
                // Pending pad edits are saved with an empty completion callback before the tab is
                // refreshed for the new grouping.
                this.GroupPadModel.SaveChanges(() => {});
            }
			// Reshowing the current tab reloads its content for the new grouping. Any state
			// outside these three cases refreshes no tab.
			switch (this.PopupState)
			{
				case EditGroupingPopupState.SketchDim:
					this.ShowTab(EditGroupingPopupState.SketchDim);
					break;
				case EditGroupingPopupState.Edit:
					this.ShowTab(EditGroupingPopupState.Edit);
					break;
				case EditGroupingPopupState.Variables:
					this.ShowTab(EditGroupingPopupState.Variables);
					break;
			}
            // Runs last, so its enabled state for the sketch/dimensions tab overrides any change
            // made while the tab refreshed.
            this.SetSketchDimLabel();
        }

        /// <summary>
        /// Passing true forces the plain title even when a grouping is loaded. Otherwise the
        /// grouping description is translated for display and appended. For example, a display text
        /// T gives "GROUP_INFO - T", while an empty translation gives the plain title.
        /// </summary>
        private void SetPopupTitle(Boolean empty)
        {
            String title = String.Empty;
            if (this._grpDoc != null)
            {
                String tmp = this._grpDoc.Desc;

                title = this.Xm8State.Translator.GrpDescToDisplay(tmp);
            }
            if (String.IsNullOrEmpty(title) || empty)
                this.Text = RS.GROUP_INFO;
            else
                this.Text = RS.GROUP_INFO + " - " + title;
        }

        private void SetSketchDimLabel()
        {
            // Sketch groupings always keep the tab enabled and refresh the drawing. For others,
            // the tab label changes to dimensions and the tab is enabled only if the condition
            // below holds.
            if (_grpDoc.Source == GroupingSource.Sketch)
            {
                this.SketchDimHeader = RS.SKETCH;

                this.UpdatbrimeRel();
            }
            else
            {
                this.SketchDimHeader = RS.DIMENSIONS;
                // Enabled only for a grouping whose Count is zero, that is not the root grouping,
                // and that is not a smart-object placard. A smart object of another type with
                // Count zero still qualifies.
                if (((this._grpDoc != null) && (this._grpDoc.Count == 0)) && (this._grpDoc.ID != this.ED.RootGrpID) && ((this._grpDoc.Source != GroupingSource.SMARTOBJECT) || (this._grpDoc.Type != GroupingType.PLACARD)))
                {
                    IsEnabledSketchDim = true;
               }
                else
                {
                    IsEnabledSketchDim = false;
               }
            }
        }

        /// <summary>
        /// The same tab shows a sketch for sketch-sourced groupings and dimension controls for all
        /// others, including when no grouping is loaded.
        /// </summary>
        private void GoToSketchDim()
        {
            if (this._grpDoc != null && this._grpDoc.Source == GroupingSource.Sketch)
            {
                this.GoToSketch();
            }
            else
            {
                this.GoToDim();
            }
        }

        private void GoToSketch()
        {
            // The pad's edits are applied before switching views so that the new view reflects
            // them.
            this.GroupPadModel.SetChanges();
            this.ShowSketch = true;
            this.ShowDimensions = false;

            this.UpdatbrimeRel();
        }

        private void GoToDim()
        {
            // Edits are applied first, then only the dimensions panel is made visible.
            this.GroupPadModel.SetChanges();
            this.ShowDimensions = true;
            this.ShowSketch = false;

            this.UpdateDim();
        }

        private void GoToVariables()
        {
            // Edits are applied before the variables model is pointed at the grouping.
            this.GroupPadModel.SetChanges();
            this.UpdateVariables();
        }
 

        private void UpdateVariables()
        {
            // Hands the current grouping to the variables model so it lists that grouping's
            // values.
            this.DimAllVarsSLModel.GrpDoc = this._grpDoc;           
        }

        private void UpdateDim()
        {
            // show controls only if there is no sketch
            if (((this._grpDoc != null) && (this._grpDoc.Count == 0)) && (this._grpDoc.ID != this.ED.RootGrpID) && ((this._grpDoc.Source != GroupingSource.SMARTOBJECT) || (this._grpDoc.Type != GroupingType.PLACARD)))
            {
                GroupMarks marks = new GroupMarks();
                marks.Mark(this._grpDoc.ID);
                this.DimControlModel.Marks = marks;
            }
            else
            {
                // An ineligible grouping loses the tab. When reached through ShowTab the variables
                // flag has just been cleared, so the view falls back to the edit tab.
                IsEnabledSketchDim = false;
                if (!IsSelectedVariables)
                    this.ShowTab(EditGroupingPopupState.Edit);
            }
        }

        private void UpdatbrimeRel()
        {
            // Renders the current grouping into SketchDrawing. The result is null when the
            // estimate, the grouping or a usable size is missing, or when no level matches.
            this.SketchDrawing = this.LoadSketchImage(this.ED, this.GrpDoc);
        }

			#region Switch tab
        private void ShowTab(EditGroupingPopupState gpState)
        {
            // Does nothing until Marks has been set at least once.
            if (this._marks == null)
                return;

			// All flags are cleared before one is selected, so at most one tab is marked selected.
			// A state outside the three cases leaves every tab unselected.
			this.UnSelectAllTabs();

            switch (gpState)
            {
				case EditGroupingPopupState.Edit:
					this.IsSelectedEditGroup = true;
					break;
				case EditGroupingPopupState.SketchDim:
                    IsSelectedSketchDim = true;
					// The sketch/dimensions and variables tabs also load their content when
					// selected; the edit tab needs no loading.
					this.GoToSketchDim();
					break;
				case EditGroupingPopupState.Variables:
                    IsSelectedVariables = true;
					this.GoToVariables();
					break;
			}
        }

		private void UnSelectAllTabs()
		{
			this.IsSelectedEditGroup = false;
			this.IsSelectedSketchDim = false;
			this.IsSelectedVariables = false;
		}
		#endregion
		
        #endregion

        #region Private Methods

        /// <summary>
        /// Scans _names in order and returns the first matching index. Because &amp;&amp; binds
        /// tighter than ||, an empty grouping Path needs only a name match, while a non-empty Path
        /// also needs that level's sketch document name to equal it. With names ["A","B"], code "B"
        /// and an empty path, the result is 1. With code "C" the result is 2, which equals Count
        /// and means no match.
        /// </summary>
        private int GetLevel(String code)
        {
            int level = 0;
            while (level < this._names.Count)
            {
                if (this._grpDoc.Path.Length == 0 && this._names[level] == code || 
                    this._names[level] == code && this.ED.SketchDocument.GetName(this._docs[level]) == this._grpDoc.Path)
                {
                    break;
                }
                level++;
            }
            return level;
        }

        /// <summary>
        /// Renders one sketch level, using that level's entries in _docs and _ids, into the current
        /// ImageSize. Returns null when the size has no area or the result is not a UIElement.
        /// </summary>
        private UIElement LoadLevelSketchImage(int level)
        {
            lock (this._lockObj)
            {
                if (this.ImageSize.Width > 0 && this.ImageSize.Height > 0)
                {
                    SketchRect srAreaMeasureRect = new SketchRect(this.ImageSize.X, this.ImageSize.Y,
                        this.ImageSize.Width, this.ImageSize.Height);
                    UIElement uiElement = this.ED.SketchDocument.GetLevelPrintImageUIElement(this._docs[level], srAreaMeasureRect, this._ids[level], this.SKETCH_PRINT_FLAGS, false) as UIElement;

                    return uiElement;
               }
                return null;
            }

        }

        /// <summary>
        /// Renders the room grouping with the given ID from the supplied estimate's sketch. Returns
        /// null when the size has no area, the estimate is null, or the result is not a UIElement.
        /// </summary>
        private UIElement LoadRoomSketchImage(int grpId, EstData estData)
        {
            lock (this._lockObj)
            {
                if (this.ImageSize.Width > 0 && this.ImageSize.Height > 0)
                {
                    SketchRect srAreaMeasureRect = new SketchRect(this.ImageSize.X, this.ImageSize.Y,
                        this.ImageSize.Width, this.ImageSize.Height);

                    if (estData != null)
                    {
                        UIElement uiElement = estData.SketchDocument.GetSketchGroupingImageUIElement(srAreaMeasureRect, grpId, -1, this.SKETCH_PRINT_FLAGS) as UIElement;
                        return uiElement;
                    }
                }
                return null;
            }
        }

        private UIElement GetSketchImageUIElement(EstData estData, GroupingDoc groupingDoc)
        {
            if (groupingDoc != null && estData != null)
            {
                // Room groupings are drawn directly by ID. Other groupings are located among the
                // sketch levels by their description.
                if (groupingDoc.IsSketchRoom(estData.SketchDocument))
                {
                    return this.LoadRoomSketchImage(groupingDoc.ID, estData);
                }
                int level = this.GetLevel(groupingDoc.Desc);
                // GetLevel returns the list length when no level matches, so there is nothing to
                // draw.
                if (level == this._names.Count)
                {
                    return null;
                }
                return this.LoadLevelSketchImage(level);
            }
            return null;
        }

        /// <summary>
        /// The level lists are refreshed before the lookup because GetLevel and the level render
        /// index into them.
        /// </summary>
        internal UIElement LoadSketchImage([CanBeNull] EstData estData, [NotNull] GroupingDoc groupingDoc)
        {
            if (estData == null) return null;
            this.UpdateLevelNamesAndIds(estData);
            return this.GetSketchImageUIElement(estData, groupingDoc);
        }

        /// <summary>
        /// All three lists are cleared together, even when no estimate is given, so that stale
        /// entries never mix with new ones.
        /// </summary>
        private void UpdateLevelNamesAndIds(EstData estData)
        {
            this._names.Clear();
            this._docs.Clear();
            this._ids.Clear();
            if (estData != null)
            {
                estData.SketchDocument.GetLevelNamesAndIds(this._names, this._docs, this._ids);
            }
        }
        #endregion
    }
}
