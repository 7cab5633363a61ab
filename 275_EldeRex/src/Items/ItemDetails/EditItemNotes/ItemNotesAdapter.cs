/*
 * Shows an item's notes as a RecyclerView list of text-note and voice-note rows, choosing the row
 * kind from each doc's Type. The adapter keeps its own copy of the docs, and UpdateItemNotesList
 * diffs that copy against a new list so row changes are animated and the shared ExpansionModel
 * shifts with them. Binding reads expansion, playback and download state from the models passed to
 * the constructor. Partial rebinds carry a Float payload for playback progress or the
 * DownloadStarted string for a loading spinner. Row view holders call back into this adapter,
 * which forwards voice-note and text-note actions to the INoteItemListener along with the doc at
 * that position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using Android.Support.V7.Util;
using Ixrerio.Busi.Transfer;
using EldeRex.Items.ItemDetails.ViewModels;

namespace EldeRex.Items.ItemDetails.EditItemNotes
{
    public class ItemNotesAdapter : RecyclerView.Adapter, IVoiceNoteViewHolderListener, ITextNoteViewHolderListener
    {
        /// <summary>
        /// Payload marker passed by the fragment when a download begins; the payload
        /// OnBindViewHolder matches it by comparing the payload's ToString() to this text.
        /// </summary>
        public const string DownloadStarted = "Download Started";

        /// <summary>
        /// Private copy of the docs: the constructor copies itemDocs, so edits to the caller's list
        /// do not reach the rows until UpdateItemNotesList is called.
        /// </summary>
        private List<TransferItemDoc> _notesList;
        private INoteItemListener _notesClickListener;
        private ExpansionModel _expansionModel;
        private Shared.Project.ItemEntry.ItemNoteDownloadModel _downloadModel;
        private VoiceNotePlayerViewModel _voiceNotePlayer;

        public ItemNotesAdapter(INoteItemListener notesClickListener, ExpansionModel expansionModel, Shared.Project.ItemEntry.ItemNoteDownloadModel downloadModel, VoiceNotePlayerViewModel voiceNotePlayer, List<TransferItemDoc> itemDocs)
        {
            _notesList = new List<TransferItemDoc>();
            _notesList.AddRange(itemDocs);
            _notesClickListener = notesClickListener;
            _expansionModel = expansionModel;
            _downloadModel = downloadModel;
            _voiceNotePlayer = voiceNotePlayer;
        }

        public void UpdateItemNotesList(List<TransferItemDoc> newNotesList)
        {
            // NoteListDiffCallback keeps a reference to _notesList itself rather than a copy, so
            // the diff must be computed here, before the list is cleared and refilled below.
            var result = DiffUtil.CalculateDiff(new NoteListDiffCallback(_notesList, newNotesList));
            // Update notesList before notifying the adapter and expansion model.
            _notesList.Clear();
            _notesList.AddRange(newNotesList);

            // Causes the list view to update animations, if any was specified
            result.DispatchUpdatesTo(this);
            // Updates Expansion Model
            result.DispatchUpdatesTo(_expansionModel);
        }

        public override int ItemCount
        {
            get
            {
                return _notesList.Count;
            }
        }

        /// <summary>
        /// Only Sound docs become voice-note rows; every other Type, known or not, is shown as a
        /// text note. Position must be within the list, because it is used as an index.
        /// </summary>
        public override int GetItemViewType(int position)
        {
            if (_notesList[position].Type == Jalterel.Core.Project.TransferItemType.Sound)
            {
                return (int)ItemNoteType.VoiceNote;
            }

            return (int)ItemNoteType.TextNote;
        }

        /// <summary>
        /// Full bind; the holder must be the class created for this view type, since a mismatched
        /// cast yields null before the bind helper uses it.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var itemType = GetItemViewType(position);
            var type = (ItemNoteType)itemType;
            var item = _notesList[position];

            switch (type)
            {
                case ItemNoteType.TextNote:
                    BindTextNoteViewHolder(holder as TextNoteViewHolder, item, position);
                    break;
                case ItemNoteType.VoiceNote:
                    BindVoiceNoteViewHolder(holder as VoiceNoteViewHolder, item, position);
                    break;
                default:
                    {
                        throw new InvalidOperationException("Could not bind view holder for note type: " + itemType);
                    }
            }
        }

        /// <summary>
        /// Only the first payload is inspected. Any other payload, such as the expand and collapse
        /// strings, falls through to base, which performs a full bind via the two-argument
        /// overload.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position, IList<Java.Lang.Object> payloads)
        {
            // The holder is bound to an item with a playback payload.
            if (payloads.Count > 0 && payloads.First() is Java.Lang.Float percent)
            {
                (holder as VoiceNoteViewHolder)?.UpdatePlaybackProgress(percent.FloatValue());
                return;
            }

            // The holder is bound to an item with a download update payload.
            if (payloads.Count > 0 && (payloads.First()).ToString() == DownloadStarted)
            {
                (holder as VoiceNoteViewHolder)?.SetLoading(true);
                return;
            }

            // Everything from here is a full binding.
            base.OnBindViewHolder(holder, position, payloads);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var type = (ItemNoteType)viewType;

            switch (type)
            {
                case ItemNoteType.TextNote:
                    {
                        return CreateTextNoteViewHolder(parent);
                    }
                case ItemNoteType.VoiceNote:
                    {
                        return CreateVoiceNoteViewHolder(parent);
                    }
                default:
                    {
                        throw new InvalidOperationException("Could not create view holder for note type: " + viewType);
                    }
            }
        }

        /// <summary>
        /// The float is boxed to a Java.Lang.Float payload, so only the progress bar is updated
        /// rather than the whole row being rebound.
        /// </summary>
        public void UpdateVoiceNoteProgress(int position, float percent)
        {
            NotifyItemChanged(position, percent);
        }

        #region Voice Note View Holder Methods

        private RecyclerView.ViewHolder CreateVoiceNoteViewHolder(ViewGroup parent)
        {
            return new VoiceNoteViewHolder(LayoutInflater.From(parent.Context)
                .Inflate(Resource.Layout.vwh_VoiceNote, parent, false) as ViewGroup, this);
        }

        /// <summary>
        /// Holders are reused, so every piece of row state is set on each bind. That includes
        /// progress, which is reset to 0 when this row is not the active one.
        /// </summary>
        private void BindVoiceNoteViewHolder(VoiceNoteViewHolder holder, TransferItemDoc item, int position)
        {
            holder.UpdateTitleText(item.ItemSound?.Desc);

            if (_expansionModel.IsExpanded(position))
            {
                holder.SetExpandedState();
            }
            else
            {
                holder.SetCollapseState();
            }

            // The active row is matched by position here, while the playing state further down is
            // matched by the doc itself.
            if (_voiceNotePlayer.IsVoiceNoteActive && position == _voiceNotePlayer.ActiveVoiceNotePosition)
            {
                holder.UpdatePlaybackProgress(_voiceNotePlayer.Progress);
            }
            else
            {
                holder.UpdatePlaybackProgress(0);
            }

            holder.SetLoading(_downloadModel.IsDownloadingVoiceNote(item));
            holder.SetTimeStamp(item.DateTimeStamp.DateTime);
            // The row is treated as having its audio when no download is needed.
            holder.HasVoiceNote(!_downloadModel.IsVoiceNoteDownloadNeeded(item));

            // Sets the play button to pause if the voiceNote is equal to the activeVoiceNote and is playing audio.
            if (_voiceNotePlayer.IsEqualToActiveVoiceNote(item) && _voiceNotePlayer.IsPlaying)
            {
                holder.UpdatePlayingState(true);
                return;
            }

            holder.UpdatePlayingState(false);
        }

        #endregion

        #region Text Note View Holder Methods

        private RecyclerView.ViewHolder CreateTextNoteViewHolder(ViewGroup parent)
        {
            return new TextNoteViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.vwh_TextNote, parent, false), this);
        }

        private void BindTextNoteViewHolder(TextNoteViewHolder holder, TransferItemDoc item, int position)
        {
            holder.UpdateNoteText(item.ItemNote?.Text);
            holder.SetExpandedState(_expansionModel.IsExpanded(position));
        }

        #endregion

        #region Listener Methods

        /// <summary>
        /// Flips the state in the shared ExpansionModel and then notifies. The payload strings are
        /// not matched by the payload bind, so the row is fully rebound and picks up the new state
        /// from the model.
        /// </summary>
        private void UpdateExpansionState(int position)
        {
            if (_expansionModel.IsExpanded(position))
            {
                _expansionModel.SetCollapsed(position);
                NotifyItemChanged(position, "Collapse Animation");
            }
            else
            {
                _expansionModel.SetExpanded(position);
                NotifyItemChanged(position, "Expand Animation");
            }
        }

        /// <summary>
        /// Out-of-range positions are ignored, because the expansion model and list are both
        /// indexed by them.
        /// </summary>
        public void ToggleItemExpansionState(int position)
        {
            if (position < 0 || position >= _notesList.Count())
            {
                return;
            }
            UpdateExpansionState(position);
        }

        public void DeleteItemClick(int position)
        {
            // GetItemViewType indexes the list, so an out-of-range position, for example from a
            // row being removed, is ignored before it is called.
            if (position < 0 || position >= _notesList.Count)
            {
                return;
            }
            var type = (ItemNoteType)GetItemViewType(position);

            if (type == ItemNoteType.TextNote)
            {
                return;
            }
            else if (type == ItemNoteType.VoiceNote)
            {
                _notesClickListener?.DeleteVoiceNote(position, _notesList[position]);
            }
        }

        /// <summary>
        /// Text-note rows ignore edit clicks; only voice notes are forwarded together with their
        /// doc.
        /// </summary>
        public void EditItemClick(int position)
        {
            var type = (ItemNoteType)GetItemViewType(position);

            if (type == ItemNoteType.TextNote)
            {
                return;
            }
            else if (type == ItemNoteType.VoiceNote)
            {
                _notesClickListener?.EditVoiceNote(position, _notesList[position]);
            }
        }

        /// <summary>
        /// Forwards play/pause to the listener, which chooses between download, toggle and a fresh
        /// play.
        /// </summary>
        public void ChangePlayBack(int position)
        {
            _notesClickListener?.ChangePlayBackVoiceNote(position, _notesList[position]);
        }

        /// <summary>
        /// The seek percentage passes through unchanged with the voice note's doc.
        /// </summary>
        public void SeekBarChange(int position, float percent)
        {
            _notesClickListener?.ChangePlayBackProgress(position, _notesList[position], percent);
        }

        /// <summary>
        /// Pauses the player directly when the user starts dragging, without going through the
        /// listener.
        /// </summary>
        public void SeekStarted()
        {
            _voiceNotePlayer?.PauseVoiceNote();
        }

        /// <summary>
        /// Out-of-range positions are ignored; otherwise the text note's doc goes to the listener.
        /// </summary>
        public void OnTextItemClick(int position)
        {
            if (position < 0 || position >= _notesList.Count())
            {
                return;
            }

            _notesClickListener?.TextNoteClicked(_notesList[position]);
        }

        #endregion
    }

    #region NoteListDiffCallback

    /// <summary>
    /// DiffUtil callback over the adapter's current list and an incoming list. Because both are
    /// held by reference, the diff must run before either list is changed.
    /// </summary>
    class NoteListDiffCallback : DiffUtil.Callback
    {
        private List<TransferItemDoc> _oldList;
        private List<TransferItemDoc> _newList;

        public NoteListDiffCallback(List<TransferItemDoc> oldList, List<TransferItemDoc> newList)
        {
            _oldList = oldList;
            _newList = newList;
        }

        public override int NewListSize => _newList.Count;

        public override int OldListSize => _oldList.Count;

        /// <summary>
        /// Rows match only if Type, sound description, RefItemID, note text and timestamp ticks are
        /// all equal. For example, two docs that differ only in DateTimeStamp compare unequal, so
        /// the row's time is refreshed.
        /// </summary>
        public override bool AreContentsTheSame(int oldItemPosition, int newItemPosition)
        {
            var oldItem = _oldList[oldItemPosition];
            var newItem = _newList[newItemPosition];

            if (oldItem.Type != newItem.Type)
            {
                return false;
            }

            if (oldItem.ItemSound?.Desc != newItem.ItemSound?.Desc || oldItem.RefItemID != newItem.RefItemID)
            {
                return false;
            }

            if (oldItem.ItemNote?.Text != newItem.ItemNote?.Text)
            {
                return false;
            }

            // Checks if the time stamp is the same in order to update the time view.
            if (oldItem.DateTimeStamp.Ticks != newItem.DateTimeStamp.Ticks)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Identity uses the same full comparison, so DiffUtil reports an edited note as a removal
        /// plus an insertion rather than as a change.
        /// </summary>
        public override bool AreItemsTheSame(int oldItemPosition, int newItemPosition)
        {
            return AreContentsTheSame(oldItemPosition, newItemPosition);
        }
    }

    #endregion
}
