/*
 * Builds a customer export XML document from the estimate data given to the constructor and saves
 * it to a file, returning the result of the save. Only estimates with profile code "AK" get an
 * appraisal form export section, filled with inspection and loss dates, the summed structural
 * deductible, the insured's email and a peril display text.
 */
using Core.Data;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.Rpt.DataReports {

  //------------------------------------------------------------------------------
  // Exports CustomerExport.xml
  //------------------------------------------------------------------------------
  public class CustomerExportXml {
    //----------
    // Create
    //----------
    public CustomerExportXml(EstData estData) {
      _estData = estData;
    }
    //----------
    // Run
    //----------
    public bool Run(string fileName) {
      var profileCode = _estData.Info.ProfileCode;
      var doc = new CustomerExportXmlDoc(profileCode) {
        MajorVersion = BuildNo.MAJOR_VERSION,
        MinorVersion = BuildNo.MINOR_VERSION
      };

      // For any other profile, the saved document holds only the profile code and version numbers.
      if (profileCode == "AK") {
        RokExport(doc);
      }

      return doc.Save(fileName, false);
    }
    //----------
    // RokExport
    //----------
    private void RokExport(CustomerExportXmlDoc doc) {
      var exportDoc = new AppraisalFormExportDoc(doc) {
        AppraisalForm = new AppraisalFormDoc(_estData.AppraisalFormDoc),
        SurveyDate = _estData.Adm.DateInspected,
        LossDate = _estData.Adm.DateOfLoss,
        ExcessAmount = _estData.Adm.CoverageLossInfo.GetSummedDeductible(CovBaseType.Structural),
        InsuredEmail = _estData.Client.ContactMethods.Email.Address
      };

      var locInfo = _estData.Adm.CoverageLossInfo;
      var peril = locInfo.TOLDesc;
      var perilCode = locInfo.TOLCode;

      // The peril text comes first from the description lookup; if that gives an empty string, the
      // code-based lookup is tried, with the raw description passed along.
      peril = _estData.Translator.TOLDescToDisplay(perilCode, peril);
      if (peril.Length == 0)
        peril = _estData.Translator.TOLCodeToDisplay(perilCode, locInfo.TOLDesc);

      exportDoc.Peril = peril;
    }
    //----------
    // Fields
    //----------
    private readonly EstData _estData;
  }
}
