/*
 * Pairs the form id kept by APIFormAction with the full response DTO, so one action carries
 * everything the save needs.
 */
using System;
using VALDANOR.Forms.Responses.Data;

namespace VALDANOR.Forms.Busi.FormActions
{
    /// <summary>
    /// Saves the whole form response.
    /// </summary>
    public class UpdateAPIFormAction : APIFormAction
    {
        public UpdateAPIFormAction(Guid formId, FormResponseDTO formResponse) : base(formId)
        {
            FormResponse = formResponse;
        }

        public FormResponseDTO FormResponse { get; set; }
    }
}
