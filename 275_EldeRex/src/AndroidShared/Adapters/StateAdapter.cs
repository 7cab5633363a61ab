/*
 * Feeds a RecyclerView with state objects, each rendered by a view holder that a factory builds
 * from the state's StateType. SetStates drops null and invisible states and diffs the result
 * against the current list by Id and contents. It then replaces the list and dispatches only the
 * changed rows. Binding depends on which view holder interface the holder implements, and field
 * holders also get a saver made from the state's type and Id. A payload equal to ErrorUpdated
 * refreshes only the error display of that row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;
using Android.Support.V7.Util;
using Android.Support.V7.Widget;
using Android.Views;
using Ixdalor.Helpers;
using Ixdalor.Helpers.States;
using EldeRex.AndroidShared.ViewHolders.Factories;
using IState = Ixdalor.Helpers.States.IState;

namespace EldeRex.AndroidShared.Adapters
{
    public class StateAdapter : RecyclerView.Adapter
    {
        public const string ErrorUpdated = "ErrorUpdated";

        private IStateViewHolderFactory _viewHolderFactory;
        private IStateSaverFactory _saverFactory;
        private readonly List<IState> _states = new List<IState>();

        public StateAdapter(IStateViewHolderFactory viewHolderFactory, IStateSaverFactory saverFactory)
        {
            _viewHolderFactory = viewHolderFactory;
            _saverFactory = saverFactory;
        }

        public IList<IState> States => _states;

        public void SetStates(IList<IState> states)
        {
            // A null input is treated as an empty list, so every current row is removed.
            var newStates = states?.Where(state => state != null && state.Visible).ToList() ?? new List<IState>();

            // The diff callback holds the live _states list, so the diff must be computed before
            // that list is cleared and refilled.
            var diffResult = DiffUtil.CalculateDiff(new StateDiffCallback(_states, newStates));

            _states.Clear();
            if (states != null)
            {
                _states.AddRange(newStates);
            }

            diffResult.DispatchUpdatesTo(this);
        }

        public override int ItemCount => _states.Count;

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (holder is EldeRex.AndroidShared.ViewHolders.IHeaderStateViewHolder headerState)
            {
                headerState.Bind(_states[position] as IHeaderState);
            }
            else if (holder is EldeRex.AndroidShared.ViewHolders.IFieldStateViewHolder fieldState)
            {
                var state = _states[position];
                var saver = _saverFactory.CreateSaver(state.StateType, state.Id);

                fieldState.Bind(state as IFieldState, saver);
            }
            else if (holder is EldeRex.AndroidShared.ViewHolders.IBindableStateViewHolder viewHolder)
            {
                viewHolder.Bind(_states[position]);
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position, IList<Java.Lang.Object> payloads)
        {
            // Only the first payload is checked. Any other payload, or none at all, falls through
            // to the base call, which does a full bind.
            if (payloads.Count > 0)
            {
                var payload = (payloads[0] as Java.Lang.String);
                if (payload != null && Convert.ToString(payload) == ErrorUpdated)
                {
                    (holder as EldeRex.AndroidShared.ViewHolders.IErrorViewHolder)?.ShowHideError();
                    return;
                }
            }

            base.OnBindViewHolder(holder, position, payloads);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            => _viewHolderFactory.CreateViewHolder((StateType)viewType, parent) as RecyclerView.ViewHolder;

        public override int GetItemViewType(int position)
            => (int)_states[position].StateType;
    }

    class StateDiffCallback : DiffUtil.Callback
    {
        private IList<IState> _oldList;
        private IList<IState> _newList;

        public StateDiffCallback(IList<IState> oldList, IList<IState> newList)
        {
            _oldList = oldList;
            _newList = newList;
        }

        public override int NewListSize => _newList.Count;

        public override int OldListSize => _oldList.Count;

        public override bool AreContentsTheSame(int oldItemPosition, int newItemPosition)
        {
            // States that implement IEquatable<IState> decide content equality themselves.
            // Otherwise equal Ids count as unchanged content, so the diff does not rebind such
            // rows.
            if (_oldList[oldItemPosition] is IEquatable<IState> oldItem
                && _newList[newItemPosition] is IEquatable<IState> newItem)
            {
                return oldItem.Equals(newItem);
            }

            return AreItemsTheSame(oldItemPosition, newItemPosition);
        }

        public override bool AreItemsTheSame(int oldItemPosition, int newItemPosition)
            => _oldList[oldItemPosition].Id == _newList[newItemPosition].Id;
    }
}
