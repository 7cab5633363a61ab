/*
 * Exposes the deck footing and post settings of a DeckConstrOpts object as bindable properties,
 * reading and writing through the base class field _opts that Initialize creates via GetOptsCtrl.
 * Only the post type has a price-list drop-down, and its setter keeps a Selected index in step
 * with the stored name. The footing type list is a fixed set of resource strings, and the
 * remaining properties pass values through unchanged.
 */
using System.Collections.ObjectModel;
using Sketch.Data.Res;
using Sketch.Interface;

namespace Sketch.MP.Settings.Model
{
    /// <summary>
    /// Every accessor casts _opts to DeckConstrOpts, so Initialize must have run and Opts must not
    /// have been replaced with another options type.
    /// </summary>
    public class DeckFootingsModel : SketchOptionsCtrlModel
    {
        public bool IsFramed
        {
            get
            {
                // Any footing construction other than FC_NONE counts as framed.
                if (DeckFootingConstruction != FootingConstructionID.FC_NONE)
                    return true;
                return false;
            }
            // Setting true always stores FC_CONCRETE, overwriting any other non-none footing
            // construction; setting false stores FC_NONE.
            set
            {
                DeckFootingConstruction = value ? FootingConstructionID.FC_CONCRETE : FootingConstructionID.FC_NONE;
            }
        }

        /// <summary>
        /// Stored as a plain int. Unlike PostType, no selected index is derived from it.
        /// </summary>
        public int FootingType
        {
            get
            {
                return ((DeckConstrOpts)_opts).FootingType;
            }
            set
            {
                ((DeckConstrOpts)_opts).FootingType = value;
            }
        }

        public double FootingDiameter
        {
            get
            {
                return ((DeckConstrOpts)_opts).FootingDiameter;
            }
            set
            {
                ((DeckConstrOpts)_opts).FootingDiameter = value;
            }
        }
        public double FootingDepth
        {
            get
            {
                return ((DeckConstrOpts)_opts).FootingDepth;
            }
            set
            {
                ((DeckConstrOpts)_opts).FootingDepth = value;
            }
        }
        public ObservableCollection<string> FootingTypeList { get; private set; }

        public string PostType
        {
            get
            {
                return ((DeckConstrOpts)_opts).PostType;
            }
            // After the write, the index is recomputed from PostTypeList. A name that is not in
            // the list gives index 0, and a list not yet loaded makes GetSelectedIndex throw.
            set
            {
                ((DeckConstrOpts)_opts).PostType = value;
                SelectedPostType = GetSelectedIndex(PostTypeList, ((DeckConstrOpts)_opts).PostType);
            }
        }
        public ObservableCollection<SKDDItem> PostTypeList { get; private set; }
        public int SelectedPostType { get; set; }

        public double DeckPostSpacing
        {
            get
            {
                return ((DeckConstrOpts)_opts).DeckPostSpacing;
            }
            set
            {
                ((DeckConstrOpts)_opts).DeckPostSpacing = value;
            }
        }
        public double PostDepth
        {
            get
            {
                return ((DeckConstrOpts)_opts).PostDepth;
            }
            set
            {
                ((DeckConstrOpts)_opts).PostDepth = value;
            }
        }

        public int NumberOfPosts
        {
            get
            {
                return ((DeckConstrOpts)_opts).NumberOfPosts;
            }
            set
            {
                ((DeckConstrOpts)_opts).NumberOfPosts = value;
            }
        }

        public int NumberOfFootings
        {
            get
            {
                return ((DeckConstrOpts)_opts).NumberOfFootings;
            }
            set
            {
                ((DeckConstrOpts)_opts).NumberOfFootings = value;
            }
        }

        /// <summary>
        /// Backing value for IsFramed. Assigning here stores any FootingConstructionID as given.
        /// </summary>
        public FootingConstructionID DeckFootingConstruction
        {
            get
            {
                return ((DeckConstrOpts)_opts).DeckFootingConstruction;
            }
            set
            {
                ((DeckConstrOpts)_opts).DeckFootingConstruction = value;
            }
        }

        /// <summary>
        /// This flag and UseDeckPostAutoPlacement are passed through to the options without further
        /// logic.
        /// </summary>
        public bool UseFootingCountingMethod
        {
            get
            {
                return ((DeckConstrOpts)_opts).UseFootingCountingMethod;
            }
            set
            {
                ((DeckConstrOpts)_opts).UseFootingCountingMethod = value;
            }
        }

        public bool UseDeckPostAutoPlacement
        {
            get
            {
                return ((DeckConstrOpts)_opts).UseDeckPostAutoPlacement;
            }
            set
            {
                ((DeckConstrOpts)_opts).UseDeckPostAutoPlacement = value;
            }
        }

        /// <summary>
        /// Post types come from the price list and stay empty when there is none. Footing types
        /// come from enum resources and do not need a price list.
        /// </summary>
        public override void LoadComboLists()
        {
            LoadFootingTypeList();
            PostTypeList = LoadSKDDItems("SKDDDFP");
            SelectedPostType = GetSelectedIndex(PostTypeList, ((DeckConstrOpts)_opts).PostType);         
        }

        /// <summary>
        /// The loop length comes from gblDECK_FOOTINGS, but each entry's text comes from casting
        /// the index to FootingMaterialID. So position i shows the resource string of
        /// FootingMaterialID value i; for example, the third entry is the string for
        /// (FootingMaterialID)2.
        /// </summary>
        public void LoadFootingTypeList()
        {
            FootingTypeList = new ObservableCollection<string>();
            for (int i = 0; i < DeckFootingEnums.gblDECK_FOOTINGS.Length; i++)
            {
                FootingMaterialID fi = (FootingMaterialID)i;
                FootingTypeList.Add(RC.GetStr(SketchResIDAttribute.GetSketchResID(fi)));
            }
        }

        /// <summary>
        /// Supplies the DeckConstrOpts instance that Initialize loads and that the accessors cast
        /// to.
        /// </summary>
        protected override SketchOpts GetOptsCtrl()
        {
            return new DeckConstrOpts();
        }

    }
}
