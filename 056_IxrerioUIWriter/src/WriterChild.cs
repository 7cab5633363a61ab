using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Core.UI;
using Ixrerio.Busi.EDPL;
using Ixrerio.Data;
using static Ixrerio.Data.Access;
using Ixrerio.UI.EWD;
using Ixrerio.Busi.EstimateData;

namespace Ixrerio.UI.Writer
{
   /// <summary>
   /// Base for the pages hosted in the estimate-editing window: it positions its content on resize,
   /// focuses the control for a missing required field and holds the pending change flags.
   /// </summary>
   public class WriterChild : UserControl
   {
      #region Variables, Properties, and Delegates

      protected Busi.EDPL.EDPL _edpl;

      protected int _type;

      /// <summary>
      /// Fill is the default, so a child must set Center itself before ResizeChildren will move its
      /// first control.
      /// </summary>
      protected WriterChildSize _sizing = WriterChildSize.Fill;

      private EstChangeFlags _changes;

      private Timer _resizeTimer;

      public ContextMenu _editMenu;
      public ContextMenu _viewMenu;

      public ContextMenu _toolsMenu;

      #endregion

      #region Constructor, Dispose

      protected WriterChild()
      {
         InitializeComponent();
      }

      protected void Initialize(Busi.EDPL.EDPL edpl)
      {
         _edpl = edpl;
      }

      protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
            if (components != null)
            {
               components.Dispose();
            }

            if (_editMenu != null)
            {
               _editMenu.Dispose();
               _editMenu = null;
            }

            if (_viewMenu != null)
            {
               _viewMenu.Dispose();
               _viewMenu = null;
            }

            if (_toolsMenu != null)
            {
               _toolsMenu.Dispose();
               _toolsMenu = null;
            }

            if (_resizeTimer != null)
            {
               _resizeTimer.Tick -= new EventHandler(_resizeTimer_Tick);
               _resizeTimer.Dispose();
               _resizeTimer = null;
            }

            Resize -= new EventHandler(EstWriterChild_Resize);

            _edpl = null;
         }

         base.Dispose(disposing);
      }

      protected virtual WriterDelegates WDelegates
      {
         // Every child that calls GetAccess must override this, because the base getter always
         // throws.
         get { throw new NotSupportedException("WDelegates property not overridden in child class.  The use of the base class property is not supported."); }
      }

      #endregion

      #region Component Designer generated code
      /// <summary> 
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.Container components = null;

      /// <summary> 
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         this._resizeTimer = new System.Windows.Forms.Timer(this.components);
         this._editMenu = new System.Windows.Forms.ContextMenu();
         this._viewMenu = new System.Windows.Forms.ContextMenu();
         this._toolsMenu = new System.Windows.Forms.ContextMenu();
         this.SuspendLayout();
         // 
         // _resizeTimer
         // 
         this._resizeTimer.Tick += new System.EventHandler(this._resizeTimer_Tick);
         // 
         // EstWriterChild
         // 
         this.AutoScroll = true;
         this.Name = "WriterChild";
         this.Size = new System.Drawing.Size(600, 530);
         this.Resize += new System.EventHandler(this.EstWriterChild_Resize);
         this.ResumeLayout(false);

      }
      #endregion

      public virtual int WinID
      {
         get { return _type; }
      }

      public virtual int ClaimWinID
      {
         get { return 0; }
      }

      public virtual GroupMarks GroupMarks
      {
         get { return new GroupMarks(); }
      }

      public virtual int GrpID
      {
         get
         {
            // A group ID is reported only when exactly one group is marked; none or several marked
            // gives -1.
            int[] grpIDs = _edpl.ED.EstItemsGroupMarks.GetMarkedGrpIDs();
            return grpIDs.Length == 1 ? grpIDs[0] : -1;
         }
      }

      public virtual bool HasEditMenu
      {
         get { return false; }
      }

      public virtual EstChangeFlags Changes
      {
         get { return _changes; }
         set { _changes = value; }
      }

      public virtual void RefreshData()
      {
         // Reloading the data leaves nothing pending, so the change flags are cleared here.
         Changes = 0;
      }

      public virtual void Save(bool showMessages)
      {}

      /// <summary>
      /// Returning false reports that the child could not finish its current edit.
      /// </summary>
      public virtual bool EndEdit()
      {	// may be overridden in component classes
         /* IMPLEMENTATION GUIDELINES
			For each child, end editing / update of any steady state indicators.
			Return true if successful otherwise false.
			*/
         return true;
      }

      public virtual bool ValidateFields(ref bool useRes)
      {
         return true;
      }

      public virtual bool ValidateClaimForms(ref bool closing)
      {
         return true;
      }

      protected AccessType GetAccess()
      {
         return WDelegates.GetAccess();
      }

      #region Popups

      public virtual void PopupEdit()
      {}

      public virtual void PopupView()
      {}

      public virtual void PopupTools()
      {}
      #endregion
      #region Required Field

      public virtual void FocusReqField(Busi.RequiredField field)
      {
         // Look for a control on the current child that has the specified required field tag set to it.

         // Search the current child for a Control having the same design mode tag as the required field
         Control destCtl = MiscUI.FindVisTagCtl(this, field, true);

         if (destCtl != null)
         {
            // Found the destination Control.  Focus on it.

            destCtl.Focus();

            // If the destination Control is a Label, then attempt to go from the label to the Focused control (the control next to the label)
            // Doing it this way is easier than trying to find the control next to the label by lat/lon, etc.  In either case, the
            //  targetted 'Label' Control is not a real label, but whatever control happens to be near the label once placed.

            if (destCtl is Label)
            {
               // The tagged control may be a label beside the real input, so focus moves on in tab
               // order to the next selectable control after it.
               SelectNextControl(destCtl, true, true, true, true);	//Select ctl next to label
            }
         }
      }

      #endregion

      public virtual void CheckReqInput()
      {
         /* 
			Exposure:  Some child forms can be cancelled without giving the required fields any attention.  The FocusReqField 
			method might show the required fields right away, but for those windows that must display something else first we
			defer this until after the 'duh, this input is required' checks.  Each child may provide a CheckReqInput method
			handler, which will be called before the Estimate Writer window is relinquished to ensure that the required
			field tags get [at least once] negotiated.
			*/
      }

      /// <summary>
      /// Recalculates the auto scroll property of child windows.
      /// </summary>
      public virtual void ResizeChildren()
      {
         // This stays false in Fill mode, so filling children never get scrollbars from here.
         bool requiresAutoScroll = false;

         switch (_sizing)
         {
            case WriterChildSize.Center:
               #region Size and position centered child control.

               // We are not going to handle multiple controls (they would need to be stacked correctly)  In the current design they just center in container anyway.
               if (Controls.Count > 0)
               {
                  // Only the first control is positioned; any others are left where they are.
                  Control child = Controls[0];

                  int h = ClientRectangle.Height;
                  int w = ClientRectangle.Width;

                  // Calculate child's top based on the height of the parent.
                  if (child.Height >= h)
                  {
                     // A child at least as tall as the client area is pinned to the top and left
                     // to scrolling, instead of getting a negative top.
                     child.Top = 0;
                     requiresAutoScroll = true;
                  }
                  else
                  {
                     // Centres with a 2 pixel upward nudge; for example, a height of 530 and a
                     // child of 400 give a top of 63.
                     child.Top = ((h - child.Height) / 2) - 2;
                  }

                  // Calculate child's left based on the width of the parent.
                  if (child.Width >= w)
                  {
                     child.Left = 0;
                     requiresAutoScroll = true;
                  }
                  else
                  {
                     child.Left = ((w - child.Width) / 2) - 2;
                  }
               }
               break;

               #endregion

            case WriterChildSize.ApplyNothing:
               // The child keeps its size, position and scrolling.
               return;

            default:    //WriterChildSize.Fill
               // Fill entire area - nothing to position or determine auto scroll based off of.
               break;
         }

         // The assignment is made only on a change, so an unchanged value does not set AutoScroll
         // again.
         if (AutoScroll != requiresAutoScroll)
         {
            AutoScroll = requiresAutoScroll;
         }
      }

      #region Events

      /// <summary>
      /// Each resize restarts the timer, so a burst of resize events leads to a single
      /// ResizeChildren once the events stop.
      /// </summary>
      protected virtual void EstWriterChild_Resize(object sender, EventArgs e)
      {
         _resizeTimer.Stop();

         // Disable auto scroll to get this control's ClientRectangle.
         AutoScroll = false;

         // ClientRectangle is read later on the tick, after AutoScroll has been turned off here,
         // so the centring in ResizeChildren works from the area without scrollbars.
         _resizeTimer.Start();
      }

      private void _resizeTimer_Tick(object sender, System.EventArgs e)
      {
         // The timer is stopped first so that this tick runs only once for each burst of resizes.
         _resizeTimer.Stop();

         ResizeChildren();
      }

      #endregion
   }
}
