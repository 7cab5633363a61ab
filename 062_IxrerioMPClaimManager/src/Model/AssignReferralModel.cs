/*
 * Exposes the claim data that an assignment referral view binds to. The admin info document and
 * its client document are captured once at construction from the project document, and the
 * estimate's state is read live.
 */
using Core.Data;
using Core.MP.Model;
using Core.Sys;
using Core.Sys.ButtonControllers;
using System;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Ixrerio.Data.ClaimDoc;
using Ixrerio.Data.Contact;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.SystemDoc;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.ClaimManager.Model
{
    public class AssignReferralModel : ClaimManagerModel
    {
        [NotNull] public ClientInfoDoc ClientInfoDoc { get; private set; }
        [NotNull] public AdminInfoDoc AdminInfoDoc { get; private set; }
        /// <summary>
        /// Read from EstData on every access, unlike the two documents stored by the constructor.
        /// </summary>
        [NotNull] public IXm8State State => EstData.Xm8State;
        public override string Template => "ASSIGNMENT_REFER_EVVEZO";

        public AssignReferralModel([NotNull] EstData estData) : base(estData)
        {
            // The base constructor has already run with estData, so this check happens after it.
            // The casts below throw InvalidCastException for any EstData that is not a ProjectDoc.
            if (estData == null) { throw new ArgumentNullException(nameof(estData)); }
            ClientInfoDoc = ((ProjectDoc)estData).ClaimInfo.AdminInfo.ClientDoc;
            AdminInfoDoc = ((ProjectDoc)estData).ClaimInfo.AdminInfo;
        }
    }
}
