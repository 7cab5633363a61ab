using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Core.UI;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.XVRes;

namespace XV.UI
{
	/// <summary>
	/// Vertical stack of UseTypeItem controls; each item sits directly below the previous one and
	/// the panel height is kept equal to the sum of the item heights.
	/// </summary>
	public class UseType : System.Windows.Forms.UserControl
	{
		private XVWriter _pXVWrit;

		public UseType()
		{
			InitializeComponent();
			LanguageReplacer.Replace( this );
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Events

		public event PicklistChangedEventHandler UseTypeChanged;
		public event EventHandler UseTypeGotFocus;

		#endregion Events

		#region Public methods

		/// <summary>
		/// Must be called before AddItem(XVSecondaryOccupancyDoc), which passes the stored writer
		/// on to the new item.
		/// </summary>
		public void Initialize( XVWriter xvWrit )
		{
			_pXVWrit	= xvWrit;
		}

		public void AddItem( string labelText )
		{
			UseTypeItem item	= new UseTypeItem();
			item.Initialize( labelText );
			AddItem( item );
		}

		public void AddItem( XVSecondaryOccupancyDoc secondaryDoc )
		{
			UseTypeItem item	= new UseTypeItem();
			item.Initialize( _pXVWrit, secondaryDoc );
			AddItem( item );
		}

		#endregion Public methods

		#region Event registration methods

		private void RegisterItemChangedEvent( UseTypeItem item )
		{
			item.InteriorWallPicklistChanged	+= new PicklistChangedEventHandler( item_InteriorWallPicklistChanged );
		}

		private void RegisterItemSizeChangedEvent( UseTypeItem item )
		{
			item.SizeChanged	+= new EventHandler( item_SizeChanged );
		}

		private void RegisterItemGotFocusEvent( UseTypeItem item )
		{
			item.GotFocus		+= new EventHandler( item_GotFocus );
		}


		#endregion Event registration methods

		#region Event methods

		/// <summary>
		/// Any item growing or shrinking, such as its picklist adding rows, shifts every item below
		/// it and resizes the panel.
		/// </summary>
		private void item_SizeChanged( object sender, EventArgs e )
		{
			AdjustHeight();
		}

		private void item_InteriorWallPicklistChanged( object sender, PicklistChangedEventArgs e )
		{
			if( UseTypeChanged != null )
			{
				// The sender passed on is the UseTypeItem, not the inner picklist, so listeners
				// can tell which use type changed.
				UseTypeChanged( sender, e );
			}
		}

		private void item_GotFocus( object sender, EventArgs e )
		{
			if( UseTypeGotFocus != null )
			{
				UseTypeGotFocus( sender, e );
			}
		}

		#endregion Event methods

		/// <summary>
		/// This function is used to add another use type item to the current
		/// use type panel.  After the items has been initialized and set up the
		/// the correct spot, the Appropriate events are registered (use typechanged,
		/// size changed, and got focus).
		/// </summary>
		/// <param name="item">The item to be added to the screen</param>
		private void AddItem( UseTypeItem item )
		{
			// The first item anchors the stack at the origin; later items start at the previous
			// item's bottom. AdjustHeight then re-lays out the whole stack anyway.
			if( ItemCount == 0 )
			{
				item.Location = new Point( 0, 0 );
			}
			else
			{
				UseTypeItem lastItem	= _useTypeItems[ItemCount - 1];
				item.Top				= lastItem.Bottom;
			}

			RegisterItemChangedEvent( item );
			RegisterItemSizeChangedEvent( item );
			RegisterItemGotFocusEvent( item );

			// The item is added to the list before AdjustHeight runs so its height is counted; for
			// example items of 96 and 120 give a panel height of 216.
			_useTypeItems.Add( item );
			this.Controls.Add( item );
			AdjustHeight();
		}

		/// <summary>
		/// This procedure is used to adjust the size of the UseTypeItem items
		/// whenever they change.
		/// </summary>
		private void AdjustHeight()
		{
			// Tops are recomputed from zero each time so a change in one item's height never
			// leaves gaps or overlaps below it.
			int height			= 0;
			int newItemTop		= 0;

			// Go through all of the use type items
			foreach( UseTypeItem item in _useTypeItems )
			{
				// Set the item to the correct height
				item.Top		= newItemTop;

				// Save the bottom position of the boundary above the current boundary
				newItemTop		= item.Bottom;

				// Add the new height of the UseTypeItem to the master height
				height			+= item.Height;
			}

			// Set the current Height = to the sum of all of the heights
			this.Height			= height;
		}

		#region Public properties and methods

		/// <summary>
		/// This procedure is used to clear out all of the controls on the UseType
		/// panel.  It will first set the height of the panel to the height of the
		/// first item (so the user is left with one item) and refresh the panel.
		/// Next it will go through the items disposing of each one and clearing
		/// out the number of items and the boundaries.  The panel is then cleared
		/// of all controls.  At this point, the use type panel is the height of
		/// one use type item and empty.
		/// </summary>
		public void Clear()
		{
            if (_useTypeItems.Count > 0)
            {
                // The panel is left at the first item's height rather than zero; with no items the
                // height is left unchanged.
                Height = _useTypeItems[0].Height;
            }

			foreach( UseTypeItem item in _useTypeItems )
			{
				item.Dispose();
			}

			_useTypeItems.Clear();
			// Items were disposed above, so both the list and the Controls collection are emptied
			// to drop every reference to them.
			Controls.Clear();

		}

		/// <summary>
		/// This function returns the current number of use type items used in the
		/// UseType panel.
		/// </summary>
		/// <returns>The number of use type items used in the panel.</returns>
		public int ItemCount
		{
			get { return _useTypeItems.Count; }
		}

        /// <summary>
        /// This procedure is used to get the proper UseTypeItem from the 
        /// UseType panel.  This is done by passing back the item based on this
        /// index.
        /// </summary>
        /// <param name="index">The index of the use type item in question</param>
        /// <returns>The specified use type item from the panel</returns>
        public UseTypeItem GetItem( int index )
        {
            // Throws ArgumentOutOfRangeException when index is outside 0 to ItemCount - 1.
            return _useTypeItems[index];
        }
		#endregion Public properties and methods

        #region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// UseType
			// 
			this.Name = "UseType";
			this.Size = new System.Drawing.Size(700, 64);
		}
		#endregion

        #region Private members

        private List<UseTypeItem> _useTypeItems					= new List<UseTypeItem>(); 
		private System.ComponentModel.Container components = null;

		#endregion Private members
	}
}
