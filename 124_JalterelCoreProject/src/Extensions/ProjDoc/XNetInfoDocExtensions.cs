/*
 * Copies XNet information between documents and classifies the profile company code by its ending.
 * CopyTo assigns the scalar fields and pushes two nested documents through their own CopyTo. The
 * two Get methods compare ProfileCompanyCode against four code constants.
 */
using System;
using System.Collections.Generic;

using Jalterel.Core.Collections;
using Jalterel.Core.Project;
using Jalterel.Core.ResourceStrings;
using Jalterel.Core.Project.ProjDoc;
using Jalterel.Core.ResourceStrings.Locations;

namespace Jalterel.Core.Project.Extensions.ProjDoc
{
    public static class XNetInfoDocExtensions
    { 
        public static void CopyTo(this IXNetInfoDoc source, IXNetInfoDoc dest)
        {
            dest.TransactionID = source.TransactionID;
            dest.TransactionID2 = source.TransactionID2;		
            dest.ProfileCompanyCode = source.ProfileCompanyCode;	
            dest.ProfileCompanyDesc = source.ProfileCompanyDesc;
            dest.SenderID = source.SenderID;
            // Prudential and XNetReinspectionDoc are filled in place, so both must already exist
            // on dest.
            source.Prudential.CopyTo(dest.Prudential);
            dest.ValuationID = source.ValuationID;
            source.XNetReinspectionDoc.CopyTo(dest.XNetReinspectionDoc);
            dest.XAURL = source.XAURL;
            dest.RotationTrade = source.RotationTrade;
            dest.EstimateCount = source.EstimateCount; 
            dest.RecipientAddress = source.RecipientAddress;
            dest.RecipientXm8UserId = source.RecipientXm8UserId;
            dest.OriginalTransactionID = source.OriginalTransactionID;
            dest.ParentTransactionID = source.ParentTransactionID;
            dest.AssignmentUpdate = source.AssignmentUpdate;
            dest.Cancellation = source.Cancellation;
        }

        /// <summary>
        /// These codes are only matched as suffixes of ProfileCompanyCode, so any prefix before
        /// them is ignored.
        /// </summary>
        private const string BRAVEBEX_HRP_ID = "1610000";
        private const string BRAVEBEX_STAFF_CCCC_ID = "1613008";
        private const string BRAVEBEX_STAFF_FIELD_ID = "1613009";
        private const string BRAVEBEX_STAFF_DESK_ID = "1613002";

        public static bool GetIsBraveBexHRP(this IXNetInfoDoc self)
        {
            // A null ProfileCompanyCode throws here, while an empty one returns false.
            return self.ProfileCompanyCode.EndsWith(BRAVEBEX_HRP_ID);
        }

        public static bool GetIsBraveBexCATGroup(this IXNetInfoDoc self)
        {
            String profileCompanyCode = self.ProfileCompanyCode;
            // This is true only for a non-empty code that ends with none of the four constants.
            // The Length check makes an empty code false, and a null code throws.
            return profileCompanyCode.Length > 0 &&
                profileCompanyCode.EndsWith(BRAVEBEX_STAFF_CCCC_ID) == false &&
                profileCompanyCode.EndsWith(BRAVEBEX_STAFF_FIELD_ID) == false &&
                profileCompanyCode.EndsWith(BRAVEBEX_STAFF_DESK_ID) == false &&
                profileCompanyCode.EndsWith(BRAVEBEX_HRP_ID) == false;
        }
    }
}
