/*
 * Builds the view holder that displays and edits a field of a given StateType. CreateViewHolder
 * maps each type to one holder class and one layout, inflates that layout against the parent and
 * hands it to the holder. Most holders also receive the event listener supplied at construction.
 * That listener is fixed for the factory's lifetime, so every holder it creates reports to the
 * same listener. Header, HintText and RequiredFieldsIndicator holders get only the view. Unlisted
 * types throw instead of returning null.
 */
using System;
using Android.Views;
using EldeRex.AndroidShared.ViewManagers;
using Ixdalor.Helpers.States;
using Android.Widget;

namespace EldeRex.AndroidShared.ViewHolders.Factories
{
    public class StateViewHolderFactory : IStateViewHolderFactory
    {
        /// <summary>
        /// The listener is stored once here and is passed unchanged to each holder that accepts
        /// one.
        /// </summary>
        public StateViewHolderFactory(IFieldStateEventListener eventListener)
        {
            EventListener = eventListener;
        }

        /// <summary>
        /// The private setter means only the constructor assigns the listener, so it cannot be
        /// swapped between CreateViewHolder calls.
        /// </summary>
        public IFieldStateEventListener EventListener
        {
            get;
            private set;
        }

        /// <summary>
        /// Each call inflates a fresh view, so two calls with the same type return separate holders
        /// with separate views. The parent is used only for inflation and is not modified.
        /// </summary>
        public IStateViewHolder CreateViewHolder(StateType stateType, ViewGroup parent)
        {
            switch (stateType)
            {
                case StateType.Address:
                    return new AddressViewHolder(InflateView(2131427365, parent), EventListener);

                case StateType.Checkbox:
                    return new CheckboxViewHolder(InflateView(Resource.Layout.checkbox_field_layout, parent), EventListener);

                case StateType.MultiCheckbox:
                    return new MultiCheckboxViewHolder(InflateView(Resource.Layout.multi_selection_layout, parent), EventListener);

                case StateType.Measurement:
                    return new MeasurementViewHolder(InflateView(Resource.Layout.measurement_field_layout, parent), EventListener);

                case StateType.Contact:
                    return new ContactViewHolder(InflateView(Resource.Layout.contact_field_layout, parent), EventListener);

                case StateType.Currency:
                    return new CurrencyViewHolder(InflateView(2131427424, parent), EventListener);

                case StateType.DateTime:
                    return new DateTimeViewHolder(InflateView(Resource.Layout.date_time_field_layout, parent), EventListener);

                // HeaderViewHolder is built without the event listener. HintText and
                // RequiredFieldsIndicator below are the other holders that take only a view.
                case StateType.Header:
                    return new HeaderViewHolder(InflateView(Resource.Layout.header_state_layout, parent));

                case StateType.Integer:
                    return new IntegerViewHolder(InflateView(Resource.Layout.integer_field_layout, parent), EventListener);

                case StateType.Percent:
                    return new PercentViewHolder(InflateView(Resource.Layout.percentage_field_layout, parent), EventListener);

                case StateType.Phone:
                    return new PhoneViewHolder(InflateView(Resource.Layout.phone_field_layout, parent), EventListener);
                    
                case StateType.Pricelist:
                    return new PriceListViewHolder(InflateView(Resource.Layout.pricelist_field_layout, parent), EventListener);

                case StateType.Spinner:
                    return new SpinnerViewHolder(InflateView(Resource.Layout.spinner_state_layout, parent), EventListener);

                case StateType.Text:
                    return new TextViewHolder(InflateView(Resource.Layout.text_view_field_layout, parent), EventListener);

                // Like the header, this holder receives no listener.
                case StateType.HintText:
                    return new HintTextViewHolder(InflateView(Resource.Layout.hint_text_state_layout, parent));

                case StateType.EditText:
                    return new EditTextViewHolder(InflateView(2131427456, parent), EventListener);

                case StateType.Email:
                    return new EmailViewHolder(InflateView(Resource.Layout.email_input_with_error_field_layout, parent), EventListener);

                case StateType.ProjectName:
                    return new ProjectNameViewHolder(InflateView(Resource.Layout.project_name_view_field_layout, parent), EventListener);

                case StateType.TriState:
                    return new TriStateViewHolder(InflateView(2131427711, parent), EventListener);

                case StateType.CheckboxDate:
                    return new CheckboxDateViewHolder(InflateView(Resource.Layout.checkbox_date_view_holder, parent), EventListener);
                   
                case StateType.MaskedString:
                    return new MaskedEditTextViewHolder(InflateView(Resource.Layout.masked_string_input_with_error_field_layout, parent), EventListener);
                    
                case StateType.CauseOfLoss:
                    return new CauseOfLossViewHolder(InflateView(Resource.Layout.cause_of_loss_layout, parent), EventListener);

                case StateType.TaxJurisdiction:
                    return new TaxJurisdictionViewHolder(InflateView(2131427703, parent), EventListener);

                case StateType.Coverage:
                    return new CoverageViewHolder(InflateView(2131427414, parent), EventListener);

                // Deductible uses the decimal field layout, not the currency layout, although both
                // types share DoubleSaver in StateSaverFactory.
                case StateType.Deductible:
                    return new DeductibleViewHolder(InflateView(Resource.Layout.decimal_field_layout, parent), EventListener);

                case StateType.RequiredFieldsIndicator:
                    return new RequiredFieldsIndicatorViewHolder(InflateView(Resource.Layout.required_field_indicator_layout, parent));

                case StateType.Violation:
                    return new ViolationViewHolder(InflateView(2131427717, parent), EventListener);

                case StateType.Switch:
                    return new SwitchViewHolder(InflateView(Resource.Layout.switch_field_layout, parent), EventListener);

                // Signature inflates the signature dialog view as its field layout.
                case StateType.Signature:
                    return new SignatureViewHolder(InflateView(Resource.Layout.signature_dialog_view, parent), EventListener);

                case StateType.Options:
                    return new OptionsViewHolder(InflateView(Resource.Layout.options_layout, parent), EventListener);

                // Any StateType without a case here fails immediately rather than producing an
                // empty row.
                default:
                    throw new NotImplementedException("The view holder for state type " + stateType.ToString() + " has not been implemented.");
            }
        }

        /// <summary>
        /// The view is inflated with the parent's context and with attachToRoot set to false. It
        /// therefore gets layout params generated by the parent, but it is not added to the parent,
        /// and the caller is left to place it. A null parent throws on parent.Context.
        /// </summary>
        private View InflateView(int resource, ViewGroup parent)
        {
            return LayoutInflater.From(parent.Context).Inflate(resource, parent, false);
        }
    }
}
