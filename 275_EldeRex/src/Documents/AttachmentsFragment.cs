/*
 * Displays the current project's document attachments in the shared documents screen. It gives the
 * base fragment its tag, title, back-button description and model, and offers print and delete as
 * menu options.
 */
using Shared.Project;
using Shared.Project.Documents;
using System;
using System.Collections.Generic;
using EldeRex.AndroidShared;
using Shared.Res;

namespace EldeRex.Documents
{
    public class AttachmentsFragment : BaseDocumentsFragment
    {
        public const string FragmentTag = "EldeRex.documents.AttachmentsFragment";

        private DocumentsModel _documentsModel;
        public override DocumentsModel DocumentModel
        {
            get { return _documentsModel; }
        }

        public override string Tag
        {
            get { return FragmentTag; }
        }

        public override string Title
        {
            get { return RS.ATTACHMENTS; }
        }

        public override int ContentDescriptionResId
        {
            get { return Resource.String.back; }
        }

        protected override void LoadData()
        {
            // A model already assigned is kept on later loads, so only the first load reads it
            // from the current project. It must be set before base.LoadData runs.
            _documentsModel = _documentsModel ?? ModelManager.CurrentProjectModel.DocumentAttachments;

            base.LoadData();
        }

        protected override IEnumerable<string> GetMenuOptions()
        {
            yield return RS.PRINT;
            yield return RS.DELETE;
        }
    }
}
