/*
 * Builds the deck tab of the settings dialog from three sub-models (floor framing, railing framing
 * and footings), each wrapped in its own presenter, and moves deck construction options between
 * those presenters and the shared _opts object. Initialize must run first: it creates the
 * presenters that LoadComboLists, GetOpts and SetFields all dereference. SetFields pushes an
 * options object into the presenters, GetOpts pulls the presenter values back into _opts, and
 * CompareData checks an options object field by field against _opts. The three methods name the
 * same 35 fields, so a new deck option has to be added to each of them.
 */
namespace Sketch.MP.Settings.Model
{
    using System.Collections.Generic;

    using Core.Interface.ITables;

    using Sketch.Interface;
    using Sketch.MP.Settings.Presenter;

	/// <summary>
    /// Contains the data for the Deck options of the Settings dialog.
	/// </summary>
    public class SketchDeckOptsCtrlModel : SketchOptionsCtrlModel
    {
        #region -   Initialize
        /// <summary>
        /// Initialize method for loading all of the decks data model and assigning it the proper properties.
        /// </summary>
        /// <param name="pl">Current Sketch Pricelist in use</param>
        /// <param name="profileCode">Current profilecode to load the data adequatly</param>
        /// <param name="opts">Current Sketch Options of the document if applicable</param>
        /// <param name="coreState">Current Core State if aplicable and the MainWindow is oppened</param>
        /// <param name="isMetric">Boolean indicating whether to convert imperial to metric.</param>
        public override void Initialize(IPriceList pl, string profileCode, Dictionary<string, object> opts, ICoreState coreState, bool? isMetric)
        {
            // The base call runs first so that UseMetric is settled before the sub-models are
            // initialized; they receive this model's UseMetric rather than the nullable isMetric
            // argument.
            base.Initialize(pl, profileCode, opts, coreState, isMetric);

            DeckFloorFramingModel floorFramingModel = new DeckFloorFramingModel();
            DeckRailFramingModel railFramingModel = new DeckRailFramingModel();
            DeckFootingsModel footingsModel = new DeckFootingsModel();
                       
            floorFramingModel.Initialize(pl, profileCode, opts, coreState, this.UseMetric);
            railFramingModel.Initialize(pl, profileCode, opts, coreState, this.UseMetric);
            footingsModel.Initialize(pl, profileCode, opts, coreState, this.UseMetric);

            // These assignments come after each sub-model's Initialize, so whatever Opts those
            // calls left behind is replaced by this model's _opts.
            floorFramingModel.Opts = this._opts;
            footingsModel.Opts = this._opts;
            railFramingModel.Opts = this._opts;

            this.DeckFloorFraming = new DeckFloorFramingPresenter(floorFramingModel);
            this.DeckRailFraming = new DeckRailFramingPresenter(railFramingModel);
            this.DeckFootings = new DeckFootingsPresenter(footingsModel);

            // Read once here from the floor framing model; nothing else in this class updates it
            // later, not even SetFields.
            this.IsDeckFootingEnabled = floorFramingModel.IsFramed;
        }
        #endregion
        #region -   GetOptsCtrl
        /// <summary>
        /// Set the default decks options in a IDeckConstrOpts
        /// </summary>
        /// <returns>Returns the default decks options</returns>
        protected override SketchOpts GetOptsCtrl()
        {
            // CompareData and GetOpts cast _opts to DeckConstrOpts, so the options object supplied
            // here must be of that type or those casts throw.
            return new DeckConstrOpts();
        }
        #endregion

        /// <summary>
        /// Loads combo lists and sets indexes for each corresponding component.
        /// </summary>
        public override void LoadComboLists()
        {
            // Before Initialize the presenters are null, and the call then does nothing instead of
            // throwing; the lists load in floor framing, footings, rail order.
            if (DeckFloorFraming != null && DeckFootings != null && DeckRailFraming != null)
            {
                DeckFloorFraming.LoadComboLists();
                DeckFootings.LoadComboLists();
                DeckRailFraming.LoadComboLists();
            }
        }

        #region -   CompareData
        /// <summary>
        /// Compare the current deck options data model with its default option to determine if the user has modified something.
        /// </summary>
        /// <param name="skOpts">Current deck option of the document</param>
        /// <returns>Returns 0 if nothing changed and 1 if the user modified the tab</returns>
        public override int CompareData(SketchOpts skOpts)
        {
            // skOpts must be a DeckConstrOpts, or this cast throws InvalidCastException.
            DeckConstrOpts opts = (DeckConstrOpts)skOpts;
            // The reference point is whatever _opts holds now; after GetOpts has written the
            // presenter values into it, this compares against those values and not the original
            // defaults.
            DeckConstrOpts optsDefault = (DeckConstrOpts)this._opts;
            
            // Fields are compared in turn with plain inequality and the method returns 1 at the
            // first difference, so numeric values get no tolerance. For example, a JoistSpacing
            // differing only in its last decimal place returns 1 without checking the later
            // fields.
            if (opts.BeamFraming != optsDefault.BeamFraming)
                return 1;
            if (opts.BeamSpacing != optsDefault.BeamSpacing)
                return 1;
            if (opts.BeamType != optsDefault.BeamType)
                return 1;
            if (opts.DeckConstruction != optsDefault.DeckConstruction)
                return 1;
            if (opts.DeckEndBoardFraming != optsDefault.DeckEndBoardFraming)
                return 1;
            if (opts.DeckFootingConstruction != optsDefault.DeckFootingConstruction)
                return 1;
            if (opts.DeckHoleFraming != optsDefault.DeckHoleFraming)
                return 1;
            if (opts.DeckPostSpacing != optsDefault.DeckPostSpacing)
                return 1;
            if (opts.FacingBoardType != optsDefault.FacingBoardType)
                return 1;
            if (opts.FootingDepth != optsDefault.FootingDepth)
                return 1;
            if (opts.FootingDiameter != optsDefault.FootingDiameter)
                return 1;
            if (opts.FootingType != optsDefault.FootingType)
                return 1;
            if (opts.JoistSpacing != optsDefault.JoistSpacing)
                return 1;
            if (opts.JoistType != optsDefault.JoistType)
                return 1;
            if (opts.LedgerBoltSpacing != optsDefault.LedgerBoltSpacing)
                return 1;
            if (opts.NumBeamMembers != optsDefault.NumBeamMembers)
                return 1;
            if (opts.NumberOfFootings != optsDefault.NumberOfFootings)
                return 1;
            if (opts.NumberOfPosts != optsDefault.NumberOfPosts)
                return 1;
            if (opts.PlankingAngle != optsDefault.PlankingAngle)
                return 1;
            if (opts.PlankingSpacingDist != optsDefault.PlankingSpacingDist)
                return 1;
            if (opts.PlankingType != optsDefault.PlankingType)
                return 1;
            if (opts.PostDepth != optsDefault.PostDepth)
                return 1;
            if (opts.PostType != optsDefault.PostType)
                return 1;
            if (opts.RailingBalusterSpacing != optsDefault.RailingBalusterSpacing)
                return 1;
            if (opts.RailingBalusterType != optsDefault.RailingBalusterType)
                return 1;
            if (opts.RailingCapType != optsDefault.RailingCapType)
                return 1;
            if (opts.RailingConstruction != optsDefault.RailingConstruction)
                return 1;
            if (opts.RailingHandRailType != optsDefault.RailingHandRailType)
                return 1;
            if (opts.RailingHeight != optsDefault.RailingHeight)
                return 1;
            if (opts.RailingPostSpacing != optsDefault.RailingPostSpacing)
                return 1;
            if (opts.RailingPostType != optsDefault.RailingPostType)
                return 1;
            if (opts.RailingShoeHeight != optsDefault.RailingShoeHeight)
                return 1;
            if (opts.RailingShoeType != optsDefault.RailingShoeType)
                return 1;
            if (opts.UseDeckPostAutoPlacement != optsDefault.UseDeckPostAutoPlacement)
                return 1;
            if (opts.UseFootingCountingMethod != optsDefault.UseFootingCountingMethod)
                return 1;
            
            // Reached only when all 35 fields are equal.
            return 0;
        }
        #endregion

		/// <summary>
		/// Gets the Deck Construction Options.
		/// </summary>
		/// <returns>An <see cref="DeckConstrOpts"/> object containing the updated Deck Construction Options.</returns>
		public IDeckConstrOpts GetOpts()
        {
            // The presenter values are written straight into _opts and that same object is
            // returned, so the base model's options are updated by this call, not copied.
            DeckConstrOpts opts = (DeckConstrOpts)this._opts;

            // Floor framing fields come from DeckFloorFraming, footing and post fields from
            // DeckFootings, railing fields from DeckRailFraming; SetFields uses the same mapping
            // in reverse.
            opts.BeamFraming = this.DeckFloorFraming.BeamFraming;
            opts.BeamSpacing = this.DeckFloorFraming.BeamSpacing;
            opts.BeamType = this.DeckFloorFraming.BeamType;
            opts.DeckConstruction = this.DeckFloorFraming.DeckConstruction;
            opts.DeckEndBoardFraming = this.DeckFloorFraming.DeckEndBoardFraming;
            // DeckFootingConstruction belongs to the footings presenter even though it sits
            // between floor framing fields in this alphabetical order.
            opts.DeckFootingConstruction = this.DeckFootings.DeckFootingConstruction;
            opts.DeckHoleFraming = this.DeckFloorFraming.DeckHoleFraming;
            opts.DeckPostSpacing = this.DeckFootings.DeckPostSpacing;
            opts.FacingBoardType = this.DeckFloorFraming.FacingBoardType;
            opts.FootingDepth = this.DeckFootings.FootingDepth;
            opts.FootingDiameter = this.DeckFootings.FootingDiameter;
            opts.FootingType = this.DeckFootings.FootingType;
            opts.JoistSpacing = this.DeckFloorFraming.JoistSpacing;
            opts.JoistType = this.DeckFloorFraming.JoistType;
            opts.LedgerBoltSpacing = this.DeckFloorFraming.LedgerBoltSpacing;
            opts.NumBeamMembers = this.DeckFloorFraming.NumBeamMembers;
            opts.NumberOfFootings = this.DeckFootings.NumberOfFootings;
            opts.NumberOfPosts = this.DeckFootings.NumberOfPosts;
            opts.PlankingAngle = this.DeckFloorFraming.PlankingAngle;
            opts.PlankingSpacingDist = this.DeckFloorFraming.PlankingSpacingDist;
            opts.PlankingType = this.DeckFloorFraming.PlankingType;
            opts.PostDepth = this.DeckFootings.PostDepth;
            opts.PostType = this.DeckFootings.PostType;
            opts.RailingBalusterSpacing = this.DeckRailFraming.RailingBalusterSpacing;
            opts.RailingBalusterType = this.DeckRailFraming.RailingBalusterType;
            opts.RailingCapType = this.DeckRailFraming.RailingCapType;
            opts.RailingConstruction = this.DeckRailFraming.RailingConstruction;
            opts.RailingHandRailType = this.DeckRailFraming.RailingHandRailType;
            opts.RailingHeight = this.DeckRailFraming.RailingHeight;
            opts.RailingPostSpacing = this.DeckRailFraming.RailingPostSpacing;
            opts.RailingPostType = this.DeckRailFraming.RailingPostType;
            opts.RailingShoeHeight = this.DeckRailFraming.RailingShoeHeight;
            opts.RailingShoeType = this.DeckRailFraming.RailingShoeType;
            opts.UseDeckPostAutoPlacement = this.DeckFootings.UseDeckPostAutoPlacement;
            opts.UseFootingCountingMethod = this.DeckFootings.UseFootingCountingMethod;

            // A NullReferenceException arises above if Initialize has not created the presenters
            // yet.
            return opts;
        }

		/// <summary>
		/// Method to set all deck options.
		/// </summary>
		/// <param name="opts">The current deck options</param>
        public void SetFields(IDeckConstrOpts opts)
        {
            // Only the presenters change here; _opts stays as it was until GetOpts copies the
            // presenter values back into it.
            this.DeckFloorFraming.BeamFraming = opts.BeamFraming;
            this.DeckFloorFraming.BeamSpacing = opts.BeamSpacing;
            this.DeckFloorFraming.BeamType = opts.BeamType;
            this.DeckFloorFraming.DeckConstruction = opts.DeckConstruction;
            this.DeckFloorFraming.DeckEndBoardFraming = opts.DeckEndBoardFraming;
            // Same presenter split as GetOpts: footing and post fields go to DeckFootings, railing
            // fields to DeckRailFraming, the rest to DeckFloorFraming.
            this.DeckFootings.DeckFootingConstruction = opts.DeckFootingConstruction;
            this.DeckFloorFraming.DeckHoleFraming = opts.DeckHoleFraming;
            this.DeckFootings.DeckPostSpacing = opts.DeckPostSpacing;
            this.DeckFloorFraming.FacingBoardType = opts.FacingBoardType;
            this.DeckFootings.FootingDepth = opts.FootingDepth;
            this.DeckFootings.FootingDiameter = opts.FootingDiameter;
            this.DeckFootings.FootingType = opts.FootingType;
            this.DeckFloorFraming.JoistSpacing = opts.JoistSpacing;
            this.DeckFloorFraming.JoistType = opts.JoistType;
            this.DeckFloorFraming.LedgerBoltSpacing = opts.LedgerBoltSpacing;
            this.DeckFloorFraming.NumBeamMembers = opts.NumBeamMembers;
            this.DeckFootings.NumberOfFootings = opts.NumberOfFootings;
            this.DeckFootings.NumberOfPosts = opts.NumberOfPosts;
            // The planking values go to the floor framing presenter along with the joist and beam
            // settings.
            this.DeckFloorFraming.PlankingAngle = opts.PlankingAngle;
            this.DeckFloorFraming.PlankingSpacingDist = opts.PlankingSpacingDist;
            this.DeckFloorFraming.PlankingType = opts.PlankingType;
            this.DeckFootings.PostDepth = opts.PostDepth;
            this.DeckFootings.PostType = opts.PostType;
            this.DeckRailFraming.RailingBalusterSpacing = opts.RailingBalusterSpacing;
            this.DeckRailFraming.RailingBalusterType = opts.RailingBalusterType;
            this.DeckRailFraming.RailingCapType = opts.RailingCapType;
            this.DeckRailFraming.RailingConstruction = opts.RailingConstruction;
            this.DeckRailFraming.RailingHandRailType = opts.RailingHandRailType;
            this.DeckRailFraming.RailingHeight = opts.RailingHeight;
            this.DeckRailFraming.RailingPostSpacing = opts.RailingPostSpacing;
            this.DeckRailFraming.RailingPostType = opts.RailingPostType;
            this.DeckRailFraming.RailingShoeHeight = opts.RailingShoeHeight;
            this.DeckRailFraming.RailingShoeType = opts.RailingShoeType;
            this.DeckFootings.UseDeckPostAutoPlacement = opts.UseDeckPostAutoPlacement;
            // IsDeckFootingEnabled is not recomputed here, so footing enablement keeps the
            // IsFramed value read in Initialize.
            this.DeckFootings.UseFootingCountingMethod = opts.UseFootingCountingMethod;
        }

        /// <summary>
        /// Gets or sets the floor framing presenter on the deck tab.
        /// </summary>
        public DeckFloorFramingPresenter DeckFloorFraming { get; set; }

        /// <summary>
        /// Gets the rails presenter on the deck tab.
        /// </summary>
        public DeckRailFramingPresenter DeckRailFraming { get; private set; }

        /// <summary>
        /// Gets the footings presenter on the deck tab.
        /// </summary>
        public DeckFootingsPresenter DeckFootings { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating if the deck footing control should be enabled.
        /// </summary>
        public bool IsDeckFootingEnabled { get; set; }
    }
}
