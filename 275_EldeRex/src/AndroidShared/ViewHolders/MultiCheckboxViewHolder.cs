/*
 * Binds a multi-select field state to a checkbox group control in a recycler row and saves the
 * selected identifiers through the saver. Bind checks the arguments, detaches the listener, then
 * sets the title, the options with their selected identifiers, the enabled state and the view id.
 * Unlike most holders here, it refreshes the error before reattaching the listener. Each check or
 * uncheck builds a new list from the current Val, adds or removes that option's Identifier and
 * passes the list to SaveVal. A true UpdateVal result clears and hides the error and raises
 * ValChanged.
 */
using System;
using Android.Support.V7.Widget;
using Android.Views;
using Ixdalor.Helpers.States;
using EldeRex.AndroidShared.Controls;
using EldeRex.AndroidShared.ViewHolders.Savers;
using System.Linq;
using System.Collections.Generic;
using Ixdalor.Helpers;
using EldeRex.AndroidShared.ViewManagers;

namespace EldeRex.AndroidShared.ViewHolders
{
    public class MultiCheckboxViewHolder : RecyclerView.ViewHolder, IFieldStateViewHolder,
        XactMultiCheckBox.VelroFenMultiCheckBoxListener, IErrorViewHolder
    {
        private MultiCheckboxFieldState _fieldState;
        private readonly XactMultiCheckBox _multiCheckbox;

        public MultiCheckboxViewHolder(View view, IFieldStateEventListener eventListener) : base(view)
        {
            _multiCheckbox = view.FindViewById<XactMultiCheckBox>(EldeRex.Resource.Id.multi_checkbox);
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
            _fieldState = field as MultiCheckboxFieldState;
            if (_fieldState == null || saver == null)
            {
                throw new ArgumentException(GetType().Name + "Bind() arguments are invalid.");
            }

            ClearListeners();

            Saver = saver;

            _multiCheckbox.Title = _fieldState.Title;

            // Options and current selection are set while the listener is detached, so marking
            // boxes as checked does not run OnCheckedChanged and save the same value back.
            _multiCheckbox.SetOptions(_fieldState.Options, _fieldState.Val);

            _multiCheckbox.Enabled = !_fieldState.ReadOnly;
            _multiCheckbox.Id = _fieldState.ViewId;

            ShowHideError();
            SetListeners();
        }

        private void ClearListeners()
        {
            _multiCheckbox.SetListener(null);
        }

        private void SetListeners()
        {
            _multiCheckbox.SetListener(this);
        }

        #endregion //IFieldStateViewHolder

        #region Checkbox logic

        /// <summary>
        /// The field state changes only through the saver; on a false result the error and its
        /// display stay as they are.
        /// </summary>
        private void SaveVal(List<string> newVal)
        {
            if (Saver.UpdateVal(_fieldState, newVal))
            {
              
                _fieldState.Error = null;
                ShowHideError();
                _fieldState.ValChanged?.Invoke(_fieldState.Id);
            }
        }
        #endregion //Checkbox logic

        #region XactMultiCheckBoxListener

        public void OnCheckedChanged(XactMultiCheckBox multiChoiceView, MultiCheckboxOptionData answer, bool isChecked)
        {
            // ToList builds a new list, so Val itself is not edited before the saver gets the
            // result. For example, with Val ["a","b"], unchecking "a" passes ["b"] to SaveVal.
            var newVal = _fieldState.Val.ToList();
            if (isChecked)
            {
                // The identifier is appended at the end of the list.
                newVal.Add(answer.Identifier);
            }
            else
            {
                // List.Remove drops only the first matching identifier and does nothing if it is
                // absent.
                newVal.Remove(answer.Identifier);
            }

            SaveVal(newVal);
        }

        #endregion //XactMultiCheckBoxListener

        #region IErrorViewHolder

        public void ShowHideError()
        {
            if (!string.IsNullOrEmpty(_fieldState.Error))
            {
                _multiCheckbox.ShowError(_fieldState.Error);
                return;
            }
            _multiCheckbox.HideError();
        }

        #endregion //IErrorViewHolder
    }
}
