/*
 * Carries the identifying fields of one JSON custom form that still has a required-question alert.
 * InspectionUtils.GetCustomFormsRequiredQuestionViolations creates one of these for each such
 * form.
 */
using System;
using Core.Sys.NoRes;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Contact;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Jalterel.Core.Project;
using Jalterel.Core.Project.CustomForms.Json;
using Ixrerio.Data.CustomForms.Json;

namespace Ixrerio.Busi.Inspections
{
  public class CustomFormRequiredQuestionViolations
  {
    #region Properties (4)

    public Guid IdInEst { get; set; }

    public string PublishedId { get; set; }

    public string FormTemplateId { get; set; }

    public string Title { get; set; }
    #endregion Properties

    #region Constructors (1)

    /// <summary>
    /// Stores the four values exactly as given. No argument is checked, so null strings and an
    /// empty Guid are kept as they are.
    /// </summary>
    public CustomFormRequiredQuestionViolations(Guid idInEst, string publishedId, string formTemplateId, string title)
    {
      this.IdInEst = idInEst;
      this.PublishedId = publishedId;
      this.FormTemplateId = formTemplateId;
      this.Title = title;
    }    

    #endregion Constructors
  }
}
