/*
 * Holds the deck construction choices a sketch uses: framing and beam layout, footings and posts,
 * planking, ledger bolts and railing parts. SetDefaults, an override of the SketchOpts hook, fills
 * the backing fields in two ways. Some come from fixed literals and others from
 * GetDefaultPersistName lookups against the price list, profile code and translator. It then
 * overwrites three of them when the profile code equals DRATATIA. Each public property is a plain
 * get/set pair tagged with PersistAsAttribute, whose string is the stored key. Material choices
 * are kept as persist-name strings, and write-only *Depr properties accept older FRAME_MATERIAL_ID
 * values under the old keys and convert them into those strings.
 */
using System;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Interface.Extras;

namespace Sketch.Interface {
   public class DeckConstrOpts : SketchOpts, IDeckConstrOpts {
      /// <summary>
      /// Compared with profileCode at the end of SetDefaults, and only an exact match triggers the
      /// three overrides there.
      /// </summary>
      private const string DRATATIA = "5R";

      /// <summary>
      /// isMetric is never read here, so metric and non-metric profiles get the same length
      /// literals. The five deck materials (joist, beam, planking, facing board, post) and the five
      /// railing parts come from GetDefaultPersistName, each with its own lookup key.
      /// </summary>
      internal override void SetDefaults(IPriceList pl, ISketchTranslator translator, string profileCode, bool isMetric)
      {
         _deckConstruction = FloorConstructionID.FLC_FRAMED;

         _joistType = GetDefaultPersistName(pl, profileCode, translator, "SKDDDJ");
         _joistSpacing = FramingCenterID.FRMC_SIXTEEN;
         _beamType = GetDefaultPersistName(pl, profileCode, translator, "SKDDDB");
         // Footing type is a bare int rather than an enum like the neighbouring choices, so 1 is
         // the raw stored value.
         _footingType = 1;

         _plankingType = GetDefaultPersistName(pl, profileCode, translator, "SKDDDP");
         _plankingSpacingDist = 15d;

         _facingBoardType = GetDefaultPersistName(pl, profileCode, translator, "SKDDFB");
         _beamSpacing = FramingCenterBeamID.FourFeetCenters;
         _plankingAngle = 0;
         _postType = GetDefaultPersistName(pl, profileCode, translator, "SKDDDFP");
         // Post depth and footing depth share the literal 3048, and footing diameter is half of it
         // at 1524. None of them pass through any unit conversion.
         _postDepth = 3048d;
         _deckFootingConstruction = FootingConstructionID.FC_CONCRETE;
         _footingDepth = 3048d;
         _footingDiameter = 1524d;

         // Posts and footings both start at 4 and each beam at 2 members. The footing counting
         // flag starts off and post auto placement starts on.
         _numberOfPosts = 4;
         _numberOfFootings = 4;
         _deckPostSpacing = 12192d;
         _numBeamMembers = 2;
         _useFootingCountingMethod = false;
         _useDeckPostAutoPlacement = true;

         _deckHoleFraming = DeckHoleFraming.JoistFraming;
         _beamFraming = DeckBeamFraming.UnderJoists;
         _ledgerBoltSpacing = 1524d;
         _railingConstruction = WallConstructionID.WC_FRAMED;
         _railingBalusterType = GetDefaultPersistName(pl, profileCode, translator, "SKDDDRB");
         _railingPostType = GetDefaultPersistName(pl, profileCode, translator, "SKDDDRP");
         _railingHandRailType = GetDefaultPersistName(pl, profileCode, translator, "SKDDDH");
         _railingShoeType = GetDefaultPersistName(pl, profileCode, translator, "SKDDDSP");
         _railingCapType = GetDefaultPersistName(pl, profileCode, translator, "SKDDDRC");
         _railingHeight = 4572d;
         _railingBalusterSpacing = 635d;
         _railingPostSpacing = 9144d;
         _railingShoeHeight = 381d;
         _deckEndBoardFraming = DeckEndBoardFraming.DeckFraming;
         // Deal with Dratatia here until any other companies request deviation from sketch standards
         if (String.Compare(DRATATIA, profileCode) == 0) {
            _deckConstruction = FloorConstructionID.FLC_CASTBEAM;
            _railingBalusterSpacing = 508d;
            _deckEndBoardFraming = DeckEndBoardFraming.None;
         }
      }

      #region IDeckConstrOpts Members

      /// <summary>
      /// Stored under BeamHoleFraming rather than its property name, because the attribute string,
      /// not the property name, is the persisted key.
      /// </summary>
      private DeckBeamFraming _beamFraming;
      [PersistAsAttribute("BeamHoleFraming")]
      public DeckBeamFraming BeamFraming {
         get { return _beamFraming; }
         set { _beamFraming = value; }
      }


      private FramingCenterBeamID _beamSpacing;
      [PersistAsAttribute("BeamSpacing")]
      public FramingCenterBeamID BeamSpacing {
         get { return _beamSpacing; }
         set { _beamSpacing = value; }
      }


      /// <summary>
      /// Write-only bridge for data saved under the old BeamType key as a FRAME_MATERIAL_ID.
      /// DataDrivenMethods.GetStaticItem maps the id to an item, and that item's PersistName lands
      /// in _beamType, the same field BeamType reads. If no item is found the setter does nothing,
      /// so the default or any BeamTypeNew value stays in place.
      /// </summary>
      [PersistAsAttribute("BeamType")]
      public FRAME_MATERIAL_ID BeamTypeDepr {
         set { var item = DataDrivenMethods.GetStaticItem(value);
            if (item != null) { _beamType = item.PersistName; }
         }
      }


      /// <summary>
      /// Backing field shared by BeamType and BeamTypeDepr, stored under BeamTypeNew.
      /// </summary>
      private string _beamType;
      [PersistAsAttribute("BeamTypeNew")]
      public string BeamType {
         get { return _beamType; }
         set { _beamType = value; }
      }

      /// <summary>
      /// Defaults to FLC_FRAMED, or to FLC_CASTBEAM for the DRATATIA profile.
      /// </summary>
      private FloorConstructionID _deckConstruction;
      [PersistAsAttribute("DeckConstruction")]
      public FloorConstructionID DeckConstruction {
         get { return _deckConstruction; }
         set { _deckConstruction = value; }
      }

      /// <summary>
      /// Defaults to DeckFraming, or to None for the DRATATIA profile.
      /// </summary>
      private DeckEndBoardFraming _deckEndBoardFraming;
      [PersistAsAttribute("DeckEndBoardFraming")]
      public DeckEndBoardFraming DeckEndBoardFraming {
         get { return _deckEndBoardFraming; }
         set { _deckEndBoardFraming = value; }
      }

      private FootingConstructionID _deckFootingConstruction;
      [PersistAsAttribute("DeckFootingConstruction")]
      public FootingConstructionID DeckFootingConstruction {
         get { return _deckFootingConstruction; }
         set { _deckFootingConstruction = value; }
      }

      private DeckHoleFraming _deckHoleFraming;
      [PersistAsAttribute("DeckHoleFraming")]
      public DeckHoleFraming DeckHoleFraming {
         get { return _deckHoleFraming; }
         set { _deckHoleFraming = value; }
      }

      /// <summary>
      /// Defaults to 12192, set as a raw literal like every other length in this class.
      /// </summary>
      private double _deckPostSpacing;
      [PersistAsAttribute("DeckPostSpacing")]
      public double DeckPostSpacing {
         get { return _deckPostSpacing; }
         set { _deckPostSpacing = value; }
      }

      /// <summary>
      /// Same id-to-persist-name conversion as BeamTypeDepr, feeding _facingBoardType. An unknown
      /// id leaves the field unchanged.
      /// </summary>
      [PersistAsAttribute("FacingBoardType")]
      public FRAME_MATERIAL_ID FacingBoardTypeDepr {
         set { var item = DataDrivenMethods.GetStaticItem(value);
            if (item != null) { _facingBoardType = item.PersistName; }
         }
      }

      private string _facingBoardType;
      [PersistAsAttribute("FacingBoardTypeNew")]
      public string FacingBoardType {
         get { return _facingBoardType; }
         set { _facingBoardType = value; }
      }

      private double _footingDepth;
      [PersistAsAttribute("FootingDepth")]
      public double FootingDepth {
         get { return _footingDepth; }
         set { _footingDepth = value; }
      }

      private double _footingDiameter;
      [PersistAsAttribute("FootingDiameter")]
      public double FootingDiameter {
         get { return _footingDiameter; }
         set { _footingDiameter = value; }
      }

      private int _footingType;
      [PersistAsAttribute("FootingType")]
      public int FootingType {
         get { return _footingType; }
         set { _footingType = value; }
      }

      private FramingCenterID _joistSpacing;
      [PersistAsAttribute("JoistSpacing")]
      public FramingCenterID JoistSpacing {
         get { return _joistSpacing; }
         set { _joistSpacing = value; }
      }

      /// <summary>
      /// Unlike the other Depr setters, this one writes through the JoistType property instead of
      /// the field. With that setter being a plain assignment the result is the same, but any logic
      /// later added to JoistType's setter would also run here.
      /// </summary>
      [PersistAsAttribute("JoistType")]
      public FRAME_MATERIAL_ID JoistTypeDepr {
         set { var item = DataDrivenMethods.GetStaticItem(value);
            if (item != null) { JoistType = item.PersistName; }
         }
      }

      /// <summary>
      /// Backing field shared by JoistType and JoistTypeDepr, stored under JoistTypeNew.
      /// </summary>
      private string _joistType;
      [PersistAsAttribute("JoistTypeNew")]
      public string JoistType {
         get { return _joistType; }
         set { _joistType = value; }
      }

      private double _ledgerBoltSpacing;
      [PersistAsAttribute("LedgerBoltSpacing")]
      public double LedgerBoltSpacing {
         get { return _ledgerBoltSpacing; }
         set { _ledgerBoltSpacing = value; }
      }

      private int _numBeamMembers;
      [PersistAsAttribute("NumBeamMembers")]
      public int NumBeamMembers {
         get { return _numBeamMembers; }
         set { _numBeamMembers = value; }
      }

      private int _numberOfFootings;
      [PersistAsAttribute("NumberOfFootings")]
      public int NumberOfFootings {
         get { return _numberOfFootings; }
         set { _numberOfFootings = value; }
      }

      private int _numberOfPosts;
      [PersistAsAttribute("NumberOfPosts")]
      public int NumberOfPosts {
         get { return _numberOfPosts; }
         set { _numberOfPosts = value; }
      }

      private int _plankingAngle;
      [PersistAsAttribute("PlankingAngle")]
      public int PlankingAngle {
         get { return _plankingAngle; }
         set { _plankingAngle = value; }
      }

      private double _plankingSpacingDist;
      [PersistAsAttribute("PlankingSpacingDist")]
      public double PlankingSpacingDist {
         get { return _plankingSpacingDist; }
         set { _plankingSpacingDist = value; }
      }

      /// <summary>
      /// Same conversion as BeamTypeDepr, feeding _plankingType. Nothing changes when the lookup
      /// returns null.
      /// </summary>
      [PersistAsAttribute("PlankingType")]
      public FRAME_MATERIAL_ID PlankingTypeDepr {
         set { var item = DataDrivenMethods.GetStaticItem(value);
            if (item != null) { _plankingType = item.PersistName; }
         }
      }

      private string _plankingType;
      [PersistAsAttribute("PlankingTypeNew")]
      public string PlankingType {
         get { return _plankingType; }
         set { _plankingType = value; }
      }

      private double _postDepth;
      [PersistAsAttribute("PostDepth")]
      public double PostDepth {
         get { return _postDepth; }
         set { _postDepth = value; }
      }

      /// <summary>
      /// Same conversion as BeamTypeDepr, feeding _postType. Nothing changes when the lookup
      /// returns null.
      /// </summary>
      [PersistAsAttribute("PostType")]
      public FRAME_MATERIAL_ID PostTypeDepr {
         set { var item = DataDrivenMethods.GetStaticItem(value);
            if (item != null) { _postType = item.PersistName; }
         }
      }

      private string _postType;
      [PersistAsAttribute("PostTypeNew")]
      public string PostType {
         get { return _postType; }
         set { _postType = value; }
      }

      /// <summary>
      /// Defaults to 635, or to 508 for the DRATATIA profile.
      /// </summary>
      private double _railingBalusterSpacing;
      [PersistAsAttribute("RailingBalusterSpacing")]
      public double RailingBalusterSpacing {
         get { return _railingBalusterSpacing; }
         set { _railingBalusterSpacing = value; }
      }

      private string _railingBalusterType;
      [PersistAsAttribute("RailingBalusterType")]
      public string RailingBalusterType {
         get { return _railingBalusterType; }
         set { _railingBalusterType = value; }
      }

      private string _railingCapType;
      [PersistAsAttribute("RailingCapType")]
      public string RailingCapType {
         get { return _railingCapType; }
         set { _railingCapType = value; }
      }

      private WallConstructionID _railingConstruction;
      [PersistAsAttribute("RailingConstruction")]
      public WallConstructionID RailingConstruction {
         get { return _railingConstruction; }
         set { _railingConstruction = value; }
      }

      private string _railingHandRailType;
      [PersistAsAttribute("RailingHandRailType")]
      public string RailingHandRailType {
         get { return _railingHandRailType; }
         set { _railingHandRailType = value; }
      }

      private double _railingHeight;
      [PersistAsAttribute("RailingHeight")]
      public double RailingHeight {
         get { return _railingHeight; }
         set { _railingHeight = value; }
      }

      private double _railingPostSpacing;
      [PersistAsAttribute("RailingPostSpacing")]
      public double RailingPostSpacing {
         get { return _railingPostSpacing; }
         set { _railingPostSpacing = value; }
      }

      private string _railingPostType;
      [PersistAsAttribute("RailingPostType")]
      public string RailingPostType {
         get { return _railingPostType; }
         set { _railingPostType = value; }
      }

      private double _railingShoeHeight;
      [PersistAsAttribute("RailingShoeHeight")]
      public double RailingShoeHeight {
         get { return _railingShoeHeight; }
         set { _railingShoeHeight = value; }
      }

      private string _railingShoeType;
      [PersistAsAttribute("RailingShoeType")]
      public string RailingShoeType {
         get { return _railingShoeType; }
         set { _railingShoeType = value; }
      }

      /// <summary>
      /// Starts true in SetDefaults, while UseFootingCountingMethod below starts false.
      /// </summary>
      private bool _useDeckPostAutoPlacement;
      [PersistAsAttribute("UseDeckPostAutoPlacement")]
      public bool UseDeckPostAutoPlacement {
         get { return _useDeckPostAutoPlacement; }
         set { _useDeckPostAutoPlacement = value; }
      }

      private bool _useFootingCountingMethod;
      [PersistAsAttribute("UseFootingCountingMethod")]
      public bool UseFootingCountingMethod {
         get { return _useFootingCountingMethod; }
         set { _useFootingCountingMethod = value; }
      }
      #endregion
   }
}
