/*
 * Edits the staircase framing options (stringers, risers, treads, finished treads, starting step
 * and skirts) on the StaircaseConstrOpts record held by the base class. Each string property reads
 * and writes that record and, when set, recomputes the selected index in its matching drop-down
 * list. LoadComboLists, run from the base Initialize, fills the seven lists from tagged price-list
 * item lists and selects the entries that match the record's current values. Setting the framing
 * type raises FramingChanged with a flag that says whether the new type is platform framing.
 */
namespace Ixrerio.MP.Proj.Model.Preferences.Sketch.Construction
{
    using global::System;
    using global::System.Collections.ObjectModel;
    using Ixrerio.Interface.ITables;
    using global::Sketch.Interface;
    using Ixrerio.Busi.EDPL;
    using Ixrerio.Busi.PL;
    using Core.Sys;
    using global::Sketch.CoreEnumerations;

    public class StaircaseConstructionModel : StaircaseConstructionBaseModel
    {
        /// <summary>
        /// Raised with true only when the framing is set to stcPlatform, and with false for any
        /// other type; it is not raised when no handler is attached.
        /// </summary>
        internal event Action<Boolean> FramingChanged;

        /// <summary>
        /// ExteriorStair is set here because the base Initialize calls LoadComboLists, which reads
        /// this flag to pick the tread list. Changing the flag after Initialize has no effect on
        /// the lists until LoadComboLists runs again.
        /// </summary>
        public StaircaseConstructionModel() : base()
        {
            ExteriorStair = false;
        }

        [NotNull]
        public StaircaseFramingConstructionType StaircaseConstruction
        {
            get
            {
                return ((StaircaseConstrOpts)_opts).StaircaseConstruction;
            }
            set
            {
                ((StaircaseConstrOpts)_opts).StaircaseConstruction = value;
                
                if (FramingChanged != null)
                {
                    FramingChanged(value == 
                        StaircaseFramingConstructionType.stcPlatform ? true : false);
                }
            }
        }

        /// <summary>
        /// This setter and the ones like it need the lists built by LoadComboLists; before
        /// Initialize the list is null and the index lookup throws. A value missing from the list
        /// is still stored, but it selects index 0.
        /// </summary>
        [NotNull]
        public String RoughStringers
        {
            get
            {
                return ((StaircaseConstrOpts)_opts).StaircaseRoughStringers;
            }
            set
            {
                ((StaircaseConstrOpts)_opts).StaircaseRoughStringers = value;
                SelectedRoughStringers = GetSelectedIndex(RoughStringersList, value);
            }
        }

        [NotNull]
        public String RoughRisers
        {
            get
            {
                return ((StaircaseConstrOpts)_opts).StaircaseRisers;
            }
            set
            {
                ((StaircaseConstrOpts)_opts).StaircaseRisers = value;
                SelectedRoughRisers = GetSelectedIndex(RoughRisersList, value);
            }
        }

        [NotNull]
        public String RoughTreads
        {
            get
            {
                return ((StaircaseConstrOpts)_opts).StaircaseTreads;
            }
            set
            {
                ((StaircaseConstrOpts)_opts).StaircaseTreads = value;
                SelectedRoughTreads = GetSelectedIndex(RoughTreadsList, value);
            }
        }

        [NotNull]
        public String FinishedTreads
        {
            get
            {
                return ((StaircaseConstrOpts)_opts).StaircaseFinishedTreads;
            }
            set
            {
                ((StaircaseConstrOpts)_opts).StaircaseFinishedTreads = value;
                SelectedFinishedTreads = GetSelectedIndex(FinishedTreadsList, value);
            }
        }

        [NotNull]
        public String StartingStep
        {
            get
            {
                return ((StaircaseConstrOpts)_opts).StaircaseStartingStep;
            }
            set
            {
                ((StaircaseConstrOpts)_opts).StaircaseStartingStep = value;
                SelectedStartingStep = GetSelectedIndex(StartingStepList, value);
            }
        }

        [NotNull]
        public String SkirtWall
        {
            get
            {
                return ((StaircaseConstrOpts)_opts).StaircaseSkirtWall;
            }
            set
            {
                ((StaircaseConstrOpts)_opts).StaircaseSkirtWall = value;
                SelectedSkirtWall = GetSelectedIndex(SkirtWallList, value);
            }
        }

        [NotNull]
        public String SkirtOpen
        {
            get
            {
                return ((StaircaseConstrOpts)_opts).StaircaseSkirtOpen;
            }
            set
            {
                ((StaircaseConstrOpts)_opts).StaircaseSkirtOpen = value;
                SelectedSkirtOpen = GetSelectedIndex(SkirtOpenList, value);
            }
        }

        /// <summary>
        /// Passes straight through to the record; it has no list and no selected index.
        /// </summary>
        public Int32 NumRoughStringers
        {
            get
            {
                return ((StaircaseConstrOpts)_opts).NumRoughStringers;
            }
            set
            {
                ((StaircaseConstrOpts)_opts).NumRoughStringers = value;
            }
        }

        /// <summary>
        /// Decides between the exterior and regular rough-tread lists whenever LoadComboLists runs.
        /// </summary>
        public Boolean ExteriorStair { get; set; }

        /// <summary>
        /// Each list is paired with a selected index that the setters above and LoadComboLists keep
        /// in step; setting an index directly does not change the stored value.
        /// </summary>
        [NotNull]
        public ObservableCollection<SKDDItem> RoughStringersList { get; set; }

        public Int32 SelectedRoughStringers { get; set; }

        [NotNull]
        public ObservableCollection<SKDDItem> RoughRisersList { get; set; }

        public Int32 SelectedRoughRisers { get; set; }

        [NotNull]
        public ObservableCollection<SKDDItem> RoughTreadsList { get; set; }

        public Int32 SelectedRoughTreads { get; set; }

        [NotNull]
        public ObservableCollection<SKDDItem> FinishedTreadsList { get; set; }

        public Int32 SelectedFinishedTreads { get; set; }

        [NotNull]
        public ObservableCollection<SKDDItem> StartingStepList { get; set; }

        public Int32 SelectedStartingStep { get; set; }

        [NotNull]
        public ObservableCollection<SKDDItem> SkirtWallList { get; set; }

        public Int32 SelectedSkirtWall { get; set; }

        [NotNull]
        public ObservableCollection<SKDDItem> SkirtOpenList { get; set; }

        public Int32 SelectedSkirtOpen { get; set; }

        /// <summary>
        /// The selected indexes come from the record as filled by the base Initialize, so they
        /// reflect the incoming option dictionary. An unmatched value, or an empty list, selects
        /// index 0.
        /// </summary>
        public override void LoadComboLists()
        {
            RoughStringersList = LoadSKDDItems("SKDDSS");
            SelectedRoughStringers = GetSelectedIndex(RoughStringersList, RoughStringers);

            RoughRisersList = LoadSKDDItems("SKDDSR");
            SelectedRoughRisers = GetSelectedIndex(RoughRisersList, RoughRisers);

            // Exterior stairs load a different tread list; none of the other six lists depends on
            // ExteriorStair.
            RoughTreadsList = LoadSKDDItems(ExteriorStair ? "SKDDRET" : "SKDDRT");
            SelectedRoughTreads = GetSelectedIndex(RoughTreadsList, RoughTreads);

            FinishedTreadsList = LoadSKDDItems("SKDDFT");
            SelectedFinishedTreads = GetSelectedIndex(FinishedTreadsList, FinishedTreads);

            StartingStepList = LoadSKDDItems("SKDDSST");
            SelectedStartingStep = GetSelectedIndex(StartingStepList, StartingStep);

            SkirtWallList = LoadSKDDItems("SKDDSW");
            SelectedSkirtWall = GetSelectedIndex(SkirtWallList, SkirtWall);

            SkirtOpenList = LoadSKDDItems("SKDDSO");
            SelectedSkirtOpen = GetSelectedIndex(SkirtOpenList, SkirtOpen);
        }
    }
}
