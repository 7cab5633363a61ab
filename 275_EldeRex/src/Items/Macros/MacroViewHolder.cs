/*
 * A row view for one macro that caches its text view and container, labels the apply button and
 * registers itself as that button's click handler. LoadViewFromMacro copies the macro's name,
 * display text, user flag and listener into the holder. OnClick later hands those stored values to
 * the listener, so a press reports whichever macro was last bound.
 */
using System;

using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

using Shared.Res;
using Ixrerio.Interface.ITables;

using RS = Shared.Res.RS;

namespace EldeRex.Items.Macros
{
    public class MacroViewHolder : RecyclerView.ViewHolder, View.IOnClickListener
    {
        public TextView MacroDescriptionView { get; private set; }

        public View MacroContainer { get; private set; }

        public string MacroName { get; private set; }

        public string MacroDescription { get; private set; }

        public bool IsUserMacro { get; private set; }

        public IOnMacroClickListener ItemClickListener { get; private set; }

        public MacroViewHolder(View macroView) : base(macroView)
        {
            MacroDescriptionView = macroView.FindViewById<TextView>(Resource.Id.macro_desc);
            MacroContainer = macroView.FindViewById(Resource.Id.macro_cont);

            macroView.FindViewById<TextView>(Resource.Id.txt_apply).Text = RS.ADD.ToUpper();
            macroView.FindViewById(Resource.Id.btn_apply).SetOnClickListener(this);
        }

        public void LoadViewFromMacro(MacroSelectionItem macro, IOnMacroClickListener listener = null)
        {
            // A null macro leaves the previous binding and listener in place.
            if (macro != null)
            {
                MacroName = macro.Name;
                MacroDescription = GetMacroDescription(macro);
                MacroDescriptionView.Text = MacroDescription;
                // A nonzero Xid marks the macro as a user macro.
                IsUserMacro = macro.Xid != 0;
                ItemClickListener = listener;
            }
        }

        static string GetMacroDescription(MacroSelectionItem macro)
        {
            // Display text falls back from Desc to Name to RS.UNKNOWN; e.g. a blank Desc and Name
            // "ROOF" shows "ROOF".
            return string.IsNullOrWhiteSpace(macro.Desc)
                ? (string.IsNullOrWhiteSpace(macro.Name) ? RS.UNKNOWN : macro.Name)
                : macro.Desc;
        }

        public void OnClick(View v)
        {
            // MacroName is passed as the macro code argument; nothing happens until the holder has
            // been bound with a listener.
            ItemClickListener?.OnMacroClicked(MacroName, MacroDescription, IsUserMacro);
        }

        public interface IOnMacroClickListener
        {
            void OnMacroClicked(string macroCode, string macroDescription, bool isUserMacro);            
        }
    }
}
