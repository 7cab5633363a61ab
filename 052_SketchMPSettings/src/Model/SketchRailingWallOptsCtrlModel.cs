/*
 * Exposes the handrail options held in the inherited _opts object as properties for a settings
 * control. Each string option is paired with a drop-down list and a selected index. String setters
 * write to _opts and then recompute the matching index with GetSelectedIndex, so the lists from
 * LoadComboLists should exist before those setters run. SetFields pushes values in through the
 * same setters, GetOpts hands back the backing object, and CompareData reports whether another
 * options object holds the same five values.
 */
using System.Collections.ObjectModel;
using Sketch.Interface;

namespace Sketch.MP.Settings.Model
{
    public class SketchRailingWallOptsCtrlModel : SketchOptionsCtrlModel
    {
        public string BalusterMaterial
        {
            get { return ((HandRailConstrOpts)_opts).HandRailingBalusterType; }
            set
            {
                ((HandRailConstrOpts)_opts).HandRailingBalusterType = value;
                // Finds the index from the getter, which rereads the value just stored in _opts;
                // the other string setters below use the same pattern.
                SelectedBalusterMaterial = GetSelectedIndex(BalusterMaterialList, BalusterMaterial);
            }
        }
 
        public string RailingCap
        {
            get { return ((HandRailConstrOpts)_opts).HandRailingCapType; }
            set
            {
                ((HandRailConstrOpts)_opts).HandRailingCapType = value;
                SelectedRailingCap = GetSelectedIndex(RailingCapList, RailingCap);
            }
        }
        public string RailShoe
        {
            get { return ((HandRailConstrOpts)_opts).HandRailingShoeType; }
            set
            {
                ((HandRailConstrOpts)_opts).HandRailingShoeType = value;
                SelectedRailShoe = GetSelectedIndex(RailShoeList, RailShoe);
            }
        }

        public string RailRail
        {
            get { return ((HandRailConstrOpts)_opts).HandRailingHandRailType; }
            set
            {
                ((HandRailConstrOpts)_opts).HandRailingHandRailType = value;
                SelectedRailRail = GetSelectedIndex(RailRailList, RailRail);
            }
        }

        public WallConstructionID RailConstruction
        {
            get { return ((HandRailConstrOpts)_opts).HandRailingConstruction; }
            // Construction has no list in this class, so there is no index to keep in step.
            set { ((HandRailConstrOpts)_opts).HandRailingConstruction = value; }
        }

        public ObservableCollection<SKDDItem> BalusterMaterialList { get; set; }
        public int SelectedBalusterMaterial { get; set; }
        public ObservableCollection<SKDDItem> RailingCapList { get; set; }
        public int SelectedRailingCap { get; set; }
        public ObservableCollection<SKDDItem> RailRailList { get; set; }
        public int SelectedRailRail { get; set; }
        public ObservableCollection<SKDDItem> RailShoeList { get; set; }
        public int SelectedRailShoe { get; set; }

        /// <summary>
        /// Each list is loaded by its key and its selected index is then found from the current
        /// value, so every list and its index are set as a pair.
        /// </summary>
        public override void LoadComboLists()
        {
            BalusterMaterialList = LoadSKDDItems("SKDDHRB");
            SelectedBalusterMaterial = GetSelectedIndex(BalusterMaterialList, BalusterMaterial);
            RailingCapList = LoadSKDDItems("SKDDHRC");
            SelectedRailingCap = GetSelectedIndex(RailingCapList, RailingCap);
            RailRailList = LoadSKDDItems("SKDDHRH");
            SelectedRailRail = GetSelectedIndex(RailRailList, RailRail);
            RailShoeList = LoadSKDDItems("SKDDHRS");
            SelectedRailShoe = GetSelectedIndex(RailShoeList, RailShoe);
        }

        #region SketchOptionsCtrlModel Members

        protected override SketchOpts GetOptsCtrl()
        {
            return new HandRailConstrOpts();
        }

        /// <summary>
        /// Returns 0 when all five values match and 1 otherwise. A null argument gives 1, while an
        /// object of another options type fails at the direct cast.
        /// </summary>
        public override int CompareData(SketchOpts skOpts)
        {
            HandRailConstrOpts other = (HandRailConstrOpts)skOpts;
            if (other != null &&
                other.HandRailingConstruction == RailConstruction &&
                other.HandRailingBalusterType == BalusterMaterial &&
                other.HandRailingCapType == RailingCap &&
                other.HandRailingShoeType == RailShoe &&
                other.HandRailingHandRailType == RailRail)
            {
                return 0;
            }
            return 1;
        }

        #endregion

        public IHandRailOpts GetOpts()
        {
            // The backing object itself is returned, not a copy, so later edits made through this
            // model show up in it.
            HandRailConstrOpts result = (HandRailConstrOpts)_opts;
            result.HandRailingConstruction = RailConstruction;
            result.HandRailingBalusterType = BalusterMaterial;
            result.HandRailingCapType = RailingCap;
            result.HandRailingShoeType = RailShoe;
            result.HandRailingHandRailType = RailRail;
            return result;
        }

        public void SetFields(IHandRailOpts opts)
        {
            RailConstruction = opts.HandRailingConstruction;
            BalusterMaterial = opts.HandRailingBalusterType;
            RailingCap = opts.HandRailingCapType;
            RailShoe = opts.HandRailingShoeType;
            RailRail = opts.HandRailingHandRailType;
        }
    }
}
