/*
 * Fills the results page's purpose and quality labels with translated descriptions of the values
 * stored in the agricultural data. Initialize must run before either loader, because both read the
 * data and writer references it keeps before handing them to the base Results. Each loader scans a
 * question list for entries whose tag equals the stored value, and the last match wins.
 */
using System;
using System.Windows.Forms;
using Core.Sys;
using XV;

namespace XV.UI.Agricultural
{
  internal class ResultsAgr : Results
  {
    private XVDataAgr _pXVData;
    private XVWriterAgr _pXVWrit;

    public ResultsAgr()
    {
    }

    public void Initialize(XVDataAgr xvData, XVWriterAgr xvWrit, Int32 pageID)
    {
      _pXVWrit = xvWrit;
      _pXVData = xvData;
      base.Initialize(xvData, xvWrit, pageID, false, pageID);
    }

    protected override String LoadPurpose()
    {
      Questions purposes = _pXVData.GetQuestions(0);
      ABSymbolTree3Doc expertVars = _pXVData.EstData.Info.XpertVars;
      ABPairSet filter = new ABPairSet();
      int count = purposes.Count;
      XVData.CreateSectionFilter(filter, _pXVData.GetQuestionSectionTag(0));
      String purposeOrUse = _pXVData.PurposeOrUse;
      String targetDesc = "";
      // If no tag matches, the label is set to an empty string; a later match overwrites an
      // earlier one.
      for (int i = 0; i < count; i++)
      {
        String possiblePurpose = purposes[i].Tag;
        if (purposeOrUse == possiblePurpose)
        {
          String desc = _pXVWrit.Translator.IHEldaVioRealToDisp(purposes[i].Desc, _pXVWrit.ProfileCode);
          String group = _pXVWrit.Translator.IHEldaVioRealToDisp(purposes[i].Group, _pXVWrit.ProfileCode);
          // The group prefixes the description only when it is non-empty, so group "G" with
          // description "D" gives "G -- D", while an empty group gives just "D".
          targetDesc = (group.Length > 0) ? group + " -- " + desc : desc;
        }
      }
      _lblPurpose.Text = targetDesc;
      return targetDesc;
    }
    protected override void LoadQuality()
    {
      Questions purposes = _pXVData.GetQualities(false, false, 9, false);
      ABSymbolTree3Doc expertVars = _pXVData.EstData.Info.XpertVars;
      ABPairSet filter = new ABPairSet();
      int count = purposes.Count;
      XVData.CreateSectionFilter(filter, _pXVData.GetQuestionSectionTag(9));
      String quality = _pXVData.GetStructQuality(9, _pXVData.GetQuestionSectionTag(9));
      String targetDesc = "";
      // This follows the same match-and-overwrite scan as LoadPurpose, but the description is
      // translated alone, with no group prefix.
      for (int i = 0; i < count; i++)
      {
        String possibleQuality = purposes[i].Tag;
        String desc = purposes[i].Desc;
        if (quality == possibleQuality)
        {
         targetDesc = _pXVWrit.Translator.IHEldaVioRealToDisp(desc, _pXVWrit.ProfileCode);
        }
      }
      // Unlike LoadPurpose, this loader only sets the label and returns nothing.
      _lblQuality.Text = targetDesc;
    }
  }
}
