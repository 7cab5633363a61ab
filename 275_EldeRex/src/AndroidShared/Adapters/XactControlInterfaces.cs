/*
 * Declares the callback and contract interfaces that the Android controls and adapters use to
 * report events to their owners. Most listener methods pass the raising control as an argument, so
 * one listener object can serve several controls and tell them apart. The VelroFenEditText
 * contract lets editor-action listeners be attached and removed without depending on a concrete
 * view type.
 */
using Android.Views;
using Android.Views.InputMethods;
using Shared.Project;

namespace EldeRex.AndroidShared.Adapters
{
    public interface IAdapterViewInflater
    {
        /// <summary>
        /// Gets the row view for position pos of the given adapter. convertView is the standard
        /// Android recycled view and can be null when there is nothing to reuse.
        /// </summary>
        View InflateView(int pos, Android.Widget.BaseAdapter Adapter, LayoutInflater inflater, View convertView, ViewGroup parent);
    }

    public interface IRadioItemSelectedListener
    {
        void OnItemSelected(string selectedItem, int position);
    }
}

namespace EldeRex.AndroidShared.Controls
{
    public interface VelroFenCheckBoxListener
    {
        void OnClick(XactCheckBox view);
    }

    public interface ILaborMinViewerListener
    {
        /// <summary>
        /// Both callbacks carry the viewer, the item ID and the labor minimum model, so a single
        /// listener can tell which entry was clicked or deleted.
        /// </summary>
        void OnLaborMinClick(XactLaborMinViewer view, int itemId, LaborMinimumItem model);
        void OnDeleteEntry(XactLaborMinViewer view, int itemId, LaborMinimumItem model);
    }

    public interface IEllipsizeTextviewListener
    {
        void OnEllipse(bool needsExpandableState);
    }

    public interface IChipInputViewListener
    {
        void OnChipClosed(string text);
        void OnTextChanged(string text);
        void OnActionKeyClicked(string text);
        void OnItemSelected(string text);
    }

    public interface IChipViewListener
    {
        void OnClose(ChipView view);
    }

    public interface ICompoundButtonClickListener
    {
        void OnCompoundButtonClicked(XactEditTextWithCompoundButton compoundButtonOwner);
    }

    public interface IDataEntryType
    {
        DataEntryType DataEntryType { get; }
    }

    public interface VelroFenActionHeaderListener
    {
        void OnActionButtonClick(XactActionButton actionButton);
    }

    public interface VelroFenEditText
    {
        int GetId();
        void SetImeOptions(ImeAction imeOptions);
        void AddOnEditorActionListener(VelroFenEditTextEditorActionListener listener);
        void RemoveOnEditorActionListener(VelroFenEditTextEditorActionListener listener);
    }

    public interface VelroFenEditTextChangeListener
    {
        void OnChange(XactEditText sender);
    }

    public interface VelroFenEditTextEditorActionListener
    {
        void OnEditorAction(VelroFenEditText sender, [Android.Runtime.GeneratedEnum] ImeAction actionId);
    }

    public interface VelroFenEditTextFocusListener
    {
        void OnFocusChange(XactEditText sender, bool hasFocus);
    }

    public interface VelroFenEditTextWithButtonChangeListener
    {
        void OnChange(XactEditTextWithButton sender);
    }

    public interface VelroFenEditTextWithButtonFocusListener
    {
        void OnFocusChange(XactEditTextWithButton sender, bool hasFocus);
    }
}
