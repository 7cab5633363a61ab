/*
 * Hosts a vertical stack of RoomSelectorItem rows, one per room type, and reads and writes each
 * row's four size counts and quality text by a string key. The designer-built template controls
 * stay visible only until the first AddRoomSelectorItem call removes them. After that, each new
 * row is placed directly under the previous one, and the control's height is reset to the sum of
 * all row heights. Every key-based accessor goes through GetRoomSelectorItemByKey, which returns
 * the first row whose key matches. Row change events are re-raised as RoomSelectorChanged, and row
 * focus is re-raised as this control's GotFocus.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using XV.UI.Residential;
using Core.Data.Estimation;
using Core.Sys;
using Core.UI;

namespace XV.UI.Residential
{
   [System.ComponentModel.DesignerCategoryAttribute("code")]
   public class RoomSelector : UserControl
   {
      #region const
      /// <summary>
      /// Spinner maximum for room types not listed in SetMaxRoomValue; the listed types get the
      /// higher value below.
      /// </summary>
      private const int MAX_ROOMS_STANDARD_DEFAULT = 10;
      private const int MAX_ROOMS_HIGH_NUMBER_DEFAULT = 20;
      #endregion

      #region private var

      protected System.Windows.Forms.Label _lblRoomType;
      protected System.Windows.Forms.Label _lblMedium;
      protected System.Windows.Forms.Label _lblLarge;
      protected System.Windows.Forms.Label _lblExtraLarge;
      protected System.Windows.Forms.Label _lblQuality;
      private System.ComponentModel.Container components;
      private bool _allowQuality;
      private string _defaultQuality;
      /// <summary>
      /// True until the first AddRoomSelectorItem call removes the designer template controls, so
      /// that removal runs only once.
      /// </summary>
      private bool _firstTimeFlag;
      protected Core.UI.AsymSpinner2 _upDownSmall;
      protected Core.UI.AsymSpinner2 _upDownMedium;
      protected Core.UI.AsymSpinner2 _upDownLarge;
      protected Core.UI.AsymSpinner2 _upDownExtraLarge;
      public System.Windows.Forms.ComboBox _cmbQuality;
      protected System.Windows.Forms.Label _lblSmall;
      protected System.Windows.Forms.LinkLabel _lblDetail;
      #endregion

      private RoomSelectorItem _newRoomSelectorItem;
      /// <summary>
      /// Rows in insertion order; this order sets the vertical layout and decides which ROOM row
      /// counts as first or second in SetRoomItemAllowMixedQuality.
      /// </summary>
      public List<RoomSelectorItem> _roomSelectorItemArray = new List<RoomSelectorItem>();
      /// <summary>
      /// The ordinal values 0 to 3 index roomSizeUINames and serve as the size codes accepted by
      /// IncrementValueByKeyAndSize and GetValueByKeyAndSize.
      /// </summary>
      public enum ROOM_SIZES
      {
         SMALL,
         MEDIUM,
         LARGE,
         EXTRA_LARGE
      }

      public RoomSelector()
      {
         this.SetStyle(ControlStyles.OptimizedDoubleBuffer
            | ControlStyles.UserPaint
            | ControlStyles.AllPaintingInWmPaint, true);

         /// This call is required by the Windows.Forms Designer.
         InitializeComponent();

         // Runs after InitializeComponent, so the designer-created child controls already exist
         // when this control is passed in.
         LanguageReplacer.Replace(this);

         _firstTimeFlag = true;
         _newRoomSelectorItem = new RoomSelectorItem();
      }

      /// <summary>
      /// Will persist whether or not the Quality ComboBox is visible.
      /// </summary>
      public bool AllowQuality
      {
         set
         {
            this._allowQuality = value;

            // Only a false value changes the UI, by hiding the label. Rows copy the flag only when
            // AddRoomSelectorItem creates them, so set it before adding rows.
            if ( !value )
            {
               this._lblQuality.Visible = false;
            }
         }
         get
         {
            return this._allowQuality;
         }
      }

      /// <summary>
      /// Will persist the quality value selected if AllowQuality is true.
      /// </summary>
      public string DefaultQuality
      {
         set
         {
            this._defaultQuality = value;
         }
         get
         {
            return this._defaultQuality;
         }
      }

      public void SetEnabled ( bool enabled )
      {
         for ( int i = _roomSelectorItemArray.Count, cInd = 0; cInd < i; ++cInd )
         {
            RoomSelectorItem roomSelectorItem = _roomSelectorItemArray[cInd] as RoomSelectorItem;
            roomSelectorItem.SetEnabled( enabled );
         }
      }

      public void SetDefaultQuality ( string defaultQuality )
      {
         // The stored default reaches rows added later through AddRoomSelectorItem; the loop
         // updates rows that already exist.
         this.DefaultQuality = defaultQuality;

         for ( int i = _roomSelectorItemArray.Count, cInd = 0; cInd < i; ++cInd )
         {
            RoomSelectorItem roomSelectorItem = _roomSelectorItemArray[cInd] as RoomSelectorItem;
            roomSelectorItem.DefaultQuality = defaultQuality;
            // Also sets the combo text, so existing rows show the new quality at once instead of
            // only storing it.
            roomSelectorItem._cmbQuality.Text = defaultQuality;
         }
      }

      public void ClearRoomSelectorValues()
      {
         // Resets every size count to zero but keeps the rows, their keys and their quality text.
         for ( int i = 0; i < this._roomSelectorItemArray.Count; ++i )
         {
            RoomSelectorItem roomSelectorItem = _roomSelectorItemArray[i];
            roomSelectorItem.SmallValue = 0;
            roomSelectorItem.MediumValue = 0;
            roomSelectorItem.LargeValue = 0;
            roomSelectorItem.ExtraLargeValue = 0;
         }
      }

      /// <summary>
      /// roomSizeUINames needs at least four entries, indexed by ROOM_SIZES. A key that is already
      /// present adds nothing and leaves the layout unchanged.
      /// </summary>
      public void AddRoomSelectorItem ( string roomTypeText, string key, [NotNull] string[] roomSizeUINames, [NotNull] string[] roomQualityUINames, string qualityText, bool areLabelsVisible, GroupingType roomType )
      {
         bool roomSelectorItemExists = false;

         if ( _firstTimeFlag )
         {
            // The template controls from InitializeComponent are detached so that only the
            // dynamically added rows remain visible.
            this.Controls.Remove( _lblRoomType );
            this.Controls.Remove( _lblSmall );
            this.Controls.Remove( _lblMedium );
            this.Controls.Remove( _lblLarge );
            this.Controls.Remove( _lblExtraLarge );
            this.Controls.Remove( _lblQuality );
            this.Controls.Remove( _upDownSmall );
            this.Controls.Remove( _upDownMedium );
            this.Controls.Remove( _upDownLarge );
            this.Controls.Remove( _upDownExtraLarge );
            this.Controls.Remove( _cmbQuality );
            this.Controls.Remove( _lblDetail );

            _firstTimeFlag = false;
         }

         // The scan runs to the end even after a match; it only records whether any row already
         // has this key.
         for ( int i = 0; i < _roomSelectorItemArray.Count; ++i )
         {
            RoomSelectorItem roomSelectorItem = _roomSelectorItemArray[i] as RoomSelectorItem;
            if ( roomSelectorItem.Key == key )
            {
               roomSelectorItemExists = true;
            }
         }

         if ( !roomSelectorItemExists )
         {
            RoomSelectorItem col = new RoomSelectorItem();
            _roomSelectorItemArray.Add( col );

            // The row is added to the list before its properties are set, so the Count - 2 lookup
            // below finds the previous row.
            this.Controls.Add( col );

            col.Tag = roomType;
            col.TextRoomType = roomTypeText;
            col.Key = key;
            col.TextSmall = roomSizeUINames[( int )ROOM_SIZES.SMALL];
            col.TextMedium = roomSizeUINames[( int )ROOM_SIZES.MEDIUM];
            col.TextLarge = roomSizeUINames[( int )ROOM_SIZES.LARGE];
            col.TextExtraLarge = roomSizeUINames[( int )ROOM_SIZES.EXTRA_LARGE];
            col.AllowQuality = this.AllowQuality;
            col.DefaultQuality = this.DefaultQuality;
            // For example, GroupingType.Bed sets the spinner maximum to 20, and any unlisted type
            // sets it to 10.
            SetMaxRoomValue( col, roomType );
            col.InitQualityComboBox( roomQualityUINames );
            col.TextQuality = qualityText;
            col.LabelsVisible = areLabelsVisible;
            this.RegisterRoomSelectorItemEvents( col );

            // position items so controls appear to scroll up
            if ( this._roomSelectorItemArray.Count > 1 )
            {
               // The new row is last in the list, so index Count - 2 is the row above it. With
               // three rows, row 2 goes below row 1. The first row keeps its default Top.
               RoomSelectorItem itemAbove = (( RoomSelectorItem )this._roomSelectorItemArray[this._roomSelectorItemArray.Count - 2]);
               col.Top = itemAbove.Bottom;
            }

            // The height is recomputed from all rows rather than incremented. For example, three
            // rows of 24 px each give a control height of 72.
            int height = 0;
            for ( int i = 0; i < this._roomSelectorItemArray.Count; ++i )
            {
               RoomSelectorItem rrowitem = ( RoomSelectorItem )this._roomSelectorItemArray[i];
               height += rrowitem.Height;
            }

            this.Height = height;
         }
      }

      /// <summary>
      /// Starts from the standard maximum and raises it only for the listed grouping types, then
      /// pushes the result to the row's spinners.
      /// </summary>
      private static void SetMaxRoomValue ( [NotNull] RoomSelectorItem roomSelectorItem, GroupingType roomType )
      {
         int numTextRooms = MAX_ROOMS_STANDARD_DEFAULT;

         switch ( roomType )
         {
         case GroupingType.Bed:
         case GroupingType.Bathroom:
         case GroupingType.FAH_BATH:
         case GroupingType.GUEST_BATH:
         case GroupingType.POWDER_RM:
         case GroupingType.FLOOR_PLAN_ROOMS:
         case GroupingType.WHOLE_HOUSE_ROOMS:
            numTextRooms = MAX_ROOMS_HIGH_NUMBER_DEFAULT;
            break;
         default:  // normal
            break;
         }

         roomSelectorItem.SetSpinnerMax( numTextRooms );
      }

      public void SetRoomItemAllowMixedQuality ( GroupingType roomType, bool allowMixedQuality )
      {
         // Passing false targets the first ROOM row.
         SetRoomItemAllowMixedQuality( roomType, allowMixedQuality, false );
      }

      /// <summary>
      /// ROOM may tag several rows, so the first ROOM row is chosen when isFamilyRoom is false and
      /// the second when it is true; any other type updates the first row tagged with it. The loop
      /// stops after one row is updated. For example, with rows Bed, ROOM, ROOM and isFamilyRoom
      /// true, the first ROOM row reaches count 1 and is skipped, and the second reaches count 2
      /// and is updated. If nothing matches, nothing changes.
      /// </summary>
      public void SetRoomItemAllowMixedQuality ( GroupingType roomType, bool allowMixedQuality, bool isFamilyRoom ) 
      {
         int typeCount = 0;
         bool roomFound = false;
         GroupingType type;
         
         foreach ( RoomSelectorItem row in _roomSelectorItemArray )
         {
            // Rows whose Tag is not a GroupingType are skipped but are still counted by the loop.
            if ( row.Tag is GroupingType ) 
            {
               type = (GroupingType)row.Tag;

               if ( roomType == GroupingType.ROOM && type == GroupingType.ROOM ) 
               {
                  typeCount++;

                  switch ( typeCount ) 
                  {
                     case 1 :
                     
                        if ( isFamilyRoom )
                           break;

                        roomFound = true;
                        row.AllowMixedQuality = allowMixedQuality;
                        break;
                  
                     case 2 :
                     
                        if ( !isFamilyRoom )
                           break;

                        roomFound = true;
                        row.AllowMixedQuality = allowMixedQuality;
                        break;

                     default:
                        break;
                  }
               }
               else if ( type == roomType )
               {
                  roomFound = true;
                  row.AllowMixedQuality = allowMixedQuality;
               }
            }

            if ( roomFound )
               break;
         }
      }

      /// <summary>
      /// An unknown key returns 0, which looks the same as a known row with no small rooms; the
      /// three getters below behave the same way.
      /// </summary>
      public int GetSmallRoomValueByKey ( string key )
      {
         RoomSelectorItem key_o = GetRoomSelectorItemByKey( key );

         if ( key_o != null )
         {
            return key_o.SmallValue;
         }

         return 0;
      }

      public int GetMediumRoomValueByKey ( string key )
      {
         RoomSelectorItem key_o = GetRoomSelectorItemByKey( key );

         if ( key_o != null )
         {
            return key_o.MediumValue;
         }

         return 0;
      }

      public int GetLargeRoomValueByKey ( string key )
      {
         RoomSelectorItem key_o = GetRoomSelectorItemByKey( key );

         if ( key_o != null )
         {
            return key_o.LargeValue;
         }

         return 0;
      }

      public int GetExtraLargeRoomValueByKey ( string key )
      {
         RoomSelectorItem key_o = GetRoomSelectorItemByKey( key );

         if ( key_o != null )
         {
            return key_o.ExtraLargeValue;
         }

         return 0;
      }

      public int GetTotalRoomCount ( string key )
      {
         // The key must exist; otherwise the lookup returns null and the call throws
         // NullReferenceException.
         RoomSelectorItem roomSelectorItem = GetRoomSelectorItemByKey( key );
         return roomSelectorItem.GetTotalRoomCount();
      }

      public int GetTotalRoomCountForAllRoomSelectorItems()
      {
         int roomCount = 0;

         // Sums each row's own total. With no rows, the result is 0.
         for ( int i = _roomSelectorItemArray.Count, cInd = 0; cInd < i; ++cInd )
         {
            RoomSelectorItem roomSelectorItem = _roomSelectorItemArray[cInd] as RoomSelectorItem;
            roomCount += roomSelectorItem.GetTotalRoomCount();
         }

         return roomCount;
      }

      /// <summary>
      /// An unknown key or a size outside 0 to 3 changes nothing. For example, size 2 with
      /// roomCount 3 adds 3 to LargeValue.
      /// </summary>
      public void IncrementValueByKeyAndSize ( string key, int size, int roomCount )
      {
         RoomSelectorItem roomSelectorItem = GetRoomSelectorItemByKey( key );

         if ( roomSelectorItem != null )
         {
            switch ( size )
            {
            case ( int )ROOM_SIZES.SMALL:
               roomSelectorItem.SmallValue += roomCount;
               break;
            case ( int )ROOM_SIZES.MEDIUM:
               roomSelectorItem.MediumValue += roomCount;
               break;
            case ( int )ROOM_SIZES.LARGE:
               roomSelectorItem.LargeValue += roomCount;
               break;
            case ( int )ROOM_SIZES.EXTRA_LARGE:
               roomSelectorItem.ExtraLargeValue += roomCount;
               break;
            }
         }
      }

      /// <summary>
      /// Returns -1 only for an unknown key, so callers can tell a missing row from a zero count. A
      /// known key with an out-of-range size returns 0.
      /// </summary>
      public int GetValueByKeyAndSize ( string key, int size )
      {
         RoomSelectorItem roomSelectorItem = GetRoomSelectorItemByKey( key );

         if ( roomSelectorItem != null )
         {
            int roomCount = 0;

            switch ( size )
            {
            case ( int )ROOM_SIZES.SMALL:
               roomCount = roomSelectorItem.SmallValue;
               break;
            case ( int )ROOM_SIZES.MEDIUM:
               roomCount = roomSelectorItem.MediumValue;
               break;
            case ( int )ROOM_SIZES.LARGE:
               roomCount = roomSelectorItem.LargeValue;
               break;
            case ( int )ROOM_SIZES.EXTRA_LARGE:
               roomCount = roomSelectorItem.ExtraLargeValue;
               break;
            }
            return roomCount;
         }

         return -1;
      }

      public string GetQualityComboBoxItemByKey ( string key )
      {
         // Same precondition as GetTotalRoomCount: an unknown key makes this throw instead of
         // returning a default.
         RoomSelectorItem roomSelectorItem = GetRoomSelectorItemByKey( key );
         return roomSelectorItem.TextQuality;
      }

      public void SetComboBoxTextByKey ( string key, string comboBoxText )
      {
         RoomSelectorItem roomSelectorItem = GetRoomSelectorItemByKey( key );
         roomSelectorItem.TextQuality = comboBoxText;
      }

      /// <summary>
      /// Linear scan with string equality. When keys are duplicated, the first match in insertion
      /// order wins. No match returns null, and each caller handles that differently.
      /// </summary>
      private RoomSelectorItem GetRoomSelectorItemByKey ( string key )
      {
         for ( int i = 0; i < _roomSelectorItemArray.Count; ++i )
         {
            RoomSelectorItem roomSelectorItem = _roomSelectorItemArray[i] as RoomSelectorItem;

            if ( roomSelectorItem.Key == key )
            {
               return roomSelectorItem;
            }
         }
         return null;
      }

      private void MyRoomSelectorItemGotFocus ( object sender, EventArgs e )
      {
         // Re-raises a row's focus as this control's focus, reusing the row's event arguments, so
         // a container that listens to this control sees focus moves inside it.
         this.OnGotFocus( e );
      }

      private void RegisterRoomSelectorItemEvents ( [NotNull] RoomSelectorItem item )
      {
         item.GotFocus += new System.EventHandler( this.MyRoomSelectorItemGotFocus );
         item.RoomSelectorItemChanged += new RoomSelectorItemChangedEventHandler( this.RoomSelectorChangedResponse );
      }

      #region RoomSelectorChanged event

      // event registration
      public event RoomSelectorChangedEventHandler RoomSelectorChanged;

      // method for responding to a RoomSelectorChanged event
      private void RoomSelectorChangedResponse ( object sender, EventArgs e )
      {
         // The row that raised the change is not passed on; subscribers always receive this
         // control as the sender.
         OnRoomSelectorChanged();
      }

      // method for raising the RoomSelectorChanged event
      protected virtual void OnRoomSelectorChanged()
      {
         // A null delegate means there are no subscribers, and raising it without this check would
         // throw.
         if ( RoomSelectorChanged != null )
         {
            RoomSelectorChanged( this, new EventArgs() );
         }
      }
      #endregion

      #region Component Designer generated code

      protected override void Dispose ( bool disposing )
      {
         // components is released only on an explicit dispose; base.Dispose then disposes the
         // child controls in Controls.
         if ( disposing && components != null )
         {
            components.Dispose();
         }
         base.Dispose( disposing );
      }

      /// <summary>
      /// Builds the single template row and its column headers at design size 520 by 68. These
      /// controls are detached on the first AddRoomSelectorItem call.
      /// </summary>
      private void InitializeComponent()
      {
         this._lblRoomType = new System.Windows.Forms.Label();
         this._lblMedium = new System.Windows.Forms.Label();
         this._lblLarge = new System.Windows.Forms.Label();
         this._lblExtraLarge = new System.Windows.Forms.Label();
         this._lblQuality = new System.Windows.Forms.Label();
         this._cmbQuality = new System.Windows.Forms.ComboBox();
         this._lblSmall = new System.Windows.Forms.Label();
         this._lblDetail = new System.Windows.Forms.LinkLabel();
         this._upDownSmall = new Core.UI.AsymSpinner2();
         this._upDownMedium = new Core.UI.AsymSpinner2();
         this._upDownLarge = new Core.UI.AsymSpinner2();
         this._upDownExtraLarge = new Core.UI.AsymSpinner2();
         this.SuspendLayout();
         // 
         // _lblRoomType
         // 
         this._lblRoomType.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._lblRoomType.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (( System.Byte )( 0 )) );
         this._lblRoomType.Location = new System.Drawing.Point( 0, 42 );
         this._lblRoomType.Name = "_lblRoomType";
         this._lblRoomType.Size = new System.Drawing.Size( 120, 16 );
         this._lblRoomType.TabIndex = 23;
         this._lblRoomType.Text = "Room Type";
         this._lblRoomType.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
         // 
         // _lblMedium
         // 
         this._lblMedium.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._lblMedium.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (( System.Byte )( 0 )) );
         this._lblMedium.Location = new System.Drawing.Point( 184, 16 );
         this._lblMedium.Name = "_lblMedium";
         this._lblMedium.Size = new System.Drawing.Size( 44, 16 );
         this._lblMedium.TabIndex = 25;
         this._lblMedium.Text = "Medium";
         this._lblMedium.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
         // 
         // _lblLarge
         // 
         this._lblLarge.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._lblLarge.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (( System.Byte )( 0 )) );
         this._lblLarge.Location = new System.Drawing.Point( 240, 16 );
         this._lblLarge.Name = "_lblLarge";
         this._lblLarge.Size = new System.Drawing.Size( 42, 16 );
         this._lblLarge.TabIndex = 22;
         this._lblLarge.Text = "Large";
         this._lblLarge.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
         // 
         // _lblExtraLarge
         // 
         this._lblExtraLarge.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._lblExtraLarge.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (( System.Byte )( 0 )) );
         this._lblExtraLarge.Location = new System.Drawing.Point( 296, 0 );
         this._lblExtraLarge.Name = "_lblExtraLarge";
         this._lblExtraLarge.Size = new System.Drawing.Size( 42, 32 );
         this._lblExtraLarge.TabIndex = 20;
         this._lblExtraLarge.Text = "Extra Large";
         this._lblExtraLarge.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
         // 
         // _lblQuality
         // 
         this._lblQuality.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._lblQuality.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (( System.Byte )( 0 )) );
         this._lblQuality.Location = new System.Drawing.Point( 352, 16 );
         this._lblQuality.Name = "_lblQuality";
         this._lblQuality.Size = new System.Drawing.Size( 102, 16 );
         this._lblQuality.TabIndex = 21;
         this._lblQuality.Text = "Quality:";
         this._lblQuality.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
         // 
         // _cmbQuality
         // 
         this._cmbQuality.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this._cmbQuality.Location = new System.Drawing.Point( 352, 40 );
         this._cmbQuality.Name = "_cmbQuality";
         this._cmbQuality.Size = new System.Drawing.Size( 104, 21 );
         this._cmbQuality.TabIndex = 19;
         // 
         // _lblSmall
         // 
         this._lblSmall.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this._lblSmall.Font = new System.Drawing.Font( "Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (( System.Byte )( 0 )) );
         this._lblSmall.Location = new System.Drawing.Point( 128, 16 );
         this._lblSmall.Name = "_lblSmall";
         this._lblSmall.Size = new System.Drawing.Size( 44, 16 );
         this._lblSmall.TabIndex = 24;
         this._lblSmall.Text = "Small";
         this._lblSmall.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
         // 
         // _lblDetail
         // 
         this._lblDetail.Location = new System.Drawing.Point( 464, 45 );
         this._lblDetail.Name = "_lblDetail";
         this._lblDetail.Size = new System.Drawing.Size( 48, 16 );
         this._lblDetail.TabIndex = 26;
         this._lblDetail.TabStop = true;
         this._lblDetail.Text = "Detail";
         // 
         // _upDownSmall
         // 
         this._upDownSmall.Increment = 1;
         this._upDownSmall.Location = new System.Drawing.Point( 17, 17 );
         this._upDownSmall.Name = "_upDownSmall";
         this._upDownSmall.Size = new System.Drawing.Size( 42, 23 );
         this._upDownSmall.TabIndex = 27;
         // 
         // _upDownMedium
         // 
         this._upDownMedium.Increment = 1;
         this._upDownMedium.Location = new System.Drawing.Point( 136, 17 );
         this._upDownMedium.Name = "_upDownMedium";
         this._upDownMedium.Size = new System.Drawing.Size( 42, 23 );
         this._upDownMedium.TabIndex = 28;
         // 
         // _upDownLarge
         // 
         this._upDownLarge.Increment = 1;
         this._upDownLarge.Location = new System.Drawing.Point( 280, 17 );
         this._upDownLarge.Name = "_upDownLarge";
         this._upDownLarge.Size = new System.Drawing.Size( 42, 23 );
         this._upDownLarge.TabIndex = 29;
         // 
         // _upDownExtraLarge
         // 
         this._upDownExtraLarge.Increment = 1;
         this._upDownExtraLarge.Location = new System.Drawing.Point( 406, 17 );
         this._upDownExtraLarge.Name = "_upDownExtraLarge";
         this._upDownExtraLarge.Size = new System.Drawing.Size( 42, 23 );
         this._upDownExtraLarge.TabIndex = 30;
         // 
         // RoomSelector
         // 
         this.Controls.Add( this._upDownExtraLarge );
         this.Controls.Add( this._upDownLarge );
         this.Controls.Add( this._upDownMedium );
         this.Controls.Add( this._upDownSmall );
         this.Controls.Add( this._lblDetail );
         this.Controls.Add( this._lblRoomType );
         this.Controls.Add( this._lblMedium );
         this.Controls.Add( this._lblLarge );
         this.Controls.Add( this._lblExtraLarge );
         this.Controls.Add( this._lblQuality );
         this.Controls.Add( this._cmbQuality );
         this.Controls.Add( this._lblSmall );
         this.Name = "RoomSelector";
         this.Size = new System.Drawing.Size( 520, 68 );
         this.ResumeLayout( false );
      }

      #endregion
   }
}
