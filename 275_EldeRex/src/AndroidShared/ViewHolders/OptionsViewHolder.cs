/*
 * Shows a field's options in an options control and reports which option was tapped. Bind sets the
 * enabled state and view id, adds each option from the field state to the control and sets this
 * holder as its listener. Unlike the other holders here, a null saver is accepted, and the saver
 * is stored but never called. A tap looks up the option whose Id matches the reported id and sends
 * its text to the event listener in a Bundle under OptionTextKey.
 */
using System;
using System.Linq;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Ixdalor.Helpers.States;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.ViewHolders.Savers;
using EldeRex.AndroidShared.ViewManagers;

namespace EldeRex.AndroidShared.ViewHolders
{
    public class OptionsViewHolder : RecyclerView.ViewHolder, IFieldStateViewHolder,
        VelroFenOptionsListener
    {
        /// <summary>
        /// Bundle key under which OnClick stores the tapped option's text for the event listener.
        /// </summary>
        public const string OptionTextKey = "OptionsViewHolder.OptionText";

        private OptionsFieldState _fieldState;
        private readonly XactOptions _optionsView;

        public OptionsViewHolder(View view, IFieldStateEventListener eventListener) : base(view)
        {
            _optionsView = view.FindViewById<XactOptions>(EldeRex.Resource.Id.options);
            // Set once in the constructor because gravity does not depend on the field bound
            // later.
            _optionsView.SetGravity(GravityFlags.Right);
            EventListener = eventListener;
        }

        #region IFieldStateViewHolder

        public IState State
        {
            get { return _fieldState; }
        }

        public IFieldStateSaver Saver { get; private set; }

        public IFieldStateEventListener EventListener { get; private set; }

        public void Bind(IFieldState field, IFieldStateSaver saver)
        {
            _fieldState = field as OptionsFieldState;
            if (_fieldState == null)
            {
                throw new ArgumentException(GetType().Name + "Bind() arguments are invalid.");
            }

            Saver = saver;

            _optionsView.Enabled = !_fieldState.ReadOnly;
            _optionsView.Id = _fieldState.ViewId;

            // Options are handed to the control in the field state's order through Add; the
            // control's existing options are not cleared here.
            foreach (var option in _fieldState.Options)
            {
                _optionsView.Add(option);
            }

            _optionsView.SetListener(this);
        }

        #endregion //IFieldStateViewHolder


        #region VelroFenOptionsListener

        public void OnClick(XactOptions view, int id)
        {
            // First throws InvalidOperationException if no option's Id, cast to int, equals the id
            // reported by the control.
            var optionData = _optionsView.Options.Values.First(v => (int) v.Id == id);
            Bundle bundle = new Bundle();
            bundle.PutString(OptionTextKey, optionData.Text);
            EventListener?.OnFieldClicked(_fieldState, bundle);
        }

        #endregion //VelroFenOptionsListener
    }
}
