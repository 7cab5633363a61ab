/*
 * Builds the list of selectable scope types from the operations object when it is constructed.
 * Each entry keeps its original key for storage and shows the current culture's translation when
 * one exists. ScopeTypeStringArray lists display texts in the same order as ScopeTypes, so an
 * index into it maps back to an item.
 */
using Core.Sys;
using System.Linq;
using System.Collections.Generic;
using global::Xm8Operations;

namespace Shared.Models
{
    public class ScopeTypeModel
    {
        #region Private Variables

        private List<ScopeTypeItem> _scopeTypes;
        private readonly IXm8EstimateOperations _xm8Op;

        #endregion

        #region Public Properties

        public bool HasScopeTypes { get { return ScopeTypes.Any(); } }
        /// <summary>
        /// Created on first access, so it never returns null.
        /// </summary>
        public List<ScopeTypeItem> ScopeTypes
        {
            get
            {
                if(_scopeTypes == null)
                {
                    _scopeTypes = new List<ScopeTypeItem>();
                }
                return _scopeTypes;
            }
        }

        public ScopeTypeItem SelectedScopeType { get; set; }

        public string[] ScopeTypeStringArray { get { return ScopeTypes.Select(scope => scope.DisplayTranslatedValue).ToArray(); } }

        #endregion

        #region Constructor

        public ScopeTypeModel(IXm8EstimateOperations xm8Op)
        {
            _xm8Op = xm8Op;
            SetupScopeTypes();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The key is stored as-is. The display text is the current culture's entry if present and
        /// non-empty, otherwise the key; for example, a key with only an empty translation displays
        /// the key itself.
        /// </summary>
        private void SetupScopeTypes()
        {
            var scopeTypeItems = _xm8Op.GetScopeTypeItems();
            foreach(var keyVal in scopeTypeItems)
            {
                var valDict = keyVal.Value;
                var storedValue = keyVal.Key;
                var displayValue = keyVal.Key;
                
                if(valDict.ContainsKey(Cultures.Current) && valDict[Cultures.Current].Length > 0)
                {
                    displayValue = valDict[Cultures.Current];
                }

                ScopeTypes.Add(new ScopeTypeItem() { StoredOriginalValue = storedValue, DisplayTranslatedValue = displayValue });
            }
        }

        #endregion
    }

    public class ScopeTypeItem
    {
        public string DisplayTranslatedValue { get; set; }

        public string StoredOriginalValue { get; set; }
    }
}
