/*
 * Shows an IHeaderState as a section header title and exposes that state. DividerDecoration reads
 * the state to decide whether to draw a line above the row.
 */
using Android.Support.V7.Widget;
using Android.Views;
using Ixdalor.Helpers.States;

namespace EldeRex.AndroidShared.ViewHolders
{
    public class HeaderViewHolder : RecyclerView.ViewHolder, IHeaderStateViewHolder
    {
        public HeaderViewHolder(View view) : base(view)
        {
            _header = view.FindViewById<EldeRex.AndroidShared.Controls.XactSectionHeader>(Resource.Id.header);
        }

        private IHeaderState _headerState;
        public IState State { get { return _headerState; } }
        private Controls.XactSectionHeader _header;

        public void Bind(IHeaderState header)
        {
            // The state is stored before the null check, so a null argument leaves State null as
            // well as throwing.
            _headerState = header;
            if (_headerState == null)
            {
                throw new System.ArgumentException(GetType().Name + "Bind() arguments are invalid.");
            }
            _header.Text = _headerState.Title;
            _header.Id = _headerState.ViewId;
        }
    }
}
