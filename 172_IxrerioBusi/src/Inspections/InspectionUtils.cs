/*
 * Helpers for inspections. They read the state of the "Property" address, work out which mandatory
 * XML custom forms apply to an estimate and which are missing from its forms XML, and find JSON
 * forms with required-question alerts. The mandatory map starts with the carrier's profile-wide
 * required forms; the entry for the estimate's dataset can then add, retitle or drop forms. The
 * not-in-estimate check compares that map with the dbCode attributes found in the XML and returns
 * the titles of the forms not found.
 */
using Core.Sys.XactDocs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Ixrerio.Busi.EstimateData;
using Core.Sys;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Contact;
using Jalterel.Core.Project.Extensions.Contact;
using Ixrerio.Data;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Busi.Inspections
{
  public static class InspectionUtils
  {
    #region MandatoryXmlForms

    public static Result<string> GetPropertyAddressState(AddressesDoc addresses)
    {
      IAddressDoc propertyAddress;
      if (addresses.Get("Property", out propertyAddress))
      {
        return Result<string>.OK(propertyAddress.State);
      }

      return Result<string>.Fail("There is no property address among the provided addresses.");
    }

    public static Boolean PropertyAddressStateIsSpecifiedState(AddressesDoc addresses, string state)
    {
      IAddressDoc propertyAddress;
      if (addresses.Get("Property", out propertyAddress))
      {
        // string.Compare here is case-sensitive and culture-sensitive; 0 means equal.
        return string.Compare(propertyAddress.State, state) == 0;
      }

      return false;
    }

    internal static Dictionary<string, string> GetMandatoryXmlForms(EstData estData)
    {
      MandatoryXmlCustomFormsDoc allProfilesInCarrier
        = estData.MandatoryXmlCustomForms;
      
      if (allProfilesInCarrier == null)
      {
        return new Dictionary<string, string>();
      }

      var profileRequiredForms
        = allProfilesInCarrier.RequiredForms;
      
      // A null XNetInfo gives a null dataset id, which can only match a dataset whose Id is also
      // null.
      string dataset = estData.EstimateDoc.XNetInfo?.ProfileCompanyCode;

      var datasetInfo
         = allProfilesInCarrier?.Datasets?.FirstOrDefault(ds => ds.Id == dataset);

      bool profileRequiredFormsAreAvailable
        = profileRequiredForms != null && profileRequiredForms.Count > 0;

      if (datasetInfo == null && !profileRequiredFormsAreAvailable)
      {
        //Mandatory Xml Forms functionality is off for this dataset.
        return new Dictionary<string, string>();
      }

      // profileRequiredForms may be null here if only datasetInfo exists, and the overload
      // skips it in that case.
      return GetMandatoryXmlForms(profileRequiredForms, datasetInfo);
    }

    private static Dictionary<string, string> GetMandatoryXmlForms(
      MandatoryXmlCustomFormRequiredFormsDoc profileRequiredForms, MandatoryXmlCustomFormDatasetDoc datasetInfo)
    {
      var result = new Dictionary<string, string>();
        
      if (profileRequiredForms != null)
      foreach (MandatoryXmlCustomFormRequiredFormDoc form in profileRequiredForms)
      {
        // Add throws on a duplicate Id here; a dataset form that repeats a profile form
        // replaces it.
        result.Add(form.Id, form.Title);
      }

      if (datasetInfo != null)
      {
        datasetInfo.RequiredForms.ForEach(form =>
        {
          result[form.Id] = form.Title;
        });

        // Removals run last, so a dataset can drop a form from the profile or one it added itself.
        // For example, profile {A,B}, plus dataset C, with B not required, gives {A,C}.
        datasetInfo.NotRequiredIds.ForEach(id => result.Remove(id));
      }

      return result;
    }   

    internal static List<string> GetMandatoryXmlFormsNotInEstimate(CustomFormsDoc customFormsDoc, Dictionary<string, string> mandatoryXmlFormsById)
    {
      var xmlValue = customFormsDoc?.XmlText;

      bool formsXmlIsAvailable
        = string.IsNullOrEmpty(xmlValue) == false;

      // With no forms XML, every mandatory form is reported as missing.
      if (formsXmlIsAvailable == false)
      {
        return mandatoryXmlFormsById.Values.ToList();
      }

      // Decoding &quot; lets the pattern match attributes whose quotes were entity-encoded.
      xmlValue = xmlValue.Replace("&quot;", "\"");

      /*
       * 
       * dbCode="3017"
       */
      var pattern = @"dbCode\s*=\s*""[^""]*""";

      var regex = new Regex(pattern);
      var matches = regex.Matches(xmlValue);

      // No dbCode attributes at all means every mandatory form is reported as missing.
      if (matches.Count == 0)
      {
        return mandatoryXmlFormsById.Values.ToList();
      }

      var setOfMandatoryXmlFormsSelectedByUser = new HashSet<string>();
      foreach (Match match in matches)
      {
        // For example, splitting dbCode = "X1" on the quote character gives ["dbCode = ", "X1",
        // ""], so index 1 is the value.
        var code = match.Value.Split('\"')[1];
        setOfMandatoryXmlFormsSelectedByUser.Add(code);
      }

      var formsNotFoundInXml = new List<string>();
      // Ids are matched exactly and case-sensitively. The titles are returned, not the ids.
      foreach(var mandatoryId in mandatoryXmlFormsById.Keys)
      {
        if (setOfMandatoryXmlFormsSelectedByUser.Contains(mandatoryId) == false)
        {
          formsNotFoundInXml.Add(mandatoryXmlFormsById[mandatoryId]);
        }
      }           

      return formsNotFoundInXml;
    }    

    #endregion
    /// <summary>
    /// Reports a form once if any answer, in any instance of any group, has its required alert
    /// applying. Null input gives an empty list.
    /// </summary>
    internal static List<CustomFormRequiredQuestionViolations>
      GetCustomFormsRequiredQuestionViolations(Ixrerio.Data.CustomForms.Json.JsonFormsEstData jsonFormsEstData)
    {
      var customFormViolations = new List<CustomFormRequiredQuestionViolations>();

      if (jsonFormsEstData == null)
      {
        return customFormViolations;
      }

      foreach (Jalterel.Core.Project.CustomForms.Json.IJsonFormEstData dynamicForm in jsonFormsEstData.FormsEstData.Values)
      {
        var alertForRequiredAppliesPresent = dynamicForm.Responses.Groups.Values.Any(
          g => g.GroupInstances.Values.Any(
            i =>
              i.Answers.Any(kvp => kvp.Value.AlertForRequiredApplies())));

        if (alertForRequiredAppliesPresent)
        {
          customFormViolations.Add(new CustomFormRequiredQuestionViolations(
            dynamicForm.IdInEst,
            dynamicForm.PublishedId,
            dynamicForm.FormTemplateId,
            dynamicForm.Title));
        }
      }

      return customFormViolations;
    }
  }
}
