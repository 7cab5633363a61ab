/*
 * Holds the dialog's view-bound state on this platform. Each property setter stores its value and
 * raises PropertyChanged with the property's name, so the view can refresh, and CloseView lets the
 * view close itself when the form model asks.
 */
namespace Ixrerio.MP.EWD.Model
{
   using Core.Sys;

   using Busi.EDPL;

   using Data;
   using Data.ProjDoc;

   using Interface.ITables;

   public partial class GroupingPadFormModel
   {
      #region Definitions

      #region Delegates

      internal delegate void OnPropertyChangedDelegate(string propertyName);

      internal delegate void CloseViewDelegate();

      #endregion Delegates

      #region Events

      /// <summary>
      /// A null PropertyChanged or CloseView is allowed; OnChange and Close check for a subscriber
      /// first.
      /// </summary>
      internal event OnPropertyChangedDelegate PropertyChanged;

      internal event CloseViewDelegate CloseView;

      #endregion Events

      #region Properties

      bool _continuousAddVisible;
      public bool ContinuousAddVisible
      {
         get { return this._continuousAddVisible; }
         set
         {
            this._continuousAddVisible = value;
            this.OnChange("ContinuousAddVisible");
         }
      }

      bool _continuousAddChecked;
      /// <summary>
      /// The setter dereferences GroupPadModel, so it must not be set before the constructor has
      /// created it. The inner model gets the value before the view is notified.
      /// </summary>
      public bool ContinuousAddChecked
      {
         get { return this._continuousAddChecked; }
         set
         {
            this._continuousAddChecked = value;
            // this update has to happen all the way in the viewmodel/other layers for events like adding to a newly created group.
            this.GroupPadModel.ContinuedAdding = value;
            this.OnChange("ContinuousAddChecked");
         }
      }

      bool _cancelVisible;
      public bool CancelVisible
      {
         get { return this._cancelVisible; }
         set
         {
            this._cancelVisible = value;
            this.OnChange("CancelVisible");
         }
      }

      string _title;
      public string Title
      {
         get { return this._title; }
         set
         {
            this._title = value;
            this.OnChange("Title");
         }
      }

      string _cancelText;
      public string CancelText
      {
         get { return this._cancelText; }
         set
         {
            this._cancelText = value;
            this.OnChange("CancelText");
         }
      }

      #endregion Properties

      #endregion Definitions
   }
}
