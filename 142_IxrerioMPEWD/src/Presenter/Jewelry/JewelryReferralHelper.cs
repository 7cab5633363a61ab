/*
 * Decides whether the jewelry referral feature is allowed by checking the company entries in the
 * jewelry data document against two company types: one read from the ini setting and one passed in
 * by the caller. It walks the document's company list with GetFirst and GetNext and returns true
 * at the first entry whose allowed types contain either value.
 */
using System;
using System.Linq;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Contact;

namespace Ixrerio.MP.EWD.Presenter.Jewelry
{
    class JewelryReferralHelper
    {
        public static bool CanThisCompanyUseTheJewelryReferralFeature([NotNull]EstData estData, [NotNull] JewelryDataDoc doc, int companyType)
        {
            string companyTypeStr;
            estData.Xm8State.CoreTables.IniFile.Get("xcentral.ini", "XactNet", "Company Type", out companyTypeStr);

            int companyTypeValue;
            // If the ini value is missing or not an integer, only the companyType argument can
            // produce a match.
            bool hasCompanyTypeValue = int.TryParse(companyTypeStr, out companyTypeValue);

            var company = new JewelryDataCompanyDoc();
            if (doc.Companies != null && doc.Companies.GetFirst(company))
            {
                do
                {
                    var allowedCompanyTypes = company.AllowedCompanyTypes;
                    // Inside a do-while, continue jumps to the while condition, so GetNext still
                    // advances past an entry with no allowed types.
                    if (allowedCompanyTypes == null)
                        continue;

                    if (hasCompanyTypeValue &&
                        allowedCompanyTypes.Contains(companyTypeValue))
                    {
                        return true;
                    }

                    if (allowedCompanyTypes.Contains(companyType))
                    {
                        return true;
                    }
                } while (doc.Companies.GetNext(company, out company));
            }

            return false;
        }
    }
}
