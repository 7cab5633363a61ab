/*
 * Drives a grouping pad dialog by building a GroupingPadModel, hooking four of its events to
 * responder methods here, and relaying those events to this class's own events for outside
 * subscribers. The Start methods set the title and the cancel button first, then reset the inner
 * model and put it into adding, editing or grouping mode. DialogResult starts as true. When
 * continuous adding is shown and checked, it is cleared to null, so a finished add or edit keeps
 * the dialog open; otherwise the dialog closes through CloseView. A responder with no outside
 * subscriber falls back to a fixed answer.
 */
namespace Ixrerio.MP.EWD.Model
{
   using System;
   using System.Collections.Generic;

   using Core.Sys;

   using Busi.EDPL;

   using Data;
   using Data.ProjDoc;
   using Data.Res;

   using Interface.ITables;

   public partial class GroupingPadFormModel : IModel
   {
      #region Properties

      public GroupingPadModel GroupPadModel { get; set; }

      #endregion Properties

      #region Public Fields

      public bool IsInitialized { get; private set; }

      private bool? _dialogResult;
      public bool? DialogResult
      {
         get { return this._dialogResult; }
         internal set { this._dialogResult = value; }
      }

      #endregion Public Fields

      #region Constructors

      /// <summary>
      /// GroupPadModel is created only after SetCancelBtnText runs. That call is harmless here
      /// because it reads ContinuousAddChecked but sets nothing that touches GroupPadModel.
      /// </summary>
      public GroupingPadFormModel(EDPL edpl, bool readOnly, List<CoverageDataRow> coverages, IGroupCode grpCodeTbl, DefaultGroupSizesDoc sizesDoc, bool isExpressView)
      {
         // on some workflow paths, we need to know if we've set dialog result to yes before checking dialog result in Xaml, because we don't want to reset it to null
         DialogResult = true;

         this.SetCancelBtnText();

         this.GroupPadModel = new GroupingPadModel(edpl, readOnly, coverages, grpCodeTbl, sizesDoc, isExpressView);

         // The events are wired only after the inner model exists; IsInitialized turns true only
         // at the end of this step.
         this.InitializeGroupPadModel();
      }

      private void InitializeGroupPadModel()
      {
         this.GroupPadModel.GroupingsEdited += this.GroupingPadGroupingsEdited;
         this.GroupPadModel.GroupingStateChangedToAdding += this.GroupingPadGroupingStateChangedToAdding;
         this.GroupPadModel.GroupingStateChangedToEditing += this.GroupingPadGroupingStateChangedToEditing;
         this.GroupPadModel.EditCancelButtonClicked += this.GroupingPadEditCancelButtonClicked;

         this.IsInitialized = true;
      }

      #endregion Constructors

      #region Events

      public event Action<GroupingItem[], GroupingAddMethod, Action<bool>> GroupingsAdded;

      public event Func<GroupingItem[], bool> GroupingsEdited;

      public event Func<GroupingPadButtonsState> GroupingStateChangedToAdding;

      public event Func<bool> GroupingStateChangedToEditing;

      public event Func<bool> CanChangeNode;

      public event Func<GroupingItem[], bool> GroupingsGrouped;

      public event Action<GroupingNotification> GroupingNotify;

      #endregion Events

      #region Private Methods

      /// <summary>
      /// Clearing DialogResult is what makes CloseIfResultIsSet skip closing. For example, if
      /// ContinuousAddVisible and ContinuousAddChecked are both true, the result becomes null, a
      /// successful add does not close the dialog, and the user can add again.
      /// </summary>
      private void SetResult()
      {
         if (this.ContinuousAddVisible && this.ContinuousAddChecked)
         {
            this.DialogResult = null;
         }
      }

      #endregion Private Methods

      #region Public Methods

      public void StartAdding()
      {
         this.StartAdding(this.ContinuousAddChecked);
      }

      /// <summary>
      /// Cancel reads Done during continuous adding, because Cancel then ends a run of adds.
      /// Resetting the inner model before StartAdding clears any earlier edit or grouping state.
      /// </summary>
      public void StartAdding(bool isContinuousAdd)
      {
         this.Title = RS.NEW_GRP;
         if (isContinuousAdd)
         {
            this.CancelText = RS.DONE;
         }
         else
         {
            this.CancelText = RS.CANCEL;
         }
         this.ContinuousAddVisible = true;
         this.CancelVisible = true;
         this.GroupPadModel.ResetState();
         this.GroupPadModel.StartAdding(isContinuousAdd);
      }

      /// <summary>
      /// Editing hides both the continuous add option and the cancel button, so SetResult never
      /// clears the result here and a successful edit always closes.
      /// </summary>
      public void StartEditing(GroupingItem[] items)
      {
         this.Title = RS.EDIT_GRP;
         this.ContinuousAddVisible = false;
         this.CancelVisible = false;
         this.GroupPadModel.ResetState();
         this.GroupPadModel.StartEditing(items);
      }

      public void StartGrouping()
      {
         this.Title = RS.ADD_GRP;
         this.ContinuousAddVisible = false;
         this.CancelVisible = false;
         this.GroupPadModel.ResetState();
         this.GroupPadModel.StartGrouping();
      }

      #endregion Public Methods

      #region Delegation

      private void Close()
      {
         if (this.CloseView != null)
            this.CloseView();
      }

      private void OnChange(string propName)
      {
         if (this.PropertyChanged != null)
            this.PropertyChanged(propName);
      }

      internal void BtnCancelClick()
      {
         // False, not null, so the caller can tell a cancel apart from a finished add.
         this.DialogResult = false;
         this.Close();
      }

      #endregion Delegation

      #region GroupingPad Event Subscription Responders

      internal void GroupingPadEditCancelButtonClicked()
      {
         this.Close();
      }

      internal void GroupingPadGroupingsAdded(GroupingItem[] items, GroupingAddMethod wayToAdd, [NotNull] Action<bool> onComplete)
      {
         // SetResult runs before the subscriber, so the close check inside the callback already
         // sees the continuous-add choice. onComplete gets the subscriber's outcome whether or not
         // the dialog closes.
         this.SetResult();

         if (this.GroupingsAdded != null)
         {
            this.GroupingsAdded(
               items,
               wayToAdd,
               added =>
               {
                  if (added)
                  {
                     this.CloseIfResultIsSet();
                  }
                  onComplete.RunAction(added);
               });
         }
         else
         {
            // With no subscriber the dialog still closes unless continuous adding cleared the
            // result, and the caller is told nothing was added.
            this.CloseIfResultIsSet();
            onComplete.RunAction(false);
         }
      }

      internal bool GroupingPadGroupingsEdited(GroupingItem[] item)
      {
         // Both branches call SetResult before the close check; the edit is reported as failed
         // when no one handles it.
         if (this.GroupingsEdited != null)
         {
            this.SetResult();

            bool hasEdited = this.GroupingsEdited(item);

            if (hasEdited)
            {
               this.CloseIfResultIsSet();
            }

            return hasEdited;
         }
         else
         {
            this.SetResult();
            this.CloseIfResultIsSet();

            return false;
         }
      }

      private void CloseIfResultIsSet()
      {
         if (this.DialogResult != null)
         {
            this.Close();
         }
      }

      internal GroupingPadButtonsState GroupingPadGroupingStateChangedToAdding()
      {
         if (this.GroupingStateChangedToAdding != null)
         {
            return this.GroupingStateChangedToAdding();
         }

         // With no subscriber every pad button is turned off.
         return GroupingPadButtonsState.AllOff;
      }

      internal bool GroupingPadGroupingStateChangedToEditing()
      {
         return (this.GroupingStateChangedToEditing != null && this.GroupingStateChangedToEditing())
            ;
      }

      internal void SetCancelBtnText()
      {
         // Continuous adding shows Done instead of Cancel, matching StartAdding; nothing changes
         // while the cancel button is hidden.
         if (this.CancelVisible)
         {
            this.CancelText = (this.ContinuousAddChecked ? Core.Data.Res.RS.XACTNET_DONE : RS.CANCEL);
         }
      }

      internal bool GroupingPadCanChangeNode()
      {
         // A node may change freely unless a subscriber says no.
         return ((this.CanChangeNode == null) || this.CanChangeNode());
      }

      internal bool GroupingPadGroupingsGrouped(GroupingItem[] items)
      {
         // With no subscriber, grouping is reported as not done.
         return (this.GroupingsGrouped != null && this.GroupingsGrouped(items))
            ;
      }

      internal void GroupingPadGroupingNotify(GroupingNotification notification)
      {
         if (this.GroupingNotify != null) this.GroupingNotify(notification);
      }

      #endregion
   }
}
