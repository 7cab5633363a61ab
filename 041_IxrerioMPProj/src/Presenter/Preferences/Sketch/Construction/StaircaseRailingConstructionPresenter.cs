/*
 * Binds the staircase railing construction preferences page to its model; most properties read and
 * write the model and raise a change notification. Newels, false cap treads, shoes, wall caps,
 * volutes and handrails each have an SKDDItem list and a zero-based index. An in-range index
 * setter stores the index and copies that item's PersistName into the matching string property,
 * whose setter then raises its Display*ItemInfo event if subscribed. The Filter and ResetTo
 * methods replace a list via LoadSKDDItems. They then feed GetSelectedIndex's result for the
 * stored name back into the index setter, or for balusters raise UpdateBalusterEvent. Framing
 * changes in the model are relayed to the view.
 */
using System;
using System.Windows;
using System.Collections.ObjectModel;
using Sketch.Interface;
using Ixrerio.MP.Proj.Model.Preferences.Sketch.Construction;
using Core.Data;
using Core.Sys;
using global::Sketch.CoreEnumerations;

namespace Ixrerio.MP.Proj.Presenter.Preferences.Sketch.Construction
{
    /// <summary>
    /// Presenter for the Construction tab of Preferences
    /// </summary>
    public class StaircaseRailingConstructionPresenter : PreferencePagePresenter<StaircaseRailingConstructionModel>
    {

        /// <summary>
        /// Handler shape for UpdateBalusterEvent; every raise in this class passes true.
        /// </summary>
        public delegate void UpdateBalusterDelegate(Boolean update);

        /// <summary>
        /// Raised by FramingChanged with the model's framed flag, so the view hears of framing
        /// changes that start in the model.
        /// </summary>
        public event Action<bool> ValidateEitherFraming;

        /// <summary>
        /// Raised by FilterBaluster and ResetToAllBalusterOptions after the baluster list is
        /// replaced; the BalustersList setter raises no change notification, so this event is the
        /// signal that the list changed.
        /// </summary>
        public event UpdateBalusterDelegate UpdateBalusterEvent;

        #region Public Members

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="model"></param>
        public StaircaseRailingConstructionPresenter([NotNull] StaircaseRailingConstructionModel model)
    : base(model)
        {
            // Hooks the model's framing event to FramingChanged, which forwards it through
            // ValidateEitherFraming.
            model.FramingChanged += FramingChanged;
            // Read once here; UseMetric has a private setter, is not updated if the model's
            // global-version flag changes later and raises no change notification.
            UseMetric = model.CoreState.IsGlobalVersion;
        }

        /// <summary>
        /// Send message FramingChanged
        /// </summary>
        /// <param name="framed"></param>
        public void FramingChanged(bool framed)
        {
            ValidateEitherFraming.Invoke(framed);
        }

        /// <summary>
        /// Replaces the newel list with the items for the given tag, then passes the new list and
        /// the currently stored newel name to GetSelectedIndex; the SelectedNewel setter ignores
        /// any result outside the new list, in which case the model keeps its previous index and
        /// name.
        /// </summary>
        public void FilterNewel(string tag)
        {
            NewelsList = _model.LoadSKDDItems(tag);
            // Example: with 4 items in the new list and a result of 2, SelectedNewel becomes 2 and
            // Newels is set to item 2's PersistName; a result of -1 changes nothing.
            SelectedNewel = StaircaseConstructionBaseModel.GetSelectedIndex(NewelsList, Newels);
        }

        /// <summary>
        /// Balusters have no selected index here, so after loading the list the presenter raises
        /// UpdateBalusterEvent instead of resyncing a selection.
        /// </summary>
        public void FilterBaluster([NotNull] string tag)
        {
            BalustersList = _model.LoadSKDDItems(tag);
            UpdateBalusterEvent.Invoke(true);
        }

        /// <summary>
        /// Same reload-then-reselect pattern as FilterNewel, keyed on the stored FalseCapTreads
        /// name.
        /// </summary>
        public void FilterFalseCapTreads([NotNull] string tag)
        {
            FalseCapTreadsList = _model.LoadSKDDItems(tag);
            SelectedFalseCapTreads = StaircaseConstructionBaseModel.GetSelectedIndex(FalseCapTreadsList, FalseCapTreads);
        }

        /// <summary>
        /// Same pattern for volutes and turnouts, reselecting by the stored RailingVolute name.
        /// </summary>
        public void FilterVolutes([NotNull] string tag)
        {
            VoluteList = _model.LoadSKDDItems(tag);
            SelectedVolute = StaircaseConstructionBaseModel.GetSelectedIndex(VoluteList, RailingVolute);
        }

        /// <summary>
        /// Reloads the baluster list with the fixed reset tag, replacing any list left by
        /// FilterBaluster, and raises UpdateBalusterEvent just as FilterBaluster does.
        /// </summary>
        public void ResetToAllBalusterOptions()
        {
            BalustersList = _model.LoadSKDDItems("SKDDSB");
            UpdateBalusterEvent.Invoke(true);
        }

        /// <summary>
        /// Restores the newel list from its fixed reset tag and reselects the stored newel name,
        /// mirroring FilterNewel.
        /// </summary>
        public void ResetToAllNewelOptions()
        {
            NewelsList = _model.LoadSKDDItems("SKDDSN");
            SelectedNewel = StaircaseConstructionBaseModel.GetSelectedIndex(NewelsList, Newels);
        }

        /// <summary>
        /// Volute counterpart of ResetToAllNewelOptions, reselecting by RailingVolute.
        /// </summary>
        public void ResetToAllVolutesTurnouts()
        {
            VoluteList = _model.LoadSKDDItems("SKDDVT");
            SelectedVolute = StaircaseConstructionBaseModel.GetSelectedIndex(VoluteList, RailingVolute);
        }

        /// <summary>
        /// False cap tread counterpart of ResetToAllNewelOptions, reselecting by FalseCapTreads.
        /// </summary>
        public void ResetToAllFalseCapTreads()
        {
            FalseCapTreadsList = _model.LoadSKDDItems("SKDDFCT");
            SelectedFalseCapTreads = StaircaseConstructionBaseModel.GetSelectedIndex(FalseCapTreadsList, FalseCapTreads);
        }

        #endregion

        #region Public Bindings

        /// <summary>
        /// Are we using Metric or English measurements?
        /// </summary>
        public bool UseMetric { get; private set; }

        /// <summary>
        /// Is the Reference Window shown?
        /// </summary>
        public bool IsRefWin
        {
            get
            {
                return _model.IsRefWin;
            }
            set
            {
                // The model is written before notifying, so bindings that re-read IsRefWin see the
                // new value.
                _model.IsRefWin = value;
                OnChange("IsRefWin");
            }
        }

        /// <summary>
        /// Is the Railing Framed?
        /// </summary>
        public bool IsFramed
        {
            get
            {
                // True only for Framed; every other construction type reads as not framed.
                return (RailingConstruction == RailFramingConstructionType.Framed ? true : false);
            }
            set
            {
                // Setting false stores None, so any other non-framed type is replaced by None.
                // This setter raises no notification itself and relies on the RailingConstruction
                // setter, which announces both names.
                RailingConstruction = value == true ? RailFramingConstructionType.Framed: RailFramingConstructionType.None;
            }
        }

        /// <summary>
        /// The type of construction used
        /// </summary>
        [NotNull]
        public RailFramingConstructionType RailingConstruction
        {
            get
            {
                return _model.RailingConstruction;
            }
            set
            {
                _model.RailingConstruction = value;
                OnChange("RailingConstruction");
                // IsFramed is derived from RailingConstruction, so it must be announced here too
                // or bindings to IsFramed would keep the old value.
                OnChange("IsFramed");
            }
        }

        /// <summary>
        /// Selected Newel
        /// </summary>
        [NotNull]
        public string Newels
        {
            get
            {
                return _model.Newels;
            }
            set
            {
                _model.Newels = value;
                OnChange("Newels");
                // Notifies first, then raises DisplayNewelsItemInfo only when a handler is
                // attached, so a handler that reads Newels sees the new value.
                if (DisplayNewelsItemInfo != null)
                {
                    DisplayNewelsItemInfo();
                }
            }
        }

        /// <summary>
        /// Selected False Cap and Treads
        /// </summary>
        [NotNull]
        public string FalseCapTreads
        {
            get
            {
                return _model.FalseCapTreads;
            }
            set
            {
                _model.FalseCapTreads = value;
                OnChange("FalseCapTreads");
                // Same store, notify, then info-event order as Newels.
                if (DisplayFalseCapTreadsItemInfo != null)
                {
                    DisplayFalseCapTreadsItemInfo();
                }
            }
        }

        /// <summary>
        /// Selected Railing Shoe
        /// </summary>
        [NotNull]
        public string RailingShoe
        {
            get
            {
                return _model.RailingShoe;
            }
            set
            {
                _model.RailingShoe = value;
                OnChange("RailingShoe");
                if (DisplayRailingShoeItemInfo != null)
                {
                    DisplayRailingShoeItemInfo();
                }
            }
        }

        /// <summary>
        /// Selected Railing Wall Cap
        /// </summary>
        [NotNull]
        public string RailingWallCap
        {
            get
            {
                return _model.RailingWallCap;
            }
            set
            {
                _model.RailingWallCap = value;
                OnChange("RailingWallCap");
                if (DisplayWallCapItemInfo != null)
                {
                    DisplayWallCapItemInfo();
                }
            }
        }

        /// <summary>
        /// Selected Railing Volute
        /// </summary>
        [NotNull]
        public string RailingVolute
        {
            get
            {
                return _model.RailingVolute;
            }
            set
            {
                _model.RailingVolute = value;
                OnChange("RailingVolute");
                if (DisplayVoluteItemInfo != null)
                {
                    DisplayVoluteItemInfo();
                }
            }
        }

        /// <summary>
        /// Selected Handrail
        /// </summary>
        [NotNull]
        public string Handrail
        {
            get
            {
                return _model.Handrail;
            }
            set
            {
                _model.Handrail = value;
                OnChange("Handrail");
                if (DisplayHandrailItemInfo != null)
                {
                    DisplayHandrailItemInfo();
                }
            }
        }

        /// <summary>
        /// Newel Post Height
        /// </summary>
        public double NewelPostHeight
        {
            get
            {
                return _model.NewelPostHeight;
            }
            set
            {
                _model.NewelPostHeight = value;
                OnChange("NewelPostHeight");
            }
        }

        /// <summary>
        /// Handrail height
        /// </summary>
        public double HandrailHeight
        {
            get
            {
                return _model.HandrailHeight;
            }
            set
            {
                _model.HandrailHeight = value;
                OnChange("HandrailHeight");
            }
        }

        /// <summary>
        /// Number of Newels to include. This does not apply to Railings.
        /// </summary>
        public int NumNewels
        {
            get
            {
                return _model.NumNewels;
            }
            set
            {
                _model.NumNewels = value;
                OnChange("NumNewels");
            }
        }

        public bool IsStairRail
        {
            get
            {
                return _model.IsStairRail;
            }
            set
            {
                // Unlike its neighbours, this setter raises no change notification, so bindings
                // see the new value only when they re-read it.
                _model.IsStairRail = value;
            }
        }
        
        /// <summary>
        /// Selected Fittings
        /// </summary>
        [NotNull]
        public FittingsDoc Fittings
        {
            get
            {
                return _model.Fittings;
            }
            set
            {
                _model.Fittings = value;
                OnChange("Fittings");
            }
        }

        /// <summary>
        /// Balusters to include
        /// </summary>
        [NotNull]
        public BalustersDoc Balusters
        {
            get
            { 
                return _model.Balusters;
            }
            set
            {
                _model.Balusters = value;
                OnChange("Balusters");
            }
        }

        /// <summary>
        /// List of available newels
        /// </summary>
        [NotNull]
        public ObservableCollection<SKDDItem> NewelsList
        {
            get
            {
                return _model.NewelsList;
            }
            set
            {
                // Replacing the list announces NewelsList but leaves SelectedNewel as it was;
                // FilterNewel and ResetToAllNewelOptions resync the index afterwards.
                _model.NewelsList = value;
                OnChange("NewelsList");
            }
        }

        /// <summary>
        /// Zero based currently selected index for Newels
        /// </summary>
        public int SelectedNewel
        {
            get
            {
                return _model.SelectedNewel;
            }
            set
            {
                // Guards against indexes outside the current list. With 3 items, -1 or 3 is
                // ignored and the model keeps its old index and name, while 2 stores 2 and copies
                // item 2's PersistName into Newels.
                if (value >= 0 && value < NewelsList.Count)
                {
                    // The index is stored before Newels is assigned, so the model holds both the
                    // new index and the matching name by the time SelectedNewel is announced.
                    _model.SelectedNewel = value;
                    // The stored name, not the index, is what the Filter and ResetTo methods use
                    // to find the selection again in a reloaded list.
                    Newels = NewelsList[value].PersistName;
                    OnChange("SelectedNewel");
                }
            }
        }

        /// <summary>
        /// List of available False Cap and Treads
        /// </summary>
        [NotNull]
        public ObservableCollection<SKDDItem> FalseCapTreadsList
        {
            get
            {
                return _model.FalseCapTreadsList;
            }
            set
            {
                _model.FalseCapTreadsList = value;
                OnChange("FalseCapTreadsList");
            }
        }

        /// <summary>
        /// Zero based currently selected index for False Cap and Treads
        /// </summary>
        public int SelectedFalseCapTreads
        {
            get
            {
                return _model.SelectedFalseCapTreads;
            }
            set
            {
                // Same guard and order as SelectedNewel; an accepted index sets FalseCapTreads.
                if (value >= 0 && value < FalseCapTreadsList.Count)
                {
                    _model.SelectedFalseCapTreads = value;
                    FalseCapTreads = FalseCapTreadsList[value].PersistName;
                    OnChange("SelectedFalseCapTreads");
                }
            }
        }

        /// <summary>
        /// List of available Shoes
        /// </summary>
        [NotNull]
        public ObservableCollection<SKDDItem> ShoeList
        {
            get
            {
                return _model.ShoeList;
            }
            set
            {
                _model.ShoeList = value;
                OnChange("ShowList");
            }
        }

        /// <summary>
        /// Zero based currently selected index for Shoe
        /// </summary>
        public int SelectedShoe
        {
            get
            {
                return _model.SelectedShoe;
            }
            set
            {
                // Same guard as SelectedNewel; an accepted index sets RailingShoe, which raises
                // DisplayRailingShoeItemInfo when subscribed.
                if (value >= 0 && value < ShoeList.Count)
                {
                    _model.SelectedShoe = value;
                    RailingShoe = ShoeList[value].PersistName;
                    OnChange("SelectedShoe");
                }
            }
        }

        /// <summary>
        /// List of available Wall Caps
        /// </summary>
        [NotNull]
        public ObservableCollection<SKDDItem> WallCapList
        {
            get
            {
                return _model.WallCapList;
            }
            set
            {
                _model.WallCapList = value;
                OnChange("WallCapList");
            }
        }

        /// <summary>
        /// Zero based currently selected index for Wall Caps
        /// </summary>
        public int SelectedWallCap
        {
            get
            {
                return _model.SelectedWallCap;
            }
            set
            {
                // Same guard as SelectedNewel; an accepted index sets RailingWallCap.
                if (value >= 0 && value < WallCapList.Count)
                {
                    _model.SelectedWallCap = value;
                    RailingWallCap = WallCapList[value].PersistName;
                    OnChange("SelectedWallCap");
                }
            }
        }

        /// <summary>
        /// List of available Voutes and Turnouts
        /// </summary>
        [NotNull]
        public ObservableCollection<SKDDItem> VoluteList
        {
            get
            {
                return _model.VoluteList;
            }
            set
            {
                _model.VoluteList = value;
                OnChange("VoluteList");
            }
        }

        /// <summary>
        /// Zero based currently selected index for Volutes and Turnouts
        /// </summary>
        public int SelectedVolute
        {
            get
            {
                return _model.SelectedVolute;
            }
            set
            {
                // Same guard as SelectedNewel; an accepted index sets RailingVolute, and volute
                // Filter and ResetTo calls land here.
                if (value >= 0 && value < VoluteList.Count)
                {
                    _model.SelectedVolute = value;
                    RailingVolute = VoluteList[value].PersistName;
                    OnChange("SelectedVolute");
                }
            }
        }

        /// <summary>
        /// List of available Handrails
        /// </summary>
        [NotNull]
        public ObservableCollection<SKDDItem> HandrailList
        {
            get
            {
                return _model.HandrailList;
            }
            set
            {
                _model.HandrailList = value;
                OnChange("HandrailList");
            }
        }

        /// <summary>
        /// Zero based currently selected index for Handrails
        /// </summary>
        public int SelectedHandrail
        {
            get
            {
                return _model.SelectedHandrail;
            }
            set
            {
                // Same guard as SelectedNewel; an accepted index sets Handrail.
                if (value >= 0 && value < HandrailList.Count)
                {
                    _model.SelectedHandrail = value;
                    Handrail = HandrailList[value].PersistName;
                    OnChange("SelectedHandrail");
                }
            }
        }

        /// <summary>
        /// List of available Fittings
        /// </summary>
        [NotNull]
        public ObservableCollection<SKDDItem> FittingsList
        {
            get
            {
                return _model.FittingsList;
            }
            set
            {
                _model.FittingsList = value;
            }
        }

        /// <summary>
        /// List of available Balusters
        /// </summary>
        [NotNull]
        public ObservableCollection<SKDDItem> BalustersList
        {
            get
            {
                return _model.BalusterList;
            }
            set
            {
                // Stored without a change notification; FilterBaluster and
                // ResetToAllBalusterOptions raise UpdateBalusterEvent after assigning it.
                _model.BalusterList = value;
            }
        }

        #endregion

        /// <summary>
        /// Raised by the Handrail setter after its notification, and so also when SelectedHandrail
        /// accepts an index.
        /// </summary>
        public event Action DisplayHandrailItemInfo;

        /// <summary>
        /// Raised by the Newels setter, including each time SelectedNewel accepts an index during a
        /// filter or reset.
        /// </summary>
        public event Action DisplayNewelsItemInfo;

        /// <summary>
        /// Raised by the FalseCapTreads setter, including via SelectedFalseCapTreads.
        /// </summary>
        public event Action DisplayFalseCapTreadsItemInfo;

        /// <summary>
        /// Raised by the RailingShoe setter, including via SelectedShoe.
        /// </summary>
        public event Action DisplayRailingShoeItemInfo;

        /// <summary>
        /// Raised by the RailingWallCap setter, including via SelectedWallCap.
        /// </summary>
        public event Action DisplayWallCapItemInfo;

        /// <summary>
        /// Raised by the RailingVolute setter, including via SelectedVolute.
        /// </summary>
        public event Action DisplayVoluteItemInfo;
    }
}
