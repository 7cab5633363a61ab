/*
 * Gives RecyclerView note rows a custom change animation for expanding and collapsing.
 * RecordPreLayoutInformation turns a change notification whose payload carries one of the two flag
 * strings into a NoteExpansionHolderInfo. AnimateChange then asks the holder, through
 * IExpandCollapseViewHolder, for its expand or collapse AnimatorSet and starts it. A
 * NoteAnimationListener reports the end or cancellation back so the animator can dispatch the
 * finish to RecyclerView, and every other change uses DefaultItemAnimator's behaviour.
 */
using System.Collections.Generic;
using Android.Animation;
using Android.Support.V7.Widget;
using Android.Views.Animations;
using Java.Lang;
using EldeRex.Sketch;

namespace EldeRex.Items.ItemDetails.EditItemNotes
{
    public class NotesExpansionAnimator : DefaultItemAnimator, IAnimationFinishedListener
    {
        /// <summary>
        /// Payload strings an adapter passes with a change notification to request the expand or
        /// collapse animation; RecordPreLayoutInformation matches them with ToString.
        /// </summary>
        public const string ExpansionAnimationFlag = "Expand Animation";
        public const string CollapseAnimationFlag = "Collapse Animation";

        /// <summary>
        /// Animation sets keyed by view holder, cancelled in CancelAnimationIfNeeded and
        /// EndAnimations.
        /// </summary>
        private Dictionary<RecyclerView.ViewHolder, AnimationSet> _expansionAnimations;

        public NotesExpansionAnimator() {
            _expansionAnimations = new Dictionary<RecyclerView.ViewHolder, AnimationSet>();
        }

        /// <summary>
        /// Only plain change updates are inspected. The first payload naming either flag decides,
        /// and the flag travels to AnimateChange inside the returned info.
        /// </summary>
        public override ItemHolderInfo RecordPreLayoutInformation(RecyclerView.State state, RecyclerView.ViewHolder viewHolder, int changeFlags, IList<Object> payloads) {
            if(changeFlags == FlagChanged) {
                foreach(var payload in payloads) {
                    if(payload.ToString() == ExpansionAnimationFlag) {
                        return new NoteExpansionHolderInfo(ExpansionAnimationFlag).SetFrom(viewHolder, changeFlags);
                    }
                    if(payload.ToString() == CollapseAnimationFlag) {
                        return new NoteExpansionHolderInfo(CollapseAnimationFlag).SetFrom(viewHolder, changeFlags);
                    }
                }
            }

            return base.RecordPreLayoutInformation(state, viewHolder, changeFlags, payloads);
        }

        /// <summary>
        /// Returns false because the animation is started here rather than queued for
        /// RunPendingAnimations; the finish is reported later through OnStateAnimationFinished.
        /// </summary>
        public override bool AnimateChange(RecyclerView.ViewHolder oldHolder, RecyclerView.ViewHolder newHolder, ItemHolderInfo preInfo, ItemHolderInfo postInfo) {
            if(preInfo is NoteExpansionHolderInfo noteAnimatorInfo) {
                CancelAnimationIfNeeded(newHolder);
                RunExpandCollapseAnimationWithInfo(newHolder, noteAnimatorInfo);
                return false;
            }

            return base.AnimateChange(oldHolder, newHolder, preInfo, postInfo);
        }

        /// <summary>
        /// Besides the base animations, cancels every stored expansion set.
        /// </summary>
        public override void EndAnimations() {
            base.EndAnimations();
            foreach(var animationSet in _expansionAnimations.Values) {
                animationSet.Cancel();
            }
        }

        /// <summary>
        /// Called by NoteAnimationListener on end or cancel; DispatchAnimationFinished tells
        /// RecyclerView that the change animation for this holder is over.
        /// </summary>
        public void OnStateAnimationFinished(RecyclerView.ViewHolder holder) {
            DispatchAnimationFinished(holder);
        }

        /// <summary>
        /// The holder builds the AnimatorSet, and this method attaches the finish listener and
        /// starts it. An unknown flag starts nothing.
        /// </summary>
        private void RunExpandCollapseAnimationWithInfo(RecyclerView.ViewHolder newHolder, NoteExpansionHolderInfo noteAnimatorInfo) {
            var expandableViewHolder = newHolder as IExpandCollapseViewHolder;
            if(noteAnimatorInfo.UpdateFlag == ExpansionAnimationFlag) {
                var expandAnimatorSet = expandableViewHolder?.RunExpandAnimation();
                expandAnimatorSet.AddListener(new NoteAnimationListener(newHolder, this));
                expandAnimatorSet.Start();
            } else if(noteAnimatorInfo.UpdateFlag == CollapseAnimationFlag) {
                var collapseAnimatorSet = expandableViewHolder?.RunCollapseAnimation();
                collapseAnimatorSet.AddListener(new NoteAnimationListener(newHolder, this));
                collapseAnimatorSet.Start();
            }
        }

        private void CancelAnimationIfNeeded(RecyclerView.ViewHolder viewHolder) {
            if(_expansionAnimations.ContainsKey(viewHolder)) {
                _expansionAnimations[viewHolder].Cancel();
            }
        }
    }

    /// <summary>
    /// Forwards both end and cancel to the same callback, so the holder is reported finished in
    /// either case.
    /// </summary>
    public class NoteAnimationListener : Object, Animator.IAnimatorListener
    {
        private RecyclerView.ViewHolder _holder;
        private IAnimationFinishedListener _onAnimationFinishListener;

        public NoteAnimationListener(RecyclerView.ViewHolder holder, IAnimationFinishedListener onFinishListener) {
            _holder = holder;
            _onAnimationFinishListener = onFinishListener;
        }

        public void OnAnimationCancel(Animator animation) {
            _onAnimationFinishListener?.OnStateAnimationFinished(_holder);
        }

        public void OnAnimationEnd(Animator animation) {
            _onAnimationFinishListener?.OnStateAnimationFinished(_holder);
        }

        public void OnAnimationRepeat(Animator animation) { }
        public void OnAnimationStart(Animator animation) { }
    }

    /// <summary>
    /// Carries the expand or collapse flag from RecordPreLayoutInformation to AnimateChange.
    /// </summary>
    public class NoteExpansionHolderInfo : RecyclerView.ItemAnimator.ItemHolderInfo
    {
        public string UpdateFlag;

        public NoteExpansionHolderInfo(string changeFlag) {
            UpdateFlag = changeFlag;
        }
    }
}
