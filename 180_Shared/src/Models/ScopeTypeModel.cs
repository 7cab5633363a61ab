/*
 * Builds a list of scope types once, in the constructor, from the operations object, pairing each
 * stored key with display text taken from its translation for the current culture. The string
 * array follows the list order, so an index picked from it addresses the same item in ScopeTypes.
 */
using Shared.IoC;
using Shared.Res;
using Core.Sys;
using System.Collections.Generic;
using System.Linq;
using Xm8Operations;

namespace Shared.Models
{
    public class ScopeTypeItem
    {
        public string DisplayTranslatedValue { get; set; }

        public string StoredOriginalValue { get; set; }
    }

    public class ScopeTypeModel
    {
        private List<ScopeTypeItem> _scopeTypes;

        private readonly IXm8EstimateOperations _xm8Op;

        public bool HasScopeTypes
        {
            get { return ScopeTypes.Any(); }
        }

        public List<ScopeTypeItem> ScopeTypes
        {
            get
            {
                if (_scopeTypes == null)
                {
                    _scopeTypes = new List<ScopeTypeItem>();
                }
                return _scopeTypes;
            }
        }

        public ScopeTypeItem SelectedScopeType { get; set; }

        public string[] ScopeTypeStringArray
        {
            get { return ScopeTypes.Select(scope => scope.DisplayTranslatedValue).ToArray(); }
        }

        public ScopeTypeModel(IXm8EstimateOperations xm8Op)
        {
            _xm8Op = xm8Op;
            SetupScopeTypes();
        }

        /// <summary>
        /// Each entry maps a key to culture-keyed translations; the key itself is shown when the
        /// current culture has no entry or an empty one. For example, with a translation only for
        /// another culture, both the display and stored values are the key.
        /// </summary>
        private void SetupScopeTypes()
        {
            var scopeITems = _xm8Op.GetScopeTypeItems();

            foreach (var scopeItem in scopeITems)
            {
                var translationValues = scopeItem.Value;
                var key = scopeItem.Key;
                var value = scopeItem.Key;
                if (translationValues.ContainsKey(Cultures.Current) && translationValues[Cultures.Current].Length > 0)
                {
                    value = translationValues[Cultures.Current];
                }

                ScopeTypes.Add(new ScopeTypeItem { DisplayTranslatedValue = value, StoredOriginalValue = key });
            }
        }
    }
}
