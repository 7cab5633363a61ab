/*
 * Base dialog for property sheets, with OK and Cancel buttons and a tab control. Subclasses
 * override FormValidate, FormExit and the tab-selection hook. After loading, a one-shot timer
 * calls the selection hook once so a subclass can act after layout. OK validates and may block
 * closing, Cancel never validates, and both unhook events before closing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Telerik.Windows.Controls;
using Core.UI;


namespace Sketch.UI
{
   public partial class BasePropDlg : UIWindowBase
   {
      #region private variables
      private DispatcherTimer _focusTimer;
      /// <summary>
      /// Starts true, so OK works even when nothing was edited.
      /// </summary>
      private bool _isDirty = true; // allow OK without changes!
      #endregion private variables

      #region constructor
      public BasePropDlg()
      {
         InitializeComponent();
         WireEvents();
      }
      #endregion constructor

      #region private methods
      void WireEvents()
      {
         Loaded += new RoutedEventHandler(BasePropDlg_Loaded);
         _tabControl.SelectionChanged += _tabControl_SelectionChanged;
         _okBtn.Click += _btnOk_Click;
         _cancelBtn.Click += _btnCancel_Click;
      }
      void UnwireEvents()
      {
         // A new delegate for the same method and target still removes the earlier one, because
         // delegates compare by method and target.
         Loaded -= new RoutedEventHandler(BasePropDlg_Loaded);
         _tabControl.SelectionChanged -= _tabControl_SelectionChanged;
         _okBtn.Click -= _btnOk_Click;
         _cancelBtn.Click -= _btnCancel_Click;
      }
      private void _btnOk_Click(object sender, RoutedEventArgs e)
      {
         // The dialog closes only when FormClose agrees; a failed check leaves it open with its
         // events still wired.
         if (FormClose(true))
         {
            DialogResult = true;
            Close();
         }
      }
      private void _btnCancel_Click(object sender, RoutedEventArgs e)
      {
         if (FormClose(false))
         {
            DialogResult = false;
            Close();
         }
      }

      #region (timer) Control focus on control
      /// <summary>
      /// The timer puts the first selection call after the Loaded handler, at the next dispatcher
      /// tick.
      /// </summary>
      private void BasePropDlg_Loaded(object sender, RoutedEventArgs e)
      {
         _focusTimer = new DispatcherTimer();
         _focusTimer.Interval = TimeSpan.FromMilliseconds(1);
         _focusTimer.Tick += new EventHandler(focusTimer_Tick);
         _focusTimer.Start();
      }
      private void focusTimer_Tick(object sender, EventArgs e)
      {
         // Guards against a tick that comes after the timer has already been cleared.
         if (_focusTimer == null)
            return;

         _focusTimer.Stop();
         _focusTimer.Tick -= new EventHandler(focusTimer_Tick);
         _focusTimer = null;

         // Passes null event args, so overrides must not rely on e.
         _tabControl_SelectionChanged(this, null);
      }
      #endregion (timer) Control focus on control
      #endregion private methods

      #region private virtual methods
      protected virtual void _tabControl_SelectionChanged(object sender, RoutedEventArgs e)
      {
      }
      private bool FormClose(bool commit)
      {
         // Validation runs only on commit, with complain true so the subclass may report errors.
         if (commit && !FormValidate(true))
            return false;

         FormExit(commit);

         // Unhooked after FormExit, so the buttons and tab control no longer call this dialog once
         // it has closed.
         UnwireEvents();

         return true;
      }
      #endregion private virtual methods

      #region protected virtual methods
      protected virtual bool FormValidate(bool complain)
      {
         return true;
      }
      protected virtual void FormExit(bool commit)
      {
      }
      public bool IsDirty
      {
         get => _isDirty;
         set => _isDirty = value;
      }
      #endregion protected virtual methods
   }
}
