/*
 * Presenter for the insured correspondence letter. The constructor sets the header and a single
 * fixed claim-report merge entry. The claimant name and the RTF letter body pass through to the
 * model. The merge list is never saved or updated for images, because both overrides are empty.
 */
namespace Ixrerio.MP.ClaimManager.Presenter
{
    using System.Collections.ObjectModel;

    using Core.Data;
    using Core.MP.Model.UI.Extended;
    using Core.MP.Presenter.UI.Extended;
    using Core.Sys;

    using Data.ProjDoc;

    using MP.ClaimManager.Model;

    public class InsuredCorrespondencePresenter : ClaimManagerPresenter<InsuredCorrespondenceModel, AdminFlag>
    {
        public InsuredCorrespondencePresenter(InsuredCorrespondenceModel model)
            : base(model)
        {
            // Header is assigned first because the merge entry below uses it as its description.
            this.Header = Data.Res.RS.INSURED_CORRESPONDENCE;

            this.Documents = new ObservableCollection<MergeDocumentItem>
            {
                new MergeDocumentItem(this.Header, this._model.Template, false, MergeDocumentItem.DocType.CLAIM_REPORTS)
            };
        }

        public override AdminFlag Type
        {
            get
            {
                return AdminFlag.InsuredCorrespondence;
            }
        }

        public string ClaimantName 
        {
            get
            {
                return this._model.ClaimantName;
            }
        }

        public string RtfCorrespondenceContent
        {
            get 
            {
                return this._model.RtfCorrespondenceContent;
            }
            set 
            {
                this._model.RtfCorrespondenceContent = value;
            }
        }

        [NotNull]
        public RtfEditorPresenter GetRtfEditorPresenter()
        {
            // Builds a new editor presenter and model on each call, using the model's state cast
            // to ICoreState. Nothing is cached or shared between calls.
            return new RtfEditorPresenter(new RtfEditorModel((Core.Interface.ITables.ICoreState)_model.Xm8State));
        }

        public override void SaveMergeDocsList()
        {
            // Do not save anything.
        }

        public override void UpdateImageCountIfNecessary()
        {
            // No image appears in the merge document list for the Insured Correspondence.
        }
    }
}
