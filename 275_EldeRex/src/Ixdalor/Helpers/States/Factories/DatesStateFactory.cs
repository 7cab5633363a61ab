/*
 * Builds field states for the 16 ids in StateIdList.DatesStates, and each of those ids has a case
 * in CreateField. Plain dates become DateTimeFieldState and the inspection date becomes
 * CheckboxDateFieldState. The four on-site ids become TriStateFieldState, whose bool? value allows
 * null besides true and false.
 */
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
                // Each INSPECT_ADM date id is paired by hand with the RequiredField member of the
                // same suffix, for example INSPECT_ADM_DATE_OF_LOSS with ADM_DATE_OF_LOSS. A
                // mismatched flag here would still compile.
                case ProjMasterInspectDataNew.INSPECT_ADM_DATE_OF_LOSS:
                    return new DateTimeFieldState(id, RequiredField.ADM_DATE_OF_LOSS);

                case ProjMasterInspectDataNew.INSPECT_ADM_DATE_RECEIVED:
                    return new DateTimeFieldState(id, RequiredField.ADM_DATE_RECEIVED);

                case ProjMasterInspectDataNew.INSPECT_ADM_DATE_ASSIGNED:
                    return new DateTimeFieldState(id, RequiredField.ADM_DATE_ASSIGNED);

                case ProjMasterInspectDataNew.INSPECT_ADM_DATE_ENTERED:
                    return new DateTimeFieldState(id, RequiredField.ADM_DATE_ENTERED);

                case ProjMasterInspectDataNew.INSPECT_ADM_DATE_CONTACTED:
                    return new DateTimeFieldState(id, RequiredField.ADM_DATE_CONTACTED);

                // The appointment, completion and job-completed dates are local StateIdList
                // constants. They are built without a RequiredField argument, so they take the
                // constructor's default.
                case DateAppointmentField:
                    return new DateTimeFieldState(id);

                case DateCompletedField:
                    return new DateTimeFieldState(id);

                case ProjMasterInspectDataNew.INSPECT_ADM_DATE_INSPECTED:
                    // This is the only checkbox-plus-date field in this factory.
                    return new CheckboxDateFieldState(id, RequiredField.ADM_DATE_INSPECTED);

                case DateJobCompleted:
                    return new DateTimeFieldState(id);

                case ProjMasterInspectDataNew.INSPECT_ADM_DATE_CONTENTS_COMPLETED:
                    return new DateTimeFieldState(id, RequiredField.ADM_DATE_CONTENTS_COMPLETED);

                case ProjMasterInspectDataNew.INSPECT_ADM_DATE_PROJECTED_START:
                    return new DateTimeFieldState(id, RequiredField.ADM_DATE_PROJECTED_START);

                case ProjMasterInspectDataNew.INSPECT_ADM_DATE_PROJECTED_COMPLETE:
                    return new DateTimeFieldState(id, RequiredField.ADM_DATE_PROJECTED_COMPLETE);

                // These four ids share the tri-state type. Option1Text and Option2Text on the new
                // state are not set here, so they stay null.
                case ProjMasterInspectDataNew.INSPECT_ADM_ONSITE:
                    return new TriStateFieldState(id, RequiredField.ADM_ONSITE);

                case ProjMasterInspectDataNew.INSPECT_ADM_ESTIMATED_ONSITE:
                    return new TriStateFieldState(id, RequiredField.ADM_ESTIMATED_ONSITE);

                case ProjMasterInspectDataNew.INSPECT_ADM_PRINTED_ONSITE:
                    return new TriStateFieldState(id, RequiredField.ADM_PRINTED_ONSITE);

                case ProjMasterInspectDataNew.INSPECT_ADM_ONSITE_PAYMENT:
                    return new TriStateFieldState(id, RequiredField.ADM_ONSITE_PAYMENT);
            }

            // This line is reached only by an id with no case, such as a value added to
            // DatesStates without a matching case.
            throw new NotImplementedException($"The field {id} has not been implemented yet.");
        }
    }
}
