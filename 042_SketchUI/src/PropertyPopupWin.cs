using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.ComponentModel;

using Core.UI;
using Core.Data;
using Core.Sys;

using Sketch.Busi;
using Sketch.UI.Controls;
using Sketch.Sys;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.MP.Model;
using Sketch.MP.Presenter;
using ITables = Core.Interface.ITables;

namespace Sketch.UI
{
    /// <summary>
    /// Popup window showing the property grid of the selected objects.
    /// </summary>
    public class PropertyPopupWin : FormBase, IMessageFilter
    {
        /// <summary>
        /// This is the hit-test value for the caption, sent with WM_NCLBUTTONDOWN to start a window
        /// drag.
        /// </summary>
        public const int HT_CAPTION = 0x2;

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        
        #region Data members
        private Workspace _wksp;  // Reference to the SketchWin
        private Point _location;
        private Base[] _objs;
        private IHost _iHost;
        private System.Windows.Forms.Timer _fadeTimer;
        private SktPropertyGridWin _propGrid;
        private Stack<Properties> _undoStack;
        private Stack<Base[]> _undoObjectStack;
        private bool _undoUseObject;  // Use objects instead of properties lists for undo
        private Property _focusPropAfterUnlock;
        private bool _lockMode;
        private bool _preVertBarVisible;
        private IStaircaseRefWin _iStaircaseRefWin; 
        internal bool _opacityFailed;
        private bool _skipPreFilterMsg;

        private VariablesDlgView _variablesDlgView;
        private IContainer components;
        #endregion

        #region Constructors
        /// <summary>
        /// constructor
        /// </summary>
        public PropertyPopupWin()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            ReplaceLanguage();

            // Make sure to stay in synch with the window location
            LocationChanged += PropertyPopupWin_LocationChanged;

            // Register the event for when a property updates
            _propGrid.EnteringPropertyValueEdit += PropGrid_EnteringValueEdit;
            _propGrid.BeforePropertyValueChange += PropGrid_BeforePropertyValueChange;
            _propGrid.AfterPropertyValueChange += PropGrid_AfterPropertyValueChange;
            _propGrid.PropertyGroupingChanged += PropGrid_PropertyGroupingChanged;
            _propGrid.UndoLastChange += PropGrid_UndoLastChange;
            _propGrid.AllVarsButtonClicked += ShowAllVarsDialog;
            _propGrid.StairRefWinButtonClicked += ShowStaircaseRefWinDialog;
            _propGrid.RailRefWinButtonClicked += ShowStaircaseRailingRefWinDialog;
            _propGrid.CustomRoofButtonClicked += ShowCustomRoofProperty;

            // 50 is only an initial capacity; the stack grows without limit.
            _undoStack = new Stack<Properties>(50);
            //_undoObjectStack will get allocated when needed

            if (!ApplicationData.NoFade)
            {
                try
                {
                    // The form starts fully transparent and FadeTimer_Tick raises it. If setting
                    // opacity throws, fading is switched off for the whole application and the
                    // popup is shown opaque.
                    this.Opacity = 0.0;
                    _fadeTimer = new System.Windows.Forms.Timer();
                    // With steps of .15 every 50 ms, opacity goes 0.15, 0.30 … 0.90. The sixth
                    // tick, at about 300 ms, passes 0.89 and is clamped to 0.95.
                    _fadeTimer.Interval = 50; // Gradual fading - 50ms 
                    _fadeTimer.Tick += FadeTimer_Tick;
                }
                catch (Win32Exception)
                {
                    _opacityFailed = true;
                    ApplicationData.NoFade = true;
                }
            }
        }
        #endregion

        #region Event listeners

        /// <summary>
        /// keep location point of PropertyGrid window line up with physical form location
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PropertyPopupWin_LocationChanged(object sender, EventArgs e)
        {
            //if this is changed, other functions must change to understand client based 
            //rectangle...
            Point clientCoord = PointToScreen(new Point(this.ClientRectangle.X, this.ClientRectangle.Y));
            // _location holds the client area's top-left corner in screen coordinates; sizing and
            // clamping use this point.
            _location.X = clientCoord.X;
            _location.Y = clientCoord.Y;
        }

        private void PropGrid_EnteringValueEdit(object sender, PropertyEventWCancelArgs e)
        {
            // Without lock mode, edits are never blocked at entry; checks happen after the value
            // changes.
            if (!_lockMode)
                return;

            // Reset validation
            ResetPropState();

            // If this property is locked and not compatible with another property, cancel its edit
            bool canEdit = true;
            Property thisProperty = e.Property;
            if (thisProperty.ReadOnly)
                return;

            List<PropID> depIDs;
            Properties depProps;
            foreach (Base obj in _objs)
            {
                // If any selected object reports the property as locked against one of its
                // dependents, the edit is cancelled for the whole selection. The property is
                // remembered so the grid can return to it once it is unlocked.
                depIDs = obj.GetDependentProps(thisProperty.ID);
                // The capacity is the dependent count plus one. Only visible dependents that are
                // found in the grid are actually added.
                depProps = new Properties(depIDs.Count + 1);
                if (depIDs.Count > 0)
                {
                    depProps.AddRange(GetDependentProps(depIDs));
                    Result result = obj.ArePropertyValuesValid(thisProperty, depProps);
                    if (result.Code == ResultCodes.PropLocked)
                    {
                        _focusPropAfterUnlock = thisProperty;
                        canEdit = false;
                    }
                }
            }
            if (!canEdit)
            {
                e.Cancel = true;
            }
            _propGrid.UpdateErrorDisplay(false);
        }

        private void PropGrid_BeforePropertyValueChange(object sender, EventArgs e)
        {
            if (UndoUseObjects)
            {
                // Only create it only if used
                if (_undoObjectStack == null)
                    _undoObjectStack = new Stack<Base[]>(50);

                // The snapshot is index-aligned with _objs. Undo copies tmp[i] back into _objs[i],
                // so the selection must not change between push and pop.
                Base[] tmp = new Base[_objs.Length];
                for (int i = 0; i < _objs.Length; i++)
                {
                    tmp[i] = _objs[i].CreateCopy<Base>(true);
                }
                _undoObjectStack.Push(tmp);

            }
            else
            {
                // Save the undo
                Properties tmp = new Properties(_propGrid.Properties.Count);
                foreach (Property p in _propGrid.Properties)
                {
                    // Each grid property is copied with ShallowCopy, so the pushed list is
                    // independent of the grid's own Property instances.
                    tmp.Add(p.ShallowCopy());
                }
                _undoStack.Push(tmp);
            }
            _propGrid.UndoActive = true;
        }

        private void PropGrid_AfterPropertyValueChange(object sender, PropertyEventArgs e)
        {
            //keep location point of PropertyGrid line up with physical form location
            //if this is changed, other functions must change to understand client based 
            //rectangle...
            Point clientCoord = PointToScreen(new Point(this.ClientRectangle.X, this.ClientRectangle.Y));
            // The stored location is refreshed before resizing, in case the window was dragged
            // during the edit.
            _location.X = clientCoord.X;
            _location.Y = clientCoord.Y;
            Property thisProperty = e.Property;

            if (thisProperty.ReadOnly)
                return;

            if (e.OnlyLockChange)
            {
                // If the lock status changed -- not for the value
                foreach (Base obj in _objs)
                {
                    // False means not locked dependent
                    obj.SetPropertyLocked(thisProperty.ID, thisProperty.LockState == LockOptions.Locked);
                }
                // After a lock toggle the grid returns to the property whose edit was refused for
                // being locked.
                if (_focusPropAfterUnlock != null)
                {
                    _propGrid.SetCurrentCell(_focusPropAfterUnlock.ID);
                }
                // Lock changes need the workspace to recompute lock state, not a value update.
                _wksp.PropertyChanged(UpdateType.PropertyLocks); // Need to redo the locking stuff
                return;
            }
            
            List<PropID> depIDs;
            Properties depProps;
            Dictionary<Base, Properties> map = new Dictionary<Base, Properties>(_objs.Length);
            bool ok = true;
            List<string> desc = new List<string>();
            foreach (Base obj in _objs)
            {
                depIDs = obj.GetDependentProps(thisProperty.ID);
                depProps = new Properties(depIDs.Count + 1);
                if (depIDs.Count > 0)
                {
                    depProps.AddRange(GetDependentProps(depIDs));
                    Result result = obj.ArePropertyValuesValid(thisProperty, depProps);
                    desc.Add(thisProperty.ErrorMessage);
                    // PropInvalidFix counts as success: the value is accepted and the dependents
                    // are adjusted. The user is then asked to confirm the adjusted names.
                    if (result.Code != ResultCodes.Ok && result.Code != ResultCodes.PropInvalidFix)
                    {
                        if (result.Code == ResultCodes.PropLocked)
                        {
                            _focusPropAfterUnlock = thisProperty;
                        }
                        ok = false;
                    }
                }
                // Every object gets an entry, even one with no dependents, because SetProperty
                // below indexes map[obj] for each object without checking.
                map[obj] = depProps; // Must always add the object
            }
            
            thisProperty.State = PropState.Default;
            if (ok)
            {
                // A successful edit clears the pending focus target.
                _focusPropAfterUnlock = null;
                // The host undo entry is added before any object is changed, so a later PopUndo
                // restores the state from before this edit.
                _iHost.AddUndo();
                UpdateType updateNeeded = UpdateType.None;
                string mainTitle = "";
                bool outOfRange = false;
                string outOfRangeDesc = "";
                foreach (Base obj in _objs)
                {
                    Result result = obj.SetProperty(thisProperty, ref updateNeeded, map[obj]);
                    // Special hack to resize walls
                    Wall wall = obj as Wall;
                    if (wall != null && thisProperty.ID == PropID.ConstructedWidth && wall.WallConstruction == WallConstructionID.WoodStudFraming && wall.IsStudSizeAuto)
                    {
                        // Hiding and showing the window again forces it to be re-shown after a
                        // constructed-width change on a wall with automatic stud size.
                        Visible = false;
                        Visible = true;
                    }
                    // New property was out of range
                    if (result.Code == ResultCodes.PropInvalidFix)
                    {
                        string tmp = "";
                        // Only dependents that SetProperty marked Modified are listed. For roof
                        // eave, ridge and slope values, a group label is put before the side name,
                        // so the prompt reads for example "Ridge Left" rather than just "Left".
                        foreach (Property sProp in map[obj])
                        {
                            if (sProp.State == PropState.Modified)
                            {
                                switch (sProp.ID)
                                {
                                    case PropID.LeftHeight:
                                        tmp += RC.GetStr("SKPROPDEF_EAVE_HEIGHT") + " " +  RC.GetStr("SKPROPDEF_EAVE_LEFT_HEIGHT") +  "\n";
                                        break;
                                    case PropID.RightHeight:
                                        tmp += RC.GetStr("SKPROPDEF_EAVE_HEIGHT") + " " +  RC.GetStr("SKPROPDEF_EAVE_RIGHT_HEIGHT") +  "\n";
                                        break;
                                    case PropID.RiseLeft:
                                        tmp += RC.GetStr("SKPROPDEF_RIDGE") + " " +  RC.GetStr("SKPROPDEF_RIDGE_LEFT") +  "\n";
                                        break;
                                    case PropID.RiseRight:
                                        tmp += RC.GetStr("SKPROPDEF_RIDGE") + " " +  RC.GetStr("SKPROPDEF_RIDGE_RIGHT") +  "\n";
                                        break;
                                    case PropID.RiseHeight:
                                        tmp += RC.GetStr("SKPROPDEF_RIDGE") + " " +  RC.GetStr("HEIGHT") +  "\n";
                                        break;
                                    case PropID.RiseLeft12:
                                        tmp += RC.GetStr("SKPROPDEF_SLOPE") + " " +  RC.GetStr("SKPROPDEF_SLOPE_RISE_12_LEFT") +  "\n";
                                        break;
                                    case PropID.RiseRight12:
                                        tmp += RC.GetStr("SKPROPDEF_SLOPE") + " " +  RC.GetStr("SKPROPDEF_SLOPE_RISE_12_RIGHT") +  "\n";
                                        break;
                                    default:
                                        tmp += sProp.UIName + "\n";
                                        break;
                                }
                            }
                        }
                        if (tmp.Length > 0)
                        {
                            // Lines are grouped per object as "object name:" followed by its
                            // changed dependents. An object that changed nothing adds nothing.
                            mainTitle += obj.UIName + ":\n" + tmp;
                        }
                    }
                    else if (result.Code == ResultCodes.FrameMemberOutOfRange)
                    {
                        outOfRange = true;
                        outOfRangeDesc = result.Desc;
                        // On the first frame-member range error, the loop stops applying the value
                        // to the remaining objects. The change is then undone after the warning.
                        break;
                    }
                }
                if (outOfRange && outOfRangeDesc.Length > 0)
                {
                    // While this message box is up, its own clicks must not count as clicks
                    // outside the popup. Otherwise they would close the popup in the middle of the
                    // prompt. The flag is cleared straight after the box returns.
                    _skipPreFilterMsg = true;
                    MessageBoxOld.Warning(this, outOfRangeDesc);
                    _skipPreFilterMsg = false;
                    PropGrid_UndoLastChange(null, null);
                }
                else
                {
                    DialogResult res = DialogResult.OK;
                    if (!string.IsNullOrEmpty(mainTitle))
                    {
                        // Same guard as the warning above, so the OK/Cancel prompt can be clicked
                        // without closing the popup.
                        _skipPreFilterMsg = true;
                        res = MessageBoxOld.OKCancelQuestion(this, String.Format(RC.GetStr("VALUE_OUT_OF_RANGE_OTHER_PROPS_CHANGED_PROMPT"), mainTitle));
                        _skipPreFilterMsg = false;
                    }
                    // OK is the default when nothing was adjusted, so a plain valid edit is
                    // applied without a prompt.
                    if (res == DialogResult.OK)
                    {
                        _wksp.PropertyChanged(updateNeeded);
                        UpdateProperties();
                    }
                    else
                    {
                        PropGrid_UndoLastChange(null, null);
                    }
                }
            }
            else
            {
                // Outside lock mode a failed check is not undone here. The error display below
                // marks the offending values, and they are reported again on close.
                if (_lockMode)
                {
                    // There are locked props
                    string mes = "";
                    // The message comes from the first non-empty error text collected across the
                    // objects. If all are empty, an empty box is shown.
                    for (int i = 0; i < desc.Count; i++)
                    {
                        if (desc[i].Length > 0)
                        {
                            mes = desc[i];
                            break;
                        }
                    }
                    _propGrid.UpdateErrorDisplay(false);
                    MessageBox.Show(String.Format(mes));
                    _iHost.AddUndo();
                    PropGrid_UndoLastChange(null, null);
                }
            }

            // Error marks are shown only outside lock mode. In lock mode the conflicts are handled
            // by the cancel and undo paths instead.
            _propGrid.UpdateErrorDisplay(!_lockMode);

            // Need to resize if we're not moving again
            SetSizeAndLocation(true);
        }

        private void PropGrid_PropertyGroupingChanged(object sender, EventArgs e)
        {
            SetSizeAndLocation(true);
        }

        private void PropGrid_UndoLastChange(object sender, EventArgs e)
        {
            if (UndoUseObjects)
            {
                // The host undo is popped only when a snapshot exists, keeping both stacks in
                // step.
                if (_undoObjectStack.Count > 0)
                {
                    _iHost.PopUndo();
                    Base[] tmp = _undoObjectStack.Pop();
                    for (int i = 0; i < _objs.Length; i++)
                    {
                        _objs[i].CopyFrom(tmp[i]);
                    }
                }
                // Object undo restores whole objects, so objects, details, location and colours
                // are all redrawn.
                UpdateType updateNeeded = UpdateType.Objects;
                updateNeeded |= UpdateType.Details;
                updateNeeded |= UpdateType.ObjectLocation;
                updateNeeded |= UpdateType.UIColours;
                _wksp.PropertyChanged(updateNeeded);
                UpdateProperties();
                _propGrid.UpdateErrorDisplay(!_lockMode);

                _propGrid.UndoActive = (_undoObjectStack.Count > 0);
            }
            else
            {
                if (_undoStack.Count > 0)
                {
                    // The _undoStack collection is filled on the MouseDown of the property grid, which occurs 
                    // before the event below is fired. Note: the BeforePropertyValueChange event listener occurs after the AfterPropertyValueChange.
                    // This means that in this this scenario the _undoStack collection is most recent when we sync up with the property grid control. 

                    // This avoids the undo changes to get messed up with object, renovation wizard.
                    Timer timer2 = new Timer();
                    timer2.Interval = 10;
                    timer2.Tick += timer_Tick;
                    timer2.Start();
                }
                // UndoActive is computed from the stack count before the deferred tick pops it.
                _propGrid.UndoActive = (_undoStack.Count > 0);
            }
        }
        /// <summary>
        /// One-shot tick: the timer stops itself first, so the undo is applied only once per start.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            (sender as Timer).Stop();
                    
            // Each undo pops one host undo entry, pairing with the AddUndo made when a change was
            // applied.
            _iHost.PopUndo();

            // The category expand/collapse state is saved before Properties is replaced, because
            // assigning a new list rebuilds the grid.
            _propGrid.SaveCategoryStateIfNeeded();

            UpdateType updateNeeded = 0;
            _propGrid.Properties = _undoStack.Pop();

            Dictionary<Base, Properties> propMap;
            foreach (Property p in _propGrid.Properties)
            {
                if (!p.ReadOnly)
                {
                    // Inefficient, but clean. We can write a better loop from this one
                    if (GetDependentPropertyMap(p, out propMap))
                    {
                        foreach (Base obj in _objs)
                        {
                            obj.SetProperty(p, ref updateNeeded, propMap[obj]);
                        }
                    }
                }
            }
            _wksp.PropertyChanged(updateNeeded);
            
            UpdateProperties();
            _propGrid.UpdateErrorDisplay(!_lockMode);
        }
        private void FadeTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                this.Opacity += .15;
                // 0.89 rather than 0.9 tolerates rounding: six additions of .15 may give slightly
                // less than 0.9 in double arithmetic.
                if (this.Opacity > 0.89)
                {
                    // The final opacity is 0.95, not 1.0, so a faded popup always stays slightly
                    // see-through.
                    this.Opacity = 0.95;
                    _fadeTimer.Stop();
                }
            }
            catch (Win32Exception)
            {
                _opacityFailed = true;
                ApplicationData.NoFade = true;
                _fadeTimer.Stop();
                // If even full opacity fails, the popup is closed without committing, instead of
                // being left invisible.
                try
                {
                    this.Opacity = 1.0;
                }
                catch (Win32Exception)
                {
                    Close(true);
                }
            }
        }
        #endregion

        #region Private helpers

        private bool GetDependentPropertyMap(Property prop, out Dictionary<Base, Properties> propMap)
        {
            propMap = new Dictionary<Base, Properties>(_objs.Length);
            bool valid;
            // The local flag means "an error was found". It is set by the source property or by
            // any visible dependent in Error, and the result is its inverse: true means no errors.
            if (prop.State == PropState.Error)
                valid = true;
            else
                valid = false;

            Properties depProps;
            foreach (Base obj in _objs)
            {
                depProps = GetDependentProps(obj.GetDependentProps(prop.ID));
                foreach (Property tarProp in depProps)
                {
                    if (tarProp.State == PropState.Error)
                        valid = true;
                }
                // Every object is added so callers can index propMap[obj] for all of _objs.
                propMap.Add(obj, depProps);
            }
            return !valid;
        }

        private bool MouseClickOnControl()
        {
            // True here means the cursor is outside the popup; clicks on the illustration are then
            // excluded.
            bool mouseClickOnCtrl = !Bounds.Contains(Cursor.Position);
            if (mouseClickOnCtrl)
            {
                mouseClickOnCtrl = !_propGrid.IsClickOnIllustration(Cursor.Position);
            }

            // if dropdown on prop list is visible, it is used to edit properties,
            // and this should not cause a close of the property window...
            // This might not be allowed if we want to click somewhere to close 
            // the popup window, but right mouse click will close the dropdown
            // also.
            if (_propGrid.DropDownOrPopupVisible)
            {
                mouseClickOnCtrl = false;
            }

            bool stayOpen = false;
            if (mouseClickOnCtrl)
            {
                // Close may be declined by the user in the invalid-values prompt. Then the popup
                // stays open and the click is swallowed.
                stayOpen = !Close(false);
            }

            return stayOpen;
        }

        private void SetGridFromObjs()
        {
            if (_objs != null && _objs.Length > 0)
            {
                List<string> idenString = new List<string>(_objs.Length);
                Properties[] tmpProps = new Properties[_objs.Length];
                TypeID type = TypeID.UnknownId;
                bool multi = false;
                //check to see if we need the specialized staircase properties
                //based on the current selection
                bool allStairGroups, hasSubGroup;
                Group.GetGroupSelectStats(_objs, out allStairGroups, out hasSubGroup);
                // This is the index of the last selected group that is not a subgroup. It stays 0
                // when no such group is selected.
                int topLevelIdx = 0;
                for (int j = 0; j < _objs.Length; j++)
                {
                    //for special case: if a stair group and a subgroup are both selected,
                    //use the main group for the background, not the subgroup
                    Base obj = _objs[j];
                    Properties propList = new Properties(50);
                    obj.GetProperties(propList);
                    tmpProps[j] = propList;
                    if (obj.IsA(TypeID.GroupId))
                    {
                        Group group = (Group)obj;
                        if (!group.IsSubGroup())
                        {
                            topLevelIdx = j;
                        }
                    }
                    Property area = propList.Find(PropID.Area);
                    string sMain;
                    if (area == null)
                    {
                        //this does not need the run generation time
                        area = new Property(PropID.Area, obj.GetIsMetric());
                        // When the object cannot supply an area, an empty string is used in the
                        // title.
                        sMain = obj.GetProperty(PropID.Area, area) ? area.Value.ToString() : "";
                    }
                    else
                        sMain = area.Value.ToString();
                    if (obj.IsA(TypeID.WallSurfaceId))
                        sMain = ((WallSurface)obj).GetRoom() == null ? RC.GetStr("SKT_WALL_EXT", sMain) : RC.GetStr("SKT_WALL_INT", sMain);
                    idenString.Add(sMain);

                    //Should this be something other than a SketchType?  Selections
                    //of Roof2 and Roof will not match, for example
                    if (type == TypeID.UnknownId)
                    {
                        type = obj.SketchType; // it can be other types
                    }
                    else if (type != obj.SketchType)
                    {
                        // The title uses the type name only when every object has the same
                        // SketchType. Otherwise it reads "multiple".
                        multi = true;
                    }
                }
                string name = SysCore.StringToTitle(Base.GetUIName(type));
                if (multi)
                    name = RC.GetStr("MULTIPLE");
                //.NET multi-string join takes care of commas:
                string identifier = String.Join(", ", idenString.ToArray());
                // Add onto the properties title to display to the window layer
                Properties props = Property.FilterAndMergeProps(_iHost, tmpProps, allStairGroups, hasSubGroup, topLevelIdx);

                // Determine if lock mode is active
                var topLocked = props.FindIndex(prop => prop.LockState != Sketch.Busi.LockOptions.Unlocked);
                // Lock mode is on when any merged property has a lock state other than Unlocked.
                // It changes how edits are checked, how errors are shown, and whether Close asks
                // about invalid values.
                _lockMode = topLocked >= 0;

                Property.UpdatePropertyVisibility(_objs, props, allStairGroups, hasSubGroup);

                _propGrid.IHost = _iHost;
                // The metric flag follows this host feature, not the objects' own GetIsMetric.
                _propGrid.UseMetric = _iHost.HasFeature(ClientFeature.RangeOfSeriesPatterns);
                _propGrid.Title = String.Format(RC.GetStr("SKT_ROOM_GEN_PAGE_FORM_NAME"), name, identifier);
                _propGrid.Properties = props;
                _propGrid.UpdateProperties();
            }
        }

        private void ShowStaircaseRefWinDialog(object sender, EventArgs ea)
        {
            if (_wksp == null) // Happens when pressing enter in the property window, and object renovation is off. 
                return;

            // The core state is fetched before the stair window is set up, because gathering the
            // current stair values needs it.
            ITables.ICoreState iCoreState = Hook.GetCoreState(_iHost);

            _iStaircaseRefWin = _wksp.GetIStairRefWindow();
            if (_iStaircaseRefWin != null)
            {
                IStaircaseConstrOpts stairDefs = _iHost.GetStaircaseConstructionDefaults();
                // The defaults are copied before gathering, so the selection's values never
                // overwrite the host's stored defaults.
                IStaircaseConstrOpts updateOptions = stairDefs.GetCopy();
                Staircase.GatherStaircaseProperties(_objs, ref updateOptions, iCoreState);
                _iStaircaseRefWin.SetupGridForSketch(updateOptions, true, true);
                _iStaircaseRefWin.SetParentWindow(_wksp);
                _iStaircaseRefWin.WindowClosed += StairRefWindowClosed;

                _iStaircaseRefWin.ShowThisDialog();
            }
        }

        //this is a model refresh
        private void StairRefWindowClosed(object sender, EventArgs e)
        {
            if (_iStaircaseRefWin.DlgResult)
            {
                UpdateType updateNeeded = 0;
                IStaircaseConstrOpts stairProps = _iStaircaseRefWin.GetProperties;

                ITables.ICoreState iCoreState = Hook.GetCoreState(_iHost);
                Staircase.SetStaircasePropertiesFromRefWin(_objs, stairProps, ref updateNeeded,
                    iCoreState);

                //have to update the midstate because we may have heavy multi-selection geometric tweaks
                //that end up modifying the parent object
                _wksp.PropertyChanged(updateNeeded);
                UpdateProperties();
            }
            // The handler is removed and the window disposed on every close, and the field is
            // cleared. Each button press gets a fresh window from the workspace, and the mouse
            // filter stops checking its bounds.
            _iStaircaseRefWin.WindowClosed -= StairRefWindowClosed;
            ((IDisposable)_iStaircaseRefWin).Dispose();
            _iStaircaseRefWin = null;
        }

        /// <summary>
        /// Shows either the railing refwin for traditional, balustrade for new staircase
        /// refwin
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ea"></param>
        private void ShowStaircaseRailingRefWinDialog(object sender, EventArgs ea)
        {
            if (_wksp == null) // Happens when pressing enter in the property window, and object renovation is off. 
                return;
            _iStaircaseRefWin = _wksp.GetIStairRefWindow();
            if (_iStaircaseRefWin != null)
            {
                IStaircaseConstrOpts stairDefs = _iHost.GetStaircaseConstructionDefaults();
                IStaircaseConstrOpts railOpt = stairDefs.GetCopy();

                SharedBalusterProps railingProps = new SharedBalusterProps(_iHost.HasFeature(ClientFeature.RangeOfSeriesPatterns));
                railingProps.GatherStaircaseRailingProperties(_objs, ref railOpt);

                //if any of the walls/posts are not part of a staircase, we show the edit-in-place and inside
                //railing controls
                bool isStrictlyStairRailing = true;
                foreach (Base obj in _objs)
                {
                    if (obj.IsA(TypeID.RailId) && !obj.IsA(TypeID.StairRailId))
                    {
                        isStrictlyStairRailing = false;
                        break;
                    }
                    if (obj.IsA(TypeID.WallId) || obj.IsA(TypeID.WallSurfaceId))
                    {
                        Base parent = obj.Parent;
                        if (parent != null && parent.IsA(TypeID.RailId))
                        {
                            if (!parent.IsA(TypeID.StairRailId)) //post example
                            {
                                isStrictlyStairRailing = false;
                                break;
                            }
                        }
                    }
                }

                _iStaircaseRefWin.SetupGridForSketch(railOpt, false, isStrictlyStairRailing);
                _iStaircaseRefWin.SetParentWindow(_wksp);
                _iStaircaseRefWin.WindowClosed += StairRailingWindowClosed;
                _iStaircaseRefWin.ShowThisDialog();
            }
        }

        //this is always a model refresh
        private void StairRailingWindowClosed(object sender, EventArgs e)
        {
            if (_iStaircaseRefWin.DlgResult)
            {
                UpdateType updateNeeded = 0;
                IStaircaseConstrOpts railOpts = _iStaircaseRefWin.GetProperties;
                SharedBalusterProps sharedProps = new SharedBalusterProps(_iHost.HasFeature(ClientFeature.RangeOfSeriesPatterns));
                sharedProps.SetStaircaseRailingPropertiesFromRefWin(_objs, railOpts, ref updateNeeded);

                //have to update the midstate because we may have heavy multi-selection geometric tweaks
                //that end up modifying the parent object
                _wksp.PropertyChanged(updateNeeded);
                UpdateProperties();
            }
            // Same cleanup as the stair window: unsubscribe, dispose and clear, so a later press
            // starts fresh.
            _iStaircaseRefWin.WindowClosed -= StairRailingWindowClosed;
            ((IDisposable)_iStaircaseRefWin).Dispose();
            _iStaircaseRefWin = null;
        }

        private void ShowCustomRoofProperty(object sender, EventArgs ea)
        {
            _wksp.DoCustomRoof();
        }

        private void ShowAllVarsDialog(object o, EventArgs ea)
        {
            if (_objs.Length > 0)
            {
                Dimensioned mainGroup = null;
                Dimensioned alt = null;
                foreach (Base obj in _objs)
                {
                    // A top-level dimensioned group wins at once. Otherwise the first subgroup or
                    // dimensioned object seen is used. If none is dimensioned, the model is
                    // initialized with null.
                    if (obj.IsA(TypeID.GroupId) && obj.IsA(TypeID.DimensionedId))
                    {
                        if (!((Group)obj).IsSubGroup())
                        {
                            mainGroup = (Dimensioned)obj;
                            break;
                        }
                        else if (alt == null)
                        {
                            alt = (Dimensioned)obj;
                        }
                    }
                    else if (obj.IsA(TypeID.DimensionedId) && alt == null)
                    {
                        alt = (Dimensioned)obj;
                    }
                }
                if (mainGroup == null) mainGroup = alt;

                _variablesDlgView = new VariablesDlgView();
                VariablesDlgModel model = new VariablesDlgModel();
                model.Initialize(mainGroup);

                VariablesDlgPresenter presenter = new VariablesDlgPresenter(model);
                _variablesDlgView.Initialize(presenter);

                //start this in the same initial position as we were opened
                _variablesDlgView.SetOwner(this);
                // The dialog opens 4 px down and right of the popup's top-left corner.
                _variablesDlgView.InitializePositionAndSize(Top + 4, Left + 4, Handle);
                _variablesDlgView.Closed += VariablesDlgViewOnClosed;
                // The dialog is modal; WndProc still focuses it when the application is
                // reactivated while it is open.
                _variablesDlgView.ShowDialog();
            }
        }

        /// <summary>
        /// Reference the _variablesDlgView just in case WM_ACTIVATEAPP came after the this dialog 
        /// was closed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private void VariablesDlgViewOnClosed(object sender, EventArgs eventArgs)
        {
            // The field is cleared on close so WM_ACTIVATEAPP no longer tries to focus a closed
            // dialog.
            _variablesDlgView.Closed -= VariablesDlgViewOnClosed;
            _variablesDlgView = null;
        }
        
        //helper - retrieve dependent properties array based
        //on the list of PropIDs
        private Properties GetDependentProps(List<PropID> propIDs)
        {
            Properties dependentProps = new Properties(propIDs.Count);
            foreach (PropID depPropID in propIDs)
            {
                // This could be caching
                Property depProp = _propGrid.Properties.Find(delegate(Property testProp) { return depPropID == testProp.ID; });
                // Dependents that are missing from the grid or hidden are left out, so checks only
                // ever involve values the user can see.
                if(depProp != null && depProp.Visible)
                    dependentProps.Add(depProp);
            }
            return dependentProps;
        }

        /// <summary>
        /// helper function used to test and see if a prop is part of any object (it has to be since we're just trying this
        /// to see if we can find a valid set of props)
        /// if any one fails, we don't continue and skip this property target
        /// we are merely testing to see if there is a valid default from our selection of props,
        /// so we can stop as soon as we find one property test for one object that's valid
        /// </summary>
        /// <param name="prop"></param>
        /// <returns></returns>
        private bool PropAndDependentPropsValid(Property prop)
        {
            //no need to keep going if the source property is already in error
            bool valid = prop.State == PropState.Error ? true : false;
            if (!valid)
            {
                Properties dependentProps;
                foreach (Base obj in _objs)
                {
                    dependentProps = GetDependentProps(obj.GetDependentProps(prop.ID));
                    foreach (Property tarProp in dependentProps)
                    {
                        // A dependent in Error counts only if this object actually has that
                        // property.
                        if (obj.IsValidProperty(tarProp.ID) && tarProp.State == PropState.Error)
                            valid = true;
                    }
                }
            }
            // True means neither the property nor any applicable visible dependent is in Error.
            return !valid;
        }

        //to avoid flicker, we actually let every object held in memory... only when we need to display them do we re-build their
        //properties
        //we should never call Control.Controls.Clear when closing this control, or our hidden controls will be lost
        //if we do need to close, we should actually treat open/close a lot like our tools - we don't actually destroy/create
        //tons of things each time.. we leave things in memory, but hide them until they're needed
        private void UpdateProperties()
        {
            //helper to check if our property grid fields should reflect a multi select value
            //we dont allow multi select of gradable roof objects
            foreach (Property prop in _propGrid.Properties)
            {
                // In lock mode every property is refreshed from the objects. Otherwise a property
                // whose pair is in Error keeps the user's entered value, so the error stays
                // visible.
                if (_lockMode || PropAndDependentPropsValid(prop)) // Always change it when in lock mode
                {
                    // Options are cleared before reading so MergeOptions below can build the union
                    // over the selection.
                    prop.ClearOptions();// need this to get SetOptionString to work on multiple options set.
                    prop.IsMultipleValue = false;  // reset it
                    if (_objs.Length > 0)
                    {
                        // The first object supplies the shown value; the others only decide
                        // whether it is marked as multiple.
                        _objs[0].GetProperty(prop.ID, prop); //sets prop.Value
                        if (_objs.Length > 1)
                        {
                            object currentVal = prop.Value;
                            //gather the properties for this item and make sure they are showing properly
                            for (int i = 1; i < _objs.Length; i++)
                            {
                                Property tempProp = new Property(prop.ID, _objs[i].GetIsMetric());
                                _objs[i].GetProperty(tempProp.ID, tempProp);
                                if (currentVal != null)
                                {
                                    // Doubles are compared with SysMath.DoubleEQ so rounding noise
                                    // does not mark a value as multiple. When the first object's
                                    // value is null, the property is never marked multiple.
                                    if (currentVal.GetType() == typeof(double)) // if double need to compare with equality
                                    {
                                        if (tempProp.Value != null && !SysMath.DoubleEQ((double)currentVal, (double)tempProp.Value))
                                            prop.IsMultipleValue = true;
                                    }
                                    else if (!currentVal.Equals(tempProp.Value))
                                        prop.IsMultipleValue = true;
                                }
                                prop.MergeOptions(tempProp);
                            }
                        }
                    }
                }
            }

            Property.UpdatePropertyVisibility(_objs, _propGrid.Properties);
            _propGrid.UpdateProperties();
            SetSizeAndLocation(false);
        }

        private void ResetPropState()
        {
            foreach (Property sProp in _propGrid.Properties)
            {
                sProp.State = PropState.Default;
            }
        }

        private void SetSize()
        {
            Rectangle desktopRect = Screen.GetWorkingArea(_location);

            // The grid is asked for its preferred size at the current width, capped at the
            // working-area height of the monitor that holds _location.
            ClientSize = _propGrid.GetPreferredSize(new Size(ClientSize.Width, desktopRect.Height));

            // When the vertical scrollbar appears or disappears, the width is widened or narrowed
            // by one scrollbar width. For example, a 17 px bar turns a 357 px client into 374 px,
            // so the content is not covered by the bar.
            if (_preVertBarVisible && !_propGrid.ScrollbarVertVisible)
            {
                _preVertBarVisible = _propGrid.ScrollbarVertVisible;
                ClientSize = _propGrid.GetPreferredSize(new Size(ClientSize.Width - SystemInformation.VerticalScrollBarWidth, desktopRect.Height));
            }
            else if (!_preVertBarVisible && _propGrid.ScrollbarVertVisible)
            {
                _preVertBarVisible = _propGrid.ScrollbarVertVisible;
                ClientSize = _propGrid.GetPreferredSize(new Size(ClientSize.Width + SystemInformation.VerticalScrollBarWidth, desktopRect.Height));
            }
        }

        private void SetSizeAndLocation(bool setLocation)
        {
            SetSize();
            if (setLocation)
            {
                Rectangle desktopRect = Screen.GetWorkingArea(_location);
                // The window is shifted back so its far edges stay inside the working area. For
                // example, with a working area 0–1920 wide, a 400 px window at X 1700 moves to X
                // 1520. Only the right and bottom edges are clamped.
                if (_location.X + this.Size.Width > desktopRect.X + desktopRect.Width)
                {
                    _location.X = desktopRect.X + desktopRect.Width - this.Size.Width;
                }
                if (_location.Y + this.Size.Height > desktopRect.Y + desktopRect.Height)
                {
                    _location.Y = desktopRect.Y + desktopRect.Height - this.Size.Height;
                }
                // _location is changed by the clamp, so the stored position and the window stay in
                // step.
                Location = _location;
            }
        }

        private Properties GetInvalidProps()
        {
            Properties invalidProps = _propGrid.GetInvalidProperties();
            
            for (int i = 0; i < invalidProps.Count; i++)
            {
                // After RemoveAt the index steps back one, so the item that moved into slot i is
                // not skipped.
                if (!invalidProps[i].Visible)
                {
                    invalidProps.RemoveAt(i);
                    i--;
                }
            }

            // Dependents of invalid properties are added too, because they may be the values that
            // conflict with the edit. Each ID is added at most once, and only if it is visible.
            Properties summaryInvalid = new Properties(invalidProps);
            List<PropID> deps;
            // Properties without errors can still affect the prop updated (the triggering edit) so we need to take a look too
            if (invalidProps.Count > 0)
            {
                foreach (Base obj in _objs)
                {
                    foreach (Property prop in invalidProps)
                    {
                        deps = obj.GetDependentProps(prop.ID);
                        foreach (PropID depID in deps)
                        {
                            if (!summaryInvalid.Exists(delegate(Property tempProp1) { return tempProp1.ID == depID; }))
                            {
                                // Get it if it is valid so we didn't report it already
                                Property depProp = _propGrid.Properties.Find(depID);
                                if (depProp != null && depProp.Visible)
                                    summaryInvalid.Add(depProp);
                            }
                        }
                    }
                }
            }
            return summaryInvalid;
        }

        /// <summary>
        /// True only when the selection holds both a gable-type roof (lean-to, gambrel, gable barn,
        /// gable, A-frame) and a hip-type roof (circular or ogee hip). Other roof types and single
        /// selections never count.
        /// </summary>
        private static bool IsMultipleRoofTypesSelected(Base[] objs)
        {
            if (objs != null && objs.Length > 1)
            {
                bool gablePresent = false;
                bool hipPresent = false;

                for (int n = 0; n < objs.Length; n++)
                {
                    Base obj = objs[n];
                    if (obj.IsA(TypeID.StdRoofId))
                    {
                        switch (((StdRoof2) obj).RoofType)
                        {
                            case RoofType.LeanTo:
                            case RoofType.Gambrel:
                            case RoofType.GableBarn:
                            case RoofType.Gable:
                            case RoofType.AFrame:
                                {
                                    gablePresent = true;
                                    if (hipPresent)
                                        return true;
                                }
                                break;
                            case RoofType.CircularHip:
                            case RoofType.OgeeHip:
                                {
                                    hipPresent = true;
                                    if (gablePresent)
                                        return true;
                                }
                                break;
                        }
                    }
                }
            }
            return false;
        }
        #endregion

        #region Public interface

        /// <summary>
        /// Show the property grid window
        /// </summary>
        public void Show(IHost iHost, Workspace wksp, System.Windows.Point location, Base[] objs)
        {
            _undoStack.Clear();
            if (_undoObjectStack != null)
                _undoObjectStack.Clear();
            _wksp = wksp;
            _propGrid.Initialize(_wksp);
            // The WPF point is truncated to whole pixels.
            _location = new Point((int)location.X, (int)location.Y);
            _iHost = iHost;
            _objs = objs;
            //always update, objs might be null
            if (objs != null && objs.Length > 1 && IsMultipleRoofTypesSelected(objs))
            {
                for (int n = 0; n < objs.Length; n++)
                {
                    Base obj = objs[n];
                    if (obj.IsA(TypeID.StdRoofId))
                    {
                        ((StdRoof2) obj).MultiRoofTypeSelected = true;
                    }
                }
            }
            else if (objs != null && objs.Length > 0)
            {
                for (int n = 0; n < objs.Length; n++)
                {
                    Base obj = objs[n];
                    if (obj.IsA(TypeID.StdRoofId))
                    {
                        ((StdRoof2)obj).MultiRoofTypeSelected = false;
                    }
                }
            }
            // A staircase is marked as part of a multi-selection whenever more than one object is
            // selected, and cleared only when it is selected alone.
            if (objs != null && objs.Length > 1)
            {
                for (int n = 0; n < objs.Length; n++)
                {
                    Base obj = objs[n];
                    if (obj.IsA(TypeID.StaircaseId))
                    {
                        ((Staircase )obj).MultipleStairsSelected = true;
                    }
                }
            }
            if (objs != null && objs.Length == 1 && objs[0].IsA(TypeID.StaircaseId))
            {
                ((Staircase)objs[0]).MultipleStairsSelected = false;
            }
            _propGrid.UndoActive = false; // False by default
            // The grid is filled before sizing, because SetSize measures the grid's preferred
            // size.
            SetGridFromObjs();

            SetSizeAndLocation(true);
            
            Show(); // This triggers the updating of the grid

            _propGrid.DisplayIllustration();

            //do this before you _show_ dialog so we can always catch the mouse click outside of it
            Application.AddMessageFilter(this);

            if (!ApplicationData.NoFade)
            {
                // The fade only runs when fading is on; Close resets opacity to 0 so every show
                // fades in from transparent.
                _fadeTimer.Start();
            }
            _propGrid.SetCurrentCell(PropID.Area); // Start by highlighting "Area"
        }

        public void UnHookEvents()
        {
            _propGrid.CustomRoofButtonClicked -= ShowCustomRoofProperty;
            LocationChanged -= PropertyPopupWin_LocationChanged;
        }

        /// <summary>
        /// clear the data and hide the window
        /// </summary>
        /// <param name="cancel"></param>
        /// <returns></returns>
        public bool Close(bool cancel)
        {
            // The filter is removed first, so clicks in the invalid-values prompt are not seen as
            // outside clicks. It is added back if the user cancels.
            Application.RemoveMessageFilter(this);

            // In lock mode invalid values are not reported on close, because edits were already
            // blocked or undone.
            if (!_lockMode)
            {
                Properties invalidProps = GetInvalidProps();

                if (invalidProps.Count > 0)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (Property p in invalidProps)
                    {
                        sb.AppendLine(p.UIName);
                    }
                    if (MessageBoxOld.OKCancelQuestion(this, string.Format(RC.GetStr("INVALID_VALUES_FOR_PROPERTIES_PROMPT_"), sb.ToString())) ==
                        DialogResult.Cancel)
                    {
                        Application.AddMessageFilter(this);
                        Focus();
                        return false;
                    }
                }
            }

            // cancel false commits pending grid edits; cancel true discards them.
            if (!cancel) // On false we should commit the changes
            {
                _propGrid.CommitChanges();
            }
            _propGrid.SaveCategoryStateIfNeeded();
            // The grid items are cleared and the window hidden, not disposed, so the same form is
            // reused by the next Show.
            _propGrid.ClearGridItems();
            _propGrid.UnhookEvents();
            if (!ApplicationData.NoFade)
            {
                // Opacity goes back to 0 so the next Show starts the fade from transparent.
                this.Opacity = 0.0;
            }
            _wksp.Focus();

            Hide();

            return true;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // A user close, such as Alt+F4, is turned into a cancelling hide so the form survives
            // for reuse. Other close reasons go ahead normally.
            if(e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Close(true);
            }
            base.OnFormClosing(e);
        }

        protected override void WndProc(ref Message m)
        {
            int windowsMessage = m.Msg;
            switch (windowsMessage)
            {
                case 0x1C: // WM_ACTIVATEAPP
                    // A non-zero WParam means the application is being activated. Focus goes to
                    // the variables dialog first and then back to the popup.
                    if (m.WParam.ToInt64() != 0 && Visible)
                    {
                        if (_variablesDlgView != null)
                            _variablesDlgView.Focus();
                        Focus();
                    }
                    break;
            }
            base.WndProc(ref m);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            Keys keyCode = e.KeyCode;
            // Escape on an open drop down is left to the drop down
            if (keyCode == Keys.Escape && !_propGrid.DropDownOrPopupVisible)
            {
                Close(true);
                return;
            }
            base.OnKeyDown(e);
        }
        #endregion
        #region IMessageFilter Members
        public bool UndoUseObjects
        {
            get { return _undoUseObject; }
            set { _undoUseObject = value; }
        }

        public bool PreFilterMessage(ref Message m)
        {
            // While a message box from this popup is up, every message passes through unfiltered.
            if (!_skipPreFilterMsg)
            {
                switch (m.Msg)
                {
                    // Button-up and double-click messages pass through untouched; only button-down
                    // closes or drags.
                    case 0xA2:  // WM_NCLBUTTONUP
                    case 0xA3:  // WM_NCLBUTTONDBLCLK
                    case 0x202: // WM_LBUTTONUP
                    case 0x203: // WM_LBUTTONDBLCLK
                        break;
                    case 0xA1:  // WM_NCLBUTTONDOWN
                    case 0xA4:  // WM_NCRBUTTONDOWN
                    case 0x201: // WM_LBUTTONDOWN
                    case 0x204: // WM_RBUTTONDOWN
                        // A click on the toolbar drags the window
                        if (_propGrid.IsPointOnToolbar(Cursor.Position))
                        {
                            ReleaseCapture();
                            // Releasing mouse capture and then sending a non-client
                            // left-button-down with HT_CAPTION makes Windows treat the press as a
                            // press on a title bar. The borderless form is then dragged with the
                            // mouse for as long as the button stays down.
                            SendMessage(Handle, 0xA1, HT_CAPTION, 0);
                        }
                        // A true return swallows the click. MouseClickOnControl returns true only
                        // when the click landed outside the popup and Close(false) was declined,
                        // so the popup stays open and the click never reaches the window
                        // underneath. Clicks inside the popup, or on the illustration, always pass
                        // through.
                        return MouseClickOnControl();
                    case 0xA0:  // WM_NCMOUSEMOVE
                    case 0x200: // WM_MOUSEMOVE
                        // Mouse moves outside both the popup and any open stair settings window
                        // are swallowed, so the windows underneath see no hover while the popup is
                        // up. Moves over either window are passed on.
                        bool close = true;
                        if (_iStaircaseRefWin != null)
                        {
                            // Both the reference-window bounds and the plain bounds are tested.
                            // The pointer counts as inside if it lies in either rectangle.
                            SketchRect refWinRect = _iStaircaseRefWin.GetRefWinBounds();
                            System.Drawing.Rectangle rect = new Rectangle((int)refWinRect.X, (int)refWinRect.Y, (int)refWinRect.Width, (int)refWinRect.Height);
                            close = !rect.Contains(Cursor.Position);
                            if (close)
                            {
                                refWinRect = _iStaircaseRefWin.GetBounds();
                                rect = new Rectangle((int)refWinRect.X, (int)refWinRect.Y, (int)refWinRect.Width, (int)refWinRect.Height);
                                close = !rect.Contains(Cursor.Position);
                            }
                        }
                        if (close)
                            close = !Bounds.Contains(Cursor.Position);
                        return close;
                    default:
                        break;
                }
            }
            return false;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this._propGrid = new Sketch.UI.Controls.SktPropertyGridWin();
            this.SuspendLayout();
            // 
            // _propGrid
            // 
            this._propGrid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._propGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._propGrid.IHost = null;
            this._propGrid.Location = new System.Drawing.Point(0, 0);
            this._propGrid.Name = "_propGrid";
            this._propGrid.Owner = null;
            this._propGrid.Size = new System.Drawing.Size(357, 242);
            this._propGrid.TabIndex = 5;
            this._propGrid.Title = null;
            this._propGrid.UndoActive = false;
            this._propGrid.UseMetric = false;
            // 
            // PropertyPopupWin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(357, 242);
            this.ControlBox = false;
            this.Controls.Add(this._propGrid);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PropertyPopup";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Properties";
            this.TransparencyKey = System.Drawing.Color.LimeGreen;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
