/*
 * Adds hooks around input and resizing to a grid control. A mouse-down goes first to PreMouseDown
 * subscribers, and any of them can cancel the grid's own handling. A key press is handled by the
 * grid first and then passed to PostKeyPress. Double clicks are swallowed. Resizing can be
 * switched off with SuspendResize; otherwise PreResize fires, and the base resize runs between
 * BeginUpdate and EndUpdate on the keyboard focus view.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Card;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

using Ixrerio.UI.Global;

namespace XV.UI
{
   public class PowerGridPreMouseEventArgs : MouseEventArgs
   {

      /// <summary>
      /// A PreMouseDown subscriber sets this to true to stop the grid's own mouse-down processing.
      /// </summary>
      public bool Handled;

      /// <summary>
      /// Copies the button, click count, position and wheel delta from the original arguments.
      /// </summary>
      public PowerGridPreMouseEventArgs(MouseEventArgs e)
         : base(e.Button, e.Clicks, e.X, e.Y, e.Delta)
      {
      }

   }

   public class PowerGridInternal : DevExpress.XtraGrid.GridControl
   {

      #region Properties

      /// <summary>
      /// While true, OnResize returns at once, so both PreResize and the base layout are skipped.
      /// </summary>
      private bool _suspendResize;

      #endregion

      #region Events

      [System.ComponentModel.Category("Mouse")]
      public event PowerGridPreMouseEventHandler PreMouseDown;

      [System.ComponentModel.Category("Key")]
      public event KeyPressEventHandler PostKeyPress;

      [System.ComponentModel.Category("Resize")]
      public event EventHandler PreResize;

      #endregion

      #region Thin Layer

      public void SuspendResize(bool suspend)
      {
         _suspendResize = suspend;
      }

      #endregion

      #region MouseEvent

      protected override void OnMouseDown(MouseEventArgs e)
      {
         // Copying the delegate to a local keeps the null check and the call on the same delegate,
         // even if a subscriber is removed in between.
         PowerGridPreMouseEventHandler preMouseDown = PreMouseDown;
         if (preMouseDown != null)
         {
            PowerGridPreMouseEventArgs pe = new PowerGridPreMouseEventArgs(e);
            preMouseDown(this, pe);
            // All subscribers share one args object, so any one of them that sets Handled cancels
            // base handling for the click.
            if (pe.Handled)
            {
               return;
            }
         }

         base.OnMouseDown(e);
      }

      protected override void OnDoubleClick(EventArgs e)
      {
        /* Don't allow normal processing of double click */
      }

      #endregion

      #region KeyEvents

      protected override void OnKeyPress(KeyPressEventArgs e)
      {
         // The base runs first, so PostKeyPress handlers see the key after the grid has processed
         // it.
         base.OnKeyPress(e);

         KeyPressEventHandler postKey = PostKeyPress;
         if (postKey != null)
         {
            postKey(this, e);
         }
      }

      #endregion

      #region Overrides

      protected override void OnResize(EventArgs e)
      {
         if(_suspendResize) return;
         
         EventHandler preResize = PreResize;
         if (preResize != null)
         {
            preResize(this, e);
         }

         // The base resize is batched inside an update block, so the view repaints once after
         // layout.
         base.KeyboardFocusView.BeginUpdate();

         base.OnResize(e);

         base.KeyboardFocusView.EndUpdate();
      }

      #endregion

   }


}
