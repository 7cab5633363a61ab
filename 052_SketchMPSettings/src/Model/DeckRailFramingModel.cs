/*
 * Exposes the deck railing settings of a DeckConstrOpts object as bindable properties over the
 * base class field _opts. Five railing parts are chosen from price-list drop-downs. Each string
 * setter writes the stored name and then recomputes its Selected index from the matching list.
 * LoadComboLists, which Initialize calls once _opts is loaded, builds the five lists and sets the
 * starting indices. Heights and spacings pass through as doubles with no list.
 */
using System.Collections.ObjectModel;
using Sketch.Interface;

namespace Sketch.MP.Settings.Model
{
    /// <summary>
    /// Every accessor casts _opts to DeckConstrOpts, so Initialize must have run before any
    /// property is read or written.
    /// </summary>
    public class DeckRailFramingModel : SketchOptionsCtrlModel
    {
        public bool IsFramed
        {
            get
            {
                // Any railing construction other than WC_NONE counts as framed.
                if (RailingConstruction != WallConstructionID.WC_NONE)
                    return true;
                return false;
            }
            // Setting true always stores WC_FRAMED, replacing any other non-none construction;
            // setting false stores WC_NONE.
            set
            {
                RailingConstruction = value ? WallConstructionID.WC_FRAMED : WallConstructionID.WC_NONE;
            }
        }

        public string RailingBalusterType
        {
            get
            {
                return ((DeckConstrOpts)_opts).RailingBalusterType;
            }
            // A name missing from BalusterTypeList gives index 0, and setting this before
            // LoadComboLists throws because the list is still null.
            set
            {
                ((DeckConstrOpts)_opts).RailingBalusterType = value;
                SelectedBalusterType = GetSelectedIndex(BalusterTypeList, ((DeckConstrOpts)_opts).RailingBalusterType);
            }
        }

        public ObservableCollection<SKDDItem> BalusterTypeList { get; private set; }
        /// <summary>
        /// Setting this index alone leaves RailingBalusterType unchanged.
        /// </summary>
        public int SelectedBalusterType { get; set; }

        public string RailingCap
        {
            get
            {
                return ((DeckConstrOpts)_opts).RailingCapType;
            }
            set
            {
                ((DeckConstrOpts)_opts).RailingCapType = value;
                // Resyncs against RailingCapList with the same fallback to index 0 when the name
                // is not found.
                SelectedRailingCap = GetSelectedIndex(RailingCapList, ((DeckConstrOpts)_opts).RailingCapType);
            }
        }
        public ObservableCollection<SKDDItem> RailingCapList { get; private set; }
        public int SelectedRailingCap { get; set; }

        /// <summary>
        /// The stored value is RailingPostType, but its drop-down is NewelPostList and
        /// SelectedNewelPost, which are declared further down.
        /// </summary>
        public string RailingPostType
        {
            get
            {
                return ((DeckConstrOpts)_opts).RailingPostType;
            }
            set
            {
                ((DeckConstrOpts)_opts).RailingPostType = value;
                SelectedNewelPost = GetSelectedIndex(NewelPostList, ((DeckConstrOpts)_opts).RailingPostType);
            }
        }

        public string RailingShoeType
        {
            get
            {
                return ((DeckConstrOpts)_opts).RailingShoeType;
            }
            set
            {
                ((DeckConstrOpts)_opts).RailingShoeType = value;
                // RailShoeList pairs with RailingShoeType, and RailRailList below pairs with
                // RailingHandRailType.
                SelectedRailShoe = GetSelectedIndex(RailShoeList, ((DeckConstrOpts)_opts).RailingShoeType);
            }
        }
        public ObservableCollection<SKDDItem> RailShoeList { get; private set; }
        public int SelectedRailShoe { get; set; }

        public string RailingHandRailType
        {
            get
            {
                return ((DeckConstrOpts)_opts).RailingHandRailType;
            }
            set
            {
                ((DeckConstrOpts)_opts).RailingHandRailType = value;
                SelectedRailRail = GetSelectedIndex(RailRailList, ((DeckConstrOpts)_opts).RailingHandRailType);
            }
        }
        public ObservableCollection<SKDDItem> RailRailList { get; private set; }
        public int SelectedRailRail { get; set; }

        /// <summary>
        /// Backing value for IsFramed. Assigning here stores any WallConstructionID as given.
        /// </summary>
        public WallConstructionID RailingConstruction
        {
            get
            {
                return ((DeckConstrOpts)_opts).RailingConstruction;
            }
            set
            {
                ((DeckConstrOpts)_opts).RailingConstruction = value;
            }
        }

        /// <summary>
        /// This spacing, the post spacing, and both heights are written unchanged, with no range
        /// check and no unit conversion.
        /// </summary>
        public double RailingBalusterSpacing
        {
            get
            {
                return ((DeckConstrOpts)_opts).RailingBalusterSpacing;
            }
            set
            {
                ((DeckConstrOpts)_opts).RailingBalusterSpacing = value;
            }
        }

        public double RailingPostSpacing
        {
            get
            {
                return ((DeckConstrOpts)_opts).RailingPostSpacing;
            }
            set
            {
                ((DeckConstrOpts)_opts).RailingPostSpacing = value;
            }
        }

        public double RailingHeight
        {
            get
            {
                return ((DeckConstrOpts)_opts).RailingHeight;
            }
            set
            {
                ((DeckConstrOpts)_opts).RailingHeight = value;
            }
        }

        public ObservableCollection<SKDDItem> NewelPostList { get; private set; }
        public int SelectedNewelPost { get; set; }

        public double RailingShoeHeight
        {
            get
            {
                return ((DeckConstrOpts)_opts).RailingShoeHeight;
            }
            set
            {
                ((DeckConstrOpts)_opts).RailingShoeHeight = value;
            }
        }

        /// <summary>
        /// Each list is built before its index is matched against the loaded value; reversing that
        /// order would search a null or stale list. An empty list from a missing price list gives
        /// index 0.
        /// </summary>
        public override void LoadComboLists()
        {
            BalusterTypeList = LoadSKDDItems("SKDDDRB");
            SelectedBalusterType = GetSelectedIndex(BalusterTypeList, ((DeckConstrOpts)_opts).RailingBalusterType);

            RailingCapList = LoadSKDDItems("SKDDDRC");
            SelectedRailingCap = GetSelectedIndex(RailingCapList, ((DeckConstrOpts)_opts).RailingCapType);

            RailShoeList = LoadSKDDItems("SKDDDSP");
            SelectedRailShoe = GetSelectedIndex(RailShoeList, ((DeckConstrOpts)_opts).RailingShoeType);

            RailRailList = LoadSKDDItems("SKDDDH");
            SelectedRailRail = GetSelectedIndex(RailRailList, ((DeckConstrOpts)_opts).RailingHandRailType);

            NewelPostList = LoadSKDDItems("SKDDDRP");
            SelectedNewelPost = GetSelectedIndex(NewelPostList, ((DeckConstrOpts)_opts).RailingPostType);
        }

        /// <summary>
        /// Supplies the DeckConstrOpts instance that Initialize loads and that every accessor here
        /// casts to.
        /// </summary>
        protected override SketchOpts GetOptsCtrl()
        {
            return new DeckConstrOpts();
        }
    }
}
