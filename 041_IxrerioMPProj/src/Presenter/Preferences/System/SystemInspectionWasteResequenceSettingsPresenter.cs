/*
 * Backs the inspection waste resequence settings page: it exposes the model's two resequence flags
 * with change notification and derives input enablement from the model's ReadOnly.
 */
using Core.Sys;
using Ixrerio.MP.Proj.Model.Preferences.System;

namespace Ixrerio.MP.Proj.Presenter.Preferences.System
{
    public class SystemInspectionWasteResequenceSettingsPresenter : PreferencePagePresenter<SystemInspectionWasteResequenceSettingsModel>
    {
        public SystemInspectionWasteResequenceSettingsPresenter(SystemInspectionWasteResequenceSettingsModel model) : base(model)
        {
        }

        #region PreferencePagePresenter implementation

        public override void Initialized()
        {
        }

        #endregion

        public bool ReadOnly
        {
            get { return _model.ReadOnly; }
        }

        public bool EnableInputControls
        {
            get
            {
                // There is no setter, so enablement depends only on the model being writable.
                return !ReadOnly;
            }
        }

        public bool ResequenceOnComplete
        {
            get { return _model.ResequenceOnComplete; }
            set
            {
                _model.ResequenceOnComplete = value;
                OnChange("ResequenceOnComplete");
            }
        }

        public bool ResequenceOnPrint
        {
            get { return _model.ResequenceOnPrint; }
            set
            {
                _model.ResequenceOnPrint = value;
                OnChange("ResequenceOnPrint");
            }
        }
    }
}
