/*
 * Combines a staircase construction editor, a railing editor and a reference-window editor into
 * one options model, keeping one StaircaseConstrOpts record in step with them. Initialize lets the
 * base class build that record from the option dictionary, then creates the three sub-models, each
 * wrapped in its own presenter. SetFields pushes a record's values out to the two editing
 * presenters and then calls GetOpts, which pulls the presenters' current values back into the
 * stored record. CompareData checks the stored record field by field against another one, so
 * callers read Opts or call GetOpts first when they need the latest presenter values.
 */
namespace Ixrerio.MP.Proj.Model.Preferences.Sketch.Construction
{
    using global::System;
    using global::System.Collections.Generic;
    using Core.Interface.ITables;
    using Core.MP;
    using Core.Sys;
    using Ixrerio.Busi.EDPL;
    using Ixrerio.Busi.EstimateData;
    using Ixrerio.Interface.ITables;
    using Ixrerio.MP.Proj.Presenter.Preferences.Sketch.Construction;
    using global::Sketch.Interface;
    using global::Sketch.CoreInterface;
    using PriceList = Ixrerio.Busi.PL.PriceList;
    public class SketchStaircaseOptsCtrlModel : StaircaseConstructionBaseModel
    {
        public String SourceStr { get; set; }

        [NotNull]
        public StaircaseConstructionPresenter StaircaseConstrPresenter { get; set; }

        [NotNull]
        public StaircaseRailingConstructionPresenter StaircaseRailingConstrPresenter { get; set; }

        [NotNull]
        public StaircaseRefWinPresenter StaircaseRefWindowPresenter { get; set; }

        /// <summary>
        /// Reading this property has a side effect: it runs GetOpts, which overwrites the stored
        /// record from the presenters before returning it. The setter replaces the record without
        /// touching the presenters.
        /// </summary>
        [NotNull]
        public StaircaseConstrOpts Opts 
        { 
            get 
            {
                return GetOpts();
            } 

            set
            {
                _opts = value;
            }
        }

        /// <summary>
        /// Null when the base Initialize never received a core state; the cast throws
        /// InvalidCastException if the stored state is not an IXm8State.
        /// </summary>
        [CanBeNull]
        public IXm8State State
        {
            get
            {
                return (IXm8State)_coreState;
            }
        }

        /// <summary>
        /// Both PL and Edpl are assigned in the base Initialize; PL is the price list taken from
        /// the EDPL passed there.
        /// </summary>
        [NotNull]
        public PriceList PL
        {
            get
            {
                return _pl;
            }
        }

        [NotNull]
        public EDPL Edpl
        {
            get
            {
                return _edpl;
            }
        }

        /// <summary>
        /// Each sub-model runs its own base Initialize with the same arguments, so each builds its
        /// own StaircaseConstrOpts from the dictionary instead of sharing this model's record.
        /// Values reach this model's record only through GetOpts.
        /// </summary>
        public override void Initialize([NotNull] EDPL edpl, [CanBeNull] String profileCode, 
            [CanBeNull] Dictionary<String, Object> opts, [CanBeNull] ICoreState coreState)
        {
            base.Initialize(edpl, profileCode, opts, coreState);
            StaircaseConstructionModel staircaseConstrModel = new StaircaseConstructionModel();
            staircaseConstrModel.Initialize(edpl, profileCode, opts, coreState);

            StaircaseRailingConstructionModel staircaseRailingConstrModel =
                new StaircaseRailingConstructionModel();
            staircaseRailingConstrModel.Initialize(edpl, profileCode, opts, coreState);

            StaircaseRefWinModel refWindowModel = new StaircaseRefWinModel();
            // The reference-window model receives the state cast to IXm8State: a null state passes
            // through as null, while a state of any other type makes the cast throw.
            refWindowModel.Initialize((IXm8State)coreState);

            StaircaseConstrPresenter = new StaircaseConstructionPresenter(staircaseConstrModel);
            StaircaseRailingConstrPresenter = new StaircaseRailingConstructionPresenter(
                staircaseRailingConstrModel);
            StaircaseRefWindowPresenter = new StaircaseRefWinPresenter(refWindowModel);
        }

        /// <summary>
        /// Compares the stored record, not a fresh read from the presenters, with skOpts across 21
        /// option fields. It returns 0 when every field matches and 1 when any field differs; for
        /// example, it returns 1 when only the handrail height differs.
        /// </summary>
        public Int32 CompareData([NotNull] StaircaseConstrOpts skOpts)
        {
            StaircaseConstrOpts opts = (StaircaseConstrOpts)_opts;

            // Each field uses ==, so for reference-typed fields the result depends on that type's
            // equality operator.
            if ((opts.NumRoughStringers == skOpts.NumRoughStringers) &&
                    (opts.NumSCNewels == skOpts.NumSCNewels) &&
                    (opts.StaircaseConstruction == skOpts.StaircaseConstruction) &&
                    (opts.StaircaseFinishedTreads == skOpts.StaircaseFinishedTreads) &&
                    (opts.StaircaseHandrailHeight == skOpts.StaircaseHandrailHeight) &&
                    (opts.StaircaseNewelPostHeight == skOpts.StaircaseNewelPostHeight) &&
                    (opts.StaircaseRailingBalusters == skOpts.StaircaseRailingBalusters) &&
                    (opts.StaircaseRailingConstruction == skOpts.StaircaseRailingConstruction) &&
                    (opts.StaircaseRailingFalseCapTreads == skOpts.StaircaseRailingFalseCapTreads) &&
                    (opts.StaircaseRailingFittings == skOpts.StaircaseRailingFittings) &&
                    (opts.StaircaseRailingHandrails == skOpts.StaircaseRailingHandrails) &&
                    (opts.StaircaseRailingNewels == skOpts.StaircaseRailingNewels) &&
                    (opts.StaircaseRailingShoe == skOpts.StaircaseRailingShoe) &&
                    (opts.StaircaseRailingVolute == skOpts.StaircaseRailingVolute) &&
                    (opts.StaircaseRailingWallCap == skOpts.StaircaseRailingWallCap) &&
                    (opts.StaircaseRisers == skOpts.StaircaseRisers) &&
                    (opts.StaircaseRoughStringers == skOpts.StaircaseRoughStringers) &&
                    (opts.StaircaseSkirtOpen == skOpts.StaircaseSkirtOpen) &&
                    (opts.StaircaseSkirtWall == skOpts.StaircaseSkirtWall) &&
                    (opts.StaircaseStartingStep == skOpts.StaircaseStartingStep) &&
                    (opts.StaircaseTreads == skOpts.StaircaseTreads))
                {
                    return 0;
                }

                return 1;
        }

        [NotNull]
        public StaircaseConstrOpts GetOpts()
        {
            StaircaseConstrOpts opts = (StaircaseConstrOpts)_opts;

            opts.NumRoughStringers = StaircaseConstrPresenter.NumRoughStringers;
            // Names differ between the record and the presenters: NumSCNewels comes from
            // NumNewels, StaircaseRisers from RoughRisers, and StaircaseTreads from RoughTreads.
            opts.NumSCNewels = StaircaseRailingConstrPresenter.NumNewels;
            opts.StaircaseConstruction = StaircaseConstrPresenter.StaircaseConstruction;
            opts.StaircaseFinishedTreads = StaircaseConstrPresenter.FinishedTreads;
            opts.StaircaseHandrailHeight = StaircaseRailingConstrPresenter.HandrailHeight;
            opts.StaircaseNewelPostHeight = StaircaseRailingConstrPresenter.NewelPostHeight;
            opts.StaircaseRailingBalusters = StaircaseRailingConstrPresenter.Balusters;
            opts.StaircaseRailingConstruction = StaircaseRailingConstrPresenter.RailingConstruction;
            opts.StaircaseRailingFalseCapTreads = 
                StaircaseRailingConstrPresenter.FalseCapTreads;
            opts.StaircaseRailingFittings = StaircaseRailingConstrPresenter.Fittings;
            opts.StaircaseRailingHandrails = StaircaseRailingConstrPresenter.Handrail;
            opts.StaircaseRailingNewels = StaircaseRailingConstrPresenter.Newels;
            opts.StaircaseRailingShoe = StaircaseRailingConstrPresenter.RailingShoe;
            opts.StaircaseRailingVolute = StaircaseRailingConstrPresenter.RailingVolute;
            opts.StaircaseRailingWallCap = StaircaseRailingConstrPresenter.RailingWallCap;
            opts.StaircaseRisers = StaircaseConstrPresenter.RoughRisers;
            opts.StaircaseRoughStringers = StaircaseConstrPresenter.RoughStringers;
            opts.StaircaseSkirtOpen = StaircaseConstrPresenter.SkirtOpen;
            opts.StaircaseSkirtWall = StaircaseConstrPresenter.SkirtWall;
            opts.StaircaseStartingStep = StaircaseConstrPresenter.StartingStep;
            opts.StaircaseTreads = StaircaseConstrPresenter.RoughTreads;

            return opts;
        }

        /// <summary>
        /// Requires Initialize first, because the presenters are created there. After the presenter
        /// values are assigned, GetOpts makes the stored record hold whatever the presenters ended
        /// up with, not the incoming record itself.
        /// </summary>
        public void SetFields([NotNull] IStaircaseConstrOpts opts)
        {
            // setting model data to view both Staircase Construction and 
            // Staircase Railing Construction control windows            
            StaircaseConstrPresenter.NumRoughStringers = opts.NumRoughStringers;
            StaircaseRailingConstrPresenter.NumNewels = opts.NumSCNewels;
            StaircaseConstrPresenter.StaircaseConstruction = opts.StaircaseConstruction;
            StaircaseConstrPresenter.FinishedTreads = opts.StaircaseFinishedTreads;
            StaircaseRailingConstrPresenter.HandrailHeight = opts.StaircaseHandrailHeight;
            StaircaseRailingConstrPresenter.NewelPostHeight = opts.StaircaseNewelPostHeight;
            // Balusters and fittings are cast to the Core.Data document types; a value of any
            // other type throws InvalidCastException.
            StaircaseRailingConstrPresenter.Balusters = (Core.Data.BalustersDoc)opts.StaircaseRailingBalusters;
            StaircaseRailingConstrPresenter.RailingConstruction = opts.StaircaseRailingConstruction;
            StaircaseRailingConstrPresenter.FalseCapTreads = 
                opts.StaircaseRailingFalseCapTreads;
            StaircaseRailingConstrPresenter.Fittings = (Core.Data.FittingsDoc)opts.StaircaseRailingFittings;
            StaircaseRailingConstrPresenter.Handrail = opts.StaircaseRailingHandrails;
            StaircaseRailingConstrPresenter.Newels = opts.StaircaseRailingNewels;
            StaircaseRailingConstrPresenter.RailingShoe = opts.StaircaseRailingShoe;
            StaircaseRailingConstrPresenter.RailingVolute = opts.StaircaseRailingVolute;
            StaircaseRailingConstrPresenter.RailingWallCap = opts.StaircaseRailingWallCap;
            StaircaseConstrPresenter.RoughRisers = opts.StaircaseRisers;
            StaircaseConstrPresenter.RoughStringers = opts.StaircaseRoughStringers;
            StaircaseConstrPresenter.SkirtOpen = opts.StaircaseSkirtOpen;
            StaircaseConstrPresenter.SkirtWall = opts.StaircaseSkirtWall;
            StaircaseConstrPresenter.StartingStep = opts.StaircaseStartingStep;
            StaircaseConstrPresenter.RoughTreads = opts.StaircaseTreads;

            // The return value is discarded; this call runs only to refresh the stored record from
            // the presenters.
            GetOpts();
        }
    }
}
