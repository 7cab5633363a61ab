/*
 * Stores wall-surface construction options, a lining layer choice plus board and finish strings,
 * as attributes on a WALL_SURFACE_CONSTRUCTION element, exposed through the wall-surface options
 * interface. Reads and writes go straight through the base class's attribute helpers, so the
 * element is the only state and no values are cached in fields.
 */
using Core.Sys;
using Core.Sys.ScaledXML;
using Core.Sys.XactDocs;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;

namespace Ixrerio.Data.ProjDoc
{
    /// <summary>
    /// Documentd and implements the <c>MacroWallSurfaceDoc</c> class.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class MacroWallSurfaceDoc : XactDoc, IWallSurfaceConstrOpts
    {
        #region Consructors
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("WALL_SURFACE_CONSTRUCTION");

        public static readonly XMLTag ATTR_LINING_LAYER = XMLTagStrings.GetTag("liningLayer");
        public static readonly XMLTag ATTR_LINING_BOARD = XMLTagStrings.GetTag("liningBoard");
        public static readonly XMLTag ATTR_LINING_FINISH = XMLTagStrings.GetTag("liningFinish");
        

        public MacroWallSurfaceDoc() :
            base(TAG_NAME)
        {
        }

        public MacroWallSurfaceDoc(MacroWallSurfaceDoc peer) :
            base(peer)
        {
        }

        /// <summary>
        /// Creates this element as a child of parent under TAG_NAME, while the parameterless
        /// overload builds it without a parent.
        /// </summary>
        public MacroWallSurfaceDoc(XactDoc parent) :
            base(parent, TAG_NAME)
        {
        }


        #endregion Consructors

        #region Properties
        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        /// <summary>
        /// The enum is stored as its underlying int and cast back on read; a stored number with no
        /// matching LiningLayerID member still casts without error and comes back as that raw
        /// value.
        /// </summary>
        public LiningLayerID LiningLayer
        {
            get { return (LiningLayerID)ReadInt(ATTR_LINING_LAYER); }
            set { Write(ATTR_LINING_LAYER, (int)value); }
        }

        public string LiningBoard
        {
            get { return ReadString(ATTR_LINING_BOARD); }
            set { Write(ATTR_LINING_BOARD, value); }
        }

        public string LiningFinish
        {
            get { return ReadString(ATTR_LINING_FINISH); }
            set { Write(ATTR_LINING_FINISH, value); }
        }

        #endregion Properties

        #region Methods

        public void DoConversion(int dataVersion)
        {
        }

        #endregion
    }
}
