/*
 * Exposes a staircase construction preference page's model values to its view. Each property reads
 * and writes straight through to the model and calls OnChange so bindings refresh. Each catalog
 * choice has a list, an index and a name: setting an in-range index stores it, then copies that
 * item's PersistName into the matching name property, which in turn raises its Display...ItemInfo
 * event. Framing changes reported by the model are passed on to the view through
 * ValidateEitherFraming. Reloading the riser list also recomputes the riser index from the current
 * riser name.
 */
using System;
using Core.Sys;
using Ixrerio.MP.Proj.Model.Preferences.Sketch.Construction;
using Sketch.Interface;
using global::Sketch.CoreEnumerations;

namespace Ixrerio.MP.Proj.Presenter.Preferences.Sketch.Construction
{
    public class StaircaseConstructionPresenter : PreferencePagePresenter<StaircaseConstructionModel>
    {
        #region Ctors and Data Members

        /// <summary>
        /// Raised with the flag that the model passes to FramingChanged.
        /// </summary>
        public event Action<bool> ValidateEitherFraming;

        /// <summary>
        /// Each Display...ItemInfo event belongs to one catalog name property and fires after that
        /// setter has updated the model, so a handler that reads the property sees the new name.
        /// </summary>
        public event Action DisplayStringerItemInfo;
        public event Action DisplayRiserItemInfo;
        public event Action DisplayRoughTreadItemInfo;
        public event Action DisplayFinishedTreadItemInfo;
        public event Action DisplayStartingStepItemInfo;
        /// <summary>
        /// SkirtWall raises DisplayApronWallItemInfo and SkirtOpen raises DisplayApronOpenItemInfo.
        /// </summary>
        public event Action DisplayApronWallItemInfo;
        public event Action DisplayApronOpenItemInfo;

        /// <summary>
        /// Read once from CoreState.IsGlobalVersion in the constructor and not changed afterwards;
        /// it chooses which DimDefs entry sets the stringer-count bounds.
        /// </summary>
        private bool _useMetric;

        public StaircaseConstructionPresenter([NotNull] StaircaseConstructionModel model)
            : base(model)
        {
            // After this subscription, model framing changes reach the view without the view
            // watching the model itself.
            model.FramingChanged += FramingChanged;
            _useMetric = model.CoreState.IsGlobalVersion;
        }

        #endregion

        #region Event Functions

        /// <summary>
        /// The null check is needed because invoking an event that has no subscribers throws
        /// NullReferenceException.
        /// </summary>
        public void FramingChanged(bool framed)
        {
            if (ValidateEitherFraming != null)
                ValidateEitherFraming(framed);
        }

        /// <summary>
        /// Replaces the riser list with the items loaded for the tag, then looks up the current
        /// RoughRisers name in the new list. Once the list is replaced, the old index may point at
        /// a different item, or at none.
        /// </summary>
        public void FilterRisers([NotNull] string tag)
        {
            RoughRisersList = _model.LoadSKDDItems(tag);
            // If the index returned is outside the new list, the SelectedRoughRisers setter
            // ignores it and the model keeps its previous index and name.
            SelectedRoughRisers = StaircaseConstructionBaseModel.GetSelectedIndex(RoughRisersList, RoughRisers);
        }

        public void ResetToAllRisers()
        {
            // Same steps as FilterRisers, with a fixed tag in place of a caller-supplied one.
            RoughRisersList = _model.LoadSKDDItems("SKDDSR");
            SelectedRoughRisers = StaircaseConstructionBaseModel.GetSelectedIndex(RoughRisersList, RoughRisers);
        }

        #endregion

        #region Data Functions

        public bool IsRefWin
        {
            get { return _model.IsRefWin; }
            set { _model.IsRefWin = value; OnChange("IsRefWin"); }
        }

        public bool IsFramed
        {
            // Reads true only for Framed; every other construction type reads false.
            get { return StaircaseConstruction == StaircaseFramingConstructionType.Framed ? true : false; }
            // Writing false always stores None, whatever non-Framed value was there before.
            set { StaircaseConstruction = value ? StaircaseFramingConstructionType.Framed : StaircaseFramingConstructionType.None; }
        }

        [NotNull]
        public StaircaseFramingConstructionType StaircaseConstruction
        {
            get { return _model.StaircaseConstruction; }
            // IsFramed is computed from this value, so it has to be notified as well, or a view
            // bound to IsFramed would show a stale state.
            set { _model.StaircaseConstruction = value; OnChange("StaircaseConstruction"); OnChange("IsFramed"); }
        }

        [NotNull]
        public string RoughStringers
        {
            get { return _model.RoughStringers; }
            // The model is updated before the item-info event fires, so a handler that reads the
            // model sees the new name.
            set { _model.RoughStringers = value; OnChange("RoughStringers"); if (DisplayStringerItemInfo != null) DisplayStringerItemInfo(); }
        }

        [NotNull]
        public string RoughRisers
        {
            get { return _model.RoughRisers; }
            set { _model.RoughRisers = value; OnChange("RoughRisers"); if (DisplayRiserItemInfo != null) DisplayRiserItemInfo(); }
        }

        [NotNull]
        public string RoughTreads
        {
            get { return _model.RoughTreads; }
            set { _model.RoughTreads = value; OnChange("RoughTreads"); if (DisplayRoughTreadItemInfo != null) DisplayRoughTreadItemInfo(); }
        }

        [NotNull]
        public string FinishedTreads
        {
            get { return _model.FinishedTreads; }
            set { _model.FinishedTreads = value; OnChange("FinishedTreads"); if (DisplayFinishedTreadItemInfo != null) DisplayFinishedTreadItemInfo(); }
        }

        [NotNull]
        public string StartingStep
        {
            get { return _model.StartingStep; }
            set { _model.StartingStep = value; OnChange("StartingStep"); if (DisplayStartingStepItemInfo != null) DisplayStartingStepItemInfo(); }
        }

        [NotNull]
        public string SkirtWall
        {
            get { return _model.SkirtWall; }
            set { _model.SkirtWall = value; OnChange("SkirtWall"); if (DisplayApronWallItemInfo != null) DisplayApronWallItemInfo(); }
        }

        [NotNull]
        public string SkirtOpen
        {
            get { return _model.SkirtOpen; }
            set { _model.SkirtOpen = value; OnChange("SkirtOpen"); if (DisplayApronOpenItemInfo != null) DisplayApronOpenItemInfo(); }
        }

        public int NumRoughStringers
        {
            get { return _model.NumRoughStringers; }
            set { _model.NumRoughStringers = value; OnChange("NumRoughStringers"); }
        }

        public int MinNumRoughStringers
        {
            // Looked up again on every read, using the units flag captured at construction.
            get { return DimDefs.GetDimDef(_useMetric).MinNumRoughStringers; }
        }

        public int MaxNumRoughStringers
        {
            get { return DimDefs.GetDimDef(_useMetric).MaxNumRoughStringers; }
        }

        public bool ExteriorStair
        {
            get { return _model.ExteriorStair; }
            // Raises no OnChange, so bound views are not told when this value is set through the
            // presenter.
            set { _model.ExteriorStair = value; }
        }

        [NotNull]
        public global::System.Collections.ObjectModel.ObservableCollection<SKDDItem> RoughStringersList
        {
            get { return _model.RoughStringersList; }
            // Replacing a list does not reset its selected index; callers that swap lists, like
            // FilterRisers, reset the index themselves.
            set { _model.RoughStringersList = value; OnChange("RoughStringersList"); }
        }

        public int SelectedRoughStringers
        {
            get { return _model.SelectedRoughStringers; }
            set
            {
                // Out-of-range indexes, such as -1 (commonly used for no selection), or 3 for a
                // three-item list, return without touching the model, the name or any event.
                if (value < 0 || value >= RoughStringersList.Count) return;

                _model.SelectedRoughStringers = value;
                // Setting the name through its property raises OnChange for RoughStringers and
                // DisplayStringerItemInfo before OnChange for the index.
                RoughStringers = RoughStringersList[value].PersistName;

                OnChange("SelectedRoughStringers");
            }
        }

        [NotNull]
        public global::System.Collections.ObjectModel.ObservableCollection<SKDDItem> RoughRisersList
        {
            get { return _model.RoughRisersList; }
            set { _model.RoughRisersList = value; OnChange("RoughRisersList"); }
        }

        public int SelectedRoughRisers
        {
            get { return _model.SelectedRoughRisers; }
            set
            {
                // The same guard as for stringers: an index outside RoughRisersList leaves the
                // riser selection unchanged.
                if (value < 0 || value >= RoughRisersList.Count) return;

                _model.SelectedRoughRisers = value;
                // This raises DisplayRiserItemInfo, so each FilterRisers call that finds an
                // in-range index fires that event too.
                RoughRisers = RoughRisersList[value].PersistName;

                OnChange("SelectedRoughRisers");
            }
        }

        [NotNull]
        public global::System.Collections.ObjectModel.ObservableCollection<SKDDItem> RoughTreadsList
        {
            get { return _model.RoughTreadsList; }
            set { _model.RoughTreadsList = value; OnChange("RoughTreadsList"); }
        }

        public int SelectedRoughTreads
        {
            get { return _model.SelectedRoughTreads; }
            set
            {
                // Rough tread, finished tread, starting step and both skirt selections repeat the
                // guard-store-copy-notify steps used for stringers.
                if (value < 0 || value >= RoughTreadsList.Count) return;

                _model.SelectedRoughTreads = value;
                RoughTreads = RoughTreadsList[value].PersistName;

                OnChange("SelectedRoughTreads");
            }
        }

        [NotNull]
        public global::System.Collections.ObjectModel.ObservableCollection<SKDDItem> FinishedTreadsList
        {
            get { return _model.FinishedTreadsList; }
            set { _model.FinishedTreadsList = value; OnChange("FinishedTreadsList"); }
        }

        public int SelectedFinishedTreads
        {
            get { return _model.SelectedFinishedTreads; }
            set
            {
                if (value < 0 || value >= FinishedTreadsList.Count) return;

                _model.SelectedFinishedTreads = value;
                FinishedTreads = FinishedTreadsList[value].PersistName;

                OnChange("SelectedFinishedTreads");
            }
        }

        [NotNull]
        public global::System.Collections.ObjectModel.ObservableCollection<SKDDItem> StartingStepList
        {
            get { return _model.StartingStepList; }
            set { _model.StartingStepList = value; OnChange("StartingStepList"); }
        }

        public int SelectedStartingStep
        {
            get { return _model.SelectedStartingStep; }
            set
            {
                if (value < 0 || value >= StartingStepList.Count) return;

                _model.SelectedStartingStep = value;
                // The name change, with its own notification and item-info event, comes before the
                // index notification.
                StartingStep = StartingStepList[value].PersistName;

                OnChange("SelectedStartingStep");
            }
        }

        [NotNull]
        public global::System.Collections.ObjectModel.ObservableCollection<SKDDItem> SkirtWallList
        {
            get { return _model.SkirtWallList; }
            set { _model.SkirtWallList = value; OnChange("SkirtWallList"); }
        }

        public int SelectedSkirtWall
        {
            get { return _model.SelectedSkirtWall; }
            set
            {
                if (value < 0 || value >= SkirtWallList.Count) return;

                _model.SelectedSkirtWall = value;
                // The SkirtWall setter raises DisplayApronWallItemInfo, not an event named after
                // the skirt.
                SkirtWall = SkirtWallList[value].PersistName;

                OnChange("SelectedSkirtWall");
            }
        }

        [NotNull]
        public global::System.Collections.ObjectModel.ObservableCollection<SKDDItem> SkirtOpenList
        {
            get { return _model.SkirtOpenList; }
            set { _model.SkirtOpenList = value; OnChange("SkirtOpenList"); }
        }

        public int SelectedSkirtOpen
        {
            get { return _model.SelectedSkirtOpen; }
            set
            {
                if (value < 0 || value >= SkirtOpenList.Count) return;

                _model.SelectedSkirtOpen = value;
                // The SkirtOpen setter raises DisplayApronOpenItemInfo.
                SkirtOpen = SkirtOpenList[value].PersistName;

                OnChange("SelectedSkirtOpen");
            }
        }

        #endregion
    }
}
