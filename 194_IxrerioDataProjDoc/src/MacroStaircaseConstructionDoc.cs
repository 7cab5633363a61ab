/*
 * Stores a staircase's construction options as attributes of one XML element and exposes them
 * through IStaircaseConstrOpts. Scalar options go straight to XactDoc's typed read and write
 * helpers, each under its own fixed attribute tag. Balusters and fittings live in child documents
 * that are created on first access and cached until DestroySubElements drops them. GetCopy builds
 * a detached instance holding the same values. DoConversion upgrades string codes saved under
 * older data versions in place, one version step at a time.
 */
namespace Ixrerio.Data.ProjDoc
{
    using Core.Data;
    using Core.Sys;
    using Sketch.Interface;
    using Sketch.CoreInterface;
    using Sketch.CoreEnumerations;
    using static Sketch.Interface.StaircaseFramingEnums;

    /// <summary>
    /// The class reads and writes its options through the base document, so the only state it keeps
    /// itself is the two cached child documents.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations=true)]
    public class MacroStaircaseConstructionDoc : XactDoc, IStaircaseConstrOpts
    {
        /// <summary>
        /// Attribute tags: each property below reads and writes exactly one of these, so renaming a
        /// tag string changes which stored attribute the property sees.
        /// </summary>
        internal static readonly XMLTag ATTR_NUM_ROUGH_STRINGERS = XMLTagStrings.GetTag("numRoughStringers");
        internal static readonly XMLTag ATTR_NUM_SC_NEWELS = XMLTagStrings.GetTag("numSCNewels");
        internal static readonly XMLTag ATTR_SC_CONSTRUCTION = XMLTagStrings.GetTag("scConstruction");
        internal static readonly XMLTag ATTR_SC_HANDRAIL_HEIGHT = XMLTagStrings.GetTag("scHandrailHeight");
        internal static readonly XMLTag ATTR_SC_NEWEL_POST_HEIGHT = XMLTagStrings.GetTag("scNewelPostHeight");
        internal static readonly XMLTag ATTR_SC_RAIL_CONSTRUCTION = XMLTagStrings.GetTag("scRailConstruction");
        internal static readonly XMLTag ATTR_SC_RAIL_HANDRAILS = XMLTagStrings.GetTag("scRailHandrails");
        internal static readonly XMLTag ATTR_SC_RAIL_NEWELS = XMLTagStrings.GetTag("scRailNewels");
        internal static readonly XMLTag ATTR_SC_RAIL_FALSE_CAP_TREADS = XMLTagStrings.GetTag("scRailFalseCapTreads");
        internal static readonly XMLTag ATTR_SC_RISERS = XMLTagStrings.GetTag("scRisers");
        internal static readonly XMLTag ATTR_SC_ROUGH_STRINGERS = XMLTagStrings.GetTag("scRoughStringers");
        internal static readonly XMLTag ATTR_SC_TREADS = XMLTagStrings.GetTag("scTreads");
        internal static readonly XMLTag ATTR_SC_FINISHED_TREAD = XMLTagStrings.GetTag("scFinishedTread");
        internal static readonly XMLTag ATTR_SC_STARTING_STEP = XMLTagStrings.GetTag("scStartingStep");
        internal static readonly XMLTag ATTR_SC_SKIRT_WALL = XMLTagStrings.GetTag("scSkirtWall");
        internal static readonly XMLTag ATTR_SC_SKIRT_OPEN = XMLTagStrings.GetTag("scSkirtOpen");
        internal static readonly XMLTag ATTR_SC_RAILING_SHOE = XMLTagStrings.GetTag("scRailingShoe");
        internal static readonly XMLTag ATTR_SC_RAILING_WALL_CAP = XMLTagStrings.GetTag("scRailingWallCap");
        internal static readonly XMLTag ATTR_SC_RAILING_VOLUTE = XMLTagStrings.GetTag("scRailingVolute");
        /// <summary>
        /// Element name shared by the tag-taking constructors and EleTag, so a new or parented
        /// instance writes the same element that EleTag reports.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("STAIRCASE_CONSTRUCTION");
        /// <summary>
        /// Cached child documents, filled only by the property getters and cleared by
        /// DestroySubElements.
        /// </summary>
        private FittingsDoc _fittingsDoc;
        private BalustersDoc _balustersDoc;

        /// <summary>
        /// Creates a standalone element with no parent, as GetCopy does.
        /// </summary>
        public MacroStaircaseConstructionDoc() : base(TAG_NAME)
        {
        }

        /// <summary>
        /// Builds from a peer through the base constructor; the cached children start null, so this
        /// instance creates its own on first access.
        /// </summary>
        public MacroStaircaseConstructionDoc(MacroStaircaseConstructionDoc peer) : base(peer)
        {
        }

        /// <summary>
        /// Creates the element under the given parent document, using the staircase construction
        /// tag.
        /// </summary>
        public MacroStaircaseConstructionDoc(XactDoc parent) : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Dropping the cached references makes the next getter call build a fresh child parented
        /// to this document.
        /// </summary>
        protected override void DestroySubElements()
        {
            this._balustersDoc = null;
            this._fittingsDoc = null;
        }

        /// <summary>
        /// The copy is a separate, unparented document; every interface property is set on it in
        /// turn, with the two child collections wrapped in new peer documents.
        /// </summary>
        public IStaircaseConstrOpts GetCopy()
        {
            IStaircaseConstrOpts opts = new MacroStaircaseConstructionDoc();
            opts.NumRoughStringers = this.NumRoughStringers;
            opts.NumSCNewels = this.NumSCNewels;
            opts.StaircaseConstruction = this.StaircaseConstruction;
            opts.StaircaseHandrailHeight = this.StaircaseHandrailHeight;
            opts.StaircaseNewelPostHeight = this.StaircaseNewelPostHeight;
            // The new BalustersDoc is passed to the copy's setter, which hands it to Assign on the
            // copy's own lazily created child rather than storing this wrapper.
            opts.StaircaseRailingBalusters = new BalustersDoc(this.StaircaseRailingBalusters);
            opts.StaircaseRailingConstruction = this.StaircaseRailingConstruction;
            opts.StaircaseRailingFittings = new FittingsDoc(this.StaircaseRailingFittings);
            opts.StaircaseRailingHandrails = this.StaircaseRailingHandrails;
            opts.StaircaseRailingNewels = this.StaircaseRailingNewels;
            opts.StaircaseRailingFalseCapTreads = this.StaircaseRailingFalseCapTreads;
            opts.StaircaseRailingShoe = this.StaircaseRailingShoe;
            opts.StaircaseRailingWallCap = this.StaircaseRailingWallCap;
            opts.StaircaseRailingVolute = this.StaircaseRailingVolute;
            opts.StaircaseRisers = this.StaircaseRisers;
            opts.StaircaseRoughStringers = this.StaircaseRoughStringers;
            opts.StaircaseTreads = this.StaircaseTreads;
            opts.StaircaseFinishedTreads = this.StaircaseFinishedTreads;
            opts.StaircaseStartingStep = this.StaircaseStartingStep;
            opts.StaircaseSkirtWall = this.StaircaseSkirtWall;
            opts.StaircaseSkirtOpen = this.StaircaseSkirtOpen;
            // Exterior is not stored, so this assignment leaves the copy unchanged.
            opts.Exterior = this.Exterior;
            return opts;
        }

        /// <summary>
        /// Must match the tag passed to the constructors so the base class handles the same element
        /// it created.
        /// </summary>
        protected override XMLTag EleTag =>
            TAG_NAME;

        public int NumRoughStringers
        {
            get => 
                base.ReadInt(ATTR_NUM_ROUGH_STRINGERS);
            set => 
                base.Write(ATTR_NUM_ROUGH_STRINGERS, value);
        }

        public int NumSCNewels
        {
            get => 
                base.ReadInt(ATTR_NUM_SC_NEWELS);
            set => 
                base.Write(ATTR_NUM_SC_NEWELS, value);
        }

        /// <summary>
        /// The value is stored as an int. The cast back does not check it, so a stored number
        /// outside StaircaseFramingConstructionType comes back as an undefined enum value and raises no error.
        /// </summary>
        public StaircaseFramingConstructionType StaircaseConstruction
        {
            get => 
                ((StaircaseFramingConstructionType) base.ReadInt(ATTR_SC_CONSTRUCTION));
            set => 
                base.Write(ATTR_SC_CONSTRUCTION, (int) value);
        }

        public double StaircaseHandrailHeight
        {
            get => 
                base.ReadDouble(ATTR_SC_HANDRAIL_HEIGHT);
            set => 
                base.Write(ATTR_SC_HANDRAIL_HEIGHT, value);
        }

        public double StaircaseNewelPostHeight
        {
            get => 
                base.ReadDouble(ATTR_SC_NEWEL_POST_HEIGHT);
            set => 
                base.Write(ATTR_SC_NEWEL_POST_HEIGHT, value);
        }

        /// <summary>
        /// Lazily creates the balusters child with this document as parent, then returns the same
        /// instance on every later call until DestroySubElements runs.
        /// </summary>
        public BalustersDoc StaircaseRailingBalusters
        {
            get
            {
                if (this._balustersDoc == null)
                {
                    this._balustersDoc = new BalustersDoc(this);
                }
                return this._balustersDoc;
            }
            // The setter never replaces the cached field: it goes through the getter, which may
            // create the child first, and passes the value to that child's Assign, so the child
            // keeps this document as its parent.
            set => 
                this.StaircaseRailingBalusters.Assign(value);
        }

        /// <summary>
        /// This uses the rail framing ConstructionType, not the staircase one imported at the top.
        /// Both are stored as plain ints under separate attributes.
        /// </summary>
        // IStaircaseConstrOpts holds the balusters and fittings as plain objects.
        object IStaircaseConstrOpts.StaircaseRailingBalusters
        {
            // The interface types the collection as object; the setter's cast throws
            // InvalidCastException for any other non-null type before Assign is reached.
            get => this.StaircaseRailingBalusters;
            set => this.StaircaseRailingBalusters = (BalustersDoc) value;
        }

        object IStaircaseConstrOpts.StaircaseRailingFittings
        {
            // Same pattern as the balusters: the getter returns the cached FittingsDoc and the
            // setter casts before delegating to the typed property.
            get => this.StaircaseRailingFittings;
            set => this.StaircaseRailingFittings = (FittingsDoc) value;
        }

        /// <summary>
        /// Read and written as an int, like StaircaseConstruction, but under its own attribute, so
        /// the two settings never overwrite each other.
        /// </summary>
        public RailFramingConstructionType StaircaseRailingConstruction
        {
            get => 
                ((RailFramingConstructionType) base.ReadInt(ATTR_SC_RAIL_CONSTRUCTION));
            set => 
                base.Write(ATTR_SC_RAIL_CONSTRUCTION, (int) value);
        }

        /// <summary>
        /// Lazily creates the fittings child with this document as parent and caches it, like the
        /// balusters property.
        /// </summary>
        public FittingsDoc StaircaseRailingFittings
        {
            get
            {
                if (this._fittingsDoc == null)
                {
                    this._fittingsDoc = new FittingsDoc(this);
                }
                return this._fittingsDoc;
            }
            // Assigns into the existing child through the getter instead of swapping the
            // reference, so callers holding the old child see the new contents.
            set => 
                this.StaircaseRailingFittings.Assign(value);
        }

        /// <summary>
        /// Stored as a string code; DoConversion rewrites it for data saved before version 3.
        /// </summary>
        public string StaircaseRailingHandrails
        {
            get => base.ReadString(ATTR_SC_RAIL_HANDRAILS);
            set => base.Write(ATTR_SC_RAIL_HANDRAILS, value);
        }

        public string StaircaseRailingNewels
        {
            get => 
                base.ReadString(ATTR_SC_RAIL_NEWELS);
            set => 
                base.Write(ATTR_SC_RAIL_NEWELS, value);
        }

        public string StaircaseRailingFalseCapTreads
        {
            get => 
                base.ReadString(ATTR_SC_RAIL_FALSE_CAP_TREADS);
            set => 
                base.Write(ATTR_SC_RAIL_FALSE_CAP_TREADS, value);
        }

        /// <summary>
        /// String code; DoConversion rewrites it for data saved before version 2.
        /// </summary>
        public string StaircaseRisers
        {
            get => 
                base.ReadString(ATTR_SC_RISERS);
            set => 
                base.Write(ATTR_SC_RISERS, value);
        }

        public string StaircaseRoughStringers
        {
            get => 
                base.ReadString(ATTR_SC_ROUGH_STRINGERS);
            set => 
                base.Write(ATTR_SC_ROUGH_STRINGERS, value);
        }

        public string StaircaseTreads
        {
            get => 
                base.ReadString(ATTR_SC_TREADS);
            set => 
                base.Write(ATTR_SC_TREADS, value);
        }

        /// <summary>
        /// Stored under the scFinishedTread attribute; converted in the version 2 step together
        /// with the other framing codes.
        /// </summary>
        public string StaircaseFinishedTreads
        {
            get => 
                base.ReadString(ATTR_SC_FINISHED_TREAD);
            set => 
                base.Write(ATTR_SC_FINISHED_TREAD, value);
        }

        public string StaircaseStartingStep
        {
            get => 
                base.ReadString(ATTR_SC_STARTING_STEP);
            set => 
                base.Write(ATTR_SC_STARTING_STEP, value);
        }

        public string StaircaseSkirtWall
        {
            get => 
                base.ReadString(ATTR_SC_SKIRT_WALL);
            set => 
                base.Write(ATTR_SC_SKIRT_WALL, value);
        }

        public string StaircaseSkirtOpen
        {
            get => 
                base.ReadString(ATTR_SC_SKIRT_OPEN);
            set => 
                base.Write(ATTR_SC_SKIRT_OPEN, value);
        }

        public string StaircaseRailingShoe
        {
            get => 
                base.ReadString(ATTR_SC_RAILING_SHOE);
            set => 
                base.Write(ATTR_SC_RAILING_SHOE, value);
        }

        public string StaircaseRailingWallCap
        {
            get => 
                base.ReadString(ATTR_SC_RAILING_WALL_CAP);
            set => 
                base.Write(ATTR_SC_RAILING_WALL_CAP, value);
        }

        public string StaircaseRailingVolute
        {
            get => 
                base.ReadString(ATTR_SC_RAILING_VOLUTE);
            set => 
                base.Write(ATTR_SC_RAILING_VOLUTE, value);
        }

        /// <summary>
        /// Not backed by an attribute: the getter returns false and the setter discards its value,
        /// so nothing is written to the element.
        /// </summary>
        public bool Exterior
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        /// <summary>
        /// Upgrades stored codes in place according to the version the data was saved with. Each
        /// attribute is rewritten only when MacroDoc.GetOldAttributeInt returns true and yields an
        /// int; that int goes through MacroDoc.GetNewFramingCode, and the result replaces the
        /// string. Any other value is left as it is.
        /// </summary>
        public void DoConversion(int dataVersion)
        {
            // The version 2 step covers rough stringers, risers, finished treads, starting step
            // and both skirts.
            if (dataVersion < 2)
            {
                int roughStringersCode;
                int risersCode;
                int finishedTreadsCode;
                int startingStepCode;
                int skirtWallCode;
                int skirtOpenCode;
                // The same read-test-replace pattern repeats for each attribute; a failed parse
                // leaves that attribute as it was without affecting the others.
                if (MacroDoc.GetOldAttributeInt(this.StaircaseRoughStringers, out roughStringersCode))
                {
                    this.StaircaseRoughStringers = MacroDoc.GetNewFramingCode(roughStringersCode);
                }
                if (MacroDoc.GetOldAttributeInt(this.StaircaseRisers, out risersCode))
                {
                    this.StaircaseRisers = MacroDoc.GetNewFramingCode(risersCode);
                }
                if (MacroDoc.GetOldAttributeInt(this.StaircaseFinishedTreads, out finishedTreadsCode))
                {
                    this.StaircaseFinishedTreads = MacroDoc.GetNewFramingCode(finishedTreadsCode);
                }
                if (MacroDoc.GetOldAttributeInt(this.StaircaseStartingStep, out startingStepCode))
                {
                    this.StaircaseStartingStep = MacroDoc.GetNewFramingCode(startingStepCode);
                }
                if (MacroDoc.GetOldAttributeInt(this.StaircaseSkirtWall, out skirtWallCode))
                {
                    this.StaircaseSkirtWall = MacroDoc.GetNewFramingCode(skirtWallCode);
                }
                if (MacroDoc.GetOldAttributeInt(this.StaircaseSkirtOpen, out skirtOpenCode))
                {
                    this.StaircaseSkirtOpen = MacroDoc.GetNewFramingCode(skirtOpenCode);
                }
                // Marks the data as at version 2 so the next step follows; for example,
                // dataVersion 1 runs both blocks, 2 runs only the second, and 3 or higher changes
                // nothing.
                dataVersion = 2;
            }
            // The version 3 step covers treads, the railing parts and newels, then the type code
            // of every fitting and baluster entry.
            if (dataVersion < 3)
            {
                int treadsCode;
                int handrailsCode;
                int shoeCode;
                int voluteCode;
                int wallCapCode;
                int newelsCode;
                int falseCapTreadsCode;
                if (MacroDoc.GetOldAttributeInt(this.StaircaseTreads, out treadsCode))
                {
                    this.StaircaseTreads = MacroDoc.GetNewFramingCode(treadsCode);
                }
                if (MacroDoc.GetOldAttributeInt(this.StaircaseRailingHandrails, out handrailsCode))
                {
                    this.StaircaseRailingHandrails = MacroDoc.GetNewFramingCode(handrailsCode);
                }
                if (MacroDoc.GetOldAttributeInt(this.StaircaseRailingShoe, out shoeCode))
                {
                    this.StaircaseRailingShoe = MacroDoc.GetNewFramingCode(shoeCode);
                }
                if (MacroDoc.GetOldAttributeInt(this.StaircaseRailingVolute, out voluteCode))
                {
                    this.StaircaseRailingVolute = MacroDoc.GetNewFramingCode(voluteCode);
                }
                if (MacroDoc.GetOldAttributeInt(this.StaircaseRailingWallCap, out wallCapCode))
                {
                    this.StaircaseRailingWallCap = MacroDoc.GetNewFramingCode(wallCapCode);
                }
                if (MacroDoc.GetOldAttributeInt(this.StaircaseRailingNewels, out newelsCode))
                {
                    this.StaircaseRailingNewels = MacroDoc.GetNewFramingCode(newelsCode);
                }
                if (MacroDoc.GetOldAttributeInt(this.StaircaseRailingFalseCapTreads, out falseCapTreadsCode))
                {
                    this.StaircaseRailingFalseCapTreads = MacroDoc.GetNewFramingCode(falseCapTreadsCode);
                }
                // Reading StaircaseRailingFittings here creates the child document if it is not
                // cached yet; an empty collection gives a Count of 0, and the loop does nothing.
                for (int i = 0; i < this.StaircaseRailingFittings.Count; i++)
                {
                    int fittingCode;
                    // Each entry's FittingType is converted on its own, so entries that do not
                    // parse stay as they are while the rest are rewritten.
                    if (MacroDoc.GetOldAttributeInt(this.StaircaseRailingFittings[i].FittingType, out fittingCode))
                    {
                        this.StaircaseRailingFittings[i].FittingType = MacroDoc.GetNewFramingCode(fittingCode);
                    }
                }
                // Same per-entry conversion for balusters, applied to BalusterType; accessing the
                // property may likewise create an empty balusters child.
                for (int j = 0; j < this.StaircaseRailingBalusters.Count; j++)
                {
                    int balusterCode;
                    if (MacroDoc.GetOldAttributeInt(this.StaircaseRailingBalusters[j].BalusterType, out balusterCode))
                    {
                        this.StaircaseRailingBalusters[j].BalusterType = MacroDoc.GetNewFramingCode(balusterCode);
                    }
                }
            }
        }
    }
}
