using System;

namespace Ixdalor.Helpers.States
{
    /// <summary>
    /// The utility class for casting the IState type to correspond IFields.
    /// </summary>
    public static class StateCastUtility
    {
        /// <summary>
        /// Convert the state of the field in the header to the corresponding state.
        /// </summary>
        /// <param name="state">State of the field in the header.</param>
        /// <returns>State of the field in the header.</returns>
        public static HeaderState ToHeaderState (this IState state)
        {
            // A pattern match, not a cast, so a null state fails the test and falls through to the
            // exception instead of returning null. Subclasses also match. A ViolationFieldState,
            // for example, passes ToTextFieldState because it derives from TextFieldState.
            if (state is HeaderState headerState)
                return headerState;

            // The null-conditional keeps a null state from throwing a NullReferenceException here.
            // The message then starts with an empty id, and the caller still gets an
            // InvalidCastException.
            throw GetInvalidStateException(state?.Id);
        }

        /// <summary>
        /// Convert the state of the field in the TextField to the corresponding state.
        /// </summary>
        /// <param name="state">State of the field in the TextField.</param>
        /// <returns>State of the field in the TextField.</returns>
        public static TextFieldState ToTextFieldState (this IState state)
        {
            // Any subclass of TextFieldState also matches, so ViolationFieldState instances are
            // returned here typed as TextFieldState.
            if (state is TextFieldState textFieldState)
                return textFieldState;

            // Same failure path as every other converter: a wrong type or null ends in an
            // InvalidCastException carrying the id.
            throw GetInvalidStateException(state?.Id);
        }

        /// <summary>
        /// Convert the state of the field in the EditText to the corresponding state.
        /// </summary>
        /// <param name="state">State of the field in the EditText.</param>
        /// <returns>State of the field in the EditText.</returns>
        public static EditTextFieldState ToEditTextFieldState (this IState state)
        {
            // Only EditTextFieldState and its subclasses pass. The other text-like states in this
            // folder derive from their own base types as declared here.
            if (state is EditTextFieldState editTextFieldState)
                return editTextFieldState;

            throw GetInvalidStateException(state?.Id);
        }

        /// <summary>
        /// Convert the state of the field in the date time to the corresponding state.
        /// </summary>
        /// <param name="state">State of the field in the date time.</param>
        /// <returns>State of the field in the date time.</returns>
        public static DateTimeFieldState ToDateTimeFieldState (this IState state)
        {
            // The date inspected field is created as CheckboxDateFieldState, not
            // DateTimeFieldState. Whether it passes here depends on how CheckboxDateFieldState is
            // declared.
            if (state is DateTimeFieldState dateTimeFieldState)
                return dateTimeFieldState;

            throw GetInvalidStateException(state?.Id);
        }

        /// <summary>
        /// Convert the state of the field in the spinner to the corresponding state.
        /// </summary>
        /// <param name="state">State of the field in the spinner.</param>
        /// <returns>State of the field in the Spinner.</returns>
        public static SpinnerFieldState ToSpinnerFieldState (this IState state)
        {
            // Spinner states are created by several factories (loss, coverage, add-ons, CDM and
            // the claim status), so this converter serves ids from many sections.
            if (state is SpinnerFieldState spinnerFieldState)
                return spinnerFieldState;

            throw GetInvalidStateException(state?.Id);
        }

        /// <summary>
        /// Convert the state of the field in the Address to the corresponding state.
        /// </summary>
        /// <param name="state">State of the field in the Address.</param>
        /// <returns>State of the field in the Address.</returns>
        public static AddressFieldState ToAddressFieldState (this IState state)
        {
            if (state is AddressFieldState addressFieldState)
                return addressFieldState;

            throw GetInvalidStateException(state?.Id);
        }

        /// <summary>
        /// Convert the state of the field in the Phone to the corresponding state.
        /// </summary>
        /// <param name="state">State of the field in the Phone.</param>
        /// <returns>State of the field in the Phone.</returns>
        public static PhoneFieldState ToPhoneFieldState (this IState state)
        {
            if (state is PhoneFieldState phoneFieldState)
                return phoneFieldState;

            throw GetInvalidStateException(state?.Id);
        }

        /// <summary>
        /// Convert the state of the field in the CheckBox to the corresponding state.
        /// </summary>
        /// <param name="state">State of the field in the CheckBox.</param>
        /// <returns>State of the field in the CheckBox.</returns>
        public static CheckboxFieldState ToCheckboxFieldState (this IState state)
        {
            // Checkbox states come from the pricing, loss and add-ons factories. All of them are
            // created with no requirement rule.
            if (state is CheckboxFieldState checkboxFieldState)
                return checkboxFieldState;

            throw GetInvalidStateException(state?.Id);
        }

        /// <summary>
        /// Convert the state of the field in the Switch to the corresponding state.
        /// </summary>
        /// <param name="state">State of the field in the Switch.</param>
        /// <returns>State of the field in the Switch.</returns>
        public static SwitchFieldState ToSwitchFieldState (this IState state)
        {
            // Switch states hold a plain bool, so the value is never null, unlike the tri-state.
            if (state is SwitchFieldState switchFieldState)
                return switchFieldState;

            throw GetInvalidStateException(state?.Id);
        }

        /// <summary>
        /// Convert the state of the field in the Contact to the corresponding state.
        /// </summary>
        /// <param name="state">State of the field in the Contact.</param>
        /// <returns>State of the field in the Contact.</returns>
        public static ContactFieldState ToContactFieldState (this IState state)
        {
            if (state is ContactFieldState contactFieldState)
                return contactFieldState;

            throw GetInvalidStateException(state?.Id);
        }

        /// <summary>
        /// Convert the state of the field in the Email to the corresponding state.
        /// </summary>
        /// <param name="state">State of the field in the Email.</param>
        /// <returns>State of the field in the Email.</returns>
        public static EmailFieldState ToEmailFieldState (this IState state)
        {
            if (state is EmailFieldState emailFieldState)
                return emailFieldState;

            throw GetInvalidStateException(state?.Id);
        }

        /// <summary>
        /// Convert the state of the field in the ProjectName to the corresponding state.
        /// </summary>
        /// <param name="state">State of the field in the ProjectName.</param>
        /// <returns>State of the field in the ProjectName.</returns>
        public static ProjectNameFieldState ToProjectNameFieldState (this IState state)
        {
            // Only the ProjectNameField id is created as this type by the factories shown.
            if (state is ProjectNameFieldState projectNameFieldState)
                return projectNameFieldState;

            throw GetInvalidStateException(state?.Id);
        }

        /// <summary>
        /// Convert the state of the field in the TriState to the corresponding state.
        /// </summary>
        /// <param name="state">State of the field in the TriState.</param>
        /// <returns>State of the field in the TriState.</returns>
        public static TriStateFieldState ToTriStateFieldState (this IState state)
        {
            // Tri-state values are bool?, so null stands for the third, unanswered option. Callers
            // must not treat null as false.
            if (state is TriStateFieldState triStateFieldState)
                return triStateFieldState;

            throw GetInvalidStateException(state?.Id);
        }

        /// <summary>
        /// Convert the state of the field in the CheckboxDate to the corresponding state.
        /// </summary>
        /// <param name="state">State of the field in the CheckboxDate.</param>
        /// <returns>State of the field in the CheckboxDate.</returns>
        public static CheckboxDateFieldState ToCheckboxDateFieldState (this IState state)
        {
            // Used for the date inspected field, the one date that is paired with a checkbox.
            if (state is CheckboxDateFieldState checkboxDateFieldState)
                return checkboxDateFieldState;

            throw GetInvalidStateException(state?.Id);
        }

        /// <summary>
        /// Convert the state of the field in the MaskedString to the corresponding state.
        /// </summary>
        /// <param name="state">State of the field in the MaskedString.</param>
        /// <returns>State of the field in the MaskedString.</returns>
        public static MaskedStringFieldState ToMaskedStringFieldState(this IState state)
        {
            // Used for the claim number field, the only masked string created by the loss factory.
            if (state is MaskedStringFieldState maskedStringFieldState)
                return maskedStringFieldState;

            throw GetInvalidStateException(state?.Id);
        }

        /// <summary>
        /// Convert the state of the field in the CauseOfLoss to the corresponding state.
        /// </summary>
        /// <param name="state">State of the field in the CauseOfLoss.</param>
        /// <returns>State of the field in the CauseOfLoss.</returns>
        public static CauseOfLossFieldState ToCauseOfLossFieldState(this IState state)
        {
            if (state is CauseOfLossFieldState causeOfLossFieldState)
                return causeOfLossFieldState;

            throw GetInvalidStateException(state?.Id);
        }

        /// <summary>
        /// Convert the state of the field in the PriceList to the corresponding state.
        /// </summary>
        /// <param name="state">State of the field in the PriceList.</param>
        /// <returns>State of the field in the PriceList.</returns>
        public static PriceListFieldState ToPriceListFieldState(this IState state)
        {
            if (state is PriceListFieldState priceListFieldState)
                return priceListFieldState;

            throw GetInvalidStateException(state?.Id);
        }

        /// <summary>
        /// Convert the state of the field in the Percent to the corresponding state.
        /// </summary>
        /// <param name="state">State of the field in the Percent.</param>
        /// <returns>State of the field in the Percent.</returns>
        public static PercentFieldState ToPercentFieldState(this IState state)
        {
            // Percent states back the max depreciation, overhead and profit fields. Only overhead
            // and profit carry a requirement rule.
            if (state is PercentFieldState percentFieldState)
                return percentFieldState;

            throw GetInvalidStateException(state?.Id);
        }

        /// <summary>
        /// Convert the state of the field in the Currency to the corresponding state.
        /// </summary>
        /// <param name="state">State of the field in the Currency.</param>
        /// <returns>State of the field in the Currency.</returns>
        public static CurrencyFieldState ToCurrencyFieldState(this IState state)
        {
            if (state is CurrencyFieldState currencyFieldState)
                return currencyFieldState;

            throw GetInvalidStateException(state?.Id);
        }

        /// <summary>
        /// Convert the state of the field in the Integer to the corresponding state.
        /// </summary>
        /// <param name="state">State of the field in the Integer.</param>
        /// <returns>State of the field in the Integer.</returns>
        public static IntegerFieldState ToIntegerFieldState(this IState state)
        {
            if (state is IntegerFieldState integerFieldState)
                return integerFieldState;

            throw GetInvalidStateException(state?.Id);
        }

        /// <summary>
        /// Convert the state of the field in the TaxJurisdiction to the corresponding state.
        /// </summary>
        /// <param name="state">State of the field in the TaxJurisdiction.</param>
        /// <returns>State of the field in the TaxJurisdiction.</returns>
        public static TaxJurisdictionFieldState ToTaxJurisdictionFieldState(this IState state)
        {
            if (state is TaxJurisdictionFieldState taxJurisdictionFieldState)
                return taxJurisdictionFieldState;

            throw GetInvalidStateException(state?.Id);
        }

        /// <summary>
        /// Convert the state of the field in the Coverage to the corresponding state.
        /// </summary>
        /// <param name="state">State of the field in the Coverage.</param>
        /// <returns>State of the field in the Coverage.</returns>
        public static CoverageFieldState ToCoverageFieldState(this IState state)
        {
            // Coverage states are created for any id that CoverageStateIdHelper accepts, not for a
            // fixed list. Ids reaching this converter can therefore vary at runtime.
            if (state is CoverageFieldState coverageFieldState)
                return coverageFieldState;

            throw GetInvalidStateException(state?.Id);
        }

        /// <summary>
        /// Convert the state of the field in the Deductible to the corresponding state.
        /// </summary>
        /// <param name="state">State of the field in the Deductible.</param>
        /// <returns>State of the field in the Deductible.</returns>
        public static DeductibleFieldState ToDeductibleFieldState(this IState state)
        {
            if (state is DeductibleFieldState deductibleFieldState)
                return deductibleFieldState;

            throw GetInvalidStateException(state?.Id);
        }

        /// <summary>
        /// Convert the state of the field in the RequiredFieldsIndicator to the corresponding state.
        /// </summary>
        /// <param name="state">State of the field in the RequiredFieldsIndicator.</param>
        /// <returns>State of the field in the RequiredFieldsIndicator.</returns>
        public static RequiredFieldsIndicatorFieldState ToRequiredFieldsIndicatorFieldState(this IState state)
        {
            if (state is RequiredFieldsIndicatorFieldState requiredFieldsIndicatorFieldState)
                return requiredFieldsIndicatorFieldState;

            throw GetInvalidStateException(state?.Id);
        }

        /// <summary>
        /// Convert the state of the field in the Violation to the corresponding state.
        /// </summary>
        /// <param name="state">State of the field in the Violation.</param>
        /// <returns>State of the field in the Violation.</returns>
        public static ViolationFieldState ToViolationFieldState(this IState state)
        {
            // The ViolationFieldState pattern is the most specific one. Callers that need
            // ViolationIndex must use this converter rather than ToTextFieldState.
            if (state is ViolationFieldState violationFieldState)
                return violationFieldState;

            throw GetInvalidStateException(state?.Id);
        }

        /// <summary>
        /// Get InvalidCastException.
        /// </summary>
        /// <param name="id">The id of the invalid state.</param>
        /// <returns>InvalidCastException instance.</returns>
        private static InvalidCastException GetInvalidStateException(string id)
        {
            // Builds the exception without throwing it, so each caller's throw statement stays
            // visible at the call site. With a null id the message reads " field state is
            // invalid.".
            return new InvalidCastException(id + " field state is invalid.");
        }
    }
}
