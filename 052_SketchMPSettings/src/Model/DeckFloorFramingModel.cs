/*
 * Exposes the deck floor framing settings of a DeckConstrOpts object as bindable properties for an
 * options view, reading and writing straight through to the options held in the base class field
 * _opts. Each drop-down choice has three parts: the stored value, a list of display entries, and a
 * Selected index that the setter recomputes so the list position follows the value. The base
 * Initialize must run first, because it creates _opts through GetOptsCtrl and then calls
 * LoadComboLists to build the lists and set the starting indices. Before that, every accessor
 * would dereference a null _opts.
 */
using System.Collections.ObjectModel;
using Sketch.Data.Res;
using Sketch.Interface;

namespace Sketch.MP.Settings.Model
{
    /// <summary>
    /// Every accessor casts _opts to DeckConstrOpts, so assigning Opts an options object of another
    /// SketchOpts type makes these accessors throw InvalidCastException.
    /// </summary>
    public class DeckFloorFramingModel : SketchOptionsCtrlModel
    {
        public bool IsFramed
        {
            // Any construction other than FLC_NONE counts as framed, so a stored value other than
            // FLC_FRAMED still reads as true.
            get
            {
                if (DeckFloorConstruction != FloorConstructionID.FLC_NONE)
                    return true;
                return false;
            }
            // Setting true always stores FLC_FRAMED and replaces whatever non-none construction
            // was there before; setting false stores FLC_NONE.
            set
            {
                DeckFloorConstruction = value ? FloorConstructionID.FLC_FRAMED : FloorConstructionID.FLC_NONE;
            }
        }

        public string PlankType
        {
            get
            {
                return ((DeckConstrOpts)_opts).PlankingType;
            }
            // The index is looked up again from the stored value after the write. A name missing
            // from PlankTypeList gives index 0, so the first entry shows as selected while the
            // unmatched string stays stored.
            set
            {
                ((DeckConstrOpts)_opts).PlankingType = value;
                SelectedPlankType = GetSelectedIndex(PlankTypeList, ((DeckConstrOpts)_opts).PlankingType);
            }
        }
        /// <summary>
        /// Stays null until LoadComboLists fills it, and setting PlankType before then throws
        /// inside GetSelectedIndex when it reads list.Count.
        /// </summary>
        public ObservableCollection<SKDDItem> PlankTypeList { get; private set; }
        /// <summary>
        /// A plain auto-property: setting it alone leaves PlankingType unchanged, so only the
        /// PlankType setter moves the stored value.
        /// </summary>
        public int SelectedPlankType { get; set; }

        public string JoistType
        {
            get
            {
                return ((DeckConstrOpts)_opts).JoistType;
            }
            // Uses the same write-then-resync pattern as PlankType, matched against JoistTypeList.
            set
            {
                ((DeckConstrOpts)_opts).JoistType = value;
                SelectedJoistType = GetSelectedIndex(JoistTypeList, ((DeckConstrOpts)_opts).JoistType);
            }
        }
        public ObservableCollection<SKDDItem> JoistTypeList { get; private set; }
        public int SelectedJoistType { get; set; }

        public string FacingBoardType
        {
            get
            {
                return ((DeckConstrOpts)_opts).FacingBoardType;
            }
            // Uses the same write-then-resync pattern, matched against FacingBoardTypeList, with
            // index 0 when the name is not found.
            set
            {
                ((DeckConstrOpts)_opts).FacingBoardType = value;
                SelectedFacingBoardType = GetSelectedIndex(FacingBoardTypeList, ((DeckConstrOpts)_opts).FacingBoardType);
            }
        }
        public ObservableCollection<SKDDItem> FacingBoardTypeList { get; private set; }
        public int SelectedFacingBoardType { get; set; }

        public string BeamType
        {
            get
            {
                return ((DeckConstrOpts)_opts).BeamType;
            }
            set
            {
                ((DeckConstrOpts)_opts).BeamType = value;
                SelectedBeamType = GetSelectedIndex(BeamTypeList, ((DeckConstrOpts)_opts).BeamType);
            }
        }
        public ObservableCollection<SKDDItem> BeamTypeList { get; private set; }
        public int SelectedBeamType { get; set; }

        /// <summary>
        /// Passes straight through with no range check and no list.
        /// </summary>
        public int PlankingAngle
        {
            get
            {
                return ((DeckConstrOpts)_opts).PlankingAngle;
            }
            set
            {
                ((DeckConstrOpts)_opts).PlankingAngle = value;
            }
        }

        /// <summary>
        /// Stored exactly as given. This model applies no unit conversion even when UseMetric is
        /// set.
        /// </summary>
        public double PlankSpacing
        {
            get
            {
                return ((DeckConstrOpts)_opts).PlankingSpacingDist;
            }
            set
            {
                ((DeckConstrOpts)_opts).PlankingSpacingDist = value;
            }
        }

        public FramingCenterID JoistSpacing
        {
            get
            {
                return ((DeckConstrOpts)_opts).JoistSpacing;
            }
            // Finds the position of the new value in gblFRAMING_CENTER, the same array
            // LoadJoistSpacingList uses to build the display strings, so list index and array
            // index match. If the value is not in the array, SelectedJoistSpacing keeps its
            // previous index.
            set
            {
                ((DeckConstrOpts)_opts).JoistSpacing = value;
                for (int i = 0; i < GeneralFramingEnums.gblFRAMING_CENTER.Length; i++)
                {
                    if (GeneralFramingEnums.gblFRAMING_CENTER[i] == JoistSpacing)
                    {
                        SelectedJoistSpacing = i;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Holds the display strings in gblFRAMING_CENTER order, each resolved through the resource
        /// id of that enum value.
        /// </summary>
        public ObservableCollection<string> JoistSpacingList { get; private set; }
        public int SelectedJoistSpacing { get; set; }

        public FramingCenterBeamID BeamSpacing
        {
            get
            {
                return ((DeckConstrOpts)_opts).BeamSpacing;
            }
            // The loop assigns only when the enum's integer value is from 0 to 6, which makes the
            // index equal to the underlying value. For example, a value of 3 selects index 3,
            // while 7 or a negative value leaves SelectedBeamSpacing unchanged. This matches
            // LoadBeamSpacingList, which builds its entries from the casts of 0 to 6.
            set
            {
                ((DeckConstrOpts)_opts).BeamSpacing = value;
                for (int i = 0; i < 7; i++)
                {
                    if ((int)BeamSpacing == i)
                    {
                        SelectedBeamSpacing = i;
                        break;
                    }
                }
            }
        }
        public ObservableCollection<string> BeamSpacingList { get; private set; }
        public int SelectedBeamSpacing { get; set; }

        /// <summary>
        /// Stored as given, with no list and no bounds check.
        /// </summary>
        public int BeamMemberNumber
        {
            get
            {
                return ((DeckConstrOpts)_opts).NumBeamMembers;
            }
            set
            {
                ((DeckConstrOpts)_opts).NumBeamMembers = value;
            }
        }

        public DeckBeamFraming BeamFraming
        {
            get
            {
                return ((DeckConstrOpts)_opts).BeamFraming;
            }
            // Searches BeamFramingTypes and stops at the first match. When there is no match, the
            // previous SelectedBeamFraming is kept.
            set
            {
                ((DeckConstrOpts)_opts).BeamFraming = value;
                for (int i = 0; i < DeckFramingEnums.BeamFramingTypes.Length; i++)
                {
                    if (BeamFraming == DeckFramingEnums.BeamFramingTypes[i])
                    {
                        SelectedBeamFraming = i;
                        break;
                    }
                }
            }
        }
        public ObservableCollection<string> BeamFramingList { get; private set; }
        public int SelectedBeamFraming { get; set; }

        public double LedgerBoltSpacing
        {
            get
            {
                return ((DeckConstrOpts)_opts).LedgerBoltSpacing;
            }
            set
            {
                ((DeckConstrOpts)_opts).LedgerBoltSpacing = value;
            }
        }

        public DeckHoleFraming HoleFraming
        {
            get
            {
                return ((DeckConstrOpts)_opts).DeckHoleFraming;
            }
            // Unlike the BeamFraming setter, this loop does not break, so a value that appears
            // more than once in HoleFramingTypes leaves the last matching index selected.
            set
            {
                ((DeckConstrOpts)_opts).DeckHoleFraming = value;
                for (int i = 0; i < DeckFramingEnums.HoleFramingTypes.Length; i++)
                {
                    if (HoleFraming == DeckFramingEnums.HoleFramingTypes[i])
                    {
                        SelectedHoleFraming = i;
                    }
                }
            }
        }
        public ObservableCollection<string> HoleFramingList { get; private set; }
        public int SelectedHoleFraming { get; set; }

        /// <summary>
        /// Backing value for IsFramed. Writing it here stores any FloorConstructionID as given,
        /// without the FLC_FRAMED / FLC_NONE mapping.
        /// </summary>
        public FloorConstructionID DeckFloorConstruction
        {
            get
            {
                return ((DeckConstrOpts)_opts).DeckConstruction;
            }
            set
            {
                ((DeckConstrOpts)_opts).DeckConstruction = value;
            }
        }

        public DeckEndBoardFraming EndBoardFraming
        {
            get
            {
                return ((DeckConstrOpts)_opts).DeckEndBoardFraming;
            }
            // Runs the same search without a break as HoleFraming, over EndBoardFramingTypes, so
            // the last match wins.
            set
            {
                ((DeckConstrOpts)_opts).DeckEndBoardFraming = value;
                for (int i = 0; i < DeckFramingEnums.EndBoardFramingTypes.Length; i++)
                {
                    if (EndBoardFraming == DeckFramingEnums.EndBoardFramingTypes[i])
                    {
                        SelectedEndBoardFraming = i;
                    }
                }
            }
        }
        public ObservableCollection<string> EndBoardFramingList { get; private set; }
        public int SelectedEndBoardFraming { get; set; }

        /// <summary>
        /// Initialize calls this after _opts has been loaded from the saved settings, so each
        /// Selected index reflects the loaded values. The four type lists come from the price list
        /// through LoadSKDDItems; with no price list they are empty and each index falls back to 0.
        /// </summary>
        public override void LoadComboLists()
        {
            PlankTypeList = LoadSKDDItems("SKDDDP");
            SelectedPlankType = GetSelectedIndex(PlankTypeList, ((DeckConstrOpts)_opts).PlankingType);

            JoistTypeList = LoadSKDDItems("SKDDDJ");
            SelectedJoistType = GetSelectedIndex(JoistTypeList, ((DeckConstrOpts)_opts).JoistType);

            BeamTypeList = LoadSKDDItems("SKDDDB");
            SelectedBeamType = GetSelectedIndex(BeamTypeList, ((DeckConstrOpts)_opts).BeamType);

            FacingBoardTypeList = LoadSKDDItems("SKDDFB");
            SelectedFacingBoardType = GetSelectedIndex(FacingBoardTypeList, ((DeckConstrOpts)_opts).FacingBoardType);

            // These lists are built from fixed enum arrays rather than the price list, so they
            // fill even when no price list was supplied.
            LoadJoistSpacingList();
            LoadBeamSpacingList();
            LoadBeamFramingList();
            LoadHoleFramingList();
            LoadEndBoardFramingList();
        }

        /// <summary>
        /// Builds the joist spacing strings and sets the selected index in one pass. If no entry
        /// matches, SelectedJoistSpacing keeps its earlier value, which is 0 on a fresh model.
        /// </summary>
        public void LoadJoistSpacingList()
        {
            // Each call creates a new collection rather than clearing the old one.
            JoistSpacingList = new ObservableCollection<string>();
            for (int i = 0; i < GeneralFramingEnums.gblFRAMING_CENTER.Length; ++i)
            {
                JoistSpacingList.Add(RC.GetStr(SketchResIDAttribute.GetSketchResID(GeneralFramingEnums.gblFRAMING_CENTER[i])));
                if (((DeckConstrOpts)_opts).JoistSpacing == GeneralFramingEnums.gblFRAMING_CENTER[i])
                {
                    SelectedJoistSpacing = i;
                }
            }
        }

        public void LoadBeamSpacingList()
        {
            BeamSpacingList = new ObservableCollection<string>();
            // The fixed count 7 appears both here and in the BeamSpacing setter. The two must stay
            // equal so that list positions keep matching the FramingCenterBeamID values.
            for (int i = 0; i < 7; ++i)
            {
                BeamSpacingList.Add(RC.GetStr(SketchResIDAttribute.GetSketchResID((FramingCenterBeamID)i)));
                if ((int)((DeckConstrOpts)_opts).BeamSpacing == i)
                {
                    SelectedBeamSpacing = i;
                }
            }
        }

        public void LoadBeamFramingList()
        {
            BeamFramingList = new ObservableCollection<string>();
            for (int i = 0; i < DeckFramingEnums.BeamFramingTypes.Length; ++i)
            {
                BeamFramingList.Add(RC.GetStr(SketchResIDAttribute.GetSketchResID(DeckFramingEnums.BeamFramingTypes[i])));
                if (((DeckConstrOpts)_opts).BeamFraming == DeckFramingEnums.BeamFramingTypes[i])
                {
                    SelectedBeamFraming = i;
                }
            }
        }

        /// <summary>
        /// This loop has no break, so a value duplicated in HoleFramingTypes selects the last
        /// match, the same as the HoleFraming setter does.
        /// </summary>
        public void LoadHoleFramingList()
        {
            HoleFramingList = new ObservableCollection<string>();
            for (int i = 0; i < DeckFramingEnums.HoleFramingTypes.Length; ++i)
            {
                HoleFramingList.Add(RC.GetStr(SketchResIDAttribute.GetSketchResID(DeckFramingEnums.HoleFramingTypes[i])));
                if (((DeckConstrOpts)_opts).DeckHoleFraming == DeckFramingEnums.HoleFramingTypes[i])
                {
                    SelectedHoleFraming = i;
                }
            }
        }
        public void LoadEndBoardFramingList()
        {
            EndBoardFramingList = new ObservableCollection<string>();
            for (int i = 0; i < DeckFramingEnums.EndBoardFramingTypes.Length; ++i)
            {
                EndBoardFramingList.Add(RC.GetStr(SketchResIDAttribute.GetSketchResID(DeckFramingEnums.EndBoardFramingTypes[i])));
                if (((DeckConstrOpts)_opts).DeckEndBoardFraming == DeckFramingEnums.EndBoardFramingTypes[i])
                {
                    SelectedEndBoardFraming = i;
                }
            }
        }

        /// <summary>
        /// Supplies the DeckConstrOpts instance that Initialize fills through SetAll and that every
        /// accessor in this class casts to.
        /// </summary>
        protected override SketchOpts GetOptsCtrl()
        {
            return new DeckConstrOpts();
        }

    }
}
