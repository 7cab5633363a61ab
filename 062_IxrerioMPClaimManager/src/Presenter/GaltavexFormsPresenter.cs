/*
 * Exposes two report options as bindable booleans stored as flags in the model, and offers a
 * single merge document built from the model's template. Each setter goes through SetFlag, which
 * writes the model only on a real change, then raises the property notification and the flag
 * event.
 */
using System;
using System.Collections.ObjectModel;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.ClaimManager.Model;

#region namespace Ixrerio.MP.ClaimManager.Presenter

namespace Ixrerio.MP.ClaimManager.Presenter
{
    public class GaltavexFormsPresenter : ClaimManagerPresenter<GaltavexFormsModel, ClaimManagerType>
    {
        public event Action<GaltavexFormFlag> EventPropertyChanged;

        /// <summary>
        /// Each string equals the name of the property that passes it to OnChange.
        /// </summary>
        private const string PROPERTY_NAME_NARRATIVE_REPORT = "NarrativeReport";
        private const string PROPERTY_NAME_PROOF_OF_LOSS_REPORT = "ProofOfLoss";

        public GaltavexFormsPresenter([NotNull] GaltavexFormsModel model)
            : base(model)
        {
            Header = RS.GALTAVEX_FORMS;
            IsPrintControlPanelVisible = false;
            // Header is assigned above first because the one document item takes it as its first
            // argument.
            Documents = new ObservableCollection<MergeDocumentItem>
            {
                new MergeDocumentItem(Header, _model.Template, false, MergeDocumentItem.DocType.CLAIM_REPORTS)
            };
        }

        public override ClaimManagerType Type
        {
            get { return ClaimManagerType.GaltavexForms; }
        }

        /// <summary>
        /// Narrative Report
        /// </summary>
        public bool NarrativeReport
        {
            get { return _model.GetFlag(GaltavexFormFlag.Narrative); }
            set { SetFlag(GaltavexFormFlag.Narrative, value, PROPERTY_NAME_NARRATIVE_REPORT); }
        }

        /// <summary>
        /// Proof Of Loss Report
        /// </summary>
        public bool ProofOfLoss
        {
            // This property is backed by the ACVProof flag, so the property name and the flag name
            // differ.
            get { return _model.GetFlag(GaltavexFormFlag.ACVProof); }
            set { SetFlag(GaltavexFormFlag.ACVProof, value, PROPERTY_NAME_PROOF_OF_LOSS_REPORT); }
        }

        /// <summary>
        /// Set a Galtavex Form Flag
        /// </summary>
        /// <param name="flag">flag to set</param>
        /// <param name="state">state to set it to</param>
        /// <param name="propertyName">property name to send in OnChange</param>
        private void SetFlag(GaltavexFormFlag flag, Boolean state, [NotNull] String propertyName)
        {
            Boolean isEnabled = _model.GetFlag(flag);
            // Setting the value the model already holds, such as NarrativeReport to true when it
            // is true, changes nothing and fires neither OnChange nor EventPropertyChanged.
            if (isEnabled != state)
            {
                _model.SetFlag(flag, state);
                OnChange(propertyName);
                EventPropertyChanged.RunAction(flag);
            }
        }

        public override void SaveMergeDocsList()
        {
        }

        public override void UpdateImageCountIfNecessary()
        {
        }
    }
}

#endregion
