/*
 * Kinds of state that an IState reports through StateType. They run from Header through input
 * kinds such as text, date, spinner, checkbox, currency and signature, ending with Options.
 */
namespace Ixdalor.Helpers.States
{
    public enum StateType
    {
        Header,
        Text,
        HintText,
        EditText,
        DateTime,
        Spinner,
        Address,
        Phone,
        Checkbox,
        MultiCheckbox,
        Measurement,
        Contact,
        Percent,
        Currency,
        Integer,
        Pricelist,
        Email,
        ProjectName,
        TriState,
        CheckboxDate,
        MaskedString,
        CauseOfLoss,
        TaxJurisdiction,
        Coverage,
        Deductible,
        Violation,
        RequiredFieldsIndicator,
        Switch,
        Signature,
        Options,
    }
}
