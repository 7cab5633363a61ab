/*
 * Backs the profile inspection rules page: it exposes the model's rule list and auto-expand flag,
 * and combines the model's ReadOnly with the feature-flag permission into one read-only state.
 * Filter text is kept only in the presenter, and SaveData hands off to the model, which reports
 * through modified.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Core.Sys;
using Ixrerio.MP.Proj.Model.Preferences.System;

namespace Ixrerio.MP.Proj.Presenter.Preferences.System
{
    public class SystemProfileInspectionRulesPresenter : PreferencePagePresenter<SystemProfileInspectionRulesModel>
    {
        #region Constructor

        public SystemProfileInspectionRulesPresenter(SystemProfileInspectionRulesModel model) : base(model)
        {
        }

        #endregion

        public List<InspectionRule> InspectionRules
        {
            get { return _model.InspectionRules; }
        }

        public bool SaveData(out bool modified)
        {
            return _model.SaveData(out modified);
        }

        #region Read-Only, IsOnline property, Filter Text
        private bool _enableInputControls = true;
        private string _filterText = string.Empty;

        [DefaultValue(true)]
        public bool EnableInputControls
        {
            get { return _enableInputControls; }
            set { _enableInputControls = value; }
        }

        public bool ReadOnly
        {
            // Read-only when the model is read-only or the feature flags forbid changes; either
            // alone is enough.
            get { return _model.ReadOnly || !_model.IsAllowedModifyFromFeatureFlag; }
        }

        public bool AutoExpandGroups
        {
            get { return _model.AutoExpandGroups; }
        }

        public string FilterText
        {
            get { return _filterText; }
            set
            {
                // Notifies only on a real change; assigning the same text again raises no
                // FilterText notification.
                if (value != _filterText)
                {
                    _filterText = value;
                    OnChange("FilterText");
                }
            }
        } 
        #endregion Fields
    }
}
