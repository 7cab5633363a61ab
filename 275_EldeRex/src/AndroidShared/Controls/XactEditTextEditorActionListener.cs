/*
 * Adapts the editor-action interface to a delegate that runs only for the ImeAction set in
 * ConsumableAction.
 */
using Android.Views.InputMethods;
using System;

namespace EldeRex.AndroidShared.Controls
{
    public class XactEditTextEditorActionListener : VelroFenEditTextEditorActionListener
    {
        public ImeAction ConsumableAction { get; set; }

        public Action<VelroFenEditText> OnEditorAction { get; set; }

        /// <summary>
        /// Implemented explicitly, so it is reached only through the interface and does not clash
        /// with the delegate property of the same name.
        /// </summary>
        void VelroFenEditTextEditorActionListener.OnEditorAction(VelroFenEditText sender, ImeAction actionId)
        {
            if (actionId == ConsumableAction)
            {
                OnEditorAction?.Invoke(sender);
            }
        }
    }
}
