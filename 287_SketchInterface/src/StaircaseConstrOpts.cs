using System.IO;
using Sketch.CoreEnumerations;
using System.Runtime.Serialization.Formatters.Binary;

namespace Sketch.Interface
{
    /// <summary>
    /// Construction options for staircases.
    /// </summary>
    /// <exclude/>
    public class StaircaseConstrOpts : SketchOpts, Sketch.CoreInterface.IStaircaseConstrOpts
    {
        private int _numRoughStringers;
        private int _numSCNewels;
        private StaircaseFramingConstructionType _staircaseConstruction;
        private double _staircaseHandrailHeight;
        private double _staircaseNewelPostHeight;
        private object _staircaseRailingBalusters;
        private RailFramingConstructionType _staircaseRailingConstruction;
        private object _staircaseRailingFittings;
        private string _staircaseRailingHandrails;
        private string _staircaseRailingNewels;
        private string _staircaseRailingFalseCapTreads;
        private string _staircaseRisers;
        private string _staircaseRoughStringers;
        private string _staircaseTreads;
        private string _staircaseFinishedTreads;
        private string _staircaseStartingStep;
        private string _staircaseSkirtWall;
        private string _staircaseSkirtOpen;
        private string _staircaseRailingShoe;
        private string _staircaseRailingWallCap;
        private string _staircaseRailingVolute;
        private bool _exteriorStaircase;

        /// <summary>
        /// Copies an arbitrary object by serializing it to memory and reading it back, so the
        /// result shares no references with the source. The object graph must be serializable or
        /// Serialize throws.
        /// </summary>
        private object DeepCopy(object other)
        {
            using (var ms = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(ms, other);
                // The stream is rewound to the start so Deserialize reads what was just written.
                ms.Position = 0;
                return (formatter.Deserialize(ms));
            }
        }

        /// <summary>
        /// Returns a copy
        /// </summary>
        /// <returns></returns>
        public Sketch.CoreInterface.IStaircaseConstrOpts GetCopy()
        {
            // Builds a new options object field by field through the interface; SetDefaults is not
            // called, so any field not copied below keeps the value set by the parameterless
            // constructor.
            Sketch.CoreInterface.IStaircaseConstrOpts copy = new StaircaseConstrOpts();
            copy.NumRoughStringers = NumRoughStringers;
            copy.NumSCNewels = NumSCNewels;
            copy.StaircaseConstruction = StaircaseConstruction;
            copy.StaircaseHandrailHeight = StaircaseHandrailHeight;
            copy.StaircaseNewelPostHeight = StaircaseNewelPostHeight;
            // A null balusters value is not copied, leaving the copy's own value in place.
            if (StaircaseRailingBalusters != null)
            {
                // Known Balusters use their copy constructor; any other object falls back to the
                // serialization copy so the two options never share one mutable object.
                if (StaircaseRailingBalusters is Balusters)
                {
                    copy.StaircaseRailingBalusters = new Balusters((StaircaseRailingBalusters as Balusters));
                }
                else
                {
                    copy.StaircaseRailingBalusters = DeepCopy(StaircaseRailingBalusters);
                }
            }
            copy.StaircaseRailingConstruction = StaircaseRailingConstruction;
            // Fittings follow the same rule as balusters: copy constructor for Fittings,
            // serialization copy otherwise, nothing when null.
            if (StaircaseRailingFittings != null)
            {
                if (StaircaseRailingFittings is Fittings)
                {
                    copy.StaircaseRailingFittings = new Fittings((StaircaseRailingFittings as Fittings));
                }
                else
                {
                    copy.StaircaseRailingFittings = DeepCopy(StaircaseRailingFittings);
                }
            }
            // Material names are strings and are assigned directly; strings are immutable, so
            // sharing them is harmless.
            copy.StaircaseRailingHandrails = StaircaseRailingHandrails;
            copy.StaircaseRailingNewels = StaircaseRailingNewels;
            copy.StaircaseRailingFalseCapTreads = StaircaseRailingFalseCapTreads;
            copy.StaircaseRailingShoe = StaircaseRailingShoe;
            copy.StaircaseRailingWallCap = StaircaseRailingWallCap;
            copy.StaircaseRailingVolute = StaircaseRailingVolute;
            copy.StaircaseRisers = StaircaseRisers;
            copy.StaircaseRoughStringers = StaircaseRoughStringers;
            copy.StaircaseTreads = StaircaseTreads;
            copy.StaircaseFinishedTreads = StaircaseFinishedTreads;
            copy.StaircaseStartingStep = StaircaseStartingStep;
            copy.StaircaseSkirtWall = StaircaseSkirtWall;
            copy.StaircaseSkirtOpen = StaircaseSkirtOpen;
            copy.Exterior = Exterior;

            return copy;
        }

        internal override void SetDefaults(IPriceList pl, ISketchTranslator translator, string profileCode,
            bool isMetric)
        {
            // Staircases default to stick framing with material names taken from the price list
            // for the profile.
            _staircaseConstruction = StaircaseFramingConstructionType.Framed;
            _staircaseRoughStringers = GetDefaultPersistName(pl, profileCode, translator, "SKDDSS");
            _staircaseRisers = GetDefaultPersistName(pl, profileCode, translator, "SKDDSR");
            _staircaseTreads = GetDefaultPersistName(pl, profileCode, translator, "SKDDRT");
            _staircaseFinishedTreads = GetDefaultPersistName(pl, profileCode, translator, "SKDDFT");
            _staircaseStartingStep = GetDefaultPersistName(pl, profileCode, translator, "SKDDSST");
            _staircaseSkirtWall = GetDefaultPersistName(pl, profileCode, translator, "SKDDSW");
            _staircaseSkirtOpen = GetDefaultPersistName(pl, profileCode, translator, "SKDDSO");

            // Three rough stringers and two square-cut newels are the starting counts; setters
            // accept any int.
            _numRoughStringers = 3;
            _exteriorStaircase = false;
            // Handrail and newel post heights both start at 4572; the value is the same whether or
            // not isMetric is set, since isMetric is not read here.
            _staircaseHandrailHeight = 4572;
            _staircaseNewelPostHeight = 4572;
            _staircaseRailingConstruction = RailFramingConstructionType.Framed;
            _staircaseRailingHandrails = GetDefaultPersistName(pl, profileCode, translator, "SKDDSH");
            // Balusters and fittings start as fresh objects, so each options instance owns its
            // own.
            _staircaseRailingBalusters = new Balusters();
            _staircaseRailingNewels = GetDefaultPersistName(pl, profileCode, translator, "SKDDSN");
            _staircaseRailingFalseCapTreads = GetDefaultPersistName(pl, profileCode, translator, "SKDDFCT");
            _staircaseRailingFittings = new Fittings();
            _numSCNewels = 2;
            _staircaseRailingShoe = GetDefaultPersistName(pl, profileCode, translator, "SKDDSRS");
            _staircaseRailingWallCap = GetDefaultPersistName(pl, profileCode, translator, "SKDDWC");
            _staircaseRailingVolute = GetDefaultPersistName(pl, profileCode, translator, "SKDDRV");
        }

        /// <summary>
        /// The number of rough stringers
        /// </summary>
        [PersistAs("NumRoughStringers")]
        public int NumRoughStringers
        {
            get { return _numRoughStringers; }
            set { _numRoughStringers = value; }
        }

        /// <summary>
        /// The number of Square Cut newels used in the staircase railing.
        /// </summary>
        [PersistAs("NumSCNewels")]
        public int NumSCNewels
        {
            get { return _numSCNewels; }
            set { _numSCNewels = value; }
        }

        /// <summary>
        /// The construction type of the staircase.
        /// </summary>
        [PersistAs("StaircaseConstruction")]
        public StaircaseFramingConstructionType StaircaseConstruction
        {
            get { return _staircaseConstruction; }
            set { _staircaseConstruction = value; }
        }

        /// <summary>
        /// The height of the staircase handrail.
        /// </summary>
        [PersistAs("StaircaseHandrailHeight")]
        public double StaircaseHandrailHeight
        {
            get { return _staircaseHandrailHeight; }
            set { _staircaseHandrailHeight = value; }
        }

        /// <summary>
        /// The height of the staircase newels.
        /// </summary>
        [PersistAs("StaircaseNewelPostHeight")]
        public double StaircaseNewelPostHeight
        {
            get { return _staircaseNewelPostHeight; }
            set { _staircaseNewelPostHeight = value; }
        }

        /// <summary>
        /// The options used for the Stair Case Balusters
        /// </summary>
        [PersistAs("StaircaseRailingMultBalusters")]
        public object StaircaseRailingBalusters
        {
            // Typed as object, so callers may store a Balusters or some other value; GetCopy
            // handles both.
            get { return _staircaseRailingBalusters; }
            set { _staircaseRailingBalusters = value; }
        }

        /// <summary>
        /// The construction options for the staircase railing.
        /// </summary>
        [PersistAs("StaircaseRailingConstruction")]
        public RailFramingConstructionType StaircaseRailingConstruction
        {
            get { return _staircaseRailingConstruction; }
            set { _staircaseRailingConstruction = value; }
        }

        /// <summary>
        /// The fitting options for the staircase railings.
        /// </summary>
        [PersistAs("StaircaseRailingMultFittings")]
        public object StaircaseRailingFittings
        {
            // Typed as object like the balusters; GetCopy copies non-Fittings values by
            // serialization.
            get { return _staircaseRailingFittings; }
            set { _staircaseRailingFittings = value; }
        }

        /// <summary>
        /// The framing material used for the handrails of the staircase.
        /// </summary>
        [PersistAs("StaircaseRailingHandrail")]
        public string StaircaseRailingHandrails
        {
            get { return _staircaseRailingHandrails; }
            set { _staircaseRailingHandrails = value; }
        }

        /// <summary>
        /// The framing material used for the newels of the staircase.
        /// </summary>
        [PersistAs("StaircaseRailingNewels")]
        public string StaircaseRailingNewels
        {
            get { return _staircaseRailingNewels; }
            set { _staircaseRailingNewels = value; }
        }

        /// <summary>
        /// The framing material used for the false caps on the staircase.
        /// </summary>
        [PersistAs("StaircaseRailingFalseCapTreads")]
        public string StaircaseRailingFalseCapTreads
        {
            get { return _staircaseRailingFalseCapTreads; }
            set { _staircaseRailingFalseCapTreads = value; }
        }

        /// <summary>
        /// The framing material used for the railing shoe of the staircase
        /// </summary>
        [PersistAs("StaircaseRailingShoe")]
        public string StaircaseRailingShoe
        {
            get { return _staircaseRailingShoe; }
            set { _staircaseRailingShoe = value; }
        }

        /// <summary>
        /// The framing material used for the railing wall cap of the staircase
        /// </summary>
        [PersistAs("StaircaseRailingWallCap")]
        public string StaircaseRailingWallCap
        {
            get { return _staircaseRailingWallCap; }
            set { _staircaseRailingWallCap = value; }
        }

        /// <summary>
        /// The framing material used for the railing volute of the staircase
        /// </summary>
        [PersistAs("StaircaseRailingVolute")]
        public string StaircaseRailingVolute
        {
            get { return _staircaseRailingVolute; }
            set { _staircaseRailingVolute = value; }
        }

        /// <summary>
        /// The framing material used for the risers of the staircase
        /// </summary>
        [PersistAs("StaircaseRisers")]
        public FRAME_MATERIAL_ID StaircaseRisersDepr
        {
            // Converts an old risers id to its full code through FramingMaterial.GetFullCode.
            // Unlike the roof converters there is no null check, so whatever that call returns
            // replaces the current name.
            set { StaircaseRisers = FramingMaterial.GetFullCode(value); }
        }

        /// <summary>
        /// The name of the framing material used for the risers of the staircase
        /// </summary>
        [PersistAs("StaircaseRisersNew")]
        public string StaircaseRisers
        {
            get { return _staircaseRisers; }
            set { _staircaseRisers = value; }
        }

        /// <summary>
        /// The framing material used for the rough stringers of the staircase.
        /// </summary>
        [PersistAs("StaircaseRoughStringers")]
        public FRAME_MATERIAL_ID StaircaseRoughStringersDepr
        {
            // Converts an old rough stringer id; the result of GetFullCode is stored as is, even
            // when it has no match.
            set { StaircaseRoughStringers = FramingMaterial.GetFullCode(value); }
        }

        /// <summary>
        /// The name of the framing material used for the rough stringers of the staircase.
        /// </summary>
        [PersistAs("StaircaseRoughStringersNew")]
        public string StaircaseRoughStringers
        {
            get { return _staircaseRoughStringers; }
            set { _staircaseRoughStringers = value; }
        }

        /// <summary>
        /// The framing material used for the treads of the staircase.
        /// </summary>
        [PersistAs("StaircaseTreads")]
        public FRAME_MATERIAL_ID StaircaseTreadsDepr
        {
            // Converts an old treads id to a full code and overwrites the current treads name.
            set { StaircaseTreads = FramingMaterial.GetFullCode(value); }
        }

        /// <summary>
        /// The name of the framing material used for the treads of the staircase.
        /// </summary>
        [PersistAs("StaircaseTreadsNew")]
        public string StaircaseTreads
        {
            get { return _staircaseTreads; }
            set { _staircaseTreads = value; }
        }

        /// <summary>
        /// The framing material used for the finished treads of the staircase.
        /// </summary>
        [PersistAs("StaircaseFinishedTreads")]
        public FRAME_MATERIAL_ID StaircaseFinishedTreadsDepr
        {
            // Converts an old finished treads id; the returned code replaces the stored name.
            set { StaircaseFinishedTreads = FramingMaterial.GetFullCode(value); }
        }

        /// <summary>
        /// The name of the framing material used for the finished treads of the staircase.
        /// </summary>
        [PersistAs("StaircaseFinishedTreadsNew")]
        public string StaircaseFinishedTreads
        {
            get { return _staircaseFinishedTreads; }
            set { _staircaseFinishedTreads = value; }
        }

        /// <summary>
        /// The framing material used for the starting step of the staircase.
        /// </summary>
        [PersistAs("StaircaseStartingStep")]
        public FRAME_MATERIAL_ID StaircaseStartingStepDepr
        {
            // Converts an old starting step id; the returned code replaces the stored name.
            set { StaircaseStartingStep = FramingMaterial.GetFullCode(value); }
        }

        /// <summary>
        /// The name of the framing material used for the starting step of the staircase.
        /// </summary>
        [PersistAs("StaircaseStartingStepNew")]
        public string StaircaseStartingStep
        {
            get { return _staircaseStartingStep; }
            set { _staircaseStartingStep = value; }
        }

        /// <summary>
        /// The framing material used for the wall skirt of the staircase
        /// </summary>
        [PersistAs("StaircaseSkirtWall")]
        public FRAME_MATERIAL_ID StaircaseSkirtWallDepr
        {
            // Converts an old wall skirt id; the returned code replaces the stored name.
            set { StaircaseSkirtWall = FramingMaterial.GetFullCode(value); }
        }

        /// <summary>
        /// The name of the framing material used for the wall skirt of the staircase
        /// </summary>
        [PersistAs("StaircaseSkirtWallNew")]
        public string StaircaseSkirtWall
        {
            get { return _staircaseSkirtWall; }
            set { _staircaseSkirtWall = value; }
        }

        /// <summary>
        /// The framing material used for the open skirt of the staircase
        /// </summary>
        [PersistAs("StaircaseSkirtOpen")]
        public FRAME_MATERIAL_ID StaircaseSkirtOpenDepr
        {
            // Converts an old open skirt id; the returned code replaces the stored name.
            set { StaircaseSkirtOpen = FramingMaterial.GetFullCode(value); }
        }

        /// <summary>
        /// The name of the framing material used for the open skirt of the staircase
        /// </summary>
        [PersistAs("StaircaseSkirtOpenNew")]
        public string StaircaseSkirtOpen
        {
            get { return _staircaseSkirtOpen; }
            set { _staircaseSkirtOpen = value; }
        }

        /// <summary>
        /// Flag for exterior stair
        /// </summary>
        [PersistAs("StaircaseExterior")]
        public bool Exterior
        {
            // Persisted as StaircaseExterior; SetDefaults clears it, and GetCopy carries it over.
            get { return _exteriorStaircase; }
            set { _exteriorStaircase = value; }
        }
    }
}
