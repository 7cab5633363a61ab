/*
 * Binds the roof construction options stored in the inherited _opts object to a settings control.
 * Each property reads and writes _opts directly. Setters for string options recompute a selected
 * index in their drop-down list, while the framing-center and collar-tie setters derive the index
 * from the enum's integer value. LoadComboLists builds every list and sets each selection from the
 * current values; it must run before the RoofCenters and RoofCentersStick setters, whose loops
 * read RoofCentersList. GetOpts, SetFields and CompareData move or check all twelve values at
 * once.
 */
using System.Collections.ObjectModel;
using Sketch.Interface;
using Sketch.Data;
using Sketch.Data.Res;

namespace Sketch.MP.Settings.Model
{
    public class SketchRoofOptsCtrlModel : SketchOptionsCtrlModel
    {
        public RoofConstruction RoofConst
        {
            get { return ((RoofConstrOpts)_opts).RoofConst; }
            // RoofConst has no list or index here.
            set { ((RoofConstrOpts)_opts).RoofConst = value; }
        }

        public FramingCenterID RoofCenters
        {
            get { return ((RoofConstrOpts)_opts).RoofCenters; }
            set
            {
                ((RoofConstrOpts)_opts).RoofCenters = value;
                // Selects the position equal to the enum's integer value. For example, a value
                // that casts to 2 with four list entries sets SelectedRoofCenters to 2. A value at
                // or past the list count leaves the old selection in place.
                for (int i = 0; i < RoofCentersList.Count; i++)
                {
                    if (i == (int)value)
                    {
                        SelectedRoofCenters = i;
                        break;
                    }
                }
            }
        }

        public FramingCenterID RoofCentersStick
        {
            get { return ((RoofConstrOpts)_opts).RoofCentersStick; }
            set
            {
                ((RoofConstrOpts)_opts).RoofCentersStick = value;
                // Same rule as RoofCenters, reusing RoofCentersList because both choices are made
                // from one list of framing centers.
                for (int i = 0; i < RoofCentersList.Count; i++)
                {
                    if (i == (int)value)
                    {
                        SelectedRoofCentersStick = i;
                        break;
                    }
                }
            }
        }

        public string RoofSheathing
        {
            get { return ((RoofConstrOpts)_opts).RoofSheathing; }
            set
            {
                ((RoofConstrOpts)_opts).RoofSheathing = value;
                // GetSelectedIndex receives the list and the value just stored; the other
                // string-backed options use the same call.
                SelectedRoofSheathing = GetSelectedIndex(RoofSheathingList, RoofSheathing);
            }
        }

        public string CommonRafters
        {
            get { return ((RoofConstrOpts)_opts).CommonRafters; }
            set
            {
                ((RoofConstrOpts)_opts).CommonRafters = value;
                SelectedCommonRafters = GetSelectedIndex(CommonRaftersList, CommonRafters);
            }
        }

        public int RidgeCount
        {
            get { return ((RoofConstrOpts)_opts).RidgeCount; }
            // Counts are stored as given; nothing here limits them to the 1 to 6 offered by
            // RidgeHipCountList.
            set { ((RoofConstrOpts)_opts).RidgeCount = value; }
        }

        public string RidgeBeam
        {
            get { return ((RoofConstrOpts)_opts).RidgeBeam; }
            set
            {
                ((RoofConstrOpts)_opts).RidgeBeam = value;
                SelectedRidgeBeam = GetSelectedIndex(RidgeBeamList, RidgeBeam);
            }
        }

        public int HipCount
        {
            get { return ((RoofConstrOpts)_opts).HipCount; }
            set { ((RoofConstrOpts)_opts).HipCount = value; }
        }

        public string HipRafters
        {
            get { return ((RoofConstrOpts)_opts).HipRafters; }
            set
            {
                ((RoofConstrOpts)_opts).HipRafters = value;
                SelectedHipRafters = GetSelectedIndex(HipRaftersList, HipRafters);
            }
        }

        public CollarTiePosition CollarTiePos
        {
            get { return ((RoofConstrOpts)_opts).CollarTiePos; }
            set
            {
                ((RoofConstrOpts)_opts).CollarTiePos = value;
                // There is no range check here: the index is the raw enum value, so a value of 3
                // selects the fourth entry of CollarTiePosList.
                SelectedCollarTiePos = (int)value;
            }
        }

        public string CollarTies
        {
            get { return ((RoofConstrOpts)_opts).CollarTies; }
            set
            {
                ((RoofConstrOpts)_opts).CollarTies = value;
                SelectedCollarTies = GetSelectedIndex(CollarTiesList, CollarTies);
            }
        }

        public string RoughFascia
        {
            get { return ((RoofConstrOpts)_opts).RoughFascia; }
            set
            {
                ((RoofConstrOpts)_opts).RoughFascia = value;
                SelectedRoughFascia = GetSelectedIndex(RoughFasciaList, RoughFascia);
            }
        }

        /// <summary>
        /// Only LoadRoofCenters fills this list, and both center selections index into it.
        /// </summary>
        public ObservableCollection<string> RoofCentersList { get; private set; }
        public int SelectedRoofCenters { get; set; }
        public int SelectedRoofCentersStick { get; set; }
        public ObservableCollection<SKDDItem> RoofSheathingList { get; set; }
        public int SelectedRoofSheathing { get; set; }
        /// <summary>
        /// This list has no selected-index partner; RidgeCount and HipCount hold the chosen number
        /// itself.
        /// </summary>
        public ObservableCollection<int> RidgeHipCountList { get; set; }
        public ObservableCollection<SKDDItem> CommonRaftersList { get; set; }
        public int SelectedCommonRafters { get; set; }
        public ObservableCollection<SKDDItem> RidgeBeamList { get; set; }
        public int SelectedRidgeBeam { get; set; }
        public ObservableCollection<SKDDItem> HipRaftersList { get; set; }
        public int SelectedHipRafters { get; set; }
        public ObservableCollection<string> CollarTiePosList { get; set; }
        public int SelectedCollarTiePos { get; set; }
        public ObservableCollection<SKDDItem> CollarTiesList { get; set; }
        public int SelectedCollarTies { get; set; }
        public ObservableCollection<SKDDItem> RoughFasciaList { get; set; }
        public int SelectedRoughFascia { get; set; }

        /// <summary>
        /// Selections are written to the Selected properties directly, so no option setter runs and
        /// _opts is left untouched while the lists are built.
        /// </summary>
        public override void LoadComboLists()
        {
            LoadRoofCenters();
            RoofSheathingList = LoadSKDDItems("SKDDRSG");
            SelectedRoofSheathing = GetSelectedIndex(RoofSheathingList, RoofSheathing);
            CommonRaftersList = LoadSKDDItems("SKDDCR");
            SelectedCommonRafters = GetSelectedIndex(CommonRaftersList, CommonRafters);
            RidgeHipCountList = new ObservableCollection<int>();
            // Fills the count list with 1 through 6, because the loop stops before 7.
            for (int i = 1; i < 7; i++)
            {
                RidgeHipCountList.Add(i);
            }
            RidgeBeamList = LoadSKDDItems("SKDDRR");
            SelectedRidgeBeam = GetSelectedIndex(RidgeBeamList, RidgeBeam);
            HipRaftersList = LoadSKDDItems("SKDDHR");
            SelectedHipRafters = GetSelectedIndex(HipRaftersList, HipRafters);
            LoadCollarPositions();
            CollarTiesList = LoadSKDDItems("SKDDCT");
            SelectedCollarTies = GetSelectedIndex(CollarTiesList, CollarTies);
            RoughFasciaList = LoadSKDDItems("SKDDRF");
            SelectedRoughFascia = GetSelectedIndex(RoughFasciaList, RoughFascia);
        }

        private void LoadRoofCenters()
        {
            RoofCentersList = new ObservableCollection<string>();
            // Walks each framing center reported by RoofFramingEnums, adding its text at position
            // i. Both checks run for every entry, so one position can end up selected for both
            // center values.
            for (int i = 0; i < RoofFramingEnums.FRC_GetCount(); i++)
            {
                FramingCenterID id = RoofFramingEnums.FRC_GetID(i);
                // Display text comes from the resource ID attached to each enum value.
                RoofCentersList.Add(RC.GetStr(SketchResIDAttribute.GetSketchResID(id)));
                if (id == RoofCenters)
                {
                    SelectedRoofCenters = i;
                }
                if (id == RoofCentersStick)
                {
                    SelectedRoofCentersStick = i;
                }
            }
        }

        private void LoadCollarPositions()
        {
            CollarTiePosList = new ObservableCollection<string>();
            // Positions 0 through 4 are cast straight to CollarTiePosition, so list position and
            // enum value coincide, as the raw cast in the CollarTiePos setter expects.
            for (int i = 0; i < 5; i++)
            {
                CollarTiePosition id = (CollarTiePosition)i;
                CollarTiePosList.Add(RC.GetStr(SketchResIDAttribute.GetSketchResID(id)));
                if (id == CollarTiePos)
                {
                    SelectedCollarTiePos = i;
                }
            }
        }

        #region SketchOptionsCtrlModel Members

        protected override SketchOpts GetOptsCtrl()
        {
            return new RoofConstrOpts();
        }

        /// <summary>
        /// Returns 0 only when the argument is a RoofConstrOpts whose twelve values all equal this
        /// model's. A null argument or any other type becomes null through the as cast and gives 1.
        /// </summary>
        public override int CompareData(SketchOpts skOpts)
        {
            RoofConstrOpts other = skOpts as RoofConstrOpts;
            if (other != null &&
                other.CollarTiePos == CollarTiePos &&
                other.CollarTies == CollarTies &&
                other.CommonRafters == CommonRafters &&
                other.HipCount == HipCount &&
                other.HipRafters == HipRafters &&
                other.RidgeBeam == RidgeBeam &&
                other.RidgeCount == RidgeCount &&
                other.RoofCenters == RoofCenters &&
                other.RoofCentersStick == RoofCentersStick &&
                other.RoofConst == RoofConst &&
                other.RoofSheathing == RoofSheathing &&
                other.RoughFascia == RoughFascia)
            {
                return 0;
            }
            return 1;
        }

        #endregion

        public IRoofConstrOpts GetOpts()
        {
            // The backing object itself is returned, not a copy.
            RoofConstrOpts result = (RoofConstrOpts)_opts;
            result.CollarTiePos = CollarTiePos;
            result.CollarTies = CollarTies;
            result.CommonRafters = CommonRafters;
            result.HipCount = HipCount;
            result.HipRafters = HipRafters;
            result.RidgeBeam = RidgeBeam;
            result.RidgeCount = RidgeCount;
            result.RoofCenters = RoofCenters;
            result.RoofCentersStick = RoofCentersStick;
            result.RoofConst = RoofConst;
            result.RoofSheathing = RoofSheathing;
            result.RoughFascia = RoughFascia;
            return result;
        }

        /// <summary>
        /// Assigns through the setters so each selected index follows its new value.
        /// RoofCentersList must already be loaded, because the center setters loop over it.
        /// </summary>
        public void SetFields(IRoofConstrOpts opts)
        {
            CollarTiePos = opts.CollarTiePos;
            CollarTies = opts.CollarTies;
            CommonRafters = opts.CommonRafters;
            HipCount = opts.HipCount;
            HipRafters = opts.HipRafters;
            RidgeBeam = opts.RidgeBeam;
            RidgeCount = opts.RidgeCount;
            RoofCenters = opts.RoofCenters;
            RoofCentersStick = opts.RoofCentersStick;
            RoofConst = opts.RoofConst;
            RoofSheathing = opts.RoofSheathing;
            RoughFascia = opts.RoughFascia;
        }
    }
}
