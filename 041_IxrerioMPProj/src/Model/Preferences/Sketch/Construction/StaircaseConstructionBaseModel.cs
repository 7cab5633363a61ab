/*
 * Base for the staircase option models. Initialize stores the EDPL, its price list, the core state
 * and a fresh StaircaseConstrOpts filled from an optional dictionary, then calls the overridable
 * LoadComboLists so subclasses can build their drop-down lists from that data. The helpers load
 * tagged price-list item lists and find a selected index by persisted name.
 */
namespace Ixrerio.MP.Proj.Model.Preferences.Sketch.Construction
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Collections.ObjectModel;
    using Core.Data;
    using Core.Interface.ITables;
    using Core.MP;
    using Core.Sys;
    using global::Sketch.Interface;
    using Ixrerio.Busi.EDPL;
    using Ixrerio.Busi.PL;

    public class StaircaseConstructionBaseModel : IPreferenceModel
    {
        protected ICoreState _coreState;
        
        protected SketchOpts _opts;

        protected PriceList _pl;

        protected EDPL _edpl;

        protected String _profileCode;

        public virtual void Initialize([NotNull] EDPL edpl, [CanBeNull] String profileCode, 
            [CanBeNull] Dictionary<String, Object> opts, [CanBeNull] ICoreState coreState)
        {
            // A null coreState leaves any previously stored state in place.
            if (coreState != null)
            {
                _coreState = coreState;
            }

            _edpl = edpl;
            _pl = edpl.PL;

            _opts = new StaircaseConstrOpts();

            if (opts != null)
            {
                _opts.SetAll(opts);
            }

            _profileCode = profileCode;

            // Called last, so overrides can rely on _opts, _pl and _coreState already being set.
            LoadComboLists();
        }

        public virtual void LoadComboLists()
        {
        }

        /// <summary>
        /// Falls back to 0 when no PersistName matches, which cannot be told apart from a match on
        /// the first item. For example, names [A, B] searched for C give 0, and an empty list also
        /// gives 0.
        /// </summary>
        public static Int32 GetSelectedIndex(
            [NotNull] ObservableCollection<SKDDItem> list, [NotNull] String itemName)
        {
            for (Int32 i = 0; i < list.Count; i++)
            {
                if (list[i].PersistName == itemName)
                {
                    return i;
                }
            }

            return 0;
        }

        /// <summary>
        /// Returns an empty collection when no price list is set, and drops any item whose
        /// DisplayName is null.
        /// </summary>
        [NotNull]
        public ObservableCollection<SKDDItem> LoadSKDDItems([NotNull] String listName)
        {
            ObservableCollection<SKDDItem> result = new ObservableCollection<SKDDItem>();

            if (_pl != null)
            {
                foreach (SKDDItem item in _pl.GetTranslatedTaggedPLItemList(listName, _coreState))
                {
                    if (item.DisplayName != null)
                    {
                        result.Add(item);
                    }
                }
            }

            return result;
        }

        internal ICoreState CoreState
        {
            get
            {
                return _coreState;
            }
        }

        public Boolean IsRefWin { get; set; }
    }
}
