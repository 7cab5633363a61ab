/*
 * Backs a dialog that adds or edits one missing wall of a subroom. It works on a copy of the wall
 * document and keeps the length and height spinners within caps taken from the subroom and from
 * the room the wall opens into. It also decides which of four opening types (both, floor, ceiling,
 * neither) the current height allows. Setters report changes through COLPropertyChanged and
 * warnings through ShowMessage, so the view must attach both to see updates and messages. FormExit
 * checks the inputs and runs ValidateMissingWalls on a cloned dimension document; only SaveData
 * writes the copy back into the caller's wall.
 */
using System;
using System.Collections.ObjectModel;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.Proj.Model
{
    /// <summary>
    /// Edits reach the working copy _mw as they happen: the type methods set its opening flags and
    /// the field handlers set its length and height, while the quantity waits for FormExit.
    /// </summary>
    public class MissingWallModel : IModel
    {
        /// <summary>
        /// Called with the property name after each notifying setter runs, in place of a
        /// property-changed event; when it is null, changes go unreported.
        /// </summary>
        public Action<string> COLPropertyChanged;
        /// <summary>
        /// Run through SysAction.RunAction after the user closes a length warning, so the view can
        /// return focus to the length spinner; HeightFocus does the same for height.
        /// </summary>
        public Action LengthFocus;
        public Action HeightFocus;

        /// <summary>
        /// True when the constructor gets a negative mwPos: validation then appends the wall to the
        /// subroom instead of replacing the entry at _mwPos.
        /// </summary>
        private Boolean insertMode;
        private EstData _estData;
        private int _grpID;
        private DimDoc _dim;
        private DimSubroomDoc _subdoc;
        /// <summary>
        /// Working copy of the wall, made in the constructor, so edits leave the caller's document
        /// untouched; _mwOrigRef is the caller's instance, written only by SaveData.
        /// </summary>
        private DimMissingWallDoc _mw;
        private DimMissingWallDoc _mwOrigRef;
        /// <summary>
        /// When true in insert mode, the length spinner is left at zero instead of being filled
        /// with the largest allowed length.
        /// </summary>
        private Boolean _dontSetDefaultLength;
        private Double _length;
        private Double _height;
        /// <summary>
        /// Amount by which a typed length or height may exceed its cap before a warning is shown;
        /// the value is clamped to the cap either way.
        /// </summary>
        private Double _tolerancbrimeRelUnits;
        /// <summary>
        /// Index of the edited wall in the subroom's MissingWalls list, or negative to add a new
        /// wall.
        /// </summary>
        private int _mwPos;
        /// <summary>
        /// Caps in whole sketch units from GetSketchUnits; they are recomputed when the opens-into
        /// room changes.
        /// </summary>
        private Double _maxLength;
        private Double _maxHeight;
        private int _missingWallQuantity;
        private String _currentTypeText;
        private Boolean _visibleBothPic;
        private Boolean _visibleCeilPic;
        private Boolean _visibleFloorPic;
        private Boolean _visibleNonePic;
        private Boolean _openNoneBtnEnabled;
        private Boolean _openCeilBtnEnabled;
        private Boolean _openFloorBtnEnabled;
        private Boolean _openBothBtnEnabled;
        /// <summary>
        /// View-facing copies of the caps used as spinner maximums; they change only when SetType
        /// or OpensIntoSelectionChanged assigns them.
        /// </summary>
        private Double _lengthMax;
        private Double _heightMax;
        /// <summary>
        /// Re-entry guard: LengthFieldChanged assigns Length, whose setter calls LengthFieldChanged
        /// again, and the flag turns that inner call into a no-op.
        /// </summary>
        private Boolean _isWarningLength;
        /// <summary>
        /// Shows a message and takes an optional callback for when it closes; every call site
        /// checks it for null first.
        /// </summary>
        public ShowMessageDelegate ShowMessage { [NotNull] get; [NotNull] set; }

        #region Class Members

        /// <summary>
        /// Cleared for subroom 0, where the only entry in the opens-into list is the exterior.
        /// </summary>
        public Boolean OpensIntoComboBoxEnabled { get; set; }

        /// <summary>
        /// The four Visible*Pic flags show which opening type is selected; each Set*PicButton
        /// method leaves exactly one of them true, and FormExit refuses to go on while all four are
        /// false.
        /// </summary>
        public Boolean VisibleNonePic
        {
            get { return _visibleNonePic; }
            private set
            {
                _visibleNonePic = value;
                OnChange("VisibleNonePic");
            }
        }

        public Boolean VisibleFloorPic
        {
            get { return _visibleFloorPic; }
            private set
            {
                _visibleFloorPic = value;
                OnChange("VisibleFloorPic");
            }
        }

        public Boolean VisibleCeilPic
        {
            get { return _visibleCeilPic; }
            private set
            {
                _visibleCeilPic = value;
                OnChange("VisibleCeilPic");
            }
        }

        public Boolean VisibleBothPic
        {
            get { return _visibleBothPic; }
            private set
            {
                _visibleBothPic = value;
                OnChange("VisibleBothPic");
            }
        }

        /// <summary>
        /// The four Open*BtnEnabled flags tell the view which opening types may be picked;
        /// MakeTypeMatch sets them from the wall height.
        /// </summary>
        public Boolean OpenNoneBtnEnabled
        {
            get { return _openNoneBtnEnabled; }
            private set
            {
                _openNoneBtnEnabled = value;
                OnChange("OpenNoneBtnEnabled");
            }
        }

        public Boolean OpenCeilBtnEnabled
        {
            get { return _openCeilBtnEnabled; }
            private set
            {
                _openCeilBtnEnabled = value;
                OnChange("OpenCeilBtnEnabled");
            }
        }

        public Boolean OpenFloorBtnEnabled
        {
            get { return _openFloorBtnEnabled; }
            private set
            {
                _openFloorBtnEnabled = value;
                OnChange("OpenFloorBtnEnabled");
            }
        }

        public Boolean OpenBothBtnEnabled
        {
            get { return _openBothBtnEnabled; }
            private set
            {
                _openBothBtnEnabled = value;
                OnChange("OpenBothBtnEnabled");
            }
        }

        public String CurrentTypeText
        {
            [NotNull]
            get { return _currentTypeText; }
            [NotNull]
            private set
            {
                _currentTypeText = value;
                OnChange("CurrentTypeText");
            }
        }

        /// <summary>
        /// Bound to the quantity field; it is copied into _mw.Qty only after FormExit's checks
        /// pass.
        /// </summary>
        public int MissingWallQuantity
        {
            get { return _missingWallQuantity; }
            set
            {
                _missingWallQuantity = value;
                OnChange("MissingWallQuantity");
            }
        }

        /// <summary>
        /// Does nothing when the value is unchanged. Otherwise LengthFieldChanged runs before the
        /// change is announced, so a clamp inside it first raises Length for the clamped value, and
        /// this setter then raises it a second time.
        /// </summary>
        public Double Length
        {
            get { return _length; }
            set
            {
                if (value != _length)
                {
                    _length = value;
                    LengthFieldChanged();
                    OnChange("Length");
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as Length; HeightFieldChanged also refreshes the allowed
        /// opening types from the new height.
        /// </summary>
        public Double Height
        {
            get { return _height; }
            set
            {
                if (_height != value)
                {
                    _height = value;
                    HeightFieldChanged();
                    OnChange("Height");
                }
            }
        }

        public Double LengthMax
        {
            get { return _lengthMax; }
            private set
            {
                _lengthMax = value;
                OnChange("LengthMax");
            }
        }

        public Double HeightMax
        {
            get { return _heightMax; }
            private set
            {
                _heightMax = value;
                OnChange("HeightMax");
            }
        }

        public Boolean Result { get; set; }

        public Boolean IsMetric { get; [UsedImplicitly] private set; }

        internal String Title { [NotNull] get; [NotNull]private set; }

        #endregion

        /// <summary>
        /// Entry 0 is always the exterior and entry i+1 is subroom i, so SelectedIndex is one more
        /// than _mw.OpensInto.
        /// </summary>
        public ObservableCollection<String> GroupingTypes { [NotNull]get; [NotNull]private set; }

        /// <summary>
        /// Set by the view; a new choice reaches _mw only when OpensIntoSelectionChanged is called
        /// afterwards.
        /// </summary>
        public int SelectedIndex { get; set; }

        #region Accessors

        /// <summary>
        /// A non-negative mwPos edits the wall at that index. A negative one starts a new wall with
        /// quantity 1 that opens to floor and ceiling, and into the exterior from subroom 0 or into
        /// subroom 0 from any other.
        /// </summary>
        public MissingWallModel([NotNull] EstData estData, int grpID, [NotNull] DimDoc dim,
            [NotNull] DimSubroomDoc subroom, Boolean dontSetDefaultLength, [NotNull] DimMissingWallDoc mw, int mwPos)
        {
            _estData = estData;
            _grpID = grpID;
            _dim = dim;
            _mw = new DimMissingWallDoc(mw);
            _subdoc = subroom;
            _mwOrigRef = mw;
            _mwPos = mwPos;
            _dontSetDefaultLength = dontSetDefaultLength;
            IsMetric = estData.Info.IsMetric;
            _tolerancbrimeRelUnits = (IsMetric == true ? 5 : 7.9375);

            if (_mwPos >= 0)
            {
                insertMode = false;
                _maxLength = GetSketchUnits(GetMaxLength());
                _maxHeight = GetSketchUnits(GetMaxHeight());
            }
            else
            {
                insertMode = true;
                _mw.Qty = 1;
                _mw.OpensToFloor = true;
                _mw.OpensToCeil = true;
                if (subroom.SubroomNum == 0)
                {
                    _mw.OpensIntoExterior = true;
                }
                else
                {
                    _mw.OpensInto = 0; // opens into first subroom
                }
                // The caps are computed after OpensInto is set, because GetMaxLength and
                // GetMaxHeight also limit them by the opens-into room; the new wall then starts at
                // full size.
                _maxLength = GetSketchUnits(GetMaxLength());
                _maxHeight = GetSketchUnits(GetMaxHeight());
                _mw.Length = _maxLength;
                _mw.Height = _maxHeight;
            }
            // Order matters: SetTitle needs insertMode, SetupSpinnerFields needs the caps,
            // PopulateOpensInto reads the opens-into choice, and SetType runs last so its height
            // check sees the final value.
            SetTitle();
            SetupSpinnerFields();
            MissingWallQuantity = _mw.Qty;
            PopulateOpensInto();
            SetType();
        }

        #endregion

        #region Class Methods

        /// <summary>
        /// Stops at the first failure: a type must be shown, then length and then height must be
        /// non-zero as judged by SysMath.CompareDoubles. A failed length or height check returns
        /// focus to that spinner once the message closes, and HandleValidData is reached only
        /// through ValidateMissingWalls.
        /// </summary>
        public void FormExit([NotNull] Action<Boolean> HandleValidData)
        {
            if (VisibleBothPic == false && VisibleNonePic == false && VisibleCeilPic == false && VisibleFloorPic == false)
            {
                if (ShowMessage != null)
                    ShowMessage(RS.PROJ_UI_SEL_MIS_WALL_TYPE, null);
            }
            else if (SysMath.CompareDoubles(Length, 0) == 0)
            {
                if (ShowMessage != null)
                    ShowMessage(RS.PROJ_UI_LENGTH_NOT_LT_0, (result, model) => SysAction.RunAction(LengthFocus));
            }
            else if (SysMath.CompareDoubles(Height, 0) == 0)
            {
                if (ShowMessage != null)
                    ShowMessage(RS.PROJ_UI_DIM_NOT_LT_0, (result, model) => SysAction.RunAction(HeightFocus));
            }
            else
            {
                // Copies the current field values into the working copy so that the validation
                // below sees them.
                _mw.Qty = MissingWallQuantity;
                _mw.Length = Length;
                _mw.Height = Height;
                ValidateMissingWalls(HandleValidData);
            }
        }

        /// <summary>
        /// Writes the working copy into the caller's wall through Assign; nothing here checks the
        /// values again.
        /// </summary>
        public void SaveData()
        {
            if (_mw != null)
            {
                _mwOrigRef.Assign(_mw);
            }
        }

        /// <summary>
        /// Never changes _dim: it clones the dimension document, puts a copy of the working wall
        /// into the clone, and checks the clone's subroom, plus the opens-into subroom when there
        /// is one. A failed check shows its message and OnComplete is not called; otherwise
        /// OnComplete(true) runs, after a warning closes when FindExtremes reported extremes.
        /// </summary>
        public void ValidateMissingWalls([NotNull] Action<Boolean> OnComplete)
        {
            int subid = _subdoc.SubroomNum;
            DimDoc dimNew = new DimDoc(_dim);
            DimSubroomDoc subdocNew = dimNew[subid];
            if (_mw != null)
            {
                DimMissingWallDoc mwNew = new DimMissingWallDoc(_mw);

                // In insert mode the wall is appended; otherwise it replaces the entry at _mwPos,
                // which must be a valid index into the cloned list.
                if (insertMode == true)
                {
                    subdocNew.MissingWalls.Add(null, mwNew);
                }
                else
                {
                    subdocNew.MissingWalls[_mwPos].Assign(mwNew);
                }

            }
            Boolean isOk = true;
            Double floor, cH;
            Double exLowFloor = 0, exHighFloor = 0, exHighCeiling = 0;
            // Seeds the floor and ceiling values that FindExtremes takes by ref with this
            // subroom's LL and HH.
            subdocNew.GetLL(out floor);
            subdocNew.GetHH(out cH);

            Boolean found = dimNew.FindExtremes(subid, out exLowFloor, out exHighFloor, out exHighCeiling,
                ref floor, ref cH, _estData.Info.IsMetric);

            String message;
            // Compares the three extremes with the subroom's limits; if that fails, its message is
            // kept for display.
            if (CheckValues(subdocNew, exLowFloor, exHighFloor, exHighCeiling, false, out message) == false)
            {
                isOk = false;
            }

            // The opens-into room is checked with extremes recomputed for it. Its check is skipped
            // when the first one already failed, so the first message wins, and found becomes true
            // if either FindExtremes call returned true.
            if (_mw != null && _mw.OpensIntoExterior == false)
            {
                DimSubroomDoc opensIntoSub = dimNew[_mw.OpensInto];
                if (opensIntoSub != null)
                {
                    Double intoFloor, intoCH;
                    opensIntoSub.GetLL(out intoFloor);
                    opensIntoSub.GetHH(out intoCH);
                    if (dimNew.FindExtremes(_mw.OpensInto, out exLowFloor, out exHighFloor, out exHighCeiling, ref intoFloor, ref intoCH,
                        _estData.Info.IsMetric) == true)
                    {
                        found = true;
                    }
                }
                if (opensIntoSub != null)
                {
                    if (isOk == true && CheckValues(opensIntoSub, exLowFloor, exHighFloor, exHighCeiling, true, out message) == false)
                    {
                        isOk = false;
                    }
                }
            }

            if (isOk == false)
            {
                if (ShowMessage != null)
                    ShowMessage(message, null);
            }
            else if (found == true)
            {
                // The values pass but extremes were found: the user is warned, and
                // OnComplete(true) runs once the message closes.
                if (ShowMessage != null)
                    ShowMessage(RS.PROJ_UI_MISS_WALL_BAD_DIMS, (result, model) => OnComplete(true));
            }
            else
            {
                OnComplete(true);
            }
        }

        /// <summary>
        /// Each of the four Set*PicButton methods sets the type text, shows only its own picture
        /// and writes the matching OpensToCeil and OpensToFloor flags into the working copy; none
        /// of them checks whether its button is enabled.
        /// </summary>
        public void SetFloorCeilingPicButton()
        {
            CurrentTypeText = RS.PROJ_UI_OPENS_CEIL_FLOOR;
            VisibleBothPic = true;
            VisibleCeilPic = false;
            VisibleFloorPic = false;
            VisibleNonePic = false;
            _mw.OpensToCeil = true;
            _mw.OpensToFloor = true;
        }

        public void SetFloorPicButton()
        {
            CurrentTypeText = RS.PROJ_UI_OPENS_FLOOR;
            VisibleBothPic = false;
            VisibleNonePic = false;
            VisibleCeilPic = false;
            VisibleFloorPic = true;
            _mw.OpensToCeil = false;
            _mw.OpensToFloor = true;
        }

        public void SetOpenCeilingPicButton()
        {
            CurrentTypeText = RS.PROJ_UI_OPENS_CEIL;
            VisibleBothPic = false;
            VisibleNonePic = false;
            VisibleCeilPic = true;
            VisibleFloorPic = false;
            _mw.OpensToCeil = true;
            _mw.OpensToFloor = false;
        }

        public void SetOpenNonePicButton()
        {
            CurrentTypeText = RS.PROJ_UI_OPENS_NEITHER;
            VisibleBothPic = false;
            VisibleNonePic = true;
            VisibleCeilPic = false;
            VisibleFloorPic = false;
            _mw.OpensToCeil = false;
            _mw.OpensToFloor = false;
        }

        // set type icons based on the height
        private void SetType()
        {
            // Picks the picture from the two flags, after which MakeTypeMatch may override it from
            // the height, for example by forcing floor-only; the caps are published last.
            if (_mw.OpensToFloor && _mw.OpensToCeil)
            {
                SetFloorCeilingPicButton();
            }
            else if (_mw.OpensToFloor)
            {
                SetFloorPicButton();
            }
            else if (_mw.OpensToCeil)
            {
                SetOpenCeilingPicButton();
            }
            else
            {
                SetOpenNonePicButton();
            }
            MakeTypeMatch(_mw.GetHeightConvert(IsMetric));
            HeightMax = _maxHeight;
            LengthMax = _maxLength;
        }

        private void PopulateOpensInto()
        {
            // The list is rebuilt from scratch with the exterior entry first.
            GroupingTypes = new ObservableCollection<String> {RS.EXTERIOR};
            SelectedIndex = 0;
            if (_subdoc.SubroomNum == 0)
            {
                OpensIntoComboBoxEnabled = false;
                SelectedIndex = 0;
            }
            else
            {
                FillComboBox();
            }
        }

        /// <summary>
        /// Lists only subrooms numbered below the current one: the loop stops at _subdoc.SubroomNum
        /// or when GetNext finds no more, so subroom 3 can open into 0, 1 or 2. Subroom 0 is
        /// labelled with the group's description and the others with their translated names, each
        /// after its number and two spaces.
        /// </summary>
        private void FillComboBox()
        {
            int subroomNum = _subdoc.SubroomNum;
            DimSubroomDoc sub;
            if (_dim.GetFirst(out sub) == true)
            {
                for (int i = 0; i < subroomNum; ++i)
                {
                    String name;
                    if (i == 0)
                    {
                        name = "0  ";
                        name += _estData.GetSubroom0Desc(_grpID);
                    }
                    else
                    {
                        String accName;
                        accName = sub.Name;
                        name = "";
                        name += i.ToString();
                        name += "  ";
                        name += _estData.Xm8State.Translator.SubroomDescToDisplay(accName);
                    }
                    if (name != null)
                    {
                        GroupingTypes.Add(name);
                    }
                    if (_dim.GetNext(sub, out sub) == false)
                    {
                        break;
                    }
                }
            }
            if (_mw.OpensIntoExterior == true)
            {
                SelectedIndex = 0;
            }
            else
            {
                if (GroupingTypes.Count > 0)
                {
                    // Shifts past the exterior entry, so OpensInto 2 selects item 3.
                    SelectedIndex = _mw.OpensInto + 1;
                }
                else
                {
                    SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Returns false with the first failing message. It checks mwArea against the W value, then
        /// mwCeil against PC only when the wall opens to the ceiling, then mwFloor against PF only
        /// when it opens to the floor. A value equal to its limit passes, oi picks the message
        /// wording for the opens-into room, and on success the message is empty.
        /// </summary>
        private Boolean CheckValues([NotNull] DimSubroomDoc subroom, Double mwArea, Double mwFloor, Double mwCeil,
            Boolean oi, [CanBeNull] out String message)
        {
            Double a;
            subroom.DimVarsIXVIVAN.GetW(out a);

            if (SysMath.CompareDoubles(mwArea, a) > 0)
            {
                message = oi == true ? RS.PROJ_UI_AREA_MIS_WALLS_OPENED : RS.PROJ_UI_AREA_MIS_WALLS;
                return false;
            }

            Double c;
            subroom.DimVarsIXVIVAN.GetPC(out c);
            if (_mw.OpensToCeil && SysMath.CompareDoubles(mwCeil, c) > 0)
            {
                message = oi == true ? RS.PROJ_UI_MIS_CEIL_PERIM_OPENED : RS.PROJ_UI_MIS_CEIL_PERIM;
                return false;
            }

            Double f;
            subroom.DimVarsIXVIVAN.GetPF(out f);
            if (_mw.OpensToFloor && SysMath.CompareDoubles(mwFloor, f) > 0)
            {
                message = oi == true ? RS.PROJ_UI_MIS_FLOOR_PERIM_OPENED : RS.PROJ_UI_MIS_FLOOR_PERIM;
                return false;
            }

            message = String.Empty;
            return true;
        }

        /// <summary>
        /// Insert mode fills the spinners with the caps, and the length only when
        /// _dontSetDefaultLength is false. Edit mode loads the stored sizes only when they are
        /// within the caps; a larger stored value leaves that spinner at its starting zero, which
        /// FormExit rejects. Each assignment runs the field-changed handler, which also updates
        /// _mw.
        /// </summary>
        private void SetupSpinnerFields()
        {
            if (insertMode)
            {
                Height = _maxHeight;
                if (_dontSetDefaultLength == false)
                {
                    Length = _maxLength;
                }
            }
            else
            {
                if (SysMath.CompareDoubles(_mw.Length, _maxLength) <= 0)
                { Length = _mw.Length; }

                if (SysMath.CompareDoubles(_mw.Height, _maxHeight) <= 0)
                { Height = _mw.Height; }
            }
        }

        /// <summary>
        /// The longest wall is this subroom's LL, or the smaller of this subroom's and the
        /// opens-into subroom's LL; for example, 144 and 120 give 120. Callers convert the result
        /// with GetSketchUnits.
        /// </summary>
        private Double GetMaxLength()
        {
            Double length;
            _subdoc.GetLL(out length);

            if (_mw.OpensIntoExterior)
            { return length; }
            DimSubroomDoc opensIntoSubroom = _dim[_mw.OpensInto];
            Double opensIntoLength;
            opensIntoSubroom.GetLL(out opensIntoLength);
            return Min(length, opensIntoLength);
        }

        private static Double Min(Double dim1, Double dim2)
        {
            return Math.Min(dim1, dim2);
        }

        /// <summary>
        /// Same rule with HH: a wall between subrooms with HH 96 and 80 can be at most 80 high.
        /// </summary>
        private Double GetMaxHeight()
        {
            Double height;
            _subdoc.GetHH(out height);

            if (_mw.OpensIntoExterior)
            { return height; }
            DimSubroomDoc opensIntoSubroom = _dim[_mw.OpensInto];
            Double opensIntoHeight;
            opensIntoSubroom.GetHH(out opensIntoHeight);
            return Min(height, opensIntoHeight);
        }

        /// <summary>
        /// Converts with DimUtil.ToSKU for the current unit system, then rounds to an int, so the
        /// caps are whole sketch units.
        /// </summary>
        private int GetSketchUnits(Double val)
        {
            return SysMath.RoundDoubleToInt(DimUtil.ToSKU(val, IsMetric));
        }

        /// <summary>
        /// Uses the group's subroom-0 description or the subroom's translated name; an empty result
        /// falls back to the titles without a name, and insertMode picks add or edit wording.
        /// </summary>
        private void SetTitle()
        {
            String grpDisplayDesc;
            if (_subdoc.SubroomNum == 0)
            {
                grpDisplayDesc = _estData.GetSubroom0Desc(_grpID);
            }
            else
            {
                grpDisplayDesc = _subdoc.Name;
                grpDisplayDesc = _estData.Xm8State.Translator.SubroomDescToDisplay(grpDisplayDesc);
            }

            if (grpDisplayDesc.Length > 0)
            {
                Title = insertMode ? RS.PROJ_UI_ADD_WALL_INFO_FOR(grpDisplayDesc)
                                   : RS.PROJ_UI_EDIT_WALL_INFO_FOR(grpDisplayDesc);
            }
            else
            {
                Title = insertMode ? RS.PROJ_UI_ADD_WALL_INFO : RS.PROJ_UI_EDIT_WALL_INFO;
            }
        }

        private void OnChange([NotNull] String propName)
        {
            // Copying the delegate before the null check avoids calling a handler that is cleared
            // in between.
            var handler = COLPropertyChanged;
            if (handler != null) handler(propName);
        }

        /// <summary>
        /// Decides which opening types the height allows. hh is the subroom's HH, and sh is its SH,
        /// or hh when SH is zero or negative. With hh 96 and sh 80: a height of 96 allows only
        /// both, 85 allows all four, and 60 allows all but both, clearing a both choice.
        /// </summary>
        private void MakeTypeMatch(Double height)
        {
            Double hh;
            _subdoc.GetHH(out hh);
            Double sh;
            _subdoc.GetSH(out sh);
            if (SysMath.CompareDoubles(sh, 0) <= 0)
            {
                sh = hh;
            }

            if (_mw.OpensIntoExterior == false)
            {
                DimSubroomDoc opensIntoSub = _dim[_mw.OpensInto];
                if (opensIntoSub != null)
                {
                    Double intoHH;
                    opensIntoSub.GetHH(out intoHH);
                    // When the wall exactly reaches the opens-into room's HH and that room is
                    // lower than this subroom, only floor-only is possible: the other buttons are
                    // disabled and the remaining checks are skipped.
                    if (SysMath.CompareDoubles(intoHH, height) == 0 && SysMath.CompareDoubles(intoHH, hh) < 0)
                    {
                        OpenNoneBtnEnabled = false;
                        OpenCeilBtnEnabled = false;
                        OpenBothBtnEnabled = false;
                        OpenFloorBtnEnabled = true;
                        _mw.OpensToCeil = false;
                        _mw.OpensToFloor = true;
                        SetFloorPicButton();
                        return;
                    }
                }
            }

            // Full height: only the both button stays enabled, and both is selected.
            if (SysMath.CompareDoubles(height, hh) == 0)
            {
                OpenBothBtnEnabled = true;
                SetFloorCeilingPicButton();
                _EnableFCBDisableOth();
                _mw.OpensToCeil = true;
                _mw.OpensToFloor = true;
            }
            else if (SysMath.CompareDoubles(height, sh) >= 0 && SysMath.CompareDoubles(height, hh) <= 0)
            {
                OpenCeilBtnEnabled = true;
                OpenFloorBtnEnabled = true;
                OpenBothBtnEnabled = true;
                OpenNoneBtnEnabled = true;
            }
            else
            {
                // Outside the range from sh to hh, both is not allowed: a both choice has its
                // flags cleared and its picture hidden, while CurrentTypeText is left as it was.
                if (_mw.OpensToCeil && _mw.OpensToFloor)
                {
                    _mw.OpensToCeil = false;
                    _mw.OpensToFloor = false;
                }
                OpenFloorBtnEnabled = true;
                OpenCeilBtnEnabled = true;
                OpenNoneBtnEnabled = true;
                OpenBothBtnEnabled = false;
                VisibleBothPic = false;
            }
        }

        // turn everything to disabled besides the floor and ceiling button
        private void _EnableFCBDisableOth()
        {
            OpenNoneBtnEnabled = false;
            OpenCeilBtnEnabled = false;
            OpenBothBtnEnabled = true;
            OpenFloorBtnEnabled = false;
        }

        /// <summary>
        /// Maps the list index back to the wall: 0 or less means exterior, 1 to SubroomNum means
        /// subroom index minus 1 (item 2 gives OpensInto 1), and a larger index is stored as it is.
        /// </summary>
        public void OpensIntoSelectionChanged()
        {
            int index = SelectedIndex;
            if (index <= 0)
            {
                _mw.OpensIntoExterior = true;
            }
            else if (index <= _subdoc.SubroomNum)
            {
                _mw.OpensInto = (index - 1);
            }
            else
            {
                _mw.OpensInto = index;
            }
            _maxLength = GetSketchUnits(GetMaxLength());
            _maxHeight = GetSketchUnits(GetMaxHeight());
            // The spinner caps always follow the new room, so a wall can grow into a larger room;
            // a length or height above the new cap is clamped to it.
            LengthMax = _maxLength;
            if (SysMath.CompareDoubles(Length, _maxLength) > 0)
            {
                _mw.Length = _maxLength;
                Length = _maxLength;
            }

            HeightMax = _maxHeight;
            if (SysMath.CompareDoubles(Height, _maxHeight) > 0)
            {
                _mw.Height = _maxHeight;
                Height = _maxHeight;
            }
            MakeTypeMatch(_mw.GetHeightConvert(IsMetric));
        }

        /// <summary>
        /// A zero length warns and returns focus to the spinner. A length above the cap is clamped,
        /// and the clamping assignment re-enters this method, which the guard turns into a no-op.
        /// The final length is then stored in _mw.
        /// </summary>
        internal void LengthFieldChanged()
        {
            if (_isWarningLength == false)
            {
                _isWarningLength = true;
                if (SysMath.CompareDoubles(Length, 0) == 0)
                {
                    DoShowMessage(RS.PROJ_UI_LENGTH_NOT_LT_0, (result, model) => SysAction.RunAction(LengthFocus));
                }
                else if (SysMath.CompareDoubles(_maxLength, Length) < 0)
                {
                    // A small overshoot within tolerance is clamped silently; only an excess
                    // larger than _tolerancbrimeRelUnits (5 metric, 7.9375 otherwise) also shows a
                    // warning. With a max of 120, 125 is clamped quietly and 130 warns.
                    if (SysMath.CompareDoubles(_tolerancbrimeRelUnits, Length - _maxLength) < 0)
                    {
                        DoShowMessage(RS.PROJ_UI_MISSING_WALL_PROB_LENGTH, (result, model) => SysAction.RunAction(LengthFocus));
                    }
                    Length = _maxLength;
                }
                _mw.Length = Length;
                _isWarningLength = false;
            }
        }

        /// <summary>
        /// Unlike LengthFieldChanged there is no guard. Clamping re-enters through the Height
        /// setter: the inner call stores the capped height and updates the types, then the outer
        /// call repeats both steps with the same value. A zero height warns and returns without
        /// touching _mw.Height.
        /// </summary>
        public void HeightFieldChanged()
        {

            if (SysMath.CompareDoubles(Height, 0) == 0)
            {
                DoShowMessage(RS.PROJ_UI_DIM_NOT_LT_0, (result, model) => SysAction.RunAction(HeightFocus));
                return;
            }
            else if (SysMath.CompareDoubles(_maxHeight, Height) < 0)
            {
                if (SysMath.CompareDoubles(_tolerancbrimeRelUnits, Height - _maxHeight) < 0)
                {
                    DoShowMessage(RS.PROJ_UI_MISSING_WALL_PROP_HEIGHT, (result, model) => SysAction.RunAction(HeightFocus));
                }
                Height = _maxHeight;
            }
            _mw.Height = Height;
            MakeTypeMatch(_mw.GetHeightConvert(IsMetric));
        }

        /// <summary>
        /// Shows the message only when a handler is attached; otherwise the warning is dropped and
        /// its focus callback never runs.
        /// </summary>
        private void DoShowMessage(String message, MessageBoxModel.MessageBoxDialogClosed closedAction)
        {
            if (ShowMessage != null)
            {
                ShowMessage(message, closedAction);
            }
        }
        #endregion

        /// <summary>
        /// Both arguments may be null; closedEvent, when given, is the callback passed along for
        /// when the message box closes.
        /// </summary>
        public delegate void ShowMessageDelegate([CanBeNull] String message,
                                                 [CanBeNull] MessageBoxModel.MessageBoxDialogClosed closedEvent);
    }
}
