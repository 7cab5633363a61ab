/*
 * Holds the enabled state of the similar and related item buttons, where the read-only flag
 * overrides both getters without changing the stored values. Setters report changes through the
 * PropertyChanged callback by property name.
 */
using System;
using Core.Sys;

namespace Ixrerio.MP.EWD.Model.Search
{
    /// <summary>
    /// Settings model for the SearchResultsControl wrapper.
    /// Defines the state of the sibling and related item buttons exposed in the UI.
    /// </summary>
    public class SearchSRControlModel : IModel
    {
        /// <summary>
        /// This is a public delegate field rather than an event, so any holder can replace or call
        /// it. It receives the name of the property whose effective value may have changed.
        /// </summary>
        public Action<string> PropertyChanged;

        public SearchSRControlModel(bool isReadOnly)
        {
            _isReadOnly = isReadOnly;
        }
        
        private bool _similarEnabled;
        public bool SimilarEnabled
        {
            get
            {
                // The stored flag is masked, not cleared: if it is true and the model is read-only
                // this returns false, and it returns true again once read-only is turned off.
                return _similarEnabled && !_isReadOnly;
            }
            set
            {
                _similarEnabled = value;
                OnChange("SimilarEnabled");
            }
        }

        private bool _relatedEnabled;
        public bool RelatedEnabled
        {
            get
            {
                return _relatedEnabled && !_isReadOnly;
            }
            set
            {
                _relatedEnabled = value;
                OnChange("RelatedEnabled");
            }
        }


        private bool _isReadOnly;
        public bool IsReadOnly
        {
            get
            {
                return _isReadOnly;
            }
            set
            {
                _isReadOnly = value;
                // Both dependent names are raised because their getters read _isReadOnly.
                OnChange("SimilarEnabled");
                OnChange("RelatedEnabled");
            }
        }

        void OnChange(string propName)
        {
            var changed = PropertyChanged;
            if (changed != null)
            {
                changed(propName);
            }
        }
    }
}
