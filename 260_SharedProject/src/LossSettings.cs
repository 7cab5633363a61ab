/*
 * Decides which loss and policy fields an estimate shows and which of them the user may edit. Each
 * Has... property reads one availability flag from the injected state. Each ...Modifiable property
 * combines IsClaimReadOnly, the project's assignment flag and several state flags into one answer.
 * Nothing is cached, so every read reflects the state and documents as they are at that moment.
 */
using Jalterel.Core.Project;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Ixrerio.Data.ProjDoc;
// The state's IsAvailable takes Core.Interface.ITables' AvailableEnum (not Jalterel's).
using AvailableEnum = Core.Interface.ITables.AvailableEnum;

namespace Shared.Project
{
    public class LossSettings : ILossSettings
    {
        readonly ProjInfoDoc _projInfoDoc;
        /// <summary>
        /// Only read here. It supplies the policy text that PolicyNumberModifiable checks for
        /// content.
        /// </summary>
        CovLossInfoDoc _covLossInfoDoc;
        readonly Ixrerio.Interface.ITables.IXm8State _xm8State;

        public LossSettings(ProjInfoDoc infoDoc, CovLossInfoDoc covLossInfoDoc, Ixrerio.Interface.ITables.IXm8State xm8State)
        {
            _projInfoDoc = infoDoc;
            _covLossInfoDoc = covLossInfoDoc;
            _xm8State = xm8State;
        }

        public bool HasFormattedProjectNames => _xm8State.IsAvailable(AvailableEnum.ProjNumbering);
        public bool HasClaimNumber => _xm8State.IsAvailable(AvailableEnum.HasClaimField);
        public bool HasPolicyType => _xm8State.IsAvailable(AvailableEnum.HasInceptDate);
        public bool HasPolicyNumber => _xm8State.IsAvailable(AvailableEnum.HasPolicyNumberField);
        public bool HasCatCode => _xm8State.IsAvailable(AvailableEnum.CatCode);
        public bool HasTypeOfLoss => _xm8State.IsAvailable(AvailableEnum.HasCatField);
        public bool HasCauseOfLoss => _xm8State.IsAvailable(AvailableEnum.HasCauseOfLossField);
        public bool HasInceptionDate => _xm8State.IsAvailable(AvailableEnum.HasInceptDateField);
        public bool HasEffectiveDate => _xm8State.IsAvailable(AvailableEnum.HasEffectiveDate);
        public bool HasExpirationDate => _xm8State.IsAvailable(AvailableEnum.HasExpDateField);
        public bool HasNumRoomsAffected => _xm8State.IsAvailable(AvailableEnum.HasNumRoomsAffectedField);
        public bool HasWaterCategories => _xm8State.IsAvailable(AvailableEnum.HasWaterCategory);
        public bool HasLossDateIndex => _xm8State.IsAvailable(AvailableEnum.LossFilterDate);
        public bool HasPolicyIndex => _xm8State.IsAvailable(AvailableEnum.PolicyFilterUsed);
        public bool HasRoofingReplacementInformation => _xm8State.IsAvailable(AvailableEnum.HasRoofReplacementReqd);
        public bool HasDenial => _xm8State.IsAvailable(AvailableEnum.HasDenialDenied);

        /// <summary>
        /// False when the claim is read-only, or when the project is an assignment and the
        /// ClaimTransferred flag is not available. Every other case is editable.
        /// </summary>
        public bool ClaimNumberModifiable
        {
            get
            {
                if (IsClaimReadOnly ||
                    (_projInfoDoc.IsAsgn &&
                     !_xm8State.IsAvailable(AvailableEnum.ClaimTransferred)))
                    return false;

                return true;
            }
        }

        public bool HasRoofDamageRequirement => _xm8State.IsAvailable(AvailableEnum.HasRoofReplacementReqd);
        public bool HasRoofTypeAndAge => _xm8State.IsAvailable(AvailableEnum.HasRoofTypeAge);

        /// <summary>
        /// The full breakdown counts only while the FAC flag is off. HasPartialRoofReplacement is
        /// exactly that FAC flag, so full and partial replacement are never true together.
        /// </summary>
        public bool HasFullRoofReplacement =>
            _xm8State.IsAvailable(AvailableEnum.HasRoofReplacementReqdFullBreakdown)
            && !_xm8State.IsAvailable(AvailableEnum.HasRoofFACReplacementReqd);

        public bool HasPartialRoofReplacement => _xm8State.IsAvailable(AvailableEnum.HasRoofFACReplacementReqd);
        public bool HasPaidBillOnly => _xm8State.IsAvailable(AvailableEnum.HasAccPB);
        public bool HasWaiver => _xm8State.IsAvailable(AvailableEnum.HasLossWaiver);

        public bool PolicyNumberModifiable
        {
            get
            {
                if (IsClaimReadOnly)
                    return false;

                var isAssignment = _projInfoDoc.IsAsgn;
                var transferredAssignment = !_xm8State.IsAvailable(AvailableEnum.PolicyNoTransferred);
                bool isXactTouch = _xm8State.IsAvailable(AvailableEnum.HasInTouchFields);
                var isTouchEnabled = _xm8State.IsAvailable(AvailableEnum.HasSaveTouchPolicyClaim);
                // Dashes count as blank. A policy of "--" becomes two spaces and trims to empty,
                // so there is no data. "12-34" keeps a length above zero.
                var hasData = (_covLossInfoDoc.Policy.Replace('-', ' ').Trim().Length > 0);

                // All five conditions are needed to lock the field. For example, an assignment
                // with PolicyNoTransferred off, both touch flags on and a non-blank policy is
                // locked, but clearing the policy text makes it editable again.
                if (isAssignment && transferredAssignment && isXactTouch && isTouchEnabled && hasData)
                    return false;

                return true;
            }
        }

        public bool CatCodeModifiable
        {
            get
            {
                if (IsClaimReadOnly)
                    return false;

                var isAssignment = _projInfoDoc.IsAsgn;
                var transferredAssignment = !_xm8State.IsAvailable(AvailableEnum.CatCodeTransferred);
                var isWindHailEstimate = !_xm8State.IsAvailable(AvailableEnum.HasWindHailMode);
                var isTouchEnabled = !_xm8State.IsAvailable(AvailableEnum.HasTouchMode);

                // Blocked only for an assignment where CatCodeTransferred, HasWindHailMode and
                // HasTouchMode are all unavailable. Any one of those flags being available keeps
                // the cat code editable.
                if (isAssignment && transferredAssignment && isWindHailEstimate && isTouchEnabled)
                    return false;

                return true;
            }
        }

        public bool TypeOfLossModifiable
        {
            get
            {
                if (IsClaimReadOnly)
                    return false;

                var isAssignment = _projInfoDoc.IsAsgn;
                var transferredAssignment = !_xm8State.IsAvailable(AvailableEnum.CatCodeTransferred);
                var isWindHailEstimate = !_xm8State.IsAvailable(AvailableEnum.HasWindHailMode);

                // Same rule as CatCodeModifiable without the touch-mode flag. So type of loss can
                // be locked while the cat code stays editable, when only HasTouchMode is
                // available.
                if (isAssignment && transferredAssignment && isWindHailEstimate)
                    return false;

                return true;
            }
        }

        /// <summary>
        /// Depends only on the assignment flag, wind/hail mode and the roof replacement flag.
        /// IsClaimReadOnly is not part of this decision.
        /// </summary>
        public bool RoofDamageModifiable
        {
            get
            {
                var isAssignment = _projInfoDoc.IsAsgn;
                var isWindHailEstimate = !_xm8State.IsAvailable(AvailableEnum.HasWindHailMode);

                if (isAssignment && isWindHailEstimate)
                    return false;

                if (!_xm8State.IsAvailable(AvailableEnum.HasRoofReplacementReqd))
                    return false;

                return true;
            }
        }

        /// <summary>
        /// A project with a parent makes claim number, policy number, cat code and type of loss all
        /// non-editable, before any other check runs.
        /// </summary>
        public bool IsClaimReadOnly => _projInfoDoc.HasParent;
    }
}
