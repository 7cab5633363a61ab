/*
 * Exposes the staircase railing construction options as bindable properties. Each property reads
 * and writes a field of the shared options object _opts cast to StaircaseConstrOpts, so _opts must
 * hold that type. Six string choices each pair with a drop-down list and a selected index. Setting
 * one of those strings recomputes its index against the list held at that moment, and
 * LoadComboLists fills all eight lists and re-syncs the six indices from the stored strings.
 * Changing RailingConstruction also raises FramingChanged to say whether the railing is now
 * framed.
 */
using System;
using Core.Data;
using Core.Sys;
using System.Collections.ObjectModel;
using Sketch.Interface;
using static Sketch.Interface.RailFramingEnums;
using Ixrerio.Interface.ITables;
using Ixrerio.Data;
using Core.Interface.ITables;
using BalustersDoc = Core.Data.BalustersDoc;
using FittingsDoc = Core.Data.FittingsDoc;
using global::Sketch.CoreEnumerations;

namespace Ixrerio.MP.Proj.Model.Preferences.Sketch.Construction
{
    public class StaircaseRailingConstructionModel : StaircaseConstructionBaseModel
    {
        public StaircaseRailingConstructionModel()
        {
            IsStairRail = true;
        }

        /// <summary>
        /// Raised from the RailingConstruction setter on every set, even when the value is
        /// unchanged: true when the new value is Framed and false for any other value.
        /// </summary>
        internal event Action<bool> FramingChanged;

        [NotNull]
        public RailFramingConstructionType RailingConstruction
        {
            get => ((StaircaseConstrOpts)_opts).StaircaseRailingConstruction;
            set
            {
                ((StaircaseConstrOpts)_opts).StaircaseRailingConstruction = value;
                if (FramingChanged != null) FramingChanged(value == RailFramingConstructionType.Framed);
            }
        }

        [NotNull]
        public string Newels
        {
            get => ((StaircaseConstrOpts)_opts).StaircaseRailingNewels;
            set
            {
                ((StaircaseConstrOpts)_opts).StaircaseRailingNewels = value;
                // Keeps SelectedNewel in step with the new string. The lookup uses NewelsList as
                // it is now, so a value set before LoadComboLists runs is matched against whatever
                // list is held then.
                SelectedNewel = GetSelectedIndex(NewelsList, value);
            }
        }

        [NotNull]
        public string FalseCapTreads
        {
            get => ((StaircaseConstrOpts)_opts).StaircaseRailingFalseCapTreads;
            set
            {
                ((StaircaseConstrOpts)_opts).StaircaseRailingFalseCapTreads = value;
                SelectedFalseCapTreads = GetSelectedIndex(FalseCapTreadsList, value);
            }
        }

        [NotNull]
        public string RailingShoe
        {
            get => ((StaircaseConstrOpts)_opts).StaircaseRailingShoe;
            set
            {
                ((StaircaseConstrOpts)_opts).StaircaseRailingShoe = value;
                SelectedShoe = GetSelectedIndex(ShoeList, value);
            }
        }

        [NotNull]
        public string RailingWallCap
        {
            get => ((StaircaseConstrOpts)_opts).StaircaseRailingWallCap;
            set
            {
                ((StaircaseConstrOpts)_opts).StaircaseRailingWallCap = value;
                SelectedWallCap = GetSelectedIndex(WallCapList, value);
            }
        }

        [NotNull]
        public string RailingVolute
        {
            get => ((StaircaseConstrOpts)_opts).StaircaseRailingVolute;
            set
            {
                ((StaircaseConstrOpts)_opts).StaircaseRailingVolute = value;
                SelectedVolute = GetSelectedIndex(VoluteList, value);
            }
        }

        [NotNull]
        public string Handrail
        {
            get => ((StaircaseConstrOpts)_opts).StaircaseRailingHandrails;
            set
            {
                ((StaircaseConstrOpts)_opts).StaircaseRailingHandrails = value;
                SelectedHandrail = GetSelectedIndex(HandrailList, value);
            }
        }

        public double NewelPostHeight
        {
            get => ((StaircaseConstrOpts)_opts).StaircaseNewelPostHeight;
            set => ((StaircaseConstrOpts)_opts).StaircaseNewelPostHeight = value;
        }

        [NotNull]
        public FittingsDoc Fittings
        {
            // The cast to the Core.Data FittingsDoc alias throws InvalidCastException if the
            // stored object is not of that type; Balusters below works the same way.
            get => (FittingsDoc)((StaircaseConstrOpts)_opts).StaircaseRailingFittings;
            set => ((StaircaseConstrOpts)_opts).StaircaseRailingFittings = value;
        }

        public double HandrailHeight
        {
            get => ((StaircaseConstrOpts)_opts).StaircaseHandrailHeight;
            set => ((StaircaseConstrOpts)_opts).StaircaseHandrailHeight = value;
        }

        [NotNull]
        public BalustersDoc Balusters
        {
            get => (BalustersDoc)((StaircaseConstrOpts)_opts).StaircaseRailingBalusters;
            set => ((StaircaseConstrOpts)_opts).StaircaseRailingBalusters = value;
        }

        public int NumNewels
        {
            get => ((StaircaseConstrOpts)_opts).NumSCNewels;
            set => ((StaircaseConstrOpts)_opts).NumSCNewels = value;
        }

        public bool IsStairRail { get; set; }

        #region Hard-wired lists

        /// <summary>
        /// LoadComboLists replaces each list whole. The index beside a list is kept in step only by
        /// the matching string setter and by LoadComboLists, not when the list itself is
        /// reassigned.
        /// </summary>
        [NotNull]
        public ObservableCollection<SKDDItem> NewelsList { get; set; }

        public int SelectedNewel { get; set; }

        [NotNull]
        public ObservableCollection<SKDDItem> FalseCapTreadsList { get; set; }

        public int SelectedFalseCapTreads { get; set; }

        [NotNull]
        public ObservableCollection<SKDDItem> ShoeList { get; set; }

        public int SelectedShoe { get; set; }

        [NotNull]
        public ObservableCollection<SKDDItem> WallCapList { get; set; }

        public int SelectedWallCap { get; set; }

        [NotNull]
        public ObservableCollection<SKDDItem> VoluteList { get; set; }

        public int SelectedVolute { get; set; }

        [NotNull]
        public ObservableCollection<SKDDItem> HandrailList { get; set; }

        public int SelectedHandrail { get; set; }

        /// <summary>
        /// FittingsList and BalusterList have no selected index; the chosen items live in the
        /// Fittings and Balusters documents instead.
        /// </summary>
        [NotNull]
        public ObservableCollection<SKDDItem> FittingsList { get; set; }

        [NotNull]
        public ObservableCollection<SKDDItem> BalusterList { get; set; }

        #endregion

        /// <summary>
        /// Each list is loaded before its stored string is looked up in it, so the index refers to
        /// the fresh list. Reversing a pair would match the string against the previous list.
        /// </summary>
        public override void LoadComboLists()
        {
            NewelsList = LoadSKDDItems(@"SKDDSN");
            SelectedNewel = GetSelectedIndex(NewelsList, Newels);

            HandrailList = LoadSKDDItems(@"SKDDSH");
            SelectedHandrail = GetSelectedIndex(HandrailList, Handrail);

            FalseCapTreadsList = LoadSKDDItems(@"SKDDFCT");
            SelectedFalseCapTreads = GetSelectedIndex(FalseCapTreadsList, FalseCapTreads);

            ShoeList = LoadSKDDItems(@"SKDDSRS");
            SelectedShoe = GetSelectedIndex(ShoeList, RailingShoe);

            WallCapList = LoadSKDDItems(@"SKDDWC");
            SelectedWallCap = GetSelectedIndex(WallCapList, RailingWallCap);

            VoluteList = LoadSKDDItems(@"SKDDVT");
            SelectedVolute = GetSelectedIndex(VoluteList, RailingVolute);

            FittingsList = LoadSKDDItems(@"SKDDSF");

            BalusterList = LoadSKDDItems(@"SKDDSB");
        }
    }
}
