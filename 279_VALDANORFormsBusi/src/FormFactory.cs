using Claims.Services.FormBuilder.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using VALDANOR.Forms.Busi.ExternalData;
using VALDANOR.Forms.Busi.Fields;
using VALDANOR.Forms.Busi.FormActions;
using VALDANOR.Forms.Busi.FormActions.Models;
using VALDANOR.Forms.Responses.Data;

namespace VALDANOR.Forms.Busi
{
    /// <summary>
    /// Instantiates the main Form object using 
    /// our form composition bits and pieces.  The factory
    /// also acts as a "middleman" that gathers together all
    /// of the forms actions and exposes it through a single
    /// notification event.  This, in turn, makes it easy for 
    /// top level callers (FormViewer) to wire up to all of the
    /// messaging traffic
    /// </summary>
    public class FormFactory : IDisposable
    {
        /// <summary>
        /// Re-raises actions from every form this factory created, so callers subscribe once here
        /// and not on each form.
        /// </summary>
        public event FormActionNotification FormActionEvent;

        /// <summary>
        /// Creates the form based on a composition of 
        /// template and response
        /// </summary>
        /// <param name="formTemplate">The form template</param>
        /// <param name="formResponse">The form response</param>
        /// <returns>The created form; all consumption for the presenter
        /// must occur upon the returned Form object as it has subscribed
        /// to any/all notifications from the other components of the library</returns>
        public Form Create(FormTemplateVersionDTO formTemplate,
                           FormResponseDTO formResponse,
                           Guid formId,
                           IExternalFormDataProvider externalFormDataProvider,
                           string timeZone)
        {
            // Save flag if we are constructing a brand new form
            bool isNewForm = formResponse == null;

            // Create new form
            var form = new Form(formTemplate, formResponse, formId, externalFormDataProvider, timeZone);

            // Bubble up on any action on the new form
            form.FormActionEvent += OnFormAction;

            // Add to our created forms.
            CreatedForms.Add(form);

            // Request a new form
            // NOTE: The API Service has a strange behavior where you can
            // send the update form action *before* the create, and it will
            // actually create a form.  However, the FormViewer is complaining
            // so we'll go ahead and do it here for safetyt
            if (isNewForm)
            {
                var createRequest = new CreateFormRequest
                {
                    FormTemplateId = formTemplate.FormTemplateId,
                    FormTemplateVersionId = formTemplate.Id,
                    FormId = formId
                };

                // Broadcast a create form request
                FormActionEvent?.Invoke(new CreateFormAPIFormAction(formId, createRequest));
            }
            else
            { 
                // Only want to get thumbnail updates if we have an existing form
                var thumbnailIds = form.Groups.SelectMany(x => x.Instances)
                        .SelectMany(y => y.Fields).Where(z => z.Component == "AttachImage")
                        .Select(x => (AttachmentField)x).Where(x => x.HasValue)
                        .SelectMany(x => x.Value)
                        .Select(x => x.AttachmentId)
                        .ToList();

                // If we have any thumnail Ids at this point, they should be cached,
                // so sending thumbnail actions will simply load them from cache if it exists,
                // otherwise, and it will request them.
                if (thumbnailIds.Any())
                {
                    var getAttachmentThumbnailsAction = new GetAttachmentThumbnailsAPIFormAction(formId, thumbnailIds);
                    // Broadcast a get attachment thumbnails request
                    FormActionEvent?.Invoke(getAttachmentThumbnailsAction);
                }
            }


            return form;
        }

        /// <summary>
        /// Disposing only unsubscribes. The list keeps its forms, so calling Dispose twice just
        /// repeats the removals harmlessly.
        /// </summary>
        public void Dispose()
        {
            CreatedForms.ForEach(form => form.FormActionEvent -= OnFormAction);
        }

        private void OnFormAction(APIFormAction action)
        {
            FormActionEvent?.Invoke(action);
        }

        /// <summary>
        /// Created forms
        /// </summary>
        public List<Form> CreatedForms = new List<Form>();
    }
}
