using System;
using System.Linq;
using Shared.Res;
using static Ixdalor.Helpers.States.StateIdList;
using Ixrerio.Busi;

namespace Ixdalor.Helpers.States.Factories
{
    /// <summary>
    /// Create states for fields in the Dates instead of create states for fields in the Dates fragment.
    /// </summary>
    public class DatesStateFactory : BaseStateFactory
    {
        public override bool CanCreateState(string id)
        {
            return DatesStates.Contains(id);
        }

        public override IFieldState CreateField(string id)
        {
            switch (id)
            {
                // Most dates carry their own requirement rule. The appointment, completed and
                // job-completed dates are created without one.
                case RS.INSPECT_ADM_DATE_OF_LOSS:
                    return new DateTimeFieldState(id, RequiredField.DateOfLoss);

                case RS.INSPECT_ADM_DATE_RECEIVED:
                    return new DateTimeFieldState(id, RequiredField.DateReceived);

                case RS.INSPECT_ADM_DATE_ASSIGNED:
                    return new DateTimeFieldState(id, RequiredField.DateAssigned);

                case RS.INSPECT_ADM_DATE_ENTERED:
                    return new DateTimeFieldState(id, RequiredField.DateEntered);

                case RS.INSPECT_ADM_DATE_CONTACTED:
                    return new DateTimeFieldState(id, RequiredField.DateContacted);

                case DateAppointmentField:
                    return new DateTimeFieldState(id);

                case DateCompletedField:
                    return new DateTimeFieldState(id);

                case RS.INSPECT_ADM_DATE_INSPECTED:
                    // The inspected date is the only checkbox-plus-date state in this section.
                    return new CheckboxDateFieldState(id, RequiredField.DateInspected);

                case DateJobCompleted:
                    return new DateTimeFieldState(id);

                case RS.INSPECT_ADM_DATE_CONTENTS_COMPLETED:
                    return new DateTimeFieldState(id, RequiredField.DateContentsCompleted);

                case RS.INSPECT_ADM_DATE_PROJECTED_START:
                    return new DateTimeFieldState(id, RequiredField.DateProjectedStart);

                case RS.INSPECT_ADM_DATE_PROJECTED_COMPLETE:
                    return new DateTimeFieldState(id, RequiredField.DateProjectedComplete);

                case RS.INSPECT_ADM_ONSITE:
                    // The onsite flags are tri-state, so an unanswered value stays distinct from
                    // no.
                    return new TriStateFieldState(id, RequiredField.Onsite);

                case RS.INSPECT_ADM_ESTIMATED_ONSITE:
                    return new TriStateFieldState(id, RequiredField.EstimatedOnsite);

                case RS.INSPECT_ADM_PRINTED_ONSITE:
                    return new TriStateFieldState(id, RequiredField.PrintedOnsite);

                case RS.INSPECT_ADM_ONSITE_PAYMENT:
                    return new TriStateFieldState(id, RequiredField.OnsitePayment);
            }

            throw new NotImplementedException($"The field {id} has not been implemented yet.");
        }
    }
}
