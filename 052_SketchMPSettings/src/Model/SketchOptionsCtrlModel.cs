/*
 * Base class for the settings models. Initialize records the core state, price list and metric
 * flag, asks the subclass for its options object through GetOptsCtrl, loads the saved values into
 * it and then calls LoadComboLists. GetAll writes the options back to a dictionary only when
 * CompareData reports a difference, running FlushData first. Static helpers find list positions by
 * persisted name and flag changed values.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Core.Interface.ITables;
using Core.Sys;
using Sketch.Interface;

namespace Sketch.MP.Settings.Model
{
    public class SketchOptionsCtrlModel : IPreferenceModel, IModel
    {
        /// <summary>
        /// Created in Initialize by GetOptsCtrl. It stays null in the base class, where GetOptsCtrl
        /// returns null.
        /// </summary>
        protected SketchOpts _opts;

        protected ICoreState _coreState;

        protected IPriceList _pl;

        protected string _profileCode;

        public bool ReadOnly { get; private set; }

        public IPriceList PL
        {
            get
            {
                IPriceList pl = _pl;
                _ = _pl;
                return pl;
            }
        }

        public SketchOpts Opts 
        { 
            get { return _opts; } 
            set { _opts = value; }
        }

        internal bool UseMetric { get; set; }

        /// <summary>
        /// For UseMetric, an explicit isMetric wins; otherwise the value is IsGlobalVersion of
        /// coreState. With no coreState and a null isMetric, it is false. A null pl or coreState
        /// leaves the earlier field value in place.
        /// </summary>
        public virtual void Initialize(IPriceList pl, string profileCode, Dictionary<string, object> opts, ICoreState coreState, bool? isMetric)
        {
            if (coreState != null)
            {
                _coreState = coreState;
                UseMetric = (isMetric.HasValue ? isMetric.Value : _coreState.IsGlobalVersion);
            }
            else
                UseMetric = (isMetric != null && isMetric.Value);

            if (pl != null)
            {
                _pl = pl;
            }
         
            // A new options object is created on every call, so values from earlier calls are
            // dropped. SetAll is skipped when either the options object or the dictionary is null.
            _opts = GetOptsCtrl();
            if (_opts != null && opts != null)
            {
                _opts.SetAll(opts);
            }
            _profileCode = profileCode;
           
            // Runs last so that subclass lists can read the loaded options and the stored price
            // list.
            LoadComboLists();
        }

        protected virtual SketchOpts GetOptsCtrl()
        {
            return null;
        }

        protected virtual void FlushData()
        {
        }

        public virtual int CompareData(SketchOpts opts)
        {
            // Because the base returns 1, GetAll on a model that does not override CompareData
            // always flushes and writes.
            return 1;
        }

        public bool GetAll(Dictionary<string, object> opts)
        {	//(Check for whether anything actually changed, and return false if not)
            if (CompareData(_opts) != 0)
            {
                // FlushData runs first, so anything an override moves into _opts is included in
                // the values written to opts.
                FlushData();
                _opts.GetAll(opts);
                return true;
            }
            return false;
        }

        public virtual void LoadComboLists()
        {
        }

        /// <summary>
        /// Returns an empty list when there is no price list. Entries with a null DisplayName are
        /// dropped.
        /// </summary>
        public ObservableCollection<SKDDItem> LoadSKDDItems(string listName)
        {
            ObservableCollection<SKDDItem> list = new ObservableCollection<SKDDItem>();

            if (_pl != null)
            {
                foreach (SKDDItem item in _pl.GetTranslatedTaggedPLItemList(listName, _coreState))
                {
                    if (item.DisplayName != null)
                    {
                        list.Add(item);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Matches on PersistName and returns the first match. It returns 0 both for a real match
        /// at index 0 and when nothing matches or the list is empty, so callers cannot tell these
        /// cases apart.
        /// </summary>
        public static int GetSelectedIndex(ObservableCollection<SKDDItem> list, string itemName)
        {
            for (int iIndex = 0; iIndex < list.Count; ++iIndex)
            {
                if (list[iIndex].PersistName == itemName)
                {
                    return iIndex;
                }
            }
            return 0;
        }

        /// <summary>
        /// Sets modified only to true, never back to false, so one flag can collect the result of
        /// many comparisons. This double overload leaves equality to SysMath.CompareDoubles.
        /// </summary>
        public static bool Changed(double val1, double val2, ref bool modified)
        {
            if (SysMath.CompareDoubles(val1, val2) != 0)
            {
                modified = true;
                return true;
            }
            return false;
        }

        public static bool Changed(bool val1, bool val2, ref bool modified)
        {
            if (val1 != val2)
            {
                modified = true;
                return true;
            }
            return false;
        }

        public static bool Changed(int val1, int val2, ref bool modified)
        {
            if (val1 != val2)
            {
                modified = true;
                return true;
            }
            return false;
        }


    }
}
