/*
 * Chooses the object that writes a new value into a field state, keyed mostly by the field's
 * StateType. CreateSaver checks the field id first and falls back to a per-type switch, so callers
 * can override the type-based choice for a specific field. Several numeric types share one saver,
 * display-only types get null instead of a saver, and any type missing from the switch throws.
 */
using System;
using Ixdalor.Helpers.States;
using EldeRex.AndroidShared.ViewHolders.Savers;

namespace EldeRex.AndroidShared.ViewHolders.Factories
{
    public class StateSaverFactory : IStateSaverFactory
    {
        public IFieldStateSaver CreateSaver(StateType stateType, string id)
        {
            // The id test runs before the type switch, so a field with id "temp1" always gets a
            // StringSaver, even if its StateType is, for example, Integer.
            if (id == "temp1")
            {
                return new StringSaver();
            }
            else
            {
                return CreateDefaultSaver(stateType);
            }
        }

        private IFieldStateSaver CreateDefaultSaver(StateType stateType)
        {
            switch (stateType)
            {
                case StateType.Address:
                    return new AddressSaver();
                case StateType.Checkbox:
                case StateType.Switch:
                    return new BoolSaver();
                // Currency, Deductible, Percent and Measurement all resolve to DoubleSaver, so
                // they store the same double representation.
                case StateType.Currency:
                case StateType.Deductible:
                    return new DoubleSaver();
                case StateType.DateTime:
                    return new DateTimeSaver();
                case StateType.Integer:
                    return new IntegerSaver();
                case StateType.Percent:
                    return new DoubleSaver();
                case StateType.Phone:
                    return new PhoneSaver();
                case StateType.EditText:
                case StateType.Spinner:
                case StateType.Email:
                case StateType.ProjectName:
                case StateType.MaskedString:
                    return new StringSaver();
                case StateType.Measurement:
                    return new DoubleSaver();
                case StateType.TriState:
                    return new TriStateSaver();
                case StateType.CheckboxDate:
                    return new CheckboxDateSaver();
                case StateType.CauseOfLoss:
                    return new CauseOfLossSaver();
                case StateType.MultiCheckbox:
                    return new StringListSaver();

                // For these types the method returns null rather than a saver, so callers must
                // handle a null result.
                case StateType.Header:
                case StateType.Text:
                case StateType.HintText:
                case StateType.Contact:
                case StateType.Pricelist:
                case StateType.TaxJurisdiction:
                case StateType.Coverage:
                case StateType.Violation:
                case StateType.RequiredFieldsIndicator:
                case StateType.Signature:
                case StateType.Options:
                    return null;

                // Any StateType value not listed above, such as one added to the enum later,
                // reaches this branch and throws instead of returning null.
                default:
                    throw new NotImplementedException("The saver for state type" + stateType.ToString() + " has not been implemented.");
            }
        }

    }
}
